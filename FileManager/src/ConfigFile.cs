using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace FileManager
{
	/// <summary>
	/// 設定ファイル(CONFIG.XML)クラス。ポート・フォルダ・汎用設定と最近使ったプロジェクトを読み書きする。
	/// </summary>
	public class ConfigFile
	{
		/// <summary>
		/// Stays empty until Open is called, and Save refuses to write while it is empty.
		/// </summary>
		private String _fileName = "";
		private PortSettings _portSettings;
		private FolderSettings _folderSettings;
		private GeneralSettings _genSettings;

		/// <summary>
		/// 既定値で始める（FolderSettingsはカレントフォルダ下に作業・CM・BGMフォルダを作る）。
		/// </summary>
		public ConfigFile()
		{
			_portSettings = new PortSettings();
			_folderSettings = new FolderSettings();
			_genSettings = new GeneralSettings();
		}

		/// <summary>最近使ったプロジェクトの最大数</summary>
		public int ProjectCount
		{
			// Neither Open nor SetRecentProjects trims the recent list to this count.
			get { return FileManagerUtil.RecentProjectCount; }
		}

		/// <summary>
		/// ファイルを読み込む。ファイルがなければ既定値のままtrue、読めない内容ならfalse。
		/// 書かれていない項目は既定値のまま。
		/// </summary>
		public bool Open(String fileName)
		{
			// The name is kept before the existence check, so Save can later create a file that
			// was missing here.
			_fileName = fileName;
			if (!File.Exists(fileName)) return true;
			try
			{
				XmlDocument xml = new XmlDocument();
				// With no resolver, loading never fetches external DTDs or entities.
				xml.XmlResolver = null;
				xml.Load(fileName);
				XmlNode root = xml.SelectSingleNode(FileManagerUtil.RootElement);
				// A wrong root element gives false and leaves every setting at its previous value.
				if (root == null) return false;

				XmlNode node = root.SelectSingleNode(FileManagerUtil.PortSettingsElement);
				if (node != null)
				{
					// Each Read falls back to the current value, so a missing element keeps its
					// default. Non-numeric text makes Convert.ToUInt64 throw, and Open then
					// returns false. Fields already read before the failure stay changed.
					_portSettings.ComPort = Read(node, FileManagerUtil.PortName, _portSettings.ComPort);
					_portSettings.TransmissionRate = Convert.ToUInt64(Read(node, FileManagerUtil.TransmissionRate, _portSettings.TransmissionRate.ToString()));
					_portSettings.DataBits = Convert.ToUInt64(Read(node, FileManagerUtil.DataBits, _portSettings.DataBits.ToString()));
					_portSettings.Parity = Read(node, FileManagerUtil.Parity, _portSettings.Parity);
					_portSettings.StopBits = Convert.ToUInt64(Read(node, FileManagerUtil.StopBits, _portSettings.StopBits.ToString()));
					_portSettings.FlowControl = Read(node, FileManagerUtil.FlowControl, _portSettings.FlowControl);
				}

				node = root.SelectSingleNode(FileManagerUtil.FolderSettingsElement);
				if (node != null)
				{
					_folderSettings.DA300WorkingDir = Read(node, FileManagerUtil.DA300WorkingDir, _folderSettings.DA300WorkingDir);
					_folderSettings.ChimeLib = Read(node, FileManagerUtil.ChimeLib, _folderSettings.ChimeLib);
					_folderSettings.CMLib = Read(node, FileManagerUtil.CMLib, _folderSettings.CMLib);
					_folderSettings.BGMLib = Read(node, FileManagerUtil.BGMLib, _folderSettings.BGMLib);
					_folderSettings.DefaultDir = Read(node, FileManagerUtil.DefaultDir, _folderSettings.DefaultDir);
				}

				node = root.SelectSingleNode(FileManagerUtil.GenSettingsElement);
				if (node != null)
				{
					// XmlConvert.ToBoolean accepts true, false, 1 and 0. Save writes this value
					// with XmlConvert.ToString, so it reads back the same.
					_genSettings.LogStatus = XmlConvert.ToBoolean(Read(node, FileManagerUtil.LogStatus, XmlConvert.ToString(_genSettings.LogStatus)));
					_genSettings.TimeSync = Convert.ToUInt64(Read(node, FileManagerUtil.TimeSync, _genSettings.TimeSync.ToString()));
					_genSettings.CommunicationTimeOut = Convert.ToUInt64(Read(node, FileManagerUtil.CommTimeOut, _genSettings.CommunicationTimeOut.ToString()));
					_genSettings.DA300DeviceName = Read(node, FileManagerUtil.PADA300DeviceName, _genSettings.DA300DeviceName);
				}

				node = root.SelectSingleNode(FileManagerUtil.WebNode);
				// The web site changes only when both the element and its attribute are present.
				if (node != null && node.Attributes[FileManagerUtil.WebAttrib] != null)
					_genSettings.DefaultWebSite = node.Attributes[FileManagerUtil.WebAttrib].Value;

				// The list is always replaced, so a file with no project elements clears the
				// recent projects.
				ArrayList recent = new ArrayList();
				foreach (XmlNode prj in root.SelectNodes(FileManagerUtil.RecentProjectsElement + "/" + FileManagerUtil.ProjectElement))
				{
					RecentProject rp;
					// A project element missing any of the three attributes throws, and Open
					// returns false.
					rp.Name = prj.Attributes[FileManagerUtil.ProjectName].Value;
					rp.Path = prj.Attributes[FileManagerUtil.ProjectPath].Value;
					// RoundtripKind matches Save, so the DateTimeKind of each date survives a save
					// and load.
					rp.Date = XmlConvert.ToDateTime(prj.Attributes[FileManagerUtil.ProjectDate].Value, XmlDateTimeSerializationMode.RoundtripKind);
					recent.Add(rp);
				}
				_genSettings.RecentProjects = recent;
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Openしたファイル名で全設定を書き出す（既存ファイルは上書き）。
		/// </summary>
		public bool Save()
		{
			// Open must have been called first, even on a missing file.
			if (_fileName.Length == 0) return false;
			XmlTextWriter xml = null;
			try
			{
				// A null encoding makes the writer use UTF-8. The file is truncated as soon as it
				// is opened here.
				xml = new XmlTextWriter(_fileName, null);
				xml.Formatting = Formatting.Indented;
				xml.WriteStartDocument(true);
				xml.WriteStartElement(FileManagerUtil.RootElement);

				xml.WriteStartElement(FileManagerUtil.PortSettingsElement);
				xml.WriteElementString(FileManagerUtil.PortName, _portSettings.ComPort);
				xml.WriteElementString(FileManagerUtil.TransmissionRate, _portSettings.TransmissionRate.ToString());
				xml.WriteElementString(FileManagerUtil.DataBits, _portSettings.DataBits.ToString());
				xml.WriteElementString(FileManagerUtil.Parity, _portSettings.Parity);
				xml.WriteElementString(FileManagerUtil.StopBits, _portSettings.StopBits.ToString());
				xml.WriteElementString(FileManagerUtil.FlowControl, _portSettings.FlowControl);
				xml.WriteEndElement();

				xml.WriteStartElement(FileManagerUtil.FolderSettingsElement);
				xml.WriteElementString(FileManagerUtil.DA300WorkingDir, _folderSettings.DA300WorkingDir);
				xml.WriteElementString(FileManagerUtil.ChimeLib, _folderSettings.ChimeLib);
				xml.WriteElementString(FileManagerUtil.CMLib, _folderSettings.CMLib);
				xml.WriteElementString(FileManagerUtil.BGMLib, _folderSettings.BGMLib);
				xml.WriteElementString(FileManagerUtil.DefaultDir, _folderSettings.DefaultDir);
				xml.WriteEndElement();

				xml.WriteStartElement(FileManagerUtil.GenSettingsElement);
				xml.WriteElementString(FileManagerUtil.LogStatus, XmlConvert.ToString(_genSettings.LogStatus));
				xml.WriteElementString(FileManagerUtil.TimeSync, _genSettings.TimeSync.ToString());
				xml.WriteElementString(FileManagerUtil.CommTimeOut, _genSettings.CommunicationTimeOut.ToString());
				xml.WriteElementString(FileManagerUtil.PADA300DeviceName, _genSettings.DA300DeviceName);
				xml.WriteEndElement();

				xml.WriteStartElement(FileManagerUtil.WebNode);
				xml.WriteAttributeString(FileManagerUtil.WebAttrib, _genSettings.DefaultWebSite);
				xml.WriteEndElement();

				xml.WriteStartElement(FileManagerUtil.RecentProjectsElement);
				// This count attribute is written but never read back; Open counts the project
				// elements instead.
				xml.WriteAttributeString(FileManagerUtil.RecentProjectsCount, _genSettings.RecentProjects.Count.ToString());
				foreach (RecentProject rp in _genSettings.RecentProjects)
				{
					xml.WriteStartElement(FileManagerUtil.ProjectElement);
					xml.WriteAttributeString(FileManagerUtil.ProjectName, rp.Name);
					xml.WriteAttributeString(FileManagerUtil.ProjectPath, rp.Path);
					xml.WriteAttributeString(FileManagerUtil.ProjectDate, XmlConvert.ToString(rp.Date, XmlDateTimeSerializationMode.RoundtripKind));
					xml.WriteEndElement();
				}
				xml.WriteEndElement();

				xml.WriteEndElement();
				xml.WriteEndDocument();
				xml.Flush();
			}
			finally
			{
				// The writer is closed even when writing throws. The exception then reaches the
				// caller, so Save returns only true or throws, and a partly written file may
				// remain.
				if (xml != null)
					xml.Close();
			}
			return true;
		}

		// 子要素の文字列。要素がなければ既定値
		private static string Read(XmlNode parent, string name, string defaultValue)
		{
			XmlNode node = parent.SelectSingleNode(name);
			// An element that exists but is empty gives "" here, not the default value.
			return (node == null) ? defaultValue : node.InnerText;
		}

		public bool GetEnableLog()
		{
			return _genSettings.LogStatus;
		}

		/// <summary>RecentProject構造体のリスト（新しい順）</summary>
		public ArrayList GetRecentProjects()
		{
			// This is the stored list itself, so a caller's changes to it are what Save writes.
			return _genSettings.RecentProjects;
		}

		public void SetRecentProjects(ArrayList list)
		{
			// The list is kept by reference. Every entry must be a RecentProject, or the foreach
			// in Save throws.
			_genSettings.RecentProjects = list;
		}

		public FolderSettings GetFolderSettings()
		{
			return _folderSettings;
		}

		public PortSettings GetPortSettings()
		{
			return _portSettings;
		}

		public string GetWebSite()
		{
			return _genSettings.DefaultWebSite;
		}

		public string GetDA300DeviceName()
		{
			return _genSettings.DA300DeviceName;
		}

		public ulong GetCommunicationTimeOut()
		{
			return _genSettings.CommunicationTimeOut;
		}
	}
}
