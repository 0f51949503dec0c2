using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FileManager;
using Framework.Controls.OLBar;
using TORNEVAN;
using Xunit;

namespace Tests
{
	/// <summary>The program as MainForm joins it: a working folder, projects in it, private parts by reflection.</summary>
	static class StartUi
	{
		/// <summary>
		/// Instance only, so static members are never found; NonPublic is what reaches private
		/// controls and handlers.
		/// </summary>
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public static MainForm Start()
		{
			// Show and then DoEvents, so the Load handlers run and the start screen is in place
			// before a test reads it.
			MainForm form = new MainForm();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>Makes MyProjects/name from the templates shipped beside the exe, its folder dated date; returns the .prj.</summary>
		public static string Project(string name, DateTime date)
		{
			// The working folder is relative to the current directory, which each test starts
			// fresh through Ui.NewWorkDir.
			string work = Path.Combine(Environment.CurrentDirectory, FileManagerUtil.GetMessage("ID_FOLDER_MYPROJECTS_DA300"));
			PADA300Project project = new PADA300Project();
			// Templates come from beside the test assembly, not from the working folder.
			Assert.True(project.Create(name, work, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileManagerUtil.GetMessage("ID_FOLDER_DEFAULT"))));
			project.Close();
			// The folder date is stamped after Close, so writes made by Create and Close cannot
			// move it; the start list orders and shows projects by this date.
			Directory.SetLastWriteTime(Path.Combine(work, name), date);
			return Path.Combine(work, name, name + ".prj");
		}

		public static object Get(object o, string name)
		{
			// GetField does not return private fields declared on a base type, so each level of
			// the chain is searched with DeclaredOnly.
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
				if (f != null) return f.GetValue(o);
			}
			// A renamed field fails here by name rather than as a later null.
			throw new MissingFieldException(name);
		}

