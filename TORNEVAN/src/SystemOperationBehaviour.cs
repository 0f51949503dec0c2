/*
 * Watches edits in the Settings form's SystemOperationGrid. OnEditStarting saves the cell's
 * display text in _prevValue, and OnEditEnded compares it with the new text to mark the form
 * dirty. When an edit ends on the CONTROL_INPUT row, the form also calls
 * SetControlInputDataOnScreen and then InitializeControlInput. Both overrides skip column 0 and
 * pass exceptions to HandleException.
 */
using System;
using System.Windows.Forms;
using SourceGrid2;
using SourceGrid2.BehaviorModels;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Real;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.ColumnDataModels;
using SourceGrid2.DataModels;
using SourceGrid2.DataModels.Validators;
using SourceGrid2.RowDataModels;
using SourceGrid2.ToolTipModels;
using SourceGrid2.Cells.Editors;

namespace TORNEVAN
{
    public class SystemOperationBehaviour : BehaviorModelGroup
    {
        #region Private Members

        /// <summary>
        /// Display text captured when an edit starts. OnEditEnded compares against it, so it has to
        /// come from the same edit.
        /// </summary>
        private string _prevValue;
        private Settings _settingsRef;
        #endregion Private Members

        #region Constructor
        public SystemOperationBehaviour(Settings formRef)
            : base()
        {
            _settingsRef = formRef;
        }
        #endregion Constructor

        #region Public Methods

        public override void OnEditStarting(PositionCancelEventArgs e)
        {
            try
            {
                base.OnEditStarting(e);
                int row = e.Position.Row;
                int col = e.Position.Column;
                Grid testGrid = _settingsRef.SystemOperationGrid;
                // Column 0 is not tracked, so edits there store nothing and never mark the form
                // dirty.
                if (col == 0)
                {
                    return;
                }
                else
                {
                    _prevValue = testGrid[row, col].DisplayText;
                }

            }
            catch (Exception ex)
            {
                _settingsRef.HandleException(ex);
            }
        }

        public override void OnEditEnded(PositionCancelEventArgs e)
        {
            try
            {
                base.OnEditEnded(e);
                int row = e.Position.Row;
                int col = e.Position.Column;

                Grid testGrid = _settingsRef.SystemOperationGrid;
                if (col == 0)
                {
                    return;
                }
                else
                {
                    String value = testGrid[row, col].DisplayText;

                    // String.Equals compares ordinally, so any difference in case or spacing
                    // counts as a change.
                    if (!_prevValue.Equals(value))
                    {
                        _settingsRef.SetDirty(true);
                    }

                    // This check runs after the dirty check and always sets dirty. Ending an edit
                    // on this row therefore refreshes the control-input data and flags unsaved
                    // changes even when the same value is chosen again.
                    if (row == (int)Settings.SystemOperationRowValues.CONTROL_INPUT)
                    {
                        _settingsRef.SetControlInputDataOnScreen();
                        _settingsRef.InitializeControlInput();
                        _settingsRef.SetDirty(true);
                    }
                }
            }
            catch (Exception ex)
            {
                _settingsRef.HandleException(ex);
            }
        }

        #endregion Public Methods

    }
}
