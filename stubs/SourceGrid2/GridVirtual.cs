// Stands in for the SourceGrid2 grid library: the grid control. A GridVirtual asks for its cells
// through GettingCell; Grid (Grid.cs) stores them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.DataModels;

namespace SourceGrid2
{
    public class GridVirtual : Panel
    {
        private RowInfoCollection rows;
        private ColumnInfoCollection columns = new ColumnInfoCollection();
        private Selection selection;
        private VScrollBar vScroll = new VScrollBar();
        private HScrollBar hScroll = new HScrollBar();
        private bool vShown, hShown;    // the scroll bars' Visible reads false until the form shows
        private ToolTip toolTip;
        private int fixedRows, fixedColumns;
        private bool redraw = true;

        private RowInfo focusRow;
        private int focusColumn, anchorRow = -1;

        private Control editor;
        private CellVirtual editCell;
        private RowInfo editRow;
        private int editColumn;

        private int downRow = -1, downColumn = -1, resizeColumn = -1;
        private bool suppressClick;
        private Position pressed = Position.Empty, toolTipCell = Position.Empty;

        public GridVirtual()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            TabStop = true;
            rows = new RowInfoCollection(this);
            selection = new Selection(this);
            SpecialKeys = GridSpecialKeys.Default;
            vScroll.Visible = hScroll.Visible = false;
            vScroll.TabStop = hScroll.TabStop = false;
            vScroll.ValueChanged += Scrolled;
            hScroll.ValueChanged += Scrolled;
            Controls.Add(vScroll);
            Controls.Add(hScroll);
        }

        #region Properties

        public int AutoSizeMinHeight { get; set; }
        public int AutoSizeMinWidth { get; set; }
        public bool AutoStretchColumnsToFitWidth { get; set; }
        public bool AutoStretchRowsToFitHeight { get; set; }
        public ContextMenuStyle ContextMenuStyle { get; set; }
        public FocusStyle FocusStyle { get; set; }
        public bool GridToolTipActive { get; set; }
        public GridSpecialKeys SpecialKeys { get; set; }

        public int FixedRows
        {
            get { return fixedRows; }
            set { fixedRows = value; LayoutChanged(); }
        }

        public int FixedColumns
        {
            get { return fixedColumns; }
            set { fixedColumns = value; LayoutChanged(); }
        }

        public int RowsCount
        {
            get { return rows.Count; }
            set { rows.SetCount(value); }
        }

        public int ColumnsCount
        {
            get { return columns.Count; }
            set
            {
                if (value < columns.Count)
                    columns.List.RemoveRange(value, columns.Count - value);
                while (columns.Count < value)
                    columns.List.Add(new ColumnInfo(this));
                foreach (RowInfo row in rows.List)
                    Array.Resize(ref row.Cells, value);
                LayoutChanged();
            }
        }

        public RowInfoCollection Rows { get { return rows; } }
        public ColumnInfoCollection Columns { get { return columns; } }
        public Selection Selection { get { return selection; } }

        /// <summary>The row of the focus cell, or null.</summary>
        public RowInfo FocusRow
        {
            get { return focusRow != null && focusRow.Index >= 0 ? focusRow : null; }
        }

        /// <summary>The focus cell, or Position.Empty.</summary>
        public Position FocusCellPosition
        {
            get { return FocusRow == null ? Position.Empty : new Position(focusRow.Index, focusColumn); }
        }

        public Range CompleteRange
        {
            get { return RowsCount == 0 || ColumnsCount == 0 ? Range.Empty : new Range(new Position(0, 0), new Position(RowsCount - 1, ColumnsCount - 1)); }
        }

        /// <summary>False stops painting during bulk updates; true repaints.</summary>
        public bool Redraw
        {
            get { return redraw; }
            set { redraw = value; if (value) Invalidate(); }
        }

