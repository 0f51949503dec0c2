/*
 * Provides a modal dialog for editing one BGM playlist: its name, its overall volume and an
 * ordered list of PlayItem steps shown in a virtual grid whose row 0 is a header and whose row r
 * shows _tunes[r-1]. The caller sets PlayListName, PlayListVolume, TunesList and
 * PlayListCreationWnd before showing the form; Load then builds the grid and copies the name and
 * volume into the controls. The context-menu handlers edit _tunes in place and set _isDirty, and a
 * form-local clipboard carries copied steps between Copy/Cut and Paste. After most edits a blank
 * step is kept at the end of the list while it is below PlayList.MaxTunesInOneBGMPlayList, and the
 * grid is redimensioned to match. OK or a Yes answer on closing writes the edited name and volume
 * back into the fields that the properties return, and IsDirty reports whether anything changed.
 */
#region Namespaces

using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Resources;
using SourceGrid2;
using SourceGrid2.Cells.Real;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.VisualModels;
using Microsoft.Win32;

#endregion

namespace TORNEVAN
{
	#region TORNEVAN Namespaces


	#endregion

	/// <summary>
	/// Dialog for editing a BGM playlist.
	/// </summary>
	public class BGMPlayListEdit : System.Windows.Forms.Form
	{
		#region Class Constants
		/// <summary>
		/// Grid column count: the step number, file number, volume and blank time; used for both
		/// the header and data template arrays and for Redim.
		/// </summary>
		private const int PlayListEditColumnsCount = 4;
		/// <summary>
		/// Column count of each step row and the step header row in the CSV export; the name and
		/// volume rows use two columns instead.
		/// </summary>
		private const int CsvCols = 3;
		#endregion

		#region Class Members
		private System.Windows.Forms.Label lblPlayListName;
		private System.Windows.Forms.Label lblVolume;
		private System.Windows.Forms.TextBox txtPlayListName;
		private System.Windows.Forms.ComboBox cboVolume;
		private System.Windows.Forms.Button btnExportToCSV;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ContextMenu mnuPlayListEdit;
		private System.Windows.Forms.MenuItem mnuCopy;
		private System.Windows.Forms.MenuItem mnuPaste;
		private System.Windows.Forms.MenuItem mnuCut;
		private System.Windows.Forms.MenuItem mnuDelete;
		private System.Windows.Forms.MenuItem mnuInsert;
		private System.Windows.Forms.MenuItem mnuModify;
		private System.Windows.Forms.GroupBox grpSteps;
		/// <summary>
		/// One shared cell template per column; grdTunes_GettingCell hands out the same instance
		/// for every row of a column.
		/// </summary>
		private PlayListEditHeaderTemplate[] _columnsHeader;
		private CellVirtual[] _columnsData;
		private Common _altRowModel;
		#endregion
		/// <summary>
		/// Must be set before Load: the Load finally block calls Refresh on it, and each
		/// PlayListStepEdit dialog is built with it.
		/// </summary>
		private BGMPlayListCreation _refPlayListCreation;
		private string _playListName;
		/// <summary>
		/// Reads or Set the Playlist name
		/// </summary>
		public string PlayListName
		{
			get { return _playListName; }
			set { _playListName = value; }
		}

		private string _playListVolume;
		/// <summary>
		/// Reads or Set the playlist volume
		/// </summary>
		public string PlayListVolume
		{
			get { return _playListVolume; }
			set { _playListVolume = value; }
		}

		/// <summary>
		/// The step list is edited in place, so the caller's ArrayList holds the result; assign it
		/// before the form loads, because SetupGridDataCells passes this reference to the cell
		/// templates.
		/// </summary>
		private ArrayList _tunes;
		/// <summary>
		/// Reads or Set the list of tunes
		/// </summary>
		public ArrayList TunesList
		{
			get { return _tunes; }
			set { _tunes = value; }
		}
		
		private int _playListIndex;
		/// <summary>
		/// Sets the playlist index
		/// </summary>
		public int PlayListIndex
		{
			set { _playListIndex = value; }
		}

		/// <summary>
		/// Sets the main window handle for BGM playlists
		/// </summary>
		public BGMPlayListCreation PlayListCreationWnd
		{
			set { _refPlayListCreation = value; }
		}

		/// <summary>
		/// Form-local copies of steps made by Copy or Cut; it is not the system clipboard, and
		/// Paste is enabled only while it is non-empty.
		/// </summary>
		private ArrayList _clipBoard;
		/// <summary>
		/// Created on the first Modify and reused for later steps; SpawnStepEditWnd resets its
		/// values after each use.
		/// </summary>
		private PlayListStepEdit _playListStepEditWnd;
		// BUG 13650 - 17-May-07
		private bool _isDirty;
		/// <summary>
		/// Returns true if item was modified.
		/// </summary>
		public bool IsDirty
		{
			// True once a step was changed, pasted, deleted or the name/volume was committed; the
			// Load handler clears it.
			get { return _isDirty; }
		}
		private SourceGrid2.GridVirtual grdTunes;
		/// <summary>
		/// Set only by btnOK_Click, so the Closing handler skips its save prompt after a confirmed
		/// OK.
		/// </summary>
		private bool _isOk;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public BGMPlayListEdit()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_columnsHeader = null;
			_columnsData = null;
			_refPlayListCreation = null;
			// Capacity is only a hint; the step limit itself is enforced by CanInsertRow and the
			// checks in paste and insert.
			_tunes = new ArrayList(PlayList.MaxTunesInOneBGMPlayList);
			_isDirty = false;
			_playListName = string.Empty;
			_playListVolume = string.Empty;
			_playListStepEditWnd = null;
			_altRowModel = new Common(false);
			_clipBoard = new ArrayList();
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

