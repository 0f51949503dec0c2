/*
 * Draws the row headers of the playlist grid, showing each row's grid row number and, on
 * double-click, opening the playlist edit dialog for that row through the owning
 * BGMPlayListCreation form.
 */
using System;


using SourceGrid2.Cells.Virtual;
using RowHeader = SourceGrid2.Cells.Virtual.RowHeader;
using SourceGrid2.BehaviorModels;
using SourceLibrary.Windows.Forms;

namespace TORNEVAN
{
    //-------------------------------------------
    //   BGMプレイリスト編集の行ヘッダー領域のクラス
    //-------------------------------------------
    class BGMPlayListRowHeaderTemplate : RowHeader
    {
        #region フィールド
        private BGMPlayListCreation _refPlayList;       // BGMプレイリスト編集へのリファレンス
        #endregion

        #region コンストラクタ

        public BGMPlayListRowHeaderTemplate(BGMPlayListCreation p_Form)
        {
            this._refPlayList = p_Form;

            // The Unselectable behavior keeps the header cells out of selection.
            Behaviors.Add(Unselectable.Default);
        }

        #endregion

        #region オーバーライドメソッド(行ヘッダーの値取得)

        public override object GetValue(SourceGrid2.Position p_Position)
        {
            // The value is the raw grid row number, so with the header in row 0 the first data row
            // shows 1.
            object l_Value = (object)p_Position.Row;
            return l_Value;
        }

        #endregion
        #region オーバーライドメソッド(セルの値保存)
        public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
        {
            // Writes are ignored, so the shown number always follows the row position.
            return;
        }

        #endregion        
        #region オーバーライドメソッド(ダブルクリック)

        public override void OnDoubleClick(SourceGrid2.PositionEventArgs e)
        {
            base.OnClick(e);
            // Failures while opening the dialog are shown over the grid rather than thrown out of
            // the event.
            try
            {
                _refPlayList.SpawnPlayListEdit(e.Position.Row);
            }
            catch (Exception ex)
            {
                ErrorDialog.Show(Grid, ex, "Error");
            }
        }

        #endregion
    }
}
