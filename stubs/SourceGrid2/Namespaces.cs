// Stands in for the SourceGrid2 grid library: namespaces that TORNEVAN imports without using a
// type from them. A namespace exists in a referenced assembly only through a public type.
namespace SourceGrid2.ColumnDataModels { public static class NamespaceMarker { } }
namespace SourceGrid2.RowDataModels { public static class NamespaceMarker { } }
namespace SourceGrid2.ToolTipModels { public static class NamespaceMarker { } }
namespace SourceGrid2.DataModels.Validators { public static class NamespaceMarker { } }
namespace SourceGrid2.Cells.Editors { public static class NamespaceMarker { } }
namespace SourceGrid2.Cells.Conditions { public static class NamespaceMarker { } }
namespace SourceGrid2.Cells.Data { public static class NamespaceMarker { } }
namespace SourceGrid2.DragDrop { public static class NamespaceMarker { } }