        /// <summary>Raised for every cell the grid needs; the handler sets e.Cell or leaves it null (no cell).</summary>
        public event PositionEventHandler GettingCell;

        #endregion

        #region Cells and layout

        public virtual ICellVirtual GetCell(int row, int column)
        {
            PositionEventArgs e = new PositionEventArgs(new Position(row, column), null);
            if (GettingCell != null)
                GettingCell(this, e);
            return e.Cell;
        }

        public void Redim(int rowsCount, int columnsCount)
        {
            ColumnsCount = columnsCount;
            RowsCount = rowsCount;
        }

        /// <summary>Repaints the range; the values are read again from the cells.</summary>
        public void InvalidateRange(Range range)
        {
            Invalidate();
        }

        /// <summary>
        /// Fits the columns whose AutoSizeMode is not None, and the row heights, to the text of
        /// those columns. Every row is measured (the argument is always true in this program).
        /// </summary>
        public void AutoSizeView(bool allRows)
        {
            int[] widths = new int[ColumnsCount];
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                for (int r = 0; r < RowsCount; r++)
                {
                    int height = 0;
                    for (int c = 0; c < ColumnsCount; c++)
                    {
                        CellVirtual cell = CellAt(r, c);
                        if (cell == null || columns[c].AutoSizeMode == SourceGrid2.AutoSizeMode.None)
                            continue;
                        SizeF size = g.MeasureString(cell.GetDisplayText(new Position(r, c)), cell.VisualModel.Font ?? Font);
                        height = Math.Max(height, Math.Max(AutoSizeMinHeight, (int)Math.Ceiling(size.Height) + 4));
                        if (SpanOf(cell) == 1)
                            widths[c] = Math.Max(widths[c], Math.Max(AutoSizeMinWidth, (int)Math.Ceiling(size.Width) + 8));
                    }
                    if (height > 0)
                        rows[r].Height = height;
                }
            }
            for (int c = 0; c < ColumnsCount; c++)
                if (columns[c].AutoSizeMode != SourceGrid2.AutoSizeMode.None && widths[c] > 0)
                    columns[c].Width = widths[c];
            LayoutChanged();
        }

        /// <summary>
        /// Widens the columns whose AutoSizeMode is not None, in proportion to their widths, until
        /// the columns fill the client width.
        /// </summary>
        public void StretchColumnsToFitWidth()
        {
            UpdateScrollBars();
            int total = 0, stretchable = 0;
            foreach (ColumnInfo column in columns.List)
            {
                total += column.Width;
                if (column.AutoSizeMode != SourceGrid2.AutoSizeMode.None)
                    stretchable += column.Width;
            }
            int extra = ContentWidth - total, given = 0, last = columns.List.FindLastIndex(c => c.AutoSizeMode != SourceGrid2.AutoSizeMode.None);
            if (extra <= 0 || last < 0)
                return;
            for (int c = 0; c < ColumnsCount; c++)
            {
                if (columns[c].AutoSizeMode == SourceGrid2.AutoSizeMode.None)
                    continue;
                int add = c == last ? extra - given : extra * columns[c].Width / Math.Max(1, stretchable);
                columns[c].Width += add;
                given += add;
            }
        }

        internal int DefaultRowHeight { get { return Font.Height + 6; } }

        internal CellVirtual CellAt(int row, int column)
        {
            if (row < 0 || row >= RowsCount || column < 0 || column >= ColumnsCount)
                return null;
            return (CellVirtual)GetCell(row, column);
        }

        private static int SpanOf(CellVirtual cell)
        {
            Cells.Real.Cell real = cell as Cells.Real.Cell;
            return real == null ? 1 : Math.Max(1, real.ColumnSpan);
        }

        /// <summary>The position of the cell that covers (row, column), following column spans.</summary>
        internal Position Resolve(int row, int column)
        {
            for (int c = column; c >= 0; c--)
            {
                CellVirtual cell = CellAt(row, c);
                if (cell != null)
                    return c + SpanOf(cell) > column ? new Position(row, c) : new Position(row, column);
            }
            return new Position(row, column);
        }

        internal void LayoutChanged()
        {
            UpdateScrollBars();
            Invalidate();
        }

        private int ContentWidth { get { return ClientSize.Width - (vShown ? vScroll.Width : 0); } }
        private int ContentHeight { get { return ClientSize.Height - (hShown ? hScroll.Height : 0); } }
        private int FirstScrollRow { get { return fixedRows + vScroll.Value; } }

        private int FixedHeight()
        {
            int height = 0;
            for (int r = 0; r < fixedRows && r < RowsCount; r++)
                height += rows[r].Height;
            return height;
        }

        private int ColumnLeft(int column)
        {
            int x = 0;
            for (int c = 0; c < column; c++)
                x += columns[c].Width;
            return column >= fixedColumns ? x - hScroll.Value : x;
        }

        private int SpanWidth(int column, int span)
        {
            int width = 0;
            for (int c = column; c < column + span && c < ColumnsCount; c++)
                width += columns[c].Width;
            return width;
        }

        /// <summary>The rows on screen with their top edges: the fixed rows, then the scrolled rows.</summary>
        private List<KeyValuePair<int, int>> VisibleRows()
        {
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            int y = 0;
            for (int r = 0; r < fixedRows && r < RowsCount; y += rows[r++].Height)
                list.Add(new KeyValuePair<int, int>(r, y));
            for (int r = FirstScrollRow; r < RowsCount && y < ContentHeight; y += rows[r++].Height)
                list.Add(new KeyValuePair<int, int>(r, y));
            return list;
        }

        /// <summary>The cell's rectangle on screen, covering its column span; empty when its row is not shown.</summary>
        private Rectangle CellRectangle(Position pos)
        {
            foreach (KeyValuePair<int, int> row in VisibleRows())
            {
                if (row.Key == pos.Row)
                {
                    CellVirtual cell = CellAt(pos.Row, pos.Column);
                    int span = cell == null ? 1 : SpanOf(cell);
                    return new Rectangle(ColumnLeft(pos.Column), row.Value, SpanWidth(pos.Column, span), rows[pos.Row].Height);
                }
            }
            return Rectangle.Empty;
        }

        private bool HitTest(Point p, out int row, out int column)
        {
            row = column = -1;
            if (p.X >= ContentWidth || p.Y >= ContentHeight)
                return false;
            foreach (KeyValuePair<int, int> r in VisibleRows())
                if (p.Y >= r.Value && p.Y < r.Value + rows[r.Key].Height)
                    row = r.Key;
            // A fixed column lies over the scrolled ones.
            for (int c = 0; c < ColumnsCount && (column < 0 || column >= fixedColumns); c++)
            {
                int left = ColumnLeft(c);
                if (p.X >= left && p.X < left + columns[c].Width)
                    column = c;
            }
            return row >= 0 && column >= 0;
        }

        private void UpdateScrollBars()
        {
            int totalHeight = 0, totalWidth = 0, fixedWidth = 0, fixedHeight = FixedHeight();
            foreach (RowInfo row in rows.List)
                totalHeight += row.Height;
            for (int c = 0; c < ColumnsCount; c++)
            {
                totalWidth += columns[c].Width;
                if (c < fixedColumns)
                    fixedWidth += columns[c].Width;
            }
            Size client = ClientSize;
            bool v = totalHeight > client.Height;
            bool h = totalWidth > client.Width - (v ? vScroll.Width : 0);
            if (h && !v)
                v = totalHeight > client.Height - hScroll.Height;
            int height = client.Height - (h ? hScroll.Height : 0), width = client.Width - (v ? vScroll.Width : 0);

            if (v)
            {
                // LargeChange is the number of rows that fit at the end, so the last row can be reached.
                int fit = 0, space = height - fixedHeight;
                for (int r = RowsCount - 1; r >= fixedRows && space >= rows[r].Height; r--, fit++)
                    space -= rows[r].Height;
                vScroll.Maximum = Math.Max(0, RowsCount - fixedRows - 1);
                vScroll.LargeChange = Math.Max(1, fit);
                vScroll.SmallChange = 1;
                vScroll.Value = Math.Min(vScroll.Value, Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1));
                vScroll.SetBounds(width, 0, vScroll.Width, height);
            }
            else
                vScroll.Value = 0;
            if (h)
            {
                hScroll.Maximum = totalWidth - fixedWidth - 1;
                hScroll.LargeChange = Math.Max(1, width - fixedWidth);
                hScroll.SmallChange = 10;
                hScroll.Value = Math.Min(hScroll.Value, Math.Max(0, hScroll.Maximum - hScroll.LargeChange + 1));
                hScroll.SetBounds(0, height, width, hScroll.Height);
            }
            else
                hScroll.Value = 0;
            vScroll.Visible = vShown = v;
            hScroll.Visible = hShown = h;
        }

        private void EnsureVisible(int row)
        {
            if (!vShown || row < fixedRows)
                return;
            if (row < FirstScrollRow)
            {
                vScroll.Value = row - fixedRows;
                return;
            }
            int space = ContentHeight - FixedHeight() - rows[row].Height, top = row;
            while (top > fixedRows && space >= rows[top - 1].Height)
                space -= rows[--top].Height;
            if (top > FirstScrollRow)
                vScroll.Value = top - fixedRows;
        }

        private void Scrolled(object sender, EventArgs e)
        {
            EndEdit(false);
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutChanged();
        }

        internal void InvalidateCell(Position pos)
        {
            Invalidate(CellRectangle(pos));
        }

        /// <summary>Called before a row leaves the grid: an edit in it is cancelled.</summary>
        internal void RemovingRow(RowInfo row)
        {
            if (editor != null && editRow == row)
                EndEdit(true);
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!redraw)
                return;
            Graphics g = e.Graphics;
            Rectangle content = new Rectangle(0, 0, ContentWidth, ContentHeight);
            foreach (KeyValuePair<int, int> row in VisibleRows())
            {
                // Scrolled columns first, then the fixed columns over them.
                for (int pass = 0; pass < 2; pass++)
                {
                    for (int c = 0; c < ColumnsCount; )
                    {
                        CellVirtual cell = CellAt(row.Key, c);
                        int span = cell == null ? 1 : SpanOf(cell);
                        if (cell != null && (c < fixedColumns) == (pass == 1))
                        {
                            Position pos = new Position(row.Key, c);
                            Rectangle rect = new Rectangle(ColumnLeft(c), row.Value, SpanWidth(c, span), rows[row.Key].Height);
                            if (rect.IntersectsWith(e.ClipRectangle))
                            {
                                g.SetClip(Rectangle.Intersect(rect, content));
                                cell.VisualModel.Draw(g, rect, cell.GetDisplayText(pos), Font, rows[row.Key].Selected, pressed == pos);
                            }
                        }
                        c += span;
                    }
                }
            }
            g.ResetClip();
        }

        #endregion

        #region Focus, mouse and keys

        /// <summary>
        /// Moves the focus cell (and with it the selected row) to pos. Cells with an Unselectable
        /// behaviour, and places with no cell, refuse the focus.
        /// </summary>
        internal bool SetFocusCell(Position pos, bool byUser, bool toggle, bool extend)
        {
            if (pos.Row < 0 || pos.Row >= RowsCount || pos.Column < 0 || pos.Column >= ColumnsCount)
                return false;
            pos = Resolve(pos.Row, pos.Column);
            CellVirtual cell = CellAt(pos.Row, pos.Column);
            if (cell == null || !cell.Behaviors.TrueForAll(b => b.CanReceiveFocus))
                return false;
            Position old = FocusCellPosition;
            if (pos != old)
                EndEdit(false);
            if (!extend || !selection.EnableMultiSelection || anchorRow < 0 || anchorRow >= RowsCount)
                anchorRow = pos.Row;
            selection.SelectByFocus(pos.Row, anchorRow, toggle);
            if (pos == old)
                return true;
            focusRow = rows[pos.Row];
            focusColumn = pos.Column;
            EnsureVisible(pos.Row);
            Invalidate();
            PositionEventArgs e = new PositionEventArgs(pos, cell);
            foreach (BehaviorModels.BehaviorModelGroup behavior in cell.Behaviors.ToArray())
                behavior.OnFocusEntered(e);
            // The handlers may have replaced the cell.
            cell = CellAt(pos.Row, pos.Column);
            if (byUser && FocusCellPosition == pos && HasMode(cell, EditableMode.Focus))
                StartEdit(pos, cell, '\0');
            return true;
        }

        private static bool HasMode(CellVirtual cell, EditableMode mode)
        {
            return cell != null && cell.DataModel != null && (cell.DataModel.EditableMode & mode) != 0;
        }

        private bool Has(GridSpecialKeys key)
        {
            return (SpecialKeys & key) != 0;
        }

        /// <summary>The column whose right edge is under p and whose cell has a width-resizing behaviour, or -1.</summary>
        private int ResizeColumnAt(Point p)
        {
            int r, c;
            if (!HitTest(p, out r, out c))
                return -1;
            if (p.X - ColumnLeft(c) <= 3 && c > 0)
                c--;
            else if (ColumnLeft(c) + columns[c].Width - p.X > 3)
                return -1;
            CellVirtual cell = CellAt(r, c);
            return cell != null && cell.Behaviors.Exists(b => b.ResizesWidth) ? c : -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!ContainsFocus)
                Focus();
            EndEdit(false);
            downRow = -1;
            int r, c;
            if (e.Button == MouseButtons.Left && (resizeColumn = ResizeColumnAt(e.Location)) >= 0)
                return;
            if (!HitTest(e.Location, out r, out c))
                return;
            Position pos = Resolve(r, c);
            if (e.Button == MouseButtons.Right)
            {
                if (ContextMenuStyle == ContextMenuStyle.CellContextMenu
                    || ContextMenuStyle == ContextMenuStyle.CustomSelection && !rows[r].Selected)
                    SetFocusCell(pos, true, false, false);
                return;
            }
            if (e.Button != MouseButtons.Left)
                return;
            downRow = r;
            downColumn = c;
            if (e.Clicks > 1)
                return;
            suppressClick = false;
            SetFocusCell(pos, true, (ModifierKeys & Keys.Control) != 0, (ModifierKeys & Keys.Shift) != 0);
            CellVirtual cell = CellAt(pos.Row, pos.Column);
            if (cell != null && cell.Behaviors.Exists(b => b.Pressable))
            {
                pressed = pos;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (resizeColumn >= 0)
            {
                columns[resizeColumn].Width = Math.Max(AutoSizeMinWidth, e.X - ColumnLeft(resizeColumn));
                return;
            }
            if (e.Button == MouseButtons.None)
                Cursor = ResizeColumnAt(e.Location) >= 0 ? Cursors.VSplit : Cursors.Default;
            int r, c;
            if (!GridToolTipActive || !HitTest(e.Location, out r, out c) || Resolve(r, c) == toolTipCell)
                return;
            toolTipCell = Resolve(r, c);
            Cells.Real.Cell cell = CellAt(toolTipCell.Row, toolTipCell.Column) as Cells.Real.Cell;
            if (toolTip == null)
                toolTip = new ToolTip();
            if (cell == null || string.IsNullOrEmpty(cell.ToolTipText))
                toolTip.Hide(this);
            else
                toolTip.Show(cell.ToolTipText, this, e.X, e.Y + 20);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            toolTipCell = Position.Empty;
            if (toolTip != null)
                toolTip.Hide(this);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (pressed != Position.Empty)
            {
                pressed = Position.Empty;
                Invalidate();
            }
            if (resizeColumn >= 0)
            {
                resizeColumn = -1;
                return;
            }
            int r, c;
            if (e.Button != MouseButtons.Left || downRow < 0 || suppressClick || !HitTest(e.Location, out r, out c) || r != downRow || c != downColumn)
                return;
            // Looked up again: focus handlers may have placed a new cell here on mouse down.
            ClickCell(Resolve(r, c), false);
        }

        /// <summary>Raises the cell's click or double click, then edits the cell now there if it edits on that.</summary>
        private void ClickCell(Position pos, bool twice)
        {
            CellVirtual cell = CellAt(pos.Row, pos.Column);
            if (cell == null)
                return;
            if (twice)
                cell.OnDoubleClick(new PositionEventArgs(pos, cell));
            else
                cell.OnClick(new PositionEventArgs(pos, cell));
            cell = CellAt(pos.Row, pos.Column);
            if (pos == FocusCellPosition && HasMode(cell, twice ? EditableMode.DoubleClick : EditableMode.SingleClick))
                StartEdit(pos, cell, '\0');
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (downRow < 0)
                return;
            suppressClick = true;
            ClickCell(Resolve(downRow, downColumn), true);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (vShown)
                vScroll.Value = Math.Max(0, Math.Min(vScroll.Maximum - vScroll.LargeChange + 1, vScroll.Value - e.Delta / 120 * 3));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                    return Has(GridSpecialKeys.Arrows);
                case Keys.PageUp: case Keys.PageDown:
                    return Has(GridSpecialKeys.PageDownUp);
                case Keys.Tab:
                    return Has((keyData & Keys.Shift) != 0 ? GridSpecialKeys.ShiftTab : GridSpecialKeys.Tab);
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// The focus cell and its behaviours get the key first; then the grid moves the focus for
        /// the keys enabled in SpecialKeys, or opens the editor on F2.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Position pos = FocusCellPosition;
            CellVirtual cell = CellAt(pos.Row, pos.Column);
            if (cell != null)
                cell.OnKeyDown(new PositionKeyEventArgs(pos, cell, e));
            if (e.Handled)
                return;
            pos = FocusCellPosition;
            int page = vShown ? vScroll.LargeChange : RowsCount;
            switch (e.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.PageUp: case Keys.PageDown:
                    if (!IsInputKey(e.KeyCode))
                        return;
                    int step = e.KeyCode == Keys.Up ? -1 : e.KeyCode == Keys.Down ? 1 : e.KeyCode == Keys.PageUp ? -page : page;
                    int row = pos.Row < 0 ? fixedRows : Math.Max(0, Math.Min(RowsCount - 1, pos.Row + step));
                    SetFocusCell(new Position(row, Math.Max(0, pos.Column)), true, false, e.Shift);
                    break;
                case Keys.Left: case Keys.Right:
                    if (Has(GridSpecialKeys.Arrows) && pos.Row >= 0)
                        MoveAcross(pos, e.KeyCode == Keys.Right ? 1 : -1, false);
                    break;
                case Keys.Tab:
                    if (IsInputKey(e.KeyData) && pos.Row >= 0)
                        MoveAcross(pos, e.Shift ? -1 : 1, true);
                    break;
                case Keys.F2:
                    if (HasMode(cell, EditableMode.F2Key))
                        StartEdit(pos, cell, '\0');
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        /// <summary>Moves the focus to the next cell left or right that takes it; with wrap, on to the next or previous row.</summary>
        private void MoveAcross(Position pos, int step, bool wrap)
        {
            int r = pos.Row, c = pos.Column;
            while (true)
            {
                c += step;
                if (c < 0 || c >= ColumnsCount)
                {
                    if (!wrap)
                        return;
                    r += step;
                    c = step > 0 ? -1 : ColumnsCount;
                    if (r < 0 || r >= RowsCount)
                        return;
                    continue;
                }
                if (Resolve(r, c) != pos && SetFocusCell(new Position(r, c), true, false, false))
                    return;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            Position pos = FocusCellPosition;
            CellVirtual cell = CellAt(pos.Row, pos.Column);
            if (!char.IsControl(e.KeyChar) && editor == null && HasMode(cell, EditableMode.AnyKey))
            {
                StartEdit(pos, cell, e.KeyChar);
                e.Handled = true;
            }
        }

        #endregion

        #region Editing

        internal bool IsEditing(CellVirtual cell, Position pos)
        {
            return editor != null && editCell == cell && editRow.Index == pos.Row && editColumn == pos.Column;
        }

        internal bool IsEditing(CellVirtual cell)
        {
            return editor != null && editCell == cell;
        }

        /// <summary>
        /// Opens the cell's editor over it: OnEditStarting goes to the cell (and through
        /// CellVirtual to its behaviours) before the editor reads the value.
        /// </summary>
        private void StartEdit(Position pos, CellVirtual cell, char first)
        {
            EditorControlBase model = cell.DataModel as EditorControlBase;
            if (model == null || !model.EnableEdit || IsEditing(cell, pos))
                return;
            EndEdit(false);
            PositionCancelEventArgs e = new PositionCancelEventArgs(pos, cell);
            cell.OnEditStarting(e);
            Rectangle rect = CellRectangle(pos);
            if (!e.StartEdit || rect.IsEmpty)
                return;
            Control control = model.CreateEditor();
            control.Font = cell.VisualModel.Font ?? Font;
            model.SetEditorValue(control, cell.GetValue(pos), cell.GetDisplayText(pos));
            TextBox textBox = control as TextBox;
            if (first != '\0' && textBox != null)
            {
                textBox.Text = first.ToString();
                textBox.SelectionStart = 1;
            }
            control.Bounds = rect;
            control.PreviewKeyDown += delegate (object s, PreviewKeyDownEventArgs a)
            {
                if (a.KeyCode == Keys.Enter || a.KeyCode == Keys.Escape)
                    a.IsInputKey = true;
            };
            control.KeyDown += EditorKeyDown;
            control.Leave += delegate (object s, EventArgs a)
            {
                if (editor == s)
                    EndEdit(false, false);
            };
            editor = control;
            editCell = cell;
            editRow = rows[pos.Row];
            editColumn = pos.Column;
            Controls.Add(control);
            control.Focus();
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && Has(GridSpecialKeys.Enter))
                EndEdit(false);
            else if (e.KeyCode == Keys.Escape && Has(GridSpecialKeys.Escape))
                EndEdit(true);
            else
                return;
            e.Handled = true;
        }

        /// <summary>Closes the open editor; unless cancelled, its value is converted and stored. Then OnEditEnded.</summary>
        internal void EndEdit(bool cancel)
        {
            EndEdit(cancel, true);
        }

        private void EndEdit(bool cancel, bool refocus)
        {
            if (editor == null)
                return;
            Control control = editor;
            CellVirtual cell = editCell;
            Position pos = new Position(editRow.Index, editColumn);
            EditorControlBase model = (EditorControlBase)cell.DataModel;
            editor = null;
            editCell = null;
            refocus = refocus && control.ContainsFocus;
            if (!cancel && pos.Row >= 0)
            {
                object value;
                if (model.TryGetEditorValue(control, out value))
                    cell.SetValue(pos, value);
            }
            Controls.Remove(control);
            control.Dispose();
            if (refocus)
                Focus();
            if (pos.Row >= 0)
                cell.OnEditEnded(new PositionCancelEventArgs(pos, cell));
            Invalidate();
        }

        #endregion
    }
}
