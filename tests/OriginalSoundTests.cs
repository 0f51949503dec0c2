using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Framework.Controls.ControlListView;
using SourceGrid2;
using TORNEVAN;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Original CM (outlook item 6) and Original BGM (item 7): the sound library, the device slot list
	/// (CM.LST / BGM.LST), export to a drive or the device and import, through the screens' own handlers.
	/// Each test runs for both screens: K is "CM" or "BGM", the part of the names that differs.
	/// </summary>
	public class OriginalSoundTests
	{
		private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		[System.Runtime.InteropServices.DllImport("libc")]
		private static extern int seteuid(uint euid);
		private string _dir, K, Lib;
		private MainForm _main;
		private CommonForm _form;

		// A RIFF/WAVE file: tag 1 = 16-bit PCM, 7 = 8-bit u-law.
		private static void Wav(string path, int rate, int ch, int tag, int secs)
		{
			int align = ch * (tag == 1 ? 2 : 1), n = rate * align * secs;
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + n); w.Write(Encoding.ASCII.GetBytes("WAVEfmt ")); w.Write(16);
				w.Write((short)tag); w.Write((short)ch); w.Write(rate); w.Write(rate * align); w.Write((short)align);
				w.Write((short)(align / ch * 8)); w.Write(Encoding.ASCII.GetBytes("data")); w.Write(n); w.Write(new byte[n]);
			}
		}

		// A WMA (ASF) header: file properties (play duration) and an audio stream of rate, ch and avg bytes per second.
		private static void Wma(string path, int rate, int ch, int avg, int secs)
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				w.Write(new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C").ToByteArray()); w.Write(230L); w.Write(2); w.Write((short)0x201);
				w.Write(new Guid("8CABDCA1-A947-11CF-8EE4-00C00C205365").ToByteArray()); w.Write(104L); w.Write(new byte[40]);
				w.Write(secs * 10000000L); w.Write(0L); w.Write(0L); w.Write(new byte[16]);
				w.Write(new Guid("B7DC0791-A9B7-11CF-8EE6-00C00C205365").ToByteArray()); w.Write(96L);
				w.Write(new Guid("F8699E40-5B4D-11CF-A8FD-00805F5C442B").ToByteArray()); w.Write(new byte[24]); w.Write(18); w.Write(0); w.Write(new byte[6]);
				w.Write((short)0x161); w.Write((short)ch); w.Write(rate); w.Write(avg); w.Write((short)1485); w.Write((short)16); w.Write((short)0);
				w.Write(new byte[50 + avg]);
			}
		}

		// A valid library file of the screen: a 44.1 kHz mono PCM WAV for CM, a 44.1 kHz mono 64 kbps WMA for BGM.
		private string Sound(string name, int secs)
		{
			string path = Path.Combine(Lib, name + (K == "CM" ? ".wav" : ".wma"));
			if (K == "CM") Wav(path, 44100, 1, 1, secs); else Wma(path, 44100, 1, 8000, secs);
			return Path.GetFileName(path);
		}

		private static object Get(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Any);
				if (f != null) return f.GetValue(o);
			}
			throw new MissingFieldException(name);
		}

		private static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, Any).Invoke(o, args);
		}

		private string Cm(string s) { return K == "CM" ? s : s.Replace("CM", "BGM").Replace("Cm", "Bgm"); }
		private Grid LibGrid { get { return (Grid)Get(_form, Cm("grdOriginalCM")); } }
		private GridVirtual SlotGrid { get { return (GridVirtual)Get(_form, Cm("grdDeviceCM")); } }
		private ControlListView Tiles { get { return (ControlListView)Get(_form, "driveTiles"); } }
		private void Click(string handler) { Call(_form, handler, _form, EventArgs.Empty); }
		private void Menu(object owner, string item) { ((MenuItem)Get(owner, item)).PerformClick(); }

		// Slot column (CM/BGM, NoChannel, SampFreq, CMFormat/BitRate) of slot (1-based).
		private string Slot(int slot, string column = null)
		{
			object data = Get(_form, Cm("_deviceCMData"));
			return ((Array)data.GetType().GetField(column ?? K).GetValue(data)).GetValue(slot - 1).ToString();
		}

		private List<string> Log()
		{
			List<string> lines = new List<string>();
			foreach (object o in ((ListBox)Get(_form, "lstLog")).Items) lines.Add(o.ToString());
			return lines;
		}

		private int LibRow(string name)
		{
			for (int r = 1; r < LibGrid.RowsCount; r++)
				if (LibGrid[r, 1].DisplayText == name) return r;
			return -1;
		}

		private void SelectRows(GridVirtual grid, params int[] rows)
		{
			grid.Selection.Clear();
			grid.Rows[rows[0]].Focus();
			foreach (int r in rows) grid.Rows[r].Select = true;
		}

		// Runs action; each showing of a MessageBoxEx (the screens show one box again for each file; Mono gives each
		// showing a new window handle) gets the next answer. Returns the messages shown.
		private static List<string> Confirm(Action action, params DialogResult[] answers)
		{
			List<string> seen = new List<string>();
			HashSet<IntPtr> answered = new HashSet<IntPtr>();
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach (MessageBoxEx box in Application.OpenForms.OfType<MessageBoxEx>().ToList())
					if (box.Visible && box.IsHandleCreated && answered.Add(box.Handle))
					{
						box.DialogResult = seen.Count < answers.Length ? answers[seen.Count] : DialogResult.Cancel;
						seen.Add(box.Message);
					}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return seen;
		}

		// Opens the screen's outlook item (6 CM, 7 BGM); the active form is then the screen.
		private void Open()
		{
			Framework.Controls.OLBar.OLBar bar = (Framework.Controls.OLBar.OLBar)Get(_main, "_outlookBar");
			Ui.Answer(() => { bar.Select(K == "CM" ? 7 : 6); Application.DoEvents(); bar.Select(K == "CM" ? 6 : 7); Application.DoEvents(); });
			_form = (CommonForm)Get(_main, "_activeForm");
			Assert.Equal(K == "CM" ? "OriginalCM" : "OriginalBGM", _form.GetType().Name);
		}

		// A new project from the program's default set, the library files made by setup, then the screen.
		private void Run(string k, Action setup, Action job)
		{
			K = k;
			_dir = Ui.NewWorkDir();
			string device = Environment.GetEnvironmentVariable("JCCPM32_DEVICE_DIR");
			Environment.SetEnvironmentVariable("JCCPM32_DEVICE_DIR", Path.Combine(_dir, "device"));
			File.Delete(AppUtil.ConfigFilePath);	// a first start: the libraries are made in the new working folder
			Directory.CreateDirectory("Default");
			foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default")))
				File.Copy(f, Path.Combine("Default", Path.GetFileName(f)));
			_main = new MainForm();
			_main.Show();
			Application.DoEvents();
			try
			{
				_main.CreateProject("OS", "PA-DA300", _dir);
				Lib = K == "CM" ? AppUtil.GetFolderSettings().CMLib : AppUtil.GetFolderSettings().BGMLib;
				setup();
				Open();
				job();
			}
			finally
			{
				Ui.Answer(_main.Close, DialogResult.No, DialogResult.No);
				Environment.SetEnvironmentVariable("JCCPM32_DEVICE_DIR", device);
			}
		}

		[Theory, InlineData("CM"), InlineData("BGM")]
		public void LibraryListsTheValidFilesWithTheirProperties(string k)
		{
			Run(k, () =>
			{
				Sound("short", 2);
				if (k == "CM") Wav(Path.Combine(Lib, "long.wav"), 22050, 2, 7, 65); else Wma(Path.Combine(Lib, "long.wma"), 44100, 2, 16000, 65);
				if (k == "CM") Wav(Path.Combine(Lib, "bad.wav"), 48000, 1, 1, 1); else Wma(Path.Combine(Lib, "bad.wma"), 48000, 1, 8000, 1);
				File.WriteAllText(Path.Combine(Lib, "note.txt"), "not listed");
			}, () =>
			{
				Assert.Equal(4, LibGrid.RowsCount);
				Assert.Equal("*", LibGrid[3, 0].DisplayText);
				int s = LibRow(k == "CM" ? "short.wav" : "short.wma"), l = LibRow(k == "CM" ? "long.wav" : "long.wma");
				Func<int, string> row = r => string.Join("|", new[] { 3, 4, 5, 6 }.Select(c => LibGrid[r, c].DisplayText));
				Assert.Equal(k == "CM" ? "00分 02秒|1|44.1 kHz|LPC" : "00分 02秒|1|44.1 kHz|64 kbps", row(s));
				Assert.Equal(k == "CM" ? "01分 05秒|2|22.05 kHz|μ-law" : "01分 05秒|2|44.1 kHz|128 kbps", row(l));
				Assert.Contains(string.Format(AppUtil.GetMessage("ERR_OCM_CORRUPT_FILE"), Path.Combine(Lib, k == "CM" ? "bad.wav" : "bad.wma")), Log());
				Assert.Single(Log());
			});
		}

		// Answers the open file dialog with path, as if typed into its file name box and Open clicked.
		private static Action<Form> Pick(string path)
		{
			return form =>
			{
				object dialog = Get(form, "owner");
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = path;
				((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
			};
		}

		[Theory, InlineData("CM"), InlineData("BGM")]
		public void BrowseAddsAFileAndDeleteRemovesOne(string k)
		{
			Run(k, () => Sound("old", 1), () =>
			{
				string ext = k == "CM" ? ".wav" : ".wma", other = Path.Combine(_dir, "elsewhere");
				Directory.CreateDirectory(other);
				if (k == "CM") Wav(Path.Combine(other, "new.wav"), 22050, 1, 7, 3); else Wma(Path.Combine(other, "new.wma"), 44100, 1, 4000, 3);
				if (k == "CM") Wav(Path.Combine(other, "old.wav"), 22050, 1, 7, 3); else Wma(Path.Combine(other, "old.wma"), 44100, 1, 4000, 3);
				// Browse from the "*" row adds the file below the others.
				SelectRows(LibGrid, 2);
				Assert.Single(Ui.Answer(() => Menu(_form, Cm("mnuOCMBrowse")), Pick(Path.Combine(other, "new" + ext))));
				Assert.True(File.Exists(Path.Combine(Lib, "new" + ext)));
				Assert.Equal(new[] { "old" + ext, "new" + ext, "" }, new[] { 1, 2, 3 }.Select(r => LibGrid[r, 1].DisplayText));
				Assert.Equal(k == "CM" ? "00分 03秒|1|22.05 kHz|μ-law" : "00分 03秒|1|44.1 kHz|32 kbps",
					string.Join("|", new[] { 3, 4, 5, 6 }.Select(c => LibGrid[2, c].DisplayText)));
				// A name already in the library is refused, and the library file stays as it was.
				long size = new FileInfo(Path.Combine(Lib, "old" + ext)).Length;
				SelectRows(LibGrid, 3);
				List<string> seen = Ui.Answer(() => Menu(_form, Cm("mnuOCMBrowse")), Pick(Path.Combine(other, "old" + ext)), DialogResult.OK);
				Assert.Equal("TORNEVAN|" + AppUtil.GetMessage(k == "CM" ? "MSG_OCM_FILE_EXISTS" : "MSG_OBGM_FILE_EXISTS"), seen[1]);
				Assert.Equal(size, new FileInfo(Path.Combine(Lib, "old" + ext)).Length);
				Assert.Equal(4, LibGrid.RowsCount);
				// Delete, confirmed with Yes, removes the file and its row.
				SelectRows(LibGrid, 1);
				Assert.Single(Confirm(() => Menu(_form, Cm("mnuOCMDel")), DialogResult.Yes));
				Assert.False(File.Exists(Path.Combine(Lib, "old" + ext)));
				Assert.Equal(new[] { "new" + ext, "" }, new[] { 1, 2 }.Select(r => LibGrid[r, 1].DisplayText));
			});
		}

		[Theory, InlineData("CM"), InlineData("BGM")]
		public void LibraryDeleteFollowsEachAnswer(string k)
		{
			Run(k, () => { foreach (string n in new[] { "a", "b", "c", "d", "e" }) Sound(n, 1); }, () =>
			{
				Func<int, string> name = r => LibGrid[r, 1].DisplayText;
				string[] rows = new[] { 1, 2, 3, 4, 5 }.Select(name).ToArray();
				// No keeps the first, Yes deletes the second, Cancel stops before the third.
				SelectRows(LibGrid, 1, 2, 3, 4);
				string lib = AppUtil.GetMessage(k == "CM" ? "MSG_DEL_CNFRM_CM_LIB" : "MSG_DEL_CNFRM_BGM_LIB");
				Assert.Equal(rows.Take(3).Select(n => string.Format(lib, n)), Confirm(() => Menu(_form, Cm("mnuOCMDel")), DialogResult.No, DialogResult.Yes, DialogResult.Cancel));
				Assert.Equal(new[] { rows[0], rows[2], rows[3], rows[4] }.OrderBy(n => n), Directory.GetFiles(Lib).Select(Path.GetFileName).OrderBy(n => n));
				// Yes to all deletes every selected file after one question.
				SelectRows(LibGrid, 1, 2, 3);
				Assert.Single(Confirm(() => Menu(_form, Cm("mnuOCMDel")), DialogResult.OK));
				Assert.Equal(new[] { rows[4] }, Directory.GetFiles(Lib).Select(Path.GetFileName));
				Assert.Equal(new[] { rows[4], "" }, new[] { 1, 2 }.Select(name));
			});
		}

		[Theory, InlineData("CM"), InlineData("BGM")]
		public void SelectFillsSlotsDeleteClearsThemAndSaveKeepsThem(string k)
		{
			Run(k, () => { Sound("a", 1); Sound("b", 2); Sound("c", 3); }, () =>
			{
				string ext = k == "CM" ? ".wav" : ".wma";
				int a = LibRow("a" + ext), b = LibRow("b" + ext), c = LibRow("c" + ext);
				SelectRows(LibGrid, a, b);
				SelectRows(SlotGrid, 3);
				Assert.Empty(Ui.Answer(() => Click("btnSelect_Click")));
				// The library rows go, in their order, into the slots from the selected one on.
				string first = LibGrid[Math.Min(a, b), 1].DisplayText, second = LibGrid[Math.Max(a, b), 1].DisplayText;
				Assert.Equal(new[] { "", first, second, "" }, new[] { 2, 3, 4, 5 }.Select(s => Slot(s)));
				Assert.Equal(new[] { "1", "44.1 kHz", k == "CM" ? "LPC" : "64 kbps" }, new[] { "NoChannel", "SampFreq", k == "CM" ? "CMFormat" : "BitRate" }.Select(col => Slot(3, col)));
				Assert.True(_form.IsDirty());
				// A file already in a slot is not put in again; a filled slot is replaced only on Yes.
				SelectRows(LibGrid, a);
				SelectRows(SlotGrid, 6);
				Assert.Single(Ui.Answer(() => Click("btnSelect_Click"), DialogResult.OK));
				Assert.Equal("", Slot(6));
				SelectRows(LibGrid, c);
				SelectRows(SlotGrid, 3);
				Assert.Single(Ui.Answer(() => Click("btnSelect_Click"), DialogResult.No));
				Assert.Equal(first, Slot(3));
				SelectRows(LibGrid, c);
				SelectRows(SlotGrid, 3);
				Assert.Single(Ui.Answer(() => Click("btnSelect_Click"), DialogResult.Yes));
				Assert.Equal("c" + ext, Slot(3));
				// Delete on the slot list (context menu), confirmed with Yes, empties the slot.
				SelectRows(SlotGrid, 4);
				Assert.Single(Confirm(() => Menu(_form, Cm("mnuDCMDel")), DialogResult.Yes));
				Assert.Equal(new[] { "", "", "", "" }, new[] { "", "NoChannel", "SampFreq", k == "CM" ? "CMFormat" : "BitRate" }.Select(col => Slot(4, col == "" ? null : col)));
				// File > Save writes the list; the screen opened again shows it.
				Menu(_main, "mnuSave");
				Assert.False(_form.IsDirty());
				string[] lst = File.ReadAllLines(Path.Combine(_dir, "OS", k + ".LST"));
				Assert.Contains(k.ToLower() + "003=c" + ext, lst);
				Assert.Contains(k.ToLower() + "004=", lst);
				Assert.Contains(k.ToLower() + "999=", lst);
				Open();
				Assert.Equal(new[] { "", "c" + ext, "" }, new[] { 2, 3, 4 }.Select(s => Slot(s)));
				Assert.Equal(new[] { "1", "44.1 kHz", k == "CM" ? "LPC" : "64 kbps" }, new[] { "NoChannel", "SampFreq", k == "CM" ? "CMFormat" : "BitRate" }.Select(col => Slot(3, col)));
			});
		}

		// Puts the two library files into slots 3 and 12, unsaved.
		private void Fill(string first, string second)
		{
			SelectRows(LibGrid, LibRow(first));
			SelectRows(SlotGrid, 3);
			Click("btnSelect_Click");
			SelectRows(LibGrid, LibRow(second));
			SelectRows(SlotGrid, 12);
			Click("btnSelect_Click");
		}

		// Selects the tile of the drive folder, adding it as a new mount would appear.
		private void UseDrive(string drive)
		{
			TileListItem tile = new TileListItem();
			tile.Title = drive;
			Tiles.Add(tile);
			tile.Selected = true;
		}

		[Theory, InlineData("CM"), InlineData("BGM")]
		public void ExportEncodesTheSlotsToADriveAndToTheDevice(string k)
		{
			Run(k, () => { Sound("a", 1); Sound("b", 2); }, () =>
			{
				string ext = k == "CM" ? ".wav" : ".wma", dir = k == "CM" ? "CM" : "BGM", drive = Path.Combine(_dir, "usb");
				string[] names = k == "CM" ? new[] { "CM000030.jav", "CM000120.jav" } : new[] { "BG000030.jma", "BG000120.jma" };
				Fill("a" + ext, "b" + ext);
				Directory.CreateDirectory(Path.Combine(drive, dir));
				UseDrive(drive);
				// The changed list is saved first when the user agrees.
				Assert.Single(Ui.Answer(() => Click("btnExport_Click"), DialogResult.Yes));
				Assert.Contains(k.ToLower() + "012=b" + ext, File.ReadAllLines(Path.Combine(_dir, "OS", k + ".LST")));
				Assert.Equal(names, Directory.GetFiles(Path.Combine(drive, dir)).Select(Path.GetFileName).OrderBy(n => n));
				Assert.Empty(Directory.GetFiles(Path.Combine(_dir, "OS", "TMP")));
				Assert.Contains(string.Format(AppUtil.GetMessage("MSG_OCM_EXPORTED"), 2), Log());
				byte[] lib = File.ReadAllBytes(Path.Combine(Lib, "b" + ext)), out1 = File.ReadAllBytes(Path.Combine(drive, dir, names[1]));
				if (k == "CM") Assert.Equal(new[] { 7, 1, 44100 }, new[] { BitConverter.ToInt16(out1, 20), BitConverter.ToInt16(out1, 22), BitConverter.ToInt32(out1, 24) });
				else Assert.Equal(lib, out1);
				// The device tile sends the same files to the device.
				Tiles[0].Selected = true;
				Assert.Equal(AppUtil.GetMessage("ID_OCM_DEVICE"), Tiles.SelectedItem.Title);
				Assert.Empty(Ui.Answer(() => Click("btnExport_Click")));
				string storage = Path.Combine(_dir, "device", "STORAGE");
				Assert.Equal(names, Directory.GetFiles(storage).Select(Path.GetFileName).OrderBy(n => n));
				Assert.Equal(out1, File.ReadAllBytes(Path.Combine(storage, names[1])));
			});
		}

		[Theory, InlineData("CM"), InlineData("BGM")]
		public void ImportReadsTheDriveFilesIntoTheSlots(string k)
		{
			Run(k, () => Sound("a", 1), () =>
			{
				string dir = Path.Combine(_dir, "usb", k == "CM" ? "CM" : "BGM"), p = k == "CM" ? "CM000" : "BG000", e = k == "CM" ? "0.jav" : "0.jma";
				UseDrive(Path.Combine(_dir, "usb"));
				Assert.Equal("TORNEVAN|" + AppUtil.GetMessage("ID_NO_IMPORT_PATH"), Ui.Answer(() => Click("btnImport_Click"), DialogResult.OK).Single());
				Directory.CreateDirectory(dir);
				// A folder the user may not read: the error is shown and the screen is usable again.
				DeviceAccessTests.Run("chmod", "000 " + dir);
				seteuid(65534);
				try { Assert.Single(Ui.Answer(() => Click("btnImport_Click"))); }
				finally { seteuid(0); DeviceAccessTests.Run("chmod", "755 " + dir); }
				Assert.True(((Control)Get(_form, "btnImport")).Enabled);
				if (k == "CM")
				{
					Wav(Path.Combine(dir, "CM000050.jav"), 22050, 2, 7, 1);
					Wav(Path.Combine(dir, "CM000120.jav"), 44100, 1, 7, 1);
					Wav(Path.Combine(dir, "CM000000.jav"), 44100, 1, 7, 1);
				}
				else
				{
					Wma(Path.Combine(dir, "BG000050.jma"), 44100, 2, 16000, 1);
					Wma(Path.Combine(dir, "BG000120.jma"), 44100, 1, 4000, 1);
					Wma(Path.Combine(dir, "BG000000.jma"), 44100, 1, 4000, 1);
				}
				File.WriteAllText(Path.Combine(dir, "other" + e), "");
				SelectRows(LibGrid, 1);
				SelectRows(SlotGrid, 1);
				Click("btnSelect_Click");
				Click("btnImport_Click");
				string[] cols = { null, "NoChannel", "SampFreq", k == "CM" ? "CMFormat" : "BitRate" };
				Assert.Equal("", Slot(1));
				Assert.Equal(new[] { p + "05" + e, "2", k == "CM" ? "22.05 kHz" : "44.1 kHz", k == "CM" ? "μ-law" : "128 kbps" }, cols.Select(c => Slot(5, c)));
				Assert.Equal(new[] { p + "12" + e, "1", "44.1 kHz", k == "CM" ? "μ-law" : "32 kbps" }, cols.Select(c => Slot(12, c)));
				Assert.Equal(string.Format(AppUtil.GetMessage("ID_OCM_IMPORTED"), 2), Log()[Log().Count - 1]);
				Assert.True(_form.IsDirty());
			});
		}

		[Theory, InlineData("CM"), InlineData("BGM")]
		public void HeaderValidationAcceptsOnlyTheDeviceFormats(string k)
		{
			Run(k, () => { }, () =>
			{
				int n = 0;
				Func<Action<string>, bool> valid = make =>
				{
					string path = Path.Combine(_dir, "v" + n++ + ".wav");
					make(path);
					return (bool)Call(_form, "WAVFileHeaderValidation", path);
				};
				if (k == "CM")
				{
					foreach (int[] f in new[] { new[] { 44100, 1, 1 }, new[] { 44100, 1, 7 }, new[] { 22050, 1, 1 }, new[] { 22050, 1, 7 }, new[] { 22050, 2, 1 }, new[] { 22050, 2, 7 } })
						Assert.True(valid(p => Wav(p, f[0], f[1], f[2], 1)));
					foreach (int[] f in new[] { new[] { 44100, 2, 1 }, new[] { 44100, 2, 7 }, new[] { 48000, 1, 1 }, new[] { 11025, 1, 7 } })
						Assert.False(valid(p => Wav(p, f[0], f[1], f[2], 1)));
					Assert.False(valid(p => Wma(p, 22050, 1, 8000, 1)));
				}
				else
				{
					foreach (int[] f in new[] { new[] { 1, 16000 }, new[] { 1, 8000 }, new[] { 1, 4000 }, new[] { 2, 16000 }, new[] { 2, 8000 } })
						Assert.True(valid(p => Wma(p, 44100, f[0], f[1], 1)));
					foreach (int[] f in new[] { new[] { 2, 4000 }, new[] { 1, 2000 }, new[] { 1, 24000 } })
						Assert.False(valid(p => Wma(p, 44100, f[0], f[1], 1)));
					Assert.False(valid(p => Wma(p, 22050, 1, 8000, 1)));
					Assert.False(valid(p => Wav(p, 44100, 1, 1, 1)));
				}
				Assert.Equal(Enumerable.Range(n - 5, 5).Select(i => string.Format(AppUtil.GetMessage("ERR_OCM_CORRUPT_FILE"), Path.Combine(_dir, "v" + i + ".wav"))), Log());
				// A file that is no sound file is logged as unreadable, then as corrupt.
				Assert.False(valid(p => File.WriteAllText(p, "text")));
				Assert.Equal(string.Format(AppUtil.GetMessage("ERR_FILE_INFO_READ_FAILED"), Path.Combine(_dir, "v" + (n - 1) + ".wav")), Log()[5]);
				Assert.Equal(7, Log().Count);
			});
		}
	}
}
