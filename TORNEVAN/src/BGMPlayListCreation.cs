namespace TORNEVAN
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using System.Xml.Serialization;

	using ErrorLogger;
	using SourceGrid2;
	using SourceGrid2.Cells;
	using SourceGrid2.Cells.Virtual;
	using SourceGrid2.Cells.Real;
	using SourceGrid2.DataModels;

	using FileManager;

	/// <summary>
	/// Summary description for BGMPlayListCreation.
	/// </summary>
	public class BGMPlayListCreation : CommonForm
	{
		public static string DefaultPLVolume = "9";
		public static string DefaultStepVolume = "8";
		public static int  MaxPlStepVolume = 10;
		public static int  MinPlStepVolume = 0;
		public static string DefaultBlankTime = "0";
		public static string DefaultBlankTimeClk = "00:00:000";
		public const int    MaxPlVolume = 9;
		public const int    MinPlVolume = 0;

		public static int MaxBGMFiles = 999;
		public static string FileNumFmt = "BG00{0:000}0";
		private const int  PlayListColumnsCount = 4;
		public const string PlNameFmt = "P{0:000}";

		// public members

		public GridVirtual grdPlayList;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.ContextMenu mnuPlayList;
		private System.Windows.Forms.MenuItem mnuCut;
		private System.Windows.Forms.MenuItem mnuDelete;

		// private members

		private ArrayList _playList;
		private PlFile 	  _playListFile;
		
		private BGMPlayListEdit _playListEditWnd;

		private BGMPlayListColumnHeaderTemplate [] 	 _columnsHeader;
		private CellVirtual [] _columnsData;

		private SourceGrid2.VisualModels.Common _altRowModel;
		private SourceGrid2.VisualModels.Common _normalLinkModel;
		private SourceGrid2.VisualModels.Common _altLinkModel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
		
		private System.Windows.Forms.MenuItem mnuCopy;
		private System.Windows.Forms.MenuItem mnuPaste;
		private System.Windows.Forms.MenuItem mnuModify;
		private ArrayList _clipBoard;

		public BGMPlayListCreation(Framework.Controls.Frame wFrame)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The capacity matches the 499 playlist ids from 501 to 999.
			_playList = new ArrayList(499);
			
			_altRowModel = new SourceGrid2.VisualModels.Common(false);
			_normalLinkModel = new SourceGrid2.VisualModels.Common(false);
			_altLinkModel = new SourceGrid2.VisualModels.Common(false);
			
			_altRowModel.BackColor = Color.FromArgb(237, 243, 254);
			
			_normalLinkModel.Font = new Font(System.Drawing.FontFamily.GenericSansSerif,8, System.Drawing.FontStyle.Underline);
			_normalLinkModel.ForeColor = Color.Blue;

			_altLinkModel = (SourceGrid2.VisualModels.Common) _normalLinkModel.Clone();
			_altLinkModel.BackColor = Color.FromArgb(237, 243, 254);

			_clipBoard = new ArrayList();
			_playListEditWnd = null;
			_playListFile = null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BGMPlayListCreation));
			this.grdPlayList = new SourceGrid2.GridVirtual();
			this.mnuPlayList = new System.Windows.Forms.ContextMenu();
			this.mnuCut = new System.Windows.Forms.MenuItem();
			this.mnuCopy = new System.Windows.Forms.MenuItem();
			this.mnuPaste = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.mnuModify = new System.Windows.Forms.MenuItem();
			this.lblTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// grdPlayList
			// 
			this.grdPlayList.AccessibleDescription = resources.GetString("grdPlayList.AccessibleDescription");
			this.grdPlayList.AccessibleName = resources.GetString("grdPlayList.AccessibleName");
			this.grdPlayList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdPlayList.Anchor")));
			this.grdPlayList.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdPlayList.AutoScrollMargin")));
			this.grdPlayList.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdPlayList.AutoScrollMinSize")));
			this.grdPlayList.AutoSizeMinHeight = 10;
			this.grdPlayList.AutoSizeMinWidth = 10;
			this.grdPlayList.AutoStretchColumnsToFitWidth = false;
			this.grdPlayList.AutoStretchRowsToFitHeight = false;
			this.grdPlayList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdPlayList.BackgroundImage")));
			this.grdPlayList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdPlayList.ContextMenu = this.mnuPlayList;
			this.grdPlayList.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdPlayList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdPlayList.Dock")));
			this.grdPlayList.Enabled = ((bool)(resources.GetObject("grdPlayList.Enabled")));
			this.grdPlayList.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdPlayList.Font = ((System.Drawing.Font)(resources.GetObject("grdPlayList.Font")));
			this.grdPlayList.GridToolTipActive = true;
			this.grdPlayList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdPlayList.ImeMode")));
			this.grdPlayList.Location = ((System.Drawing.Point)(resources.GetObject("grdPlayList.Location")));
			this.grdPlayList.Name = "grdPlayList";
			this.grdPlayList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdPlayList.RightToLeft")));
			this.grdPlayList.Size = ((System.Drawing.Size)(resources.GetObject("grdPlayList.Size")));
			this.grdPlayList.SpecialKeys = SourceGrid2.GridSpecialKeys.Arrows | SourceGrid2.GridSpecialKeys.Tab | SourceGrid2.GridSpecialKeys.PageDownUp;
			this.grdPlayList.TabIndex = ((int)(resources.GetObject("grdPlayList.TabIndex")));
			this.grdPlayList.Text = resources.GetString("grdPlayList.Text");
			this.grdPlayList.Visible = ((bool)(resources.GetObject("grdPlayList.Visible")));
			this.grdPlayList.GettingCell += new PositionEventHandler(this.grdPlayList_GettingCell);
			// 
			// mnuPlayList
			// 
			this.mnuPlayList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuCut,
																						 this.mnuCopy,
																						 this.mnuPaste,
																						 this.mnuDelete,
																						 this.mnuModify});
			this.mnuPlayList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuPlayList.RightToLeft")));
			this.mnuPlayList.Popup += new System.EventHandler(this.mnuPlayList_Popup);
			// 
			// mnuCut
			// 
			this.mnuCut.Enabled = ((bool)(resources.GetObject("mnuCut.Enabled")));
			this.mnuCut.Index = 0;
			this.mnuCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCut.Shortcut")));
			this.mnuCut.ShowShortcut = ((bool)(resources.GetObject("mnuCut.ShowShortcut")));
			this.mnuCut.Text = resources.GetString("mnuCut.Text");
			this.mnuCut.Visible = ((bool)(resources.GetObject("mnuCut.Visible")));
			this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
			// 
			// mnuCopy
			// 
			this.mnuCopy.Enabled = ((bool)(resources.GetObject("mnuCopy.Enabled")));
			this.mnuCopy.Index = 1;
			this.mnuCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCopy.Shortcut")));
			this.mnuCopy.ShowShortcut = ((bool)(resources.GetObject("mnuCopy.ShowShortcut")));
			this.mnuCopy.Text = resources.GetString("mnuCopy.Text");
			this.mnuCopy.Visible = ((bool)(resources.GetObject("mnuCopy.Visible")));
			this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
			// 
			// mnuPaste
			// 
			this.mnuPaste.Enabled = ((bool)(resources.GetObject("mnuPaste.Enabled")));
			this.mnuPaste.Index = 2;
			this.mnuPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuPaste.Shortcut")));
			this.mnuPaste.ShowShortcut = ((bool)(resources.GetObject("mnuPaste.ShowShortcut")));
			this.mnuPaste.Text = resources.GetString("mnuPaste.Text");
			this.mnuPaste.Visible = ((bool)(resources.GetObject("mnuPaste.Visible")));
			this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
			// 
			// mnuDelete
			// 
			this.mnuDelete.Enabled = ((bool)(resources.GetObject("mnuDelete.Enabled")));
			this.mnuDelete.Index = 3;
			this.mnuDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDelete.Shortcut")));
			this.mnuDelete.ShowShortcut = ((bool)(resources.GetObject("mnuDelete.ShowShortcut")));
			this.mnuDelete.Text = resources.GetString("mnuDelete.Text");
			this.mnuDelete.Visible = ((bool)(resources.GetObject("mnuDelete.Visible")));
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// mnuModify
			// 
			this.mnuModify.Enabled = ((bool)(resources.GetObject("mnuModify.Enabled")));
			this.mnuModify.Index = 4;
			this.mnuModify.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuModify.Shortcut")));
			this.mnuModify.ShowShortcut = ((bool)(resources.GetObject("mnuModify.ShowShortcut")));
			this.mnuModify.Text = resources.GetString("mnuModify.Text");
			this.mnuModify.Visible = ((bool)(resources.GetObject("mnuModify.Visible")));
			this.mnuModify.Click += new System.EventHandler(this.mnuModify_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.AccessibleDescription = resources.GetString("lblTitle.AccessibleDescription");
			this.lblTitle.AccessibleName = resources.GetString("lblTitle.AccessibleName");
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTitle.Anchor")));
			this.lblTitle.AutoSize = ((bool)(resources.GetObject("lblTitle.AutoSize")));
			this.lblTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTitle.Dock")));
			this.lblTitle.Enabled = ((bool)(resources.GetObject("lblTitle.Enabled")));
			this.lblTitle.Font = ((System.Drawing.Font)(resources.GetObject("lblTitle.Font")));
			this.lblTitle.Image = ((System.Drawing.Image)(resources.GetObject("lblTitle.Image")));
			this.lblTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTitle.ImageAlign")));
			this.lblTitle.ImageIndex = ((int)(resources.GetObject("lblTitle.ImageIndex")));
			this.lblTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTitle.ImeMode")));
			this.lblTitle.Location = ((System.Drawing.Point)(resources.GetObject("lblTitle.Location")));
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTitle.RightToLeft")));
			this.lblTitle.Size = ((System.Drawing.Size)(resources.GetObject("lblTitle.Size")));
			this.lblTitle.TabIndex = ((int)(resources.GetObject("lblTitle.TabIndex")));
			this.lblTitle.Text = resources.GetString("lblTitle.Text");
			this.lblTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTitle.TextAlign")));
			this.lblTitle.Visible = ((bool)(resources.GetObject("lblTitle.Visible")));
			// 
			// BGMPlayListCreation
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.grdPlayList);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "BGMPlayListCreation";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.BGMPlayListCreation_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Loading and Setting up Playlist
		//***********************************
		// Loading and Setting up Playlist
		//***********************************
		private void BGMPlayListCreation_Load(object sender, System.EventArgs e)
		{
			try
			{
				mnuModify.Text = AppUtil.GetMessage ("ID_MNU_EDIT"); 
				mnuCopy.Text = AppUtil.GetMessage ("ID_MNU_COPY"); 
				mnuPaste.Text = AppUtil.GetMessage ("ID_MNU_PASTE"); 
				mnuCut.Text = AppUtil.GetMessage ("ID_MNU_CUT"); 
				mnuDelete.Text = AppUtil.GetMessage ("ID_MNU_DELETE"); 

				DirtyForm = false;
				ImeMode = ImeMode.KatakanaHalf;
				InputLanguageChanged += new InputLanguageChangedEventHandler(InputLanguageChange);
				grdPlayList.Selection.SelectionChange += new SelectionChangeEventHandler(Selection_SelectionChange);

				Cursor.Current = Cursors.WaitCursor;
				SetStatusBarText("ID_OCM_BUSY");

				lblTitle.BackColor= System.Drawing.Color.FromArgb(231, 237, 246);

				// Without a playlist file, the form closes straight away.
				if(!IsPLFileAvailable())
				{
					MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_FILENOTFOUND"), AppUtil.ApplicationName,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					Close();
					return;
				}

				// IsPLFileEmpty rereads the file before this check. An empty file gives 499 blank
				// playlists; otherwise each missing id becomes a blank entry.
				if(IsPLFileEmpty())
					CreateBlankPlayLists();
				else
					LoadPlayListInfo();
				
				SetupPlayListView();
				
				AppUtil.GetMainForm().IsPatternShow(true);

				AppUtil.GetMainForm().DisableEditMenu(true);
				AppUtil.GetMainForm().DisablePasteMenu();
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE, ex.Message);
				MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_LOAD"), AppUtil.ApplicationName,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				SetStatusBarText("ID_PL_DEFAULT_SBAR");
				Cursor.Current = Cursors.Default;
				Refresh();
			}
		}

		private void grdPlayList_GettingCell(object sender, PositionEventArgs e)
		{
			try
			{
				//Header
				if (e.Position.Row == 0)
				{
					// In the virtual grid, one template per column serves every row. Row 0 gets
					// the header template and all other rows get the data template.
					e.Cell = _columnsHeader[e.Position.Column];
				}
				else
				{
					e.Cell = _columnsData[e.Position.Column];
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, AppUtil.ApplicationName,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region Playlist Button Press Handler
		//***********************************
		// Playlist Button Press Handler
		//***********************************

		private void Selection_SelectionChange(object sender, SourceGrid2.SelectionChangeEventArgs e)
		{
			if (e.Range.RowsCount == 0) 
				return;
			
			bool isEmptyPlaylistsOnly = true;
		    int plRow = e.Range.Start.Row;

			// Row 0 is the header and maps to no playlist, while row n maps to index n - 1.
			for(; plRow <= e.Range.End.Row; plRow++)
			{
				if(plRow > 0)
				{
					PlayList plComp = (PlayList)_playList[plRow-1];

					if(IsEmptyPlayList(plComp) == false)
					{
						isEmptyPlaylistsOnly = false;
						break;
					}
				}
			}

			// The edit items are enabled when at least one selected playlist holds data.
			if(isEmptyPlaylistsOnly)
				EnableEditMenuItems(false);
			else
				EnableEditMenuItems(true);
		}
		
		private void mnuModify_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(IsSelectedRows())
					SpawnPlayListEdit(grdPlayList.FocusRow.Index);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_MODIFY"), AppUtil.ApplicationName, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLog.Write(LogType.FILE, ex.Message);
			}
		}

		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				SetStatusBarText("ID_BUSY");

				// This is blocked while a name or volume cell is being edited, and when every
				// selected playlist is already empty.
				if(IsSelectedRows() && SelectedRowsContainsData() && IsCellEditing() == false)
				{
					if(MessageBox.Show(this, AppUtil.GetMessage("MSG_PL_DELETE_CONFIRM"), AppUtil.ApplicationName,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						DeleteSelectedPlayLists();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_CLEAR"), AppUtil.ApplicationName,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLog.Write(LogType.FILE, ex.Message);
			}
			finally
			{
				SetStatusBarText("ID_PL_DEFAULT_SBAR");
				Cursor.Current = Cursors.Default;
				RefreshPlayListView();
			}
		}

		private void mnuCut_Click(object sender, System.EventArgs e)
		{
			CutSelection();
			RefreshPlayListView();
		}

		private void mnuCopy_Click(object sender, System.EventArgs e)
		{
			CopySelection();
		}

		private void mnuPaste_Click(object sender, System.EventArgs e)
		{
			UpdateSelectedPlayLists();
		}

		protected void mnuPlayList_Popup(object sender, System.EventArgs e)
		{
			// The menu state is recomputed each time the context menu opens.
			if(IsValidClipboardForPaste())
				mnuPaste.Enabled = true;
			else
				mnuPaste.Enabled = false;

			mnuCut.Enabled = false;
			mnuCopy.Enabled = false;
			mnuDelete.Enabled = false;
			if(IsSelectedRows() && SelectedRowsContainsData())
			{
				mnuCut.Enabled = true;
				mnuCopy.Enabled = true;
				mnuDelete.Enabled = true;
			}
		}

		#endregion

		#region Input Language Handler
		//***********************************
		// Input Language Handler
		//***********************************
		private void InputLanguageChange(object sender, InputLanguageChangedEventArgs e)
		{
			// Switching the input language to Japanese restores half-width katakana input,
			// matching the mode set on load.
			if (e.InputLanguage.Culture.TwoLetterISOLanguageName.Equals("ja")) 
			{
				ImeMode = ImeMode.KatakanaHalf;
			}
		}
		#endregion
		
		#region Toolbar Menu Handlers
		//***********************************
		// Toolbar Menu Handlers
		//***********************************
		protected override bool OnSave()
		{
			try
			{
				// Cells are taken out of edit mode first, so the grid is not left editing while
				// the list is written.
				StopEditing();
				SetStatusBarText("ID_BUSY");
				Cursor.Current = Cursors.WaitCursor;
				SavePlayList();
				// This is only reached if SavePlayList did not throw, so a failed save leaves the
				// form dirty.
				DirtyForm = false;
				RefreshPlayListView();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_SAVE"), AppUtil.ApplicationName, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLog.Write(LogType.FILE, ex.Message);
				return false;
			}
			finally
			{
				SetStatusBarText("ID_PL_DEFAULT_SBAR");
				Cursor.Current = Cursors.Default;
			}
			
			return true;
		}

		protected override void OnClose()
		{
			DirtyForm = false;
			_playList.Clear();
			AppUtil.GetMainForm().IsPatternShow(false);
			// Undoes the main menu state set on load.
			AppUtil.GetMainForm().EnablePasteMenu();
			Close();
		}

		protected override bool OnIsDirty()
		{
			return DirtyForm;
		}
		
		protected override void OnModify()
		{
			try
			{
				if(IsSelectedRows())
					SpawnPlayListEdit(grdPlayList.FocusRow.Index);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_MODIFY"), AppUtil.ApplicationName, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLog.Write(LogType.FILE, ex.Message);
			}
		}

		protected override void OnCopy()
		{
			CopySelection();
		}

		protected override void OnCut()
		{
			CutSelection();
		}

		protected override void OnPaste()
		{
			UpdateSelectedPlayLists();
		}
		#endregion

		#region Common methods
		//***********************
		// Common methods
		//***********************
		private void EnableEditMenuItems(bool isEnable)
		{
			EnableContextMenuItems(isEnable);
			AppUtil.GetMainForm().DisableEditMenu(!isEnable);
			UpdatePasteStatus();
		}

		private void EnableContextMenuItems(bool isEnable)
		{
			mnuCut.Enabled = isEnable;
			mnuCopy.Enabled = isEnable;
			mnuDelete.Enabled = isEnable;
		}
		
		private void StopEditing()
		{
			Position curPos = grdPlayList.FocusCellPosition;
			
			if(curPos.Row > 0)
			{
				SourceGrid2.Cells.ICellVirtual cell = grdPlayList.GetCell(curPos.Row, BGMPlayListCellTemplate.ColIndexName);
			
				if(cell.IsEditing(new Position(curPos.Row, BGMPlayListCellTemplate.ColIndexName)))
					cell.EndEdit(false);
				
				cell = grdPlayList.GetCell(curPos.Row, BGMPlayListCellTemplate.ColIndexVolume);

				if(cell.IsEditing(new Position(curPos.Row, BGMPlayListCellTemplate.ColIndexVolume)))
					cell.EndEdit(false);
			}
		}

		private void UpdateSelectedPlayLists()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				SetStatusBarText("ID_BUSY");

					if(IsValidClipboardForPaste() && IsSelectedRows() && IsCellEditing() == false)
					{
						PastePlayListsFromClipBoard();
					}
				
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_PASTE"), AppUtil.ApplicationName, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLog.Write(LogType.FILE, ex.Message);
			}
			finally
			{
				SetStatusBarText("ID_PL_DEFAULT_SBAR");
				Cursor.Current = Cursors.Default;
				RefreshPlayListView();
			}
		}
		
		private void CutSelection()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				SetStatusBarText("ID_BUSY");

				if(IsSelectedRows() && SelectedRowsContainsData() && IsCellEditing() == false)
				{
					CopySelectedPlayListsToClipBoard();
					DeleteSelectedPlayLists();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_CUT"), AppUtil.ApplicationName, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLog.Write(LogType.FILE, ex.Message);
			}
			finally
			{
				SetStatusBarText("ID_PL_DEFAULT_SBAR");
				Cursor.Current = Cursors.Default;
			}
		}

		private void CopySelection()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				SetStatusBarText("ID_BUSY");

				if(IsSelectedRows() && SelectedRowsContainsData() && IsCellEditing() == false)
				{
					CopySelectedPlayListsToClipBoard();
				}
				
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_COPY"), AppUtil.ApplicationName, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLog.Write(LogType.FILE, ex.Message);
			}
			finally
			{
				// The main paste menu follows the clipboard count, even when copying failed.
				if(_clipBoard.Count == 0)
					AppUtil.GetMainForm().DisablePasteMenu();
				else
					AppUtil.GetMainForm().EnablePasteMenu();

				Cursor.Current = Cursors.Default;
				SetStatusBarText("ID_PL_DEFAULT_SBR");
			}
		}

		private void EraseDataFromPlayList(int index)
		{
			PlayList obj = (PlayList)_playList[index];

			obj.Name = string.Empty;
			obj.Volume = string.Empty;
			obj.Tunes.Clear();
		}
		
		private bool IsEmptyPlayList(PlayList checkPlayList)
		{
			bool isEmpty = true;

			if(checkPlayList != null)
			{
				// Null counts as empty. Otherwise Name and Volume must not be null, since their
				// Length is read.
				if(checkPlayList.Name.Length > 0)
					isEmpty = false;
				else if(checkPlayList.Volume.Length > 0)
					isEmpty = false;
				else if(checkPlayList.Tunes.Count != 0)
					isEmpty = false;
			}
			
			return isEmpty;
		}

		private void CopySelectedPlayListsToClipBoard()
		{
			_clipBoard.Clear();
			
			Range area = grdPlayList.Selection.GetRange();
			
			for(int plNo = area.Start.Row; plNo <= area.End.Row; plNo++)
			{
				if(plNo > 0)
				{
					PlayList selectedPL = (PlayList)_playList[plNo-1];

					// Empty playlists are left off the clipboard, so a paste fills consecutive
					// rows. Copying 501 and 503 with 502 empty pastes into two adjacent rows.
					if(IsEmptyPlayList(selectedPL) == false)
					{
						PlayList newPLForCB = new PlayList(selectedPL);
						_clipBoard.Add(newPLForCB);
					}
				}
			}
		}
		
		private bool IsSelectedRows()
		{
			if(grdPlayList.Selection.SelectedRows.Length == 0)
				return false;

			return true;
		}

		private void PastePlayListsFromClipBoard()
		{
			// Grid row 0 is the header, so the first selected row minus one is the list index. A
			// selection that starts on the header starts at index 0.
			int curRow = grdPlayList.Selection.GetRange().Start.Row - 1;

			if(curRow < 0)
				curRow = 0;

			if(grdPlayList.Selection.SelectedRows.Length == 0)
				return;
			
			bool isReplaceAll = false;
			int cbIndex = 0;

			try
			{
				for(; cbIndex < _clipBoard.Count; cbIndex++)
				{
					// Null entries are skipped without moving to the next target row.
					if(_clipBoard[cbIndex] == null)
						continue;
					
					PlayList curStepOnClipBoard = (PlayList)_clipBoard[cbIndex];
			    
					// Pasting stops at the last playlist, and any clipboard entries beyond it are
					// dropped.
					if(curRow >= _playList.Count)
						break;

					PlayList curStepInGrid = (PlayList)_playList[curRow];
					grdPlayList.Rows[curRow+1].Focus(); 
					grdPlayList.Rows[curRow+1].Select = true;

					if(!IsEmptyPlayList(curStepInGrid) && !isReplaceAll)
					{
						// curRow is a list index, so adding 501 gives the playlist id shown to the
						// user. Index 0 is reported as 501.
						DialogResult ret = MessageBoxEx.Show(this, 
							string.Format(AppUtil.GetMessage("MSG_PL_PASTE_REPLACE"), curRow + 501), 
							AppUtil.ApplicationName);
						
						if(ret == DialogResult.Cancel)
							break;

						// No skips this target row and also the current clipboard entry, since the
						// loop advances cbIndex too. The entry is not retried on the next row.
						if(ret == DialogResult.No)
						{
							curRow++;
							continue;
						}

						// OK turns on replace-all, so no further prompts appear for the remaining
						// entries. Yes falls through and replaces only this row.
						if(ret == DialogResult.OK)
							isReplaceAll = true;
					}

					CopyPlayList(curStepOnClipBoard, curStepInGrid);

					if(!DirtyForm)
						DirtyForm = true;

					curRow++;
				}
		  
				if(DirtyForm)
					AppUtil.GetMainForm().HasProjectChanged = true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// curRow has already moved past the last row handled, so curRow - 1 is that row.
				// If nothing was handled at index 0, this is -1 and the update is skipped.
				UpdateMenuItemStatusOfPlayList(curRow-1);
				UpdatePasteStatus();
			}
		}

		private void CopyPlayList(PlayList src, PlayList dest)
		{
			dest.Name = src.Name;
			dest.Volume = src.Volume;
			CopySteps(src.Tunes, dest.Tunes);
		}

		private bool IsValidClipboardForPaste()
		{
			// At least one of the ClipBoard Array is Non-Null so we just check the count
			//
			if(_clipBoard.Count > 0 ) return true;

			return false;
		}

		private void DeleteSelectedPlayLists()
		{
			Range area = grdPlayList.Selection.GetRange();
			int start = area.Start.Row;
			int end = area.End.Row;
			
			try
			{
				grdPlayList.Redraw = false;
				bool isDeleted = false;

				for(int plNo = start; plNo <= end; plNo++)
				{
					if(plNo > 0)
					{
						// Entries are erased, never removed, so the list keeps its 499 entries and
						// the row-to-id mapping stays fixed. An erased volume is empty and gets
						// the default again when it is edited or saved.
						EraseDataFromPlayList(plNo - 1);
						grdPlayList.Rows[plNo].Select = false;
						if(!isDeleted)
							isDeleted = true;
					}
				}

				if(isDeleted)
				{
					if(!DirtyForm)
						DirtyForm = true;

					if(!AppUtil.GetMainForm().HasProjectChanged)
						AppUtil.GetMainForm().HasProjectChanged = true;
					// The row count stays at 499 plus the header row, since no entry was removed.
					grdPlayList.Redim(_playList.Count + grdPlayList.FixedRows, PlayListColumnsCount);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				grdPlayList.Redraw = true;
				grdPlayList.Refresh();
				
				// Row 0 is the header, so the selection moves to the first data row instead.
				if (start <= 0)
					start = 1;
				grdPlayList.Rows[start].Select = true;
				grdPlayList.Rows[start].Focus();
			}
		}

		private bool SelectedRowsContainsData()
		{
			bool retVal = false;
			Range area = grdPlayList.Selection.GetRange();
			
			for(int plNo = area.Start.Row; plNo <= area.End.Row; plNo++)
			{
				if(plNo > 0 && !IsEmptyPlayList((PlayList)_playList[plNo-1]))
				{
					retVal = true;		
					break;
				}
			}

			return retVal;
		}

		private bool IsCellEditing()
		{
			bool editing = false;
			Position focusCell = grdPlayList.FocusCellPosition;

			if(!Position.Empty.Equals(focusCell) && focusCell.Row != 0)
			{
				SourceGrid2.Cells.ICellVirtual cell = grdPlayList.GetCell(focusCell.Row, BGMPlayListCellTemplate.ColIndexName);
			
				if(cell.IsEditing(new Position(focusCell.Row, BGMPlayListCellTemplate.ColIndexName)))
					editing = true;
				else
				{
					cell = grdPlayList.GetCell(focusCell.Row, BGMPlayListCellTemplate.ColIndexVolume);

					if(cell.IsEditing(new Position(focusCell.Row, BGMPlayListCellTemplate.ColIndexVolume)))
						editing = true;
				}
			}

			return editing;
		}

		private void SavePlayList()
		{
			_playListFile = AppUtil.GetActiveProject().GetPlaylistFile();
			// Every id from 501 to 999 is removed, and only non-empty playlists are added back, so
			// a playlist cleared here disappears from the file. Sections outside that id range are
			// not touched.
			RemoveBGMPlayListsFromFile();

			int index = 0;
			
			for(int playListId = 501; playListId <= 999; playListId++)
			{
				// index always equals playListId - 501, so the loop covers at most the 499
				// entries.
				if(index >= _playList.Count)
					break;

				PlayList plInList = (PlayList)_playList[index];
				
				// Same emptiness rule as IsEmptyPlayList: any name, volume or tune keeps the
				// playlist in the file.
				if(plInList.Tunes.Count > 0 || plInList.Name.Length > 0 || plInList.Volume.CompareTo(string.Empty) != 0)
				{
					AddPlayListToPlFile(playListId, index);
				}
				index++;
			}

			_playListFile.Save ();
		}

		private void RemoveBGMPlayListsFromFile()
		{
			if (_playListFile.PlayList.GetCategories ().Length > 0)
			{
				for (int playListId = 501; playListId <= 999; playListId++)
				{
					this.RemovePlayListFromPlFile (playListId);
				}
			}
		}

		private void ClearPlayListFile ()
		{
			_playListFile.PlayList.DeleteAllCategories ();
		}

		private void RemovePlayListFromPlFile(int plSecNo)
		{
			_playListFile.PlayList.DeleteCategory (string.Format (PlayList.PlIdFmt, plSecNo));
		}

		private void AddPlayListToPlFile(int plSecNo, int plIndex)
		{
			PlayList plComp = (PlayList)_playList[plIndex];
			string plSectionId = string.Format (PlayList.PlIdFmt, plSecNo);

			_playListFile.PlayList.AddCategory (plSectionId);

			// if it contains NULL or empty values, replaced it with default values.
			//
			IsSetDefaultPlaylistNameIfEmpty(plIndex + 1);

			_playListFile.PlayList.AddValue(plSectionId, PlayList.PlNameKey, plComp.Name);
			
			// The default volume is stored back in memory too, so the playlist no longer has an
			// empty volume after saving.
			if(plComp.Volume == null) 
				plComp.Volume = DefaultPLVolume;
			
			if(plComp.Volume.Length == 0) 
				plComp.Volume = DefaultPLVolume;
			
			_playListFile.PlayList.AddValue(plSectionId, PlayList.PlVolumeKey, plComp.Volume);

			if(plComp.Tunes == null) 
				return;

			for(int i = 0; i < plComp.Tunes.Count; i++)
			{
				PlayItem tune = (PlayItem)plComp.Tunes[i];

                if (tune != null)
				{					
					// Tune keys are numbered from 1 in list order, so gaps left in the file by
					// missing keys are closed up on save.
					string fileIdKey  = string.Format (PlayList.PlTuneKeyFmt, i+1);
					string fileVolKey = string.Format (PlayList.PlTuneVolKeyFmt, i+1);
					string fileTmeKey = string.Format (PlayList.PlTuneBlankKeyFmt, i+1);
					
					// PlayNo has the FileNumFmt layout, so characters 4 to 6 hold the three-digit
					// file number. "BG000120" gives "012", and the file stores 12. This undoes the
					// formatting done on load.
					string fileIdVal = Convert.ToInt32(tune.PlayNo.Substring(4, 3)).ToString();
					_playListFile.PlayList.AddValue(plSectionId, fileIdKey, fileIdVal);
					
					// if zero then, this means the itune does not have a volume setting, 
					// we substitute it with the Volume of the playlist.
					//
					if(tune.Volume == null) 
						tune.Volume = plComp.Volume;
			
					if(tune.Volume.Length == 0) 
						tune.Volume = plComp.Volume;
					
					_playListFile.PlayList.AddValue(plSectionId, fileVolKey, tune.Volume);

					// NumBlankTime is derived from the edited time before it is written. Loading
					// does the reverse with ConvertNumToTimeformat.
					tune.CalculateNumBlankTime();

					_playListFile.PlayList.AddValue(plSectionId, fileTmeKey, tune.NumBlankTime);
				}
			}		
		}

		private void SetStatusBarText(string msgId)
		{
			AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage(msgId);
		}

		private void SetupPlayListView()
		{
			_columnsData  = new CellVirtual[PlayListColumnsCount];  
			_columnsHeader = new BGMPlayListColumnHeaderTemplate[PlayListColumnsCount];
			
			// add 1 to the MaxPLStep to adjust to FixedRow
			grdPlayList.FixedRows = 1;
			grdPlayList.FixedColumns = 0;
			// 499 data rows for ids 501 to 999 plus the header row give 500 rows in total.
			grdPlayList.Redim(499 + grdPlayList.FixedRows, _columnsData.Length);
			
			SetupGridHeader();
			SetupGridDataCells();

			SetGridProperties();
			
			//Bind all
			for (int c = 0; c < _columnsData.Length; c++) 
			{
				_columnsData[c].BindToGrid(grdPlayList);
				_columnsHeader[c].BindToGrid(grdPlayList);
			}

			grdPlayList.Refresh();
		}

		private void SetupGridDataCells()
		{
			_columnsData[BGMPlayListCellTemplate.ColIndexId] = new BGMPlayListCellTemplate(this, PLFields.Id, _playList, typeof(string));
			_columnsData[BGMPlayListCellTemplate.ColIndexId].TextAlignment = ContentAlignment.MiddleCenter;
			_columnsData[BGMPlayListCellTemplate.ColIndexId].EditableMode = EditableMode.None;
			_columnsData[BGMPlayListCellTemplate.ColIndexId].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
									
			_columnsData[BGMPlayListCellTemplate.ColIndexId].Behaviors.Add(new SourceGrid2.BehaviorModels.Button());

			_columnsData[BGMPlayListCellTemplate.ColIndexName] = new BGMPlayListCellTemplate(this, PLFields.Name, _playList, typeof(string));
			_columnsData[BGMPlayListCellTemplate.ColIndexName].TextAlignment = ContentAlignment.MiddleLeft;
			EditorTextBox eName = new EditorTextBox(typeof(string));
			eName.EditableMode = EditableMode.DoubleClick | EditableMode.F2Key;
			_columnsData[BGMPlayListCellTemplate.ColIndexName].DataModel  = eName;
		
			_columnsData[BGMPlayListCellTemplate.ColIndexVolume] = new BGMPlayListCellTemplate(this, PLFields.Volume, _playList, typeof(string));
			_columnsData[BGMPlayListCellTemplate.ColIndexVolume].TextAlignment = ContentAlignment.MiddleLeft;
			// The choices match MinPlVolume to MaxPlVolume. AllowNull lets a volume be cleared to
			// empty, which is replaced by the default on edit or save.
			string[] icVolumesList = new string[]{"0","1","2","3","4","5","6","7","8","9"};
			EditorComboBox eVolumeList = new EditorComboBox(typeof(string), icVolumesList, true);
			eVolumeList.EditableMode = EditableMode.DoubleClick | EditableMode.F2Key;
			eVolumeList.AllowNull = true;
			_columnsData[BGMPlayListCellTemplate.ColIndexVolume].DataModel = eVolumeList;

			_columnsData[BGMPlayListCellLinkTemplate.ColIndexEdit] = new BGMPlayListCellLinkTemplate(this, PLFields.EditLnk);
			_columnsData[BGMPlayListCellLinkTemplate.ColIndexEdit].TextAlignment = ContentAlignment.MiddleLeft;
		}

		private void SetupGridHeader()
		{
			_columnsHeader[BGMPlayListCellTemplate.ColIndexId] = new BGMPlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_ID"));
			_columnsHeader[BGMPlayListCellTemplate.ColIndexName] = new BGMPlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_NAME"));
			_columnsHeader[BGMPlayListCellTemplate.ColIndexVolume] = new BGMPlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_OPLEVEL"));
			_columnsHeader[BGMPlayListCellLinkTemplate.ColIndexEdit] = new BGMPlayListColumnHeaderTemplate(string.Empty);
		}
	
		private void SetGridProperties()
		{
			// Select the entire row of the current cell whenever a cell is selected 
			grdPlayList.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
			grdPlayList.Selection.EnableMultiSelection = false;

			grdPlayList.Columns[BGMPlayListCellTemplate.ColIndexId].Width = 60;
			// The Id column takes 60 pixels, and the grid width less 80 is split 40/40/20. A
			// 580-pixel grid gives 200, 200 and 100.
			grdPlayList.Columns[BGMPlayListCellTemplate.ColIndexName].Width = (grdPlayList.Width- 80) * 40/100;
			grdPlayList.Columns[BGMPlayListCellTemplate.ColIndexVolume].Width = (grdPlayList.Width- 80) * 40/100;
			grdPlayList.Columns[BGMPlayListCellLinkTemplate.ColIndexEdit].Width = (grdPlayList.Width- 80) * 20/100;

			//If this property is true all the columns will be resized when the user change
			//the row's height according to the rows dimension (manual)
			grdPlayList.Columns[BGMPlayListCellTemplate.ColIndexId].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdPlayList.Columns[BGMPlayListCellTemplate.ColIndexName].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdPlayList.Columns[BGMPlayListCellTemplate.ColIndexVolume].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdPlayList.Columns[BGMPlayListCellLinkTemplate.ColIndexEdit].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdPlayList.AutoSizeView(true);
		}

		private bool IsPLFileAvailable()
		{
			bool isAvailable = true;

			FileManager.PlFile playlist = AppUtil.GetActiveProject().GetPlaylistFile();
			
			if(playlist == null)
				isAvailable = false;

			return isAvailable;
		}
		
		private bool IsPLFileEmpty()
		{
			bool isEmpty = false;

			FileManager.PlFile playlistFile = AppUtil.GetActiveProject().GetPlaylistFile();

			// we want to be sure that we read and display the latest data in the file.
			playlistFile.Refresh();
			
			if(playlistFile.PlayList.GetCategories().Length == 0)
				isEmpty = true;
			
			return isEmpty;			
		}

		private void LoadPlayListInfo()
		{
			INIFile playListFile = AppUtil.GetActiveProject().GetPlaylistFile().PlayList;

			string name = string.Empty;
			string vol  = string.Empty;
			string plId = string.Empty;

			for (int playListId = 501; playListId <= 999; playListId++)
			{
				plId = string.Format(PlayList.PlIdFmt, playListId);
				
				if (!playListFile.ContainsCategory(plId))
				{
					CreateBlankPlayList();
				}
				else
				{
					name = playListFile.GetValue(plId, PlayList.PlNameKey);
					if(name == null) name = string.Empty;

					vol = playListFile.GetValue(plId, PlayList.PlVolumeKey);
					
					// if value is NULL, then we substitute this to empty
					// if the volume is not within range, then we use default volume.
					//
					if(vol == null) 
						vol = string.Empty;
					else
					{
						// A playlist volume must be 0 to 9, and anything outside becomes
						// DefaultPLVolume, while a missing key stays empty. Text that is not an
						// integer throws and ends the load in the Load handler's catch.
						int checkRange = Convert.ToInt32(vol);
						if(checkRange < MinPlVolume || checkRange > MaxPlVolume) 
							vol = DefaultPLVolume;
					}
					
					_playList.Add(new PlayList(name, vol));
					// Each id from 501 to 999 adds exactly one entry, blank or loaded, so id - 501
					// is the index of the entry just added. P501 sits at index 0 and grid row 1.
					LoadStepsOfPlayList(((PlayList)_playList[playListId - 501]).Tunes, playListId);
				}
			}
		}

		private void CreateBlankPlayList()
		{
			_playList.Add(new PlayList());
		}

		private void CreateBlankPlayLists()
		{
			for (int playListId = 501; playListId <= 999; playListId++)
			{
				CreateBlankPlayList();
			}
		}

		//Load all steps of a playlist
		private void LoadStepsOfPlayList(ArrayList steps, int playListId)
		{
			string plSectionId = string.Format(PlayList.PlIdFmt, playListId);
			INIFile playList = AppUtil.GetActiveProject().GetPlaylistFile().PlayList;
			
			// Steps are replaced, not appended.
			steps.Clear();
	
			//Loop MaxTunesInOneBGMPlayList times trying to find a valid step
			for (int i = 1; i <= PlayList.MaxTunesInOneBGMPlayList; i++)
			{
				string fileIdKey = string.Format(PlayList.PlTuneKeyFmt, i);
				string fileIdVal  = playList.GetValue(plSectionId, fileIdKey);

				// Missing keys are skipped, so a playlist with tunes 1 and 3 loads as two steps.
				// Those steps are renumbered 1 and 2 on the next save.
				if (fileIdVal != null)
				{
					PlayItem obj = new PlayItem();
					
					// The stored number is widened back to the FileNumFmt layout, so 12 becomes
					// "BG000120". int.Parse throws on a non-numeric entry, which ends the whole
					// load in the Load handler's catch.
					obj.PlayNo = string.Format(FileNumFmt, int.Parse(fileIdVal));

					// then read Volume and Blank Time
					string fileVolKey = string.Format(PlayList.PlTuneVolKeyFmt, i);
					string fileVolVal = playList.GetValue(plSectionId, fileVolKey);

					if(fileVolVal == null) 
						fileVolVal = DefaultStepVolume;
					else if(fileVolVal.Length == 0) 
						fileVolVal = DefaultStepVolume;
					else
					{
						// Step volumes allow 0 to 10, one more than playlist volumes, and
						// out-of-range values fall back to DefaultStepVolume. Text that is not an
						// integer throws and ends the load.
						int checkRange = Convert.ToInt32(fileVolVal);
						if(checkRange < MinPlStepVolume || checkRange > MaxPlStepVolume) 
							fileVolVal = DefaultStepVolume;
					}

					obj.Volume = fileVolVal;

					string fileTmeKey = string.Format(PlayList.PlTuneBlankKeyFmt, i);
					string fileTmeVal = playList.GetValue(plSectionId, fileTmeKey);

					if(fileTmeVal == null) 
						fileTmeVal = DefaultBlankTime;
					
					if(fileTmeVal.Length == 0)
						fileTmeVal = DefaultBlankTime;

					obj.NumBlankTime = fileTmeVal;
					// Builds the displayed time from the stored blank time. On save,
					// AddPlayListToPlFile recomputes the stored form from it.
					obj.ConvertNumToTimeformat();
					
					steps.Add(obj);
				}
			}
		}
		
		private void AddStepToPlayList(int playListIndex, PlayItem obj)
		{
			((PlayList)_playList[playListIndex]).Tunes.Add(obj);
		}

		private void RefreshPlayListView() 
		{
			grdPlayList.InvalidateRange(grdPlayList.CompleteRange);
		}

		private void AcceptStepsChanges(int playListIndex)
		{
			CopySteps(_playListEditWnd.TunesList, ((PlayList)_playList[playListIndex]).Tunes );
			_playListEditWnd.TunesList.Clear();
		}
		
		private void CopySteps(ArrayList src, ArrayList dest)
		{
			// dest is cleared first, and steps with an empty PlayNo are not carried over.
			dest.Clear();

			if(src.Count == 0)
				return;
			
			for (int plStepIndex = 0; plStepIndex < src.Count; plStepIndex++)
			{
				PlayItem obj = (PlayItem)src[plStepIndex];

				if(obj.PlayNo.Length != 0)
					dest.Add(new PlayItem(obj));
			}
		}


		private bool IsSetDefaultPlaylistNameIfEmpty(int plId)
		{
			bool isCopied = false;

			// -1 is because plId is 1-based.
			PlayList checkPlayList = (PlayList)_playList[plId - 1];


			if(checkPlayList.Name == null)
			{
				// plId is the 1-based position, so plId + 500 is the playlist id. Position 1 gives
				// "P501".
				checkPlayList.Name = string.Format(BGMPlayListCreation.PlNameFmt, plId + 500);
				isCopied = true;
			}
			else if(checkPlayList.Name == string.Empty)
			{
				checkPlayList.Name = string.Format(BGMPlayListCreation.PlNameFmt, plId + 500);
				isCopied = true;
			}

			return isCopied;
		}

		private void SetEmptyPlaylistName(int plIndex)
		{
			PlayList checkPlayList = (PlayList)_playList[plIndex];
			checkPlayList.Name = string.Empty;
		}

		private bool IsSetDefaultPlaylistVolumeIfEmpty(int plId)
		{
			bool isCopied = false;
			
			PlayList checkPlayList = (PlayList)_playList[plId - 1];
			
			if(checkPlayList.Volume == null)
			{
				checkPlayList.Volume = DefaultPLVolume;
				isCopied = true;
			}
			else if(checkPlayList.Volume == string.Empty)
			{
				checkPlayList.Volume = DefaultPLVolume;
				isCopied = true;
			}

			return isCopied;
		}

		private void SetEmptyPlaylistVolume(int plIndex)
		{
			PlayList checkPlayList = (PlayList)_playList[plIndex];
			checkPlayList.Volume = string.Empty;
		}
		#endregion

		#region public handlers
		//***********************
		// Public Handlers
		//***********************
		public void SpawnPlayListEdit(int plRow)
		{
			try
			{
				if(plRow > 0) //plComp 0 is from Header
				{
					int plIndex = plRow - 1;
	
					//Create a new form just when needed
					if (_playListEditWnd == null)
					{
						// The dialog is created once and reused. Its TunesList receives the
						// playlist's steps, and AcceptStepsChanges empties it after use.
						_playListEditWnd = new BGMPlayListEdit();
						_playListEditWnd.PlayListCreationWnd = this;
					}
				
					CopySteps(((PlayList)_playList[plIndex]).Tunes, _playListEditWnd.TunesList);
				
					// An empty name and volume are filled with defaults so the dialog shows them.
					// The flags record which ones were filled, so Cancel can clear exactly those
					// again.
					bool wasCopiedPlName = IsSetDefaultPlaylistNameIfEmpty(plRow);
					bool wasCopiedPlVolume = IsSetDefaultPlaylistVolumeIfEmpty(plRow);
				
					//Pass parameters
					_playListEditWnd.PlayListName = ((PlayList)_playList[plIndex]).Name;
					_playListEditWnd.PlayListVolume = ((PlayList)_playList[plIndex]).Volume;
					_playListEditWnd.PlayListIndex = plIndex;
				
					if (_playListEditWnd.ShowDialog(this) != DialogResult.OK)
					{
						if(wasCopiedPlName)
							SetEmptyPlaylistName(plIndex);

						if(wasCopiedPlVolume)
							SetEmptyPlaylistVolume(plIndex);

						RefreshPlayListView();
					}
					else
					{
						if(_playListEditWnd.IsDirty)
						{
							((PlayList)_playList[plIndex]).Name = _playListEditWnd.PlayListName;
							// same as above.. does it change anything?
							// it will if the name is empty.
							IsSetDefaultPlaylistNameIfEmpty(plRow);
							((PlayList)_playList[plIndex]).Volume = _playListEditWnd.PlayListVolume;
							
							AcceptStepsChanges(plIndex);
							
							// this is true here only if something is actually modified inside the playlist edit.
							//
							DirtyForm = true;
							if(!AppUtil.GetMainForm().HasProjectChanged)
								AppUtil.GetMainForm().HasProjectChanged = true;
						}
						
						// A default name filled in above stays after OK even without edits, so the
						// form is marked changed to get it saved.
						if(wasCopiedPlName)
						{
							if(!DirtyForm)
								DirtyForm = true;

							if(!AppUtil.GetMainForm().HasProjectChanged)
								AppUtil.GetMainForm().HasProjectChanged = true;
						}
					}
				}
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE, ex.Message);
			}
			finally
			{
				RefreshPlayListView();
				UpdateMenuItemStatusOfPlayList(plRow-1);
				UpdatePasteStatus();
			}
		}

		
		public void SetDirty()
		{
			DirtyForm = true;
		}

		public string GetPLVolume(int playListIndex)
		{
			return ((PlayList)_playList[playListIndex]).Volume;
		}

		public void UpdateMenuItemStatusOfPlayList(int plIndex)
		{
			if(plIndex < 0) return;
			
			PlayList comp = (PlayList)_playList[plIndex];

			if(IsEmptyPlayList(comp))
			{
				EnableContextMenuItems(false);
				AppUtil.GetMainForm().DisableEditMenu(true);
			}
			else
			{
				EnableContextMenuItems(true);
				AppUtil.GetMainForm().DisableEditMenu(false);
			}
		}

		public void UpdatePasteStatus()
		{
			if(_clipBoard.Count == 0)
			{
				AppUtil.GetMainForm().DisablePasteMenu();
				mnuPaste.Enabled = false;
			}
			else
			{
				AppUtil.GetMainForm().EnablePasteMenu();
				mnuPaste.Enabled = true;
			}
		}
		#endregion 
	}        
}
