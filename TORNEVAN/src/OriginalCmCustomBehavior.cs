/*
 * Manages focus and keys in the OriginalCM grid. When a row gains focus, its column 1 cell is cut
 * from two columns to one and a blue underlined link cell is put in column 2, and the row that had
 * focus before is merged back. prevRow records which row is split, and NewSel tells the click
 * handler whether that row was just entered. Clicking or double-clicking the link calls
 * BrowseCmFiles, and Delete, Ctrl+Home and Ctrl+End act on the selection. All work goes through
 * the OriginalCM instance given to OriginalCmRef, and each handler passes exceptions to its
 * HandleException.
 */
using System;


using SourceGrid2;
using System.Drawing;
using System.Windows.Forms;





namespace TORNEVAN
{
    internal class OriginalCmCustomBehavior : SourceGrid2.BehaviorModels.BehaviorModelGroup
    {
        /// <summary>
        /// This property can only be set. It must be set before the grid raises any event, because
        /// every handler uses the stored reference, even in its catch block.
        /// </summary>
        public OriginalCM OriginalCmRef
        {
            set
            {
                this._originalCmRef = value;
            }
        }
        
        public override void OnFocusEntered(PositionEventArgs e)
        {

            // When Selection.Count is more than 1, the handler returns at once, so no row's layout
            // changes during a multi-cell selection.
            try
            {
                #region find Out Selecrted Row from previous and current selections
                 
                 /*Our aim is to change the Old row back to original settings and change the new row
                   to the changed focus enters settings.
                */
                
                if ((this._originalCmRef.OriginalCmGrid as GridVirtual).Selection.Count > 1)
                    return;
              
                // If reading Index throws or gives a negative value, prevRow is dropped and this
                // entry is treated as a first selection.
                try
                {
                 
                    if (prevRow.Index < 0)
                        prevRow = null;
                }
                catch
                {
                    prevRow = null;
                }
               
                // On a first focus there is no row to restore, so the current row is recorded and
                // NewSel is set.
                if (prevRow == null)
                {
                    this.NewSel = true;
                    this.prevRow = (this._originalCmRef.OriginalCmGrid as GridVirtual).Rows[e.Position.Row];
                }
                else
                {
                    // If focus re-enters the same row while column 1 already spans one column, the
                    // link is already there: nothing is rebuilt and NewSel is cleared. Any other
                    // case lays the row out again.
                    if (prevRow.Index != e.Position.Row || (this._originalCmRef.OriginalCmGrid[e.Position.Row, 1].ColumnSpan != 1))
                    {
                        this.NewSel = true;
                    }
                    else
                    {
                        NewSel = false;
                        return;
                    }
                    if (prevRow.Index != e.Position.Row)
                        NewSel = true;

                    // The old row is merged back only if its index is still below RowsCount,
                    // differs from the new row and is currently split. For example, moving from
                    // row 3 to row 5 removes cell (3,2) and sets the span of (3,1) to 2.
                    if (prevRow.Index != -1 && prevRow.Index < (this._originalCmRef.OriginalCmGrid as GridVirtual).RowsCount)
                        if (prevRow.Index != e.Position.Row &&
                            this._originalCmRef.OriginalCmGrid[prevRow.Index, 1].ColumnSpan == 1)
                        {
                            this._originalCmRef.OriginalCmGrid.RemoveCell(prevRow.Index, 2);
                            this._originalCmRef.OriginalCmGrid[prevRow.Index, 1].ColumnSpan = 2;
                        }
                    this.prevRow = (this._originalCmRef.OriginalCmGrid as GridVirtual).Rows[e.Position.Row];
                }
                
                #endregion


                #region Change Custom VisualProperties for New  Enter Row
                // Both shared visual models are reset on every focus entry to right-aligned,
                // underlined 8pt blue text; only VisualProperties5 also gets a pale blue
                // background.
                this._originalCmRef.VisualProperties4.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
                (this._originalCmRef.VisualProperties4 as SourceGrid2.VisualModels.Common).Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif,
                                                                         8f, FontStyle.Underline);

                this._originalCmRef.VisualProperties4.ForeColor = Color.Blue;

                this._originalCmRef.VisualProperties5.BackColor = Color.FromArgb(237, 243, 254);
                
                this._originalCmRef.VisualProperties5.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif,
                                                         8f, FontStyle.Underline);
                this._originalCmRef.VisualProperties5.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;

              this._originalCmRef.VisualProperties5.ForeColor = Color.Blue;
                #endregion

                #region change Cells etc

                base.OnFocusEntered(e);
                // Column 1 drops to one column after the base call, which frees column 2 for the
                // new link.
                this._originalCmRef.OriginalCmGrid[e.Position.Row, 1].ColumnSpan = 1;
    
                // A new Link cell is made on each entry, labelled with the ID_OCM_BROWSE message
                // and bound to its position. This behavior is added to it, so focus, key and
                // double-click events on the link come back to these handlers.
                this._originalCmRef.OriginalCmGrid[e.Position.Row, 2] = new SourceGrid2.Cells.Real.Link((object)AppUtil.GetMessage("ID_OCM_BROWSE"));
                Position linkPosition = new Position(e.Position.Row, 2);
                (this._originalCmRef.OriginalCmGrid[e.Position.Row, 2] as SourceGrid2.Cells.ICell).BindToGrid(this._originalCmRef.OriginalCmGrid, linkPosition);
                (this._originalCmRef.OriginalCmGrid[e.Position.Row, 2] as SourceGrid2.Cells.ICell).ColumnSpan = 1;
                (this._originalCmRef.OriginalCmGrid[e.Position.Row, 2] as SourceGrid2.Cells.ICellVirtual).Behaviors.Add(this);
                (this._originalCmRef.OriginalCmGrid[e.Position.Row, 2] as SourceGrid2.Cells.Real.Link).Click += new SourceGrid2.PositionEventHandler(OriginalCmCustomBehavior_Click);
                // Odd rows use VisualProperties4 and even rows use VisualProperties5; for example,
                // row 3 uses 4 and row 4 uses 5.
                if (e.Position.Row % 2 == 1)
                {
                    (this._originalCmRef.OriginalCmGrid[e.Position.Row, 2] as SourceGrid2.Cells.ICell).VisualModel = this._originalCmRef.VisualProperties4;
                }
                else
                {
                    (this._originalCmRef.OriginalCmGrid[e.Position.Row, 2] as SourceGrid2.Cells.ICell).VisualModel = this._originalCmRef.VisualProperties5;
                }

