/*
 * Holds a device's setup values in memory and reads or writes them as a fixed 112-byte binary
 * record in little-endian order. Create, Open, Save, SaveAs, Close and Refresh all work through
 * PopulateDefaultValues, SaveFile and PopulateValuesFromFile, which share _fileName as the current
 * path; an empty _fileName means no file is open. SaveFile and PopulateValuesFromFile must keep
 * the same field order and widths. I/O errors are wrapped in FileException with a message from
 * FileManagerUtil. One byte packs the CM and BGM blank-interval flags, and two properties read and
 * write them.
 */
using System;
using System.IO;
using System.Xml.Serialization;


namespace FileManager
{
	//-------------------------------------------------------
	///<remarks>
	/// 【Ｓｅｔｕｐ】ファイル操作クラス
	///</remarks>
	
	public class SetUpFile
	{
	    #region Residual area
	    
	    /// <summary>
	    /// Size of the zero-filled gap written after the fade-out curve byte; it puts the control
	    /// input mode at offset 100, and the reader skips the same count, so writer and reader must
	    /// change together.
	    /// </summary>
	    private const int _unusedBytes = 90;
	    private const byte _unusedValue = 0;
	    
	    #endregion
	    
	    #region プロパティ

		//-------------------------------------------------------
		///<remarks>
		///ファイル名
		///</remarks>
	    private String _fileName;

