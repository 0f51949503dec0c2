/*
 * Each public method of Project forwards to a protected virtual On* hook; the base hooks either
 * report success or return null. PADA300Project creates one handler per work file in its
 * constructor and keeps them for its whole lifetime. Create copies template files into a new
 * project folder and opens the copies, and Open reads a .prj and opens the files it lists. SaveAs
 * and Export write the handlers out through SaveTo, and Close closes them. Scr2Bin and Bin2Scr run
 * native conversions on files inside ProjectPath.
 */
using System;
using System.Collections;


namespace FileManager
{
	//--------------------------------------
	// Project
	//--------------------------------------
	public class Project
	{
		//-----------------------------------
		// Methods
		//-----------------------------------

		/// <summary>
		/// プロジェクトを新規に作成する。
		/// </summary>
		/// <param name="projectName">プロジェクト名</param>
		/// <param name="projectPath">プロジェクトファイルの保存先</param>
		/// <param name="setupPath">ファイル(*.scr, *.set, *.keyなど)のコピー元</param>
		/// <returns></returns>
		public bool Create(String projectName, String projectPath, String setupPath)
		{
			// Template-method entry point: the result is whatever the overridable OnCreate
			// returns, and in this base class that is always true.
			return OnCreate(projectName, projectPath,  setupPath);
		}

		/// <summary>
		/// プロジェクトを開く。
		/// </summary>
		/// <param name="projectFileName">開くプロジェクトファイルのファイル名</param>
		/// <returns></returns>
		public bool Open(String projectFileName)
		{
			return OnOpen(projectFileName);
		}
		
		/// <summary>
		/// プロジェクトを別名で保存する。
		/// </summary>
		/// <param name="newProjectName">包含するファイル名を変更する場合は、新ファイル名</param>
		/// <param name="newPath">保存先パス</param>
		/// <returns></returns>
		public bool SaveAs(String newProjectName, String newPath)
		{
			return OnSaveAs(newProjectName, newPath);
		}

		///<summary>
		/// プロジェクトを閉じる。
		///</summary>
		public bool Close()
		{
			return OnClose();
		}
		/// <summary>
		/// プロジェクトで作業される.setファイルの操作する為のインスタンスを返す。
		/// </summary>
		/// <returns>.set クラスのインスタンス</returns>
		public SetUpFile GetSetUPFile()
		{
			// The base OnGetSetUpFile returns null, so a caller gets a usable handler only from a
			// subclass that overrides it, such as PADA300Project.
			return OnGetSetUpFile();
		}
		/// <summary>
		/// プロジェクトで作業される.keyファイルを操作する為のインスタンスを返す。
		/// </summary>
		/// <returns>.key クラスのインスタンス</returns>
		public KeyFile GetKeyFile()
		{
			return OnGetKeyFile();
		}
		/// <summary>
		/// プロジェクトで作業処理の.prjクラスのインスタンスを返す。	
		/// </summary>
		/// <returns>.prj クラスのインスタンス</returns>
		public ProjectFile GetProjectFile()
		{
			return OnGetProjectFile();
		}
		/// <summary>
		/// プロジェクトで作業処理の.cmlクラスのインスタンスを返す。	
		/// </summary>
		/// <returns>.cml クラスのインスタンス</returns>
		public CMListFile GetCMListFile()
		{
			return OnGetCMListFile();
		}
		/// <summary>
		/// プロジェクトで作業処理の.bgmクラスのインスタンスを返す。	
		/// </summary>
		/// <returns>.bgm クラスのインスタンス</returns>
		public BGMListFile GetBGMListFile()
		{
			return OnGetBGMListFile();
		}
		/// <summary>
		/// プロジェクトで作業処理の.plファイルの操作する為のインスタンスを返す。
		/// </summary>
		/// <returns></returns>
		public PlFile GetPlaylistFile()
		{
			return OnGetPlFile();
		}
		/// <summary>
		/// プロジェクトに組み込む作業ファイルを("SETUP"フォルダなど)書き出し先に転送する。
		/// </summary>
		/// <param name="exportToDir">作業ファイルの転送先</param>
		/// <returns></returns>
		public bool Export(String exportToDir)
		{
			return OnExport(exportToDir);
		}

