using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using FileManager;
using TORNEVAN;
using Xunit;

namespace Tests
{
	/// <summary>Save As, Close, Recent Projects, Delete, Exit with a project open; the recent-list rules.</summary>
	public class ProjectFileTests
	{
		/// <summary>
		/// Alpha is dated later than Beta, so it is the newest project and the first row of the
		/// start screen, which the delete test relies on.
		/// </summary>
		private readonly string _a, _b;

		public ProjectFileTests()
		{
			Ui.NewWorkDir();
			_a = StartUi.Project("Alpha", new DateTime(2022, 1, 1));
			_b = StartUi.Project("Beta", new DateTime(2021, 1, 1));
		}

		// Changes the open screen (Settings) the way its edits do.
		private static void ChangeScreen(MainForm form)
		{
			Form screen = StartUi.Screen(form);
			// SetDirty is non-public and is reached by reflection; true marks the screen changed
			// without editing any grid.
			screen.GetType().GetMethod("SetDirty", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[] { true });
		}

		// Fills the Save As dialog and presses OK; a dialog still open after OK (the code refused) is cancelled.
		private static Action<Form> SaveAs(string name)
		{
			return dialog =>
			{
				((TextBox)StartUi.Get(dialog, "txtName")).Text = name;
				// Posted so that the click runs once the dialog's modal loop is running. Without
				// the Cancel, a refused name would leave the dialog open and the test would never
				// return.
				dialog.BeginInvoke((MethodInvoker)delegate
				{
					((Button)StartUi.Get(dialog, "btnOK")).PerformClick();
					if (dialog.DialogResult == DialogResult.None) dialog.DialogResult = DialogResult.Cancel;
				});
			};
		}

