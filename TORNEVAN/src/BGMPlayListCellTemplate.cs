/*
 * Backs the ID, name and volume cells of the playlist grid with PlayList records in a shared
 * ArrayList, mapping grid rows to records by subtracting the grid's fixed rows. GetValue reads
 * record fields and converts them to the declared type, while SetValue turns edited values into
 * strings and stores them in the record. OnEditStarting saves the pre-edit text and OnEditEnded
 * compares against it to validate names, restore rejected input and mark the owning form dirty, so
 * the two work as a pair. Double-clicks on the ID column and Ctrl+Home/End call back into the
 * owning BGMPlayListCreation form.
 */
using System;

using System.Collections;
using System.Windows.Forms;
using System.Globalization;

using SourceGrid2.BehaviorModels;
using SourceGrid2.Cells.Virtual;
using SourceLibrary.Windows.Forms;

namespace TORNEVAN
{
    //-------------------------------------------
    //   BGMプレイリスト編集のセル領域のクラス
    //-------------------------------------------
    class BGMPlayListCellTemplate : CellVirtual
    {
        #region フィールド

        // 列インデックス (ID, 名前, 音量)
        public const int ColIndexId = 0;
        public const int ColIndexName = 1;
        public const int ColIndexVolume = 2;

        private PLFields _columnIndex;                  // 列フィールド
        private ArrayList _data;                        // プレイリストのレコードデータ
        /// <summary>
        /// _type chooses the conversion in GetValue and SetValue; only string, double, int and
        /// DateTime are handled, and SetValue throws for anything else.
        /// </summary>
        private Type _type;                             // 型
        private BGMPlayListCreation _refPlayList;       // BGMプレイリスト編集へのリファレンス
        /// <summary>
        /// _prevName and _prevVolume carry the display text from OnEditStarting to OnEditEnded and
        /// are reset to empty after every edit.
        /// </summary>
        private string _prevName;                       // 名前の変更前の値
        private string _prevVolume;                     // 音量の変更前の値

        #endregion

        #region コンストラクタ

        public BGMPlayListCellTemplate(BGMPlayListCreation p_Form, PLFields p_ColumnAttribute, ArrayList p_Rows, Type p_Type)
        {
            this._columnIndex = p_ColumnAttribute;
            // The list reference is shared with the caller, so record changes made here are seen
            // through the form's own reference to it.
            this._data = p_Rows;
            this.DataModel = SourceGrid2.Utility.CreateDataModel(p_Type);
            this._type = p_Type;
            this._refPlayList = p_Form;
            this._prevName = string.Empty;
            this._prevVolume = string.Empty;

            // リサイズ不可設定
            Behaviors.Add(new Resize(SourceGrid2.CellResizeMode.None));
        }

        #endregion

        #region オーバーライドメソッド(セルの値取得)

        public override object GetValue(SourceGrid2.Position p_Position)
        {
            object l_Value = null;

            switch (_columnIndex)
            {
                // ID列
                case PLFields.Id:
                    // The ID comes from the grid row, not from the record: row 1 formats the
                    // number 501 with PlayList.PlIdFmt, so IDs follow the row order.
                    l_Value = string.Format(PlayList.PlIdFmt, p_Position.Row + 500);
                    break;
                // 名前列
                case PLFields.Name:
                    // Grid rows are offset by the fixed header rows; with one fixed row, grid row
                    // 1 reads record 0.
                    l_Value = ((PlayList)_data[p_Position.Row - base.Grid.FixedRows]).Name;
                    break;
                // 音量
                case PLFields.Volume:
                    l_Value = ((PlayList)_data[p_Position.Row - base.Grid.FixedRows]).Volume;
                    break;
            }

            // Null, from an unhandled column or an unset field, skips conversion and is returned
            // as is.
            if (l_Value != null)
            {
                if (_type == typeof(string))
                {
                    l_Value = l_Value.ToString();
                }
                else if (_type == typeof(double))
                {
                    l_Value = Convert.ToDouble(l_Value, CultureInfo.InvariantCulture.NumberFormat);
                }
                else if (_type == typeof(int))
                {
                    l_Value = Convert.ToInt32(l_Value, CultureInfo.InvariantCulture.NumberFormat);
                }
                else if (_type == typeof(DateTime))
                {
                    l_Value = DateTime.Parse(l_Value.ToString(), CultureInfo.InvariantCulture.NumberFormat);
                }
            }

            return l_Value;
        }

