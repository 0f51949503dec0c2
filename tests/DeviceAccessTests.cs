using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FileManager;
using Framework.Controls.ControlListView;
using SourceGrid2;
using TORNEVAN;
using Xunit;

namespace Tests
{
	/// <summary>Device Access (outlook item 4): the project to the simulated device or a drive (a tmpfs under /mnt) and back.</summary>
	public class DeviceAccessTests : IDisposable
	{
		private const string SamplePl = "[003]\r\nCOMMENT=MORNING\r\nVOLUME=5\r\nPLAY_001=12\r\nVOL_001=7\r\nBLANK_001=25\r\n"
			+ "[502]\r\nCOMMENT=EVENING\r\nVOLUME=3\r\nPLAY_001=4\r\nVOL_001=6\r\nBLANK_001=0\r\n";
		/// <summary>
		/// Static, so the device-change watch is started once per test process, not once per test
		/// class instance.
		/// </summary>
		private static bool _watching;
		private readonly List<string> _mounts = new List<string>();
		private MainForm _main;
		private string _dir;

		public void Dispose()
		{
			foreach (string m in _mounts)
				if (Run("umount", m) == 0) Directory.Delete(m);
			// The unmount is reported to this window, not to the next test's.
			Until(() => false, _mounts.Count > 0 ? 1500 : 0);
			if (_main != null)
				Ui.Answer(_main.Close, DialogResult.No);
		}

		internal static int Run(string file, string args)
		{
			using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
			{
				p.WaitForExit();
				return p.ExitCode;
			}
		}

		/// <summary>A new drive: a tmpfs mounted under /mnt.</summary>
		private string Mount()
		{
			// Eight hex digits of a GUID keep mounts from separate runs apart.
			string path = "/mnt/tornevan-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Directory.CreateDirectory(path);
			Assert.Equal(0, Run("mount", "-t tmpfs tornevan " + path));
			// Recorded only after the mount succeeded, so Dispose never unmounts a path that was
			// never mounted.
			_mounts.Add(path);
			return path;
		}

		/// <summary>Takes away a drive Mount made.</summary>
		private void Unmount(string path)
		{
			Assert.Equal(0, Run("umount", path));
			// Dropped from the list so Dispose does not unmount it a second time.
			_mounts.Remove(path);
			Directory.Delete(path);
		}

		private static bool Until(Func<bool> done, int ms = 5000)
		{
			// Polls every 20 ms and pumps messages, so the form's timers and handlers run while
			// the test waits. With a condition that is never true, it simply pumps for ms
			// milliseconds.
			for (Stopwatch w = Stopwatch.StartNew(); !done() && w.ElapsedMilliseconds < ms; System.Threading.Thread.Sleep(20))
				Application.DoEvents();
			// Checked once more, so a condition met right at the deadline still counts.
			return done();
		}

		private string Project(string name) { return Path.Combine(_dir, name); }

