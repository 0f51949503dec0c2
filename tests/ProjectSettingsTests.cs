using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FileManager;
using SourceGrid2;
using TORNEVAN;
using Xunit;

namespace Tests
{
	/// <summary>New and Open project and the Settings screen they land on (SETUP.DA3, DEFAULT.KEY), through MainForm.</summary>
	public class ProjectSettingsTests : IDisposable
	{
		private string _dir;
		private MainForm _main;

		public void Dispose()
		{
			// Answering No lets a changed screen close without writing anything.
			if (_main != null) Ui.Answer(() => _main.Close(), DialogResult.No);
			// The config is removed so that the next test starts with no recent list.
			File.Delete(AppUtil.ConfigFilePath);
		}

		// A fresh working folder with the program's templates; fixture edits a project made there before the start.
		private void Start(Action<string> fixture = null)
		{
			File.Delete(AppUtil.ConfigFilePath);
			_dir = Ui.NewWorkDir();
			Directory.CreateDirectory("Default");
			foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default")))
				File.Copy(f, Path.Combine("Default", Path.GetFileName(f)));
			if (fixture != null)
			{
				// The project is made before MainForm starts so that the start screen lists it.
				Assert.True(new PADA300Project().Create("Shop", Path.Combine(_dir, "MyProjects"), Path.Combine(_dir, "Default")));
				fixture(Path.Combine(_dir, "MyProjects", "Shop"));
			}
			_main = new MainForm();
			// Showing the form and pumping messages creates the handles and runs the load handlers
			// before the tests reach into the form.
			_main.Show();
			Application.DoEvents();
		}

		private static string M(string id) { return AppUtil.GetMessage(id); }

		private static FieldInfo Field(Type t, string name)
		{
			// GetField does not return a base class's private fields, so each base type is
			// searched in turn.
			for (; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (f != null) return f;
			}
			return null;
		}

		private static object Get(object o, string name) { return Field(o.GetType(), name).GetValue(o); }

		private static object Call(object o, string name, params object[] args)
		{
			// The most derived declaration wins. Only the name and the parameter count are
			// matched, so same-count overloads are not told apart.
			for (Type t = o.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args.Length) return m.Invoke(o, args);
			throw new MissingMethodException(name);
		}

		private static void Click(object o, string menu) { ((MenuItem)Get(o, menu)).PerformClick(); }

		private Settings Screen { get { return (Settings)Get(_main, "_activeForm"); } }
		private GridVirtual Grid(string name) { return (GridVirtual)Get(Screen, name); }
		private static string Text(GridVirtual g, int row, int col) { return g.GetCell(row, col).GetDisplayText(new Position(row, col)); }

		// Opens the cell's editor as a click does, puts the value in and closes it.
		private static void Edit(GridVirtual g, int row, int col, object value)
		{
			// The mouse goes down and up just inside the cell, which starts its editor.
			System.Drawing.Rectangle r = (System.Drawing.Rectangle)Call(g, "CellRectangle", new Position(row, col));
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0);
			Call(g, "OnMouseDown", click);
			Call(g, "OnMouseUp", click);
			Control editor = (Control)Get(g, "editor");
			Assert.True(editor != null, "no editor at " + row + "," + col);
			// NumericUpDown takes a decimal; other editors take the value as text.
			if (editor is NumericUpDown) ((NumericUpDown)editor).Value = Convert.ToDecimal(value);
			else editor.Text = (string)value;
			Call(g, "EndEdit", false);
		}

		// Selects grid rows from..to (1 = first data row) as a click and a shift-click do.
		private static void Select(GridVirtual g, int from, int to)
		{
			Call(g, "SetFocusCell", new Position(from, 1), true, false, false);
			// The last flag makes the second call a shift-click that extends the selection from
			// the first row.
			if (to != from) Call(g, "SetFocusCell", new Position(to, 1), true, false, true);
		}