		/// <summary>
		/// プロジェクトに組み込む"SETUP"フォルダのファイルを作業フォルダに転送する。
		/// </summary>
		/// <param name="importFrom">setupフォルダのパス</param>
		/// <returns></returns>
		public bool Import(String importFrom)
		{
			return OnImport(importFrom);
		}
        /// <summary>
        /// 書き出し時の転送元・転送先パスの一覧を返す。
        /// </summary>
        /// <param name="driveSelected">書き出し先ドライブ</param>
        /// <returns></returns>
        public ArrayList GetExportPath(String driveSelected)
        {
            return OnGetExportPath(driveSelected);
        }

        /// <summary>
        /// 取り込み時の転送元・転送先パスの一覧を返す。
        /// </summary>
        /// <param name="driveSelected">取り込み元ドライブ</param>
        /// <returns></returns>
        public ArrayList GetImportPath(String driveSelected)
        {
            return OnGetImportPath(driveSelected);
        }
		public String[] GetAllFileNames()
		{
			return OnGetAllFileNames();
		}

		/// <summary>
		/// In PADA300Project a failed conversion writes a message into szErrMsg and returns false;
		/// on success the string is left as the caller passed it.
		/// </summary>
		public bool Scr2Bin(ref string szErrMsg)
		{
			return OnScr2Bin(ref szErrMsg);
		}
		public bool Bin2Scr(ref string szErrMsg)
		{
			return OnBin2Scr(ref szErrMsg);
		}

		//-----------------------------------
		// Events
		//-----------------------------------
		/// <summary>
		/// プロジェクトを新規に作成する。
		/// </summary>
		/// <param name="projectName">プロジェクト名</param>
		/// <param name="projectPath">プロジェクトファイルの保存先</param>
		/// <param name="setupPath">ファイル(*.scr, *.set, *.keyなど)のコピー元</param>
		/// <returns></returns>
		protected virtual bool OnCreate(String projectName, String projectPath, String setupPath)
		{
			// Default hook: it does nothing and reports success, so a plain Project accepts every
			// call.
			return true;
		}

		/// <summary>
		/// プロジェクトを開く。
		/// </summary>
		/// <param name="projectFileName">開くプロジェクトファイルのファイル名</param>
		/// <returns></returns>
		protected virtual bool OnOpen(String projectFileName)
		{
			return true;
		}
		
		/// <summary>
		/// プロジェクトを別名で保存する。
		/// </summary>
		/// <param name="newProjectName">包含するファイル名を変更する場合は、新ファイル名</param>
		/// <param name="newPath">保存先パス</param>
		/// <returns></returns>
		protected virtual bool OnSaveAs(String newProjectName, String newPath)
		{
			return true;
		}

		///<summary>
		/// プロジェクトを閉じる。
		///</summary>
		protected virtual bool OnClose()
		{
			return true;
		}

		/// <summary>
		/// プロジェクトで作業される.setファイルの操作する為のインスタンスを返す。
		/// </summary>
		/// <returns>.set クラスのインスタンス</returns>
		protected virtual SetUpFile OnGetSetUpFile()
		{
			// The default getters return null; only an override supplies real handler instances.
			return null;
		}