		private static string Defaults { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default"); } }

		/// <summary>Project "Shop" with two play lists, key EXT3 and mixing level 7, on the Device Access screen.</summary>
		private DeviceAccess Open(string device = null)
		{
			_dir = Ui.NewWorkDir();
			Environment.SetEnvironmentVariable("JCCPM32_DEVICE_DIR", device ?? Path.Combine(_dir, "device"));
			// Cleared so a mode left by an earlier test does not carry over.
			Environment.SetEnvironmentVariable("JCCPM32_DEVICE_MODE", null);
			// "Copy" is the empty target of the import test; "Shop" gets the sample data.
			foreach (string name in new[] { "Shop", "Copy" })
			{
				PADA300Project project = new PADA300Project();
				project.Create(name, _dir, Defaults);
				project.Close();
			}
			// Written as Shift_JIS, the encoding the project's play list files are read in.
			File.WriteAllText(Path.Combine(Project("Shop"), "DEFAULT.PL"), SamplePl, Encoding.GetEncoding("Shift_JIS"));
			SetUpFile setup = new SetUpFile();
			setup.Open(Path.Combine(Project("Shop"), "SETUP.DA3"));
			setup.MixingLevel = 7;
			Assert.True(setup.Save());
			KeyFile key = new KeyFile();
			key.Open(Path.Combine(Project("Shop"), "DEFAULT.KEY"));
			key.SetKeySettings("EXT3", "CM", "3", "2", "0", "OFF", "OFF", "CONT");
			Assert.True(key.Save());
			_main = new MainForm();
			_main.Show();
			Application.DoEvents();
			// Only the first Open starts the watch; later tests rely on the one already running.
			if (!_watching) DeviceChange.Start();
			_watching = true;
			return Load("Shop");
		}

		private DeviceAccess Load(string name)
		{
			// Any question raised while loading is answered No.
			Ui.Answer(() => _main.LoadProject(Path.Combine(Project(name), name + ".prj")), DialogResult.No);
			// Item 4 of the outlook bar is the Device Access screen.
			Ui.Answer(() => ((Framework.Controls.OLBar.OLBar)ExternalControlTests.Get(_main, "_outlookBar")).Select(4));
			// The device-change watch looks once a second: mounts made just before are reported (and reset the pick) now.
			Until(() => false, 1500);
			return (DeviceAccess)ExternalControlTests.Get(_main, "_activeForm");
		}

		private static ControlListView Tiles(DeviceAccess screen) { return (ControlListView)ExternalControlTests.Get(screen, "controlListView1"); }

		private static string[] Titles(DeviceAccess screen) { return Enumerable.Range(0, Tiles(screen).Count).Select(i => Tiles(screen)[i].Title).ToArray(); }

		private static TileListItem Tile(DeviceAccess screen, string title) { return Tiles(screen)[Array.IndexOf(Titles(screen), title)]; }

		private static List<string> Log(DeviceAccess screen) { return ((ListBox)ExternalControlTests.Get(screen, "lstLog")).Items.Cast<object>().Select(o => o.ToString()).ToList(); }

		/// <summary>Picks the tile titled title and clicks Export (or Import), answering the prompt with OK.</summary>
		private static List<string> Transfer(DeviceAccess screen, string title, string button)
		{
			Tile(screen, title).Selected = true;
			List<string> seen = Ui.Answer(() => ExternalControlTests.Click(screen, button), DialogResult.OK);
			// Export is disabled while a transfer runs; the wait ends when it is enabled again, or
			// after 5 s.
			Until(() => ((Button)ExternalControlTests.Get(screen, "btnExport")).Enabled);
			return seen;
		}

		private static string Device { get { return AppUtil.GetMessage("ID_DEVICE_NAME"); } }

		private static string[] Binaries = { "CM.DA3", "BGM.DA3", "KEYCONF.DA3" };

		[Fact]
		public void ScreenListsTheDeviceAndEachMountedDriveAndFollowsMountChanges()
		{
			string drive = Mount();
			DeviceAccess screen = Open();
			string[] titles = Titles(screen);
			// The device tile always comes second, and the first tile is picked by default.
			Assert.Equal(Device, titles[1]);
			Assert.Contains(drive, titles);
			Assert.Equal(Path.GetFileName(drive) + " (tmpfs)", Tile(screen, drive).Description);
			Assert.Same(Tiles(screen)[0], Tiles(screen).SelectedItem);

			// A drive mounted or unmounted while the screen is open adds or drops its tile.
			string second = Mount();
			Assert.True(Until(() => Titles(screen).Contains(second)));
			Assert.Equal(titles.Length + 1, Tiles(screen).Count);
			Unmount(second);
			Assert.True(Until(() => !Titles(screen).Contains(second)));
			// With the second drive gone, the list is back to its earlier titles, in the same
			// order.
			Assert.Equal(titles, Titles(screen));
		}

		[Fact]
		public void ExportToTheDeviceSendsTheConvertedFilesAndResetsIt()
		{
			DeviceAccess screen = Open();
			Assert.Equal("TORNEVAN|" + AppUtil.GetMessage("MSG_CNFRM_EXPORT"), Transfer(screen, Device, "btnExport_Click").Single());
			foreach (string file in Binaries)
				Assert.True(File.Exists(Path.Combine(Project("Shop"), file)), file);
			string storage = Path.Combine(_dir, "device", "STORAGE");
			// SETUP.DA3 is sent to the device along with the converted binaries.
			foreach (string file in Binaries.Concat(new[] { "SETUP.DA3" }))
				Assert.Equal(File.ReadAllBytes(Path.Combine(Project("Shop"), file)), File.ReadAllBytes(Path.Combine(storage, file)));
			Assert.Equal(AppUtil.GetMessage("ID_EXP_SEND_OK"), Log(screen).Last());
			// The device log's newest entry (16 bytes each, event code in byte 7) is the reset.
			byte[] log = File.ReadAllBytes(Path.Combine(_dir, "device", "LOG"));
			Assert.Equal(0x11, log[log.Length - 16 + 7]);
		}

		[Fact]
		public void ExportToADriveWritesTheDeviceFolders()
		{
			string drive = Mount();
			DeviceAccess screen = Open();
			Transfer(screen, drive, "btnExport_Click");
			foreach (string file in Binaries)
				Assert.Equal(File.ReadAllBytes(Path.Combine(Project("Shop"), file)), File.ReadAllBytes(Path.Combine(drive, "SCR_DA3", file)));
			Assert.Equal(File.ReadAllBytes(Path.Combine(Project("Shop"), "SETUP.DA3")), File.ReadAllBytes(Path.Combine(drive, "SETUPDA3", "SETUP.DA3")));
			Assert.True(Directory.Exists(Path.Combine(drive, "TMP")));
			Assert.Equal(AppUtil.GetMessage("ID_EXP_SEND_OK"), Log(screen).Last());
		}

		[Theory, InlineData(true), InlineData(false)]
		public void ImportBringsTheExportedProjectIntoAnother(bool fromDevice)
		{
			string drive = fromDevice ? Device : Mount();
			DeviceAccess screen = Open();
			Transfer(screen, drive, "btnExport_Click");
			screen = Load("Copy");
			Assert.Equal("TORNEVAN|" + AppUtil.GetMessage("MSG_CNFRM_IMPORT"), Transfer(screen, drive, "btnImport_Click").Single());
			Assert.Equal(AppUtil.GetMessage("ID_IMP_OK"), Log(screen).Last());
			Assert.Equal(File.ReadAllBytes(Path.Combine(Project("Shop"), "SETUP.DA3")), File.ReadAllBytes(Path.Combine(Project("Copy"), "SETUP.DA3")));

			// Opened again, the copy shows the first project's settings, key and play lists.
			Ui.Answer(() => _main.LoadProject(Path.Combine(Project("Copy"), "Copy.prj")), DialogResult.No);
			GridVirtual reproduction = (GridVirtual)ExternalControlTests.Get(ExternalControlTests.Get(_main, "_activeForm"), "grdReproduction");
			// Mixing level 7, set in Open, is shown as 70%.
			Assert.Equal("70%", reproduction.GetCell(4, 1).GetDisplayText(new Position(4, 1)));
			// Type and play list come from the SetKeySettings call in Open ("CM", "3").
			Assert.Equal(new[] { "CM", "3" }, new[] { "TYPE", "PLAYLIST" }.Select(k => AppUtil.GetActiveProject().GetKeyFile().Keys.GetValue("EXT3", k)));
			((Framework.Controls.OLBar.OLBar)ExternalControlTests.Get(_main, "_outlookBar")).Select(1);
			Application.DoEvents();
			PlayList list = (PlayList)((System.Collections.ArrayList)ExternalControlTests.Get(ExternalControlTests.Get(_main, "_activeForm"), "_playList"))[2];
			Assert.Equal(new[] { "MORNING", "5" }, new[] { list.Name, list.Volume });
		}

		[Fact]
		public void ExportWithNoDeviceOrAMissingDriveShowsTheCodesMessage()
		{
			string drive = Mount();
			// A fresh folder under the temp path that is never created, so there is no device to
			// find.
			DeviceAccess screen = Open(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "device"));
			Transfer(screen, Device, "btnExport_Click");
			Assert.Equal(AppUtil.GetMessage("ID_NODEVICE"), Log(screen).Last());
			Assert.Equal(AppUtil.GetMessage("ID_NODEVICE"), _main.StatusBar.Text);
			// The drive's tile is picked, then the drive goes before the click.
			Tile(screen, drive).Selected = true;
			Unmount(drive);
			Ui.Answer(() => ExternalControlTests.Click(screen, "btnExport_Click"), DialogResult.OK);
			// The drive's path is put into the message asking for the disk.
			Assert.Equal(string.Format(AppUtil.GetMessage("ID_INSERT_DISK"), drive), Log(screen).Last());
		}

