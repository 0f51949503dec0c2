/*
 * Exposes one column of a play list, an ArrayList of PlayItem, as a virtual grid cell. The column
 * is chosen when the cell is built. GetValue returns strings for display, SetValue writes edits
 * back into the list, and a double-click asks the owning edit form for a step edit window.
 */
using System.Xml.Serialization;
using System.Collections;
using Microsoft.Win32;
using ErrorLogger;

namespace TORNEVAN {
	// セル 用 CellVirtual~~ - ここでCellVirtualを継承
	internal class PlayListEditCellTemplate : SourceGrid2.Cells.Virtual.CellVirtual{
		private BGMPLEditFields _columnIndex;
		private System.Collections.ArrayList _data;
		
		// 編集ウインドウを参照できるようにするため、ここで参照を持っておく
		private BGMPlayListEdit _refPlayListEdit;
		
		public PlayListEditCellTemplate(BGMPlayListEdit p_Form, BGMPLEditFields p_ColumnAttribute, System.Collections.ArrayList p_Rows) {
			_columnIndex = p_ColumnAttribute;
			_data		= p_Rows;
			_refPlayListEdit = p_Form;
		}
		
		public override object GetValue(SourceGrid2.Position p_Position) {
			// 現在は、メモリ上の Value を返しているだけだが、実際には、DBに接続して
			// それを返したり、あるいは、オブジェクトから getter/setterで取得してくる等が
			// 考えられます。
			object val = null;
			
			switch (_columnIndex) {
			case BGMPLEditFields.Id:
				// The Id column shows the grid row number itself and reads nothing from the list.
				val = p_Position.Row;
				break;
			case BGMPLEditFields.FileNo:
				// Grid row minus fixed rows gives the list index; with one fixed row, grid row 3
				// reads _data[2].
				val = ((PlayItem)_data[p_Position.Row - Grid.FixedRows]).PlayNo;
				break;
			case BGMPLEditFields.Volume:
				val = ((PlayItem)_data[p_Position.Row - Grid.FixedRows]).Volume;
				break;
			case BGMPLEditFields.Blank:
				val = ((PlayItem)_data[p_Position.Row - Grid.FixedRows]).BlankTime;
				break;
			}
			if (val == null) {
				val = "";
			}
			return val.ToString();                    // UI用に文字列化する
		}
		
		/// value に set されるのは値そのもの
		public override void SetValue(SourceGrid2.Position p_Position, object p_Value) {
			// The Id column has no case, so values set on it are dropped.
			switch (_columnIndex) {
			case BGMPLEditFields.FileNo:
				((PlayItem)_data[p_Position.Row - Grid.FixedRows]).PlayNo = p_Value.ToString();
				break;
			case BGMPLEditFields.Volume:
				((PlayItem)_data[p_Position.Row - Grid.FixedRows]).Volume = p_Value.ToString();
				break;
			case BGMPLEditFields.Blank:
				((PlayItem)_data[p_Position.Row - Grid.FixedRows]).BlankTime = p_Value.ToString();
				break;
			}
		}
		
		/// セルがダブルクリックされた時に呼ばれるメソッド
		/// <param name="e">PositionEventArgs</param>
		public override void OnDoubleClick(SourceGrid2.PositionEventArgs e) {
			// Row 0 is skipped; the form receives Row - 1 as the item index.
			if ((e.Position.Row != 0) && (_refPlayListEdit != null)) {
				_refPlayListEdit.SpawnStepEditWnd(e.Position.Row - 1);
			}
			base.OnDoubleClick(e);
		}
	}
}
