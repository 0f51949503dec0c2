/*
 * Supplies the cell templates for a SourceGrid2 playlist grid. Name and Volume cells read and
 * write PlayList objects in a shared ArrayList, indexed by grid row minus the fixed rows. The link
 * cell, the row header and column-0 double-clicks all open the editor for that row through the
 * owning form's SpawnPlayListEdit. Editing follows a fixed order: OnEditStarting saves the old
 * text, OnEditEnded validates the name against it and marks the form dirty, and then the saved
 * text is cleared and the form's menu and paste status are refreshed.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using ErrorLogger;
using FileManager;

using SourceGrid2;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.BehaviorModels;
using SourceGrid2.DataModels;

namespace TORNEVAN
{
	#region "Column Header Template"
	/// <summary>
	/// Header cell with a fixed caption; SetValue and SetSortMode do nothing and the sort status is
	/// always None, so the caption cannot be edited and the column never sorts.
	/// </summary>
	internal class CMPlayListColumnHeaderTemplate : SourceGrid2.Cells.Virtual.ColumnHeader
	{
		private String m_Caption;
		public CMPlayListColumnHeaderTemplate(String p_Caption) {
			m_Caption = p_Caption;
			Behaviors.Add(new SourceGrid2.BehaviorModels.Button());
			Behaviors.Add(new SourceGrid2.BehaviorModels.Resize(default(CellResizeMode)));
			TextAlignment = ContentAlignment.MiddleCenter;
			Font = new Font(FontFamily.GenericSansSerif,8,FontStyle.Bold);
		}

		public override object GetValue(SourceGrid2.Position p_Position) {
			return m_Caption;
		}

		public override void SetValue(SourceGrid2.Position p_Position, object p_Value) {
		}

		public override SourceGrid2.SortStatus GetSortStatus(SourceGrid2.Position p_Position) {
			return new SourceGrid2.SortStatus(SourceGrid2.GridSortMode.None,false);
		}

		public override void SetSortMode(SourceGrid2.Position p_Position, SourceGrid2.GridSortMode p_Mode) {
		}
	}
	#endregion

	#region "Cell Virtual Template"
	/// <summary>
	/// One instance serves a whole column: _columnIndex picks the PlayList property and _type picks
	/// the conversion applied on read and write.
	/// </summary>
	internal class CMPlayListCellTemplate : SourceGrid2.Cells.Virtual.CellVirtual
	{
		private PLFields _columnIndex;
		private ArrayList _data;
		private Type _type;
		private CMPlayListCreation _refPlayList;
		/// <summary>
		/// Hold the display text captured when an edit starts, for comparison when it ends;
		/// OnEditEnded's finally resets both to empty.
		/// </summary>
		private string _prevName, _prevVolume;

		public CMPlayListCellTemplate(CMPlayListCreation p_Form, PLFields p_ColumnAttribute, ArrayList p_Rows, Type p_Type) {
			_columnIndex = p_ColumnAttribute;
			_data = p_Rows;
			DataModel = SourceGrid2.Utility.CreateDataModel(p_Type);
			_type = p_Type;
			_refPlayList = p_Form;
			_prevName = String.Empty;
			_prevVolume = String.Empty;
			Behaviors.Add(new SourceGrid2.BehaviorModels.Resize(default(CellResizeMode)));
		}
		#region "Property GetValue, SetValue"
		public override object GetValue(SourceGrid2.Position p_Position) {
			object ret = null;
			switch(_columnIndex) {
				case PLFields.Id:
					// Id comes from the grid row number, not from stored data, so it follows the
					// row's position.
					ret = String.Format(PlayList.PlIdFmt, p_Position.Row);
					break;
				case PLFields.Name:
					// Data index is grid row minus FixedRows; with one header row, grid row 3
					// reads _data[2].
					ret = ((PlayList)_data[p_Position.Row-Grid.FixedRows]).Name;
					break;
				case PLFields.Volume:
					ret = ((PlayList)_data[p_Position.Row-Grid.FixedRows]).Volume;
					break;
			}

			// Converts the raw value to the column type with the invariant culture; null, as for a
			// column not handled above, is returned unchanged.
			if(ret != null) {
				if(_type == typeof(string)) {
					ret = ret.ToString();
				}
				else if(_type == typeof(double)) {
					ret = Convert.ToDouble(ret, CultureInfo.InvariantCulture.NumberFormat);
				}
				else if(_type == typeof(int)) {
					ret = Convert.ToInt32(ret, CultureInfo.InvariantCulture.NumberFormat);
				}
				else if (_type == typeof(DateTime)) {
					ret = DateTime.Parse(ret.ToString(), CultureInfo.InvariantCulture.NumberFormat);
				}
			}
			return ret;
		}

		/// <summary>
		/// Turns the edited value back into invariant-culture text, with a null string becoming
		/// empty; any type other than the four listed throws.
		/// </summary>
		public override void SetValue(SourceGrid2.Position p_Position, object p_Value) {
			string value;
			if(_type == typeof(string))
			{
				value = (string)p_Value;
				if (value == null) {
					value = string.Empty;
				}
			}
			else if(_type == typeof(double))
				value = ((double)p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
			else if(_type == typeof(int))
				value = ((int)p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
			else if(_type == typeof(DateTime))
				value = ((DateTime)p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
			else
				throw new ApplicationException("Type not supported");
			switch(_columnIndex)
			{
				case PLFields.Name:
					((PlayList)_data[p_Position.Row-Grid.FixedRows]).Name = value;
					break;
				case PLFields.Volume:
					((PlayList)_data[p_Position.Row-Grid.FixedRows]).Volume = value;
					break;
			}
			// Raised for every supported type, even for columns such as Id that store nothing.
			OnValueChanged( new PositionEventArgs(p_Position, this));
		}
		#endregion

		/// <summary>
		/// Opens the editor only for a data row in column 0; the header row, other columns or a
		/// missing form do nothing.
		/// </summary>
		public override void OnDoubleClick(PositionEventArgs e) {
			base.OnDoubleClick(e);
			if (e.Position.Row == 0) {
				return;
			}
			if (e.Position.Column > 0) {
				return;
			}
			if (_refPlayList == null) {
				return;
			}
			_refPlayList.SpawnPlayListEdit(e.Position.Row);
		}

		/// <summary>
		/// Row 0 is the header; for data rows only columns 1 (Name) and 2 (Volume) reach base
		/// handling, after saving their current text.
		/// </summary>
		public override void OnEditStarting(SourceGrid2.PositionCancelEventArgs e) {
			if (e.Position.Row != 0) {
				if(e.Position.Column == 1) {	// Name. Save current name.
					_prevName = e.Cell.GetDisplayText(e.Position);
				}
				else if(e.Position.Column == 2) {	// Volume. Save current volume
					_prevVolume = e.Cell.GetDisplayText(e.Position);
					if(_prevVolume.Length == 0) {
						// A blank volume is seeded with the form's default before editing begins.
						e.Cell.SetValue(e.Position, CMPlayListCreation.DefaultPLVolume);
					}
				}
				else {
					return;
				}
			}
			base.OnEditStarting (e);
		}

		/// <summary>
		/// Name must pass the ASCII/half-width katakana check and fit PlayListNameLen; on failure a
		/// message is shown and the saved name is put back. A volume change is not validated, only
		/// marked dirty.
		/// </summary>
		public override void OnEditEnded(SourceGrid2.PositionCancelEventArgs e) {
			int lRow = e.Position.Row;
			try {
				if (e.Position.Row != 0) {		// ヘッダー部無視
					string sNewVal = e.Cell.GetDisplayText(e.Position);
					if (e.Position.Column == 1) {
						if (_prevName.CompareTo(sNewVal) == 0) {
							// An unchanged name leaves early, but the finally block below still
							// runs.
							return;
						}
						// 変更有りの時、チェック
						// ASCII-HWK
						if (!AppUtil.ASCIIHWKatakana(sNewVal)) {
							MessageBox.Show(_refPlayList, AppUtil.GetMessage("ID_ONLY_ENG_HWK"), AppUtil.ApplicationName, 
								MessageBoxButtons.OK, MessageBoxIcon.Error);
							e.Cell.SetValue(e.Position, _prevName);	// 元に戻す
							_prevName = "";
							return;
						}
						// 文字数
						if (sNewVal.Length > PlayList.PlayListNameLen) {
							MessageBox.Show(_refPlayList, string.Format(AppUtil.GetMessage("ERR_PL_NAME_TOO_LONG") , PlayList.PlayListNameLen),
								AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							e.Cell.SetValue(e.Position, _prevName);	// 元に戻す
							_prevName = "";
							return;
						}
						if (_prevName.CompareTo(sNewVal) != 0) {
							_refPlayList.SetDirty();
						}
					}
					if (e.Position.Column == 2 && _prevVolume.CompareTo(sNewVal) != 0) {
						_refPlayList.SetDirty();
					}
				}
			}
			catch (Exception ex) {
				ErrorLog.Write(LogType.ERROR, ex.Message);
			}
			finally {
				// Runs on every path, including early returns and logged exceptions; the menu
				// refresh uses lRow-1, so grid row 3 refreshes entry 2.
				_prevName = string.Empty;
				_prevVolume = string.Empty;
				_refPlayList.UpdateMenuItemStatusOfPlayList(lRow-1);
				_refPlayList.UpdatePasteStatus();
			}
		}

		public override void OnKeyDown(SourceGrid2.PositionKeyEventArgs e) {
			// Ctrl+Home focuses grid row 1, the first row after the header, and skips base
			// handling; Ctrl+End focuses the last row and still passes the key on.
			if(e.KeyEventArgs.Control && e.KeyEventArgs.KeyCode == Keys.Home) {
				_refPlayList.grdPlayList.Rows[1].Focus();
				return;
			}
			else if(e.KeyEventArgs.Control && e.KeyEventArgs.KeyCode == Keys.End) {
				_refPlayList.grdPlayList.Rows[_refPlayList.grdPlayList.RowsCount-1].Focus();
			}
			base.OnKeyDown(e);
		}

	}
	#endregion

	#region "Cell Virtual Link"
	/// <summary>
	/// Link cell whose text is a localized message only in the EditLnk column; clicking opens that
	/// row's editor and any exception is shown in an error dialog.
	/// </summary>
	internal class CMPlayListCellLinkTemplate : SourceGrid2.Cells.Virtual.Link
	{
		private PLFields _columnIndex;
		private CMPlayListCreation _refPlayList;

		public CMPlayListCellLinkTemplate(CMPlayListCreation p_Form, PLFields p_Column) {
			_refPlayList = p_Form;
			_columnIndex = p_Column;
			ForeColor = Color.Blue;
			Font = new Font(FontFamily.GenericSansSerif,8,FontStyle.Underline);
		}

		public override object GetValue(SourceGrid2.Position p_Position) {
			object ret = null;
			if(_columnIndex == PLFields.EditLnk) {
				ret = AppUtil.GetMessage("ID_PL_EDIT_LINK");
			}
			return ret;
		}

		public override void SetValue(SourceGrid2.Position p_Position, object p_Value) {
		}

		public override void OnClick(SourceGrid2.PositionEventArgs e) {
			base.OnClick (e);
			try {
				_refPlayList.SpawnPlayListEdit(e.Position.Row);
			}
			catch (Exception ex) {
				SourceLibrary.Windows.Forms.ErrorDialog.Show(Grid, ex, "Error");
			}
		}
	}
	#endregion

	#region "RowHeaderTemplate"
	/// <summary>
	/// Row header that shows the grid row number and cannot be selected.
	/// </summary>
	internal class CMPlayListRowHeaderTemplate : SourceGrid2.Cells.Virtual.RowHeader
	{
		private CMPlayListCreation _refPlayList;

		public CMPlayListRowHeaderTemplate(CMPlayListCreation p_Form) {
			_refPlayList = p_Form;
			Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
		}

		public override object GetValue(SourceGrid2.Position p_Position) {
			return p_Position.Row;
		}

		public override void SetValue(SourceGrid2.Position p_Position, object p_Value) {
		}

		/// <summary>
		/// Double-click opens the editor for this row, showing any exception in an error dialog.
		/// </summary>
		public override void OnDoubleClick(SourceGrid2.PositionEventArgs e) {
			base.OnClick (e);
			try {
				_refPlayList.SpawnPlayListEdit(e.Position.Row);
			}
			catch (Exception ex) {
				SourceLibrary.Windows.Forms.ErrorDialog.Show(Grid, ex, "Error");
			}
		}
	}
	#endregion

}
