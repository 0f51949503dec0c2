/*
 * Models a project's .prj file: the base class sends each public call to a protected virtual hook
 * whose default does nothing. PADA300ProjectFile starts with default work-file names and a model
 * string from FileManagerUtil. Create, Save and SaveAs write these as an indented XML document.
 * Open reads them back and rejects a file whose root element or model attribute does not match.
 * The project folder is not taken from the XML; it comes from the location of the opened .prj or
 * from the path passed to Create.
 */
using System;
using System.Xml;


namespace FileManager
{
	/// <summary>
	/// DA300ソフトアップデートツールでの* .prjフォルダーに保存するプロジェクトファイルの最低限必要な構成を定義している。
	/// </summary>
	public class ProjectFile
	{
		//------------------------
		// Protected members
		//------------------------
		protected String _projectName;
		/// <summary>
		/// _filePath is the folder holding the .prj, exposed as ProjectPath. _appModel is the
		/// string OpenProjectXml compares with the file's model attribute.
		/// </summary>
		protected String _filePath;
		protected String _appModel;

		//------------------------
		// Properties
		//------------------------
		public String ProjectName{get{ return _projectName;}}
		public String ProjectPath{get{ return _filePath;}}
		public String AppModel{get{ return _appModel;}}

		//------------------------
		// Methods
		//------------------------
		public bool Create(String prjName, String workFilePath)
		{
			// Each public method forwards to an overridable hook; in this base class those hooks
			// return true or null.
			return OnCreate(prjName, workFilePath);
		}

		public bool Open(String fileName)
		{
			return OnOpen(fileName);
		}

		public bool Save()
		{
			return OnSave();
		}
		
		public bool SaveAs(String newProjectName, String newFilePath)
		{
			return OnSaveAs(newProjectName, newFilePath);
		}

		public bool Close()
		{
			return OnClose();
		}

		public String GetSetupFilename()
		{
			return OnGetSetupFilename();
		}

		public String GetKeyFilename()
		{
			return OnGetKeyFilename();
		}

		public String GetPlFilename()
		{
			return OnGetPlFilename();
		}

		public String GetCMListFilename()
		{
			return OnGetCMListFilename();
		}

		public String GetBGMListFilename()
		{
			return OnGetBGMListFilename();
		}

		public String[] GetAllFileNames()
		{
			return OnGetAllFileNames();
		}

		//------------------------
		// Methods
		//------------------------
		protected virtual bool OnCreate(String prjFileName, String workFilePath)
		{
			return true;
		}

		protected virtual bool OnOpen(String fileName)
		{
			return true;
		}

		protected virtual bool OnSave()
		{
			return true;
		}
		
		protected virtual bool OnSaveAs(String newProjectName, String newFilePath)
		{
			return true;
		}

		protected virtual bool OnClose()
		{
			return true;
		}

		/// <summary>
		/// The base name getters return null. PADA300Project reads .Length on these results, so it
		/// depends on an override that returns strings.
		/// </summary>
		protected virtual String OnGetSetupFilename()
		{
			return null;
		}

		protected virtual String OnGetKeyFilename()
		{
			return null;
		}

		protected virtual String OnGetPlFilename()
		{
			return null;
		}

		protected virtual String OnGetCMListFilename()
		{
			return null;
		}

		protected virtual String OnGetBGMListFilename()
		{
			return null;
		}

		protected virtual String[] OnGetAllFileNames()
		{
			return null;
		}
	}

	/// <summary>
	/// DA300 プロジェクトファイル
	/// </summary>
	public class PADA300ProjectFile : ProjectFile
	{
		/// <summary>
		/// Work-file names held in memory: the constructor sets defaults, opening a .prj replaces
		/// those it lists, and every save writes them back.
		/// </summary>
		private String _setupName;
		private String _keyName;
		private String _plName;
		private String _cmName;
		private String _bgmName;
		
