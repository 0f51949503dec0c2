/*
 * Binds one column of a SourceGrid2 virtual grid to the PlayItem objects in the list it is given.
 * Grid rows map to list entries after the fixed header rows are skipped. Reads return the property
 * as a string, and writes store the value's string form. A double-click on a non-header row asks
 * the owning editor form to open a step editor.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using SourceGrid2;
using SourceGrid2.Cells.Real;
using Framework;
using SourceLibrary;

namespace TORNEVAN
{
    internal class CMPlayListEditCellTemplate : SourceGrid2.Cells.Virtual.CellVirtual
    {
        /// <summary>
        /// Picks which PlayItem property this cell reads and writes.
        /// </summary>
        private CMPLEditFields _columnIndex;
        private ArrayList _data;
        private CMPlayListEdit _refPlayListEdit;

        public CMPlayListEditCellTemplate(CMPlayListEdit p_Form, CMPLEditFields p_ColumnAttribute, ArrayList p_Rows)
            : base()
        {
            _columnIndex = p_ColumnAttribute;
            _data = p_Rows;
            _refPlayListEdit = p_Form;
        }

        public override object GetValue(SourceGrid2.Position p_Position)
        {
            Object retValue = null;
            switch (_columnIndex)
            {
                case CMPLEditFields.Id:
                    // The Id column shows the grid row number itself rather than a list value.
                    retValue = p_Position.Row;
                    break;
                case CMPLEditFields.FileNo:
                    // The list index is the grid row minus the fixed rows, so with one fixed row,
                    // grid row 3 reads _data[2].
                    retValue = ((PlayItem)_data[p_Position.Row - this.Grid.FixedRows]).PlayNo;
                    break;
                case CMPLEditFields.Volume:
                    retValue = ((PlayItem)_data[p_Position.Row - this.Grid.FixedRows]).Volume;
                    break;
                case CMPLEditFields.Blank:
                    retValue = ((PlayItem)_data[p_Position.Row - this.Grid.FixedRows]).BlankTime;
                    break;
            }
            // A column not matched above, or a null property, displays as empty text.
            if (retValue == null) { retValue = ""; }
            return retValue.ToString();
        }

        public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
        {
            // The Id column has no case here, so writes to it are ignored.
            switch (_columnIndex)
            {
                case CMPLEditFields.FileNo:
                    ((PlayItem)_data[p_Position.Row - this.Grid.FixedRows]).PlayNo = p_Value.ToString();
                    return;
                case CMPLEditFields.Volume:
                    ((PlayItem)_data[p_Position.Row - this.Grid.FixedRows]).Volume = p_Value.ToString();
                    return;
                case CMPLEditFields.Blank:
                    ((PlayItem)_data[p_Position.Row - this.Grid.FixedRows]).BlankTime = p_Value.ToString();
                    return;
            }
        }

        public override void OnDoubleClick(SourceGrid2.PositionEventArgs e)
        {
            // Row 0 is skipped, and the form receives Row - 1, so grid row 4 opens index 3.
            if (e.Position.Row != 0 && _refPlayListEdit != null)
            {
                _refPlayListEdit.SpawnStepEditWnd(e.Position.Row - 1);
            }
            base.OnDoubleClick(e);
        }		
    }
}
