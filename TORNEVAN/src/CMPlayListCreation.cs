/*
 * Presents an editor for the project's 499 CM playlists in a virtual SourceGrid2 grid, where row 0
 * is a header and data row r shows _playList[r - 1]. On load the playlist INI sections are read
 * into PlayList objects, or blank ones are created, and the grid is then built from one shared
 * cell template per column. Context menu and main-form commands cut, copy, paste, erase and edit
 * those objects through a private clipboard list and a reusable modal edit window, marking the
 * form and the project as changed. Saving rewrites sections 1–499 of the file and backs up
 * sections 501–999 around the rewrite so they survive it.
 */
namespace TORNEVAN {
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using FileManager;
    using ErrorLogger;
    using Framework.Controls;
    using SourceGrid2.Cells.Virtual;
    using SourceGrid2;
    using SourceGrid2.Cells;
    using SourceGrid2.VisualModels;
    using SourceGrid2.DataModels;
    using SourceGrid2.BehaviorModels;
    
    /// <summary>
    /// Summary description for CMPlayListCreation.
    /// </summary>
    public class CMPlayListCreation : TORNEVAN.CommonForm
    {
        #region "Constants"
        /// <summary>
        /// Derived from MaxPlVolume, so the default playlist volume is "9". Load uses it for
        /// out-of-range values and save uses it for empty ones.
        /// </summary>
        public static string DefaultPLVolume = Convert.ToString(MaxPlVolume);
        /// <summary>
        /// Step volume used on load when a tune's volume key is missing, empty or outside
        /// MinPlStepVolume..MaxPlStepVolume.
        /// </summary>
        public static string DefaultStepVolume = "8";
        public const int MaxPlVolume = 9;
        public const int MinPlVolume = 0;
        /// <summary>
        /// Evaluates to 10, so step volumes accept one level more than playlist volumes, which run
        /// 0–9.
        /// </summary>
        public static int MaxPlStepVolume = MaxPlVolume + 1;
        public static int MinPlStepVolume = 0;
        /// <summary>
        /// Blank time put into a step on load when its blank key is missing or empty.
        /// </summary>
        public static string DefaultBlankTime = "0";
        public static string DefaultBlankTimeClk = "00:00:000";
        /// <summary>
        /// Grid columns are id, name, volume and edit link. This count sizes both template arrays
        /// and every Redim.
        /// </summary>
        private const int PlayListColumnsCount = 4;
        public static int MaxCMFiles = 999;
        /// <summary>
        /// Default playlist name built from its 1-based id, e.g. id 7 gives "P007".
        /// </summary>
        public const string PlNameFmt = "P{0:000}";
        /// <summary>
        /// Builds a step's PlayNo from a stored file number, e.g. 12 gives "CM000120".
        /// AddPlayListToPlFile reads characters 4–6 ("012") back to 12.
        /// </summary>
        public static string FileNumFmt = "CM00{0:000}0";
        #endregion //Constants

        #region "Controls"
        /// <summary>
        /// A virtual grid stores no cells; grdPlayList_GettingCell supplies them on demand.
        /// </summary>
        public GridVirtual grdPlayList;
        private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.ContextMenu mnuPlayList;
        private System.Windows.Forms.MenuItem mnuCut;
        private System.Windows.Forms.MenuItem mnuDelete;
        #endregion //Controls

        #region "Private Fields"
        /// <summary>
        /// One PlayList per slot, 499 after load. Grid data row r shows element r - 1, and deleting
        /// only blanks entries, so the count never changes.
        /// </summary>
        private ArrayList _playList;
        /// <summary>
        /// Taken from the active project by SavePlayList and null until the first save.
        /// </summary>
        private PlFile _playListFile;
        /// <summary>
        /// Created on the first edit and reused. Its TunesList is filled before each ShowDialog and
        /// cleared after changes are accepted.
        /// </summary>
        private CMPlayListEdit _playListEditWnd;
        /// <summary>
        /// Header templates for row 0, one per column, filled by SetupGridHeader.
        /// </summary>
        private CMPlayListColumnHeaderTemplate[] _columnsHeader;
        /// <summary>
        /// Data templates, one per column; the same instance serves every data row of its column.
        /// </summary>
        private CellVirtual[] _columnsData;
        private Common _altRowModel;   // used to display alternate row color
        private Common _normalLinkModel;  // used to display links normally (not focused) in non alternate rows
        private Common _altLinkModel;     // used to display links normally (not focused) in alternate rows
	private System.Windows.Forms.MenuItem mnuCopy;
	private System.Windows.Forms.MenuItem mnuPaste;
	private System.Windows.Forms.MenuItem mnuModify;

        /// <summary>
        /// Holds new PlayList instances built from the rows copied or cut. Its count alone decides
        /// whether paste is enabled.
        /// </summary>
        private ArrayList _clipBoard;

        private System.ComponentModel.Container components = null;
        #endregion //Private Fields

        #region "Public Constructor & Destructor"
        /// <summary>
        /// Only prepares the list and visual models; the Load handler fills the list and builds the
        /// grid.
        /// </summary>
        public CMPlayListCreation(Frame wFrame)
        {
            InitializeComponent();

            _playList = new ArrayList(499);

            // -- Initialisation
            _altRowModel = new Common(false);
            _normalLinkModel = new Common(false);
            _altLinkModel = new Common(false);

            _altRowModel.BackColor = Color.FromArgb(237, 243, 254);
            _normalLinkModel.Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Underline);    // set font to underline
            _normalLinkModel.ForeColor = Color.Blue;
            // The clone replaces the instance created above, so alternate-row links keep the
            // underline font and blue text and differ only in background.
            _altLinkModel = (Common)_normalLinkModel.Clone();
            _altLinkModel.BackColor = Color.FromArgb(237, 243, 254);

            _clipBoard = new ArrayList();

            _playListEditWnd = null;
            _playListFile = null;
        }
        #endregion

        #region "Dispose"
        /// <summary>
        /// Releases the designer components when disposing, then lets the base form clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) 
            {
                if(components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region "Windows Form Designer generated code"
        /// <summary>
        /// Designer code that loads control properties from the form's resources and wires
        /// GettingCell for the virtual grid, the context menu's Popup, each item's Click and the
        /// form's Load. The menu texts loaded here are replaced in the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (CMPlayListCreation));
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
			this.grdPlayList.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.grdPlayList.TabIndex = ((int)(resources.GetObject("grdPlayList.TabIndex")));
			this.grdPlayList.Text = resources.GetString("grdPlayList.Text");
			this.grdPlayList.Visible = ((bool)(resources.GetObject("grdPlayList.Visible")));
			this.grdPlayList.GettingCell += new SourceGrid2.PositionEventHandler(this.grdPlayList_GettingCell);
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
			// CMPlayListCreation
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
			this.Name = "CMPlayListCreation";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.CMPlayListCreation_Load);
			this.ResumeLayout(false);

        }
        #endregion

