using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Resources;
using System.Windows.Forms;
using FileManager;
using DriveInfo = SourceLibrary.Com.DriveInfo;

namespace TORNEVAN
{
	/// <summary>
	/// Application-wide helpers: messages by id (AppUtil.resx), the main window and what it holds.
	/// </summary>
	public static class AppUtil
	{
		private static ResourceManager _messages = new ResourceManager(typeof(AppUtil));

		/// <summary>Caption of every message box; MainForm sets it from ID_MF_APPLICATION_NAME.</summary>
		public static string ApplicationName { get; set; }

		/// <summary>The main window; MainForm sets itself here when it is built.</summary>
		public static MainForm MDIForm { get; set; }

		/// <summary>CONFIG.XML beside the exe.</summary>
		public static string ConfigFilePath
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileManagerUtil.DefConfigFilename); }
		}

		/// <summary>The help file shipped beside the exe.</summary>
		public static string HelpFilePath
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TORNEVAN.html"); }
		}

		/// <summary>Message text for the id, in the current UI culture (null for an unknown id).</summary>
		public static string GetMessage(string id)
		{
			return _messages.GetString(id);
		}

		public static MainForm GetMainForm()
		{
			return MDIForm;
		}

		public static ConfigFile GetConfig()
		{
			return MDIForm.GetConfig();
		}

		public static Communication GetCommunication()
		{
			return MDIForm.GetCommunication();
		}

		public static Project GetActiveProject()
		{
			return MDIForm.GetActiveProject();
		}

		public static FolderSettings GetFolderSettings()
		{
			return GetConfig().GetFolderSettings();
		}

		public static PortSettings GetPortSettings()
		{
			return GetConfig().GetPortSettings();
		}

		/// <summary>
		/// Targets of the transfer screens: element 0 the root file system (the root drive OriginalCM
		/// and OriginalBGM leave out), then the device (ID_DEVICE_NAME), then each file system mounted
		/// under /media or /mnt, where removable media appear. Letter is the mount path, which the
		/// screens join with "/" ("" for the root, as "//" is no path to Mono).
		/// </summary>
		public static ArrayList GetDriveList()
		{
			ArrayList drives = new ArrayList();
			drives.Add(new DriveInfo("", "ルート (/)"));
			drives.Add(new DriveInfo(GetMessage("ID_DEVICE_NAME"), "本体 (USB)"));
			foreach (string line in File.ReadAllLines("/proc/mounts"))
			{
				// "device mount-path type options ..."; a blank in the path is written as \040.
				string[] field = line.Split(' ');
				string path = Regex.Replace(field[1], @"\\[0-7]{3}", m => ((char)Convert.ToInt32(m.Value.Substring(1), 8)).ToString());
				if ((path + "/").StartsWith("/media/") || (path + "/").StartsWith("/mnt/"))
					drives.Add(new DriveInfo(path, Path.GetFileName(path) + " (" + field[2] + ")"));
			}
			return drives;
		}

		/// <summary>Lets the window messages run while a long operation waits.</summary>
		public static void DoEvents()
		{
			Application.DoEvents();
		}

		/// <summary>
		/// True when every character is printable ASCII or half-width katakana (U+FF61-U+FF9F), i.e.
		/// one byte in Shift_JIS as the device stores names. An empty text passes.
		/// </summary>
		public static bool IsASCIIHWKatakana(string text)
		{
			foreach (char c in text)
			{
				if (!((c >= ' ' && c <= '~') || (c >= '\uFF61' && c <= '\uFF9F')))
					return false;
			}
			return true;
		}

		/// <summary>Same check as IsASCIIHWKatakana, the name the grid cells use.</summary>
		public static bool ASCIIHWKatakana(string text)
		{
			return IsASCIIHWKatakana(text);
		}
	}
}