        #endregion
        #region オーバーライドメソッド(セルの値保存)
        public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
        {
            string l_Value;

            // p_Value is cast directly, so it must already be of the declared type; a null string
            // is stored as empty.
            if (_type == typeof(string))
            {
                l_Value = (string)p_Value;
                if (l_Value == null) l_Value = string.Empty;
            }
            else if (_type == typeof(double))
            {
                l_Value = ((double)p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
            }
            else if (_type == typeof(int))
            {
                l_Value = ((int)p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
            }
            else if (_type == typeof(DateTime))
            {
                l_Value = ((DateTime)p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
            }
            else
            {
                throw new ApplicationException("Type not supported");
            }

            // Only the name and volume columns write back; a value set on the ID column is
            // converted but not stored, yet the change event is still raised.
            switch (_columnIndex)
            {
                // プレイリスト名称列
                case PLFields.Name:
                    ((PlayList)_data[p_Position.Row - base.Grid.FixedRows]).Name = l_Value;
                    break;
                // 音量列
                case PLFields.Volume:
                    ((PlayList)_data[p_Position.Row - base.Grid.FixedRows]).Volume = l_Value;
                    break;
            }

            OnValueChanged(new SourceGrid2.PositionEventArgs(p_Position, this));
        }

        #endregion        
        #region オーバーライドメソッド(ダブルクリック)

        public override void OnDoubleClick(SourceGrid2.PositionEventArgs e)
        {
            base.OnDoubleClick(e);

            // 列ヘッダーの場合は処理しない
            if (e.Position.Row == 0)
            {
                return;
            }
            // Only column 0, the ID column, opens the dialog on double-click.
            if (e.Position.Column > 0)
            {
                return;
            }
            if (_refPlayList == null)
            {
                return;
            }
            // プレイリスト編集用の子ダイアログ起動
            _refPlayList.SpawnPlayListEdit(e.Position.Row);
        }

        #endregion
        #region オーバーライドメソッド(セル編集開始前処理)

        public override void OnEditStarting(SourceGrid2.PositionCancelEventArgs e)
        {
            // 列ヘッダーの時は変更前の値を保存しない
            if (e.Position.Row != 0)
            {
                if (e.Position.Column == 1)
                {
                    this._prevName = e.Cell.GetDisplayText(e.Position);
                }
                else if (e.Position.Column == 2)
                {
                    this._prevVolume = e.Cell.GetDisplayText(e.Position);

                    // 空文字の場合はデフォルト値を設定
                    if (_prevVolume.Length == 0)
                    {
                        // An empty volume starts the edit at BGMPlayListCreation.DefaultPLVolume;
                        // _prevVolume stays empty, so a non-empty value at the end of the edit
                        // counts as a change and marks the form dirty.
                        e.Cell.SetValue(e.Position, BGMPlayListCreation.DefaultPLVolume);
                    }
                }
                else
                {
                    // Other non-header columns return before base.OnEditStarting, so the base
                    // edit-start handling is skipped for them.
                    return;
                }
            }

            base.OnEditStarting(e);
        }

        #endregion
        #region オーバーライドメソッド(セル編集終了後処理)

        public override void OnEditEnded(SourceGrid2.PositionCancelEventArgs e)
        {
            // The row is read before the try so the finally block can refresh the menu for it on
            // every exit path.
            int l_rec = e.Position.Row;

            try
            {
                // 列ヘッダーの時はチェック処理はしない
                if (e.Position.Row != 0)
                {
                    string l_newVal = e.Cell.GetDisplayText(e.Position);

                    if (e.Position.Column == 1)
                    {
                        // 変化がない場合はスキップ
                        if (this._prevName.CompareTo(l_newVal) == 0)
                        {
                            // This early return still runs the finally block, which clears the
                            // saved values and refreshes the menus.
                            return;
                        }

                        // 半角英数・半角カタカナ以外が含まれていないかチェック
                        if (AppUtil.ASCIIHWKatakana(l_newVal) == false)
                        {
                            MessageBox.Show(_refPlayList, AppUtil.GetMessage("ID_ONLY_ENG_HWK"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Putting the saved name back goes through SetValue, so the record is
                            // rewritten with the old name as well as the cell.
                            e.Cell.SetValue(e.Position, this._prevName);

                            this._prevName = "";
                            return;
                        }

                        // 文字数制限のチェック
                        if (l_newVal.Length > PlayList.PlayListNameLen)
                        {
                            MessageBox.Show(_refPlayList, 
                                            string.Format(AppUtil.GetMessage("ERR_PL_NAME_TOO_LONG"), PlayList.PlayListNameLen),
                                            AppUtil.ApplicationName,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            e.Cell.SetValue(e.Position, this._prevName);

                            this._prevName = "";
                            return;
                        }

                        // 変化があればDirtyを有効にする
                        if (this._prevName.CompareTo(l_newVal) != 0)
                        {
                            // Both rejection checks have returned by now, so reaching here means a
                            // valid, changed name.
                            _refPlayList.SetDirty();
                        }
                    }

                    // Volume is only compared, not validated, so any edited text that differs from
                    // the saved one marks the form dirty.
                    if (e.Position.Column == 2)
                    {
                        // 変化があればDirtyを有効にする
                        if (this._prevVolume.CompareTo(l_newVal) != 0)
                        {
                            _refPlayList.SetDirty();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged at DEBUG level and swallowed, so a failed check never
                // aborts the edit.
                ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.DEBUG, ex.Message);
            }
            finally
            {
                // Clearing both saved values keeps a later edit from comparing against text from
                // an earlier one; the menu update then receives the grid row minus the header row
                // 0 as its index.
                this._prevName = string.Empty;
                this._prevVolume = string.Empty;

                // 編集用メニューのEnable/Disable状態の更新
                _refPlayList.UpdateMenuItemStatusOfPlayList(l_rec - 1);

                // Pasteボタン状態の更新
                _refPlayList.UpdatePasteStatus();
            }
        }

        #endregion
        #region オーバーライドメソッド(キーボード送り)

        public override void OnKeyDown(SourceGrid2.PositionKeyEventArgs e)
        {
            // Ctrl+Home focuses row 1, the first row below the header, and returns without base
            // handling.
            if (e.KeyEventArgs.Control == true && e.KeyEventArgs.KeyCode == Keys.Home)
            {
                _refPlayList.grdPlayList.Rows[1].Focus();
                return;
            }
            else if (e.KeyEventArgs.Control == true && e.KeyEventArgs.KeyCode == Keys.End)
            {
                // Ctrl+End focuses the last grid row and then, unlike Ctrl+Home, still passes the
                // key to the base handler.
                _refPlayList.grdPlayList.Rows[_refPlayList.grdPlayList.RowsCount-1].Focus();
            }
            base.OnKeyDown(e);

        }

        #endregion
    }
}