		// Fills StartNumberEdit: play list, mode index, count index, interval, shuffle and emergency indexes; then OK.
		private static Action<Form> Assign(string playList, int mode, int count, int min, int sec, int shuffle, int emergency)
		{
			return f =>
			{
				((ComboBox)Get(f, "cmbPlayList")).SelectedItem = playList;
				((ComboBox)Get(f, "cmbRepMode")).SelectedIndex = mode;
				// Count and interval are only filled for mode index 0.
				if (mode == 0)
				{
					((ComboBox)Get(f, "cmbRepFreq")).SelectedIndex = count;
					((NumericUpDown)Get(f, "updMin")).Value = min;
					((NumericUpDown)Get(f, "updSec")).Value = sec;
				}
				((ComboBox)Get(f, "cmbShuffle")).SelectedIndex = shuffle;
				ComboBox emergencyBox = (ComboBox)Get(f, "cmbEmergency");
				// An emergency box that is disabled is left as it stands.
				if (emergencyBox.Enabled) emergencyBox.SelectedIndex = emergency;
				((Button)Get(f, "btnOK")).PerformClick();
			};
		}

		private static Action<Form> NewProjectAnswer(string name, bool thenCancel)
		{
			// The click runs after this answer returns, so the message it shows gets the next answer.
			return f =>
			{
				((TextBox)Get(f, "txtName")).Text = name;
				f.BeginInvoke((Action)(() =>
				{
					((Button)Get(f, "btnOK")).PerformClick();
					// A refused name leaves the dialog open; Cancel closes it so that the test can
					// go on.
					if (thenCancel) f.DialogResult = DialogResult.Cancel;
				}));
			};
		}

		private static void Key(string project, string section, string type, string pl, string count, string time, string shuffle, string emergency, string mode)
		{
			KeyFile key = new KeyFile();
			Assert.True(key.Open(Path.Combine(project, "DEFAULT.KEY")));
			key.SetKeySettings(section, type, pl, count, time, shuffle, emergency, mode);
			Assert.True(key.Save());
		}

		private static KeyFile ReadKey(string project)
		{
			KeyFile key = new KeyFile();
			Assert.True(key.Open(Path.Combine(project, "DEFAULT.KEY")));
			return key;
		}

		[Fact]
		public void NewProjectOpensSettingsWithTemplateValues()
		{
			Start();
			List<string> seen = Ui.Answer(() => Click(_main, "mnuNewProject"), NewProjectAnswer("Shop", false));
			Assert.Single(seen);
			string root = Path.Combine(AppUtil.GetFolderSettings().DA300WorkingDir, "Shop");
			foreach (string f in new[] { "Shop.prj", "SETUP.DA3", "DEFAULT.KEY", "DEFAULT.PL", "CM.LST", "BGM.LST" })
				Assert.True(File.Exists(Path.Combine(root, f)), f);
			Assert.Equal("TORNEVAN - Shop", _main.Text);

			// The outlook bar: eight items with their captions, the first (Settings) selected.
			object bar = Get(_main, "_outlookBar");
			// These are the items of the first bar in the outlook bar.
			System.Collections.IList items = (System.Collections.IList)Get(Get(((System.Collections.IList)Get(Get(bar, "_bars"), "List"))[0], "_items"), "List");
			Assert.Equal(Enumerable.Range(1, 8).Select(i => M("ID_MF_BAR1_ITEM" + i)), items.Cast<object>().Select(i => (string)Get(i, "Caption")));
			Assert.Same(items[0], Get(bar, "_selected"));

			// The template's values on screen.
			SetUpFile setup = new SetUpFile();
			Assert.True(setup.Open(Path.Combine(root, "SETUP.DA3")));
			Assert.Equal(M("ID_STG_DIRECT"), Text(Grid("grdSystemOperation"), 0, 1));
			Assert.Equal(setup.ExternalInputLevel.ToString(), Text(Grid("grdReproduction"), 0, 1));
			// The level is shown tenfold as a percentage, so 4 is shown as "40%".
			Assert.Equal(setup.MixingLevel * 10 + "%", Text(Grid("grdReproduction"), 4, 1));
			// A header row plus 15 inputs in Direct mode.
			Assert.Equal(16, Grid("grdControlInput").RowsCount);
			Assert.Equal("----------", Text(Grid("grdControlInput"), 1, 1));
			Assert.False(Screen.IsDirty());
		}

