/*
 * Shared constants and defaults for the settings files, plus localized message lookup and two
 * settings holders built from those defaults. FileManagerUtil holds the key names read and written
 * in key files, the default file and folder names, the element and attribute names for an XML
 * settings document, and default communication and general values. The fields are public static
 * and not readonly, so a change made anywhere is seen by every later reader, including the
 * constructors below. GetMessage resolves resource strings; FolderSettings uses it for folder
 * names and KeyFile uses it for error text. FolderSettings creates folders on disk as soon as it
 * is constructed, and GeneralSettings copies its starting values from the defaults here.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;

namespace FileManager
{
    using System;
    /// <summary>   
    /// ファイルマネージャ基底クラス。
    /// </summary> 

    public class FileManagerUtil
    {
        #region <設定ファイル関連>

        /// <summary>ファイル内のBIN設定データ取得時の列名：候補（→）</summary>
        public static string Types = "TYPE";
        /// <summary>ファイル内のBIN設定データ取得時の列名：プレイリスト番号</ summary>
        public static string PlayList = "PLAYLIST";

        /// <summary>ファイル内のBIN設定取得時の列名：時間</ summary>
        public static string Time = "TIME";
        /// <summary>テキストファイル内の設定データ無指定が使用する</ summary>
        public static string None = "NONE";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string Volume = "VOLUME";
        /// <summary>テキストファイル内での名前の文字列長</ summary>
        public static int RelayNameLength = 9;

        /// <summary>テキストファイル内の設定データ候補CM</ summary>
        public static string CM = "CM";
        /// <summary>テキストファイル内の設定データ候補BGM</ summary>
        public static string BGM = "BGM";
        /// <summary>テキストファイル内の設定データ候補フェード</ summary>
        public static string Fade = "FADE";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string CMStop = "CM_STP";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string BGMStop = "BGM_STP";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string Recording = "REC_START";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string Deletion = "ERASE";

        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string Output = "OUTPUT";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string PlayCount = "PLAYCOUNT";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string TimeInterval = "INT_TIME";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string Shuffle = "SHUFFLE";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string Emergency = "EMERGENCY";

        /// <summary>
        /// PLAYMODE is the key that holds the play mode, and CONT and STEP are its values.
        /// KeyFile.ReadKeySettings reads PLAYCOUNT and INT_TIME only when PLAYMODE equals CONT
        /// exactly (case-sensitive); for any other mode it returns both as empty strings.
        /// </summary>
        public static string PlayMode = "PLAYMODE";
        public static string ContMode = "CONT";
        public static string StepMode = "STEP";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string EmergencyOn = "ON"; 
     
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string EmergencyOff = "OFF";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string ShuffleOn = "ON";
        /// <summary>PAPlayer Monitor Tool には使いません。</ summary>
        public static string ShuffleOff = "OFF"; 

        /// <summary>初期表示のために利用される設定ファイル。 拡張子は .DA3</ summary>
        public static string DefSetupFileName = "SETUP.DA3";
        /// <summary>初期表示のために利用されるキーファイル。 拡張子は .KEY</ summary>
        public static string DefKeyFileName = "DEFAULT.KEY";
        /// <summary>文書レポート作成のために利用されるコンフィグファイル。 拡張子は .XML</ summary>
        public static string DefConfigFilename = "CONFIG.XML";
        /// <summary>初期表示のために利用されるプレイリストファイル。 拡張子は .PL</ summary>
        public static string DefPlayListFileName = "DEFAULT.PL";
        /// <summary>初期表示のために利用されるCMスケジュールファイル。 拡張子は .LST</ summary>
        public static string DefCMListFileName = "CM.LST";
        /// <summary>初期表示のために利用される BGMリレースケジュールファイル。 拡張子は .LST</ summary>
        public static string DefBGMListFileName = "BGM.LST";
        /// <summary>初期表示のために利用されるキー設定ファイル。 拡張子は .DA3</ summary>
        public static string DefKeyConfFileName = "KEYCONF.DA3";
        public static int RecentProjectCount = 4;

        /// <summary>
        /// XML element and attribute names for the web site entry. DefaultWebSite is copied into
        /// every new GeneralSettings by its constructor.
        /// </summary>
        public static string WebNode = "WebSite";
        public static string WebAttrib = "link";
        public static string DefaultWebSite = "http://www.dalvitro.example/";

        /// <summary>
        /// Directory names and default schedule file names. They are plain names with no path
        /// separators.
        /// </summary>
        public static string SCRDir = "SCR_DA3";
        public static string SETUPDir = "SETUPDA3";
        public static string CMDir = "CM";
        public static string BGMDir = "BGM";
        public static string DefCMScheduleFileName = "CM.DA3";
        public static string DefBGMScheduleFileName = "BGM.DA3";

        public static int ExpImpBinFileCount = 4;
        public static int ExpImpScrFileCount = 3;

        /// <summary>
        /// Element and attribute names for the XML settings document. The writer and the reader of
        /// that document must use the same strings, so renaming one of them makes files saved under
        /// the old name unreadable.
        /// </summary>
        public static string RootElement = "SETTINGS";
        public static string PortSettingsElement = "PortSettings";
        public static string PortName = "Name";
        public static string DataBits = "DataBits";
        public static string TransmissionRate = "TxRate";
        public static string Parity = "Parity";
        public static string StopBits = "StopBits";
        public static string FlowControl = "FlowControl";

        public static string FolderSettingsElement = "FolderSettings";
        public static string DA300WorkingDir = "DA300WorkingDir";
        public static string ChimeLib= "ChimeLib";
        public static string BGMLib = "BGMLib";
        public static string CMLib = "CMLib";
        public static string DefaultDir = "DefaultDir";
        
        public static string GenSettingsElement = "GenSettings";
        public static string LogStatus="Log";
        public static string TimeSync="TimeSync";
        public static string CommTimeOut="CommTimeout";
        public static string PADA300DeviceName = "PADA300DeviceName";
        
        /// <summary>
        /// ProjectName and FilesNameAttrib both hold "name". They work as attribute names on
        /// different elements, so changing one does not change the other.
        /// </summary>
        public static string ProjectElement="Project";
         public static string ProjectName="name";
         public static string ProjectPath="path";
         public static string ProjectDate="date";
        public static string RecentProjectsElement="RecentProjects";
             public static string RecentProjectsCount="Num";

        public static string AppModel = "Model";
        public static string FilesElement="Files";
        public static string SetupFileElement="Setup";
        public static string KeyFileElement="Key";
        public static string PlFileElement="PlayList";
        public static string CMFileElement="CMList";
        public static string BGMFileElement="BGMList";
        public static string FilesNameAttrib="name";
        /// <summary>
        /// The extension includes its leading dot, so it can be appended to a base name as it is.
        /// </summary>
        public static string ProjectExt = ".prj";
             
        #endregion

        #region <フォルダ設定関連>
        public static int DA300NoOfWorkFiles = 5;
        #endregion

        #region <通信設定関連>
        /// <summary>
        /// Default serial settings: 19200 for the rate, 8 data bits and 1 stop bit. The rate is a
        /// ulong and the bit counts are bytes.
        /// </summary>
        public static ulong DefaultTxRate = 19200;
        public static byte DefaultDataBits = 8;
        public static byte DefaultStopBits = 1;
        #endregion

        #region <キー設定関連>
        /// <summary>外部制御入力を示すセクション名</ summary>
        public static string ControlInputSec = "EXT";
        /// <summary>ファンクションキーを示すセクション名</ summary>
        public static string FunctionKeySec = "FUNCTION";
        /// <summary> 直接指定のカウントが 0 の場合</ summary>
        public static string EndlessCount = "0";

        /// <summary>デフォルトでのダイレクトCI切り替えセクション個数</ summary>
        public static int DirectCISecCount = 15;
        /// <summary>バイナリでの設定ファイルにおける最大ダイレクトCI切り替えセクション個数</ summary>
        public static int BinaryCISecCount = 999;

        #endregion

        #region <General設定関連>
        /// <summary>
        /// These defaults are copied into GeneralSettings. Its uint timeouts widen to ulong without
        /// any loss. Read as milliseconds, as GeneralSettings documents them, 3600000 is one hour
        /// and 20000 is 20 seconds.
        /// </summary>
        public static bool DefaultLogStatus=false;
        public static uint DefaultTimeSync=20000;
        public static uint DefaultCommTimeOut=3600000;        
       
        /// <summary>PL最大値による制御: CM</summary>
        public static uint PlaylistCMStart = 1;    
        /// <summary>PL最大値による制御: CM</summary>
        public static uint PlaylistCMEnd = 499;    
        /// <summary>PL最大値による制御: BGM</summary>
        public static uint PlaylistBGMStart = 501;    
        /// <summary>PL最大値による制御: BGM</summary>
        public static uint PlaylistBGMEnd = 999;   
        
        /// <summary>
        /// The GeneralSettings constructor copies this value into DA300DeviceName.
        /// </summary>
        static public string DefaultDA300DeviceName = "Quarezo PA-DA300";
        
        #endregion

        /// <summary>
        /// Builds a new ResourceManager on every call and looks up ResID for the current thread's
        /// CurrentCulture. If the key is missing for that culture, the lookup falls back through
        /// the parent cultures to the neutral resources. If the key is found in none of them, the
        /// result is null. If no resource set can be found at all, a
        /// MissingManifestResourceException is thrown.
        /// </summary>
        public static string GetMessage(string ResID)
        {
            // The base name must match the name of the embedded resource in this assembly, or
            // every lookup fails.
            string rs = "FileManager.FileManager";
            ResourceManager rm =
               new ResourceManager(rs, Assembly.GetExecutingAssembly());
            // The lookup uses CurrentCulture, the formatting culture, not CurrentUICulture.
            // Changing only the UI culture therefore does not change which strings are returned.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            return rm.GetString(ResID, ci);
        }

    }
    
  #region <プロジェクト設定関連>
  /// <summary>
 /// フォルダ設定クラス。
 /// </summary>
    public class FolderSettings
    {
        #region <フィールド>
        /// <summary>
        /// _da300WorkingDir gets no value of its own in the constructor; it is set only inside
        /// PopulateDefaultValues.
        /// </summary>
        private string _da300WorkingDir;
        private string _chimeLib;
        private string _bgmLib;
        private string _cmLib;
         private string _defaultDir;
        #endregion
 
         #region <コンストラクタ>
        
        /// <summary>
        /// The four empty-string assignments are overwritten straight away by
        /// PopulateDefaultValues, except that ChimeLib stays empty. Because that call creates
        /// directories, constructing a FolderSettings writes to disk, and any I/O or resource
        /// failure escapes from the constructor.
        /// </summary>
        public FolderSettings()
        {
            _defaultDir = String.Empty;
            _bgmLib = String.Empty;
            _cmLib = String.Empty;
            _chimeLib = String.Empty;            
            PopulateDefaultValues();
         }
        #endregion

        /// <value>DA300作業用フォルダのパス</value>

        public string DA300WorkingDir
        {
            get { return _da300WorkingDir; }
            set { _da300WorkingDir = value; }
        }


        /// <value>チャイムライブラリフォルダのパス</ value>
        public string ChimeLib
        {
            get { return _chimeLib; }
            set { _chimeLib = value; }
        }

        /// <value>BGMライブラリフォルダのパス</value>
        public string BGMLib
        {
            get { return _bgmLib; }
            set { _bgmLib = value; }
        }

        /// <value>CMライブラリフォルダのパス</value>
        public string CMLib
        {
            get { return _cmLib; }
            set { _cmLib = value; }
        }

        /// <value>アプリケーションのデフォルトプロジェクトフォルダのパス</value>
        public string DefaultDir
        {
            get { return _defaultDir; }
            set { _defaultDir = value; }
        }

        /// <summary>
        /// デフォルト値を入力
        /// </ summary>
         public void PopulateDefaultValues()
        {
            // For the working, CM and BGM folders, each path is the current directory, then "/",
            // then a folder name from resources. The folder is created if it does not exist, and
            // its FullName is stored. For example, with the current directory at C:\App and a
            // resource value of X, "C:\App/X" becomes "C:\App\X" on Windows. A null resource value
            // is formatted as an empty string, so the path becomes the current directory itself.
            try
            {
                string defaultDA300Dir = String.Format("{0}/{1}", Environment.CurrentDirectory, FileManagerUtil.GetMessage("ID_FOLDER_MYPROJECTS_DA300"));
                System.IO.DirectoryInfo diFolder = new System.IO.DirectoryInfo(defaultDA300Dir);
                // DefaultDir is cleared first, so if a later step throws, the object keeps an
                // empty DefaultDir rather than an old value.
                _defaultDir = "";

                if (diFolder.Exists == false)
                {
                    diFolder.Create();
                }
                // FullName stores an absolute, normalized path, so the separators match the
                // platform even though "/" was used to build it.
                _da300WorkingDir = diFolder.FullName;
                System.IO.DirectoryInfo diFolderCM = new System.IO.DirectoryInfo(String.Format("{0}/{1}", Environment.CurrentDirectory, FileManagerUtil.GetMessage("ID_FOLDER_CM")));
                if (diFolderCM.Exists == false)
                {
                    diFolderCM.Create();
                }
                _cmLib = diFolderCM.FullName;
                System.IO.DirectoryInfo diFolderBGM = new System.IO.DirectoryInfo(String.Format("{0}/{1}", Environment.CurrentDirectory, FileManagerUtil.GetMessage("ID_FOLDER_BGM")));
                if (diFolderBGM.Exists == false)
                {
                    diFolderBGM.Create();
                }
                _bgmLib = diFolderBGM.FullName;

                // Unlike the other three folders, DefaultDir is neither created nor normalized. It
                // keeps the mixed "/" separator and may point to a folder that does not exist.
                _defaultDir = String.Format("{0}/{1}", Environment.CurrentDirectory, FileManagerUtil.GetMessage("ID_FOLDER_DEFAULT"));
            }
            catch (Exception exc)
            {
                // Any failure, whether from I/O, access rights or resource lookup, goes back to
                // the caller, including the FolderSettings constructor.
                throw exc;
            }
        }
 
     }

 /// <summary>
 /// 汎用設定クラス。
 /// </summary>
   public class GeneralSettings
    {
        #region <フィールド>
         /// <summary>
         /// The timeouts are stored as ulong while their defaults in FileManagerUtil are uint, so
         /// assigning them only widens the value.
         /// </summary>
         private bool _logStatus;
         private ulong _communicationTimeOut;
         private ulong _timeSync;
         private System.Collections.ArrayList _arrRecentProjects;
         
        #endregion
        private string _defaultWebSite;
        private string _da300DeviceName;
        #region <コンストラクタ>
        
         /// <summary>
         /// Every field starts from a FileManagerUtil default, read at construction time. Changing
         /// a default later does not affect instances that already exist. The recent-projects list
         /// starts empty, not null.
         /// </summary>
         public GeneralSettings()
        {
            _logStatus = FileManagerUtil.DefaultLogStatus;
            _communicationTimeOut = FileManagerUtil.DefaultCommTimeOut;
            _timeSync = FileManagerUtil.DefaultTimeSync;
            _arrRecentProjects = new System.Collections.ArrayList();
            _defaultWebSite = FileManagerUtil.DefaultWebSite;
            _da300DeviceName = FileManagerUtil.DefaultDA300DeviceName;

         }
        #endregion

         /// <value>デフォルトのWebサイト</value>
        public string DefaultWebSite
        {
            get { return _defaultWebSite; }
            set { _defaultWebSite = value; }
        }

         /// <value>コマンドの通信障害ログのトレース状態</value>
        public bool LogStatus
        {
            get { return _logStatus; }
            set { _logStatus = value; }
        }

        /// <value>DA300 のシリアルポートの通信タイムアウト (ms)</ value>
        public ulong CommunicationTimeOut
        {
            get { return _communicationTimeOut; }
            set { _communicationTimeOut = value; }
        }

        /// <value>DA300 のタイムアウト (ms)</value>
        public ulong TimeSync
        {
            get { return _timeSync; }
            set { _timeSync = value; }
        }

        /// <value>最近使用されたプロジェクト名の ArrayList</value>        
        public System.Collections.ArrayList RecentProjects
        {
            // The getter returns the live list, so adding to it changes this object directly. The
            // setter replaces the list with whatever reference it is given.
            get { return _arrRecentProjects; }
            set { _arrRecentProjects = value; }
        }

         /// <value>DA300 のデバイス名</value>        
        public string DA300DeviceName
        {
            get { return _da300DeviceName; }
            set { _da300DeviceName = value; }
        }

   }
    #endregion

}
