/*
 * Turns a double-click on a grid row into a call to the owning Settings form's
 * SpawnCtrlIPStartNoEdit, passing the row number minus the form's FixedRows count so that the form
 * gets an index relative to its data rows. Any exception is passed to the form's HandleException
 * and does not reach the grid.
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

namespace TORNEVAN
{
    public class ControlInputBehaviour : BehaviorModelGroup
    {
        #region Private Members

        private Settings _settingsRef;
        #endregion Private Members

        #region Constructor
        public ControlInputBehaviour(Settings formRef)
            : base()
        {
            _settingsRef = formRef;
        }
        #endregion Constructor

        #region Public Methods
        public override void OnDoubleClick(PositionEventArgs e)
        {
            try
            {
                base.OnDoubleClick(e);
                // For example, with FixedRows at 1, a double-click on grid row 3 passes 2.
                _settingsRef.SpawnCtrlIPStartNoEdit(e.Position.Row - _settingsRef.FixedRows);
            }
            catch (Exception ex)
            {
                _settingsRef.HandleException(ex);
            }
        }

        #endregion Public Methods
    }
}
