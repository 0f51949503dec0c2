/*
 * Defines a parallel-array record for device BGM data and a grid behavior for the original-BGM
 * grid. The behavior shows a browse link in column 2 of the focused row, and collapses that link
 * on the row that loses focus. It also routes link clicks, double-clicks and keys to the owning
 * OriginalBGM screen. prevRow and NewSel are shared between focus and click handling, so the first
 * click after a row's link is created does not open the browser. OriginalBgmRef must be set before
 * any handler runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SourceGrid2;
using SourceGrid2.BehaviorModels;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Real;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.VisualModels;
using SourceGrid2.Cells.Editors;




namespace TORNEVAN
{
    #region structure definitions
    /// <summary>
    /// Holds one column per array, all of the same length, so entry i of every array describes the
    /// same item. SNo holds Int32 values and the other arrays hold strings.
    /// </summary>
    public struct DeviceBGMData
    {
        public Array SNo;
        public Array BGM;
        public Array NoChannel;
        public Array SampFreq;
        public Array BitRate;
        public DeviceBGMData(int arraySize)
        {
            SNo = Array.CreateInstance(typeof(System.Int32), arraySize);
            BGM = Array.CreateInstance(typeof(System.String), arraySize);
            NoChannel = Array.CreateInstance(typeof(System.String), arraySize);
            SampFreq = Array.CreateInstance(typeof(System.String), arraySize);
            BitRate = Array.CreateInstance(typeof(System.String), arraySize);
        }
    }
    #endregion
    /// <summary>
    /// Grid behavior that is added to the link cells it creates, so it also receives focus and
    /// click events from those cells.
    /// </summary>
    internal class OriginalBgmCustomBehavior : BehaviorModelGroup
    {
        /// <summary>
        /// Owning screen that provides the grid, the visual models, the context menu and the
        /// browse, delete and error handlers.
        /// </summary>
        private OriginalBGM _originalBgmRef;
        public OriginalBGM OriginalBgmRef
        {
            set
            {
                this._originalBgmRef = value;
            }
        }
        /// <summary>
        /// Row whose column 1 was last narrowed to make room for the link, so it can be widened
        /// again when another row gets focus.
        /// </summary>
        private RowInfo prevRow = null;
        /// <summary>
        /// True right after a focus change sets up a link, which makes the next click handler call
        /// return without browsing.
        /// </summary>
        private bool NewSel = false;
        /// <summary>
        /// Splits the focused row's column 1 (normally spanning two columns) and places a clickable
        /// link in column 2, restoring the previous row first.
        /// </summary>
        public override void OnFocusEntered(SourceGrid2.PositionEventArgs e)
        {
            try
            {
                // With a multi-row selection, no link is shown, so all rows keep their layout.
                if (this._originalBgmRef.OriginalBgmGrid.Selection.Count > 1)
                {
                    return;
                }
                // A null prevRow throws here, and a detached row reports a negative index; both
                // cases are treated as having no previous row.
                try
                {
                    if (this.prevRow.Index < 0)
                        this.prevRow = null;
                }
                catch
                {
                    this.prevRow = null;
                }
                if (this.prevRow == null)
                {
                    this.NewSel = true;
                    this.prevRow = this._originalBgmRef.OriginalBgmGrid.Rows[e.Position.Row];
                }
                else
                {
                    // Focus landing again in a row that is already split (for example on its own
                    // link cell) changes nothing, so the handler returns early.
                    if ((prevRow.Index != e.Position.Row) || this._originalBgmRef.OriginalBgmGrid[e.Position.Row, 1].ColumnSpan != 1)//row changed
                        this.NewSel = true;
                    else
                    {
                        this.NewSel = false;
                        return;
                    }
                    if (prevRow.Index != e.Position.Row)
                        NewSel = true;
                    // After sorting, the stored row may be out of range, so it is restored only
                    // while its index is still valid.
                    if (prevRow.Index != -1 && prevRow.Index < this._originalBgmRef.OriginalBgmGrid.RowsCount)//prevRow has become invalid; since rows have been sorted!
                    {
                        // Removes the old link and widens column 1 back over column 2, but only if
                        // that row was actually split.
                        if (prevRow.Index != e.Position.Row && this._originalBgmRef.OriginalBgmGrid[this.prevRow.Index, 1].ColumnSpan == 1)// reset 
                        {
                            this._originalBgmRef.OriginalBgmGrid.RemoveCell(this.prevRow.Index, 2);
                            this._originalBgmRef.OriginalBgmGrid[this.prevRow.Index, 1].ColumnSpan = 2;
                        }
                    }
                    this.prevRow = this._originalBgmRef.OriginalBgmGrid.Rows[e.Position.Row];
                }
                // Restyles both shared visual models as underlined blue text, and model 5 also
                // gets a light background. These models are reused for every link cell.
                this._originalBgmRef.VisualProperties4.TextAlignment = ContentAlignment.MiddleLeft;
                this._originalBgmRef.VisualProperties4.Font = new Font(System.Drawing.FontFamily.GenericSansSerif, 8.0F, ((FontStyle)(System.Drawing.FontStyle.Underline)));
                this._originalBgmRef.VisualProperties4.ForeColor = System.Drawing.Color.Blue;
                this._originalBgmRef.VisualProperties5.BackColor = System.Drawing.Color.FromArgb(237,243,254);
                this._originalBgmRef.VisualProperties5.Font = new Font(System.Drawing.FontFamily.GenericSansSerif, 8.0F, ((FontStyle)(System.Drawing.FontStyle.Underline)));
                this._originalBgmRef.VisualProperties5.TextAlignment = ContentAlignment.MiddleLeft;
                this._originalBgmRef.VisualProperties5.ForeColor = System.Drawing.Color.Blue;
                base.OnFocusEntered(e);

                // Column 1 must drop to a span of 1 before column 2 can hold its own cell.
                this._originalBgmRef.OriginalBgmGrid[e.Position.Row, 1].ColumnSpan = 1;
                this._originalBgmRef.OriginalBgmGrid[e.Position.Row, 2] = new SourceGrid2.Cells.Real.Link(AppUtil.GetMessage("ID_OCM_BROWSE"));
                SourceGrid2.Position pos = new Position(e.Position.Row, 2);
                this._originalBgmRef.OriginalBgmGrid[e.Position.Row, 2].BindToGrid(this._originalBgmRef.OriginalBgmGrid, pos);
                this._originalBgmRef.OriginalBgmGrid[e.Position.Row, 2].ColumnSpan = 1;
                // Adding this behavior makes the link report focus and clicks back here, and these
                // reach OriginalBgmCustomBehavior_Click.
                this._originalBgmRef.OriginalBgmGrid[e.Position.Row, 2].Behaviors.Add(this);
                ((SourceGrid2.Cells.Real.Link)this._originalBgmRef.OriginalBgmGrid[e.Position.Row, 2]).Click += new SourceGrid2.PositionEventHandler(this.OriginalBgmCustomBehavior_Click);
                // Odd rows use VisualProperties4 and even rows use VisualProperties5, for example
                // row 3 gets model 4 and row 4 gets model 5.
                if (e.Position.Row % 2 == 1)
                    this._originalBgmRef.OriginalBgmGrid[e.Position.Row, 2].VisualModel = this._originalBgmRef.VisualProperties4;
                else
                    this._originalBgmRef.OriginalBgmGrid[e.Position.Row, 2].VisualModel = this._originalBgmRef.VisualProperties5;
            }
            catch (Exception ex)
            {
                // Any failure while rebuilding the row is passed to the screen's exception handler
                // and not rethrown.
                this._originalBgmRef.HandleException(ex);
            }
        }

        /// <summary>
        /// Opens the BGM file browser for a click on column 2, unless the click is the one that
        /// came with the focus change that just created the link.
        /// </summary>
        public void OriginalBgmCustomBehavior_Click(object sender, SourceGrid2.PositionEventArgs e)
        {
            try
            {
                if (this.NewSel == true)
                {
                    this.NewSel = false;
                    return;
                }

                if (e.Position.Column == 2)
                {
                    this._originalBgmRef.BrowseBgmFiles();
                    this.NewSel = false;
                }
            }
            catch (Exception ex)
            {
                this._originalBgmRef.HandleException(ex);
            }
        }
        /// <summary>
        /// Handles Ctrl+Home, Ctrl+End and Delete for the grid.
        /// </summary>
        public override void OnKeyDown(SourceGrid2.PositionKeyEventArgs e)
        {
            try
            {
            	// Ctrl+Home clears the selection, then focuses and selects the row at index 1.
            	if (e.KeyEventArgs.Control && (e.KeyEventArgs.KeyCode == Keys.Home))
                {
                    this._originalBgmRef.OriginalBgmGrid.Selection.Clear();
                    this._originalBgmRef.OriginalBgmGrid.Rows[1].Focus();
                    this._originalBgmRef.OriginalBgmGrid.Rows[1].Select = true;
                }
                else if (e.KeyEventArgs.Control && (e.KeyEventArgs.KeyCode == Keys.End))
                {
                    // Ctrl+End targets the last row, RowsCount minus 1.
                    int intRowCount = this._originalBgmRef.OriginalBgmGrid.RowsCount - 1;
                    this._originalBgmRef.OriginalBgmGrid.Selection.Clear();
                    this._originalBgmRef.OriginalBgmGrid.Rows[intRowCount].Focus();
                    this._originalBgmRef.OriginalBgmGrid.Rows[intRowCount].Select = true;
                }
                else if (e.KeyEventArgs.KeyCode == Keys.Delete)
                {
                    //Delete option in right click context menu
                    bool rowFilled = false;
                    // The Delete menu item is removed first and is added back only if the
                    // selection has something to delete.
                    if (this._originalBgmRef.OriginalBgmContextMenu.MenuItems.Contains(this._originalBgmRef.OriginalBgmDeleteMenuItem))
                    {
                        this._originalBgmRef.OriginalBgmContextMenu.MenuItems.Remove(this._originalBgmRef.OriginalBgmDeleteMenuItem);
                    }
                    // Check whether the selected rows are empty.
                    rowFilled = false;
                    // A row counts as filled when its column 1 text is non-empty, and one filled
                    // row is enough.
                    for (int i = 0; i < this._originalBgmRef.OriginalBgmGrid.Selection.SelectedRows.Length; i++)
                    {
                        int intSelRowNo = this._originalBgmRef.OriginalBgmGrid.Selection.SelectedRows[i].Index;
                        if (this._originalBgmRef.OriginalBgmGrid[intSelRowNo, 1].DisplayText != string.Empty)
                        {
                            rowFilled = true;
                            break;
                        }
                    }
                    // If any one of the selected row is not empty, then enable the delete menu (else disable the delete menu)                            
                    if (rowFilled == true)
                    {
                        this._originalBgmRef.OriginalBgmContextMenu.MenuItems.Add(this._originalBgmRef.OriginalBgmDeleteMenuItem);
                        // Deletes from the library with the flag set to true, then re-enables the
                        // screen.
                        this._originalBgmRef.DeleteBgmFromLibrary(true);
                        this._originalBgmRef.EnableScreen(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // The screen is re-enabled after a failure too, so it does not stay disabled.
                this._originalBgmRef.HandleException(ex);
                this._originalBgmRef.EnableScreen(true);
            }
        }
        /// <summary>
        /// Treats a double-click on a split row's link column like a single click, which still
        /// obeys NewSel.
        /// </summary>
        public override void OnDoubleClick(SourceGrid2.PositionEventArgs e)
        {
            try
            {
                // A column 1 span other than 1 means the row has no link, so the double-click is
                // ignored.
                if (this._originalBgmRef.OriginalBgmGrid[e.Position.Row, 1].ColumnSpan != 1)
                {
                    return;
                }
                if (e.Position.Column != 2)
                {
                    return;
                }
                OriginalBgmCustomBehavior_Click(null, e);
            }
            catch (Exception ex)
            {
                this._originalBgmRef.HandleException(ex);
            }
        }
    }
}
