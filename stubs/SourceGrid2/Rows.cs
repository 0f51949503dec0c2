// Stands in for the SourceGrid2 grid library: rows, columns and the row selection of a grid.
using System;
using System.Collections.Generic;
using SourceGrid2.Cells;

namespace SourceGrid2
{
    /// <summary>
    /// One grid row. The object lives as long as the row, so Index follows removals; a removed row
    /// has Index -1.
    /// </summary>
    public class RowInfo
    {
        internal ICell[] Cells;          // stored cells of a Grid; unused by a GridVirtual
        internal bool Selected;

        internal RowInfo(GridVirtual grid, int index, int height)
        {
            Grid = grid;
            Index = index;
            Height = height;
            Cells = new ICell[grid.ColumnsCount];
        }

        internal GridVirtual Grid { get; private set; }
        public int Index { get; internal set; }
        public int Height { get; internal set; }

        /// <summary>Adds the row to the selection or removes it, leaving other rows as they are.</summary>
        public bool Select
        {
            get { return Selected; }
            set { Grid.Selection.SetRow(this, value); }
        }

        /// <summary>Moves the focus cell to this row and scrolls it into view.</summary>
        public bool Focus()
        {
            Position focus = Grid.FocusCellPosition;
            return Grid.SetFocusCell(new Position(Index, focus.Column < 0 ? 0 : focus.Column), false, false, false);
        }
    }

    public class RowInfoCollection
    {
        private GridVirtual grid;
        internal List<RowInfo> List = new List<RowInfo>();

        internal RowInfoCollection(GridVirtual grid) { this.grid = grid; }

        public RowInfo this[int index] { get { return List[index]; } }
        public int Count { get { return List.Count; } }

        /// <summary>Deletes the row; later rows move up.</summary>
        public void Remove(int index)
        {
            grid.RemovingRow(List[index]);
            List[index].Index = -1;
            List.RemoveAt(index);
            for (int i = index; i < List.Count; i++)
                List[i].Index = i;
            grid.LayoutChanged();
        }

        internal void SetCount(int count)
        {
            while (List.Count > count)
                Remove(List.Count - 1);
            while (List.Count < count)
                List.Add(new RowInfo(grid, List.Count, grid.DefaultRowHeight));
            grid.LayoutChanged();
        }
    }

    public class ColumnInfo
    {
        private GridVirtual grid;
        private int width = 50;

        internal ColumnInfo(GridVirtual grid) { this.grid = grid; }

        public int Width
        {
            get { return width; }
            set { width = value; grid.LayoutChanged(); }
        }

        public AutoSizeMode AutoSizeMode { get; set; }
    }

    public class ColumnInfoCollection
    {
        internal List<ColumnInfo> List = new List<ColumnInfo>();

        public ColumnInfo this[int index] { get { return List[index]; } }
        internal int Count { get { return List.Count; } }
    }

    /// <summary>The selected rows of a grid (selection is always by whole rows).</summary>
    public class Selection
    {
        private GridVirtual grid;

        internal Selection(GridVirtual grid) { this.grid = grid; EnableMultiSelection = true; }

        public GridSelectionMode SelectionMode { get; set; }
        public bool EnableMultiSelection { get; set; }
        public event SelectionChangeEventHandler SelectionChange;

        /// <summary>The selected rows in ascending order.</summary>
        public RowInfo[] SelectedRows
        {
            get { return grid.Rows.List.FindAll(r => r.Selected).ToArray(); }
        }

        public int Count { get { return SelectedRows.Length; } }

        /// <summary>From the first to the last selected row, over all columns; Range.Empty when none.</summary>
        public Range GetRange()
        {
            RowInfo[] rows = SelectedRows;
            if (rows.Length == 0)
                return Range.Empty;
            return new Range(new Position(rows[0].Index, 0), new Position(rows[rows.Length - 1].Index, grid.ColumnsCount - 1));
        }

        public void Clear()
        {
            Change(() => grid.Rows.List.ForEach(r => r.Selected = false));
        }

        internal void SetRow(RowInfo row, bool select)
        {
            Change(() =>
            {
                if (select && !EnableMultiSelection)
                    grid.Rows.List.ForEach(r => r.Selected = false);
                row.Selected = select;
            });
        }

        /// <summary>Selection that follows a focus move: toggle the row, or select the rows from anchor to row.</summary>
        internal void SelectByFocus(int row, int anchor, bool toggle)
        {
            Change(() =>
            {
                List<RowInfo> rows = grid.Rows.List;
                if (toggle && EnableMultiSelection)
                    rows[row].Selected = !rows[row].Selected;
                else
                    for (int i = 0; i < rows.Count; i++)
                        rows[i].Selected = i >= Math.Min(anchor, row) && i <= Math.Max(anchor, row);
            });
        }

        /// <summary>Runs a change and raises SelectionChange once if the selected rows differ afterwards.</summary>
        private void Change(Action action)
        {
            RowInfo[] before = SelectedRows;
            action();
            RowInfo[] after = SelectedRows;
            if (before.Length == after.Length && Array.TrueForAll(before, r => r.Selected))
                return;
            grid.Invalidate();
            if (SelectionChange != null)
                SelectionChange(grid, new SelectionChangeEventArgs(GetRange()));
        }
    }
}