		/// <summary>
		/// プロジェクトで作業される.keyファイルを操作する為のインスタンスを返す。
		/// </summary>
		/// <returns>.key クラスのインスタンス</returns>
		protected virtual KeyFile OnGetKeyFile()
		{
			return null;
		}
		protected virtual ProjectFile OnGetProjectFile()
		{
			return null;
		}
		protected virtual CMListFile OnGetCMListFile()
		{
			return null;
		}
		protected virtual BGMListFile OnGetBGMListFile()
		{
			return null;
		}
		protected virtual PlFile OnGetPlFile()
		{
			return null;
		}
		protected virtual bool OnExport(String exportToDir)
		{
			return true;
		}
		protected virtual bool OnImport(String importFrom)
		{
			return true;
		}
        protected virtual ArrayList OnGetExportPath(String driveSelected)
        {
            return null;
        }
        protected virtual ArrayList OnGetImportPath(String driveSelected)
        {
            return null;
        }
		protected virtual String[] OnGetAllFileNames()
		{
			return null;
		}
		protected virtual bool OnScr2Bin(ref string szErrMsg)
		{
			return true;
		}
		protected virtual bool OnBin2Scr(ref string szErrMsg)
		{
			return true;
		}
	}
	//--------------------------------------------------------------------------------------------
	// PADA300Project class
	//  DA300に関連するプロジェクトファイルの雛形
	//--------------------------------------------------------------------------------------------
	public class PADA300Project : Project
	{
		/// <summary>
		/// Handlers for the .prj and the five work files are created once and reused by Create,
		/// Open, SaveAs, Export and Close, so one PADA300Project works on a single set of files at
		/// a time.
		/// </summary>
		private SetUpFile _setupFile;
		private KeyFile _keyFile;
		private ProjectFile _projectFile;
		private PlFile _playListFile;
		private CMListFile _cmListFile;
		private BGMListFile _bgmListFile;
		private ArrayList arr = new ArrayList();

		public PADA300Project()
		{
			_setupFile		= new SetUpFile();
			// _projectFile is a PADA300ProjectFile, and its default file names drive every path
			// built in this class.
			_projectFile	= new PADA300ProjectFile();
			_keyFile		= new KeyFile();
			_cmListFile		= new CMListFile();
			_playListFile	= new PlFile();
			_bgmListFile	= new BGMListFile();
		}

