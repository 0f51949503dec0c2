/*
 * Defines the column headers of the playlist grid: each header returns the caption given at
 * construction, acts as a non-resizable button with bold centred text, and refuses sorting so rows
 * keep the order of the underlying list.
 */
using System.Drawing;

using SourceGrid2.BehaviorModels;
using SourceGrid2.Cells.Virtual;
using ColumnHeader = SourceGrid2.Cells.Virtual.ColumnHeader;

namespace TORNEVAN
{
    //----------------------------------------------------
    //   BGMプレイリスト編集のColomnHeader領域のクラス
    //----------------------------------------------------
    class BGMPlayListColumnHeaderTemplate : ColumnHeader
    {
        #region フィールド

        /// <summary>
        /// Caption text returned for every position; it is set once in the constructor.
        /// </summary>
        private string m_Caption;

        #endregion

        #region コンストラクタ

        public BGMPlayListColumnHeaderTemplate(string p_Caption)
        {
            m_Caption = p_Caption;

            // 動作モデル
            Behaviors.Add(new Button());

            // リサイズ不可設定
            Behaviors.Add(new Resize(SourceGrid2.CellResizeMode.None));

            // 文字寄せ
            this.TextAlignment = ContentAlignment.MiddleCenter;

            // フォント設定
            Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8, System.Drawing.FontStyle.Bold);
        }

        #endregion

        #region メソッド

        public override object GetValue(SourceGrid2.Position p_Position)
        {
            return this.m_Caption;
        }

        /// <summary>
        /// Edits are discarded, so the caption stays fixed.
        /// </summary>
        public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
        {
            return;
        }

        /// <summary>
        /// Always reports no sort mode, and SetSortMode ignores requests, so clicking the header
        /// cannot reorder the rows.
        /// </summary>
        public override SourceGrid2.SortStatus GetSortStatus(SourceGrid2.Position p_Position)
        {
            return new SourceGrid2.SortStatus(SourceGrid2.GridSortMode.None, false);
        }

        public override void SetSortMode(SourceGrid2.Position p_Position, SourceGrid2.GridSortMode p_Mode)
        {
            return;
        }

        #endregion
    }
}
