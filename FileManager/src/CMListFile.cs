namespace FileManager
{
	//-------------------------------------------------------
	///<remarks>
	/// ＣＭリストファイル(CM.LST)操作クラス
	///</remarks>
	public class CMListFile : ListFile
	{
		/// <summary>
		/// Both CMList and List return the same INIFile; the base gets the prefix "CMLIST_".
		/// </summary>
		public INIFile CMList
		{
			get { return List; }
		}

		public CMListFile() : base("CMLIST_")
		{
		}
	}
}