		//========================================
		// 新規プロジェクトを新規に作成する。
		//========================================
		protected override bool OnCreate(string newProjectName, string projectPath, string setupPath)
		{
            try
            {
                // A null or empty name or path makes creation fail quietly with false. A null
                // setupPath fails Directory.Exists, so it reaches the not-found FileException
                // instead.
                if (newProjectName == null || projectPath == null)
                    return false;

                if (newProjectName.Length == 0 || projectPath.Length == 0)
                    return false;


                // All five template files are checked before anything is created, so a missing
                // template leaves the disk unchanged.
                if (!System.IO.Directory.Exists(setupPath))
                    throw new FileException(setupPath + "\n" + FileManagerUtil.GetMessage("ID_DEFAULTDIR_NOTFOUND"));

                if (!System.IO.File.Exists(setupPath + @"/" + _projectFile.GetSetupFilename()))
                    throw new FileException(FileManagerUtil.GetMessage("ID_SETUP_FILE_NOT_FOUND"));

                if (!System.IO.File.Exists(setupPath + @"/" + _projectFile.GetKeyFilename()))
                    throw new FileException(FileManagerUtil.GetMessage("ID_KEY_FILE_NOT_FOUND"));

                if (!System.IO.File.Exists(setupPath + @"/" + _projectFile.GetCMListFilename()))
                    throw new FileException(FileManagerUtil.GetMessage("ID_CM_FILE_NOT_FOUND"));

                if (!System.IO.File.Exists(setupPath + @"/" + _projectFile.GetPlFilename()))
                    throw new FileException(FileManagerUtil.GetMessage("ID_PL_FILE_NOT_FOUND"));

                if (!System.IO.File.Exists(setupPath + @"/" + _projectFile.GetBGMListFilename()))
                    throw new FileException(FileManagerUtil.GetMessage("ID_BGM_FILE_NOT_FOUND"));


                // プロジェクトディレクトリ作成
                System.IO.DirectoryInfo	di;
                // CreateSubdirectory does not fail when the folder already exists; any clash shows
                // up later at File.Copy.
                di = new System.IO.DirectoryInfo(projectPath);
                di.CreateSubdirectory(newProjectName);

                // Example: projectPath "D:/work" and name "Demo" give the root "D:/work/Demo", and
                // the .prj is written as "D:/work/Demo/Demo.prj".
                String szProjectRoot = String.Format(@"{0}/{1}", projectPath, newProjectName);
                // The .prj is written first so that _projectFile records ProjectPath. Scr2Bin,
                // Bin2Scr and the export and import path lists build their paths from it.
                _projectFile.Create(newProjectName, szProjectRoot);	// .prj

                String szDestFile;

                szDestFile = szProjectRoot + @"/" + _projectFile.GetSetupFilename();
                String szKeyFile = szProjectRoot + @"/" + _projectFile.GetKeyFilename();
                String szCmFile = szProjectRoot + @"/" + _projectFile.GetCMListFilename();
                String szPlFile = szProjectRoot + @"/" + _projectFile.GetPlFilename();
                String szBgmFile = szProjectRoot + @"/" + _projectFile.GetBGMListFilename();

                // File.Copy runs without overwrite, so a folder that already holds these files
                // throws IOException, which the generic catch wraps as a project-create
                // FileException.
                System.IO.File.Copy(setupPath + @"/" + _projectFile.GetSetupFilename(), szDestFile);
                System.IO.File.Copy(setupPath + @"/" + _projectFile.GetKeyFilename(), szKeyFile);
                System.IO.File.Copy(setupPath + @"/" + _projectFile.GetCMListFilename(), szCmFile);
                System.IO.File.Copy(setupPath + @"/" + _projectFile.GetPlFilename(), szPlFile);
                System.IO.File.Copy(setupPath + @"/" + _projectFile.GetBGMListFilename(), szBgmFile);

                // The handlers are opened only after every copy succeeded, and they open the
                // copies in the project folder rather than the templates.
                _setupFile.Open( szDestFile );
                _keyFile.Open( szKeyFile );
                _cmListFile.Open( szCmFile );
                _playListFile.Open( szPlFile );
                _bgmListFile.Open( szBgmFile );
            }
            catch (System.IO.PathTooLongException e)
            {
                // On an overlong path it tries to remove the new project folder; without the
                // recursive flag, Directory.Delete succeeds only while that folder is empty.
                if (System.IO.Directory.Exists(projectPath + @"/" + newProjectName))
                    System.IO.Directory.Delete(projectPath + @"/" + newProjectName);

                throw e;
            }
            catch (FileException e)
            {
                // FileExceptions from the checks above pass through; any other exception is
                // wrapped with the create message and kept as the inner exception.
                throw e;
            }
            catch (System.Exception e)
            {
                throw new FileException(FileManagerUtil.GetMessage("PROJECT_CREATE_ERR"), e);
            }

            return true;
		}

		//========================================
		// プロジェクトを開く。
		//========================================
		protected override bool OnOpen(string projectFileName)
		{
            try
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(projectFileName);
                // A missing file, or a .prj the project file rejects because of a wrong root
                // element or model, yields false rather than an exception.
                if (!fileInfo.Exists)
                    return false;

                if (!_projectFile.Open(projectFileName))
                    return false;

                // Each work file is opened from ProjectPath, which PADA300ProjectFile takes from
                // the folder holding the .prj. A name left empty in the .prj skips that handler,
                // which keeps its previous state.
                String filename = _projectFile.GetSetupFilename();
                String szDestFile="";
                if (filename.Length > 0)
                {
                    szDestFile = String.Format(@"{0}/{1}", _projectFile.ProjectPath, filename);
                    _setupFile.Open(szDestFile);
                }

                filename = _projectFile.GetKeyFilename();
                if (filename.Length > 0)
                {
                    szDestFile = String.Format(@"{0}/{1}", _projectFile.ProjectPath, filename);
                    _keyFile.Open(szDestFile);
                }

                filename = _projectFile.GetCMListFilename();
                if (filename.Length > 0)
                {
                    szDestFile = String.Format(@"{0}/{1}", _projectFile.ProjectPath, filename);
                    _cmListFile.Open(szDestFile);
                }

                filename = _projectFile.GetPlFilename();
                if (filename.Length > 0)
                {
                    szDestFile = String.Format(@"{0}/{1}", _projectFile.ProjectPath, filename);
                    _playListFile.Open(szDestFile);
                }

                filename = _projectFile.GetBGMListFilename();
                if (filename.Length > 0)
                {
                    szDestFile = String.Format(@"{0}/{1}", _projectFile.ProjectPath, filename);
                    _bgmListFile.Open(szDestFile);
                }
            }
            catch (FileException e)
            {
                throw e;
            }
            catch (System.Exception e)
            {
                throw new FileException(FileManagerUtil.GetMessage("PROJECT_OPEN_ERR"), e);
            }

