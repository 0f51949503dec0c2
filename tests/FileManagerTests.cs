using System;
using System.Collections;
using System.IO;
using System.Xml;
using FileManager;
using Xunit;

// The FileManager settings classes work on Environment.CurrentDirectory: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// xUnit makes a new instance per test, so each test gets its own temporary folder, which
	/// Dispose deletes recursively.
	/// </summary>
	public class FileManagerTests : IDisposable
	{
		private readonly string _tmp = Path.Combine(Path.GetTempPath(), "fmtest-" + Guid.NewGuid().ToString("N"));
		// Templates copied by the build beside this dll, under the ID_FOLDER_DEFAULT name
		private readonly string _defaultDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileManagerUtil.GetMessage("ID_FOLDER_DEFAULT"));

		public FileManagerTests() { Directory.CreateDirectory(_tmp); }
		public void Dispose() { Directory.Delete(_tmp, true); }

		[Fact]
		public void ProjectCreateOpenSaveAs()
		{
			PADA300Project created = new PADA300Project();
			// The project goes into _tmp/Shop1, filled from the templates in _defaultDir.
			Assert.True(created.Create("Shop1", _tmp, _defaultDir));
			string root = Path.Combine(_tmp, "Shop1");
			foreach (string f in new[] { "Shop1.prj", "SETUP.DA3", "DEFAULT.KEY", "DEFAULT.PL", "CM.LST", "BGM.LST" })
				Assert.True(File.Exists(Path.Combine(root, f)), f);
			XmlDocument prj = new XmlDocument();
			prj.Load(Path.Combine(root, "Shop1.prj"));
			Assert.Equal("PA-DA300", prj.DocumentElement.GetAttribute("Model"));
			created.Close();

			PADA300Project opened = new PADA300Project();
			Assert.True(opened.Open(Path.Combine(root, "Shop1.prj")));
			Assert.Equal("Shop1", opened.GetProjectFile().ProjectName);
			Assert.Equal("999", opened.GetCMListFile().CMList.GetValue(" ", " "));
			// This change is only in memory. The copy's TYPE check below shows SaveAs writes it.
			opened.GetKeyFile().SetKeySettings("EXT1", "CM", "1", "0", "5", "OFF", "ON", "CONT");
			Assert.True(opened.SaveAs("Shop2", Path.Combine(_tmp, "copies")));

			PADA300Project copy = new PADA300Project();
			Assert.True(copy.Open(Path.Combine(_tmp, "copies", "Shop2", "Shop2.prj")));
			Assert.Equal("Shop2", copy.GetProjectFile().ProjectName);
			Assert.Equal("CM", copy.GetKeyFile().Keys.GetValue("EXT1", "TYPE"));
			// SETUP.DA3 has a fixed size of 112 bytes.
			Assert.Equal(112, new FileInfo(Path.Combine(_tmp, "copies", "Shop2", "SETUP.DA3")).Length);
		}

		[Fact]
		public void PlayListAndKeyFilesRoundTrip()
		{
			string plName = Path.Combine(_tmp, "DEFAULT.PL");
			PlFile pl = new PlFile(plName);
			pl.PlayList.AddCategory("001");
			// Non-ASCII text must survive Save and Open unchanged.
			pl.PlayList.AddValue("001", "COMMENT", "朝の案内");
			pl.PlayList.AddValue("001", "PLAY_001", "12");
			Assert.True(pl.Save());
			PlFile plBack = new PlFile();
			plBack.Open(plName);
			Assert.Equal("朝の案内", plBack.PlayList.GetValue("001", "COMMENT"));
			Assert.Equal("12", plBack.PlayList.GetValue("001", "PLAY_001"));
			// A key that was never written reads back as null, not "".
			Assert.Null(plBack.PlayList.GetValue("001", "VOLUME"));

			string keyName = Path.Combine(_tmp, "DEFAULT.KEY");
			KeyFile key = new KeyFile();
			key.SetKeySettings("EXT3", "BGM", "501", "3", "10", "ON", "OFF", "CONT");
			Assert.True(key.Create(keyName));
			KeyFile keyBack = new KeyFile();
			keyBack.Open(keyName);
			string type = null, list = null, count = null, time = null, shuffle = null, emergency = null, mode = null;
			keyBack.ReadKeySettings("EXT3", ref type, ref list, ref count, ref time, ref shuffle, ref emergency, ref mode);
			// The emergency value "OFF" reads back null, while "ON" for shuffle reads back as
			// written.
			Assert.Equal(new[] { "BGM", "501", "3", "10", "ON", null, "CONT" }, new[] { type, list, count, time, shuffle, emergency, mode });

			// A missing file raises FileException, not an IO exception.
			Assert.Throws<FileException>(() => new PlFile().Open(Path.Combine(_tmp, "none.PL")));
			Assert.Throws<FileException>(() => new KeyFile().Open(Path.Combine(_tmp, "none.KEY")));
		}

		[Fact]
		public void SetUpFileChangeSaveReopen()
		{
			string name = Path.Combine(_tmp, "SETUP.DA3");
			SetUpFile setup = new SetUpFile(name);
			// The shipped template is the default layout
			Assert.Equal(File.ReadAllBytes(Path.Combine(_defaultDir, "SETUP.DA3")), File.ReadAllBytes(name));
			setup.OutputLevel = 7;
			setup.BGMSyncOutputTime = 300;
			setup.BGMBlankInterval = 1;
			setup.MixingLevel = 2;
			Assert.True(setup.Save());
			// Changing values keeps the file at its fixed 112 bytes.
			Assert.Equal(112, new FileInfo(name).Length);

			SetUpFile back = new SetUpFile();
			back.Open(name);
			Assert.Equal(7, back.OutputLevel);
			Assert.Equal(300, back.BGMSyncOutputTime);
			Assert.Equal(1, back.BGMBlankInterval);
			Assert.Equal(2, back.MixingLevel);
		}

		[Fact]
		public void ConfigFileDefaultsAndRoundTrip()
		{
			string cwd = Environment.CurrentDirectory;
			// ConfigFile works on the current directory, so it is switched here and restored in
			// finally.
			Environment.CurrentDirectory = _tmp;
			try
			{
				string name = Path.Combine(_tmp, FileManagerUtil.DefConfigFilename);
				ConfigFile config = new ConfigFile();
				Assert.True(config.Open(name));
				Assert.False(config.GetEnableLog());
				Assert.Equal(3600000UL, config.GetCommunicationTimeOut());
				Assert.Equal("COM1", config.GetPortSettings().ComPort);
				Assert.Empty(config.GetRecentProjects());
				// DefaultDir comes from the current directory plus "Default".
				Assert.Equal(Path.Combine(_tmp, "Default"), config.GetFolderSettings().DefaultDir);
				Assert.True(Directory.Exists(config.GetFolderSettings().DA300WorkingDir));

				RecentProject rp;
				// RecentProject is compared by value below, so Name, Path and Date, to the second,
				// must all round-trip.
				rp.Name = "Shop1"; rp.Path = "/p/Shop1/Shop1.prj"; rp.Date = new DateTime(2024, 5, 1, 9, 30, 0);
				ArrayList recent = new ArrayList();
				recent.Add(rp);
				config.SetRecentProjects(recent);
				config.GetPortSettings().ComPort = "COM3";
				config.GetPortSettings().Parity = FileManagerUtil.GetMessage("ID_PARITY_ODD");
				config.GetFolderSettings().CMLib = "/lib/cm";
				Assert.True(config.Save());

				ConfigFile back = new ConfigFile();
				Assert.True(back.Open(name));
				Assert.Equal(rp, (RecentProject)Assert.Single(back.GetRecentProjects()));
				Assert.Equal("COM3", back.GetPortSettings().ComPort);
				// ODD parity is stored and read back as 1.
				Assert.Equal(1u, back.GetPortSettings().GetParity_uint());
				Assert.Equal("/lib/cm", back.GetFolderSettings().CMLib);
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}
	}
}