		[Fact]
		public void NewProjectRefusesEmptyOrExistingName()
		{
			// An empty fixture still creates "Shop", so that name is taken.
			Start(p => { });
			string work = AppUtil.GetFolderSettings().DA300WorkingDir;
			Directory.CreateDirectory(Path.Combine(work, "Busy", "sub"));
			string[] before = Directory.GetFileSystemEntries(work, "*", SearchOption.AllDirectories);
			// Each try shows the dialog, then a message that is answered OK.
			List<string> seen = Ui.Answer(() => Click(_main, "mnuNewProject"),
				NewProjectAnswer("", true), DialogResult.OK);
			seen.AddRange(Ui.Answer(() => Click(_main, "mnuNewProject"), NewProjectAnswer("Shop", true), DialogResult.OK));
			seen.AddRange(Ui.Answer(() => Click(_main, "mnuNewProject"), NewProjectAnswer("Busy", true), DialogResult.OK));
			// The empty-name message comes from NewProject's own resources.
			Assert.Contains(seen, s => s.EndsWith("|" + new System.Resources.ResourceManager(typeof(NewProject)).GetString("ERR_EMPTY")));
			Assert.Contains("TORNEVAN|" + M("ERR_NP_PROJECT_CREATE1"), seen);
			Assert.Contains("TORNEVAN|" + M("ERR_NP_PROJECT_CREATE2"), seen);
			// No refusal creates or removes anything on disk.
			Assert.Equal(before, Directory.GetFileSystemEntries(work, "*", SearchOption.AllDirectories));
			Assert.Null(Get(_main, "_activeForm"));
		}

		[Fact]
		public void OpenProjectFromStartScreenLinkAndFile()
		{
			Start(p =>
			{
				SetUpFile setup = new SetUpFile();
				setup.Open(Path.Combine(p, "SETUP.DA3"));
				setup.MixingLevel = 7;
				Assert.True(setup.Save());
				// The arguments are section, type, play list, count, time, shuffle, emergency and
				// mode.
				Key(p, "EXT3", "CM", "12", "0", "0", "OFF", "OFF", "CONT");
			});
			// The start screen lists the project; its link opens it.
			Form start = (Form)Get(Get(_main, "fraProjectContainer"), "_form");
			GridVirtual projects = (GridVirtual)Get(start, "grdRecentProject");
			Assert.Equal("Shop", Text(projects, 1, 0));
			SourceGrid2.Cells.ICellVirtual link = projects.GetCell(1, 0);
			Ui.Answer(() => ((SourceGrid2.Cells.Virtual.CellVirtual)link).OnClick(new PositionEventArgs(new Position(1, 0), link)));
			Assert.Equal("TORNEVAN - Shop", _main.Text);
			Assert.Equal("70%", Text(Grid("grdReproduction"), 4, 1));
			// The play list is shown padded to three digits, so 12 becomes "012".
			Assert.Equal("012", Text(Grid("grdControlInput"), 3, 1));
			Assert.Equal(M("ID_STG_CONT"), Text(Grid("grdControlInput"), 3, 2));

			// A file that is not a project gives the code's message and keeps the project.
			File.WriteAllText(Path.Combine(_dir, "note.prj"), "not a project");
			List<string> seen = Ui.Answer(() => _main.LoadProject(Path.Combine(_dir, "note.prj")), DialogResult.OK);
			Assert.Equal(new[] { "TORNEVAN|" + M("PRJFILE_READ_ERR") }, seen);
			Assert.Equal("TORNEVAN - Shop", _main.Text);
		}

