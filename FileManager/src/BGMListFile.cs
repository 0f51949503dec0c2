namespace FileManager
{
	//-------------------------------------------------------
	///<remarks>
	/// ＢＧＭリストファイル(BGM.LST)操作クラス
	///</remarks>
	public class BGMListFile : ListFile
	{
		/// <summary>
		/// Both BGMList and List return the same INIFile; the base gets the prefix "BGMLIST_".
		/// </summary>
		public INIFile BGMList
		{
			get { return List; }
		}

		public BGMListFile() : base("BGMLIST_")
		{
		}
	}
}
