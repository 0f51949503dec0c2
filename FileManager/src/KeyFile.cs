/*
 * Loads, edits and saves a key-switch settings file held in memory as an INIFile. A remembered
 * path, _fileName, with an empty string meaning nothing is open, decides where Create, Save and
 * Refresh go. Open replaces Keys with what INIFile.ReadIni returns and records the path only after
 * a successful read. Close forgets the path but keeps the data in Keys. ReadKeySettings and
 * SetKeySettings convert between one section and separate strings, using the key names and
 * playlist ranges in FileManagerUtil. Exceptions from reading or writing are wrapped in a
 * FileException whose message comes from FileManagerUtil.GetMessage.
 */
using System;

namespace FileManager
{
    /// <summary>   
    /// Keyファイルクラス。
    /// </summary> 

    public class KeyFile
    {
        #region <フィールド>
        /// <summary> 各セクション内のスキーム名</summary>
        private const string TY = "TYPE";// ＣＭ予約／ＢＧＭリレー／無指定
        private const string PAT = "PATTERN";// 音パターン
        private const string MOD = "MODE";
        private const string RLY = "RY";// リレー制御
        private const string TIM = "TIME";// タイマー
        private const string PLAYLIST = "PLAYLIST";// プレイリスト番号
        private const string NON = "NONE";//無指定
        /// <summary>
        /// The two constructors set this to "" or to the path given. The methods call Length on it,
        /// and an empty value makes Save and Refresh return false.
        /// </summary>
        private string _fileName;// キーファイル名(フルパス)
        /// <summary>操作スイッチ設定情報</summary>
        public INIFile Keys;  // キーファイル情報
        #endregion

        #region <コンストラクタ>
        /// <summary> コンストラクタ </summary>
        public KeyFile()
        {
            _fileName = "";
            Keys= new INIFile();
        }

        /// <summary> コンストラクタ </summary>
        /// <param name="fileName">操作スイッチ設定ファイル(フルパス)</param>
        public KeyFile(string fileName)
        {
            // Only stores the path; nothing is read. Keys stays empty until Open or Refresh loads
            // the file.
            _fileName = fileName;
            Keys = new INIFile();
        }
       #endregion

