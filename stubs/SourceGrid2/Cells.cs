// Stands in for the SourceGrid2 grid library: the cells. Cells.Virtual templates serve a whole
// column of a GridVirtual; Cells.Real cells are stored in a Grid and hold their own value.
using System;
using System.Collections.Generic;
using System.Drawing;
using SourceGrid2.BehaviorModels;
using SourceGrid2.DataModels;
using SourceGrid2.VisualModels;

namespace SourceGrid2.Cells
{
    public interface ICellVirtual
    {
        List<BehaviorModelGroup> Behaviors { get; }
        /// <summary>The value as text, "" for null.</summary>
        string GetDisplayText(Position position);
        void SetValue(Position position, object value);
        bool IsEditing(Position position);
        void EndEdit(bool cancel);
    }

    public interface ICell : ICellVirtual
    {
        IDataModel DataModel { get; }
        object Value { get; set; }
        string DisplayText { get; }
        int ColumnSpan { get; set; }
        Common VisualModel { set; }
        void BindToGrid(GridVirtual grid, Position position);
    }
}

namespace SourceGrid2.Cells.Virtual
{
    /// <summary>
    /// A cell that holds no position: every call names the position, and the grid dispatches
    /// mouse, key and edit events to it. The base On... methods pass them to the behaviours.
    /// </summary>
    public abstract class CellVirtual : ICellVirtual
    {
        private Common visualModel;
        private bool ownModel;          // visualModel is this cell's own copy and may be changed

        protected CellVirtual() : this(Common.Default) { }

        internal CellVirtual(Common defaultModel)
        {
            visualModel = defaultModel;
            Behaviors = new List<BehaviorModelGroup>();
        }

        public List<BehaviorModelGroup> Behaviors { get; private set; }
        public IDataModel DataModel { get; set; }
        public GridVirtual Grid { get; private set; }

        /// <summary>The look of the cell. An assigned model is shared; the setters below change a private copy.</summary>
        public Common VisualModel
        {
            get { return visualModel; }
            set { visualModel = value; ownModel = false; }
        }

        private Common OwnModel()
        {
            if (!ownModel)
            {
                visualModel = (Common)visualModel.Clone(false);
                ownModel = true;
            }
            return visualModel;
        }

        public ContentAlignment TextAlignment
        {
            get { return visualModel.TextAlignment; }
            set { OwnModel().TextAlignment = value; }
        }

        public Font Font
        {
            get { return visualModel.Font; }
            set { OwnModel().Font = value; }
        }

        public Color ForeColor
        {
            get { return visualModel.ForeColor; }
            set { OwnModel().ForeColor = value; }
        }

        public EditableMode EditableMode
        {
            set { if (DataModel != null) DataModel.EditableMode = value; }
        }

        public bool EnableEdit
        {
            set { if (DataModel != null) DataModel.EnableEdit = value; }
        }

        public void BindToGrid(GridVirtual grid)
        {
            Grid = grid;
        }

        public abstract object GetValue(Position position);
        public abstract void SetValue(Position position, object value);

        public string GetDisplayText(Position position)
        {
            object value = GetValue(position);
            return value == null ? string.Empty : value.ToString();
        }

        public bool IsEditing(Position position)
        {
            return Grid != null && Grid.IsEditing(this, position);
        }

        /// <summary>Closes this cell's editor; false stores the edited value, true discards it.</summary>
        public void EndEdit(bool cancel)
        {
            if (Grid != null && Grid.IsEditing(this))
                Grid.EndEdit(cancel);
        }

        public virtual void OnClick(PositionEventArgs e)
        {
        }

        public virtual void OnDoubleClick(PositionEventArgs e)
        {
            foreach (BehaviorModelGroup behavior in Behaviors.ToArray())
                behavior.OnDoubleClick(e);
        }

        public virtual void OnKeyDown(PositionKeyEventArgs e)
        {
            foreach (BehaviorModelGroup behavior in Behaviors.ToArray())
                behavior.OnKeyDown(e);
        }

