/*
 * Keeps a playlist INIFile together with the path it was loaded from, reading it with
 * INIFile.ReadIni and writing it with INIFile.WriteIni. The shared state is _fileName: Open and
 * Refresh fall back to it, Save and SaveAs write through it, and Close clears it but keeps
 * PlayList in memory. I/O failures are rethrown as FileException with a message from
 * FileManagerUtil.
 */
using System;
using System.IO;
using System.Xml.Serialization;


namespace FileManager
{
	//-------------------------------------------------------
	///<remarks>
	/// プレイリストファイル操作クラス
	///</remarks>
	
	public class PlFile
	{
	    /// <summary>
	    /// Path of the open playlist; an empty string means none is open, and the constructors set
	    /// it without reading the file.
	    /// </summary>
	    private String _fileName;
		public INIFile PlayList;

		//-------------------------------------------------------
		///<remarks>
		///コンストラクタ
		///</remarks>
		public PlFile()
		{
		    _fileName = "";
			PlayList = new INIFile();
		}

		//-------------------------------------------------------
		///<remarks>
		///コンストラクタ(ファイル名を指定する)
		///</remarks>
		public PlFile(String fileName)
		{
		    _fileName = fileName;
			PlayList = new INIFile();
		}
	
		//-------------------------------------------------------
		///<remarks>
		///ファイルを開く
		///</remarks>
		public bool Open(String fileName)
		{
		    // A null or empty argument reuses the stored path, so Open("") and Open(null) both
		    // reread the current file, or return false when there is none.
		    String strFileName = "";
		    
		    if (fileName == null)
		    {
		        if (_fileName.Length == 0) return false;
		        strFileName = _fileName;
		    }
		    else
		    {
		        if (fileName.Length == 0)
		        {
		            if (_fileName.Length == 0) return (false);
		            strFileName = _fileName;
		        }
		        else
		        {
		            strFileName = fileName;
		        }
		    }
		    
		    INIFile wPlayList;		    
			try
			{
				wPlayList = INIFile.ReadIni(strFileName);				
			}
			catch(Exception e)
			{				
				throw new FileException(FileManagerUtil.GetMessage("PL_OPEN_ERR"),e);
			}			
		    // PlayList and the path are replaced only after ReadIni succeeds, so a failed open
		    // keeps the previous list and name.
		    PlayList = wPlayList;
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
			    return INIFile.WriteIni(PlayList, _fileName);
			}
			catch(Exception e)
			{
				throw new FileException(FileManagerUtil.GetMessage("PL_SAVE_ERR"),e);
			}
		}

		//-------------------------------------------------------
		///<remarks>
		///名前を付けて保存
		///</remarks>		
		public bool SaveAs(String fileName)
		{
		    if ((fileName == null) || (fileName.Length == 0)) return false;
			try
			{			    
			    // With no file open, the list is written straight to the new name.
			    if (_fileName.Length == 0) return INIFile.WriteIni(PlayList, fileName);
			    // The list is first written to the current file, which is then copied over the new
			    // name; the stored path stays the same, so later Save calls still write the old
			    // file.
			    INIFile.WriteIni(PlayList, _fileName);
			    FileInfo fi = new FileInfo(_fileName);
				fi.CopyTo(fileName, true);
				return (true);
			}
			catch(Exception e)
			{
				throw new FileException(FileManagerUtil.GetMessage("PL_SAVEAS_ERR"),e);
			}

		}

		//-------------------------------------------------------
		///<remarks>
		///ＰＬのボリューム情報を書き変える
		///</remarks>		
		public void SetPLVolumeSettings(String pList, String volume)
		{
		    if (pList == null) return;
		    if (volume == null) return;
		    
			// Takes the third character of volume, and reads the two characters at offset 5 of
			// pList as a number, so "xxxxx07" gives the id "7" with no leading zero; shorter
			// strings throw ArgumentOutOfRangeException.
			String vol = volume.Substring(2,1);
			String id = Convert.ToInt32(pList.Substring(5,2)).ToString();
            int i = int.Parse(id);
            id = i.ToString();
            
            PlayList.DeleteValue(id,FileManagerUtil.Volume);
			PlayList.AddValue(id, FileManagerUtil.Volume, vol);

		}
		
		//-------------------------------------------------------
		///<remarks>
		///ファイルを閉じる
		///</remarks>
		public void Close()
		{
		    // Only the path is cleared; PlayList keeps its contents until the next successful
		    // Open.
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

	}//ＰｌＦｉｌｅクラス

}
