/*
 * Edits one CM playlist in a dialog: its name, its output level and an ordered list of PlayItem
 * steps, shown in a virtual grid under a header row. The caller passes in the step list, the name,
 * the volume and the creation window through properties before showing it. Load builds column
 * templates bound to that list, adds a trailing blank step and sizes the grid. Menu actions that
 * change steps edit the list in place and then resize the grid with RedimView, so grid row n shows
 * step n - 1. OK and Closing decide whether the edited name and volume are stored, and CSV export
 * writes the current values.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using SourceGrid2;
using SourceGrid2.Cells.Virtual;
using ErrorLogger;
using SourceLibrary;
using FileManager;
using Framework;

namespace TORNEVAN
{
    /// <summary>
    /// Summary description for PlayListEdit.
    /// </summary>
    public class CMPlayListEdit : System.Windows.Forms.Form
    {
        #region Member variables

        /// <summary>
        /// Grid columns in order: step number, file number, volume and blank time, matching the
        /// four templates built in SetupGridDataCells and SetupGridHeader.
        /// </summary>
        private const int PlayListEditColumnsCount = 4;
        /// <summary>
        /// Width of the widest CSV row, the step rows. The name and output-level rows use CsvCols -
        /// 1, which is two cells.
        /// </summary>
        private const int CsvCols = 3;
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
        /// A virtual grid that stores no cells. GettingCell hands it a shared template for each
        /// position, and the row count is set only through RedimView.
        /// </summary>
        private SourceGrid2.GridVirtual grdTunes;

        /// <summary>
        /// One header template per column, all used for grid row 0.
        /// </summary>
        private CMPlayListEditHeaderTemplate[] _columnsHeader;
        /// <summary>
        /// One template per column, shared by every step row. The templates were given _tunes, so
        /// the text they show comes from the step list rather than from the grid.
        /// </summary>
        private CellVirtual[] _columnsData;

        private SourceGrid2.VisualModels.Common _altRowModel;
        /// <summary>
        /// Refreshed at the end of Load and passed to the step-edit window when that window is
        /// first created.
        /// </summary>
        private CMPlayListCreation _refPlayListCreation;
        /// <summary>
        /// The name given before load. IsDirtyPlInfo compares the text box with it, and only
        /// ModifyPlInfo overwrites it, on OK or on Yes in the close prompt.
        /// </summary>
        private string _playListName;
        /// <summary>
        /// The volume text given before load, compared with the combo box and replaced only by
        /// ModifyPlInfo.
        /// </summary>
        private string _playListVolume;
        /// <summary>
        /// The caller's step list, edited in place. Step i appears in grid row i + 1. It also
        /// serves as the lock object for GettingCell, cut and delete.
        /// </summary>
        private ArrayList _tunes;
        private int _playListIndex;
        /// <summary>
        /// Holds PlayItem copies for this dialog only. The system clipboard is not used, and paste
        /// is enabled only while this list has entries.
        /// </summary>
        private ArrayList _clipBoard;
        /// <summary>
        /// Created on the first edit request and kept for later ones.
        /// </summary>
        private PlayListStepEdit _playListStepEditWnd;
        /// <summary>
        /// Set by any step change or by storing the name and volume. Only Load clears it, so once
        /// set it stays set for the rest of that showing.
        /// </summary>
        private bool _isDirty;
        /// <summary>
        /// Lets the Closing handler tell a close started by OK from any other close.
        /// </summary>
        private bool _isOk;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Properties

        /// <summary>
        /// The dialog edits this list in place. Set it before the form loads, because the grid
        /// templates keep this reference.
        /// </summary>
        public ArrayList TunesList
        {
            get { return _tunes; }
            set { _tunes = value; }
        }

        /// <summary>
        /// Must be set before the form is shown. The load handler refreshes it, and the step-edit
        /// window is created from it.
        /// </summary>
        public CMPlayListCreation PlayListCreationWnd
        {
            set { _refPlayListCreation = value; }
        }

        /// <summary>
        /// Before load this fills the name box. After an OK close it holds the name that was
        /// entered.
        /// </summary>
        public string PlayListName
        {
            get { return _playListName; }
            set { _playListName = value; }
        }

        /// <summary>
        /// Before load this sets the volume combo text. After an OK close it holds the chosen
        /// volume text.
        /// </summary>
        public string PlayListVolume
        {
            get { return _playListVolume; }
            set { _playListVolume = value; }
        }

        public int PlayListIndex
        {
            set { _playListIndex = value; }
        }

        /// <summary>
        /// Read by the caller after the dialog closes. It is true when steps changed or when a new
        /// name or volume was stored.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
        }

        #endregion

        #region Constructor & Distructor

        /// <summary>
        /// Only fields are set here. The grid templates are built in Load, so _columnsHeader and
        /// _columnsData stay null until the form loads.
        /// </summary>
        public CMPlayListEdit()
        {
            InitializeComponent();
            _columnsHeader = null;
            _columnsData = null;
            _refPlayListCreation = null;
            // This sets capacity only; the list starts empty.
            _tunes = new ArrayList(PlayList.MaxTunesInOneCMPlayList);
            _isDirty = false;
            _playListName = string.Empty;
            _playListVolume = string.Empty;
            _playListStepEditWnd = null;
            _altRowModel = new SourceGrid2.VisualModels.Common(false);
            // Each dialog instance has its own clipboard, which Load clears again.
            _clipBoard = new ArrayList();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
                if (components != null) 
                    components.Dispose();
            base.Dispose( disposing );
            // These fields are cleared after the base dispose. Setting _tunes to null drops only
            // this form's reference, and the caller's list keeps its steps.
            _columnsHeader = null;
            _columnsData = null;
            _refPlayListCreation = null;
            _tunes = null;
            _isDirty = false;
            _playListName = string.Empty;
            _playListVolume = string.Empty;
            // The clipboard is cleared whether or not disposing is true.
            _clipBoard.Clear();
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CMPlayListEdit));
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
            this.grdTunes.ContextMenuStyle = ContextMenuStyle.None;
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
            // CMPlayListEdit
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
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "CMPlayListEdit";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PlayListEdit_Closing);
            this.Load += new System.EventHandler(this.CMPlayListEdit_Load);
            this.grpSteps.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Methodes
        #region event handlers methodes
        /// <summary>
        /// Prepares the dialog each time it loads: it resets the flags, builds the grid from _tunes
        /// and fills the name and volume controls. The finally block runs even after a failure, so
        /// the cursor, status text and menu state are always restored.
        /// </summary>
        private void CMPlayListEdit_Load(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                SetStatusBarText("ID_OCM_BUSY");

                // The selection handler is attached here rather than in InitializeComponent, so it
                // is hooked up on each load.
                grdTunes.Selection.SelectionChange
                    += new SourceGrid2.SelectionChangeEventHandler(this.Selection_SelectionChange);

                // These captions replace the menu texts that InitializeComponent read from the
                // form resources.
                mnuModify.Text = AppUtil.GetMessage("ID_MNU_EDIT");
                mnuCopy.Text = AppUtil.GetMessage("ID_MNU_COPY");
                mnuPaste.Text = AppUtil.GetMessage("ID_MNU_PASTE");
                mnuCut.Text = AppUtil.GetMessage("ID_MNU_CUT");
                mnuDelete.Text = AppUtil.GetMessage("ID_MNU_DELETE");
                mnuInsert.Text = AppUtil.GetMessage("ID_MNU_INSERT");

                // Resetting the clipboard and both flags lets a reused dialog start clean on every
                // showing.
                _clipBoard.Clear();
                _isDirty = false;
                _isOk = false;

                _isDirty = false;
                // The grid is built before the controls are filled. Both controls are set from the
                // stored values, so IsDirtyPlInfo returns false until the user types.
                SetupTunesView();
                txtPlayListName.Text = _playListName;
                cboVolume.Text = _playListVolume;
            }
            catch (System.Exception   except)
            {
                // A load failure is logged and reported, but the dialog still opens with whatever
                // was set up before the error.
                ErrorLog.Write(LogType.FILE, except.Message);
                MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_LOAD"),
                    AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Cut, copy and delete start enabled. Selection_SelectionChange narrows them as
                // soon as a selection arrives.
                EnableContextMenuItems(true);
                Cursor.Current = Cursors.Default;
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                // Repaints the main window so that the status bar text set above is shown at once.
                AppUtil.GetMainForm().Update();
                _refPlayListCreation.Refresh();
                this.Refresh();
                // Focus the first step only when a data row exists below the header.
                if (2 <= grdTunes.RowsCount)
                {
                    grdTunes.Rows[1].Focus();
                }
            }
        }
        private void Selection_SelectionChange(object sender, SourceGrid2.SelectionChangeEventArgs e)
        {
            // Row 0 is skipped. Cut, copy and delete are disabled when every selected step is
            // blank.
            if (0 == e.Range.RowsCount)
                return;
            bool isBlankStep = true;
            // The loop converts grid rows to step indexes with index - 1. Example: with rows 1 to
            // 3 selected, step 0 blank and step 1 holding a file number, the loop stops at row 2
            // and the items stay enabled.
            for (int index = e.Range.Start.Row; index <= e.Range.End.Row; ++index)
            {
                if (0 < index)
                {
                    if (false == IsBlankStep(index - 1))
                    {
                        isBlankStep = false;
                        break;
                    }
                }
            }
            if (isBlankStep)
            {
                EnableContextMenuItems(false);
            }
            else
            {
                EnableContextMenuItems(true);
            }
        }
        /// <summary>
        /// Answers the virtual grid's request for a template at one position. A row past the last
        /// step gets no template, so the cell there stays empty.
        /// </summary>
        private void grdTunes_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
        {
            try
            {
                // Locks the same object that cut and delete lock.
                System.Threading.Monitor.Enter(_tunes);
                if (e.Position.Row == 0)
                {
                    // The virtual grid asks for a template for each cell. Rows past the last step
                    // get no cell.
                    e.Cell = _columnsHeader[e.Position.Column];
                }
                else if (!IsStepOutOfRange(e.Position.Row - 1))
                {
                    // The column picks the template, and the template reads the value of the step
                    // for this row from the list it was given.
                    e.Cell = _columnsData[e.Position.Column];
                }
            }
            catch (Exception exp)
            {
                // Errors are only logged, and the requested cell is left unset.
                ErrorLog.Write(LogType.FILE, exp.Message);
            }
            finally
            {
                System.Threading.Monitor.Exit(_tunes);
            }
        }
        /// <summary>
        /// Asks for a target file and exports the current dialog values to it. A cancelled file
        /// dialog writes nothing.
        /// </summary>
        private void btnExportToCSV_Click(object sender, System.EventArgs e)
        {
            try
            {
                SetStatusBarText("ID_PL_EXPORT_SBAR");
                Cursor.Current = Cursors.WaitCursor;
                SaveFileDialog saveDlgBox = new SaveFileDialog();
                saveDlgBox.Title = AppUtil.GetMessage("ID_PL_EXPORT_TO");
                saveDlgBox.RestoreDirectory = true;
                // The CSV filter comes first, so it is the one selected when the file dialog
                // opens.
                saveDlgBox.Filter = "CSV Files (*.csv)|*.csv|All Files(*.*)|*.*";
                if (DialogResult.OK == saveDlgBox.ShowDialog(this))
                {
                    ExportData(saveDlgBox.FileName);
                }
            }
            catch(Exception exp)
            {
                // Any failure, including one while writing inside ExportData, reaches the user as
                // the same export error message.
                MessageBox.Show(AppUtil.GetMessage("ERR_PL_EXPORT_TO_CSV"),
                    AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.FILE, exp.Message);
            }
            finally
            {
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                Cursor.Current = Cursors.Default;
            }
        }
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Before close we have to check playlist info is modified or not.
            // if modified, then check the playlist name is valid or not.
            // if proper, proceed with saving changes, otherwise set the focus to 
            // txtPlayListName 
            if (true == IsDirtyPlInfo())
            {
                if (true == IsValidPlName())
                {
                    // ModifyPlInfo copies the controls into the stored fields, which makes
                    // IsDirtyPlInfo return false from here on.
                    ModifyPlInfo();
                    // IsDirty also reports name or volume changes to the caller, not only step
                    // changes.
                    if (false == _isDirty)
                    {
                        _isDirty = true;
                    }
                }
                else
                {
                    // focus to txtPlayListName
                    txtPlayListName.Focus();
                    return;
                }
            }
            // Set before DialogResult (Mono raises Closing when it is set) and Close, so the
            // Closing handler skips the unsaved-changes prompt.
            _isOk = true;
            this.DialogResult = DialogResult.OK;
            Close();
        }
        private void PlayListEdit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // OK has already stored the changes and set the result, so no prompt is shown.
            if (_isOk) return;
            // The step list is edited in place, so the steps already hold their changes whatever
            // is answered here. The answer decides only the name, the volume and the DialogResult
            // the caller sees.
            if (true == IsDirtyPlInfo() || _isDirty == true)
            {
                DialogResult ret = DialogResult.OK;
                ret = MessageBox.Show(AppUtil.GetMessage("MSG_PL_EDIT_SAVECHANGES"),
                    AppUtil.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                // Cancel keeps the dialog open. Yes stores a valid name and keeps the dialog open
                // for an invalid one. No closes with DialogResult.Cancel.
                if (DialogResult.Cancel == ret)
                {
                    e.Cancel = true;
                    return;
                }
                else if (DialogResult.Yes == ret)
                {
                    if (true == IsValidPlName())
                    {
                        ModifyPlInfo();
                        if (false == _isDirty)
                        {
                            _isDirty = true;
                        }
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        txtPlayListName.Focus();
                        e.Cancel = true;
                    }
                }
                else
                {
                    // The stored name and volume keep their load values. The step edits remain in
                    // the caller's list, and only the Cancel result marks them as not accepted.
                    this.DialogResult = DialogResult.Cancel;
                }
            }
        }
        /// <summary>
        /// Inserts a blank step above the focused step, keeping the list within
        /// PlayList.MaxTunesInOneCMPlayList.
        /// </summary>
        private void mnuInsert_Click(object sender, System.EventArgs e)
        {
            try
            {
                SourceGrid2.RowInfo row = grdTunes.FocusRow;
                if (row != null)
                {
                    // Row 0 is the header, so insert does nothing while it has focus.
                    if (row.Index > 0)
                    {
                        // Grid row 0 is the header, so grid row n shows step n - 1.
                        int insertPos = row.Index - 1;

                        if (false == CanInsertRow())
                        {
                            // When the list is full, the trailing blank step is dropped to make
                            // room. If the insert position is that blank step itself, the limit
                            // message is shown instead.
                            if (true == IsBlankStep(_tunes.Count-1) && insertPos != (_tunes.Count - 1))
                            {
                                // Example with maximum M and a blank last step: inserting at step
                                // 1 removes step M - 1 and then inserts a blank at step 1, so the
                                // count stays at M.
                                _tunes.RemoveAt(_tunes.Count - 1);
                            }
                            else
                            {
                                MessageBox.Show(String.Format(AppUtil.GetMessage("ERR_PL_STEPS_LIMIT_EXCEEDED"), PlayList.MaxTunesInOneCMPlayList),
                                    AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        // The step at insertPos and every step after it move down one place.
                        InsertBlankStep(insertPos);
                        // The row count is updated before the refresh, so the new last step gets a
                        // grid row.
                        RedimView();
                        this.Refresh();
                        // Menu state follows the new blank step, which disables cut, copy and
                        // delete.
                        UpdateMenuItemStatusOfStep(insertPos);
                    }
                }
            }
            catch (Exception)
            {
                // Insert failures are reported but not logged.
                MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_INSERT"), 
                    AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void mnuModify_Click(object sender, System.EventArgs e)
        {
            try
            {
                RowInfo focusRow = grdTunes.FocusRow;
                // With no focus row, or the header row focused, there is no step to edit.
                if (focusRow == null)
                {
                    return;
                }
                if (focusRow.Index < 1)
                {
                    return;
                }
                // The grid row is converted to its step index. SpawnStepEditWnd catches its own
                // errors, so this handler reports only failures outside it.
                SpawnStepEditWnd(focusRow.Index - 1);
            }
            catch (Exception exp)
            {
                MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_MODIFY"), AppUtil.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.FILE, exp.Message);
            }
        }
        private void mnuDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");

                // Without a selected row there is nothing to delete, and the list is left as it
                // is.
                if (IsSelectedRows())
                {
                    DeleteSelectedRows();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_CLEAR"),
                    AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.FILE, exp.Message);
            }
            finally
            {
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                Cursor.Current = Cursors.Default;
            }
        }
        private void mnuCut_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Monitor locks are reentrant, so the lock DeleteSelectedRows takes on the same
                // object does not block here.
                System.Threading.Monitor.Enter(_tunes);
                Cursor.Current = Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");
                if (IsSelectedRows())
                {
                    // The copy has to come before the delete, because DeleteSelectedRows removes
                    // the steps from _tunes.
                    CopySelectedRows();
                    DeleteSelectedRows();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_CUT"),
                    AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.FILE, exp.Message);
            }
            finally
            {
                System.Threading.Monitor.Exit(_tunes);
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                Cursor.Current = Cursors.Default;
                // After the cut, cut, copy and delete are enabled whatever row now has focus.
                EnableContextMenuItems(true);
            }
        }
        private void mnuCopy_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");
                if (IsSelectedRows())
                {
                    CopySelectedRows();
                }
            }
            catch (Exception )
            {
                MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_COPY"), 
                    AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                // The items are re-enabled after the copy. Paste state was already updated inside
                // CopySelectedRows.
                EnableContextMenuItems(true);
            }
        }
        private void mnuPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");
                // Paste needs a selected row, because the first selected grid row is the target
                // position.
                if (IsSelectedRows())
                {
                    if (IsValidClipboardForPaste())
                    {
                        PasteStepsFromClipBoard();
                    }
                }
            }
            catch (Exception        ex)
            {
                MessageBox.Show(AppUtil.GetMessage("ERR_PL_EDIT_PASTE"),
                AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.FILE, ex.Message);
            }
            finally
            {
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                Cursor.Current = Cursors.Default;
                EnableContextMenuItems(true);
            }
        }
        #endregion

        protected void mnuPlayListEdit_Popup(object sender, System.EventArgs e)
        {
            // Paste depends only on the clipboard. Cut, copy and delete need a step with a file
            // number in the selection.
            UpdatePasteStatus();
            if (IsSelectedRowsContainData())
            {
                EnableContextMenuItems(true);
            }
            else
            {
                EnableContextMenuItems(false);
            }
        }
        /// <summary>
        /// Paste, insert and modify are left as they are.
        /// </summary>
        public void EnableContextMenuItems(bool isEnable)
        {
            mnuCut.Enabled = isEnable;
            mnuCopy.Enabled = isEnable;
            mnuDelete.Enabled = isEnable;
        }
        /// <summary>
        /// Called after each copy and on every popup, so paste tracks whether the last copy kept
        /// any steps.
        /// </summary>
        public void UpdatePasteStatus()
        {
            if (_clipBoard.Count == 0)
            {
                mnuPaste.Enabled = false;
            }
            else
            {
                mnuPaste.Enabled = true;
            }
        }
        /// <summary>
        /// stepIndex is a step index rather than a grid row. It must lie inside _tunes, because
        /// IsBlankStep reads the list directly.
        /// </summary>
        public void UpdateMenuItemStatusOfStep(int stepIndex)
        {
            if (IsBlankStep(stepIndex))
            {
                EnableContextMenuItems(false);
            }
            else
            {
                EnableContextMenuItems(true);
            }
        }
        /// <summary>
        /// Only the count is checked here. Null entries are skipped one by one during paste.
        /// </summary>
        private bool IsValidClipboardForPaste()
        {

            if (0 < _clipBoard.Count)
            {
                return true;
            }
            return false;
        }
        private void PasteStepsFromClipBoard()
        {
            // Start.Row is a grid row, so it is one greater than the step index it targets.
            int insertPos = grdTunes.Selection.GetRange().Start.Row;
            // A selection on the header row maps to the first step.
            if (insertPos <= 0)
            {
                insertPos = 1;
            }
            int playListInsertPos = insertPos - 1;
            Boolean showLimitExceedMessage = false;
            for (int index = 0; index < _clipBoard.Count; ++index)
            {
                PlayItem data = (PlayItem)_clipBoard[index];
                
                // A null entry is skipped without moving the target position.
                if (data == null) continue;

                // Stop when the list is already over the maximum, or when the next position is
                // past the last allowed step index.
                if (_tunes.Count > PlayList.MaxTunesInOneCMPlayList
                    || playListInsertPos > (PlayList.MaxTunesInOneCMPlayList - 1))
                {
                    showLimitExceedMessage = true;
                    break;
                }

                // A full list can take a new step only by overwriting a blank step at the target
                // or by dropping the trailing blank step. Otherwise pasting stops, and the items
                // already placed stay.
                if (_tunes.Count == PlayList.MaxTunesInOneCMPlayList && !IsBlankStep(playListInsertPos))
                {
                    if (true == IsBlankStep(_tunes.Count - 1))
                    {
                        // Remove the last play step to accommodate clipboards contents
                        _tunes.RemoveAt(_tunes.Count - 1);
                    }
                    else
                    {
                        showLimitExceedMessage = true;
                        break;
                    }
                }

                // A position past the end appends, a blank step is overwritten in place, and any
                // other step is pushed down by the inserted one. Example: two copied items, grid
                // row 3 selected and step 2 blank: the first item overwrites step 2 and the second
                // is inserted at step 3.
                if (IsStepOutOfRange(playListInsertPos))
                {
                    // A new PlayItem is built from the clipboard item, so the clipboard item is
                    // not itself put into the list.
                    _tunes.Insert(playListInsertPos, new PlayItem(data));
                }
                else
                {
                    if (IsBlankStep(playListInsertPos))
                    {
                        UpdateStep(playListInsertPos, data);
                    }
                    else
                    {
                        _tunes.Insert(playListInsertPos, new PlayItem(data));
                    }
                }
                if (_isDirty == false)
                {
                    _isDirty = true;
                }
                // The position moves on after each placed item, so the clipboard items land in
                // consecutive steps.
                ++playListInsertPos;
            }
            // The limit message is shown only after the grid is redrawn, so the steps pasted
            // before the stop are already visible.
            MayBeCreateBlankStep();
            // RedimView runs after MayBeCreateBlankStep, so the row count includes any trailing
            // blank step that was added.
            RedimView();
            grdTunes.Refresh();
            grdTunes.Rows[insertPos].Select = true;
            grdTunes.Rows[insertPos].Focus();
            // Menu state follows the first target step, which now holds the first pasted item.
            UpdateMenuItemStatusOfStep(insertPos - 1);
            if (showLimitExceedMessage == true)
            {
                MessageBox.Show(String.Format(AppUtil.GetMessage("ERR_PL_STEPS_LIMIT_EXCEEDED"), PlayList.MaxTunesInOneCMPlayList),
                    AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void UpdateStep(int stepIndex, PlayItem newData)
        {
            if (newData == null) return;
            // Fields are copied into the existing step rather than replacing it, so the object
            // held in _tunes stays the same.
            PlayItem data = (PlayItem)_tunes[stepIndex];
            data.PlayNo = newData.PlayNo;
            data.Volume = newData.Volume;
            data.BlankTime = newData.BlankTime;
            data.NumBlankTime = newData.NumBlankTime;
        }
        private bool IsSelectedRows()
        {
            // Range.Empty or a range without rows means there is nothing to act on.
            SourceGrid2.Range range = grdTunes.Selection.GetRange();
            if (range == SourceGrid2.Range.Empty)
            {
                return false;
            }
            if (0 == range.RowsCount)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true at the first selected row whose step has a file number. The header row and
        /// rows past the last step are skipped.
        /// </summary>
        public bool IsSelectedRowsContainData()
        {
            Boolean enable = false;
            SourceGrid2.Range range = grdTunes.Selection.GetRange();
            for (int index = range.Start.Row; index <= range.End.Row; ++index)
            {
                if (0 < index)
                {
                    if ((!IsStepOutOfRange(index - 1)) && (!IsBlankStep(index - 1)))
                    {
                        enable = true;
                        break;
                    }
                }
            }
            return enable;
        }
        /// <summary>
        /// stepIndex must be within _tunes, since the ArrayList indexer throws for any other value.
        /// A null or empty PlayNo counts as blank.
        /// </summary>
        private bool IsBlankStep(int stepIndex)
        {
            PlayItem data = (PlayItem)_tunes[stepIndex];
            if (data.PlayNo == null)
            {
                return true;
            }
            if (data.PlayNo.Length == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Callers check this before reading a step for a grid row that may lie below the last
        /// step.
        /// </summary>
        private bool IsStepOutOfRange(int stepIndex)
        {
            if (stepIndex < 0)
            {
                return true;
            }
            if (stepIndex >= _tunes.Count)
            {
                return true;
            }
            return false;
        }
        private void CopySelectedRows()
        {
            SourceGrid2.Range range = grdTunes.Selection.GetRange();
            // Each copy replaces the clipboard. Blank steps are skipped, so copying only blank
            // steps leaves the clipboard empty and paste disabled.
            _clipBoard.Clear();
            for (int rowIndex = range.Start.Row; rowIndex <= range.End.Row; ++rowIndex)
            {
                if (0 < rowIndex)
                {
                    if (false == IsBlankStep(rowIndex - 1))
                    {
                        // A new PlayItem is stored, so later edits of the step do not change what
                        // is on the clipboard.
                        _clipBoard.Add(new PlayItem((PlayItem)_tunes[rowIndex - 1]));
                    }
                }
            }
            UpdatePasteStatus();
        }
        /// <summary>
        /// Removes the steps of the selected grid rows under the _tunes lock, then rebuilds the
        /// trailing blank step, resizes the grid and moves focus.
        /// </summary>
        private void DeleteSelectedRows()
        {
            // Row 1 is focused when the method returns early. The finally block still runs then,
            // and with zero steps MayBeCreateBlankStep first adds the step that row 1 shows.
            int focusRowIndex = 1;
            try
            {
                System.Threading.Monitor.Enter(_tunes);
                // An empty list has nothing to remove. The finally block still adds the blank
                // step.
                if (0 == _tunes.Count)
                {
                    return;
                }
                else if (1 == _tunes.Count)
                {
                    // A single step is cleared rather than removed, so the list is never left
                    // empty.
                    SetDefaultStepValues(0);
                    if (false == _isDirty)
                    {
                        _isDirty = true;
                    }
                    return;
                }
                SourceGrid2.Range range = grdTunes.Selection.GetRange();

                if (range == SourceGrid2.Range.Empty)
                {
                    return;
                }
                // setting focus row
                focusRowIndex = range.Start.Row;
                // Counts the selected rows handled so far, from 1 up to the number of rows in the
                // range.
                int rowsToSelect = 1;
                int index = range.End.Row;
                // Each pass removes at the same step index, because the steps after it move up by
                // one. Rows past the last step only advance focusRowIndex. Example: with 5 steps
                // and grid rows 2 to 4 selected, step index 1 is removed three times, which takes
                // the original steps 1, 2 and 3.
                while (rowsToSelect <= range.RowsCount)
                {
                    if (IsStepOutOfRange(focusRowIndex - 1))
                    {
                        ++rowsToSelect;
                        ++focusRowIndex;
                        continue;
                    }
                    // Only the removal of a step with a file number marks the list dirty. Removing
                    // blank steps alone leaves it unchanged.
                    if ((false == IsBlankStep(focusRowIndex-1)) && (_isDirty == false))
                    {
                        _isDirty = true;
                    }
                    // index starts at the bottom of the selection and only clears selection flags.
                    // RedimView adjusts the row count afterwards.
                    grdTunes.Rows[index].Select = false;
                    _tunes.RemoveAt(focusRowIndex-1);
                    ++rowsToSelect;
                    --index;
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                // This runs even when a removal throws. It restores the trailing blank step and
                // releases the lock taken above, then resizes the grid to the new count before
                // rows are used by index.
                MayBeCreateBlankStep();
                System.Threading.Monitor.Exit(_tunes);
                RedimView();
                // If the first selected step no longer exists, focus falls back to the first data
                // row.
                if (IsStepOutOfRange(focusRowIndex - 1))
                {
                    focusRowIndex = 1;
                }
                // Steps after the removed ones have shifted up, so the whole grid is invalidated
                // rather than just the deleted rows.
                grdTunes.InvalidateRange(grdTunes.CompleteRange);
                grdTunes.Refresh();
                grdTunes.Rows[focusRowIndex].Select = true;
                grdTunes.Rows[focusRowIndex].Focus();
            }
        }
        /// <summary>
        /// The step at insertPos and all later steps move down one index.
        /// </summary>
        private void InsertBlankStep(int insertPos)
        {
            _tunes.Insert(insertPos, new PlayItem());
        }
        private void RedimView()
        {
            // One header row plus one row per step, with four columns.
            grdTunes.Redim(grdTunes.FixedRows + _tunes.Count, 
                PlayListEditColumnsCount);
        }
        private bool CanInsertRow()
        {
            // At the maximum step count the list is full, and no step may be added.
            if(_tunes.Count >= PlayList.MaxTunesInOneCMPlayList)
            {
                return false;
            }
            return true;
        }
        private void SetDefaultStepValues(int atIndex)
        {
            // A negative index is ignored, and an index past the end throws. NumBlankTime is not
            // reset.
            if (atIndex < 0) return;

            PlayItem data = (PlayItem)_tunes[atIndex];
            data.PlayNo = String.Empty;
            data.Volume = String.Empty;
            data.BlankTime = String.Empty;
        }
        private bool IsDirtyPlInfo()
        {
            // Name and volume count as changed when the controls differ from the values given
            // before load.
            if (0 != _playListName.CompareTo(txtPlayListName.Text) ||
                0 != _playListVolume.CompareTo(cboVolume.Text))
            {
                return true;
            }
            return false;
        }
        private bool IsValidPlName()
        {
            // An unchanged name is accepted without the length and character checks. Each failed
            // check shows its own message and returns false.
            bool ret = false;
            // Check wheter the name is changed or not.
            if (0 == txtPlayListName.Text.CompareTo(_playListName))
            {
                ret = true;
            }
            else if (txtPlayListName.Text.Length > PlayList.PlayListNameLen)
            {
                MessageBox.Show(String.Format(AppUtil.GetMessage("ERR_PL_NAME_TOO_LONG"),
                    PlayList.PlayListNameLen), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (false == AppUtil.IsASCIIHWKatakana(txtPlayListName.Text))
            {
                MessageBox.Show(AppUtil.GetMessage("ID_ONLY_ENG_HWK"),
                    AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// After this, the stored fields equal the controls, so IsDirtyPlInfo returns false until
        /// the user types again.
        /// </summary>
        private void ModifyPlInfo()
        {
            _playListVolume = cboVolume.Text;
            _playListName = txtPlayListName.Text;
        }
        /// <summary>
        /// Layout: a name row and an output-level row with two cells each, then a header row with
        /// three cells, then one row per step that has a file number.
        /// </summary>
        private void ExportData(string fileName)
        {
            CSVFile file = new CSVFile();
            file.Create(fileName);
            // Two cells, reused for both the name row and the output-level row.
            string[] info = new string[CsvCols - 1];
            info[0] = String.Empty;
            info[1] = String.Empty;

            info[0] = AppUtil.GetMessage("ID_PL_CSV_PLAYLISTNAME");
            // An empty text box falls back to the stored name, and an empty volume box falls back
            // to the default playlist volume.
            if (txtPlayListName.Text.Length == 0)
            {
                info[1] = _playListName;
            }
            else
            {
                info[1] = txtPlayListName.Text;
            }
            file.Add(info);
            info[0] = String.Empty;
            info[1] = String.Empty;
            info[0] = AppUtil.GetMessage("ID_PL_CSV_OPLEVEL");
            if (cboVolume.Text.Length == 0)
            {
                info[1] = CMPlayListCreation.DefaultPLVolume;
            }
            else
            {
                info[1] = cboVolume.Text;
            }
            file.Add(info);
            // This array is also reused for every step row below.
            string[] header = new string[CsvCols];
            header[0] = AppUtil.GetMessage("ID_PL_CSV_FILENO");
            header[1] = AppUtil.GetMessage("ID_PL_CSV_FILEVOL");
            header[2] = AppUtil.GetMessage("ID_PL_CSV_BLANKTIME");
            file.Add(header);
            for (int count = 0; count < _tunes.Count; ++count)
            {
                PlayItem data = (PlayItem)_tunes[count];
                // Only steps with a file number are written, so blank steps, including the
                // trailing one, never reach the file.
                if (data.PlayNo.Length != 0)
                {
                    header[0] = data.PlayNo;
                    string vol = string.Empty;
                    // A null or empty step volume is written as the default step volume.
                    if (data.Volume == null)
                    {
                        vol = CMPlayListCreation.DefaultStepVolume;
                    }
                    else if (data.Volume.Length == 0)
                    {
                        vol = CMPlayListCreation.DefaultStepVolume;
                    }
                    else
                    {
                        vol = data.Volume;
                    }
                    header[1] = vol;
                    // The blank time is written with the CSV_QUOTE message text in front of it.
                    header[2] = String.Format("{0}{1}", AppUtil.GetMessage("CSV_QUOTE"), data.BlankTime);
                    file.Add(header);
                }
            }
            // The file is closed only on this path. An exception earlier goes straight to the
            // caller's catch.
            file.Close();
        }
        /// <summary>
        /// Writes to the main window's status bar, so it needs AppUtil.MDIForm to be set.
        /// </summary>
        private void SetStatusBarText(string msgId)
        {
            AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage(msgId);
        }
        /// <summary>
        /// Order matters here. The templates must exist before they are bound, and the trailing
        /// blank step must exist before RedimView counts rows. FixedRows is set before RedimView,
        /// which adds it to the step count.
        /// </summary>
        private void SetupTunesView()
        {
            _altRowModel.BackColor = Color.FromArgb(237,243,254);
            SetupGridHeader();
            SetupGridDataCells();
            MayBeCreateBlankStep();
            grdTunes.FixedRows = 1;
            RedimView();
            SetGridProperties();
            // Both arrays hold four entries, so looping over _columnsData.Length binds every
            // header template too.
            for (int index = 0; index < _columnsData.Length; ++index)
            {
                _columnsData[index].BindToGrid(grdTunes);
                _columnsHeader[index].BindToGrid(grdTunes);
            }
        }
        private void SetupGridDataCells()
        {
            _columnsData = new CellVirtual[PlayListEditColumnsCount];
            // Every template gets the same _tunes reference, so assigning TunesList after load
            // leaves the grid on the old list.
            _columnsData[0] = new CMPlayListEditCellTemplate(this, CMPLEditFields.Id, _tunes);
            _columnsData[0].TextAlignment = ContentAlignment.MiddleCenter;
            _columnsData[0].EditableMode = EditableMode.None;
            // The step-number column uses the row-header look with a button behavior, and
            // EditableMode.None keeps it read-only.
            _columnsData[0].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
            _columnsData[0].Behaviors.Add(SourceGrid2.BehaviorModels.Button.Default);
            _columnsData[1] = new CMPlayListEditCellTemplate(this, CMPLEditFields.FileNo, _tunes);
            _columnsData[1].TextAlignment = ContentAlignment.MiddleLeft;
            _columnsData[2] = new CMPlayListEditCellTemplate(this, CMPLEditFields.Volume, _tunes);
            _columnsData[2].TextAlignment = ContentAlignment.MiddleLeft;
            _columnsData[3] = new CMPlayListEditCellTemplate(this, CMPLEditFields.Blank, _tunes);
            _columnsData[3].TextAlignment = ContentAlignment.MiddleLeft;
        }
        private void SetupGridHeader()
        {
            // The literal 4 has to match PlayListEditColumnsCount, since SetupTunesView binds both
            // arrays with the same index.
            _columnsHeader = new CMPlayListEditHeaderTemplate[4];

            _columnsHeader[0] = new CMPlayListEditHeaderTemplate(AppUtil.GetMessage("ID_PL_EDIT_SLNO"));
            _columnsHeader[1] = new CMPlayListEditHeaderTemplate(AppUtil.GetMessage("ID_PL_EDIT_FILENO"));
            _columnsHeader[2] = new CMPlayListEditHeaderTemplate(AppUtil.GetMessage("ID_PL_EDIT_FILEVOL"));
            _columnsHeader[3] = new CMPlayListEditHeaderTemplate(AppUtil.GetMessage("ID_PL_BLANKTIME"));
        }
        private void SetGridProperties()
        {
            // Whole rows are selected, and multi-selection is off.
            grdTunes.Selection.SelectionMode = GridSelectionMode.Row;
            grdTunes.Selection.EnableMultiSelection = false;
            grdTunes.Columns[0].Width = 40;
            // Column 0 is fixed at 40 px, and the grid width less 60 px is split 35/30/35.
            // Example: a 460 px grid gives 40, 140, 120 and 140, leaving 20 px.
            grdTunes.Columns[1].Width = ((grdTunes.Width - 60) * 35)/100;                               
            grdTunes.Columns[2].Width = ((grdTunes.Width - 60) * 30) / 100;
            grdTunes.Columns[3].Width = ((grdTunes.Width - 60) * 35) / 100;
            grdTunes.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            grdTunes.Columns[1].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            grdTunes.Columns[2].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            grdTunes.Columns[3].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
        }
        /// <summary>
        /// Adds a blank step at the end when the last step has a file number and the list is below
        /// the maximum. An empty list always gets one.
        /// </summary>
        private void MayBeCreateBlankStep()
        {
            if (_tunes == null)
                return;

            if (false == CanInsertRow())
            {
                return;
            }

            if (0 == _tunes.Count)
            {
                InsertBlankStep(0);
                return;
            }
            PlayItem data = (PlayItem)_tunes[_tunes.Count - 1];
            // Example: with steps holding file numbers "1" and "2" and the list below the maximum,
            // a blank third step is added. If the last step is already blank, nothing is added.
            if(0 != data.PlayNo.Length)
            {
                InsertBlankStep(_tunes.Count);
            }
        }
        /// <summary>
        /// The step-edit window is created once and reused, and its fields are reset after every
        /// use. StepNo is one-based.
        /// </summary>
        public void SpawnStepEditWnd(int tuneIndex)
        {
            try
            {
                if (_playListStepEditWnd == null)
                {
                    // The creation window passed here is the one set through PlayListCreationWnd.
                    _playListStepEditWnd = new PlayListStepEdit(this._refPlayListCreation);
                    _playListStepEditWnd.SetDefaultValues();
                }
                // StepNo is shown one-based, so step index 0 is step 1.
                _playListStepEditWnd.StepNo = tuneIndex + 1;
                PlayItem playItem = (PlayItem)_tunes[tuneIndex];
                _playListStepEditWnd.FileNo = playItem.PlayNo;
                _playListStepEditWnd.FileVol = playItem.Volume;
                _playListStepEditWnd.BlankTimeStr = playItem.BlankTime;
                // The step values are copied back only after the edit window closes with OK.
                if (DialogResult.OK == _playListStepEditWnd.ShowDialog(this))
                {
                    // Only an OK with changes is copied back into the step and marks the list
                    // dirty.
                    if (_playListStepEditWnd.IsDirty)
                    {
                        playItem.PlayNo = _playListStepEditWnd.FileNo;
                        playItem.Volume = _playListStepEditWnd.FileVol;
                        playItem.BlankTime = _playListStepEditWnd.BlankTimeStr;
                        _isDirty = true;
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors are only logged. The finally block still resizes the grid and refreshes
                // the menu state.
                ErrorLog.Write(LogType.FILE, exp.Message);
            }
            finally
            {
                // Editing the trailing blank step gives it a file number, so a new trailing blank
                // step may be added here.
                MayBeCreateBlankStep();
                RedimView();
                this.Refresh();
                UpdateMenuItemStatusOfStep(tuneIndex);
                // Resetting the values to defaults
                _playListStepEditWnd.SetDefaultValues();
            }
        }
        #endregion
    }
}
