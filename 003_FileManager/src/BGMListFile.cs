using System;
using System.IO;

namespace FileManager
{
	//-------------------------------------------------------
	///<remarks>
	/// ＢＧＭリストファイル(BGM.LST)操作クラス
	///</remarks>
	public class BGMListFile
	{
		/// <summary>
		/// Path used by Save, SaveAs and Refresh; an empty string means no file is open.
		/// </summary>
		private String _fileName;
		public INIFile BGMList;

		//-------------------------------------------------------
		///<remarks>
		///コンストラクタ
		///</remarks>
		public BGMListFile()
		{
			_fileName = "";
			BGMList = new INIFile();
		}

		//-------------------------------------------------------
		///<remarks>
		///ファイルを開く（null・空文字は現在のファイルを読み直す）
		///</remarks>
		public bool Open(String fileName)
		{
			String strFileName = fileName;
			if (strFileName == null || strFileName.Length == 0)
			{
				if (_fileName.Length == 0) return false;
				strFileName = _fileName;
			}
			INIFile wList;
			try
			{
				wList = INIFile.ReadIni(strFileName);
			}
			catch(Exception e)
			{
				throw new FileException(FileManagerUtil.GetMessage("BGMLIST_OPEN_ERR"),e);
			}
			BGMList = wList;
			_fileName = strFileName;
			return true;
		}

		//-------------------------------------------------------
		///<remarks>
		///上書き保存
		///</remarks>
		public bool Save()
		{
			if (_fileName.Length == 0) return false;
			try
			{
				return INIFile.WriteIni(BGMList, _fileName);
			}
			catch(Exception e)
			{
				throw new FileException(FileManagerUtil.GetMessage("BGMLIST_SAVE_ERR"),e);
			}
		}

		//-------------------------------------------------------
		///<remarks>
		///名前を付けて保存（現在のファイルに書いてからコピーする。開いているファイルは変わらない）
		///</remarks>
		public bool SaveAs(String fileName)
		{
			if ((fileName == null) || (fileName.Length == 0)) return false;
			try
			{
				INIFile.WriteIni(BGMList, _fileName);
				FileInfo fi = new FileInfo(_fileName);
				fi.CopyTo(fileName, true);
				return (true);
			}
			catch(Exception e)
			{
				throw new FileException(FileManagerUtil.GetMessage("BGMLIST_SAVEAS_ERR"),e);
			}
		}

		//-------------------------------------------------------
		///<remarks>
		///ファイルを閉じる
		///</remarks>
		public void Close()
		{
			_fileName = "";
		}

		//-------------------------------------------------------
		///<remarks>
		///最新化
		///</remarks>
		public bool Refresh()
		{
			return Open(null);
		}
	}
}
