namespace TORNEVAN
{
    //----------------------------------------------------
    //   BGMプレイリスト編集画面のColumnHeader領域のクラス (BGMPlayListColumnHeaderTemplate と同じ見出し)
    //----------------------------------------------------
    class PlayListEditHeaderTemplate : BGMPlayListColumnHeaderTemplate
    {
        /// <summary>
        /// The caption is passed through unchanged; this class adds nothing to its base.
        /// </summary>
        public PlayListEditHeaderTemplate(string p_Caption) : base(p_Caption)
        {
        }
    }
}
