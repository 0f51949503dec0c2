using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using FileManager;
using SourceGrid2;
using TORNEVAN;
using Xunit;

namespace Tests
{
	/// <summary>CM (outlook item 1) and BGM (item 2) play lists, through MainForm and the screens.</summary>
	public class PlayListTests : IDisposable
	{
		/// <summary>
		/// There is no Static flag, so Get reaches only instance fields.
		/// </summary>
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		// CM list 003 with two steps, BGM list 502 with one
		private const string SamplePl = "[003]\r\nCOMMENT=MORNING\r\nVOLUME=5\r\nPLAY_001=12\r\nVOL_001=7\r\nBLANK_001=25\r\nPLAY_002=13\r\n"
			+ "[502]\r\nCOMMENT=EVENING\r\nVOLUME=3\r\nPLAY_001=4\r\nVOL_001=6\r\nBLANK_001=0\r\n";
		private MainForm _main;
		private string _plPath;

		/// <summary>
		/// No answers the save prompt, so the project files stay as the test left them.
		/// </summary>
		public void Dispose()
		{
			if (_main != null)
				Ui.Answer(() => _main.Close(), DialogResult.No);
		}

		/// <summary>Opens a project whose DEFAULT.PL holds pl and clicks outlook item (1 CM, 2 BGM).</summary>
		private T Open<T>(string pl, int item) where T : Form
		{
			string dir = Ui.NewWorkDir();
			PADA300Project project = new PADA300Project();
			project.Create("Shop", dir, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileManagerUtil.GetMessage("ID_FOLDER_DEFAULT")));
			project.Close();
			_plPath = Path.Combine(dir, "Shop", "DEFAULT.PL");
			// PL files are read and written as Shift_JIS.
			File.WriteAllText(_plPath, pl, Encoding.GetEncoding("Shift_JIS"));
			_main = new MainForm();
			_main.Show();
			Application.DoEvents();
			_main.LoadProject(Path.Combine(dir, "Shop", "Shop.prj"));
			return Switch<T>(item);
		}

		private T Switch<T>(int item) where T : Form
		{
			((Framework.Controls.OLBar.OLBar)Get(_main, "_outlookBar")).Select(item);
			Application.DoEvents();
			return Get(_main, "_activeForm") as T;
		}

		private static object Get(object o, string field) { return o.GetType().GetField(field, Any).GetValue(o); }
		private static T Get<T>(object o, string field) { return (T)Get(o, field); }

		/// <summary>Clicks a main-menu item, which must be enabled and visible.</summary>
		private void MainMenu(string item)
		{
			MenuItem menuItem = Get<MenuItem>(_main, item);
			Assert.True(menuItem.Enabled && menuItem.Visible, item);
			menuItem.PerformClick();
		}

		/// <summary>Opens the control's context menu (its Popup handler) and clicks item, which must be enabled.</summary>
		private static void Context(Form form, Control owner, string item)
		{
			// OnPopup is protected and is invoked so the menu's Popup handler can set item states
			// before Enabled is checked.
			typeof(Menu).Assembly.GetType("System.Windows.Forms.ContextMenu").GetMethod("OnPopup", Any).Invoke(owner.ContextMenu, new object[] { EventArgs.Empty });
			MenuItem menuItem = Get<MenuItem>(form, item);
			Assert.True(menuItem.Enabled, item);
			menuItem.PerformClick();
		}

		private static string Text(GridVirtual grid, int row, int col) { return grid.GetCell(row, col).GetDisplayText(new Position(row, col)); }