			return true;
		}

		//========================================
		// プロジェクトを別名で保存する。
		//========================================
		protected override bool OnSaveAs(string newProjectName, string newPath)
		{
            // destDir starts empty, so the overlong-path handler can run before the assignment and
            // test an empty path, which never exists and deletes nothing.
            String destDir = String.Empty;	// 別名で保存するときは、新規作成となるので

            if (newProjectName.Length == 0 || newPath.Length == 0)
                return false;

            try
            {
                // The parent folder is created when missing; CreateSubdirectory then makes the
                // project folder inside it, or reuses an existing one.
                System.IO.DirectoryInfo diNewDir = new System.IO.DirectoryInfo(newPath);
                if (!diNewDir.Exists)
                    diNewDir.Create();

                System.IO.DirectoryInfo diPrj = null;
                diPrj = diNewDir.CreateSubdirectory(newProjectName);

                if (diPrj == null)
                    return false;

                destDir = diPrj.FullName;
                // The new .prj is written before SaveTo puts the work files beside it. Writing it
                // does not change ProjectPath, so later Scr2Bin calls and path lists still address
                // the previous folder.
                _projectFile.SaveAs(newProjectName, destDir);

                // 新規保存先フォルダに保存
                return this.SaveTo(destDir);
            }
            catch (System.IO.PathTooLongException e)
            {
                if (System.IO.Directory.Exists(destDir))
                    System.IO.Directory.Delete(destDir);

                throw e;
            }
            catch (FileException e)
            {
                throw e;
            }
            catch (System.Exception e)
            {
                throw new FileException(FileManagerUtil.GetMessage("PROJECT_SAVEAS_ERR"), e);
            }
		}

		//========================================
		// プロジェクトを閉じる。
		//========================================
		protected override bool OnClose()
		{
            try
            {
                // The handlers close in a fixed order; if one Close throws, the later ones stay
                // open and the failure surfaces as a project-close FileException.
                _setupFile.Close();
                _keyFile.Close();
                _cmListFile.Close();
                _playListFile.Close();
                _bgmListFile.Close();
            }
            catch (System.Exception e)
            {
                throw new FileException(FileManagerUtil.GetMessage("PROJECT_CLOSE_ERR"), e);
            }

			return true;
		}

		//========================================
		// プロジェクトファイルのSETUPファイル
		//========================================
		protected override SetUpFile OnGetSetUpFile()
		{
            // The getters return the shared instance itself, so changes a caller makes are what
            // SaveTo later writes.
            return _setupFile;
		}

		//========================================
		// プロジェクトファイルのKEYファイル
		//========================================
		protected override KeyFile OnGetKeyFile()
		{
			return _keyFile;
		}

		//========================================
		// プロジェクトファイル
		//========================================
		protected override ProjectFile OnGetProjectFile()
		{
			return _projectFile;
		}

		//========================================
		// プロジェクトファイルのCM_SCHEDULEファイル
		//========================================
		protected override CMListFile OnGetCMListFile()
		{
			return _cmListFile;
		}

		//========================================
		// プロジェクトファイルのBGM_SCHEDULEファイル
		//========================================
		protected override BGMListFile OnGetBGMListFile()
		{
			return _bgmListFile;
		}

		//========================================
		// プロジェクトファイルのplファイル
		//========================================
		protected override PlFile OnGetPlFile()
		{
			return _playListFile;
		}

