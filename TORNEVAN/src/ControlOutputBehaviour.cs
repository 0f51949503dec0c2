/*
 * Keeps the Settings form's ControlOutputGrid consistent while it is edited. OnEditStarting saves
 * the cell's display text in _prevValue. OnEditEnded reads the new text and applies rules that
 * unlock, lock or reset the START_PULSE_TYPE cells according to the choices in the
 * START_PULSE_TRIP, STOP_PULSE_TRAP and START_PULSE_TYPE rows. It then marks the form dirty if the
 * text changed. Both overrides skip column 0 and pass exceptions to HandleException.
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
    public class ControlOutputBehaviour : BehaviorModelGroup
    {
        #region Private Members

        /// <summary>
        /// Display text of the edited cell when the edit began, read by OnEditEnded, so the two
        /// overrides must run as a pair for the same cell.
        /// </summary>
        private string _prevValue;
        private Settings _settingsRef;
        #endregion Private Members

        public ControlOutputBehaviour(Settings formRef)
            : base()
        {
            _settingsRef = formRef;
        }
        public override void OnEditStarting(PositionCancelEventArgs e)
        {
            try
            {
                base.OnEditStarting(e);
                int row = e.Position.Row;
                int col = e.Position.Column;
                Grid testGrid = _settingsRef.ControlOutputGrid;
                // Column 0 is skipped, so an edit there neither records a previous value nor
                // reaches the rules and dirty check.
                if (col == 0)
                {
                    return;
                }
                else
                {
                    // DisplayText is saved rather than Value, so the later comparison uses the
                    // same text the user sees.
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

                Grid testGrid = _settingsRef.ControlOutputGrid;
                if (col == 0)
                {
                    return;
                }
                else
                {
                    // The text after the edit drives both the dependent-cell rules below and the
                    // dirty check at the end.
                    String value = testGrid[row, col].DisplayText;

                    //If Start Pulse Trip is selected, enable StartPulseType field
                    if (row == (int)TORNEVAN.Settings.ControlOutputRowValues.START_PULSE_TRIP && value.Equals(AppUtil.GetMessage("ID_STG_SYNC")))
                    {
                        // The trip row shows the text AppUtil.GetMessage returns for ID_STG_SYNC,
                        // so the type row's selected value becomes editable. Whether its converted
                        // value can be edited depends on the type already chosen.
                        _settingsRef.ControlOutputGrid[(int)Settings.ControlOutputRowValues.START_PULSE_TYPE,
                            (int)Settings.ControlOutputGridCol.SELECTED_VALUE].DataModel.EnableEdit = true;

                        String pulseType = testGrid[(int)Settings.ControlOutputRowValues.START_PULSE_TYPE,
                                       (int)Settings.ControlOutputGridCol.SELECTED_VALUE].DisplayText;
                        // Unless the chosen type is SyncOPTimeMinMax, the converted value is
                        // unlocked. Otherwise it is reset to SyncOPTimeSecMin and locked, the same
                        // rule used when the type row itself is edited.
                        if (!pulseType.Equals(_settingsRef.SyncOPTimeMinMax))
                        {
                            
                            _settingsRef.ControlOutputGrid[(int)Settings.ControlOutputRowValues.START_PULSE_TYPE,
                            (int)Settings.ControlOutputGridCol.CONV_VALUE].DataModel.EnableEdit = true;
                        }
                        else
                        {
                            _settingsRef.ControlOutputGrid[(int)Settings.ControlOutputRowValues.START_PULSE_TYPE,
                            (int)Settings.ControlOutputGridCol.CONV_VALUE].Value = _settingsRef.SyncOPTimeSecMin;
                            _settingsRef.ControlOutputGrid[(int)Settings.ControlOutputRowValues.START_PULSE_TYPE,
                            (int)Settings.ControlOutputGridCol.CONV_VALUE].DataModel.EnableEdit = false;
                        }
                    }
                    else if (row == (int)TORNEVAN.Settings.ControlOutputRowValues.START_PULSE_TRIP && !value.Equals(AppUtil.GetMessage("ID_STG_SYNC")))
                    {
                        // Any other trip value resets the type row to SyncOPTimeMinMin and
                        // SyncOPTimeSecMin and locks both of its cells. They stay fixed until the
                        // trip row is set back to the ID_STG_SYNC text.
                        _settingsRef.ControlOutputGrid[(int)Settings.ControlOutputRowValues.START_PULSE_TYPE,
                        (int)Settings.ControlOutputGridCol.SELECTED_VALUE].Value = _settingsRef.SyncOPTimeMinMin;

                        _settingsRef.ControlOutputGrid[(int)Settings.ControlOutputRowValues.START_PULSE_TYPE,
                        (int)Settings.ControlOutputGridCol.CONV_VALUE].Value = _settingsRef.SyncOPTimeSecMin;

                        _settingsRef.ControlOutputGrid[(int)Settings.ControlOutputRowValues.START_PULSE_TYPE,
                        (int)Settings.ControlOutputGridCol.SELECTED_VALUE].DataModel.EnableEdit = false;

                        _settingsRef.ControlOutputGrid[(int)Settings.ControlOutputRowValues.START_PULSE_TYPE,
                        (int)Settings.ControlOutputGridCol.CONV_VALUE].DataModel.EnableEdit = false;
                    }
                    //Stop Pulse Trap and Start Pulse Type only enable for ms selection
                    else if (row == (int)Settings.ControlOutputRowValues.STOP_PULSE_TRAP && col == (int)Settings.ControlOutputGridCol.SELECTED_VALUE)
                    {
                        // On the STOP_PULSE_TRAP row, choosing SyncOPTimeMinMax forces that row's
                        // converted value to SyncOPTimeSecMin and locks it. Any other choice
                        // unlocks the cell and keeps its current value.
                        if (value.Equals(_settingsRef.SyncOPTimeMinMax))
                        {
                            testGrid[row, (int)Settings.ControlOutputGridCol.CONV_VALUE].Value = _settingsRef.SyncOPTimeSecMin;
                            testGrid[row, (int)Settings.ControlOutputGridCol.CONV_VALUE].DataModel.EnableEdit = false;
                        }
                        else
                        {
                            testGrid[row, (int)Settings.ControlOutputGridCol.CONV_VALUE].DataModel.EnableEdit = true;
                        }
                    }
                    else if (row == (int)Settings.ControlOutputRowValues.START_PULSE_TYPE
                        && col == (int)Settings.ControlOutputGridCol.SELECTED_VALUE)
                    {
                        // The same rule applied to the START_PULSE_TYPE row when its own selected
                        // value is edited.
                        if (value.Equals(_settingsRef.SyncOPTimeMinMax))
                        {
                            testGrid[row, (int)Settings.ControlOutputGridCol.CONV_VALUE].Value = _settingsRef.SyncOPTimeSecMin;
                            testGrid[row, (int)Settings.ControlOutputGridCol.CONV_VALUE].DataModel.EnableEdit = false;
                        }
                        else
                        {
                            testGrid[row, (int)Settings.ControlOutputGridCol.CONV_VALUE].DataModel.EnableEdit = true;
                        }
                    }

                    // Only a change in the edited cell's text marks the form dirty. The updates
                    // above to other cells make no SetDirty call of their own.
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
    }
}