		[Fact]
		public void SaveAsSavesTheScreenThenCopiesTheProject()
		{
			MainForm form = StartUi.Start();
			form.LoadProject(_a);
			ChangeScreen(form);
			string setup = Path.Combine(Path.GetDirectoryName(_a), "SETUP.DA3");
			// The file is backdated so that a newer write time shows Save As saved the changed
			// screen before copying.
			File.SetLastWriteTime(setup, new DateTime(2000, 1, 1));
			MenuItem saveAs = StartUi.Menu(form, "mnuSaveProjectAs");
			// Only the dialog appears; no save question is asked.
			Assert.Single(Ui.Answer(() => saveAs.PerformClick(), SaveAs("Copy")));
			Assert.False(((CommonForm)StartUi.Screen(form)).IsDirty());
			Assert.True(File.GetLastWriteTime(setup) > new DateTime(2000, 1, 1));
			// The copy is created next to Alpha's folder, under the same parent.
			string copy = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(_a)), "Copy");
			XmlDocument prj = new XmlDocument();
			prj.Load(Path.Combine(copy, "Copy.prj"));
			Assert.Equal("Copy", prj.DocumentElement.GetAttribute("name"));
			foreach (string file in new[] { "SETUP.DA3", "DEFAULT.KEY", "DEFAULT.PL", "CM.LST", "BGM.LST" })
				Assert.Equal(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(_a), file)), File.ReadAllBytes(Path.Combine(copy, file)));

			List<string> seen = Ui.Answer(() => saveAs.PerformClick(), SaveAs("Beta"), DialogResult.OK);
			// Entry 0 is the dialog itself and entry 1 is the refusal of a name that is already
			// taken.
			Assert.Equal(new[] { "TORNEVAN|" + AppUtil.GetMessage("ERR_NP_PROJECT_CREATE1") }, seen.GetRange(1, 1));
			form.Close();
		}

		[Fact]
		public void CloseAsksToSaveAndShowsTheStartScreenAgain()
		{
			MainForm form = StartUi.Start();
			form.LoadProject(_a);
			ChangeScreen(form);
			List<string> seen = Ui.Answer(() => StartUi.Menu(form, "mnuCloseProject").PerformClick(), DialogResult.No);
			Assert.Equal(new[] { "TORNEVAN|" + AppUtil.GetMessage("ERR_MF_SAVE") }, seen);
			Assert.Null(AppUtil.GetActiveProject());
			Assert.Equal("TORNEVAN", form.Text);
			Assert.False(((Control)StartUi.Get(StartUi.Get(form, "fraProjectContainer"), "_barPane")).Visible);
			Assert.IsType<InitialForm>(StartUi.Screen(form));
			// A start row reads name|path|…, and Alpha, the newest, comes first.
			Assert.StartsWith("Alpha|" + _a + "|", StartUi.StartRows(form)[0]);
			form.Close();
		}

		[Fact]
		public void RecentProjectsNewestFirstKeptAcrossRestartAndOpened()
		{
			MainForm form = StartUi.Start();
			form.LoadProject(_a);
			form.LoadProject(_b);
			StartUi.Menu(form, "mnuCloseProject").PerformClick();
			Assert.Equal(new[] { _b, _a }, StartUi.RecentMenu(form));
			form.Close();

			form = StartUi.Start();
			Assert.Equal(new[] { _b, _a }, StartUi.RecentMenu(form));
			// Entry 1 is Alpha, because Beta was closed last.
			StartUi.Menu(form, "mnuRecentProjects").MenuItems[1].PerformClick();
			Assert.Equal("TORNEVAN - Alpha", form.Text);
			Assert.Equal("Alpha", AppUtil.GetActiveProject().GetProjectFile().ProjectName);
			form.Close();
		}

		[Fact]
		public void DeleteAsksThenRemovesFolderRowAndRecentEntry()
		{
			MainForm form = StartUi.Start();
			form.LoadProject(_a);
			StartUi.Menu(form, "mnuCloseProject").PerformClick();
			Form start = StartUi.Screen(form);
			// Row 1 (Alpha, the newest) is selected.
			List<string> seen = Ui.Answer(() => StartUi.Call(start, "mnuDel_Click"), DialogResult.No);
			Assert.Equal(new[] { "TORNEVAN|" + string.Format(AppUtil.GetMessage("MSG_CONFIRM_PRJ_DEL"), _a) }, seen);
			// Answering No keeps the project file.
			Assert.True(File.Exists(_a));
			Ui.Answer(() => StartUi.Call(start, "mnuDel_Click"), DialogResult.Yes);
			Assert.False(Directory.Exists(Path.GetDirectoryName(_a)));
			Assert.Equal(new[] { "Beta" }, StartUi.StartRows(form).ConvertAll(r => r.Split('|')[0]));
			// Alpha was the only recent entry.
			Assert.Empty(AppUtil.GetConfig().GetRecentProjects());
			form.Close();
		}

		[Fact]
		public void ExitWithChangedScreenAsksCancelKeepsTheProgram()
		{
			MainForm form = StartUi.Start();
			form.LoadProject(_a);
			ChangeScreen(form);
			Assert.Equal(new[] { "TORNEVAN|" + AppUtil.GetMessage("ERR_MF_SAVE") }, Ui.Answer(() => form.LoadProject(_b), DialogResult.Cancel));
			Assert.Equal("TORNEVAN - Alpha", form.Text);
			Assert.Equal(new[] { "TORNEVAN|" + AppUtil.GetMessage("ERR_MF_SAVE") }, Ui.Answer(() => form.Close(), DialogResult.Cancel));
			Assert.False(form.IsDisposed);
			// A Yes whose save fails (SETUP.DA3 can't be written) keeps the program too.
			string setup = Path.Combine(Path.GetDirectoryName(_a), "SETUP.DA3");
			File.Delete(setup);
			// A folder with the file's name makes the save fail.
			Directory.CreateDirectory(setup);
			// The save question, then the failure message answered OK.
			Assert.Equal(2, Ui.Answer(() => form.Close(), DialogResult.Yes, DialogResult.OK).Count);
			Assert.False(form.IsDisposed);
			Ui.Answer(() => form.Close(), DialogResult.No);
			Assert.True(form.IsDisposed);
			// The config written on close still lists Alpha.
			Assert.Contains("path=\"" + _a + "\"", File.ReadAllText(AppUtil.ConfigFilePath));
		}

		[Fact]
		public void RecentListMovesToFrontCapsAndMatchesCaseSensitively()
		{
			Assert.Equal(4, FileManagerUtil.RecentProjectCount);
			string aCase = _a.Replace("Alpha.prj", "ALPHA.prj");
			// Four seeded entries, one of which differs from Alpha's path only in case.
			StartUi.Recent("/x/One.prj", aCase, _a, "/x/Two.prj");
			MainForm form = StartUi.Start();
			form.LoadProject(_a);
			form.LoadProject(_b);
			// A project enters the list when it is replaced. Loading Beta moved Alpha to the front
			// and removed only its exact-case entry.
			Assert.Equal(new[] { _a, "/x/One.prj", aCase, "/x/Two.prj" }, StartUi.RecentMenu(form));
			form.LoadProject(_a);
			// Loading Alpha again moves Beta in front, and the cap of four drops Two.prj.
			Assert.Equal(new[] { _b, _a, "/x/One.prj", aCase }, StartUi.RecentMenu(form));
			form.Close();
		}
	}
}