		//========================================
		// プロジェクトファイルを書き出し先フォルダに転送する。
		//========================================
		protected override bool OnExport(string exportToDir)
		{
			// Only null is rejected. Unlike OnSaveAs, this method does not create exportToDir
			// itself before handing it to SaveTo.
			if (exportToDir == null)
				return false;

            try {
			    // Every exception is wrapped with the export message, including a FileException
			    // thrown by a handler.
			    return this.SaveTo(exportToDir);
            }
            catch (System.Exception e)
            {
                throw new FileException(FileManagerUtil.GetMessage("PROJECT_EXPORT_ERR"), e);
            }
		}

		//========================================
		// プロジェクトファイルに書き出し先フォルダ(*.SETUPなど)を取り込む。
		//========================================
		protected override bool OnImport(string importFrom)
		{
			// Performs no copying and always reports success.
			return true;
		}
        protected override ArrayList OnGetExportPath(String driveSelected)
        {

            // There are four fixed entries, in the order CM schedule, BGM schedule, key
            // configuration, setup. ExpImpBinFileCount must be at least four for the assignments
            // below.
            String[] filename = new String[FileManagerUtil.ExpImpBinFileCount]; 
            filename[0] = FileManagerUtil.DefCMScheduleFileName; 
            filename[1] = FileManagerUtil.DefBGMScheduleFileName; 
            filename[2] = FileManagerUtil.DefKeyConfFileName; 
            filename[3] = FileManagerUtil.DefSetupFileName;

            String[] destPath = new String[FileManagerUtil.ExpImpBinFileCount]; 
            // On the target drive the first three files go under SCRDir and the setup file goes
            // under SETUPDir.
            destPath[0] = FileManagerUtil.SCRDir + @"/" + FileManagerUtil.DefCMScheduleFileName; 
            destPath[1] = FileManagerUtil.SCRDir + @"/" + FileManagerUtil.DefBGMScheduleFileName; 
            destPath[2] = FileManagerUtil.SCRDir + @"/" + FileManagerUtil.DefKeyConfFileName; 
            destPath[3] = FileManagerUtil.SETUPDir + @"/" + FileManagerUtil.DefSetupFileName;

            ArrayList al = new ArrayList();
            for (int i = 0; i < filename.Length; i++)
            {
                FPath fp = new FPath();
                // Sources are always the project folder copies under the same names.
                fp.sourcePath = _projectFile.ProjectPath + @"/" + filename[i];
                // With an empty drive the destination is just the file name. Otherwise the drive
                // is prefixed, so drive "E:" gives "E:" + SCRDir + "/" + the CM schedule name for
                // the first entry.
                if (driveSelected == "")
                    fp.destPath = filename[i];
                else
                    fp.destPath = driveSelected + destPath[i]; 
                al.Add(fp);
            }

            return al;
        }
        protected override ArrayList OnGetImportPath(String driveSelected)
        {

            String[] filename = new String[FileManagerUtil.ExpImpBinFileCount];
            filename[0] = FileManagerUtil.DefCMScheduleFileName; 
            filename[1] = FileManagerUtil.DefBGMScheduleFileName; 
            filename[2] = FileManagerUtil.DefKeyConfFileName; 
            filename[3] = FileManagerUtil.DefSetupFileName;
            

            // This mirrors GetExportPath: the drive-side files become sources and the project
            // folder copies become destinations.
            String[] sourcePath = new String[FileManagerUtil.ExpImpBinFileCount]; 
            sourcePath[0] = FileManagerUtil.SCRDir; 
            sourcePath[1] = FileManagerUtil.SCRDir; 
            sourcePath[2] = FileManagerUtil.SCRDir; 
            sourcePath[3] = FileManagerUtil.SETUPDir;
            
            // Destination names are the same as the source names, so an import writes over the
            // project's copies with the same file names.
            String[] destName = new String[FileManagerUtil.ExpImpBinFileCount]; 
            destName[0] = FileManagerUtil.DefCMScheduleFileName; 
            destName[1] = FileManagerUtil.DefBGMScheduleFileName; 
            destName[2] = FileManagerUtil.DefKeyConfFileName; 
            destName[3] = FileManagerUtil.DefSetupFileName;

            ArrayList al = new ArrayList();
            for (int i = 0; i < filename.Length; i++)
            {
                FPath fp = new FPath();
                fp.destPath = _projectFile.ProjectPath + @"/" + destName[i];
                // With an empty drive the source is just the file name; otherwise it is drive +
                // folder + "/" + name.
                if (driveSelected == "")
                    fp.sourcePath = filename[i];
                else
                    fp.sourcePath = driveSelected + sourcePath[i] + @"/"+ filename[i];
                al.Add(fp);
            }

            return al;
        }
        protected override String[] OnGetAllFileNames()
		{
			// Returns the name array from the .prj as it is, including any null slots that follow
			// the filled entries.
			String[] szStr = _projectFile.GetAllFileNames();
			return szStr;
		}