		[Fact]
		public void SettingsSaveWritesSetupAndKeyFilesAndReopens()
		{
			Start();
			// The project is created directly, without the New Project dialog.
			_main.CreateProject("Shop", "PA-DA300", AppUtil.GetFolderSettings().DA300WorkingDir);
			string root = Path.Combine(AppUtil.GetFolderSettings().DA300WorkingDir, "Shop");
			GridVirtual system = Grid("grdSystemOperation"), output = Grid("grdControlOutput"), play = Grid("grdReproduction");
			Edit(system, 1, 1, M("ID_STG_PULSE_AHEAD"));
			Edit(system, 2, 1, M("ID_STG_EXECUTION"));
			Edit(system, 3, 1, M("ID_STG_TURN_OFF"));
			Edit(output, 0, 1, "12" + M("ID_STG_SECS"));
			Edit(output, 1, 1, 5);
			Edit(output, 1, 3, 20);
			Edit(output, 3, 1, 2);
			Edit(output, 3, 3, 3);
			Edit(output, 2, 1, M("ID_STG_BUSY"));	// only sync mode keeps a CM time
			// Switching to busy reset the CM time entered just before.
			Assert.Equal("0", Text(output, 3, 1));
			Edit(output, 4, 1, M("ID_STG_ON"));
			Edit(play, 0, 1, "3");
			Edit(play, 1, 1, M("ID_STG_BGM") + ">" + M("ID_STG_CM") + ">" + M("ID_STG_AUX"));
			Edit(play, 2, 1, "7" + M("ID_STG_SECS"));
			Edit(play, 4, 1, "90%");
			Assert.True(Screen.IsDirty());

			// Control input 2 and function key 1 through StartNumberEdit.
			Select(Grid("grdControlInput"), 2, 2);
			// Mode index 0 with count index 3, 1 min 30 s, and index 0 for both shuffle and
			// emergency.
			Ui.Answer(() => Click(Screen, "mnuCIPEdit"), Assign("005", 0, 3, 1, 30, 0, 0));
			Select(Grid("grdFunctionKey"), 1, 1);
			Ui.Answer(() => Click(Screen, "mnuFKEdit"), Assign("501", 0, 0, 0, 10, 1, 0));
			Assert.Equal("005", Text(Grid("grdControlInput"), 2, 1));
			Assert.Equal("01" + M("ID_STG_MINS") + " 30" + M("ID_STG_SECS"), Text(Grid("grdControlInput"), 2, 4));

			Click(_main, "mnuSave");
			Assert.False(Screen.IsDirty());
			SetUpFile setup = new SetUpFile();
			Assert.True(setup.Open(Path.Combine(root, "SETUP.DA3")));
			// The 5 and 20 entered on output row 1 are kept as 320 (5 × 60 + 20), and 90% is kept
			// as 9.
			Assert.Equal(new object[] { 0, 1, 1, 1, 12, 320, 3, 0, 1, 3, 7, 7, 9 },
				new object[] { (int)setup.ControlInputMode, (int)setup.StartPriorityMode, (int)setup.AutoStartSetting, (int)setup.LCDBackLightSetting,
					(int)setup.AmpSyncTime, (int)setup.BGMSyncOutputTime, (int)setup.CMSyncOutputMode, (int)setup.CMSyncOutputTime,
					(int)setup.BGMBlankInterval, (int)setup.ExternalInputLevel, (int)setup.PrioritySoundSource, (int)setup.FadoIncarb, (int)setup.MixingLevel });
			KeyFile key = ReadKey(root);
			// The 1 min 30 s interval is kept as INT_TIME 90, and shuffle and emergency index 0
			// are kept as ON.
			Assert.Equal(new[] { "CM", "005", "CONT", "3", "90", "ON", "ON" }, new[] { "TYPE", "PLAYLIST", "PLAYMODE", "PLAYCOUNT", "INT_TIME", "SHUFFLE", "EMERGENCY" }.Select(k => key.Keys.GetValue("EXT2", k)));
			Assert.Equal(new[] { "BGM", "501", "CONT", "0", "10", "OFF" }, new[] { "TYPE", "PLAYLIST", "PLAYMODE", "PLAYCOUNT", "INT_TIME", "SHUFFLE" }.Select(k => key.Keys.GetValue("FUNCTION1", k)));
			// EXT1 was never edited and stays NONE.
			Assert.Equal("NONE", key.Keys.GetValue("EXT1", "TYPE"));

			// Reopened, the screen shows the saved values.
			Ui.Answer(() => _main.LoadProject(Path.Combine(root, "Shop.prj")));
			Assert.Equal(M("ID_STG_PULSE_AHEAD"), Text(Grid("grdSystemOperation"), 1, 1));
			Assert.Equal("20", Text(Grid("grdControlOutput"), 1, 3));
			Assert.Equal("90%", Text(Grid("grdReproduction"), 4, 1));
			Assert.Equal(M("ID_STG_EMERGENCY"), Text(Grid("grdControlInput"), 2, 6));
			// Count index 0 was kept as PLAYCOUNT 0, which is shown as endless.
			Assert.Equal(M("ID_STG_ENDLESS"), Text(Grid("grdFunctionKey"), 1, 3));
		}

