// Stands in for the SourceGrid2 grid library: positions, ranges, enums, event arguments and
// Utility, written from what TORNEVAN calls.
using System;
using System.Windows.Forms;
using SourceGrid2.Cells;

namespace SourceGrid2
{
    /// <summary>A cell address; Empty (-1, -1) means no cell.</summary>
    public struct Position
    {
        public static readonly Position Empty = new Position(-1, -1);
        private int row, column;

        public Position(int row, int column) { this.row = row; this.column = column; }

        public int Row { get { return row; } }
        public int Column { get { return column; } }

        public static bool operator ==(Position a, Position b) { return a.row == b.row && a.column == b.column; }
        public static bool operator !=(Position a, Position b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Position && (Position)obj == this; }
        public override int GetHashCode() { return row * 397 ^ column; }
    }

    /// <summary>A block of cells from Start to End; Empty has no rows.</summary>
    public struct Range
    {
        public static readonly Range Empty = new Range(Position.Empty, Position.Empty);
        private Position start, end;

        public Range(Position start, Position end) { this.start = start; this.end = end; }

        public Position Start { get { return start; } }
        public Position End { get { return end; } }
        public int RowsCount { get { return this == Empty ? 0 : end.Row - start.Row + 1; } }
        /// <summary>The first row of the range; for a range made from a RowInfo, that row's index.</summary>
        public int Index { get { return start.Row; } }

        public static explicit operator Range(RowInfo row)
        {
            return new Range(new Position(row.Index, 0), new Position(row.Index, row.Grid.ColumnsCount - 1));
        }
        public static bool operator ==(Range a, Range b) { return a.start == b.start && a.end == b.end; }
        public static bool operator !=(Range a, Range b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Range && (Range)obj == this; }
        public override int GetHashCode() { return start.GetHashCode() ^ end.GetHashCode() * 31; }
    }

    public struct SortStatus
    {
        public SortStatus(GridSortMode mode, bool enableSort) { Mode = mode; EnableSort = enableSort; }
        public GridSortMode Mode { get; private set; }
        public bool EnableSort { get; private set; }
    }

    public enum GridSortMode { None }

    /// <summary>Keys the grid handles itself. Copy, cut, paste and delete are left to the application.</summary>
    [Flags]
    public enum GridSpecialKeys
    {
        None = 0, Arrows = 1, Tab = 2, ShiftTab = 4, Enter = 8, Escape = 16, PageDownUp = 32,
        CtrlC = 64, CtrlV = 128, CtrlX = 256, Delete = 512,
        Ctrl_C = CtrlC, Ctrl_V = CtrlV, Ctrl_X = CtrlX,
        Default = Arrows | Tab | ShiftTab | Enter | Escape | PageDownUp | CtrlC | CtrlV | CtrlX | Delete
    }

    /// <summary>What a right click does to the focus before the grid's ContextMenu shows.</summary>
    public enum ContextMenuStyle
    {
        /// <summary>Focus and selection stay as they are.</summary>
        None,
        /// <summary>The clicked cell takes the focus and its row the selection.</summary>
        CellContextMenu,
        /// <summary>The current selection is kept when the clicked row belongs to it; otherwise as CellContextMenu.</summary>
        CustomSelection
    }

    public enum FocusStyle { None }

    public enum GridSelectionMode { Row }

    /// <summary>The user actions that open a cell's editor.</summary>
    [Flags]
    public enum EditableMode { None = 0, Focus = 1, SingleClick = 2, DoubleClick = 4, AnyKey = 8, F2Key = 16 }

    /// <summary>None keeps a column's width in AutoSizeView and StretchColumnsToFitWidth.</summary>
    public enum AutoSizeMode { Default, None }

    /// <summary>Width (the default) lets the user drag a column's width; None does not.</summary>
    public enum CellResizeMode { Width, None }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position, ICellVirtual cell) { Position = position; Cell = cell; }
        public Position Position { get; private set; }
        public ICellVirtual Cell { get; set; }
    }

    public class PositionCancelEventArgs : PositionEventArgs
    {
        public PositionCancelEventArgs(Position position, ICellVirtual cell) : base(position, cell) { }
        /// <summary>Set by CellVirtual.OnEditStarting; an override that skips it starts no edit.</summary>
        internal bool StartEdit;
    }

    public class PositionKeyEventArgs : PositionEventArgs
    {
        public PositionKeyEventArgs(Position position, ICellVirtual cell, KeyEventArgs e) : base(position, cell) { KeyEventArgs = e; }
        public KeyEventArgs KeyEventArgs { get; private set; }
    }

    public class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs(Range range) { Range = range; }
        public Range Range { get; private set; }
    }

    public delegate void PositionEventHandler(object sender, PositionEventArgs e);
    public delegate void SelectionChangeEventHandler(object sender, SelectionChangeEventArgs e);

    public class Utility
    {
        /// <summary>A text box editor for values of the given type.</summary>
        public static DataModels.IDataModel CreateDataModel(Type type)
        {
            return new DataModels.EditorTextBox(type);
        }
    }
}
