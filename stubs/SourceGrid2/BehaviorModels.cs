// Stands in for the SourceGrid2 grid library: behaviour models, which a cell's events reach
// after the cell itself.
namespace SourceGrid2.BehaviorModels
{
    /// <summary>A behaviour made of other behaviours; each On... passes the event to them.</summary>
    public class BehaviorModelGroup
    {
        internal readonly System.Collections.Generic.List<BehaviorModelGroup> SubModels = new System.Collections.Generic.List<BehaviorModelGroup>();

        public BehaviorModelGroup() { }

        /// <summary>False keeps the focus and the selection off the cell.</summary>
        internal virtual bool CanReceiveFocus { get { return SubModels.TrueForAll(b => b.CanReceiveFocus); } }
        /// <summary>True lets the user drag the width of the cell's column.</summary>
        internal virtual bool ResizesWidth { get { return SubModels.Exists(b => b.ResizesWidth); } }
        /// <summary>True draws the cell pressed while the mouse button is down on it.</summary>
        internal virtual bool Pressable { get { return SubModels.Exists(b => b.Pressable); } }

        public virtual void OnDoubleClick(PositionEventArgs e)
        {
            SubModels.ForEach(b => b.OnDoubleClick(e));
        }

        public virtual void OnKeyDown(PositionKeyEventArgs e)
        {
            SubModels.ForEach(b => b.OnKeyDown(e));
        }

        public virtual void OnEditStarting(PositionCancelEventArgs e)
        {
            SubModels.ForEach(b => b.OnEditStarting(e));
        }

        public virtual void OnEditEnded(PositionCancelEventArgs e)
        {
            SubModels.ForEach(b => b.OnEditEnded(e));
        }

        public virtual void OnFocusEntered(PositionEventArgs e)
        {
            SubModels.ForEach(b => b.OnFocusEntered(e));
        }
    }

    /// <summary>Header look: pressed while clicked.</summary>
    public class Button : BehaviorModelGroup
    {
        public static readonly Button Default = new Button();
        internal override bool Pressable { get { return true; } }
    }

    /// <summary>The cell takes neither focus nor selection.</summary>
    public class Unselectable : BehaviorModelGroup
    {
        public static readonly Unselectable Default = new Unselectable();
        internal override bool CanReceiveFocus { get { return false; } }
    }

    public class Resize : BehaviorModelGroup
    {
        private CellResizeMode mode;

        public Resize(CellResizeMode mode) { this.mode = mode; }

        internal override bool ResizesWidth { get { return mode == CellResizeMode.Width; } }
    }

    /// <summary>Column header behaviour: the given resize and unselectable behaviours (sorting is not offered).</summary>
    public class ColumnHeader : BehaviorModelGroup
    {
        public ColumnHeader(bool enableSort, object sortBehavior, object buttonBehavior, Resize resize, object toolTip, Unselectable unselectable)
        {
            if (resize != null)
                SubModels.Add(resize);
            if (unselectable != null)
                SubModels.Add(unselectable);
        }
    }

    public class RowHeader : BehaviorModelGroup
    {
    }
}