		public String SetupInf
		{
			get
			{
				return _setupName;
			}
		}
		
		public String DefaultKey
		{
			get
			{
				return _keyName;
			}
		}

		public String CMLst
		{
			get
			{
				return _cmName;
			}
		}

		public String DefaultPl
		{
			get
			{
				return _plName;
			}
		}

		public String BGMLst
		{
			get
			{
				return _bgmName;
			}
		}

		//--------------------------------------------
		// コンストラクタ
		//--------------------------------------------
		public PADA300ProjectFile()
		{
			_projectName = "";
			_filePath = "";
			// The model comes from the message table, so a .prj opens only when GetMessage returns
			// the same string that was written into it.
			_appModel = FileManagerUtil.GetMessage("ID_PADA300_MODEL");

			_setupName = FileManagerUtil.DefSetupFileName;
			_plName    = FileManagerUtil.DefPlayListFileName;
			_keyName   = FileManagerUtil.DefKeyFileName;
			_cmName   = FileManagerUtil.DefCMListFileName;
			_bgmName   = FileManagerUtil.DefBGMListFileName;
		}

		
		protected override bool OnCreate(string prjName, string workFilePath)
		{
			// .prj ファイルの作成
			if( this.CreateProjectXml(prjName, workFilePath) == true )
			{
				// Name and path are stored only when the XML was written. The result is true
				// either way, and a write failure surfaces as an exception from CreateProjectXml.
				_filePath    = workFilePath;
				_projectName = prjName;
			}

			return true;
		}


		//--------------------------------------------
		// プロジェクトファイルを開く。
		//--------------------------------------------
		protected override bool OnOpen(string fileName)
		{
			// The result is false for a wrong root element or model, true after a successful read,
			// and errors are raised as a FileException.
			return this.OpenProjectXml(fileName);	
		}


		//--------------------------------------------
		// アップデートプロジェクトを保存する
		//--------------------------------------------
		protected override bool OnSave()
		{
			// Passing nulls makes CreateProjectXml fall back to the stored name and path. Before a
			// successful Create or Open those are empty, so saving returns false.
			return this.CreateProjectXml(null, null);
		}

		
		//--------------------------------------------
		// アップデートプロジェクトを別名で保存する
		//--------------------------------------------
		protected override bool OnSaveAs(string newProjectName, string newFilePath)
		{
			// Writes the .prj under the new name and folder but leaves ProjectName and ProjectPath
			// unchanged.
			return this.CreateProjectXml(newProjectName, newFilePath);
		}


		//--------------------------------------------
		// アップデートプロジェクトを閉じる
		//--------------------------------------------
		protected override bool OnClose()
		{
			return true;
		}


		//--------------------------------------------
		// プロジェクトファイルに含まれる.setファイル名を取得する。
		//--------------------------------------------
		protected override string OnGetSetupFilename()
		{
			return _setupName;
		}

        //--------------------------------------------
		// プロジェクトファイルに含まれる.keyファイル名を取得する。
		//--------------------------------------------
		protected override string OnGetKeyFilename()
		{
			return _keyName;
		}


		//--------------------------------------------
		// プロジェクトファイルに含まれる.plファイル名を取得する。
		//--------------------------------------------
		protected override string OnGetPlFilename()
		{
            return _plName;
		}


		//--------------------------------------------
		// プロジェクトファイルに含まれる.cmlファイル名を取得する。
		//--------------------------------------------
		protected override string OnGetCMListFilename()
		{
            return _cmName;
		}