        /// <summary>Lets the edit start; an override that does not call it keeps the editor closed.</summary>
        public virtual void OnEditStarting(PositionCancelEventArgs e)
        {
            e.StartEdit = true;
            foreach (BehaviorModelGroup behavior in Behaviors.ToArray())
                behavior.OnEditStarting(e);
        }

        public virtual void OnEditEnded(PositionCancelEventArgs e)
        {
            foreach (BehaviorModelGroup behavior in Behaviors.ToArray())
                behavior.OnEditEnded(e);
        }

        /// <summary>Called after a value is written; the grid repaints.</summary>
        protected void OnValueChanged(PositionEventArgs e)
        {
            if (Grid != null)
                Grid.InvalidateCell(e.Position);
        }
    }

    public abstract class ColumnHeader : CellVirtual
    {
        protected ColumnHeader() : base(VisualModels.Header.ColumnHeader) { }

        public virtual SortStatus GetSortStatus(Position position)
        {
            return new SortStatus(GridSortMode.None, false);
        }

        public virtual void SetSortMode(Position position, GridSortMode mode)
        {
        }
    }

    public abstract class RowHeader : CellVirtual
    {
        protected RowHeader() : base(VisualModels.Header.RowHeader) { }
    }

    public abstract class Link : CellVirtual
    {
        protected Link() : base(Common.LinkStyle) { }
    }
}

namespace SourceGrid2.Cells.Real
{
    /// <summary>A cell stored in a Grid, holding its own value. ToString gives the display text.</summary>
    public class Cell : Virtual.CellVirtual, ICell
    {
        private object value;
        private RowInfo row;
        private int column;
        private int columnSpan = 1;

        public Cell(object value) { this.value = value; }

        public Cell(object value, IDataModel dataModel) : this(value) { DataModel = dataModel; }

        public Cell(object value, IDataModel dataModel, Common visualModel) : this(value, dataModel)
        {
            if (visualModel != null)
                VisualModel = visualModel;
        }

        internal Cell(object value, Common defaultModel) : base(defaultModel) { this.value = value; }

        public string ToolTipText { get; set; }

        /// <summary>Where the cell stands now; the row follows row removals.</summary>
        internal Position Position
        {
            get { return row == null || row.Index < 0 ? Position.Empty : new Position(row.Index, column); }
        }

        public object Value
        {
            get { return value; }
            set { SetValue(Position, value); }
        }

        public string DisplayText { get { return GetDisplayText(Position); } }

        /// <summary>The number of columns the cell covers, from its own to the right.</summary>
        public int ColumnSpan
        {
            get { return columnSpan; }
            set
            {
                columnSpan = value;
                if (Grid != null)
                    Grid.Invalidate();
            }
        }

        public void BindToGrid(GridVirtual grid, Position position)
        {
            BindToGrid(grid);
            row = grid.Rows[position.Row];
            column = position.Column;
        }

        public override object GetValue(Position position)
        {
            return value;
        }

        public override void SetValue(Position position, object value)
        {
            this.value = value;
            OnValueChanged(new PositionEventArgs(position, this));
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }

    public class Header : Cell
    {
        public Header(object value, VisualModels.Header visualModel, BehaviorModelGroup behavior)
            : base(value, visualModel ?? VisualModels.Header.ColumnHeader)
        {
            if (behavior != null)
                Behaviors.Add(behavior);
        }
    }

    /// <summary>A cell edited with a drop-down list of values.</summary>
    public class ComboBox : Cell
    {
        public ComboBox(object value, Type type, string[] values, bool limitToList)
            : base(value, new EditorComboBox(type, values, limitToList))
        {
        }
    }

    public class Link : Cell
    {
        public Link(object value) : base(value, Common.LinkStyle) { }

        public event PositionEventHandler Click;

        public override void OnClick(PositionEventArgs e)
        {
            base.OnClick(e);
            if (Click != null)
                Click(this, e);
        }
    }
}