        #region <サービスメソッド>
        /// <summary>
        /// 設定値を指定された名前のファイルに保存します
        /// 指定のファイル名がOPENされていない時は、新規にファイルを作成します
        /// </summary>
        /// <param name="fileName">ファイル名(新規)</param>
        /// <returns>書き込みに成功した場合True</returns>
        public bool Create(string fileName)
        {
            // The target is the argument when it is non-empty, otherwise the remembered path. When
            // both are empty the method returns false without writing. The path is recorded only
            // when WriteIni returns true, and a false from WriteIni leaves the open path
            // unchanged.
            string fName;

            if (fileName == null || fileName.Length == 0)
            {
                if (_fileName.Length == 0)
                {
                    return false;
                }
                fName = _fileName;
            }
            else
            {
                fName = fileName;
            }
            try
            {
                // iniファイルに書き込み
                if (INIFile.WriteIni(Keys, fName))
                {
                    // ファイル名をフィールドに登録
                    _fileName = fName;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new FileException(FileManagerUtil.GetMessage("KEY_SAVE_ERR"), ex);
            }
        }

        /// <summary>
        /// ファイルをオープンします
        /// 指定のファイルが存在しない時はエラーを返します
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns>常にTrue</returns>
        public bool Open(string fileName)
        {
            // A null name and an empty name both mean "reopen the remembered path". The method
            // returns false only when neither gives a name.
            string fName = "";

            if (fileName == null)
            {
                if (_fileName.Length == 0)	// ファイルがOPENされていない
                {
                    return false;
                }
                fName = _fileName;
            }
            else if (fileName.Length == 0)
            {
                if (_fileName.Length == 0)// ファイルがOPENされていない
                {
                    return false;
                }
                fName = _fileName;
            }
            else
            {
                fName = fileName;
            }

            // If ReadIni throws, neither Keys nor _fileName is assigned, so the previous data and
            // open path survive, and the caller gets a FileException.
            try
            {
                // INI情報取得
                Keys = INIFile.ReadIni(fName);
                // ファイル名をフィールドに登録
                _fileName = fName;
                return true;
            }
            catch (Exception ex)
            {
                throw new FileException(FileManagerUtil.GetMessage("KEY_OPEN_ERR"), ex);
            }
        }

        /// <summary>
        /// OPENされているファイルを上書き保存します
        /// 新規時など、ファイルがOPENされていない場合は
        /// 処理されません
        /// </summary>
        /// <returns>常にTrue</returns>
        public bool Save()
        {
            // ファイルがOPENされていない場合は、処理を抜ける
            if (_fileName.Length == 0)
            {
                // Returns false when nothing is open, so new data must first be saved with Create
                // or SaveAs.
                return false;
            }
            try
            {
                // INI情報書き込み
                return INIFile.WriteIni(Keys, _fileName);
            }
            catch (Exception ex)
            {
                throw new FileException(FileManagerUtil.GetMessage("KEY_SAVE_ERR"), ex);
            }
        }

        /// <summary>
        /// OPENされている設定をファイルに名前を付けて保存します。
        /// 指定の名前が何も記入されていない場合は処理を抜けます
        /// 指定のファイル名が存在しない時は、自動的に作成されます
        /// </summary>
        /// <param name="fileName">新規ファイル名(フルパス)</param>
        /// <returns>常にTrue</returns>
        public bool SaveAs(string fileName)
        {
            // Returns false for a null or empty target.
            if (fileName == null)
            {
                return false;
            }
            if (fileName.Length == 0)
            {
                return false;
            }
            try
            {
                // With nothing open, the data is written straight to the new name, and that name
                // is not remembered.
                if (_fileName.Length == 0) return INIFile.WriteIni(Keys, fileName);
                // INI情報書き込み
                INIFile.WriteIni(Keys, _fileName);
                // ファイルのコピー
                System.IO.FileInfo fi = new System.IO.FileInfo(_fileName);
                // Otherwise the current data is first written over the open file, and that file is
                // then copied onto the new name, overwriting it. The open path stays the old one,
                // so a later Save still writes to the original file, not the copy.
                fi.CopyTo(fileName, true);

                return true;
            }
            catch (Exception ex)
            {
                throw new FileException(FileManagerUtil.GetMessage("KEY_SAVEAS_ERR"), ex);
            }
        }

        /// <summary>
        /// ファイルをクローズします
        /// </summary>
        public void Close()
        {
            // Only the path is cleared. Keys keeps its data, so a later Create or SaveAs can still
            // write it out.
            _fileName = "";
        }

        /// <summary>
        /// 現在設定中のファイルを再度読み直し、作業中のデータを
        /// すべて書き換えます
        /// 保存されていない情報は失われます
        /// </summary>
        /// <returns>常にTrue</returns>
        public bool Refresh()
        {
            // Reloads the remembered file and discards unsaved edits in Keys. It returns false
            // when nothing is open.
            return Open(null);
        }

        /// <summary>
        /// 指定したセクション(キースイッチ設定)の情報を読み込む
        /// </summary>
        /// <param name="categoryName">読み込むセクション名</param>
        /// <param name="typeName">種別名</param>
        /// <param name="playlistNo">プレイリスト番号</param>
        /// <param name="playCount">繰り返し回数</param>
        /// <param name="intTime">再生間隔時間</param>
        /// <param name="shuffle">シャッフル</param>
        /// <param name="emergency">非常放送</param>
        /// <param name="playMode">再生モード</param>
        /// <returns></returns>
        public bool ReadKeySettings(String categoryName,
                                    ref String typeName,
                                    ref String playlistNo,
                                    ref String playCount,
                                    ref String intTime,
                                    ref String shuffle,
                                    ref String emergency,  
                                    ref String playMode)
        {
            // A null or empty section name returns false and leaves every ref argument unchanged.
            try
            {
                if (categoryName == null)
                {
                    return false;
                }
                else if (categoryName == "")
                {
                    return false;
                }

                // A null result from GetValue is treated as a missing TYPE key, which is reported
                // as NONE with true. The other ref arguments keep whatever the caller passed in.
                typeName = Keys.GetValue(categoryName, FileManagerUtil.Types);

                //TYPEが存在しない場合
                if (typeName == null)
                {
                    typeName = FileManagerUtil.None;
                    return true;
                }

                // Only CM and BGM, compared case-sensitively, load the remaining keys. Any other
                // TYPE value, such as FADE, sets only typeName.
                if (typeName.Equals(FileManagerUtil.CM) || (typeName.Equals(FileManagerUtil.BGM)))
                {
                    playlistNo = Keys.GetValue(categoryName, FileManagerUtil.PlayList);
                    playMode = Keys.GetValue(categoryName, FileManagerUtil.PlayMode);

                    // If PLAYMODE is absent, calling Equals on playMode fails, and the caller sees
                    // a FileException with the read-error message.
                    if (playMode.Equals(FileManagerUtil.ContMode))
                    {
                        playCount = Keys.GetValue(categoryName, FileManagerUtil.PlayCount);
                        intTime = Keys.GetValue(categoryName, FileManagerUtil.TimeInterval);
                    }
                    else
                    {
                        playCount = string.Empty;
                        intTime = string.Empty;
                    }
                    shuffle = Keys.GetValue(categoryName, FileManagerUtil.Shuffle);
                    emergency = Keys.GetValue(categoryName, FileManagerUtil.Emergency);
                }
            }
            catch (Exception exc)
            {
                throw new FileException(FileManagerUtil.GetMessage("KEY_READ_ERR"), exc);
            }

            return true;
        }
        /// <summary>
        /// Writes one section so that ReadKeySettings returns the same values. It creates the
        /// section if it is missing, clears the seven managed keys, then writes only the keys that
        /// fit typeName. The method returns false for a null or empty section name.
        /// </summary>
        public bool SetKeySettings(String categoryName,
                                   String typeName,
                                   String playlistNo, 
                                   String playCount, 
                                   String intTime, 
                                   String shuffle, 
                                   String emergency, 
                                   String playMode)
        {
            try
            {
                if (categoryName == null)
                {
                    return false;
                }
                else if (categoryName == "")
                {
                    return false;
                }

                bool found = false;
                // The section names are compared case-sensitively, one by one, so a section
                // differing only in case is added as a new section.
                foreach (String sec in Keys.GetCategories())
                {
                    if (sec.Equals(categoryName))
                    {
                        found = true;
                        break;
                    }
                }
                if(!found)
                { 
                    Keys.AddCategory(categoryName);
                }

                // Clearing every managed key first means that switching a section, for example
                // from CM to NONE, leaves no stale PLAYLIST or SHUFFLE entries behind.
                Keys.DeleteValue(categoryName, FileManagerUtil.Types);
                Keys.DeleteValue(categoryName, FileManagerUtil.PlayList);
                Keys.DeleteValue(categoryName, FileManagerUtil.PlayCount);
                Keys.DeleteValue(categoryName, FileManagerUtil.TimeInterval);
                Keys.DeleteValue(categoryName, FileManagerUtil.Shuffle);
                Keys.DeleteValue(categoryName, FileManagerUtil.Emergency);
                Keys.DeleteValue(categoryName, FileManagerUtil.PlayMode);

                if (typeName.Equals(FileManagerUtil.CM) || (typeName.Equals(FileManagerUtil.BGM)))
                {
                    if (typeName.Equals(FileManagerUtil.CM))
                    {
                        Keys.AddValue(categoryName, FileManagerUtil.Types, FileManagerUtil.CM);
                    }
                    else if (typeName.Equals(FileManagerUtil.BGM))
                    {
                        Keys.AddValue(categoryName, FileManagerUtil.Types, FileManagerUtil.BGM);
                    }
                    
                    Keys.AddValue(categoryName, FileManagerUtil.PlayList, playlistNo);
                    
                    // Empty counts and intervals are skipped. This mirrors ReadKeySettings, which
                    // returns them empty when the mode is not CONT.
                    if (!playCount.Equals(string.Empty))
                    {
                        Keys.AddValue(categoryName, FileManagerUtil.PlayCount, playCount);
                    }
                    
                    if (!intTime.Equals(string.Empty))
                    {
                        Keys.AddValue(categoryName, FileManagerUtil.TimeInterval, intTime);
                    }
                    
                    Keys.AddValue(categoryName, FileManagerUtil.Shuffle, shuffle);

                    // A non-numeric playlist number throws here. The section has already had its
                    // keys deleted and some new ones written, so the caller gets a FileException
                    // while the section is left partly written.
                    int plNo = int.Parse(playlistNo);
                    // 非常放送の値はCMのプレイリスト番号の範囲でのみ設定する

                    if (plNo >= FileManagerUtil.PlaylistCMStart && plNo <= FileManagerUtil.PlaylistCMEnd )
                    {               
                        Keys.AddValue(categoryName, FileManagerUtil.Emergency, emergency);
                    }
                    
                    Keys.AddValue(categoryName, FileManagerUtil.PlayMode, playMode);
                }
                else
                {
                    // Any other type, such as NONE or FADE, is stored as the only key in the
                    // section.
                    Keys.AddValue(categoryName, FileManagerUtil.Types, typeName);
                }


            }
            catch (Exception exc)
            {
                throw new FileException(FileManagerUtil.GetMessage("KEY_SET_ERR"), exc);
            }
            return true;
        }

        /// <summary>
        /// Deletes the sections named EXT followed by 16 through 999, one more than
        /// DirectCISecCount up to BinaryCISecCount, which is 984 names. Sections numbered 15 or
        /// below are kept. The method returns true whenever no exception is thrown.
        /// </summary>
        public bool DeleteBinarySections()
        {
            String controlInputSecCopy = null;
            for (int i = FileManagerUtil.DirectCISecCount + 1; i <= FileManagerUtil.BinaryCISecCount; ++i)
            {
                controlInputSecCopy = FileManagerUtil.ControlInputSec + i.ToString();
                Keys.DeleteCategory(controlInputSecCopy);
            }
            return true;
        }

        #endregion
    }
}