		protected override bool OnScr2Bin(ref string szErrMsg)
		{
			try
			{
				// Paths use the FileManagerUtil default names, not the names read from the .prj,
				// so conversion always works on these defaults inside ProjectPath.
				string szPlFile = _projectFile.ProjectPath + @"/" + FileManagerUtil.DefPlayListFileName;
				string szKeyFile = _projectFile.ProjectPath + @"/" + FileManagerUtil.DefKeyFileName;
				string szKeyConfFile = _projectFile.ProjectPath + @"/" + FileManagerUtil.DefKeyConfFileName;
				string szCmFile = _projectFile.ProjectPath + @"/" + FileManagerUtil.DefCMScheduleFileName;
				string szBgmFile = _projectFile.ProjectPath + @"/" + FileManagerUtil.DefBGMScheduleFileName;

				System.IO.FileInfo fi = new System.IO.FileInfo(szPlFile);
				// Only the playlist and the key file are checked for existence before their
				// conversions.
				if (!fi.Exists)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_PRJ_PLFILE_NOTFOUND");
					return false;
				}

				// The native converter reports failure as -1, -2 or -3, each mapped to its own
				// message. Any other value counts as success, and the key conversion follows.
				short nResult = ScrBin.scr2bin_plist_convert(szPlFile, szCmFile, szBgmFile);

				if (nResult == -1)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_BINCONV_FOPEN_ERR");
					return false;
				}
				if (nResult == -2)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_BINCONV_FCLOSE_ERR");
					return false;
				}
				if (nResult == -3)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_BINCONV_ERR");
					return false;
				}

				System.IO.FileInfo fiKey = new System.IO.FileInfo(szKeyFile);
				if (!fiKey.Exists)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_PRJ_KEYFILE_NOTFOUND");
					return false;
				}
				// This runs only after the playlist conversion succeeded. Its argument order is
				// the reverse of the key call in Bin2Scr.
				nResult = ScrBin.scr2bin_keyconf_convert(szKeyFile, szKeyConfFile);

				if (nResult == -1)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_BINCONV_FOPEN_ERR");
					return false;
				}
				if (nResult == -2)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_BINCONV_FCLOSE_ERR");
					return false;
				}
				if (nResult == -3)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_BINCONV_ERR");
					return false;
				}
				return true;
			}
			catch (System.Exception e)
			{
				// Exceptions from the checks or the native calls are wrapped here; error codes are
				// not, they return false with szErrMsg set.
				throw new FileException(FileManagerUtil.GetMessage("ID_BINCONV_EXCEPTION"), e);
			}
		}

		protected override bool OnBin2Scr(ref string szErrMsg)
		{
			try
			{
				// ファイル名取得。
				string szPlFile = _projectFile.ProjectPath + @"/" + FileManagerUtil.DefPlayListFileName;
				string szKeyFile = _projectFile.ProjectPath + @"/" + FileManagerUtil.DefKeyFileName;
				string szKeyConfFile = _projectFile.ProjectPath + @"/" + FileManagerUtil.DefKeyConfFileName;
				string szCmFile = _projectFile.ProjectPath + @"/" + FileManagerUtil.DefCMScheduleFileName;
				string szBgmFile = _projectFile.ProjectPath + @"/" + FileManagerUtil.DefBGMScheduleFileName;

				// The CM and BGM schedule files must both exist, and a missing one of either gives
				// the same import-not-found message.
				System.IO.FileInfo fiCm = new System.IO.FileInfo(szCmFile);
				if (!fiCm.Exists)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_PRJ_IMPORT_FILE_NOTFOUND");
					return false;
				}
				System.IO.FileInfo fiBgm = new System.IO.FileInfo(szBgmFile);
				if (!fiBgm.Exists)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_PRJ_IMPORT_FILE_NOTFOUND");
					return false;
				}

				// Same -1, -2 and -3 scheme as Scr2Bin, but mapped to the SCRCONV messages.
				short nResult = ScrBin.bin2scr_plist_convert(szPlFile, szCmFile, szBgmFile);

				if (nResult == -1)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_SCRCONV_FOPEN_ERR");
					return false;
				}
				if (nResult == -2)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_SCRCONV_FCLOSE_ERR");
					return false;
				}
				if (nResult == -3)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_SCRCONV_ERR");
					return false;
				}

				// The key configuration is checked only after the playlist conversion has already
				// run, so its absence is reported after that step.
				System.IO.FileInfo fiKeyconf = new System.IO.FileInfo(szKeyConfFile);
				if (!fiKeyconf.Exists)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_PRJ_IMPORT_FILE_NOTFOUND");
					return false;
				}
				nResult = ScrBin.bin2scr_keyconf_convert(szKeyConfFile, szKeyFile);

				if (nResult == -1)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_SCRCONV_FOPEN_ERR");
					return false;
				}
				if (nResult == -2)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_SCRCONV_FCLOSE_ERR");
					return false;
				}
				if (nResult == -3)
				{
					szErrMsg = FileManagerUtil.GetMessage("ID_SCRCONV_ERR");
					return false;
				}
				return true;
			}
			catch (System.Exception e)
			{
				// Thrown exceptions are wrapped with the SCRCONV exception message; error codes
				// return false instead.
				throw new FileException(FileManagerUtil.GetMessage("ID_SCRCONV_EXCEPTION"), e);
			}
		}

		// 作業ファイルを指定フォルダに保存する。
		private bool SaveTo(String newDir)
		{  
            // ファイルの書き出し
            string filename = _projectFile.GetSetupFilename();
            // Each handler is written to newDir under the name the .prj gives it, and empty names
            // are skipped. The .prj is not written here: OnSaveAs writes it beforehand, and
            // OnExport does not write it.
            String szDestFile = "";
            if (filename.Length > 0)
            {
                szDestFile = string.Format(@"{0}/{1}", newDir, filename);
                _setupFile.SaveAs(szDestFile);
            }

            filename = _projectFile.GetKeyFilename();
            if (filename.Length > 0)
            {
                szDestFile = string.Format(@"{0}/{1}", newDir, filename);
                _keyFile.SaveAs(szDestFile);
            }

            filename = _projectFile.GetCMListFilename();
            if (filename.Length > 0)
            {
                szDestFile = string.Format(@"{0}/{1}", newDir, filename);
                _cmListFile.SaveAs(szDestFile);
            }

            filename = _projectFile.GetPlFilename();
            if (filename.Length > 0)
            {
                szDestFile = string.Format(@"{0}/{1}", newDir, filename);
                _playListFile.SaveAs(szDestFile);
            }

            filename = _projectFile.GetBGMListFilename();
            if (filename.Length > 0)
            {
                szDestFile = string.Format(@"{0}/{1}", newDir, filename);
                _bgmListFile.SaveAs(szDestFile);
            }

            // Returns true in every case; failures appear only as exceptions from the handlers'
            // SaveAs.
            return true;
		}
	}
}