		//--------------------------------------------
		// プロジェクトファイルに含まれる.bgmファイル名を取得する。
		//--------------------------------------------
		protected override string OnGetBGMListFilename()
		{
			return _bgmName;
		}

		
		//--------------------------------------------
		// プロジェクトファイルの包含される作業ファイル名を全て取得する。
		//--------------------------------------------
		protected override  string[] OnGetAllFileNames()
		{
            // Slots fill in the order setup, key, playlist, CM, BGM, skipping empty names, and
            // skipped names leave null slots at the end. Example: with an empty key name and five
            // slots the result is [setup, pl, cm, bgm, null].
            String[] filename = new String[FileManagerUtil.DA300NoOfWorkFiles];
            int i = 0;
            if (_setupName.Length > 0)
            {
                filename[i] = _setupName;
                i++;
            }
            if (_keyName.Length > 0)
            {
                filename[i] = _keyName;
                i++;
            }
            if (_plName.Length > 0)
            {
                filename[i] = _plName;
                i++;
            }
            if (_cmName.Length > 0)
            {
                filename[i] = _cmName;
                i++;
            }
            if (_bgmName.Length > 0)
            {
                filename[i] = _bgmName;
                i++;
            }

            return filename;
		}


		//--------------------------------------------
		// プロジェクトファイル(.prj)作成
		//--------------------------------------------
		private bool CreateProjectXml(String prjName, String filePath)
		{
			XmlTextWriter xml = null;
			try
			{
                // A null argument falls back to the stored value, and an empty stored value ends
                // the call with false before any file is touched.
                if (prjName == null)
                {
                    if (_projectName.Length == 0)
                        return false;

                    prjName = _projectName;
                }

                if (filePath == null)
                {
                    if (_filePath.Length == 0)
                        return false;

                    filePath = _filePath;
                }

                // Example: name "Demo" and path "D:/work/Demo" give "D:/work/Demo/Demo.prj".
                // XmlTextWriter replaces any existing file at that path.
                String szFile = String.Format(@"{0}/{1}.prj", filePath, prjName);


                // 指定したfilePath配下に"prjName.prj"というファイル名でxmlファイルを作成 
                xml = new XmlTextWriter(szFile, null);

                // 体裁よくxmlファイルを作るように
                // （デフォルトはこの体裁を整えることをしないので1行で作られる）
                xml.Formatting = Formatting.Indented;
                // The argument true writes standalone="yes" into the XML declaration.
                xml.WriteStartDocument(true);

                xml.WriteStartElement(FileManagerUtil.ProjectElement);
                xml.WriteAttributeString(FileManagerUtil.ProjectName, prjName);
                // The path attribute is always written empty; OpenProjectXml ignores it and takes
                // the folder from the location of the .prj.
                xml.WriteAttributeString(FileManagerUtil.ProjectPath, "");
                xml.WriteAttributeString(FileManagerUtil.AppModel, _appModel);
                // The Files element wraps one element per work file, each holding its name in
                // FilesNameAttrib. OpenProjectXml looks these up by the same element names.
                xml.WriteStartElement(FileManagerUtil.FilesElement);
                xml.WriteStartElement(FileManagerUtil.SetupFileElement);
                xml.WriteAttributeString(FileManagerUtil.FilesNameAttrib, this._setupName);
                xml.WriteEndElement();
                xml.WriteStartElement(FileManagerUtil.KeyFileElement);
                xml.WriteAttributeString(FileManagerUtil.FilesNameAttrib, this._keyName);
                xml.WriteEndElement();
                xml.WriteStartElement(FileManagerUtil.PlFileElement);
                xml.WriteAttributeString(FileManagerUtil.FilesNameAttrib, this._plName);
                xml.WriteEndElement();
                xml.WriteStartElement(FileManagerUtil.CMFileElement);
                xml.WriteAttributeString(FileManagerUtil.FilesNameAttrib, this._cmName);
                xml.WriteEndElement();
                xml.WriteStartElement(FileManagerUtil.BGMFileElement);
                xml.WriteAttributeString(FileManagerUtil.FilesNameAttrib, this._bgmName);
                xml.WriteEndElement();
                xml.WriteEndElement();
                xml.WriteEndElement();
                xml.WriteEndDocument();
                xml.Flush();
            }
            catch
            {
                // The exception is rethrown unchanged, and the finally block closes the writer on
                // both the success and failure paths.
                throw;
            }
            finally
            {
                if (xml != null)
                    xml.Close();
            }

			return true;
		}

