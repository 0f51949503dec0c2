/*
 * Marks the Settings form dirty when an edit in its VoiceOutputGrid changes a cell's displayed
 * text. OnEditStarting stores the text in _prevValue and OnEditEnded compares it with the text
 * after the edit, so the two overrides must run as a pair for the same cell. Both skip column 0
 * and pass exceptions to the form's HandleException instead of letting them reach the grid.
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
    public class VoiceOutputBehaviour : BehaviorModelGroup
    {
        #region Private Members

        /// <summary>
        /// Text seen at the start of the current edit. It is overwritten each time an edit starts
        /// outside column 0.
        /// </summary>
        private string _prevValue;
        private Settings _settingsRef;
        #endregion Private Members

        #region Constructor
        public VoiceOutputBehaviour(Settings formRef)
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
                Grid testGrid = _settingsRef.VoiceOutputGrid;
                // Column 0 is excluded, so it never updates _prevValue and never sets dirty.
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

                Grid testGrid = _settingsRef.VoiceOutputGrid;
                if (col == 0)
                {
                    return;
                }
                else
                {
                    String value = testGrid[row, col].DisplayText;

                    // The comparison is ordinal, so re-entering the same text leaves the dirty
                    // flag alone, while a change in case alone sets it.
                    if (!_prevValue.Equals(value))
                    {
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
