namespace TORNEVAN
{
    //----------------------------------------------------
    //   CMプレイリスト編集画面のColumnHeader領域のクラス (CMPlayListColumnHeaderTemplate と同じ見出し)
    //----------------------------------------------------
    class CMPlayListEditHeaderTemplate : CMPlayListColumnHeaderTemplate
    {
        /// <summary>
        /// Only passes the caption to the base class and adds nothing of its own.
        /// </summary>
        public CMPlayListEditHeaderTemplate(string p_Caption) : base(p_Caption)
        {
        }
    }
}