        #region "Form Event Handlers"
        /// <summary>
        /// Loads the playlist data and builds the grid in an order that matters: the list must hold
        /// its 499 entries before SetupPlayListView binds templates over it. If the project has no
        /// playlist file, an error is shown and the form closes. Any exception is logged and
        /// reported, and the finally block always restores the status bar and cursor.
        /// </summary>
        private void CMPlayListCreation_Load(object sender, System.EventArgs e)
        {
            try
            {
                //  Set the display text for the menu items
                mnuModify.Text = AppUtil.GetMessage("ID_MNU_EDIT");
                // Menu texts come from the message table by id.
                mnuCopy.Text = AppUtil.GetMessage("ID_MNU_COPY");
                mnuPaste.Text = AppUtil.GetMessage("ID_MNU_PASTE");
                mnuCut.Text = AppUtil.GetMessage("ID_MNU_CUT");
                mnuDelete.Text = AppUtil.GetMessage("ID_MNU_DELETE");

                // The form starts clean; only later edits, pastes and deletes set DirtyForm.
                DirtyForm = false;

                //Set the default Input Language Mode to half-width Katakana
                base.ImeMode = ImeMode.KatakanaHalf;
                // Keeps the Katakana mode whenever the user switches back to a Japanese input
                // language.
                base.InputLanguageChanged += new InputLanguageChangedEventHandler(InputLanguageChange);
                // Selection changes turn cut, copy and delete on or off depending on whether the
                // selected rows hold data.
                this.grdPlayList.Selection.SelectionChange += new SourceGrid2.SelectionChangeEventHandler(Selection_SelectionChange);
                        
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SetStatusBarText("ID_OCM_BUSY");
                
                this.lblTitle.BackColor = System.Drawing.Color.FromArgb(231,237,246);

                // Without a playlist file there is nothing to edit, so the form closes; the
                // finally block still runs and resets the status bar.
                if (!IsPLFileAvailable())
                {
                    MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_FILENOTFOUND"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }
                
                // A file with no sections gets 499 blank playlists. Otherwise each id 1–499 is
                // read, and ids that are missing also become blank.
                if (IsPLFileEmpty())
                {
                    CreateBlankPlayLists();
                }
                else
                {
                    LoadPlayListInfo();
                }

                // Must follow the list fill, because the data templates are built over _playList.
                SetupPlayListView();
                // The main form's edit and paste menus start disabled until a selection or
                // clipboard change turns them on.
                AppUtil.GetMainForm().IsPatternShow(true);
                AppUtil.GetMainForm().DisableEditMenu(true);
                AppUtil.GetMainForm().DisablePasteMenu();
            }
            catch (Exception ex)
            {
                ErrorLog.Write(LogType.ERR, ex.Message);
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_LOAD"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                this.Refresh();
            }
        }
        
        /// <summary>
        /// Called by the virtual grid for each cell it needs. Row 0 gets the column's header
        /// template and every other row gets the column's shared data template. Any exception, such
        /// as one raised before the template arrays exist, is shown in a message box instead of
        /// propagating.
        /// </summary>
        private void grdPlayList_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
        {
            try
            {
                if (e.Position.Row == 0) 
                    e.Cell = (ICellVirtual)_columnsHeader[e.Position.Column];    // headers
                else
                    e.Cell = (ICellVirtual)_columnsData[e.Position.Column];
            }
            catch (Exception ex) 
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns cut, copy and delete on, in both the context menu and the main-form edit menu,
        /// when any selected data row holds a non-empty playlist, and off when all selected rows
        /// are empty. An empty range leaves the menus unchanged, and row 0 is skipped because it is
        /// the header.
        /// </summary>
        void Selection_SelectionChange(object sender, SourceGrid2.SelectionChangeEventArgs e)
        {
            if (e.Range.RowsCount == 0)
            {
                // no selection
                return;
            }

            // True means every selected row is empty, which disables the edit items below. It is
            // cleared at the first row that holds data.
            bool enable = true;
            for (int index = e.Range.Start.Row; index <= e.Range.End.Row; index++)
            {
                if (index > 0)
                {
                    PlayList playList = (PlayList)_playList[index - 1];
                    if (!IsEmptyPlayList(playList))
                    {
                        enable = false;
                        break;
                    }
                }
            }

            if (enable)
            {
                EnableEditMenuItems(false);
            }
            else
            {
                EnableEditMenuItems(true);
            }
        }
        #endregion //Form Event Handlers

        #region "Menu Event Handlers"
        /// <summary>
        /// FocusRow.Index is a grid row; SpawnPlayListEdit turns it into a list index by
        /// subtracting 1. Errors are reported and logged.
        /// </summary>
        private void mnuModify_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (IsSelectedRows())
                {
                    SpawnPlayListEdit(grdPlayList.FocusRow.Index);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_MODIFY"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.ERR, ex.Message);
            }
        }

        /// <summary>
        /// Asks for confirmation, then blanks the selected playlists. Nothing happens unless a row
        /// is selected, some selected row holds data and no name or volume cell is being edited.
        /// The finally block repaints the grid even when nothing changed.
        /// </summary>
        private void mnuDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");

                if (IsSelectedRows() && SelectedRowsContainsData() && !IsCellEditing())
                {
                    if (MessageBox.Show(this, AppUtil.GetMessage("MSG_PL_DELETE_CONFIRM"), AppUtil.ApplicationName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        == DialogResult.Yes)
                    {
                        DeleteSelectedPlayLists();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_CLEAR"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.ERR, ex.Message);
            }
            finally
            {
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                RefreshPlayListView();
            }
        }

        /// <summary>
        /// Copies the selected playlists to the private clipboard and then blanks them; the repaint
        /// shows the erased rows.
        /// </summary>
        private void mnuCut_Click(object sender, System.EventArgs e)
        {
            CutSelection();
            RefreshPlayListView();
        }

        /// <summary>
        /// Copy leaves the rows unchanged; only the clipboard and the main-form paste menu are
        /// updated.
        /// </summary>
        private void mnuCopy_Click(object sender, System.EventArgs e)
        {
            CopySelection();
        }

        /// <summary>
        /// Paste goes through the same guarded path as the main form's paste command.
        /// </summary>
        private void mnuPaste_Click(object sender, System.EventArgs e)
        {
            UpdateSelectedPlayLists();      
        }
        
        /// <summary>
        /// Runs each time the context menu opens, so the items match the current clipboard and
        /// selection. Paste needs a non-empty clipboard, while cut, copy and delete need a
        /// selection with at least one non-empty playlist. Modify is not touched here.
        /// </summary>
        protected void mnuPlayList_Popup(object sender, System.EventArgs e)
        {
            if (IsValidClipboardForPaste())
            {
                this.mnuPaste.Enabled = true;
            }
            else
            {
                this.mnuPaste.Enabled = false;
            }

            // Reset first so these stay off unless the check below passes.
            this.mnuCut.Enabled = false;
            this.mnuCopy.Enabled = false;
            this.mnuDelete.Enabled = false;
            
            if (IsSelectedRows() && SelectedRowsContainsData())
            {
                this.mnuCut.Enabled = true;
                this.mnuCopy.Enabled = true;
                this.mnuDelete.Enabled = true;
            }
        }
        #endregion //Menu Event Handlers

        #region "Form Message Handlers"
        /// <summary>
        /// Switching to any non-Japanese input language leaves the IME mode as it is.
        /// </summary>
        private void InputLanguageChange(Object sender,InputLanguageChangedEventArgs e)
        {
            if(e.InputLanguage.Culture.TwoLetterISOLanguageName.Equals("ja"))
                //Set the default Input Language Mode to half-width Katakana
                base.ImeMode = ImeMode.KatakanaHalf;
        }
        #endregion

        #region "CommonForm Abstract Member Overridden"
        /// <summary>
        /// Ends any open name or volume cell edit, writes all playlists to the file, clears the
        /// dirty flag and repaints. Returns false after showing and logging an error, and true
        /// otherwise; the status bar and cursor are reset either way.
        /// </summary>
        protected override bool OnSave()
        {
            try
            {
                StopEditing();
                SetStatusBarText("ID_BUSY");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                SavePlayList();
                DirtyForm = false;
                RefreshPlayListView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_SAVE"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.ERR, ex.Message);                
                return false;
            }
            finally
            {
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// Drops the in-memory playlists and the dirty flag, restores the main form's pattern view
        /// and paste menu, then closes the form.
        /// </summary>
        protected override void	OnClose()
        {
            DirtyForm = false;
            _playList.Clear();

            AppUtil.GetMainForm().IsPatternShow(false);
            AppUtil.GetMainForm().EnablePasteMenu();
            
            this.Close();
        }
        
        /// <summary>
        /// The form's own flag: edits, pastes and deletes set it, while load and save clear it.
        /// </summary>
        protected override bool OnIsDirty()
        {
            return DirtyForm;
        }

        /// <summary>
        /// Same as the context-menu Modify: edits the playlist of the focused row.
        /// </summary>
        protected override void OnModify()
        {
            try
            {
                if (IsSelectedRows())
                {
                    SpawnPlayListEdit(grdPlayList.FocusRow.Index);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_MODIFY"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.ERR, ex.Message);
            }
        }

        /// <summary>
        /// The main-form Copy, Cut and Paste commands share the context menu's guarded helpers.
        /// </summary>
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
        #endregion //CommonForm Overridden

        #region "Private Functions"

        /// <summary>
        /// Sets the context items and the main-form edit menu together; the main form takes a
        /// disable flag, hence the negation. Paste is then resynced with the clipboard.
        /// </summary>
        private void EnableEditMenuItems(bool isEnable)
        {
            EnableContextMenuItems(isEnable);
            AppUtil.GetMainForm().DisableEditMenu(!isEnable);
            UpdatePasteStatus();
        }
        
        private void EnableContextMenuItems(bool isEnable)
        {
            this.mnuCut.Enabled = isEnable;
            this.mnuCopy.Enabled = isEnable;
            this.mnuDelete.Enabled = isEnable;
        }


        /// <summary>
        /// Ends any edit in progress in the name cell (column 1) or volume cell (column 2) of the
        /// focused data row, so no editor is still open while the data is written. A focused header
        /// row is skipped.
        /// </summary>
        private void StopEditing()
        {
            SourceGrid2.Position position = this.grdPlayList.FocusCellPosition;
            if (position.Row > 0)
            {
                ICellVirtual stepCell = this.grdPlayList.GetCell(position.Row, 1);
                if (stepCell.IsEditing(new SourceGrid2.Position(position.Row, 1)))
                {
                    stepCell.EndEdit(false);
                }

                stepCell = this.grdPlayList.GetCell(position.Row, 2);
                if (stepCell.IsEditing(new SourceGrid2.Position(position.Row, 2)))
                {
                    stepCell.EndEdit(false);
                }
            }
        }

        /// <summary>
        /// Pastes only when the clipboard has items, a row is selected and no cell is being edited.
        /// Errors are reported and logged, and the grid is always repainted afterwards.
        /// </summary>
        private void UpdateSelectedPlayLists()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");

                if (IsValidClipboardForPaste() && IsSelectedRows() && !IsCellEditing())
                {
                    PastePlayListsFromClipBoard();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_PASTE"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.ERR, ex.Message);
            }
            finally
            {
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                RefreshPlayListView();
            }
        }

        /// <summary>
        /// Same guard as delete: there must be a selection with data and no cell being edited.
        /// Copying to the clipboard happens before erasing, so a failure while copying leaves the
        /// rows intact.
        /// </summary>
        private void CutSelection()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");

                if (IsSelectedRows() && SelectedRowsContainsData() && !IsCellEditing())
                {
                    CopySelectedPlayListsToClipBoard();
                    DeleteSelectedPlayLists();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_CUT"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ErrorLog.Write(LogType.ERR, ex.Message);
            }
            finally
            {
                SetStatusBarText("ID_PL_DEFAULT_SBAR");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Whatever happens, the finally block enables the main-form paste menu when the clipboard
        /// holds items and disables it when the clipboard is empty. For example, a copy that fails
        /// after the clipboard was cleared leaves paste disabled.
        /// </summary>
        private void CopySelection()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                SetStatusBarText("ID_BUSY");

                if (IsSelectedRows() && SelectedRowsContainsData() && !IsCellEditing())
                {
                    CopySelectedPlayListsToClipBoard();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, AppUtil.GetMessage("ERR_PL_COPY"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (_clipBoard.Count == 0)
                    AppUtil.GetMainForm().DisablePasteMenu();
                else
                    AppUtil.GetMainForm().EnablePasteMenu();
                    
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                SetStatusBarText("ID_PL_DEFAULT_SBR");
            }
        }

        /// <summary>
        /// Blanks a slot in place instead of removing it, so list indices and grid rows stay
        /// aligned. The argument is a list index, not a grid row.
        /// </summary>
        private void EraseDataFromPlayList(int index)
        {
            PlayList playList = (PlayList)_playList[index];
            playList.Name = string.Empty;
            playList.Volume = string.Empty;
            playList.Tunes.Clear();
        }
        
        /// <summary>
        /// A playlist counts as empty, and so does null, when it has no name, no volume text and no
        /// tunes; any one of these makes it non-empty.
        /// </summary>
        private bool IsEmptyPlayList(PlayList checkPlayList)
        {
            bool isEmpty = true;
            
            if (checkPlayList != null)
            {
                if (checkPlayList.Name.Length > 0)
                {
                    isEmpty = false;
                }
                else if (checkPlayList.Volume.Length > 0)
                {
                    isEmpty = false;
                }
                else if (checkPlayList.Tunes.Count != 0)
                {
                    isEmpty = false;
                }
            }

            return isEmpty;
        }

        /// <summary>
        /// Replaces the clipboard with new PlayList instances built from each non-empty selected
        /// row, in row order. The header and empty rows are skipped, so copying rows 3–5 where row
        /// 4 is empty stores two entries.
        /// </summary>
        private void CopySelectedPlayListsToClipBoard()
        {
            _clipBoard.Clear();

            SourceGrid2.Range range = this.grdPlayList.Selection.GetRange();

            for (int index = range.Start.Row; index <= range.End.Row; index++)
            {
                if (index > 0)
                {
                    PlayList playList = (PlayList)_playList[index - 1];
                    if (!IsEmptyPlayList(playList))
                    {
                        PlayList copyPlayList = new PlayList(playList);
                        _clipBoard.Add(copyPlayList);
                    }
                }
            }
        }

        /// <summary>
        /// True when the grid reports at least one selected row.
        /// </summary>
        private bool IsSelectedRows()
        {
            if (this.grdPlayList.Selection.SelectedRows.Length == 0)
                return false;
            
            return true;
        }
        
        /// <summary>
        /// Writes clipboard entries into consecutive slots, starting at the first selected row. An
        /// occupied slot triggers a prompt: Cancel stops, No skips both that slot and that entry,
        /// OK ("yes to all") overwrites this slot and every later one without asking, and any other
        /// answer overwrites just this one. Pasting stops at the last slot, so three entries pasted
        /// at row 498 fill slots 497 and 498 and drop the third.
        /// </summary>
        private void PastePlayListsFromClipBoard()
        {
            // Converts the grid row to a list index; a selection on the header row clamps to slot
            // 0.
            int destinationIndex = this.grdPlayList.Selection.GetRange().Start.Row - 1;
            if (destinationIndex < 0)
            {
                destinationIndex = 0;
            }

            if (grdPlayList.Selection.SelectedRows.Length == 0)
            {
                return;	// no selection
            }

            // Set by a "yes to all" answer and never reset during this paste.
            bool doOverride = false;
            int i = 0;
            
            try
            {
                while (i < _clipBoard.Count)
                {
                    // Null entries are skipped without using up a destination slot.
                    if (_clipBoard[i] == null)
                    {
                        i++;
                        continue;
                    }

                    PlayList src = (PlayList)_clipBoard[i];

                    if (destinationIndex >= _playList.Count)
                    {
                        break;
                    }

                    PlayList dest = (PlayList)_playList[destinationIndex];
                    
                    // Focus and selection follow the paste, so the slot about to be overwritten is
                    // the selected row while its prompt is open.
                    this.grdPlayList.Rows[destinationIndex+1].Focus();
                    this.grdPlayList.Rows[destinationIndex+1].Select = true;
                    
                    if (!IsEmptyPlayList(dest))
                    {
                        if (doOverride == false)
                        {
                            // The message shows the slot's 1-based playlist id.
                            DialogResult result = MessageBoxEx.Show(this, String.Format(AppUtil.GetMessage("MSG_PL_PASTE_REPLACE"), (destinationIndex + 1)), AppUtil.ApplicationName);
                            if (result == DialogResult.Cancel)
                            {   
                                // Cancel
                                break;
                            }
                            else if (result == DialogResult.No)
                            {
                                // No
                                destinationIndex++;
                                i++;
                                continue;
                            }
                            else if (result == DialogResult.OK)
                            {
                                // Yes to all
                                doOverride = true;
                            }
                        }
                    }

                    CopyPlayList(src, dest);

                    if (!DirtyForm)
                        DirtyForm = true;
                    
                    destinationIndex++;
                    i ++;
                }

                // The project is marked changed whenever the form is dirty, including when the
                // dirty flag came from earlier edits.
                if (DirtyForm)
                    AppUtil.GetMainForm().HasProjectChanged = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // destinationIndex - 1 is the slot just before where pasting stopped, so the menus
                // follow that playlist. A value of -1 is ignored by the callee.
                UpdateMenuItemStatusOfPlayList(destinationIndex - 1);
                UpdatePasteStatus();
            }
        }

        /// <summary>
        /// Overwrites dest's name, volume and tunes. CopySteps clears dest's tunes first and drops
        /// steps whose PlayNo is empty.
        /// </summary>
        private void CopyPlayList(PlayList src, PlayList dest)
        {
            dest.Name = src.Name;
            dest.Volume = src.Volume;
            CopySteps(src.Tunes, dest.Tunes);
        }

        /// <summary>
        /// Paste is possible whenever the clipboard holds at least one entry; the destination is
        /// not checked here.
        /// </summary>
        private bool IsValidClipboardForPaste()
        {
            if (_clipBoard.Count > 0)
                return true;
                
            return false;
        }
        
        /// <summary>
        /// Blanks every playlist in the selected range, skipping the header, and deselects each row
        /// while redraw is suspended. If anything was blanked, the form and project are marked
        /// changed and the grid is redimensioned to its unchanged size to repaint it. Afterwards
        /// the first selected row is reselected and focused.
        /// </summary>
        private void DeleteSelectedPlayLists()
        {
            SourceGrid2.Range range = this.grdPlayList.Selection.GetRange();
            int startIndex = range.Start.Row;
            int endIndex = range.End.Row;
            
            try
            {
                grdPlayList.Redraw = false;
                bool isModified = false;

                for (int index = startIndex; index <= endIndex; index++)
                {
                    if (index > 0)
                    {
                        EraseDataFromPlayList(index - 1);
                        this.grdPlayList.Rows[index].Select = false;

                        if (!isModified)
                        {
                            isModified = true;
                        }
                    }
                }

                if (isModified)
                {
                    if (!DirtyForm)
                        DirtyForm = true;
                    
                    if (!AppUtil.GetMainForm().HasProjectChanged)
                        AppUtil.GetMainForm().HasProjectChanged = true;    
                            
                    // Repaint the grid
                    this.grdPlayList.Redim(_playList.Count + this.grdPlayList.FixedRows, PlayListColumnsCount);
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

                // Row 0 is the header, so selection falls back to the first data row.
                if (startIndex <= 0)
                {
                    startIndex = 1;
                }
                
                this.grdPlayList.Rows[startIndex].Select = true;
                this.grdPlayList.Rows[startIndex].Focus();
            }
        }

        /// <summary>
        /// True as soon as one selected data row holds a non-empty playlist. A range covering only
        /// the header or empty rows gives false.
        /// </summary>
        private bool SelectedRowsContainsData()
        {
            bool containsData = false;
            SourceGrid2.Range range = this.grdPlayList.Selection.GetRange();
            for (int index = range.Start.Row; index <= range.End.Row; index++)
            {
                if (index > 0)
                {
                    if (!IsEmptyPlayList((PlayList)_playList[index - 1]))
                    {
                        containsData = true;
                        break;
                    }
                }
            }

            return containsData;
        }

        /// <summary>
        /// True if the name cell (column 1) or volume cell (column 2) of the focused data row is in
        /// edit mode. This keeps cut, copy, paste and delete from acting during an edit. No focus,
        /// or focus on the header, gives false.
        /// </summary>
        private bool IsCellEditing()
        {
            bool isEditing = false;
            SourceGrid2.Position position = this.grdPlayList.FocusCellPosition;
            if (!(position == Position.Empty) && position.Row != 0)
            {
                ICellVirtual stepCell = this.grdPlayList.GetCell(position.Row, 1);
                if (stepCell.IsEditing(new SourceGrid2.Position(position.Row, 1)))
                {
                    isEditing = true;
                }
                else
                {
                    stepCell = this.grdPlayList.GetCell(position.Row, 2);
                    if (stepCell.IsEditing(new SourceGrid2.Position(position.Row, 2)))
                    {
                        isEditing = true;
                    }
                }
            }

            return isEditing;
        }

        /// <summary>
        /// Steps in order: drop sections 1–499; copy sections 501–999 to a temporary PlFile; clear
        /// all sections; add each slot that has a tune, name or volume under id slot + 1; copy the
        /// backed-up sections back; clear the temporary file; save. Empty slots leave no section.
        /// Without the backup, DeleteAllCategories would also remove sections 501–999.
        /// </summary>
        private void SavePlayList()
        {
            _playListFile = AppUtil.GetActiveProject().GetPlaylistFile();

            RemoveCMPlayListsFromFile();

            // Backup BGM playlists
            PlFile tmpDirFile = new PlFile();
            BackUpBGMPlayLists(ref tmpDirFile);

            _playListFile.PlayList.DeleteAllCategories();
            // 499 matches the slot count filled on load; _playList must hold at least that many
            // entries.
            for (int index = 0; index < 499; index++)
            {
                PlayList playList = (PlayList)_playList[index];
                if ((playList.Tunes.Count > 0) || 
                    (playList.Name.Length > 0) ||
                    (playList.Volume.CompareTo(string.Empty) != 0))
                {
                    AddPlayListToPlFile(index + 1, playList);
                }
                    
            }

            // Restore BGM playlists
            RestoreBGMPlayLists(ref tmpDirFile);
            tmpDirFile.PlayList.DeleteAllCategories();

            _playListFile.Save();
        }

        /// <summary>
        /// Deletes the sections for ids 1–499 only; a file with no sections is left alone.
        /// </summary>
        private void RemoveCMPlayListsFromFile()
        {
            if (_playListFile.PlayList.GetCategories().Length <= 0)
                return;
            
            for (int index = 1; index <= 499; index++)
            {
                RemovePlayListFromPlFile(index);
            }
        }

        // Backup Content of INI File Items 501 - 999 to another INI File
        private void BackUpBGMPlayLists(ref PlFile bkupPlFile)
        {
            // Check if there are categories
            if (_playListFile.PlayList.GetCategories().Length == 0)
            {
                // No categories
                bkupPlFile.PlayList.DeleteAllCategories();
                // With no source sections the backup is cleared, so the restore step adds nothing.
                return;
            }

            // Copy Playlists
            for (int i = 501; i <= 999; i++)
            {
                // Section name for id i, using the same format as the CM ids.
                string categoryId = string.Format(PlayList.PlIdFmt, i);

                if (_playListFile.PlayList.ContainsCategory(categoryId))
                {
                    bkupPlFile.PlayList.AddCategory(categoryId);
                    string[] keys = _playListFile.PlayList.GetKeys(categoryId);
                    if (keys != null && keys.Length != 0)
                    {
                        for (int index = 0; index < keys.Length; index++)
                        {
                            // Each value is copied as a string under the same key.
                            bkupPlFile.PlayList.AddValue(categoryId, keys[index], _playListFile.PlayList.GetValue(categoryId,keys[index]).ToString());    
                        }
                    }
                }
            }
        }

        // Restore Content of INI File
        private void RestoreBGMPlayLists(ref PlFile bkupPlFile)
        {
            // Re-adds every backed-up section by position and copies each key's value into the
            // live file.
            int numCategories = bkupPlFile.PlayList.GetCategories().Length;

            if(numCategories == 0)
            {
                return;
            }

            for (int index = 0; index < numCategories; index++)
            {
                string categoryId = bkupPlFile.PlayList.GetCategoryName(index);    
                _playListFile.PlayList.AddCategory(categoryId);

                string[] keys = bkupPlFile.PlayList.GetKeys(categoryId);
                if (keys != null && keys.Length != 0)
                {
                    for (int keyIndex = 0; keyIndex < keys.Length; keyIndex++)
                    {
                        _playListFile.PlayList.AddValue(categoryId, keys[keyIndex], bkupPlFile.PlayList.GetValue(categoryId,keys[keyIndex]));    
                    }
                }
            }
        }
        /// <summary>
        /// Deletes the section for a 1-based id.
        /// </summary>
        private void RemovePlayListFromPlFile(int plSecNo)
        {
            _playListFile.PlayList.DeleteCategory(string.Format(PlayList.PlIdFmt, plSecNo));
        }

        /// <summary>
        /// Writes one playlist as section plSecNo with a name, a volume and one key triple per
        /// tune, numbered from 1. Defaults are applied to the in-memory objects too: an empty name
        /// becomes e.g. "P012", an empty volume becomes "9", and an empty tune volume takes the
        /// playlist's volume. File numbers come from characters 4–6 of PlayNo, so "CM000120" is
        /// stored as "12".
        /// </summary>
        private void AddPlayListToPlFile(int plSecNo, PlayList obj)
        {
            string categoryId = string.Format(PlayList.PlIdFmt, plSecNo);
            _playListFile.PlayList.AddCategory(categoryId);

            //Set the default Playlist Name and Volume if it is empty
            IsSetDefaultPlaylistNameIfEmpty(plSecNo);
            // The name was defaulted in _playList[plSecNo - 1] just above. obj must be that same
            // entry, because obj.Name is what gets written; SavePlayList passes it that way.
            _playListFile.PlayList.AddValue(categoryId, PlayList.PlNameKey, obj.Name);

            if (obj.Volume == null)
                obj.Volume = DefaultPLVolume;
             
            if (obj.Volume.Length == 0)
                obj.Volume = DefaultPLVolume;

            _playListFile.PlayList.AddValue(categoryId, PlayList.PlVolumeKey, obj.Volume);

            if (obj.Tunes == null)
                return;

            for (int index = 0; index < obj.Tunes.Count; index++)
            {
                PlayItem item = (PlayItem)obj.Tunes[index];
                
                // Null tunes are skipped but the index still advances, so later tunes keep key
                // numbers that match their list positions.
                if (item != null)
                {
                    string playItemKey = string.Format(PlayList.PlTuneKeyFmt, index + 1);
                    string playItemVolKey = string.Format(PlayList.PlTuneVolKeyFmt, index + 1);
                    string playItemBlankKey = string.Format(PlayList.PlTuneBlankKeyFmt, index + 1);

                    string fileNo = System.Convert.ToInt32(item.PlayNo.Substring(4,3)).ToString();
                    _playListFile.PlayList.AddValue(categoryId, playItemKey, fileNo);
                    
                    if (item.Volume == null)
                        item.Volume = obj.Volume;
                     
                    if (item.Volume.Length == 0)
                        item.Volume = obj.Volume;
                        
                    _playListFile.PlayList.AddValue(categoryId, playItemVolKey, item.Volume);
                    // CalculateNumBlankTime runs before NumBlankTime is read for the file.
                    item.CalculateNumBlankTime();
                    _playListFile.PlayList.AddValue(categoryId, playItemBlankKey, item.NumBlankTime);
                }
            }
        }

        /// <summary>
        /// The status text is looked up in the message table by id.
        /// </summary>
        private void SetStatusBarText(string msgId)
        {
            AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage(msgId);
        }

        #region "SourceGrid Setup Functions"
        /// <summary>
        /// Creates the template arrays, sets one fixed header row, sizes the grid, fills the
        /// templates, applies the column layout, then binds each template pair and refreshes.
        /// </summary>
        private void SetupPlayListView()
        {
            // Initialize objects represented by cells
            _columnsData = new SourceGrid2.Cells.Virtual.CellVirtual[PlayListColumnsCount];
            _columnsHeader = new CMPlayListColumnHeaderTemplate[PlayListColumnsCount];

            this.grdPlayList.FixedRows = 1;
            this.grdPlayList.FixedColumns = 0;
            // 499 data rows below the header, matching the slot count.
            this.grdPlayList.Redim(499 + this.grdPlayList.FixedRows, _columnsData.Length);

            SetupGridHeader();
            SetupGridDataCells();
            SetGridProperties();

            // -- Bind each object to the grid
            // -- grid must be already redimensioned with the number of rows and columns
            for (int index = 0; index < _columnsData.Length; index++)
            {
                _columnsData[index].BindToGrid(this.grdPlayList);
                _columnsHeader[index].BindToGrid(this.grdPlayList);    
            }
            this.grdPlayList.Refresh();
        }
        
        /// <summary>
        /// Column 0 shows the id as a non-editable row header with button behaviour; column 1 edits
        /// the name in a text box; column 2 picks the volume 0–9 from a combo box that also allows
        /// null; column 3 is the edit link. Both editors open on focus or double-click.
        /// </summary>
        private void SetupGridDataCells()
        {
            _columnsData[0] = new CMPlayListCellTemplate(this, PLFields.Id, _playList, typeof (string));
            _columnsData[0].TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            _columnsData[0].EditableMode = SourceGrid2.EditableMode.None;
            _columnsData[0].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
            _columnsData[0].Behaviors.Add(new SourceGrid2.BehaviorModels.Button());

            _columnsData[1] = new CMPlayListCellTemplate(this, PLFields.Name, _playList, typeof (string));
            _columnsData[1].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            EditorTextBox editorText = new EditorTextBox(typeof (string));
            editorText.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.DoubleClick;
            _columnsData[1].DataModel = editorText;

            _columnsData[2] = new CMPlayListCellTemplate(this, PLFields.Volume, _playList, typeof (string));
            _columnsData[2].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;

            // Matches MinPlVolume..MaxPlVolume.
            string[] valList = new String[] {
                                                "0","1","2","3","4","5","6","7","8","9"};
            EditorComboBox editorCombo = new EditorComboBox(typeof (string), valList, true);
            editorCombo.EditableMode = SourceGrid2.EditableMode.Focus |	SourceGrid2.EditableMode.DoubleClick;
            editorCombo.AllowNull = true;
            _columnsData[2].DataModel = editorCombo;

            _columnsData[3] = new CMPlayListCellLinkTemplate(this, PLFields.EditLnk);
            _columnsData[3].TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// Header texts come from the message table; the link column has no header text.
        /// </summary>
        private void SetupGridHeader()
        {
            _columnsHeader[0] = new CMPlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_ID"));
            _columnsHeader[1] = new CMPlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_NAME"));
            _columnsHeader[2] = new CMPlayListColumnHeaderTemplate(AppUtil.GetMessage("ID_PL_OPLEVEL"));
            _columnsHeader[3] = new CMPlayListColumnHeaderTemplate(string.Empty);
        }

        /// <summary>
        /// Single-row selection only. The id column is 60 pixels, and the grid width minus 80 is
        /// split 40/40/20 among the others, so a 580-pixel grid gives 200, 200 and 100. Auto sizing
        /// is turned off for every column.
        /// </summary>
        private void SetGridProperties()
        {
            this.grdPlayList.Selection.SelectionMode = GridSelectionMode.Row;
            this.grdPlayList.Selection.EnableMultiSelection = false;
            this.grdPlayList.Columns[0].Width = 60;
            this.grdPlayList.Columns[1].Width = (((this.grdPlayList.Width - 80)*40)/100);
            this.grdPlayList.Columns[2].Width = (((this.grdPlayList.Width - 80)*40)/100);
            this.grdPlayList.Columns[3].Width = (((this.grdPlayList.Width - 80)*20)/100);
            this.grdPlayList.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdPlayList.Columns[1].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdPlayList.Columns[2].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdPlayList.Columns[3].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdPlayList.AutoSizeView(true);
        }
        #endregion

        #region "Load Playlist Info into CMPlayListCreation Window"
        /// <summary>
        /// False when the active project has no playlist file.
        /// </summary>
        private bool IsPLFileAvailable()
        {
            bool isAvailable = true;
            PlFile plFile = AppUtil.GetActiveProject().GetPlaylistFile();

            if (plFile == null)
            {
                isAvailable = false;
            }

            return isAvailable;
        }
        
        /// <summary>
        /// Refreshes the file before counting its sections; no sections means empty. Called only
        /// after IsPLFileAvailable has succeeded.
        /// </summary>
        private bool IsPLFileEmpty()
        {
            bool isEmpty = false;
            PlFile plFile = AppUtil.GetActiveProject().GetPlaylistFile();
            plFile.Refresh();
            if (plFile.PlayList.GetCategories().Length == 0)
            {
                isEmpty = true;
            }
            
            return isEmpty;
        }

        /// <summary>
        /// Adds one entry per id 1–499, in order, so entry index equals id - 1. Missing sections
        /// give blank playlists, a missing name or volume becomes empty, and a volume outside 0–9
        /// becomes "9". A non-numeric volume makes Convert.ToInt32 throw, and the exception reaches
        /// the Load handler's catch.
        /// </summary>
        private void LoadPlayListInfo()
        {
            INIFile plIniFile = AppUtil.GetActiveProject().GetPlaylistFile().PlayList;

            string name = string.Empty;
            string volume = string.Empty;
            string categoryId = string.Empty;

            for (int index = 1; index <= 499; index++)
            {
                categoryId = string.Format(PlayList.PlIdFmt, index);

                if (!plIniFile.ContainsCategory(categoryId))
                {
                    CreateBlankPlayList();
                    continue;
                }

                // Playlist Name
                name = plIniFile.GetValue(categoryId, PlayList.PlNameKey);
                if (name == null)
                {
                    name = string.Empty;
                }

                // Volume
                volume = plIniFile.GetValue(categoryId, PlayList.PlVolumeKey);
                if (volume == null)
                {
                    volume = string.Empty;
                }
                else
                {
                    int iVol = Convert.ToInt32(volume);
                    if ((iVol < MinPlVolume) || (iVol > MaxPlVolume))
                    {
                        volume = CMPlayListCreation.DefaultPLVolume;
                    }
                }

                _playList.Add(new PlayList(name, volume));
                // index - 1 is the entry just added, because each iteration adds exactly one.
                LoadStepsOfPlayList(((PlayList)_playList[index - 1]).Tunes, index);
            }
        }

        /// <summary>
        /// Adds an empty PlayList with no name, no volume and no tunes.
        /// </summary>
        private void CreateBlankPlayList()
        {
            //create empty steps
            _playList.Add(new PlayList());
        }

        /// <summary>
        /// Fills all 499 slots with blanks when the file has no sections.
        /// </summary>
        private void CreateBlankPlayLists()
        {
            for (int index = 0; index < 499; index++)
            {
                CreateBlankPlayList();
            }
        }
        
        /// <summary>
        /// Rebuilds the steps from tune keys 1..MaxTunesInOneCMPlayList; a missing key is skipped,
        /// so gaps close up. Stored numbers become PlayNo through FileNumFmt ("12" becomes
        /// "CM000120"). A volume that is missing, empty or outside 0–10 becomes "8". A missing or
        /// empty blank becomes "0" before ConvertNumToTimeformat. A non-numeric number or volume
        /// throws.
        /// </summary>
        private void LoadStepsOfPlayList(ArrayList steps, int playListId)
        {
            string categoryId = string.Format(PlayList.PlIdFmt, playListId);

            INIFile iniFile = AppUtil.GetActiveProject().GetPlaylistFile().PlayList;
            steps.Clear();
            
            for (int i = 1; i <= PlayList.MaxTunesInOneCMPlayList; i++)
            {
                string keyStr = string.Format(PlayList.PlTuneKeyFmt, i);
                string playItem = iniFile.GetValue(categoryId, keyStr);
                if (playItem != null)
                {
                    PlayItem item = new PlayItem();
                    item.PlayNo = string.Format(CMPlayListCreation.FileNumFmt, int.Parse(playItem));

                    string keyVol = string.Format(PlayList.PlTuneVolKeyFmt, i);
                    string playItemVol = iniFile.GetValue(categoryId, keyVol);

                    if (playItemVol == null)
                    {
                        playItemVol = CMPlayListCreation.DefaultStepVolume;
                    }
                    else if (playItemVol.Length == 0)
                    {
                        playItemVol = CMPlayListCreation.DefaultStepVolume;
                    }
                    else
                    {
                        int iVol = Convert.ToInt32(playItemVol);
                        if ((iVol < CMPlayListCreation.MinPlStepVolume) || (iVol > CMPlayListCreation.MaxPlStepVolume))
                        {
                            playItemVol = CMPlayListCreation.DefaultStepVolume;
                        }
                    }
                    item.Volume = playItemVol;

                    string keyBlank = string.Format(PlayList.PlTuneBlankKeyFmt, i);
                    string playItemBlank = iniFile.GetValue(categoryId, keyBlank);
                    if (playItemBlank == null)
                    {
                        playItemBlank = CMPlayListCreation.DefaultBlankTime;
                    }

                    if (playItemBlank.Length == 0)
                    {
                        playItemBlank = CMPlayListCreation.DefaultBlankTime;
                    }
                    item.NumBlankTime = playItemBlank;
                    item.ConvertNumToTimeformat();

                    steps.Add(item);
                }
            }
        }

        /// <summary>
        /// Appends a step to the playlist at a 0-based list index.
        /// </summary>
        private void AddStepToPlayList(int playListIndex, PlayItem obj)
        {
            ((PlayList)_playList[playListIndex]).Tunes.Add(obj);
        }
        #endregion

        #region "Refresh Element Functions"
        /// <summary>
        /// Invalidates every cell so the virtual grid asks for all of them again.
        /// </summary>
        private void RefreshPlayListView()
        {
            this.grdPlayList.InvalidateRange(this.grdPlayList.CompleteRange);
        }
        #endregion
        #endregion  //Private Functions

        #region "Edit Playlist"
        /// <summary>
        /// Copies the edit window's steps into the playlist, then clears the window's list ready
        /// for the next edit.
        /// </summary>
        private void AcceptStepsChanges(int playListIndex)
        {
            CopySteps(this._playListEditWnd.TunesList, ((PlayList)_playList[playListIndex]).Tunes);
            this._playListEditWnd.TunesList.Clear();
        }

        /// <summary>
        /// Replaces dest with new PlayItem objects built from each src item whose PlayNo is not
        /// empty. An empty src leaves dest cleared.
        /// </summary>
        private void	CopySteps(ArrayList src, ArrayList dest)
		{
            dest.Clear();  
            
            if(src.Count == 0)
            {
                return;
            }

            for (int index = 0; index < src.Count; index++)
            {
                PlayItem playItem = (PlayItem)src[index];
                if (playItem.PlayNo.Length != 0)
                {
                    dest.Add(new PlayItem(playItem));
                }
            }
		}

        // Set Playlist Name to default if Playlist Name is Empty
        private bool IsSetDefaultPlaylistNameIfEmpty(int plId)
        {
            // Returns true only when the name was null or empty and has just been set to the
            // default; plId is 1-based, so plId 3 becomes "P003".
            bool nameIsEmpty = false;
            PlayList playList = (PlayList)_playList[plId - 1];

            if (playList.Name == null)
            {
                playList.Name = String.Format(CMPlayListCreation.PlNameFmt, plId);
                nameIsEmpty = true;
            }
            else if (playList.Name == string.Empty)
            {
                playList.Name = String.Format(CMPlayListCreation.PlNameFmt, plId);
                nameIsEmpty = true;
            }

            return nameIsEmpty;
        }
        
        // Set Playlist Name to String.Empty
        private void SetEmptyPlaylistName(int plId)
        {
            // plId is 1-based here.
            PlayList playList = (PlayList)_playList[plId - 1];
            playList.Name = string.Empty;
        }

        // Set Playlist Volume to default if Playlist Volume is Empty
        private bool IsSetDefaultPlaylistVolumeIfEmpty(int plId)
        {
            // Works like the name version: an empty volume gets "9" and the method returns true.
            // plId is 1-based.
            bool volumeIsEmpty = false;
            PlayList playList = (PlayList)_playList[plId - 1];

            if (playList.Volume == null)
            {   
                playList.Volume = DefaultPLVolume;
                volumeIsEmpty = true;
            }
            else if (playList.Volume == string.Empty)
            {
                playList.Volume = DefaultPLVolume;
                volumeIsEmpty = true;
            }

            return volumeIsEmpty;
        }
        
        // Set Playlist Volume to String.Empty
        private void SetEmptyPlaylistVolume(int plIndex)
        {
            // Unlike SetEmptyPlaylistName, this takes a 0-based list index.
            PlayList playList = (PlayList)_playList[plIndex];
            playList.Volume = String.Empty;
        }
        
        /// <summary>
        /// Opens the modal edit window for grid row plId, which is list index plId - 1. An empty
        /// name and volume are filled with defaults for display. Cancel puts them back to empty; OK
        /// keeps them and, if the window changed anything, copies its name, volume and steps into
        /// the playlist and marks the form and project changed. A defaulted name alone also marks
        /// them changed on OK. Errors are only logged, and menus and paste status are refreshed at
        /// the end.
        /// </summary>
        public void SpawnPlayListEdit(int plId)
        {
            try
            {
                int plIndex = plId - 1;

                if (_playListEditWnd == null)
                {
                    _playListEditWnd = new CMPlayListEdit();
                    _playListEditWnd.PlayListCreationWnd = this;
                }
                
                // The window gets new PlayItem objects, so adding or removing steps there does not
                // change the playlist until AcceptStepsChanges runs.
                CopySteps(((PlayList)_playList[plIndex]).Tunes, _playListEditWnd.TunesList);
                
                bool isNameEmpty = IsSetDefaultPlaylistNameIfEmpty(plId);
                bool isVolumeEmpty = IsSetDefaultPlaylistVolumeIfEmpty(plId);
                
                _playListEditWnd.PlayListName = ((PlayList)_playList[plIndex]).Name;
                _playListEditWnd.PlayListVolume = ((PlayList)_playList[plIndex]).Volume;
                _playListEditWnd.PlayListIndex = plIndex;

                if (_playListEditWnd.ShowDialog(this) != DialogResult.OK)
                {
                    if (isNameEmpty)
                    {
                        SetEmptyPlaylistName(plId);
                    }

                    if (isVolumeEmpty)
                    {
                        SetEmptyPlaylistVolume(plIndex);
                    }

                    RefreshPlayListView();
                }
                else
                {
                    if (_playListEditWnd.IsDirty)
                    {
                        // Set Playlist Name
                        ((PlayList)_playList[plIndex]).Name = _playListEditWnd.PlayListName;
                        // A name cleared in the window falls back to the default again.
                        IsSetDefaultPlaylistNameIfEmpty(plId);
                        
                        // Set Playlist Volume
                        ((PlayList)_playList[plIndex]).Volume = _playListEditWnd.PlayListVolume;
                        
                        // Accept changes to Steps
                        AcceptStepsChanges(plIndex);

                        DirtyForm = true;
                        if (!AppUtil.GetMainForm().HasProjectChanged)
                            AppUtil.GetMainForm().HasProjectChanged = true;
                    }

                    if (isNameEmpty)
                    {
                        if (!DirtyForm)
                            DirtyForm = true;
                        
                        if (!AppUtil.GetMainForm().HasProjectChanged)
                            AppUtil.GetMainForm().HasProjectChanged = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Write(LogType.ERR, ex.Message);
            }
            finally
            {
                RefreshPlayListView();
                UpdateMenuItemStatusOfPlayList(plId - 1);
                UpdatePasteStatus();
            }
        }
        #endregion //Edit Playlist

        #region "Public Methods"
        /// <summary>
        /// Marks unsaved changes without touching the project's changed flag.
        /// </summary>
        public void SetDirty()
        {
            DirtyForm = true;
        }

        /// <summary>
        /// Takes a 0-based list index.
        /// </summary>
        public string GetPLVolume(int playListIndex)
        {
            return ((PlayList)_playList[playListIndex]).Volume;
        }

        /// <summary>
        /// Turns the context cut, copy and delete items and the main-form edit menu on when the
        /// playlist at this 0-based index has data, and off when it is empty. A negative index
        /// changes nothing.
        /// </summary>
        public void UpdateMenuItemStatusOfPlayList(int plIndex)
        {
            if (plIndex < 0)
                return;

            PlayList playList = (PlayList)_playList[plIndex];

            if (IsEmptyPlayList(playList))
            {
                EnableContextMenuItems(false);
                AppUtil.GetMainForm().DisableEditMenu(true);
                return;
            }
            EnableContextMenuItems(true);
            AppUtil.GetMainForm().DisableEditMenu(false);
        }

        /// <summary>
        /// Keeps the context and main-form paste items in step with the clipboard.
        /// </summary>
        public void UpdatePasteStatus()
        {
            if (_clipBoard.Count == 0)
            {
                AppUtil.GetMainForm().DisablePasteMenu();
                this.mnuPaste.Enabled = false;
                return;
            }
            AppUtil.GetMainForm().EnablePasteMenu();
            this.mnuPaste.Enabled = true;
        }
        #endregion
    }
}