			// These resets run after base.Dispose, so the properties read empty or null once the
			// form is disposed.
			_columnsHeader = null;
			_columnsData = null;
			_refPlayListCreation = null;
			_tunes = null;
			_isDirty = false;
			_playListName = string.Empty;
			_playListVolume = string.Empty;
			_clipBoard.Clear();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BGMPlayListEdit));
			this.mnuPlayListEdit = new System.Windows.Forms.ContextMenu();
			this.mnuCut = new System.Windows.Forms.MenuItem();
			this.mnuCopy = new System.Windows.Forms.MenuItem();
			this.mnuPaste = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.mnuInsert = new System.Windows.Forms.MenuItem();
			this.mnuModify = new System.Windows.Forms.MenuItem();
			this.lblPlayListName = new System.Windows.Forms.Label();
			this.lblVolume = new System.Windows.Forms.Label();
			this.txtPlayListName = new System.Windows.Forms.TextBox();
			this.cboVolume = new System.Windows.Forms.ComboBox();
			this.btnExportToCSV = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpSteps = new System.Windows.Forms.GroupBox();
			this.grdTunes = new SourceGrid2.GridVirtual();
			this.grpSteps.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuPlayListEdit
			// 
			this.mnuPlayListEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mnuCut,
																							this.mnuCopy,
																							this.mnuPaste,
																							this.mnuDelete,
																							this.mnuInsert,
																							this.mnuModify});
			this.mnuPlayListEdit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuPlayListEdit.RightToLeft")));
			this.mnuPlayListEdit.Popup += new System.EventHandler(this.mnuPlayListEdit_Popup);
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
			// mnuInsert
			// 
			this.mnuInsert.Enabled = ((bool)(resources.GetObject("mnuInsert.Enabled")));
			this.mnuInsert.Index = 4;
			this.mnuInsert.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuInsert.Shortcut")));
			this.mnuInsert.ShowShortcut = ((bool)(resources.GetObject("mnuInsert.ShowShortcut")));
			this.mnuInsert.Text = resources.GetString("mnuInsert.Text");
			this.mnuInsert.Visible = ((bool)(resources.GetObject("mnuInsert.Visible")));
			this.mnuInsert.Click += new System.EventHandler(this.mnuInsert_Click);
			// 
			// mnuModify
			// 
			this.mnuModify.Enabled = ((bool)(resources.GetObject("mnuModify.Enabled")));
			this.mnuModify.Index = 5;
			this.mnuModify.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuModify.Shortcut")));
			this.mnuModify.ShowShortcut = ((bool)(resources.GetObject("mnuModify.ShowShortcut")));
			this.mnuModify.Text = resources.GetString("mnuModify.Text");
			this.mnuModify.Visible = ((bool)(resources.GetObject("mnuModify.Visible")));
			this.mnuModify.Click += new System.EventHandler(this.mnuModify_Click);
			// 
			// lblPlayListName
			// 
			this.lblPlayListName.AccessibleDescription = resources.GetString("lblPlayListName.AccessibleDescription");
			this.lblPlayListName.AccessibleName = resources.GetString("lblPlayListName.AccessibleName");
			this.lblPlayListName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPlayListName.Anchor")));
			this.lblPlayListName.AutoSize = ((bool)(resources.GetObject("lblPlayListName.AutoSize")));
			this.lblPlayListName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPlayListName.Dock")));
			this.lblPlayListName.Enabled = ((bool)(resources.GetObject("lblPlayListName.Enabled")));
			this.lblPlayListName.Font = ((System.Drawing.Font)(resources.GetObject("lblPlayListName.Font")));
			this.lblPlayListName.Image = ((System.Drawing.Image)(resources.GetObject("lblPlayListName.Image")));
			this.lblPlayListName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPlayListName.ImageAlign")));
			this.lblPlayListName.ImageIndex = ((int)(resources.GetObject("lblPlayListName.ImageIndex")));
			this.lblPlayListName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPlayListName.ImeMode")));
			this.lblPlayListName.Location = ((System.Drawing.Point)(resources.GetObject("lblPlayListName.Location")));
			this.lblPlayListName.Name = "lblPlayListName";
			this.lblPlayListName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPlayListName.RightToLeft")));
			this.lblPlayListName.Size = ((System.Drawing.Size)(resources.GetObject("lblPlayListName.Size")));
			this.lblPlayListName.TabIndex = ((int)(resources.GetObject("lblPlayListName.TabIndex")));
			this.lblPlayListName.Text = resources.GetString("lblPlayListName.Text");
			this.lblPlayListName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPlayListName.TextAlign")));
			this.lblPlayListName.Visible = ((bool)(resources.GetObject("lblPlayListName.Visible")));
			// 
			// lblVolume
			// 
			this.lblVolume.AccessibleDescription = resources.GetString("lblVolume.AccessibleDescription");
			this.lblVolume.AccessibleName = resources.GetString("lblVolume.AccessibleName");
			this.lblVolume.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblVolume.Anchor")));
			this.lblVolume.AutoSize = ((bool)(resources.GetObject("lblVolume.AutoSize")));
			this.lblVolume.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblVolume.Dock")));
			this.lblVolume.Enabled = ((bool)(resources.GetObject("lblVolume.Enabled")));
			this.lblVolume.Font = ((System.Drawing.Font)(resources.GetObject("lblVolume.Font")));
			this.lblVolume.Image = ((System.Drawing.Image)(resources.GetObject("lblVolume.Image")));
			this.lblVolume.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVolume.ImageAlign")));
			this.lblVolume.ImageIndex = ((int)(resources.GetObject("lblVolume.ImageIndex")));
			this.lblVolume.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblVolume.ImeMode")));
			this.lblVolume.Location = ((System.Drawing.Point)(resources.GetObject("lblVolume.Location")));
			this.lblVolume.Name = "lblVolume";
			this.lblVolume.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblVolume.RightToLeft")));
			this.lblVolume.Size = ((System.Drawing.Size)(resources.GetObject("lblVolume.Size")));
			this.lblVolume.TabIndex = ((int)(resources.GetObject("lblVolume.TabIndex")));
			this.lblVolume.Text = resources.GetString("lblVolume.Text");
			this.lblVolume.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblVolume.TextAlign")));
			this.lblVolume.Visible = ((bool)(resources.GetObject("lblVolume.Visible")));
			// 
			// txtPlayListName
			// 
			this.txtPlayListName.AccessibleDescription = resources.GetString("txtPlayListName.AccessibleDescription");
			this.txtPlayListName.AccessibleName = resources.GetString("txtPlayListName.AccessibleName");
			this.txtPlayListName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtPlayListName.Anchor")));
			this.txtPlayListName.AutoSize = ((bool)(resources.GetObject("txtPlayListName.AutoSize")));
			this.txtPlayListName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtPlayListName.BackgroundImage")));
			this.txtPlayListName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtPlayListName.Dock")));
			this.txtPlayListName.Enabled = ((bool)(resources.GetObject("txtPlayListName.Enabled")));
			this.txtPlayListName.Font = ((System.Drawing.Font)(resources.GetObject("txtPlayListName.Font")));
			this.txtPlayListName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtPlayListName.ImeMode")));
			this.txtPlayListName.Location = ((System.Drawing.Point)(resources.GetObject("txtPlayListName.Location")));
			this.txtPlayListName.MaxLength = ((int)(resources.GetObject("txtPlayListName.MaxLength")));
			this.txtPlayListName.Multiline = ((bool)(resources.GetObject("txtPlayListName.Multiline")));
			this.txtPlayListName.Name = "txtPlayListName";
			this.txtPlayListName.PasswordChar = ((char)(resources.GetObject("txtPlayListName.PasswordChar")));
			this.txtPlayListName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtPlayListName.RightToLeft")));
			this.txtPlayListName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtPlayListName.ScrollBars")));
			this.txtPlayListName.Size = ((System.Drawing.Size)(resources.GetObject("txtPlayListName.Size")));
			this.txtPlayListName.TabIndex = ((int)(resources.GetObject("txtPlayListName.TabIndex")));
			this.txtPlayListName.Text = resources.GetString("txtPlayListName.Text");
			this.txtPlayListName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtPlayListName.TextAlign")));
			this.txtPlayListName.Visible = ((bool)(resources.GetObject("txtPlayListName.Visible")));
			this.txtPlayListName.WordWrap = ((bool)(resources.GetObject("txtPlayListName.WordWrap")));
			// 
			// cboVolume
			// 
			this.cboVolume.AccessibleDescription = resources.GetString("cboVolume.AccessibleDescription");
			this.cboVolume.AccessibleName = resources.GetString("cboVolume.AccessibleName");
			this.cboVolume.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboVolume.Anchor")));
			this.cboVolume.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboVolume.BackgroundImage")));
			this.cboVolume.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboVolume.Dock")));
			this.cboVolume.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboVolume.Enabled = ((bool)(resources.GetObject("cboVolume.Enabled")));
			this.cboVolume.Font = ((System.Drawing.Font)(resources.GetObject("cboVolume.Font")));
			this.cboVolume.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboVolume.ImeMode")));
			this.cboVolume.IntegralHeight = ((bool)(resources.GetObject("cboVolume.IntegralHeight")));
			this.cboVolume.ItemHeight = ((int)(resources.GetObject("cboVolume.ItemHeight")));
			this.cboVolume.Items.AddRange(new object[] {
														   resources.GetString("cboVolume.Items"),
														   resources.GetString("cboVolume.Items1"),
														   resources.GetString("cboVolume.Items2"),
														   resources.GetString("cboVolume.Items3"),
														   resources.GetString("cboVolume.Items4"),
														   resources.GetString("cboVolume.Items5"),
														   resources.GetString("cboVolume.Items6"),
														   resources.GetString("cboVolume.Items7"),
														   resources.GetString("cboVolume.Items8"),
														   resources.GetString("cboVolume.Items9")});
			this.cboVolume.Location = ((System.Drawing.Point)(resources.GetObject("cboVolume.Location")));
			this.cboVolume.MaxDropDownItems = ((int)(resources.GetObject("cboVolume.MaxDropDownItems")));
			this.cboVolume.MaxLength = ((int)(resources.GetObject("cboVolume.MaxLength")));
			this.cboVolume.Name = "cboVolume";
			this.cboVolume.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboVolume.RightToLeft")));
			this.cboVolume.Size = ((System.Drawing.Size)(resources.GetObject("cboVolume.Size")));
			this.cboVolume.TabIndex = ((int)(resources.GetObject("cboVolume.TabIndex")));
			this.cboVolume.Text = resources.GetString("cboVolume.Text");
			this.cboVolume.Visible = ((bool)(resources.GetObject("cboVolume.Visible")));
			// 
			// btnExportToCSV
			// 
			this.btnExportToCSV.AccessibleDescription = resources.GetString("btnExportToCSV.AccessibleDescription");
			this.btnExportToCSV.AccessibleName = resources.GetString("btnExportToCSV.AccessibleName");
			this.btnExportToCSV.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnExportToCSV.Anchor")));
			this.btnExportToCSV.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExportToCSV.BackgroundImage")));
			this.btnExportToCSV.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnExportToCSV.Dock")));
			this.btnExportToCSV.Enabled = ((bool)(resources.GetObject("btnExportToCSV.Enabled")));
			this.btnExportToCSV.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnExportToCSV.FlatStyle")));
			this.btnExportToCSV.Font = ((System.Drawing.Font)(resources.GetObject("btnExportToCSV.Font")));
			this.btnExportToCSV.Image = ((System.Drawing.Image)(resources.GetObject("btnExportToCSV.Image")));
			this.btnExportToCSV.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnExportToCSV.ImageAlign")));
			this.btnExportToCSV.ImageIndex = ((int)(resources.GetObject("btnExportToCSV.ImageIndex")));
			this.btnExportToCSV.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnExportToCSV.ImeMode")));
			this.btnExportToCSV.Location = ((System.Drawing.Point)(resources.GetObject("btnExportToCSV.Location")));
			this.btnExportToCSV.Name = "btnExportToCSV";
			this.btnExportToCSV.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnExportToCSV.RightToLeft")));
			this.btnExportToCSV.Size = ((System.Drawing.Size)(resources.GetObject("btnExportToCSV.Size")));
			this.btnExportToCSV.TabIndex = ((int)(resources.GetObject("btnExportToCSV.TabIndex")));
			this.btnExportToCSV.Text = resources.GetString("btnExportToCSV.Text");
			this.btnExportToCSV.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnExportToCSV.TextAlign")));
			this.btnExportToCSV.Visible = ((bool)(resources.GetObject("btnExportToCSV.Visible")));
			this.btnExportToCSV.Click += new System.EventHandler(this.btnExportToCSV_Click);
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = resources.GetString("btnOK.AccessibleDescription");
			this.btnOK.AccessibleName = resources.GetString("btnOK.AccessibleName");
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOK.Anchor")));
			this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
			this.btnOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOK.Dock")));
			this.btnOK.Enabled = ((bool)(resources.GetObject("btnOK.Enabled")));
			this.btnOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOK.FlatStyle")));
			this.btnOK.Font = ((System.Drawing.Font)(resources.GetObject("btnOK.Font")));
			this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
			this.btnOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.ImageAlign")));
			this.btnOK.ImageIndex = ((int)(resources.GetObject("btnOK.ImageIndex")));
			this.btnOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOK.ImeMode")));
			this.btnOK.Location = ((System.Drawing.Point)(resources.GetObject("btnOK.Location")));
			this.btnOK.Name = "btnOK";
			this.btnOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOK.RightToLeft")));
			this.btnOK.Size = ((System.Drawing.Size)(resources.GetObject("btnOK.Size")));
			this.btnOK.TabIndex = ((int)(resources.GetObject("btnOK.TabIndex")));
			this.btnOK.Text = resources.GetString("btnOK.Text");
			this.btnOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.TextAlign")));
			this.btnOK.Visible = ((bool)(resources.GetObject("btnOK.Visible")));
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
			this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
			this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
			this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
			this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
			this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
			this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
			this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
			this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
			this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
			this.btnCancel.Text = resources.GetString("btnCancel.Text");
			this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
			this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
			// 
			// grpSteps
			// 
			this.grpSteps.AccessibleDescription = resources.GetString("grpSteps.AccessibleDescription");
			this.grpSteps.AccessibleName = resources.GetString("grpSteps.AccessibleName");
			this.grpSteps.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpSteps.Anchor")));
			this.grpSteps.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpSteps.BackgroundImage")));
			this.grpSteps.Controls.Add(this.grdTunes);
			this.grpSteps.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpSteps.Dock")));
			this.grpSteps.Enabled = ((bool)(resources.GetObject("grpSteps.Enabled")));
			this.grpSteps.Font = ((System.Drawing.Font)(resources.GetObject("grpSteps.Font")));
			this.grpSteps.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpSteps.ImeMode")));
			this.grpSteps.Location = ((System.Drawing.Point)(resources.GetObject("grpSteps.Location")));
			this.grpSteps.Name = "grpSteps";
			this.grpSteps.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpSteps.RightToLeft")));
			this.grpSteps.Size = ((System.Drawing.Size)(resources.GetObject("grpSteps.Size")));
			this.grpSteps.TabIndex = ((int)(resources.GetObject("grpSteps.TabIndex")));
			this.grpSteps.TabStop = false;
			this.grpSteps.Text = resources.GetString("grpSteps.Text");
			this.grpSteps.Visible = ((bool)(resources.GetObject("grpSteps.Visible")));
			// 
			// grdTunes
			// 
			this.grdTunes.AccessibleDescription = resources.GetString("grdTunes.AccessibleDescription");
			this.grdTunes.AccessibleName = resources.GetString("grdTunes.AccessibleName");
			this.grdTunes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdTunes.Anchor")));
			this.grdTunes.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdTunes.AutoScrollMargin")));
			this.grdTunes.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdTunes.AutoScrollMinSize")));
			this.grdTunes.AutoSizeMinHeight = 10;
			this.grdTunes.AutoSizeMinWidth = 10;
			this.grdTunes.AutoStretchColumnsToFitWidth = false;
			this.grdTunes.AutoStretchRowsToFitHeight = false;
			this.grdTunes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdTunes.BackgroundImage")));
			this.grdTunes.ContextMenu = this.mnuPlayListEdit;
			this.grdTunes.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdTunes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdTunes.Dock")));
			this.grdTunes.Enabled = ((bool)(resources.GetObject("grdTunes.Enabled")));
			this.grdTunes.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdTunes.Font = ((System.Drawing.Font)(resources.GetObject("grdTunes.Font")));
			this.grdTunes.GridToolTipActive = true;
			this.grdTunes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdTunes.ImeMode")));
			this.grdTunes.Location = ((System.Drawing.Point)(resources.GetObject("grdTunes.Location")));
			this.grdTunes.Name = "grdTunes";
			this.grdTunes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdTunes.RightToLeft")));
			this.grdTunes.Size = ((System.Drawing.Size)(resources.GetObject("grdTunes.Size")));
			this.grdTunes.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.grdTunes.TabIndex = ((int)(resources.GetObject("grdTunes.TabIndex")));
			this.grdTunes.Text = resources.GetString("grdTunes.Text");
			this.grdTunes.Visible = ((bool)(resources.GetObject("grdTunes.Visible")));
			this.grdTunes.GettingCell += new SourceGrid2.PositionEventHandler(this.grdTunes_GettingCell);
			// 
			// BGMPlayListEdit
			// 
			this.AcceptButton = this.btnOK;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.grpSteps);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnExportToCSV);
			this.Controls.Add(this.cboVolume);
			this.Controls.Add(this.txtPlayListName);
			this.Controls.Add(this.lblVolume);
			this.Controls.Add(this.lblPlayListName);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "BGMPlayListEdit";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PlayListEdit_Closing);
			this.Load += new System.EventHandler(this.BGMPlayListEdit_Load);
			this.grpSteps.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs once when the form is shown: hooks selection tracking, localizes menu texts, resets
		/// the clipboard and change flags, builds the grid and fills the name and volume controls
		/// from the properties.
		/// </summary>
		private void BGMPlayListEdit_Load(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				SetStatusBarText("ID_OCM_BUSY");
				
				// Subscribed here and not in InitializeComponent, so cut, copy and delete are
				// enabled or disabled as the selected rows change.
				this.grdTunes.Selection.SelectionChange += 
					new SourceGrid2.SelectionChangeEventHandler(Selection_SelectionChange);
				
				mnuModify.Text = AppUtil.GetMessage("ID_MNU_EDIT");
				mnuCopy.Text = AppUtil.GetMessage("ID_MNU_COPY");
				mnuPaste.Text = AppUtil.GetMessage("ID_MNU_PASTE");
				mnuCut.Text = AppUtil.GetMessage("ID_MNU_CUT");
				mnuDelete.Text = AppUtil.GetMessage("ID_MNU_DELETE");
				mnuInsert.Text = AppUtil.GetMessage("ID_MNU_INSERT");
				_clipBoard.Clear();
				_isDirty = false;
				// To avoid check second time in form closing
				_isOk = false;
				_isDirty = false;
                
				// Must come before filling the controls; it also may append the trailing blank
				// step to the caller's list.
				SetupTunesView();
				this.txtPlayListName.Text = _playListName;
				this.cboVolume.Text = _playListVolume;
			}
			catch(Exception xObj)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.UnHandled, xObj.Message);
				MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_LOAD"),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs even if setup failed, so the cursor and status bar are always restored.
				EnableContextMenuItems(true);
				Cursor.Current = Cursors.Default;
				SetStatusBarText("ID_PL_DEFAULT_SBAR");
				AppUtil.GetMainForm().Update();
				this._refPlayListCreation.Refresh();
				this.Refresh();
				
				// Row 0 is the header, so at least two rows are needed before the first step (row
				// 1) can take focus.
				if(grdTunes.RowsCount >= 2)
				{
					grdTunes.Rows[1].Focus();
				}
			}
		}

		/// <summary>
		/// Disables cut, copy and delete when the new selection covers only the header and blank
		/// steps, and enables them when it holds at least one step with a file number.
		/// </summary>
		private void Selection_SelectionChange(object sender, SelectionChangeEventArgs e)
		{
			if (e.Range.RowsCount > 0)
			{
				// 選択範囲が空白ステップのみのときはコンテキストメニュー使用不可
				bool lIsEnd = true;
				// Grid row i maps to step i - 1; row 0 is skipped because it is the header.
				for (int i = e.Range.Start.Row; i <= e.Range.End.Row; i++)
				{
					if (i > 0 && !IsBlankStep(i - 1))
					{
						lIsEnd = false;
						break;
					}
				}
				if (lIsEnd == true) 
				{
					// コンテキストメニュー使用不可
					EnableContextMenuItems(false);
					return;
				}
				
				EnableContextMenuItems(true);
			}
		}

		/// <summary>
		/// The virtual grid asks for a cell per position while drawing; row 0 gets the column
		/// header template, and each row with a step gets that column's shared data template, which
		/// reads the step's values itself.
		/// </summary>
		private void grdTunes_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
		{
			try
			{
				// Locks the step list so the row count check and the cell choice see the same list
				// as a cut running on this thread; Monitor is re-entrant, so the nested lock in
				// DeleteSelectedRows does not block.
				Monitor.Enter(_tunes);
				if(e.Position.Row == 0)
				{
					e.Cell = _columnsHeader[e.Position.Column];
				}
				else
				{
					// Grid rows past the end of _tunes get no cell, which leaves e.Cell unset.
					if(IsStepOutOfRange(e.Position.Row - 1))
					{
						return;
					}
					e.Cell = _columnsData[e.Position.Column];
				}
			}
			catch(Exception xObj)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.UnHandled, xObj.Message);
			}
			finally
			{
				Monitor.Exit(_tunes);
			}
		}

		#region CSV Export

		/// <summary>
		/// Asks for a target file and writes the playlist as CSV through ExportData; any failure
		/// while writing is shown as a message and logged.
		/// </summary>
		private void btnExportToCSV_Click(object sender, System.EventArgs e)
		{
			try
			{
				SetStatusBarText("ID_PL_EXPORT_SBAR");
				Cursor.Current = Cursors.WaitCursor;
				SaveFileDialog fileDlg = new SaveFileDialog();
				fileDlg.Title = AppUtil.GetMessage("ID_PL_EXPORT_TO");
				fileDlg.RestoreDirectory = true;
				fileDlg.Filter = "CSV Files (*.csv)|*.csv|All Files(*.*)|*.*";
				
				// Nothing is written when the user cancels the save dialog.
				if (System.Windows.Forms.DialogResult.OK == fileDlg.ShowDialog(this))
				{
					ExportData(fileDlg.FileName);
				}

			}
			catch(Exception xObj)
			{
				MessageBox.Show(AppUtil.GetMessage("ERR_PL_EXPORT_TO_CSV"),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.UnHandled, xObj.Message);
			}
			finally
			{
				SetStatusBarText("ID_PL_DEFAULT_SBAR");
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		/// <summary>
		/// Commits a changed name or volume only after the name passes IsValidPlName; an invalid
		/// name keeps the dialog open with focus on the name box.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (IsDirtyPlInfo())
			{
				if (IsValidPlName())
				{
					ModifyPlInfo();
					// Marks the playlist changed so the caller sees IsDirty true even when only
					// the name or volume changed.
					if(_isDirty == false)
					{
						_isDirty = true;
					}
				}
				else
				{
					txtPlayListName.Focus();
					// Do not close the dialog
					return;
				}
			}
			// _isOk must be set before DialogResult (Mono raises Closing when it is set) and Close so
			// the Closing handler skips the save prompt for a confirmed dialog.
			_isOk = true;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Handles closing by Cancel, Esc or the window button when edits are pending: Yes saves
		/// like OK, No closes with DialogResult.Cancel, Cancel keeps the dialog open.
		/// </summary>
		private void PlayListEdit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// btnOK_Click has already validated and saved, so no prompt is shown.
			if (_isOk)
			{
				return;
			}
			// Pending means the name or volume in the controls differs from the stored values, or
			// a step was edited during this session.
			if (IsDirtyPlInfo() || _isDirty == true)
			{
				DialogResult dialogResult = DialogResult.OK;
				dialogResult = MessageBox.Show(AppUtil.GetMessage("MSG_PL_EDIT_SAVECHANGES"),
					AppUtil.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

				// Setting e.Cancel stops the form from closing.
				if (dialogResult == DialogResult.Cancel)
				{
					// Do not close the dialog
					e.Cancel = true;
					return;
				}
				else if (dialogResult == DialogResult.Yes)
				{
					// An invalid name cancels the close so the user can correct it; a valid one
					// commits and closes with OK.
					if (IsValidPlName())
					{
						ModifyPlInfo();
						if(_isDirty == false)
						{
							_isDirty = true;
						}
						DialogResult = DialogResult.OK;
					}
					else
					{
						txtPlayListName.Focus();
						// Do not close the dialog
						e.Cancel = true;
						return;
					}
				}
				else
				{
					// Leaves the stored name and volume unchanged; step edits already made in
					// _tunes stay in the caller's list.
					DialogResult = DialogResult.Cancel;
				}
			}
		}
		
		/// <summary>
		/// Inserts a blank step above the focused row, so the focused step and all after it move
		/// down one row.
		/// </summary>
		private void mnuInsert_Click(object sender, System.EventArgs e)
		{
			try
			{
				RowInfo rowInfo = grdTunes.FocusRow;
				if(rowInfo != null && rowInfo.Index > 0)
				{
					int step = rowInfo.Index - 1;

					// At the step limit, a trailing blank step is dropped to make room, unless it
					// is the step being inserted at; otherwise the limit message is shown and
					// nothing changes.
					if (CanInsertRow() == false)
					{
						if(IsBlankStep(_tunes.Count - 1) && step != _tunes.Count - 1)
						{
							_tunes.RemoveAt(_tunes.Count - 1);
						}
						else
						{
							MessageBox.Show(
								string.Format(
								AppUtil.GetMessage("ERR_BGMPL_STEPS_LIMIT_EXCEEDED"), PlayList.MaxTunesInOneBGMPlayList),
								AppUtil.ApplicationName,
								MessageBoxButtons.OK, MessageBoxIcon.Information
								);
							return;
						}
					}
					
					// Example: focus on grid row 3 gives step 2; the new blank becomes _tunes[2]
					// and the old step 2 becomes step 3.
					InsertBlankStep(step);
					
					RedimView();
					this.Refresh();
					UpdateMenuItemStatusOfStep(step);
				}
			}
			catch(Exception)
			{
				MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_INSERT"),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void mnuModify_Click(object sender, System.EventArgs e)
		{
			try
			{
				RowInfo rowInfo = grdTunes.FocusRow;

				if(rowInfo == null)
				{
					return;
				}
				if(rowInfo.Index <= 0)
				{
					return;
				}
				// Grid row index minus one is the step index; the header row (index 0) is ignored
				// above.
				SpawnStepEditWnd(rowInfo.Index - 1);
			}
			catch(Exception xObj)
			{
				MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_MODIFY"),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.UnHandled, xObj.Message);
			}
		}

		/// <summary>
		/// Deletes the selected steps and then moves focus to a remaining row; see
		/// DeleteSelectedRows for how a single step is handled.
		/// </summary>
		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				SetStatusBarText("ID_BUSY");
				if(IsSelectedRows())
				{
					DeleteSelectedRows();
				}
			}
			catch(Exception xObj)
			{
				MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_CLEAR"),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.UnHandled, xObj.Message);
			}
			finally
			{
				SetStatusBarText("ID_PL_DEFAULT_SBAR");
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies the non-blank selected steps into the form clipboard and then deletes the
		/// selection, holding the step-list lock across both.
		/// </summary>
		private void mnuCut_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Put a lock while copy-pasting
				Monitor.Enter(_tunes);
				Cursor.Current = Cursors.WaitCursor;
				SetStatusBarText("ID_BUSY");
				if(IsSelectedRows())
				{
					// Copy must come first, because the delete removes the steps that would be
					// copied.
					CopySelectedRows();
					DeleteSelectedRows();
				}
			}
			catch(Exception xObj)
			{
				MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_CUT"),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.UnHandled, xObj.Message);
			}
			finally
			{
				// Release the lock
				Monitor.Exit(_tunes);
				SetStatusBarText("ID_PL_DEFAULT_SBAR");
				Cursor.Current = Cursors.Default;
				EnableContextMenuItems(true);
			}
		}

		/// <summary>
		/// Fills the form clipboard from the selection without changing the list; blank steps are
		/// not copied.
		/// </summary>
		private void mnuCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				SetStatusBarText("ID_BUSY");
				if(IsSelectedRows())
				{
					CopySelectedRows();
				}
			}
			catch(Exception)
			{
				MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_COPY"),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

			}
			finally
			{
				Cursor.Current = Cursors.Default;
				SetStatusBarText("ID_PL_DEFAULT_SBR");
				EnableContextMenuItems(true);
			}
		}

		/// <summary>
		/// Pastes only when a row is selected and the form clipboard holds at least one step.
		/// </summary>
		private void mnuPaste_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				SetStatusBarText("ID_BUSY");
				if(IsSelectedRows() && IsValidClipboardForPaste())
				{
					PasteStepsFromClipBoard();
				}
			}
			catch(Exception xObj)
			{
				MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_PASTE"),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.UnHandled, xObj.Message);
			}
			finally
			{
				SetStatusBarText("ID_PL_DEFAULT_SBAR");
				Cursor.Current = Cursors.Default;
				EnableContextMenuItems(true);
			}
		}
		/// <summary>
		/// Runs just before the context menu opens, so Paste follows the clipboard count and
		/// cut/copy/delete follow whether the selection holds a non-blank step.
		/// </summary>
		protected void mnuPlayListEdit_Popup(object sender, System.EventArgs e)
		{
			UpdatePasteStatus();
			if(IsSelectedRowsContainData())
			{
				EnableContextMenuItems(true);
			}
			else
			{
				EnableContextMenuItems(false);
			}
		}

		/// <summary>
		/// Enables | disables context menu
		/// </summary>
		/// <param name="isEnable">true - enable, false - disable</param>
		public void EnableContextMenuItems(bool isEnable)
		{
			// Paste, Insert and Modify are not touched here; Paste is driven by UpdatePasteStatus.
			mnuCut.Enabled = isEnable;
			mnuCopy.Enabled = isEnable;
			mnuDelete.Enabled = isEnable;
		}

		/// <summary>
		/// Disables | enables | paste option in context menu based on kind of data
		/// in clipboard.
		/// </summary>
		public void UpdatePasteStatus()
		{
			// Paste is enabled whenever the form clipboard holds at least one copied step.
			if(_clipBoard.Count == 0)
			{
				mnuPaste.Enabled = false;
			}
			else
			{
				mnuPaste.Enabled = true;
			}
		}
	
		/// <summary>
		/// Updates context menu items based on step index
		/// </summary>
		/// <param name="stepIndex">step index</param>
		public void UpdateMenuItemStatusOfStep(int stepIndex)
		{
			// Disables cut, copy and delete when the given step has no file number.
			if(IsBlankStep(stepIndex))
			{
				EnableContextMenuItems(false);
			}
			else
			{
				EnableContextMenuItems(true);
			}
		}

		private bool IsValidClipboardForPaste()
		{
			// Valid clip board item should contain a playis item
			if(_clipBoard.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes clipboard steps starting at the first selected row: a blank target step is
		/// overwritten in place, otherwise a new copy is inserted before the target; the index then
		/// advances. When the list is full and the target is not blank, a trailing blank step is
		/// removed to make room, or the paste stops and the limit message is shown after the grid
		/// is refreshed.
		/// </summary>
		private void PasteStepsFromClipBoard()
		{
			// Insert the data from clipboard into _tunes
			int selectedIndex = grdTunes.Selection.GetRange().Start.Row;

			// A selection starting on the header row pastes from the first step.
			if(selectedIndex <= 0)
			{
				selectedIndex = 1;
			}
			int tunesIndex = selectedIndex - 1;
			bool pasteAbort = false;

			for(int i=0; i<_clipBoard.Count; i++)
			{
				PlayItem item = (PlayItem)_clipBoard[i];
				if(item == null)
				{
					continue;
				}
				
				// Stops once the list is over the limit or the write position is past the last
				// allowed step; with a limit of 8, tunesIndex 8 stops the loop.
				if(_tunes.Count > PlayList.MaxTunesInOneBGMPlayList ||
					tunesIndex > (PlayList.MaxTunesInOneBGMPlayList - 1))
				{
					pasteAbort = true;
					break;
				}

				// Example with a limit of 8: 8 steps whose last is blank and a non-blank target;
				// the blank is removed, leaving 7, and the insert brings it back to 8.
				if(_tunes.Count == PlayList.MaxTunesInOneBGMPlayList &&
					IsBlankStep(tunesIndex) == false)
				{
					if(IsBlankStep(_tunes.Count - 1))
					{
						_tunes.RemoveAt(_tunes.Count - 1);
					}
					else
					{
						pasteAbort = true;
						break;
					}
				}

				
				// A write position at or past the end appends the copy (Insert at Count is an
				// append); a new PlayItem is made so later pastes of the same clipboard do not
				// share objects with the list.
				if(IsStepOutOfRange(tunesIndex))
				{
					_tunes.Insert(tunesIndex, new PlayItem(item));
				}
				else if(IsBlankStep(tunesIndex))
				{
					UpdateStep(tunesIndex, item);
				}
				else
				{
					_tunes.Insert(tunesIndex, new PlayItem(item));
				}
				// Bug 13650 - 17-May-07
				if(_isDirty == false)
				{
					_isDirty = true;
				}
				// Successive clipboard steps go to consecutive positions, keeping their copied
				// order.
				tunesIndex++;
			}

			// Restores the trailing blank step if room is left, and then resizes the grid to the
			// new count.
			MayBeCreateBlankStep();
			RedimView();
			grdTunes.Refresh();

			// Reselects the row where the paste began.
			grdTunes.Rows[selectedIndex].Select = true;
			grdTunes.Rows[selectedIndex].Focus();
			UpdateMenuItemStatusOfStep(selectedIndex - 1);

			if(pasteAbort)
			{
				MessageBox.Show(
					string.Format(
					AppUtil.GetMessage("ERR_BGMPL_STEPS_LIMIT_EXCEEDED"), PlayList.MaxTunesInOneBGMPlayList),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information
					);
			}
		}

		/// <summary>
		/// Copies the four step fields into the existing PlayItem instead of replacing it, so the
		/// object in _tunes keeps its identity; a null source does nothing.
		/// </summary>
		private void UpdateStep(int stepIndex, PlayItem newData)
		{
			if(newData == null)
			{
				return;
			}
			PlayItem oldData = (PlayItem)_tunes[stepIndex];
			oldData.PlayNo = newData.PlayNo;
			oldData.Volume = newData.Volume;
			oldData.BlankTime = newData.BlankTime;
			oldData.NumBlankTime = newData.NumBlankTime;
		}

		/// <summary>
		/// True only when the grid has a selected range of at least one row.
		/// </summary>
		private bool IsSelectedRows()
		{
			Range selectedRange = grdTunes.Selection.GetRange();
			if(selectedRange == Range.Empty)
			{
				return false;
			}
			if(selectedRange.RowsCount == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Determines whether selected rows contain data or not
		/// </summary>
		/// <returns>true/false</returns>
		public bool IsSelectedRowsContainData()
		{
			// if contains atleast one playlist data then return true
			bool containsData = false;
			// Scans the selected rows, skipping the header and rows past the list end, and stops
			// at the first step with a file number.
			Range selectedRange = grdTunes.Selection.GetRange();

			for(int i=selectedRange.Start.Row; i<=selectedRange.End.Row; i++)
			{
				if(i <= 0)
				{
					continue;
				}
				if(IsStepOutOfRange(i-1))
				{
					continue;
				}
				if(IsBlankStep(i - 1) == false)
				{
					containsData = true;
					break;
				}
			}
			return containsData;
		}

	/// <summary>
	/// A step counts as blank when its PlayNo is null or empty; the index must be valid because
	/// _tunes is indexed directly.
	/// </summary>
	private bool IsBlankStep(int stepIndex)
		{
			PlayItem item = (PlayItem)_tunes[stepIndex];
			if(item.PlayNo == null)
			{
				return true;
			}
			if(item.PlayNo.Length == 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Valid step indexes are 0 to _tunes.Count - 1; anything else, including -1 for the header
		/// row, is out of range.
		/// </summary>
		private bool IsStepOutOfRange(int stepIndex)
		{
			if(stepIndex < 0)
			{
				return true;
			}
			if(stepIndex >= _tunes.Count)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces the clipboard contents with new PlayItem objects built from the non-blank
		/// selected steps, so later edits to the list do not change the clipboard.
		/// </summary>
		private void CopySelectedRows()
		{
			Range selectedRange = grdTunes.Selection.GetRange();
			_clipBoard.Clear();
			for(int i=selectedRange.Start.Row; i<=selectedRange.End.Row; i++)
			{
				if(i <= 0)
				{
					continue;
				}
				if(IsBlankStep(i-1))
				{
					continue;
				}
				// Grid row i holds step i - 1.
				_clipBoard.Add(new PlayItem((PlayItem)_tunes[i-1]));
			}
			UpdatePasteStatus();
		}

		/// <summary>
		/// Removes the selected steps under the step-list lock, then restores the trailing blank
		/// step, resizes the grid and focuses the first row of the former selection, or row 1 when
		/// that row no longer holds a step.
		/// </summary>
		private void DeleteSelectedRows()
		{
			int step = 1;

			try
			{
				Monitor.Enter(_tunes);
				if(_tunes.Count == 0)
				{
					// It should not happen
					return;
				}
				
				// A single remaining step is cleared instead of removed, so the list never becomes
				// empty.
				if(_tunes.Count == 1)
				{
					SetDefaultStepValues(0);
					// Bug 13650 - 17-May-07
					if(_isDirty == false)
					{
						_isDirty = true;
					}
					
				}
				else
				{
					Range selectedRange = grdTunes.Selection.GetRange();
	                if(selectedRange == Range.Empty)
					{
						// It should not happen
						return;
					}
					step = selectedRange.Start.Row;
					int count = 1;
					int last = selectedRange.End.Row;

					// Each removal shifts the next step up into the same index, so step only
					// advances over rows past the list end; example: rows 2 to 4 selected with 5
					// steps removes index 1 three times, taking the old steps 1, 2 and 3.
					while(count <= selectedRange.RowsCount)
					{
						if(IsStepOutOfRange(step - 1))
						{
							count++;
							step ++;
						}
						else
						{
							// Bug 13650 - 17-May-07
							if(!IsBlankStep(step - 1))
							{
								if(_isDirty == false)
								{
									_isDirty = true;
								}
							}
							// Clears the selection from the highest selected row first, since the
							// grid will lose one row for each removed step.
							grdTunes.Rows[last].Select = false;
							_tunes.RemoveAt(step - 1);
							count++;
							last--;
						}
					}
				}
			}
			catch(Exception xObj)
			{
				throw xObj;
			}
			finally
			{
				// Runs even if removal fails, so the trailing blank is restored and the lock is
				// released before the grid is updated.
				MayBeCreateBlankStep();
				Monitor.Exit(_tunes);
                
				RedimView();
				// After deleting the last rows, the old start row may be past the list end, so
				// focus falls back to row 1.
				if(IsStepOutOfRange(step - 1))
				{
					step = 1;
				}
				grdTunes.InvalidateRange(grdTunes.CompleteRange);
				grdTunes.Refresh();
				grdTunes.Rows[step].Select = true;
				grdTunes.Rows[step].Focus();
				
			}
		}

		/// <summary>
		/// A PlayItem built with no arguments is used as a blank step, and Insert at Count appends
		/// it.
		/// </summary>
		private void InsertBlankStep(int insertPos)
		{
			_tunes.Insert(insertPos, new PlayItem());
		} 

		/// <summary>
		/// Grid rows equal the fixed header rows plus one row per step; 1 header and 5 steps gives
		/// 6 rows.
		/// </summary>
		private void RedimView()
		{
			grdTunes.Redim(grdTunes.FixedRows + _tunes.Count, PlayListEditColumnsCount);
		}
		
		/// <summary>
		/// True only while the list is strictly below PlayList.MaxTunesInOneBGMPlayList.
		/// </summary>
		private bool CanInsertRow()
		{
			if(_tunes.Count < PlayList.MaxTunesInOneBGMPlayList)
			{
				return true;
			}
			return false;
		}
		                                                                                                 
		/// <summary>
		/// Clears the file number, volume and blank time of the given step, which makes it a blank
		/// step for IsBlankStep; negative indexes are ignored.
		/// </summary>
		private void SetDefaultStepValues(int atIndex)
		{
			if(atIndex < 0)
			{
				// It should not happen
				return;
			}
			PlayItem item = (PlayItem)_tunes[atIndex];
			item.PlayNo = string.Empty;
			item.Volume = string.Empty;
			item.BlankTime = string.Empty; 
		}

		/// <summary>
		/// Compares the stored name and volume with the controls; any difference means the header
		/// needs saving.
		/// </summary>
		private bool IsDirtyPlInfo()
		{
			if(_playListName.CompareTo(txtPlayListName.Text) != 0 ||
				_playListVolume.CompareTo(cboVolume.Text) != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Accepts an unchanged name without further checks; a changed name must not be longer than
		/// PlayList.PlayListNameLen and must pass AppUtil.IsASCIIHWKatakana, and each failure shows
		/// its own message.
		/// </summary>
		private bool IsValidPlName()
		{
			bool validStr = false;
			if(txtPlayListName.Text.CompareTo(_playListName) == 0)
			{
				validStr = true;
			}
			else if(txtPlayListName.Text.Length > PlayList.PlayListNameLen)
			{
				MessageBox.Show(
					string.Format(AppUtil.GetMessage("ERR_PL_NAME_TOO_LONG"), PlayList.PlayListNameLen),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if(AppUtil.IsASCIIHWKatakana(txtPlayListName.Text) == false)
			{
				MessageBox.Show(AppUtil.GetMessage("ID_ONLY_ENG_HWK"),
					AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);																																
			}
			else
			{
				validStr = true;
			}
			return validStr;
		}

		/// <summary>
		/// Copies the control values into the fields read by PlayListName and PlayListVolume;
		/// called only after IsValidPlName succeeds.
		/// </summary>
		private void ModifyPlInfo()
		{
			_playListVolume = cboVolume.Text;
			_playListName = txtPlayListName.Text; 
		}

		#region CSV Export implementation
		/// <summary>
		/// Writes a name row, a volume row, a column header row and one row per step with a file
		/// number; the control values are exported even if not yet saved with OK.
		/// </summary>
		private void ExportData(string fileName)
		{
			FileManager.CSVFile csvFile = new FileManager.CSVFile();
			csvFile.Create(fileName);
			string[] csvData = new string[2];
			csvData[0] = string.Empty;
			csvData[1] = string.Empty;

			// An empty name box falls back to the stored name.
			csvData[0] = AppUtil.GetMessage("ID_PL_CSV_PLAYLISTNAME");
			// If playlist name is not modified
			if(this.txtPlayListName.Text.Length == 0)
			{
				csvData[1] = _playListName;
			}
			else
			{
				csvData[1] = this.txtPlayListName.Text;
			}
			csvFile.Add(csvData);

			csvData[0] = string.Empty;
			csvData[1] = string.Empty;
			csvData[0] = AppUtil.GetMessage("ID_PL_CSV_OPLEVEL");

			// An empty volume selection is written as BGMPlayListCreation.DefaultPLVolume.
			if(this.cboVolume.Text.Length == 0)
			{
				csvData[1] = BGMPlayListCreation.DefaultPLVolume;
			}
			else
			{
				csvData[1] = this.cboVolume.Text;
			}
			csvFile.Add(csvData);

			// The same three-column array is refilled for the header row and for each exported
			// step row.
			string[] csvData1 = new string[CsvCols];
			csvData1[0] = AppUtil.GetMessage("ID_PL_CSV_FILENO");
			csvData1[1] = AppUtil.GetMessage("ID_PL_CSV_FILEVOL");
			csvData1[2] = AppUtil.GetMessage("ID_PL_CSV_BLANKTIME");
			csvFile.Add(csvData1);

			for(int i = 0; i < _tunes.Count; i++)
			{
				PlayItem item = (PlayItem)_tunes[i];
				// Blank steps, such as the trailing one, are not exported.
				if(item.PlayNo.Length != 0)
				{
					csvData1[0] = item.PlayNo;
					// Check if tune volume is empty
					string tuneVolume = string.Empty;
					if(item.Volume == null)
					{
						tuneVolume = BGMPlayListCreation.DefaultStepVolume;
					}
					else if(item.Volume.Length == 0)
					{
						tuneVolume = BGMPlayListCreation.DefaultStepVolume;
					}
					else
					{
						tuneVolume = item.Volume;
					}
					csvData1[1] = tuneVolume;
					// The blank time is written after the text of the CSV_QUOTE message.
					csvData1[2] = string.Format("{0}{1}", AppUtil.GetMessage("CSV_QUOTE"), item.BlankTime);
					csvFile.Add(csvData1);
				}
			}

			csvFile.Close();
		}
		#endregion
		
		/// <summary>
		/// Shows the localized text for msgId in the main form's status bar.
		/// </summary>
		private void SetStatusBarText(string msgId)
		{
			AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage(msgId);
		}

		/// <summary>
		/// Order matters: the templates must exist before binding, FixedRows must be 1 before
		/// RedimView so the header row is counted, and column widths are set after Redim creates
		/// the columns.
		/// </summary>
		private void SetupTunesView()
		{
			_altRowModel.BackColor = Color.FromArgb(237, 243, 254);
			SetupGridHeader();
			SetupGridDataCells();
			MayBeCreateBlankStep();
			// The single fixed row is the header at grid row 0, which is why step indexes
			// elsewhere are row minus one.
			grdTunes.FixedRows = 1;
			RedimView();
			SetGridProperties();
            
			for(int i=0; i<_columnsData.Length; i++)
			{
				_columnsData[i].BindToGrid(grdTunes);
				_columnsHeader[i].BindToGrid(grdTunes);
			}
		}

		/// <summary>
		/// Each data template is given this form, a field selector and the step list, and reads the
		/// value for its column from the list.
		/// </summary>
		private void SetupGridDataCells()
		{
			_columnsData = new CellVirtual[PlayListEditColumnsCount];
			_columnsData[0] = new PlayListEditCellTemplate(
				this, BGMPLEditFields.Id, _tunes );
			_columnsData[0].TextAlignment = ContentAlignment.MiddleCenter;
			_columnsData[0].EditableMode = EditableMode.None;
			// The step number column is read-only and drawn like a row header with button
			// behaviour.
			_columnsData[0].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
			_columnsData[0].Behaviors.Add(SourceGrid2.BehaviorModels.Button.Default);

			_columnsData[1] = new PlayListEditCellTemplate(
				this, BGMPLEditFields.FileNo, _tunes);
			_columnsData[1].TextAlignment = ContentAlignment.MiddleLeft;

			_columnsData[2] = new PlayListEditCellTemplate(
				this, BGMPLEditFields.Volume, _tunes);
			_columnsData[2].TextAlignment = ContentAlignment.MiddleLeft;

			_columnsData[3] = new PlayListEditCellTemplate(
				this, BGMPLEditFields.Blank, _tunes);
			_columnsData[3].TextAlignment = ContentAlignment.MiddleLeft;
	  
		}

		#region Header Template

		/// <summary>
		/// Header texts are loaded through AppUtil.GetMessage in the same column order as the data
		/// templates.
		/// </summary>
		private void SetupGridHeader()
		{
			_columnsHeader = new PlayListEditHeaderTemplate[PlayListEditColumnsCount];
			_columnsHeader[0] = new PlayListEditHeaderTemplate(
				AppUtil.GetMessage("ID_PL_EDIT_SLNO") );
			_columnsHeader[1] = new PlayListEditHeaderTemplate(
				AppUtil.GetMessage("ID_PL_EDIT_FILENO") );
			_columnsHeader[2] = new PlayListEditHeaderTemplate(
				AppUtil.GetMessage("ID_PL_EDIT_FILEVOL") );
			_columnsHeader[3] = new PlayListEditHeaderTemplate(
				AppUtil.GetMessage("ID_PL_BLANKTIME") );
		}
		#endregion

		#region Grid Propertites
		/// <summary>
		/// Selection is whole rows with a single range; column 0 is fixed at 40 pixels and the rest
		/// of the width, less 60, is split 35/30/35.
		/// </summary>
		private void SetGridProperties()
		{
			grdTunes.Selection.SelectionMode = GridSelectionMode.Row;
			grdTunes.Selection.EnableMultiSelection = false;

			grdTunes.Columns[0].Width = 40;
			// Example: a grid 460 pixels wide leaves 400, giving columns of 140, 120 and 140
			// pixels.
			grdTunes.Columns[1].Width = (grdTunes.Width - 60) * 35 / 100;
			grdTunes.Columns[2].Width = (grdTunes.Width - 60) * 30 / 100;
			grdTunes.Columns[3].Width = (grdTunes.Width - 60) * 35 / 100;

			grdTunes.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdTunes.Columns[1].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdTunes.Columns[2].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdTunes.Columns[3].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
		}
		#endregion
		
		/// <summary>
		/// Appends a blank step when the list is empty or its last step has a file number, unless
		/// the list is at the step limit; an existing trailing blank is left alone.
		/// </summary>
		private void MayBeCreateBlankStep()
		{
			// Create a blank step at the end, so as to enable insert at the end
			if(_tunes == null)
			{
				return;
			}

			if(!CanInsertRow())
			{
				return;
			}

			if(_tunes.Count == 0)
			{
				InsertBlankStep(0);
			}
			else
			{
				PlayItem lastStep = (PlayItem)_tunes[_tunes.Count - 1];
				// The last step's PlayNo is read without a null check, so an existing last step is
				// expected to hold a non-null file number.
				if(lastStep.PlayNo.Length != 0)
				{
					InsertBlankStep(_tunes.Count);
				}
			}
		}
		/// <summary>
		/// Spawns step edit window
		/// </summary>
		/// <param name="tuneIndex">index of the tune</param>
		public void SpawnStepEditWnd(int tuneIndex)
		{
			try
			{
				// The step edit dialog is created and titled once, then reused for later edits.
				if(_playListStepEditWnd == null)
				{
					_playListStepEditWnd = new PlayListStepEdit(_refPlayListCreation);
					_playListStepEditWnd.SetDefaultValues();
					_playListStepEditWnd.Text = AppUtil.GetMessage("ID_BGMPL_STEPEDIT_TITLE");
					_playListStepEditWnd.StepLabel = AppUtil.GetMessage("ID_BGMPL_STEPEDIT_LABEL");
				}
				// The dialog shows a step number counted from 1, while tuneIndex is counted from
				// 0.
				_playListStepEditWnd.StepNo = tuneIndex + 1;
				PlayItem item = (PlayItem)_tunes[tuneIndex];
				_playListStepEditWnd.FileNo = item.PlayNo;
				_playListStepEditWnd.FileVol = item.Volume;
				_playListStepEditWnd.BlankTimeStr = item.BlankTime;

				// Changes are written back to the same PlayItem in _tunes only when the user
				// confirms with OK and the dialog reports a change.
				if(DialogResult.OK == _playListStepEditWnd.ShowDialog(this))
				{
					// BUG 13650 - 17-May-07
					if(_playListStepEditWnd.IsDirty)
					{
						item.PlayNo = _playListStepEditWnd.FileNo;
						item.Volume = _playListStepEditWnd.FileVol;
						item.BlankTime = _playListStepEditWnd.BlankTimeStr;
						_isDirty = true;
					}
				}
			}
			catch(Exception xObj)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.UnHandled, xObj.Message);
			}
			finally
			{
				// Editing the trailing blank step gives it a file number, so a new blank is
				// appended and the grid grows by one row.
				MayBeCreateBlankStep();
				RedimView();
				this.Refresh();
				UpdateMenuItemStatusOfStep(tuneIndex);
				_playListStepEditWnd.SetDefaultValues();
			}
		}
	}
}