		[Fact]
		public void StartNumberEditRefusesIntervalOverMaximum()
		{
			// 5950 s is 99 min 10 s: at the 99-minute maximum no seconds are allowed.
			Start(p => Key(p, "EXT1", "CM", "1", "0", "5950", "OFF", "OFF", "CONT"));
			_main.LoadProject(Path.Combine(_dir, "MyProjects", "Shop", "Shop.prj"));
			Select(Grid("grdControlInput"), 1, 1);
			bool stillOpen = false;
			// OK is posted so that it runs inside the dialog's loop; whether the dialog is still
			// visible afterwards shows that it was refused.
			List<string> seen = Ui.Answer(() => Click(Screen, "mnuCIPEdit"), (Action<Form>)(f => f.BeginInvoke((Action)(() =>
			{
				((Button)Get(f, "btnOK")).PerformClick();
				stillOpen = f.Visible;
				f.DialogResult = DialogResult.Cancel;
			}))), DialogResult.OK);
			// Entry 0 is the dialog and entry 1 is the time error.
			Assert.Equal("TORNEVAN|" + M("MSG_STG_TIME_ERR"), seen[1]);
			Assert.True(stillOpen);
			// A refused edit that is then cancelled leaves the screen unchanged.
			Assert.False(Screen.IsDirty());
			Assert.Equal("99" + M("ID_STG_MINS") + " 10" + M("ID_STG_SECS"), Text(Grid("grdControlInput"), 1, 4));
		}

		[Fact]
		public void CutCopyPasteAndDeleteFillOnlyEmptyRows()
		{
			Start(p =>
			{
				// EXT1 is a CM row with emergency on; EXT2 is BGM play list 501.
				Key(p, "EXT1", "CM", "1", "2", "0", "OFF", "ON", "CONT");
				Key(p, "EXT2", "BGM", "501", "0", "0", "ON", "", "CONT");
			});
			_main.LoadProject(Path.Combine(_dir, "MyProjects", "Shop", "Shop.prj"));
			GridVirtual ci = Grid("grdControlInput"), fk = Grid("grdFunctionKey");

			// Context menu: copy row 1; a row showing none counts as filled, so paste leaves it.
			Select(ci, 1, 1);
			Click(Screen, "mnuCIPCopy");
			Select(ci, 3, 3);
			Click(Screen, "mnuCIPPaste");
			Assert.Equal("----------", Text(ci, 3, 1));
			// Delete empties rows 3 and 4; pasting two copied rows there fills both.
			Select(ci, 3, 4);
			Click(Screen, "mnuCIPDel");
			Assert.Equal("", Text(ci, 3, 1));
			Select(ci, 1, 2);
			Click(Screen, "mnuCIPCopy");
			Select(ci, 3, 3);
			Click(Screen, "mnuCIPPaste");
			// A paste from row 3 fills rows 3 and 4 in copy order.
			Assert.Equal(new[] { "001", "501" }, new[] { Text(ci, 3, 1), Text(ci, 4, 1) });
			Assert.Equal(M("ID_STG_EMERGENCY"), Text(ci, 3, 6));
			// Cut empties row 2; a paste that meets a filled row stops there.
			Select(ci, 2, 2);
			Click(Screen, "mnuCIPCut");
			Assert.Equal("", Text(ci, 2, 1));
			Select(ci, 1, 1);
			Click(Screen, "mnuCIPPaste");
			Assert.Equal(new[] { "001", "" }, new[] { Text(ci, 1, 1), Text(ci, 2, 1) });

			// Edit menu and toolbar route to the focused grid: cut function key 1 after a paste into it.
			fk.Focus();
			Select(fk, 1, 1);
			// Function key 1 is emptied so that the cut row, 501, can be pasted into it.
			Click(Screen, "mnuFKDel");
			Click(_main, "mnuPaste");
			Assert.Equal("501", Text(fk, 1, 1));
			ToolbarClick("tbtnCut");
			Assert.Equal("", Text(fk, 1, 1));
			ci.Focus();
			Select(ci, 4, 4);
			ToolbarClick("tbtnCopy");
			Select(ci, 2, 2);
			ToolbarClick("tbtnPaste");
			Assert.Equal("501", Text(ci, 2, 1));
			Assert.True(Screen.IsDirty());
		}