		private static void Mouse(GridVirtual grid, string method, int row, int col, int clicks)
		{
			// The 4,3 offset lands inside the cell, assuming no scrolling. For example, col 2 with
			// widths 40 and 120 gives x = 164.
			int x = 4, y = 3;
			for (int c = 0; c < col; c++) x += grid.Columns[c].Width;
			for (int r = 0; r < row; r++) y += grid.Rows[r].Height;
			typeof(Control).GetMethod(method, Any).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0) });
		}

		private static void Click(GridVirtual grid, int row, int col)
		{
			Mouse(grid, "OnMouseDown", row, col, 1);
			Mouse(grid, "OnMouseUp", row, col, 1);
		}

		/// <summary>
		/// Down/up, down with two clicks, DoubleClick, then up follows the order of a real
		/// double-click.
		/// </summary>
		private static void DoubleClick(GridVirtual grid, int row, int col)
		{
			Click(grid, row, col);
			Mouse(grid, "OnMouseDown", row, col, 2);
			typeof(Control).GetMethod("OnDoubleClick", Any).Invoke(grid, new object[] { EventArgs.Empty });
			Mouse(grid, "OnMouseUp", row, col, 2);
		}

		/// <summary>Double-clicks a name or volume cell (its editor opens), types text and clicks the Id cell.</summary>
		private static void EditCell(GridVirtual grid, int row, int col, string text)
		{
			DoubleClick(grid, row, col);
			foreach (Control c in grid.Controls)
				if (c is TextBox || c is ComboBox) c.Text = text;
			// Clicking the Id cell ends the edit and commits the typed text.
			Click(grid, row, 0);
		}

		/// <summary>An answer for PlayListStepEdit: file number, volume, blank seconds, then OK.</summary>
		private static Action<Form> Step(string fileNo, string vol, int sec)
		{
			return f =>
			{
				Get<ComboBox>(f, "cboFileNo").Text = fileNo;
				Get<ComboBox>(f, "cboFileVol").Text = vol;
				Get<NumericUpDown>(f, "numSec").Value = sec;
				Get<Button>(f, "btnOk").PerformClick();
			};
		}

		/// <summary>An answer for the save dialog: types the file name and clicks Save.</summary>
		private static Action<Form> SaveAs(string file)
		{
			return f =>
			{
				ComboBox name = null;
				Button save = null;
				foreach (Control c in f.Controls)
				{
					// An exact type match skips ComboBox subclasses. The Save button is found by
					// its English label.
					if (c.GetType() == typeof(ComboBox)) name = (ComboBox)c;
					if (c is Button && c.Text == "Save") save = (Button)c;
				}
				name.Text = file;
				save.PerformClick();
			};
		}

		/// <summary>
		/// The CM index is the list number minus 1 (003 is 2). The BGM index is the number minus
		/// 501 (502 is 1).
		/// </summary>
		private static PlayList List(Form screen, int index) { return (PlayList)Get<ArrayList>(screen, "_playList")[index]; }

		private static string Steps(PlayList list)
		{
			StringBuilder sb = new StringBuilder();
			foreach (PlayItem item in list.Tunes) sb.Append(item.PlayNo + "/" + item.Volume + "/" + item.BlankTime + ";");
			return sb.ToString();
		}

		private INIFile ReadBack()
		{
			PlFile file = new PlFile();
			file.Open(_plPath);
			return file.PlayList;
		}

		// ---- CM play lists ----

		[Fact]
		public void CmScreenListsTheProjectLists()
		{
			CMPlayListCreation screen = Open<CMPlayListCreation>(SamplePl, 1);
			GridVirtual grid = screen.grdPlayList;
			// 500 rows are a header plus one row per list, 001 to 499.
			Assert.Equal(500, grid.RowsCount);
			Assert.Equal(new[] { "003", "MORNING", "5", "編集" }, new[] { Text(grid, 3, 0), Text(grid, 3, 1), Text(grid, 3, 2), Text(grid, 3, 3) });
			Assert.Equal(new[] { "", "499" }, new[] { Text(grid, 4, 1), Text(grid, 499, 0) });
			Assert.True(Get<MenuItem>(_main, "mnuPattern").Visible);
			// Leaving the CM screen hides the Pattern menu.
			Switch<Form>(0);
			Assert.False(Get<MenuItem>(_main, "mnuPattern").Visible);
		}

		[Fact]
		public void CmScreenWithoutPlFileShowsLoadError()
		{
			Open<Form>(SamplePl, 0);
			// The PL file is deleted after loading, so only opening the CM screen fails.
			File.Delete(_plPath);
			Assert.Contains("プレイリストを読み込めませんでした", Ui.Answer(() => Switch<CMPlayListCreation>(1), DialogResult.OK)[0]);
		}

		[Fact]
		public void CmInlineEditOfNameAndVolume()
		{
			CMPlayListCreation screen = Open<CMPlayListCreation>(SamplePl, 1);
			EditCell(screen.grdPlayList, 5, 1, "NOON");
			EditCell(screen.grdPlayList, 5, 2, "4");
			Assert.Equal(new[] { "NOON", "4" }, new[] { List(screen, 4).Name, List(screen, 4).Volume });
			Assert.True(screen.IsDirty());
		}

		[Fact]
		public void NameCheckRefusesLongOrNonHalfWidthNames()
		{
			CMPlayListCreation screen = Open<CMPlayListCreation>(SamplePl, 1);
			// "MORNING12" has 9 characters, one over the limit. A refused name leaves the list
			// unchanged.
			Assert.Contains("8文字以内", Ui.Answer(() => EditCell(screen.grdPlayList, 3, 1, "MORNING12"), DialogResult.OK)[0]);
			Assert.Contains("半角英数字と半角カタカナ", Ui.Answer(() => EditCell(screen.grdPlayList, 3, 1, "朝"), DialogResult.OK)[0]);
			Assert.Equal("MORNING", List(screen, 2).Name);
			// Half-width katakana, a space and a colon are accepted, 7 characters in all.
			Assert.Empty(Ui.Answer(() => EditCell(screen.grdPlayList, 3, 1, "ｱｻ 8:00")));
			Assert.Equal("ｱｻ 8:00", List(screen, 2).Name);
			// the editor's OK refuses the same names and keeps the dialog open
			string refused = null;
			bool open = false;
			Ui.Answer(() => screen.SpawnPlayListEdit(3), (Action<Form>)(f =>
			{
				Get<TextBox>(f, "txtPlayListName").Text = "丸";
				refused = Ui.Answer(() => Get<Button>(f, "btnOK").PerformClick(), DialogResult.OK)[0];
				open = f.Visible;
				// No answers the discard prompt that Cancel raises.
				Ui.Answer(() => Get<Button>(f, "btnCancel").PerformClick(), DialogResult.No);
			}));
			Assert.Contains("半角英数字と半角カタカナ", refused);
			Assert.True(open);
			Assert.Equal("ｱｻ 8:00", List(screen, 2).Name);
		}

		[Fact]
		public void CmEditorEditsStepsThroughStepDialog()
		{
			CMPlayListCreation screen = Open<CMPlayListCreation>(SamplePl, 1);
			// The focused row decides which list Pattern > Modify opens.
			screen.grdPlayList.Rows[3].Focus();
			string shown = null;
			Ui.Answer(() => MainMenu("mnuModify"), (Action<Form>)(f =>       // Pattern > Modify
			{
				GridVirtual steps = Get<GridVirtual>(f, "grdTunes");
				// Four rows are the header, two steps and the trailing blank step.
				shown = steps.RowsCount + " " + Text(steps, 1, 1) + " " + Text(steps, 1, 2) + " " + Text(steps, 1, 3);
				// Row 2 is step 2, which becomes CM000150, volume 6, 3 s.
				Ui.Answer(() => DoubleClick(steps, 2, 1), Step("CM000150", "6", 3));
				Click(steps, 1, 1);
				Context(f, steps, "mnuInsert");                 // blank step before step 1
				Ui.Answer(() => Context(f, steps, "mnuModify"), Step("CM000200", "9", 0));
				Click(steps, 2, 1);
				Context(f, steps, "mnuDelete");                 // the old step 1
				Get<Button>(f, "btnOK").PerformClick();
			}));
			Assert.Equal("4 CM000120 7 00:02:500", shown);      // two steps and a blank one
			Assert.Equal("CM000200/9/00:00:000;CM000150/6/00:03:000;", Steps(List(screen, 2)));
			Assert.True(screen.IsDirty());
		}

		[Fact]
		public void CmEditorCutCopyPasteStepsAndClosePrompt()
		{
			CMPlayListCreation screen = Open<CMPlayListCreation>(SamplePl, 1);
			string asked = null;
			Ui.Answer(() => DoubleClick(screen.grdPlayList, 3, 0), (Action<Form>)(f =>
			{
				GridVirtual steps = Get<GridVirtual>(f, "grdTunes");
				Click(steps, 1, 1);
				Context(f, steps, "mnuCopy");
				Click(steps, 3, 1);
				// Pasting onto the blank row appends rather than replaces.
				Context(f, steps, "mnuPaste");                  // onto the blank step: 120 130 120
				Click(steps, 2, 1);
				Context(f, steps, "mnuCut");                    // 120 120
				Click(steps, 1, 1);
				Context(f, steps, "mnuPaste");                  // inserted before: 130 120 120
				// No discards every change, so list 003 stays 120, 130.
				asked = Ui.Answer(() => f.Close(), DialogResult.No)[0];
			}));
			Assert.Contains("変更内容を保存しますか", asked);
			Assert.Equal("CM000120/7/00:02:500;CM000130/8/00:00:000;", Steps(List(screen, 2)));
			Ui.Answer(() => DoubleClick(screen.grdPlayList, 3, 0), (Action<Form>)(f =>
			{
				GridVirtual steps = Get<GridVirtual>(f, "grdTunes");
				Click(steps, 2, 1);
				Context(f, steps, "mnuCut");
				Click(steps, 1, 1);
				Context(f, steps, "mnuPaste");
				Get<TextBox>(f, "txtPlayListName").Text = "MORN2";
				Ui.Answer(() => f.Close(), DialogResult.Yes);
			}));
			Assert.Equal("CM000130/8/00:00:000;CM000120/7/00:02:500;", Steps(List(screen, 2)));
			Assert.Equal("MORN2", List(screen, 2).Name);
		}

		[Fact]
		public void StepLimitRefusesInsertAndPasteAtHundredSteps()
		{
			StringBuilder pl = new StringBuilder("[001]\r\nCOMMENT=FULL\r\nVOLUME=9\r\n");
			// 101 steps are written, but only 100 are loaded.
			for (int i = 1; i <= 101; i++) pl.AppendFormat("PLAY_{0:000}={0}\r\n", i);
			CMPlayListCreation screen = Open<CMPlayListCreation>(pl.ToString(), 1);
			Assert.Equal(100, List(screen, 0).Tunes.Count);
			string rows = null, insert = null, paste = null;
			Ui.Answer(() => DoubleClick(screen.grdPlayList, 1, 0), (Action<Form>)(f =>
			{
				GridVirtual steps = Get<GridVirtual>(f, "grdTunes");
				rows = steps.RowsCount + " ";                   // no blank step after the hundredth
				Click(steps, 1, 1);
				insert = Ui.Answer(() => Context(f, steps, "mnuInsert"), DialogResult.OK)[0];
				Context(f, steps, "mnuCopy");
				paste = Ui.Answer(() => Context(f, steps, "mnuPaste"), DialogResult.OK)[0];
				rows += steps.RowsCount;
				Get<Button>(f, "btnCancel").PerformClick();
			}));
			// Both refusals leave the grid at 101 rows, the header plus 100 steps.
			Assert.Equal("101 101", rows);
			Assert.Contains("100件まで", insert);
			Assert.Contains("100件まで", paste);
		}

		[Fact]
		public void CmCsvExportWritesTheList()
		{
			CMPlayListCreation screen = Open<CMPlayListCreation>(SamplePl, 1);
			string csv = Path.Combine(Path.GetDirectoryName(_plPath), "cm.csv");
			Ui.Answer(() => Click(screen.grdPlayList, 3, 3), (Action<Form>)(f =>  // the edit link
			{
				Ui.Answer(() => Get<Button>(f, "btnExportToCSV").PerformClick(), SaveAs(csv));
				Get<Button>(f, "btnCancel").PerformClick();
			}));
			// The blank time is written with a leading apostrophe.
			Assert.Equal(new[] { "プレイリスト名,MORNING", "出力レベル,5", "ファイル番号,ファイル音量,ブランク時間", "CM000120,7,'00:02:500", "CM000130,8,'00:00:000" },
				File.ReadAllLines(csv, Encoding.GetEncoding("Shift_JIS")));
		}

		[Fact]
		public void CmCutCopyPasteAndDeleteWholeLists()
		{
			CMPlayListCreation screen = Open<CMPlayListCreation>(SamplePl, 1);
			GridVirtual grid = screen.grdPlayList;
			Click(grid, 3, 0);
			Context(screen, grid, "mnuCopy");
			Click(grid, 5, 0);
			// List 005 receives both the name and the two steps of 003.
			Context(screen, grid, "mnuPaste");                  // empty row: no question
			Assert.Equal("MORNING/2", List(screen, 4).Name + "/" + List(screen, 4).Tunes.Count);
			EditCell(grid, 5, 1, "OTHER");
			Click(grid, 5, 0);
			// Edit menu paste over a filled list asks through MessageBoxEx: No skips, Yes replaces
			string asked = null;
			Ui.Answer(() => MainMenu("mnuPaste"), (Action<Form>)(f => { asked = ((MessageBoxEx)f).Message; f.DialogResult = DialogResult.No; }));
			// The question names the target list, 005.
			Assert.Contains("005", asked);
			Assert.Equal("OTHER", List(screen, 4).Name);
			string box = null;
			Ui.Answer(() => MainMenu("mnuPaste"), (Action<Form>)(f => { box = f.GetType().Name; f.DialogResult = DialogResult.Yes; }));
			Assert.Equal("MessageBoxEx/MORNING", box + "/" + List(screen, 4).Name);
			Click(grid, 3, 0);
			MainMenu("mnuCut");
			// Cut leaves list 003 empty instead of removing the row.
			Assert.Equal("", List(screen, 2).Name);
			Click(grid, 7, 0);
			MainMenu("mnuPaste");
			Assert.Equal("MORNING", List(screen, 6).Name);
			Ui.Answer(() => Context(screen, grid, "mnuDelete"), DialogResult.Yes);
			Assert.Equal("/0", List(screen, 6).Name + "/" + List(screen, 6).Tunes.Count);
			Assert.True(screen.IsDirty());
		}

		[Fact]
		public void CmSaveWritesCmSectionsAndKeepsBgm()
		{
			CMPlayListCreation screen = Open<CMPlayListCreation>(SamplePl, 1);
			EditCell(screen.grdPlayList, 3, 1, "AM");
			// Editing an empty list creates it with the name P plus its number.
			EditCell(screen.grdPlayList, 10, 2, "2");
			MainMenu("mnuSave");
			INIFile ini = ReadBack();
			// Only non-empty lists are written. The BGM section 502 survives a CM save.
			Assert.Equal(new[] { "003", "010", "502" }, ini.GetCategories());
			// Step 2's missing VOL and BLANK are written out as 8 and 0.
			Assert.Equal(new[] { "AM", "5", "12", "7", "25", "13", "8", "0" },
				new[] { "COMMENT", "VOLUME", "PLAY_001", "VOL_001", "BLANK_001", "PLAY_002", "VOL_002", "BLANK_002" }.Select(k => ini.GetValue("003", k)));
			Assert.Equal("P010/2", ini.GetValue("010", "COMMENT") + "/" + ini.GetValue("010", "VOLUME"));
			Assert.Equal(new[] { "EVENING", "3", "4", "6", "0" }, new[] { "COMMENT", "VOLUME", "PLAY_001", "VOL_001", "BLANK_001" }.Select(k => ini.GetValue("502", k)));
			// Reopening the screen rereads the saved file.
			screen = Switch<CMPlayListCreation>(1);
			Assert.Equal("AM/P010/2", Text(screen.grdPlayList, 3, 1) + "/" + Text(screen.grdPlayList, 10, 1) + "/" + Text(screen.grdPlayList, 10, 2));
		}

		// ---- BGM play lists ----

		[Fact]
		public void BgmScreenListsAndEditsLists501To999()
		{
			BGMPlayListCreation screen = Open<BGMPlayListCreation>(SamplePl, 2);
			GridVirtual grid = screen.grdPlayList;
			Assert.Equal(500, grid.RowsCount);
			// BGM row r shows list 500 + r, so row 1 is 501 and row 499 is 999.
			Assert.Equal(new[] { "501", "502", "EVENING", "3", "999" }, new[] { Text(grid, 1, 0), Text(grid, 2, 0), Text(grid, 2, 1), Text(grid, 2, 2), Text(grid, 499, 0) });
			Assert.True(Get<MenuItem>(_main, "mnuPattern").Visible);
			EditCell(grid, 4, 1, "ﾖﾙ");
			EditCell(grid, 4, 2, "1");
			Assert.Contains("8文字以内", Ui.Answer(() => EditCell(grid, 2, 1, "EVENING12"), DialogResult.OK)[0]);
			Assert.Equal(new[] { "ﾖﾙ", "1", "EVENING" }, new[] { List(screen, 3).Name, List(screen, 3).Volume, List(screen, 1).Name });
		}

		[Fact]
		public void BgmEditorEditsSteps()
		{
			BGMPlayListCreation screen = Open<BGMPlayListCreation>(SamplePl, 2);
			screen.grdPlayList.Rows[2].Focus();
			string asked = null;
			Ui.Answer(() => MainMenu("mnuModify"), (Action<Form>)(f =>       // Pattern > Modify
			{
				GridVirtual steps = Get<GridVirtual>(f, "grdTunes");
				// Row 2 is the blank step after 502's single BG000040 step.
				Ui.Answer(() => DoubleClick(steps, 2, 1), Step("BG007000", "5", 1));   // fill the blank step
				Click(steps, 1, 1);
				Context(f, steps, "mnuInsert");
				Ui.Answer(() => Context(f, steps, "mnuModify"), Step("BG009990", "10", 0));
				Click(steps, 2, 1);
				Context(f, steps, "mnuCopy");
				Click(steps, 4, 1);
				Context(f, steps, "mnuPaste");                  // 999 40 700 40
				Click(steps, 3, 1);
				Context(f, steps, "mnuCut");                    // 999 40 40
				Click(steps, 1, 1);
				Context(f, steps, "mnuDelete");                 // 40 40
				Click(steps, 2, 1);
				Context(f, steps, "mnuPaste");                  // 40 700 40
				asked = Ui.Answer(() => f.Close(), DialogResult.Yes)[0];
			}));
			Assert.Contains("変更内容を保存しますか", asked);
			// BG000040 keeps 502's VOL_001 of 6 and BLANK_001 of 0 through copy and cut.
			Assert.Equal("BG000040/6/00:00:000;BG007000/5/00:01:000;BG000040/6/00:00:000;", Steps(List(screen, 1)));
		}

		[Fact]
		public void BgmStepFileNumbersAreBg00nnn0AndSaveAsTheNumber()
		{
			BGMPlayListCreation screen = Open<BGMPlayListCreation>(SamplePl, 2);
			string shown = null, offered = null;
			Ui.Answer(() => DoubleClick(screen.grdPlayList, 2, 0), (Action<Form>)(f =>
			{
				GridVirtual steps = Get<GridVirtual>(f, "grdTunes");
				shown = Text(steps, 1, 1);
				Ui.Answer(() => DoubleClick(steps, 1, 1), (Action<Form>)(s =>
				{
					ComboBox numbers = Get<ComboBox>(s, "cboFileNo");
					// Item n is BG plus n × 10 padded to six digits, so item 998 (the 999th) is
					// BG009990.
					offered = numbers.Items.Count + " " + numbers.Items[0] + " " + numbers.Items[998];
					Step("BG009990", "6", 0)(s);
				}));
				Get<Button>(f, "btnOK").PerformClick();
			}));
			MainMenu("mnuSave");
			Assert.Equal("BG000040", shown);
			Assert.Equal("999 BG000010 BG009990", offered);
			// The file is saved as the plain number, BG009990 becoming 999.
			Assert.Equal("999", ReadBack().GetValue("502", "PLAY_001"));
		}

		[Fact]
		public void BgmCsvExportWritesTheList()
		{
			BGMPlayListCreation screen = Open<BGMPlayListCreation>(SamplePl, 2);
			string csv = Path.Combine(Path.GetDirectoryName(_plPath), "bgm.csv");
			Ui.Answer(() => DoubleClick(screen.grdPlayList, 2, 0), (Action<Form>)(f =>
			{
				Ui.Answer(() => Get<Button>(f, "btnExportToCSV").PerformClick(), SaveAs(csv));
				Get<Button>(f, "btnCancel").PerformClick();
			}));
			Assert.Equal(new[] { "プレイリスト名,EVENING", "出力レベル,3", "ファイル番号,ファイル音量,ブランク時間", "BG000040,6,'00:00:000" },
				File.ReadAllLines(csv, Encoding.GetEncoding("Shift_JIS")));
		}

		[Fact]
		public void BgmCutCopyPasteAndDeleteWholeLists()
		{
			BGMPlayListCreation screen = Open<BGMPlayListCreation>(SamplePl, 2);
			GridVirtual grid = screen.grdPlayList;
			Click(grid, 2, 0);
			MainMenu("mnuCopy");
			Click(grid, 1, 0);
			Context(screen, grid, "mnuPaste");
			Assert.Equal("EVENING", List(screen, 0).Name);
			Click(grid, 2, 0);
			Context(screen, grid, "mnuCut");
			Assert.Equal("", List(screen, 1).Name);
			Click(grid, 1, 0);
			string asked = null;
			// 501 is filled, so pasting asks. Cancel leaves it as it was.
			Ui.Answer(() => Context(screen, grid, "mnuPaste"), (Action<Form>)(f => { asked = ((MessageBoxEx)f).Message; f.DialogResult = DialogResult.Cancel; }));
			Assert.Contains("501", asked);
			Ui.Answer(() => Context(screen, grid, "mnuDelete"), DialogResult.Yes);
			Assert.Equal("/0", List(screen, 0).Name + "/" + List(screen, 0).Tunes.Count);
		}

		[Fact]
		public void BgmSaveWritesBgmSectionsAndKeepsCm()
		{
			BGMPlayListCreation screen = Open<BGMPlayListCreation>(SamplePl, 2);
			EditCell(screen.grdPlayList, 2, 1, "PM");
			EditCell(screen.grdPlayList, 20, 2, "0");
			MainMenu("mnuSave");
			INIFile ini = ReadBack();
			// List 520 is created by the volume edit. CM list 003 is kept unchanged.
			Assert.Equal(new[] { "003", "502", "520" }, ini.GetCategories());
			Assert.Equal(new[] { "PM", "3", "4", "6", "0" }, new[] { "COMMENT", "VOLUME", "PLAY_001", "VOL_001", "BLANK_001" }.Select(k => ini.GetValue("502", k)));
			Assert.Equal("P520/0", ini.GetValue("520", "COMMENT") + "/" + ini.GetValue("520", "VOLUME"));
			Assert.Equal(new[] { "MORNING", "5", "12", "7", "25", "13" }, new[] { "COMMENT", "VOLUME", "PLAY_001", "VOL_001", "BLANK_001", "PLAY_002" }.Select(k => ini.GetValue("003", k)));
		}
	}
}