		[Fact]
		public void ConversionFailuresGiveTheProjectsMessages()
		{
			// No main window here, so Dispose has nothing to close.
			_dir = Ui.NewWorkDir();
			PADA300Project project = new PADA300Project();
			project.Create("Shop", _dir, Defaults);
			string pl = Path.Combine(Project("Shop"), "DEFAULT.PL"), msg = "";
			// Resets msg before each call, so a message left from the previous step cannot pass
			// the check; every call must fail.
			Func<bool, string> convert = toBin => { msg = ""; Assert.False(toBin ? project.Scr2Bin(ref msg) : project.Bin2Scr(ref msg)); return msg; };

			File.WriteAllText(pl, "[003]\r\nVOLUME=loud\r\n");
			Assert.Equal(FileManagerUtil.GetMessage("ID_BINCONV_ERR"), convert(true));
			File.Delete(pl);
			Assert.Equal(FileManagerUtil.GetMessage("ID_PRJ_PLFILE_NOTFOUND"), convert(true));
			File.WriteAllText(pl, SamplePl);
			File.Delete(Path.Combine(Project("Shop"), "DEFAULT.KEY"));
			Assert.Equal(FileManagerUtil.GetMessage("ID_PRJ_KEYFILE_NOTFOUND"), convert(true));
			// The play lists were converted before the key was missed.
			Assert.True(File.Exists(Path.Combine(Project("Shop"), "CM.DA3")));

			// Nothing has been converted back yet, so importing finds no binaries.
			Assert.Equal(FileManagerUtil.GetMessage("ID_PRJ_IMPORT_FILE_NOTFOUND"), convert(false));
			File.WriteAllText(Path.Combine(Project("Shop"), "KEYCONF.DA3"), "not a binary");
			File.WriteAllText(Path.Combine(Project("Shop"), "CM.DA3"), "not a binary");
			string before = File.ReadAllText(pl);
			Assert.Equal(FileManagerUtil.GetMessage("ID_SCRCONV_ERR"), convert(false));
			// A failed conversion back leaves the play list file as it was.
			Assert.Equal(before, File.ReadAllText(pl));
			project.Close();
		}
	}
}