		private bool OpenProjectXml(String fileName)
		{
			XmlDocument xml;
			XmlNode node;
			String filePath, appModel;
			
			try
			{
                xml = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                xml.XmlResolver = null;

                //XMLファイルを読み込む
                xml.Load(fileName);

                // The root element is selected by name relative to the document, so a file with a
                // different root yields false.
                node = xml.SelectSingleNode(FileManagerUtil.ProjectElement); // <Project>
                if (node == null)			// 読み込んだXMLの要素が<Project>で始まっていないときはfalse
                    return false;

                // These lookups need the attributes to exist; a missing one throws
                // NullReferenceException, which the catch turns into a read error. _projectName is
                // set before the model check, so a model mismatch returns false with the name
                // already replaced.
                _projectName = node.Attributes[FileManagerUtil.ProjectName].Value;

                appModel = node.Attributes[FileManagerUtil.AppModel].Value;
                if (!appModel.Equals(_appModel))
                    return false;

                filePath = String.Empty;
                // Example: "C:\work\Demo\Demo.prj" splits into C:, work, Demo and Demo.prj; all
                // but the last are joined with '/', giving "C:/work/Demo". A bare name with no
                // separator gives an empty path.
                char[] sep = new char[]{'\\', '/'};
                String[] strArr = fileName.Split(sep);
                for (int i = 0; i < strArr.Length - 1; i++)
                    filePath = filePath + strArr[i] + "/";

                if (filePath.Length > 0)
                    filePath = filePath.Substring(0, filePath.Length - 1);
                
                _filePath = filePath;

                node = xml.SelectSingleNode(String.Format("{0}/{1}/{2}",
                    FileManagerUtil.ProjectElement,
                    FileManagerUtil.FilesElement,
                    FileManagerUtil.SetupFileElement));
                // Each file element is optional; when it is absent, the matching name keeps its
                // current value from the constructor or an earlier open.
                if (node != null)
                    _setupName = node.Attributes[FileManagerUtil.FilesNameAttrib].Value;

                node = xml.SelectSingleNode(String.Format("{0}/{1}/{2}",
                    FileManagerUtil.ProjectElement,
                    FileManagerUtil.FilesElement,
                    FileManagerUtil.KeyFileElement));
                if (node != null)
                    _keyName = node.Attributes[FileManagerUtil.FilesNameAttrib].Value;

                node = xml.SelectSingleNode(String.Format("{0}/{1}/{2}",
                    FileManagerUtil.ProjectElement,
                    FileManagerUtil.FilesElement,
                    FileManagerUtil.PlFileElement));
                if (node != null)
                    _plName = node.Attributes[FileManagerUtil.FilesNameAttrib].Value;

                node = xml.SelectSingleNode(String.Format("{0}/{1}/{2}",
                    FileManagerUtil.ProjectElement,
                    FileManagerUtil.FilesElement,
                    FileManagerUtil.CMFileElement));
                if (node != null)
                    _cmName = node.Attributes[FileManagerUtil.FilesNameAttrib].Value;

                node = xml.SelectSingleNode(String.Format("{0}/{1}/{2}",
                    FileManagerUtil.ProjectElement,
                    FileManagerUtil.FilesElement,
                    FileManagerUtil.BGMFileElement));
                if (node != null)
                    _bgmName = node.Attributes[FileManagerUtil.FilesNameAttrib].Value;
            }
			catch (System.Exception e)
			{
				// Any failure while loading or reading, including missing attributes, is reported
				// as a FileException with the .prj read message.
				throw new FileException(FileManagerUtil.GetMessage("PRJFILE_READ_ERR"), e);
			}

			return true;
		}
	}
}
