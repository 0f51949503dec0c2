using System;
using System.IO;
using System.Xml.Serialization;
namespace FileManager
{
	//-------------------------------------------------------
	///<remarks>
	/// 最近のプロジェクト構造体
	///</remarks>
    public struct RecentProject
    {
		///<remarks>
		///プロジェクト名称
		///</remarks>
        public string Name;
		///<remarks>
		///「setup.bin」ファイルへのフルパス
		///</remarks>
        public string Path;
		///<remarks>
		///最終更新日
		///</remarks>
        public DateTime Date;
    }
}