		// A left click on a toolbar button as the windowing system delivers it, the focus change included.
		private void ToolbarClick(string button)
		{
			Control bar = (Control)Get(_main, "tlbActions");
			System.Drawing.Rectangle r = ((ToolBarButton)Get(_main, button)).Rectangle;
			// The position is packed with y in the high word and x in the low word.
			IntPtr at = (IntPtr)((r.Y + r.Height / 2) << 16 | (r.X + r.Width / 2));
			// wParam 1 marks the left button as held down.
			Call(bar, "WndProc", Message.Create(bar.Handle, 0x201, (IntPtr)1, at)); // WM_LBUTTONDOWN
			Call(bar, "WndProc", Message.Create(bar.Handle, 0x202, IntPtr.Zero, at)); // WM_LBUTTONUP
		}

		[Fact]
		public void ControlInputModeAndSpecialRows()
		{
			Start(p =>
			{
				// EXT10 is not a fixed special row, so its FADE shows and saves as none.
				foreach (var s in new[] { new[] { "EXT10", "FADE" }, new[] { "EXT11", "FADE" }, new[] { "EXT12", "REC_START" }, new[] { "EXT13", "ERASE" }, new[] { "EXT14", "BGM_STP" }, new[] { "EXT15", "CM_STP" } })
					Key(p, s[0], s[1], "", "", "", "", "", "");
			});
			_main.LoadProject(Path.Combine(_dir, "MyProjects", "Shop", "Shop.prj"));
			GridVirtual ci = Grid("grdControlInput");
			// Direct: 15 rows; the specials show only on their fixed rows 11-15.
			Assert.Equal(16, ci.RowsCount);
			Assert.Equal(new[] { "----------", M("ID_STG_FADE"), M("ID_STG_REC"), M("ID_STG_DEL"), M("ID_STG_STP2"), M("ID_STG_STP1") },
				Enumerable.Range(10, 6).Select(r => Text(ci, r, 1)));
			// StartNumberEdit offers row 11 its special; copied elsewhere a special pastes as none.
			List<string> offered = null;
			Select(ci, 11, 11);
			Ui.Answer(() => Click(Screen, "mnuCIPEdit"), (Action<Form>)(f => { offered = ((ComboBox)Get(f, "cmbPlayList")).Items.Cast<object>().Take(3).Select(o => o.ToString()).ToList(); f.DialogResult = DialogResult.Cancel; }));
			// The list offers an empty entry, row 11's own special, and then play lists starting
			// at 001.
			Assert.Equal(new[] { "", M("ID_STG_FADE"), "001" }, offered);
			Click(Screen, "mnuCIPCopy");
			Select(ci, 5, 5);
			Click(Screen, "mnuCIPDel");
			Click(Screen, "mnuCIPPaste");
			// A special pasted onto a row that is not its own becomes none.
			Assert.Equal("----------", Text(ci, 5, 1));

			Click(_main, "mnuSave");
			Assert.Equal(new[] { "NONE", "FADE", "CM_STP" }, new[] { "EXT10", "EXT11", "EXT15" }.Select(s => ReadKey(Path.Combine(_dir, "MyProjects", "Shop")).Keys.GetValue(s, "TYPE")));

			// Binary: 999 rows and no specials.
			Edit(Grid("grdSystemOperation"), 0, 1, M("ID_STG_BINARY"));
			ci = Grid("grdControlInput");
			// A header row plus 999 inputs.
			Assert.Equal(1000, ci.RowsCount);
			Assert.Equal("----------", Text(ci, 11, 1));
			Assert.Equal("----------", Text(ci, 999, 1));
			Click(_main, "mnuSave");
			SetUpFile setup = new SetUpFile();
			setup.Open(Path.Combine(_dir, "MyProjects", "Shop", "SETUP.DA3"));
			Assert.Equal(1, setup.ControlInputMode);
			Assert.Equal("NONE", ReadKey(Path.Combine(_dir, "MyProjects", "Shop")).Keys.GetValue("EXT999", "TYPE"));
			// Back to Direct: 15 rows again.
			Edit(Grid("grdSystemOperation"), 0, 1, M("ID_STG_DIRECT"));
			Assert.Equal(16, Grid("grdControlInput").RowsCount);
		}

