namespace FileManager
{
	///<remarks>
	/// フォーマットパターンパス構造体
	///</remarks>
    public struct FPath
    {
		///<remarks>
		///ソースパス
		///</remarks>
        public string sourcePath;
		///<remarks>
		///デスティネーションパス
		///</remarks>
        public string destPath;
    }
}