		/// <summary>Runs a private event handler of o.</summary>
		public static void Call(object o, string handler)
		{
			// Only the runtime type's own methods are searched, and the arguments fit an (object,
			// EventArgs) handler; a missing handler ends in a NullReferenceException.
			o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { null, EventArgs.Empty });
		}

		public static MenuItem Menu(MainForm form, string name) { return (MenuItem)Get(form, name); }

		/// <summary>The form shown in the main window's content pane.</summary>
		public static Form Screen(MainForm form) { return (Form)Get(Get(form, "fraProjectContainer"), "_form"); }

		public static List<string> RecentMenu(MainForm form)
		{
			List<string> texts = new List<string>();
			foreach (MenuItem item in Menu(form, "mnuRecentProjects").MenuItems) texts.Add(item.Text);
			return texts;
		}

		/// <summary>The start screen's grid as "name|path|date" rows under the header.</summary>
		public static List<string> StartRows(MainForm form)
		{
			SourceGrid2.Grid grid = (SourceGrid2.Grid)Get(Screen(form), "grdRecentProject");
			List<string> rows = new List<string>();
			// Row 0 is the header; columns 0 to 2 are name, path and date.
			for (int r = 1; r < grid.RowsCount; r++)
				rows.Add(grid[r, 0] + "|" + grid[r, 1] + "|" + grid[r, 2]);
			return rows;
		}

		public static void Recent(params string[] paths)
		{
			ConfigFile config = new ConfigFile();
			config.Open(AppUtil.ConfigFilePath);
			ArrayList list = new ArrayList();
			foreach (string path in paths)
			{
				// rp is a struct filled field by field, so all three fields must be set before
				// list.Add or it will not compile.
				RecentProject rp;
				rp.Name = Path.GetFileNameWithoutExtension(path);
				rp.Path = path;
				rp.Date = DateTime.Now;
				list.Add(rp);
			}
			// This only writes the config; it has to run before Start for the menu to see it.
			config.SetRecentProjects(list);
			config.Save();
		}
	}

	/// <summary>The start, About and Help, Exit, the error log; CommonForm and OLBar routing.</summary>
	public class StartTests
	{
		public StartTests() { Ui.NewWorkDir(); }

		[Fact]
		public void StartListsEveryProjectNewestFirstAndRecentFromConfig()
		{
			string older = StartUi.Project("Older", new DateTime(2020, 1, 2));
			string newer = StartUi.Project("Newer", new DateTime(2021, 3, 4));
			// A folder with no .prj sits beside the projects and must not appear, which leaves
			// exactly two rows.
			Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(older)), "NoProject"));
			MainForm form = StartUi.Start();
			Assert.Equal(AppUtil.GetMessage("ID_READY"), form.StatusBar.Text);
			Assert.IsType<InitialForm>(StartUi.Screen(form));
			// Newest folder date first; the dates use the current culture's short format.
			Assert.Equal(new[] { "Newer|" + newer + "|" + new DateTime(2021, 3, 4).ToShortDateString(), "Older|" + older + "|" + new DateTime(2020, 1, 2).ToShortDateString() }, StartUi.StartRows(form));
			Assert.IsType<InitialForm.CellLinkSample>(((SourceGrid2.Grid)StartUi.Get(StartUi.Screen(form), "grdRecentProject"))[1, 0]);
			form.Close();

			// The form is closed first and started again, because the recent list is read at
			// start.
			StartUi.Recent(older);
			form = StartUi.Start();
			Assert.Equal(new[] { older }, StartUi.RecentMenu(form));
			Assert.True(StartUi.Menu(form, "mnuRecentProjects").Enabled);
			form.Close();
		}

		[Fact]
		public void AboutShowsNameAndVersionHelpOpensTheHelpFile()
		{
			MainForm form = StartUi.Start();
			List<string> seen = Ui.Answer(() => StartUi.Menu(form, "mnuAbout").PerformClick(), DialogResult.OK);
			Assert.Single(seen);
			Assert.Contains("TORNEVAN", seen[0]);

			// Mono opens a document with xdg-open from PATH: a stand-in records what it is given.
			string bin = Path.Combine(Environment.CurrentDirectory, "bin"), record = Path.Combine(bin, "opened");
			Directory.CreateDirectory(bin);
			// The script writes its first argument to record; putting bin first on PATH makes it
			// found before any system opener.
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + record + "\n");
			// The wait makes the script executable before the click runs it.
			Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
			Assert.True(File.Exists(AppUtil.HelpFilePath));
			StartUi.Menu(form, "mnuTORNEVANHelp").PerformClick();
			// The opener runs as a separate process, so this polls for up to 100 × 50 ms = 5 s.
			for (int i = 0; i < 100 && !File.Exists(record); i++) Thread.Sleep(50);
			// Trim drops the newline that echo adds.
			Assert.Equal(AppUtil.HelpFilePath, File.ReadAllText(record).Trim());
			form.Close();
		}

		[Fact]
		public void CloseBoxEndsCleanlyWithNoProject()
		{
			MainForm form = StartUi.Start();
			// Taken while the form is open, so the window checked after Close is the one the form
			// used.
			Communication comm = AppUtil.GetCommunication();
			form.Close();
			Assert.True(form.IsDisposed);
			Assert.True(((Form)StartUi.Get(comm, "_commWindow")).IsDisposed);
			Assert.True(File.Exists(AppUtil.ConfigFilePath));
		}

		[Fact]
		public void ErrorInHandlerIsLoggedAndShown()
		{
			// The program itself, copied into the working folder: CONFIG.XML turns the log on and names a working
			// folder that is gone, so the start screen's Load handler fails.
			string dir = Environment.CurrentDirectory;
			// The whole program is copied so the process started below finds this CONFIG.XML and
			// writes ErrorLog under dir.
			foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
				File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
			File.WriteAllText("CONFIG.XML", "<SETTINGS><FolderSettings><DA300WorkingDir>/nonexistent/MyProjects</DA300WorkingDir></FolderSettings><GenSettings><Log>true</Log></GenSettings></SETTINGS>");
			Process program = Process.Start(new ProcessStartInfo("mono", "TORNEVAN.exe") { UseShellExecute = false });
			string log = Path.Combine(dir, "ErrorLog", "ErrorLog.xml"), windows = "";
			// xwininfo prints window names in quotes, so this waits up to 300 × 100 ms = 30 s for
			// a window titled with the exception type.
			for (int i = 0; i < 300 && !windows.Contains("\"System.IO.DirectoryNotFoundException\""); i++)
			{
				Thread.Sleep(100);
				Process xwininfo = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
				windows = xwininfo.StandardOutput.ReadToEnd();
			}
			// The error dialog stays open, so the process is killed.
			program.Kill();
			Assert.Contains("\"System.IO.DirectoryNotFoundException\"", windows);
			string text = File.ReadAllText(log);
			Assert.Contains("System.IO.DirectoryNotFoundException", text);
			Assert.Contains("InitialForm_Load", text);
		}

		/// <summary>
		/// Every hook records its name; OnSave and OnBeforeDisconnect return false so the test can
		/// see Save and BeforeDisconnect pass the hook's result back.
		/// </summary>
		private class Screen : CommonForm
		{
			public List<string> Calls = new List<string>();
			public bool Dirty { set { DirtyForm = value; } }
			protected override bool OnSave() { Calls.Add("Save"); return false; }
			protected override void OnCut() { Calls.Add("Cut"); }
			protected override void OnCopy() { Calls.Add("Copy"); }
			protected override void OnPaste() { Calls.Add("Paste"); }
			protected override void OnModify() { Calls.Add("Modify"); }
			protected override void OnInsert() { Calls.Add("Insert"); }
			protected override void OnDelete() { Calls.Add("Delete"); }
			protected override void OnExportToCSV() { Calls.Add("ExportToCSV"); }
			protected override void OnEdiMenuPopup() { Calls.Add("EdiMenuPopup"); }
			protected override bool OnBeforeDisconnect() { Calls.Add("BeforeDisconnect"); return false; }
			protected override void OnDeviceChanged() { Calls.Add("DeviceChanged"); }
		}

		[Fact]
		public void CommonFormVerbsRouteToTheScreensHooks()
		{
			Screen screen = new Screen();
			Assert.False(screen.Save());
			screen.Cut(); screen.Copy(); screen.Paste(); screen.Modify(); screen.Insert(); screen.Delete();
			screen.ExportToCSV(); screen.EdiMenuPopup(); screen.DeviceChanged();
			Assert.False(screen.BeforeDisconnect());
			// BeforeDisconnect comes last because it is called last, after DeviceChanged.
			Assert.Equal(new[] { "Save", "Cut", "Copy", "Paste", "Modify", "Insert", "Delete", "ExportToCSV", "EdiMenuPopup", "DeviceChanged", "BeforeDisconnect" }, screen.Calls);
			// Hooks not overridden: IsDirty reads DirtyForm, FormClose closes the screen.
			Assert.False(screen.IsDirty());
			screen.Dirty = true;
			Assert.True(screen.IsDirty());
			screen.Show();
			screen.FormClose();
			Assert.True(screen.IsDisposed);
		}

		[Fact]
		public void OLBarSelectClicksItemAndKeepsItOnlyWhenTaken()
		{
			OLBar bar = new OLBar();
			Bar first = bar.Bars.Add("bar");
			first.Items.Add("a", 0);
			first.Items.Add("b", 1);
			List<int> clicked = new List<int>();
			bool take = false;
			// The handler's return value decides whether the clicked item stays selected.
			bar.ItemClicked += (s, e) => { clicked.Add(e.Item.Index); return take; };
			bar.Select(1);
			// A click the handler does not take leaves nothing selected.
			Assert.Null(StartUi.Get(bar, "_selected"));
			take = true;
			bar.Select(0);
			// Indexes 2 and -1 are out of range: neither is clicked, and the selection stays at 0.
			bar.Select(2);
			bar.Select(-1);
			Assert.Equal(new[] { 1, 0 }, clicked);
			Assert.Equal(0, ((Item)StartUi.Get(bar, "_selected")).Index);
			bar.Dispose();
		}
	}
}