		// A mouse click on outlook item index; the bar lays its items out when it paints.
		private List<string> ClickItem(int index, params object[] answers)
		{
			Control bar = (Control)Get(_main, "_outlookBar");
			// Refresh forces a paint so that the item bounds are set before they are read.
			bar.Refresh();
			object item = ((System.Collections.IList)Get(Get(((System.Collections.IList)Get(Get(bar, "_bars"), "List"))[0], "_items"), "List"))[index];
			System.Drawing.Rectangle r = (System.Drawing.Rectangle)Get(item, "Bounds");
			return Ui.Answer(() => Call(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + 5, 0)), answers);
		}

		[Fact]
		public void SwitchingScreensAsksToSaveChanges()
		{
			Start();
			_main.CreateProject("Shop", "PA-DA300", AppUtil.GetFolderSettings().DA300WorkingDir);
			string setupPath = Path.Combine(AppUtil.GetFolderSettings().DA300WorkingDir, "Shop", "SETUP.DA3");
			byte[] saved = File.ReadAllBytes(setupPath);
			string ask = "TORNEVAN|" + M("ERR_MF_SAVE");

			Edit(Grid("grdReproduction"), 4, 1, "70%");
			Assert.Equal(new[] { ask }, ClickItem(1, DialogResult.Cancel));
			Assert.True(Screen.IsDirty());	// Cancel: stays
			Assert.Equal(ask, ClickItem(1, DialogResult.No)[0]);
			Assert.IsType<CMPlayListCreation>(Get(_main, "_activeForm"));	// No: dropped
			// No left SETUP.DA3 byte for byte as it was.
			Assert.Equal(saved, File.ReadAllBytes(setupPath));

			ClickItem(0);
			// The dropped change is gone, and the template's 40% is back.
			Assert.Equal("40%", Text(Grid("grdReproduction"), 4, 1));
			Edit(Grid("grdReproduction"), 4, 1, "70%");
			Assert.Equal(ask, ClickItem(2, DialogResult.Yes)[0]);
			Assert.IsType<BGMPlayListCreation>(Get(_main, "_activeForm"));	// Yes: saved
			SetUpFile setup = new SetUpFile();
			setup.Open(setupPath);
			// 70% was saved as 7.
			Assert.Equal(7, setup.MixingLevel);

			// Every item opens its screen without bringing the program down.
			Type[] screens = { typeof(Settings), typeof(CMPlayListCreation), typeof(BGMPlayListCreation), typeof(ExternalControl),
				typeof(DeviceAccess), typeof(VoiceFileEdit), typeof(OriginalCM), typeof(OriginalBGM) };
			// The loop ends on item 0, so Settings is the last screen opened.
			for (int i = 7; i >= 0; i--)
			{
				// The spare OK answers cover any messages a screen shows while opening.
				ClickItem(i, DialogResult.OK, DialogResult.OK, DialogResult.OK);
				Assert.IsType(screens[i], Get(_main, "_activeForm"));
			}
		}
	}
}
