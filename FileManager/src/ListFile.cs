using System;
using System.IO;

namespace FileManager
{
	//-------------------------------------------------------
	///<remarks>
	/// ＣＭ／ＢＧＭリストファイル(CM.LST, BGM.LST)操作の共通クラス
	///</remarks>
	public class ListFile
	{
		/// <summary>
		/// Path used by Save, SaveAs and Refresh; an empty string means no file is open.
		/// </summary>
		private String _fileName;
		/// <summary>
		/// Message keys of the failures start with this prefix.
		/// </summary>
		private String _messagePrefix;
		protected INIFile List;

		//-------------------------------------------------------
		///<remarks>
		///コンストラクタ
		///</remarks>
		protected ListFile(String messagePrefix)
		{
			_fileName = "";
			_messagePrefix = messagePrefix;
			List = new INIFile();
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
				throw new FileException(FileManagerUtil.GetMessage(_messagePrefix + "OPEN_ERR"),e);
			}
			List = wList;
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
				return INIFile.WriteIni(List, _fileName);
			}
			catch(Exception e)
			{
				throw new FileException(FileManagerUtil.GetMessage(_messagePrefix + "SAVE_ERR"),e);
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
				if (_fileName.Length == 0) return INIFile.WriteIni(List, fileName);
				INIFile.WriteIni(List, _fileName);
				FileInfo fi = new FileInfo(_fileName);
				fi.CopyTo(fileName, true);
				return (true);
			}
			catch(Exception e)
			{
				throw new FileException(FileManagerUtil.GetMessage(_messagePrefix + "SAVEAS_ERR"),e);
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
