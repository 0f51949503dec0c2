/*
 * Supplies a read-only link cell for the playlist grid: every row shows the same localized edit
 * text, and clicking it opens the playlist edit dialog of the owning BGMPlayListCreation form for
 * that row.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

using SourceGrid2.Cells.Virtual;
using SourceLibrary.Windows.Forms;

namespace TORNEVAN
{
    //---------------------------------
    // リンクテキストのセルクラス
    //---------------------------------
    class BGMPlayListCellLinkTemplate : Link
    {
        // 編集リンクの列インデックス
        public const int ColIndexEdit = 3;

        private PLFields _columnIndex;
        private BGMPlayListCreation _refPlayList;

        public BGMPlayListCellLinkTemplate(BGMPlayListCreation p_Form, PLFields p_Column)
        {
            this._refPlayList = p_Form;
            this._columnIndex = p_Column;

            // リンクの色
            this.ForeColor = Color.Blue;

            Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8, System.Drawing.FontStyle.Underline);
        }

        #region オーバーライドメソッド(値取得)

        public override object GetValue(SourceGrid2.Position p_Position)
        {
            object l_Value = null;
            // Only the EditLnk column gets text; a template built for any other column shows an
            // empty cell because null is returned.
            if (_columnIndex == PLFields.EditLnk)
            {
                // リンクテキスト
                l_Value = AppUtil.GetMessage("ID_PL_EDIT_LINK");
            }
            return l_Value;
        }

        #endregion
        #region オーバーライドメソッド(値設定)

        /// <summary>
        /// Writes are ignored, so the link text can never be changed by editing.
        /// </summary>
        public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
        {
            return;
        }

        #endregion
        #region オーバーライドメソッド：クリック時処理

        public override void OnClick(SourceGrid2.PositionEventArgs e)
        {
            base.OnClick(e);
            try
            {
                // The grid row is passed unchanged; any exception from opening the dialog is shown
                // over the grid instead of escaping the click handler.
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