		//-------------------------------------------------------
		///<remarks>
		///ＬＣＤバックライト設定
		///</remarks>
	    private byte _lcdBackLightSetting;
		public byte LCDBackLightSetting
        {
            get { return _lcdBackLightSetting; }
            set { _lcdBackLightSetting = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///自動起動設定
		///</remarks>
	    private byte _autoStartSetting;
		public byte AutoStartSetting
        {
            get { return _autoStartSetting; }
            set { _autoStartSetting = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///AMP同期時間
		///</remarks>
	    private byte _ampSyncTime;
		public byte AmpSyncTime
        {
            get { return _ampSyncTime; }
            set { _ampSyncTime = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///出力レベル
		///</remarks>
	    private byte _outputLevel;
		public byte OutputLevel
        {
            get { return _outputLevel; }
            set { _outputLevel = value; }
        }
		//-------------------------------------------------------
		///<remarks>
		///シリアルポート切換
		///</remarks>
	    private byte _serialPort;
		public byte SerialPort
        {
            get { return _serialPort; }
            set { _serialPort = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///高調波設定切換
		///</remarks>
	    private byte _enhancingSetting;
		public byte EnhancingSetting
        {
            get { return _enhancingSetting; }
            set { _enhancingSetting = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///ＢＧＭ同期出力時間
		///</remarks>
	    private ushort _bgmSyncOutputTime;
		/// <summary>
		/// Written as two bytes with the low byte first, so 300 is stored as 0x2C 0x01 at offsets 6
		/// and 7.
		/// </summary>
		public ushort BGMSyncOutputTime
        {
            get { return _bgmSyncOutputTime; }
            set { _bgmSyncOutputTime = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///フェード開始時間
		///</remarks>
	    private byte _fadoIncarb;
		public byte FadoIncarb
        {
            get { return _fadoIncarb; }
            set { _fadoIncarb = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///フェードＯＵＴカーブ設定
		///</remarks>
	    private byte _fadeOutCurve;
		public byte FadeOutCurve
        {
            get { return _fadeOutCurve; }
            set { _fadeOutCurve = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///記録モード
		///</remarks>
	    private byte _recordingMode;

		//-------------------------------------------------------
		///<remarks>
		///リレー（１）名称
		///</remarks>
	    private String _ry1Name;
		/// <summary>
		/// With N as FileManagerUtil.RelayNameLength, a name of N or more characters is cut to its
		/// first N-1 characters and a shorter one is kept as given; a null value throws when Length
		/// is read. All eight relay names follow this rule, and they live only in memory because
		/// SaveFile does not write them.
		/// </summary>
		public String RY1Name
        {
            get { return _ry1Name; }
            set 
			{ 
				if(value.Length >= FileManagerUtil.RelayNameLength)
				{
					_ry1Name = value.Substring(0,FileManagerUtil.RelayNameLength-1);
				}
				else
				{
					_ry1Name = value;
				}
			}
        }

		//-------------------------------------------------------
		///<remarks>
		///リレー（２）名称
		///</remarks>
	    private String _ry2Name;
		public String RY2Name
        {
            get { return _ry2Name; }
            set 
			{ 
				if(value.Length >= FileManagerUtil.RelayNameLength)
				{
					_ry2Name = value.Substring(0,FileManagerUtil.RelayNameLength-1);
				}
				else
				{
					_ry2Name = value;
				}
			}
        }

		//-------------------------------------------------------
		///<remarks>
		///リレー（３）名称
		///</remarks>
	    private String _ry3Name;
		public String RY3Name
        {
            get { return _ry3Name; }
            set { 
				
				if(value.Length >= FileManagerUtil.RelayNameLength)
				{
					_ry3Name = value.Substring(0,FileManagerUtil.RelayNameLength-1);
				}
				else
				{
					_ry3Name = value;
				}
			}
        }

		//-------------------------------------------------------
		///<remarks>
		///リレー（４）名称
		///</remarks>
	    private String _ry4Name;
		public String RY4Name
        {
            get { return _ry4Name; }
            set 
			{ 
				if(value.Length >= FileManagerUtil.RelayNameLength)
				{
					_ry4Name = value.Substring(0,FileManagerUtil.RelayNameLength-1);
				}
				else
				{
					_ry4Name = value;
				}
			}
        }

		//-------------------------------------------------------
		///<remarks>
		///リレー（５）名称
		///</remarks>
	    private String _ry5Name;
		public String RY5Name
        {
            get { return _ry5Name; }
            set 
			{ 
				if(value.Length >= FileManagerUtil.RelayNameLength)
				{
					_ry5Name = value.Substring(0,FileManagerUtil.RelayNameLength-1);
				}
				else
				{
					_ry5Name = value;
				}
			}
        }

		//-------------------------------------------------------
		///<remarks>
		///リレー（６）名称
		///</remarks>
	    private String _ry6Name;
		public String RY6Name
        {
            get { return _ry6Name; }
            set 
			{ 
				if(value.Length >= FileManagerUtil.RelayNameLength)
				{
					_ry6Name = value.Substring(0,FileManagerUtil.RelayNameLength-1);
				}
				else
				{
					_ry6Name = value;
				}
			}
        }

		//-------------------------------------------------------
		///<remarks>
		///リレー（７）名称
		///</remarks>
	    private String _ry7Name;
		public String RY7Name
        {
            get { return _ry7Name; }
            set 
			{ 
				if(value.Length >= FileManagerUtil.RelayNameLength)
				{
					_ry7Name = value.Substring(0,FileManagerUtil.RelayNameLength-1);
				}
				else
				{
					_ry7Name = value;
				}
			}
        }

		//-------------------------------------------------------
		///<remarks>
		///リレー（８）名称
		///</remarks>
	    private String _ry8Name;
		public String RY8Name
        {
            get { return _ry8Name; }
            set 
			{ 
				if(value.Length >= FileManagerUtil.RelayNameLength)
				{
					_ry8Name = value.Substring(0,FileManagerUtil.RelayNameLength-1);
				}
				else
				{
					_ry8Name = value;
				}
			}
        }

		//-------------------------------------------------------
		///<remarks>
		///予備
		///</remarks>
	    private String _reserve;

		//-------------------------------------------------------
		///<remarks>
		///ＣＯＮＴＲＯＬ入力設定
		///</remarks>
	    private byte _controlInputMode;
		public byte ControlInputMode
        {
            get { return _controlInputMode; }
            set { _controlInputMode = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///出力設定
		///</remarks>
	    private byte _outputMode;
		public byte OutputMode
        {
            get { return _outputMode; }
            set { _outputMode = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///開始優先設定
		///</remarks>
	    private byte _startPriorityMode;
		public byte StartPriorityMode
        {
            get { return _startPriorityMode; }
            set { _startPriorityMode = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///ＣＭ同期出力設定
		///</remarks>
	    private byte _cmSyncOutputMode;
		public byte CMSyncOutputMode
        {
            get { return _cmSyncOutputMode; }
            set { _cmSyncOutputMode = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///ＣＭ同期出力時間
		///</remarks>
	    private ushort _cmSyncOutputTime;
		public ushort CMSyncOutputTime
        {
            get { return _cmSyncOutputTime; }
            set { _cmSyncOutputTime = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///ＣＭブランク間隔
		///</remarks>
	    private byte _blankInterval;
		/// <summary>
		/// The low nibble of the shared blank-interval byte holds the CM flag and the high nibble
		/// holds the BGM flag; the getter masks off the BGM half, so 0x11 reads as 1.
		/// </summary>
		public byte CMBlankInterval
        {
            get 
            {
                byte iCheck, blankInterval;
                iCheck = (byte)(_blankInterval & 0x0F);
                blankInterval = iCheck;
                return blankInterval; 
            }
            set 
            {
                // The setter rebuilds the byte from the BGM half: a value of 1 sets the CM bit and
                // any other value clears it, so 0x10 with value 1 becomes 0x11. If the high nibble
                // is neither 0x0 nor 0x1, no branch matches and the byte is kept as it was.
                byte cmInterval = _blankInterval;
                byte bgmInterval;
                bgmInterval = (byte)(_blankInterval & 0xF0);
                
                if(bgmInterval == 0x00)
                {
                    //ＣＭなしかつＢＧＭなしは、00を入れる
                    if(value == 0x01)
                    {
                        cmInterval = 0x01;
                    }
                    else
                    {
                        cmInterval = 0x00;
                    }
                }
                else if(bgmInterval == 0x10)
                {
                    //ＣＭなしかつＢＧＭありは、１０を入れる
                    if(value == 0x01)
                    {
                        cmInterval = 0x11;
                    }
                    else
                    {
                        cmInterval = 0x10;
                    }
                }
                _blankInterval = cmInterval;
            }
        }

		//-------------------------------------------------------
		///<remarks>
		///ＢＧＭブランク間隔
		///</remarks>
	    public byte BGMBlankInterval
        {
            get 
            {
                byte iCheck, blankInterval;
                // The BGM flag is the high nibble shifted down by four, so 0x10 or 0x11 reads as 1
                // and 0x01 reads as 0.
                iCheck = (byte)((_blankInterval & 0xF0)>> 4);
                blankInterval = iCheck;
                return blankInterval; 
            }
            set 
            {
                byte cmInterval;
                // Mirrors the CM setter: the CM half picks the branch and a value of 1 sets 0x10,
                // so 0x01 becomes 0x11 with value 1 and stays 0x01 with value 0; a CM nibble above
                // 1 leaves the byte unchanged.
                byte bgmInterval = _blankInterval;
                cmInterval = (byte)(_blankInterval & 0x0F);
                if(cmInterval == 0x00)
                {
                    //ＣＭなしかつＢＧＭなしは、00を入れる
                    if(value == 0x01)
                    {
                        bgmInterval = 0x10;
                    }
                    else
                    {
                        bgmInterval = 0x00;
                    }
                }
                else if(cmInterval == 0x01)
                {
                    //ＣＭありかつＢＧＭなしは、01を入れる
                    if(value == 0x01)
                    {
                        bgmInterval = 0x11;
                    }
                    else
                    {
                        bgmInterval = 0x01;
                    }
                }
                _blankInterval = bgmInterval;
            }
        }

		//-------------------------------------------------------
		///<remarks>
		///外部入力レベル設定
		///</remarks>
	    private byte _externalInputLevel;
		public byte ExternalInputLevel
        {
            get { return _externalInputLevel; }
            set { _externalInputLevel = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///優先音源設定
		///</remarks>
	    private byte _prioritySoundSource;
		public byte PrioritySoundSource
        {
            get { return _prioritySoundSource; }
            set { _prioritySoundSource = value; }
        }


		//-------------------------------------------------------
		///<remarks>
		///ミキシングレベル設定
		///</remarks>
	    private byte _mixingLevel;
		public byte MixingLevel
        {
            get { return _mixingLevel; }
            set { _mixingLevel = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///フェードＩＮ／ＯＵＴ有効
		///</remarks>
	    private byte _fadeInOut;
		public byte FadeInOut
        {
            get { return _fadeInOut; }
            set { _fadeInOut = value; }
        }

		//-------------------------------------------------------
		///<remarks>
		///パディング
		///</remarks>
		private byte _padding;
        
    	#endregion

	    #region コンストラクタ

		//-------------------------------------------------------
		///<remarks>
		///コンストラクタ(デフォルトプロパティでファイルが生成される)
		///</remarks>
		public SetUpFile(String file)
		{
			// A null path is stored as empty; SaveFile then runs at once, so this constructor
			// creates or overwrites the file at the given path with default settings.
			if(file != null)
			{
				_fileName = file;
			}
			else
			{
				_fileName = "";
			}
			PopulateDefaultValues();
			SaveFile();
		}

		//-------------------------------------------------------
		///<remarks>
		///コンストラクタ(デフォルトプロパティが生成される)
		///</remarks>
		public SetUpFile()
		{
			// Fills the defaults in memory only; no file is touched until Create, Open or a save
			// gives a path.
			_fileName = "";
			PopulateDefaultValues();
		}
    	#endregion

	    #region パブリックメソッド
	    //-------------------------------------------------------
	    ///<remarks>
	    ///「setup.bin」ファイルを作成する
	    ///</remarks>
	    public bool Create(String fileName)
	    {
	        // A null argument keeps the current path, while an empty one returns false and changes
	        // nothing.
	        if(fileName != null)
	        {
		        if (fileName.Length == 0) return false;
		        _fileName = fileName;
		    }

		    FileStream fs;
		    try
		    {
				// FileMode.Create makes or truncates the file before SaveFile rewrites it with
				// defaults, so any settings already held in memory are replaced.
				fs = new FileStream(_fileName,FileMode.Create);
				((Stream)fs).Close();
				PopulateDefaultValues();
				SaveFile();
			}
			catch(Exception e)
			{
				// On failure the path is cleared, so the object reports that no file is open.
				_fileName = "";
				throw new FileException(FileManagerUtil.GetMessage("SETUP_CREATE_ERR"),e);
			}
		    return (true);
    	} 

    	//-------------------------------------------------------
    	///<remarks>
    	///ファイルを開く
    	///</remarks>
    	public bool Open(String fileName)
    	{
		    String strFileName;
		    if(fileName == null)
		    {
		        if (_fileName.Length == 0) return false;
		        strFileName = _fileName;
		    }
		    else
		    {
		        if (fileName.Length == 0) return false;
		        strFileName = fileName;
		    }
		    // The path is stored before reading because PopulateValuesFromFile reads _fileName; on
		    // failure it is cleared again and the FileException is passed on, though any fields
		    // already read keep their new values.
		    _fileName = strFileName;
			try
			{
				PopulateValuesFromFile();
			}
			catch(FileException fe)
			{
				_fileName = "";
				throw fe;
			}

		    return (true);
    	} 

    	//-------------------------------------------------------
    	///<remarks>
    	///上書き保存
    	///</remarks>
    	public bool Save()
    	{
			//ファイルが開いていなければ戻る
			if (_fileName.Length == 0) return false;
			// SaveFile throws FileException on failure rather than returning false, so false here
			// only means no file is open.
			SaveFile();
		    return (true);
    	} 

    	//-------------------------------------------------------
    	///<remarks>
    	///名前を付けて保存
    	///</remarks>
    	public bool SaveAs(String file)
    	{
        	if ((file == null) || (file.Length == 0)) return false;
			// Unlike the playlist class, this needs an open file, because the copy is made by
			// saving the current file and copying it over the target; _fileName still names the
			// original afterwards.
			if (_fileName.Length == 0) return false;
			try
			{
	        	SaveFile();
	    		FileInfo fi = new FileInfo(_fileName);
				fi.CopyTo(file, true);
			}
			catch(Exception e)
			{
				throw new FileException(FileManagerUtil.GetMessage("SETUP_SAVEAS_ERR"),e);
			}
	    	return (true);
    	} 

    	//-------------------------------------------------------
    	///<remarks>
    	///ファイルを閉じる
    	///</remarks>
    	public void Close()
    	{
	        // The in-memory settings are written back before the path is forgotten, so unsaved
	        // changes are kept.
	        SaveFile();
	        _fileName = "";
    	}

		//-------------------------------------------------------
		///<remarks>
		///最新化
		///</remarks>
		public bool Refresh()
		{
			// Rereads the current file, discarding in-memory changes made since the last save;
			// returns false when no file is open.
			return Open(null);
		}

    	#endregion
    
	    #region プライベートメソッド
		//-------------------------------------------------------
		///<remarks>
		///プロパティに初期値をセットする
		///</remarks>
    	private void PopulateDefaultValues()
    	{
			// The default state used by both constructors, by Create and by reading an empty file;
			// recording mode, relay names and reserve are set here too, though SaveFile does not
			// write them.
			_lcdBackLightSetting = 0x00;		//0x00	消灯

			_autoStartSetting = 0x00;			//0x00	自動起動OFF

			_ampSyncTime = 0x00;				//0x00	0.00秒		

			_outputLevel = 0x05;				//0x05	16.5dBm		

			_serialPort = 0x00;					//0x00	ハードポート

			_enhancingSetting = 0x00;			//0x00	強調しない

			_bgmSyncOutputTime = 0x0000;		//0x0000	0.00s

			_fadoIncarb = 0x04;					//0x04	2秒
	
			_fadeOutCurve = 0x04;				//0x04	5.0秒

			_recordingMode = 0x01;				//0x01	奇数パラレル記録

			_ry1Name = "00000000";				//リレー（１）名称
		
			_ry2Name = "00000000";				//リレー（２）名称

			_ry3Name = "00000000";				//リレー（３）名称

			_ry4Name = "00000000";				//リレー（４）名称

			_ry5Name = "00000000";				//リレー（５）名称
		
			_ry6Name = "00000000";				//リレー（６）名称

			_ry7Name = "00000000";				//リレー（７）名称

			_ry8Name = "00000000";				//リレー（８）名称

			_reserve = "0000000000000000";		//予備

			_controlInputMode = 0x00;			//0x00	有効

			_outputMode = 0x00;					//0x00　モノラル

			_startPriorityMode = 0x00;			//x00	リレー・ＣＯＮＴ

			_cmSyncOutputMode = 0x00;			//0x00	無効

			_cmSyncOutputTime = 0x0000;			//0x0000	0.00s		


			_blankInterval = 0x00;				//0x00	ＣＭブランク間隔なし　ＢＧＭブランク間隔なし

			_externalInputLevel = 0x09;			//0x09	+2dB

			_prioritySoundSource = 0x05;		//0x05	Ｇ／Ｐ＋ＤＳ

			_mixingLevel = 0x04;				//0x04	ミキシング無効、ＢＧＭ入力１００％

			_fadeInOut = 0x00;					//0x00	ＦＩ／ＦＯ無効

			_padding = 0x00;					//パディング
    	}

    	//-------------------------------------------------------
    	///<remarks>
    	///ＳｅｔＵｐ.ｂｉｎファイルを保存する
    	///</remarks>
    	private bool SaveFile()
    	{
    	    FileStream fs = null;
    	    BinaryWriter bw = null;
    	    try
    	    {
    		    // FileMode.Create truncates any existing file, so every save rewrites the whole
    		    // record from offset 0.
    		    fs = new FileStream(_fileName, FileMode.Create);
    		    bw = new BinaryWriter(fs);
    		    bw.Seek(0,SeekOrigin.Begin);
				// The first block has six single bytes at offsets 0 to 5, the BGM sync time as a
				// ushort at 6 and 7, then fade-in at 8 and the fade-out curve at 9.
				bw.Write(_lcdBackLightSetting);
				bw.Write(_autoStartSetting);
				bw.Write(_ampSyncTime);
				bw.Write(_outputLevel);
				bw.Write(_serialPort);
				bw.Write(_enhancingSetting);
				bw.Write(_bgmSyncOutputTime);
				bw.Write(_fadoIncarb);
				bw.Write(_fadeOutCurve);
				byte iWrite = 0x00;	
	    		int i;
	    		// Fills offsets 10 to 99 with zeros.
	    		for(i = 0; i < _unusedBytes ; i++)
	    		{
					bw.Write(iWrite);
	    		}

				// The second block has four bytes at offsets 100 to 103, the CM sync time as a
				// ushort at 104 and 105, then the blank interval, external input level, priority
				// source, mixing level and fade flag at 106 to 110.
				bw.Write(_controlInputMode);
				bw.Write(_outputMode);
				bw.Write(_startPriorityMode);
				bw.Write(_cmSyncOutputMode);
				bw.Write(_cmSyncOutputTime);
				bw.Write(_blankInterval);
				bw.Write(_externalInputLevel);
				bw.Write(_prioritySoundSource);
				bw.Write(_mixingLevel);
				bw.Write(_fadeInOut);
				// A final zero at offset 111 brings the record to 112 bytes; the _padding field is
				// not used for it.
				byte b = 0x00;
				bw.Write(b);

		        // Closing here flushes the writer before the method returns; the finally block
		        // closes both again, which has no further effect on streams already closed.
		        bw.Close();
		        ((Stream)fs).Close();
    	    }
    	    catch(Exception e)
    	    {
				// Any I/O error, including an empty path or a missing directory, comes out as a
				// FileException carrying the SETUP_SAVE_ERR message.
				throw new FileException(FileManagerUtil.GetMessage("SETUP_SAVE_ERR"),e);
    	    }
    	    finally
    	    {
	            if (bw != null) bw.Close();
		        if (fs != null) ((Stream)fs).Close();
    	    }

		   return (true);
    	}

		//-------------------------------------------------------
		///<remarks>
		///文字列後方にスペースを追加する
		///</remarks>
		public string AddTrailingSpaces(string str,int numberOfTrailingSpaces)
		{
			String strBuffer = String.Empty;

			int i;
			// Builds the padding one character at a time; a count of zero or less returns str
			// unchanged, and ("AB", 3) gives "AB   ".
			for(i = 0;i < numberOfTrailingSpaces;i++)
			{
				strBuffer += ' ';
			}
			str += strBuffer;
		    return (str);
		}

    	//-------------------------------------------------------
    	///<remarks>
    	///ＳｅｔＵｐ.ｂｉｎファイルを読み込む
    	///</remarks>
    	private void PopulateValuesFromFile()
    	{
		    FileStream fs = null;
		    BinaryReader br = null;
		    try
		    {
			    // FileMode.Open fails when the file does not exist, and that failure is reported
			    // as a FileException with the SETUP_OPEN_ERR message.
			    fs = new FileStream(_fileName, FileMode.Open);
		        // A zero-length file is taken as an all-default setup rather than an error; the
		        // finally block still closes the stream.
		        if (fs.Length == 0)
		        {
					PopulateDefaultValues();
					return;
		        }

			    br = new BinaryReader(fs);
			    
				// Reads must follow the same order and widths as SaveFile; a file shorter than 111
				// bytes throws EndOfStreamException partway, leaving the fields read so far
				// updated.
				_lcdBackLightSetting  = br.ReadByte();
				_autoStartSetting = br.ReadByte();
				_ampSyncTime = br.ReadByte();
				_outputLevel = br.ReadByte();
				_serialPort = br.ReadByte();
				_enhancingSetting = br.ReadByte();
				_bgmSyncOutputTime = br.ReadUInt16();
				_fadoIncarb = br.ReadByte();
				_fadeOutCurve = br.ReadByte();
				// Skips the 90-byte gap; ReadBytes returns fewer bytes at the end of the file
				// instead of throwing, so a short file fails on the next ReadByte. The trailing
				// byte at offset 111 is never read.
				br.ReadBytes(_unusedBytes);
				_controlInputMode = br.ReadByte();
				_outputMode = br.ReadByte();
				_startPriorityMode = br.ReadByte();
				_cmSyncOutputMode = br.ReadByte();
				_cmSyncOutputTime = br.ReadUInt16();
				_blankInterval = br.ReadByte();
				_externalInputLevel = br.ReadByte();
				_prioritySoundSource = br.ReadByte();
				_mixingLevel = br.ReadByte();
				_fadeInOut = br.ReadByte();
		    }
		    catch(Exception e)
		    {
				throw new FileException(FileManagerUtil.GetMessage("SETUP_OPEN_ERR"),e);
		    }
		    finally
		    {
	            if (br != null) br.Close();
		        if (fs != null) ((Stream)fs).Close();

		    }
    	}

		//-------------------------------------------------------
		///<remarks>
		///バイト配列の文字数を計算する
		///</remarks>
 		private int Length(byte[] obj)
		{
			int length = 0;

			// Counts the bytes before the first zero, so {0x41, 0x42, 0x00, 0x43} gives 2, and an
			// array with no zero gives its full length.
			if(obj.Length == 0) return (0);
			for (int i = 0; i < obj.Length; i++)
			{
				if(obj[i] == 0x00) break;
				length++;
			}
			return (length);
		}
	    #endregion
	}//ＳｅｔＵｐＦｉｌｅクラス
}//ＦｉｌｅＭａｎａｇｅｒ