                #endregion
            }
            catch (Exception ex)
            {
                _originalCmRef.HandleException(ex);
            }
        } 

          
        
        public override void OnKeyDown(PositionKeyEventArgs e)
        {
            try
            {   
                // Ctrl+Home clears the selection and selects only row index 1, not 0. Ctrl+End
                // does the same for the last row, RowsCount - 1.
                if (e.KeyEventArgs.Control && e.KeyEventArgs.KeyCode == Keys.Home)
                {
                    (this._originalCmRef.OriginalCmGrid as GridVirtual).Selection.Clear();
                    (this._originalCmRef.OriginalCmGrid as GridVirtual).Rows[1].Focus();
                    (this._originalCmRef.OriginalCmGrid as GridVirtual).Rows[1].Select = true;
                }
                else if (e.KeyEventArgs.Control && e.KeyEventArgs.KeyCode == Keys.End)
                {
                    int rowsCount1 = (this._originalCmRef.OriginalCmGrid as GridVirtual).RowsCount - 1;
                     (this._originalCmRef.OriginalCmGrid as GridVirtual).Selection.Clear();
                    (this._originalCmRef.OriginalCmGrid as GridVirtual).Rows[rowsCount1].Focus();
                    (this._originalCmRef.OriginalCmGrid as GridVirtual).Rows[rowsCount1].Select = true;
                }
                else if (e.KeyEventArgs.KeyCode == Keys.Delete)
                {
                    bool isRowContainCm = false;
                    // The delete item is removed from the context menu first. It is added back
                    // only when at least one selected row has non-empty column 1 text, and only
                    // then does deletion run, so a selection of empty rows deletes nothing.
                    if (this._originalCmRef.OriginalCmContextMenu.MenuItems.Contains(this._originalCmRef.OriginalCmDeleteMenuItem))
                      this._originalCmRef.OriginalCmContextMenu.MenuItems.Remove(this._originalCmRef.OriginalCmDeleteMenuItem);
                    isRowContainCm = false;
                    for (int i = 0; i < (this._originalCmRef.OriginalCmGrid as GridVirtual).Selection.SelectedRows.Length; ++i)
                    {
                        int selectedRowIndex = (this._originalCmRef.OriginalCmGrid as GridVirtual).Selection.SelectedRows[i].Index;
                        if (this._originalCmRef.OriginalCmGrid[selectedRowIndex, 1].DisplayText != String.Empty)
                        {
                            isRowContainCm = true;
                            break;
                        }
                    }
                    if (isRowContainCm)
                    {
                       this._originalCmRef.OriginalCmContextMenu.MenuItems.Add(this._originalCmRef.OriginalCmDeleteMenuItem);
                        this._originalCmRef.DeleteCmFromLibrary(true);
                    }
                }
            }
            catch (Exception ex)
            {
               this._originalCmRef.HandleException(ex);
               // Failures here also re-enable the screen, so a failed delete still ends with the
               // screen enabled.
               this._originalCmRef.EnableScreen(true);
            }
        }

        /// <summary>
        /// While NewSel is set, a call only clears the flag and returns, so a click right after a
        /// row is entered does not browse. Later clicks on column 2 call BrowseCmFiles, and clicks
        /// on other columns do nothing.
        /// </summary>
        public void OriginalCmCustomBehavior_Click(object sender, PositionEventArgs e)
        {
            try
            {
                if (this.NewSel)
                {
                    this.NewSel = false;
                    return;
                }
                if (e.Position.Column == 2)
                {
                    this._originalCmRef.BrowseCmFiles();
                    this.NewSel = false;
                }
            }
            catch (Exception ex)
            {
                this._originalCmRef.HandleException(ex);
            }
        }

        /// <summary>
        /// A double click counts as a click only on column 2 of a row that is already split,
        /// meaning column 1 spans one column, which is where the link sits.
        /// </summary>
        public override void OnDoubleClick(PositionEventArgs e)
        {
            try
            {
                if (this._originalCmRef.OriginalCmGrid[e.Position.Row, 1].ColumnSpan != 1)
                    return;
                if (e.Position.Column != 2)
                    return;
                this.OriginalCmCustomBehavior_Click(null, e);

            }
            catch (Exception ex)
            {
                this._originalCmRef.HandleException(ex);
            }
        }

        /// <summary>
        /// This is the row that currently shows the link; the next focus entry compares its Index
        /// with the new row.
        /// </summary>
        private RowInfo prevRow;
        /// <summary>
        /// Set when focus enters a new row or one that must be laid out again; cleared by the click
        /// handler or by re-entering the same row.
        /// </summary>
        private bool NewSel;

        private OriginalCM _originalCmRef;
        public OriginalCmCustomBehavior()
        {
            this.prevRow = null;
            this.NewSel = false;
        }
    }

}
