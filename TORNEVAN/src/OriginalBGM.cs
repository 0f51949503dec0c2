/*
 * Manages a library folder of audio files and a fixed list of numbered slots that is saved to the
 * project's BGM list file and exported to a drive. Loading fills the library grid with the files
 * that pass WAVFileHeaderValidation. Select copies library rows into the slot arrays held in
 * _deviceBGMData, Import refills the slots from encoded files on a drive, and the delete actions
 * either clear slots or delete library files. Changes go through SetDirty, OnSave writes every
 * slot key, and Export encodes each filled slot through a temp folder. Long operations are wrapped
 * in EnableScreen(false) and EnableScreen(true).
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid2;
using SourceGrid2.DataModels;
using SourceGrid2.VisualModels;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.Cells.Real;
using SourceGrid2.BehaviorModels;
using System.Globalization;
using FileManager;
using ErrorLogger;
using Framework.Controls.ControlListView;
using DriveInfo = SourceLibrary.Com.DriveInfo;

namespace TORNEVAN
{
	/// <summary>
	/// Original BGM class is used to Browse,Delete,Select,Import,Export
	/// BGM's.Also we can get the list of BGM's in the desired drive folder
	/// and save in BGM.LST
	/// </summary>
	#region Class : OriginalBGM

    public partial class OriginalBGM : CommonForm
	{
        #region Constants

        /// <summary>
        /// Number of slot keys that OnSave writes to the list file through FillBgmList, whether or
        /// not a slot holds a name. The same count is also stored under the count key.
        /// </summary>
        private const int _deviceBGMRowCount = 999;
        private const int _originalBGMColCount = 7;
        private const int _deviceBGMColCount = 5;
        /// <summary>
        /// Vertical gap in pixels between the bottom of the library grid and the drive tiles.
        /// _exportTileGap is the gap between the tiles and the Import and Export buttons.
        /// </summary>
        private const int _gridTileGap = 10;
        private const int _exportTileGap = 10;
        /// <summary>
        /// Percent of the form height given to each grid, so a 600-pixel form gives both grids 240
        /// pixels. The same value, 40, also sets the pixel width of column 0 in both grids.
        /// </summary>
        private const int _gridHeightPercent = 40;
        /// <summary>
        /// Percent of the form height given to the log list; a 600-pixel form gives a 132-pixel
        /// list.
        /// </summary>
        private const int _listHeightPercent = 22;

        /// <summary>
        /// Appended to the active project's path to form the folder where Export writes encoded
        /// files before it copies or sends them.
        /// </summary>
        private const string _tempDir = @"/TMP";
        /// <summary>
        /// Appended to a drive tile's title, which is its drive letter, to form the device folder
        /// that Import reads and Export writes.
        /// </summary>
        private const string _deviceBgmDir = @"/BGM";
        private const string _bgmListDir = @"\BGM";
        private const string _bgmFileName = @"\BGM.LST";
        /// <summary>
        /// Library files are kept only when their extension equals one of these two strings
        /// exactly. The comparison is case-sensitive, so an upper-case extension is skipped.
        /// </summary>
        private const string _bgmFileExt = ".wma";
        private const string _bgmEncodedFileExt = ".jma";
        /// <summary>
        /// Device file name for a slot. Export fills in the 1-based slot number, so slot 5 becomes
        /// BG000050.jma. Import reverses this: it strips BG and the extension, parses 000050 as 50,
        /// divides by 10 and subtracts 1, which gives data index 4.
        /// </summary>
        private const string _encodedFileName = "BG00{0:000}0.jma";
        private const string _bgmCategory = " ";
        private const string _bgmCountKey = " ";
        /// <summary>
        /// Key for one slot in the list file. FillBgmList fills in 1 to 999, so slot 7 is written
        /// as bgm007.
        /// </summary>
        private const string _bgmKey = "bgm{0:000}";
        private const string _bgmFilter = "{0} (*.wma)|*.jma";
        /// <summary>
        /// Wildcard that Import passes to Directory.GetFiles. It matches the names built from
        /// _encodedFileName for slots 1 to 999.
        /// </summary>
        private const string _bgmWild = @"BG00???0.jma";
        private const float _bitRate = 16f;
        /// <summary>
        /// Channel counts accepted by WAVFileHeaderValidation: 1 (mono) and 2 (stereo).
        /// </summary>
        private const int _chNum1 = 1;
        private const int _chNum2 = 2;
        /// <summary>
        /// Tick interval in milliseconds for tmrEnableScreen, set in OriginalBGM_Load.
        /// </summary>
        private const int _enableScreenTimerInterval = 1;
        private const string _sampleFreqUnitSuffix = " kHz";
        /// <summary>
        /// Sample rate in kHz that WAVFileHeaderValidation requires. It compares samplesPerSec /
        /// _hertzUnit with _sampleFreq1, so 44100 passes as 44.1.
        /// </summary>
        private const float _sampleFreq1 = 44.1F;
        private const float _sampleFreq2 = 22.05F;
        /// <summary>
        /// Converts samples per second to kHz for display, so 22050 shows as 22.05 kHz.
        /// </summary>
        private const int _hertzUnit = 1000;
        /// <summary>
        /// Divisor for the value returned by GetWAVPlayTime when the mm/ss text is built. Half of
        /// it is added first so seconds round to the nearest: 125600 becomes 126 seconds, shown as
        /// 02 minutes 06 seconds.
        /// </summary>
        private const int _durationUnit = 1000;
        private const int _sampleFreqUnit = 1000;
        private const string _bitRateUnitSuffix = " kbps";
        /// <summary>
        /// Divides the header's average bytes per second before display and validation, with
        /// integer division, so 16000 becomes 16 and 16999 also becomes 16.
        /// </summary>
        private const int _bitRateUnit = 1000;
        /// <summary>
        /// Rates accepted by WAVFileHeaderValidation. Mono files may have 128, 64 or 32 and stereo
        /// files only 128 or 64, each with format ID _format3.
        /// </summary>
        private const int _bitRate1 = 128;
        private const int _bitRate2 = 64;
        private const int _bitRate3 = 32;
        private const int _format1 = 1;
        private const int _format2 = 7;
        private const int _format3 = 2;

        #endregion


        #region Variables

        /// <summary>
        /// Started only at the end of an export. On its first tick it calls EnableScreen(true) and
        /// then stops, so the screen comes back once the message loop handles that tick.
        /// </summary>
        private Timer tmrEnableScreen = new Timer();
        private ListBox lstLog;
	    private System.Windows.Forms.Label lblOriginalCm;
	    private System.Windows.Forms.Label lblDeviceCm;
	    private System.Windows.Forms.Label lblTitle;
	    private System.Windows.Forms.Button btnSelect;
	    private System.Windows.Forms.Button btnExport;
	    private System.Windows.Forms.MenuItem mnuBrowse;
	    private System.Windows.Forms.MenuItem mnuDelete;
        private System.Windows.Forms.MenuItem mnuDeviceCmDelete;
        /// <summary>
        /// Context menu of the log list. Its clear item is present only while the log has lines:
        /// DisplayLog adds it back and mnuClearOutput_Click removes it.
        /// </summary>
        private System.Windows.Forms.ContextMenu mnuOutput;
        private System.Windows.Forms.MenuItem mnuClearOutput;
        /// <summary>
        /// Background color of the title band. The constructor applies it after
        /// InitializeComponent, which would otherwise leave the designer's GrayText.
        /// </summary>
        private Color _titleBkColor = Color.FromArgb(231,237,246);

		private System.Windows.Forms.Label lblLog;


        private SourceGrid2.VisualModels.Header ColHeaderModel;
        private SourceGrid2.VisualModels.Header ColHeaderModel1;
        private SourceGrid2.VisualModels.Header ColHeaderModel2;
        private SourceGrid2.VisualModels.Header RowHeaderModel;
        private SourceGrid2.BehaviorModels.ColumnHeader ColumnBehavior;
        private SourceGrid2.BehaviorModels.Resize FixedWidthBehavior;
        /// <summary>
        /// Behavior attached to every library row header and data cell. InitializeOriginalBgmGrid
        /// gives it this form through OriginalBgmRef.
        /// </summary>
        private OriginalBgmCustomBehavior BrowseLinkBehaviour;
        private IDataModel m_CellEditor_BgmName;
        /// <summary>
        /// Cell styles for alternating library rows. Odd rows use m_VisualProperties for the name
        /// and m_VisualProperties2 for right-aligned numbers. Even rows use m_VisualProperties1 and
        /// m_VisualProperties3, which add a light blue background.
        /// </summary>
        private SourceGrid2.VisualModels.Common m_VisualProperties;
        private SourceGrid2.VisualModels.Common m_VisualProperties1;
        private SourceGrid2.VisualModels.Common m_VisualProperties2;
        private SourceGrid2.VisualModels.Common m_VisualProperties3;
        /// <summary>
        /// Styles for column 2 of odd rows (4) and even rows (5). DeleteBgmFromLibrary applies them
        /// only when column 1 no longer spans two columns.
        /// </summary>
        private SourceGrid2.VisualModels.Common m_VisualProperties4;
        private SourceGrid2.VisualModels.Common m_VisualProperties5;
        /// <summary>
        /// Per-column header and data templates for the device grid. grdDeviceBGM_GettingCell hands
        /// them out by column index.
        /// </summary>
        private CellColumnTemplate[] _deviceBGMColHeader;
        private CellVirtual[] _deviceBGMColData;
        /// <summary>
        /// One fixed header row, so grid row r holds data row r. In the device grid, row r maps to
        /// slot index r - 1 in _deviceBGMData.
        /// </summary>
        private int _fixedRows = 1;
        private int _fixedCols = 0;


        /// <summary>
        /// Slot data behind the device grid: four parallel arrays, BGM, NoChannel, SampFreq and
        /// BitRate, indexed from 0. Every handler in this form clears a slot by writing
        /// string.Empty into all four.
        /// </summary>
        private DeviceBGMData _deviceBGMData;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Label lblDBGM;
        private System.Windows.Forms.Label lblOBGM;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        /// <summary>
        /// One tile per drive from AppUtil.GetDriveList, leaving out the list's first entry. A
        /// tile's Title is the drive letter, and Import and Export append folder names to it.
        /// </summary>
        private ControlListView driveTiles;
        private SourceGrid2.Grid grdOriginalBGM;
        private SourceGrid2.GridVirtual grdDeviceBGM;
        private ContextMenu mnuOriginalBgmCntxtMenu;
        private MenuItem mnuOBGMBrowse;
        private MenuItem mnuOBGMDel;
        private ContextMenu mnuDeviceBgmCntxtMenu;
        private MenuItem mnuDBGMDel;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Folder of the last file picked in BrowseBgmFiles. It stays empty until the first pick,
        /// so the dialog's own default folder is used before that.
        /// </summary>
        private string _bgmDialogInitialDir = string.Empty;

        #endregion


        #region Constructor, Destructor

        /// <summary>
        /// Designer controls are created first, and the title color is overridden afterwards. Grid
        /// building, tiles and event wiring all wait until OriginalBGM_Load.
        /// </summary>
        public OriginalBGM(Framework.Controls.Frame wFrame)
        {
            InitializeComponent();
            lblTitle.BackColor = _titleBkColor;
        }

		#endregion


        #region Properties

        /// <summary>
        /// Exposes the slot arrays so that the Delete key handling in CellDataTemplate can check
        /// whether a selected slot holds a name.
        /// </summary>
        public DeviceBGMData DBGMData
        {
            get { return this._deviceBGMData; }
        }

        /// <summary>
        /// Screen cursor position converted to library grid client coordinates. It is computed on
        /// every read, so it gives the mouse position at that moment.
        /// </summary>
        public Point OriginalBgmMousePos
        {
            get 
            {
                Point mousePos;           
                mousePos = this.grdOriginalBGM.PointToClient(Control.MousePosition);
                return mousePos;
            }
        }

        /// <summary>
        /// Same conversion for the device grid.
        /// </summary>
        public Point DeviceBgmMousePos
        {
            get 
            {
                Point mousePos;
                mousePos = this.grdDeviceBGM.PointToClient(Control.MousePosition);
                return mousePos;
            }
        }

        /// <summary>
        /// Grid accessors for code outside the form that works on rows directly.
        /// </summary>
        public Grid OriginalBgmGrid
        {
            get { return grdOriginalBGM; }
        }

        public GridVirtual DeviceBgmGrid
        {
            get { return grdDeviceBGM; }
        }

        /// <summary>
        /// The context menus and their delete items are exposed so that CellDataTemplate can remove
        /// or re-add the device delete item before calling DeleteFromBgmList.
        /// </summary>
        public ContextMenu OriginalBgmContextMenu
        {
            get { return mnuOriginalBgmCntxtMenu; }
        }
        public ContextMenu DeviceBgmContextMenu
        {
            get { return mnuDeviceBgmCntxtMenu; }
        }

        public MenuItem OriginalBgmDeleteMenuItem
        {
            get { return mnuOBGMDel; }
        }

        public MenuItem DeviceBgmDeleteMenuItem
        {
            get { return mnuDBGMDel; }
        }
               
        /// <summary>
        /// Exposes the column 2 style for odd library rows.
        /// </summary>
        public Common VisualProperties4
        {
            get
            {
                return m_VisualProperties4;
            }
        }

        /// <summary>
        /// Exposes the column 2 style for even library rows.
        /// </summary>
        public Common VisualProperties5
        {
            get
            {
                return m_VisualProperties5;
            }
        }

        #endregion


        #region Dispose

		protected override void Dispose(bool disposing)
		{
			// Only an explicit Dispose releases the designer container, which also owns
			// notifyIcon1. The base form cleanup runs in both cases.
			if (disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#endregion


		#region FrameUtilities Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OriginalBGM));
            this.grdOriginalBGM = new SourceGrid2.Grid();
            this.mnuOriginalBgmCntxtMenu = new System.Windows.Forms.ContextMenu();
            this.mnuOBGMBrowse = new System.Windows.Forms.MenuItem();
            this.mnuOBGMDel = new System.Windows.Forms.MenuItem();
            this.mnuBrowse = new System.Windows.Forms.MenuItem();
            this.mnuDelete = new System.Windows.Forms.MenuItem();
            this.mnuDeviceBgmCntxtMenu = new System.Windows.Forms.ContextMenu();
            this.mnuDBGMDel = new System.Windows.Forms.MenuItem();
            this.mnuDeviceCmDelete = new System.Windows.Forms.MenuItem();
            this.lstLog = new System.Windows.Forms.ListBox();
            this.lblOriginalCm = new System.Windows.Forms.Label();
            this.lblDeviceCm = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblLog = new System.Windows.Forms.Label();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.mnuOutput = new System.Windows.Forms.ContextMenu();
            this.mnuClearOutput = new System.Windows.Forms.MenuItem();
            this.btnImport = new System.Windows.Forms.Button();
            this.lblOBGM = new System.Windows.Forms.Label();
            this.lblDBGM = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.driveTiles = new Framework.Controls.ControlListView.ControlListView();
            this.grdDeviceBGM = new SourceGrid2.GridVirtual();
            this.SuspendLayout();
            // 
            // grdOriginalBGM
            // 
            resources.ApplyResources(this.grdOriginalBGM, "grdOriginalBGM");
            this.grdOriginalBGM.AutoSizeMinHeight = 10;
            this.grdOriginalBGM.AutoSizeMinWidth = 10;
            this.grdOriginalBGM.AutoStretchColumnsToFitWidth = false;
            this.grdOriginalBGM.AutoStretchRowsToFitHeight = false;
            this.grdOriginalBGM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grdOriginalBGM.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
            this.grdOriginalBGM.CustomSort = false;
            this.grdOriginalBGM.FocusStyle = SourceGrid2.FocusStyle.None;
            this.grdOriginalBGM.GridToolTipActive = true;
            this.grdOriginalBGM.Name = "grdOriginalBGM";
            this.grdOriginalBGM.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(((((((((SourceGrid2.GridSpecialKeys.Ctrl_C | SourceGrid2.GridSpecialKeys.Ctrl_V)
                        | SourceGrid2.GridSpecialKeys.Ctrl_X)
                        | SourceGrid2.GridSpecialKeys.Delete)
                        | SourceGrid2.GridSpecialKeys.Tab)
                        | SourceGrid2.GridSpecialKeys.Arrows)
                        | SourceGrid2.GridSpecialKeys.PageDownUp)
                        | SourceGrid2.GridSpecialKeys.Enter)
                        | SourceGrid2.GridSpecialKeys.Escape)));
            // 
            // mnuOriginalBgmCntxtMenu
            // 
            this.mnuOriginalBgmCntxtMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOBGMBrowse,
            this.mnuOBGMDel});
            this.mnuOriginalBgmCntxtMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuOriginalBgmCntxtMenu.RightToLeft")));
            // 
            // mnuOBGMBrowse
            // 
            this.mnuOBGMBrowse.Enabled = ((bool)(resources.GetObject("mnuOBGMBrowse.Enabled")));
            this.mnuOBGMBrowse.Index = 0;
            this.mnuOBGMBrowse.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuOBGMBrowse.Shortcut")));
            this.mnuOBGMBrowse.ShowShortcut = ((bool)(resources.GetObject("mnuOBGMBrowse.ShowShortcut")));
            this.mnuOBGMBrowse.Text = resources.GetString("mnuOBGMBrowse.Text");
            this.mnuOBGMBrowse.Visible = ((bool)(resources.GetObject("mnuOBGMBrowse.Visible")));
            // 
            // mnuOBGMDel
            // 
            this.mnuOBGMDel.Enabled = ((bool)(resources.GetObject("mnuOBGMDel.Enabled")));
            this.mnuOBGMDel.Index = 1;
            this.mnuOBGMDel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuOBGMDel.Shortcut")));
            this.mnuOBGMDel.ShowShortcut = ((bool)(resources.GetObject("mnuOBGMDel.ShowShortcut")));
            this.mnuOBGMDel.Text = resources.GetString("mnuOBGMDel.Text");
            this.mnuOBGMDel.Visible = ((bool)(resources.GetObject("mnuOBGMDel.Visible")));
            // 
            // mnuBrowse
            // 
            this.mnuBrowse.Enabled = ((bool)(resources.GetObject("mnuBrowse.Enabled")));
            this.mnuBrowse.Index = -1;
            this.mnuBrowse.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuBrowse.Shortcut")));
            this.mnuBrowse.ShowShortcut = ((bool)(resources.GetObject("mnuBrowse.ShowShortcut")));
            this.mnuBrowse.Text = resources.GetString("mnuBrowse.Text");
            this.mnuBrowse.Visible = ((bool)(resources.GetObject("mnuBrowse.Visible")));
            this.mnuBrowse.Click += new System.EventHandler(this.mnuBrowse_Click);
            // 
            // mnuDelete
            // 
            this.mnuDelete.Enabled = ((bool)(resources.GetObject("mnuDelete.Enabled")));
            this.mnuDelete.Index = -1;
            this.mnuDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDelete.Shortcut")));
            this.mnuDelete.ShowShortcut = ((bool)(resources.GetObject("mnuDelete.ShowShortcut")));
            this.mnuDelete.Text = resources.GetString("mnuDelete.Text");
            this.mnuDelete.Visible = ((bool)(resources.GetObject("mnuDelete.Visible")));
            this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            // 
            // mnuDeviceBgmCntxtMenu
            // 
            this.mnuDeviceBgmCntxtMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDBGMDel});
            this.mnuDeviceBgmCntxtMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuDeviceBgmCntxtMenu.RightToLeft")));
            // 
            // mnuDBGMDel
            // 
            this.mnuDBGMDel.Enabled = ((bool)(resources.GetObject("mnuDBGMDel.Enabled")));
            this.mnuDBGMDel.Index = 0;
            this.mnuDBGMDel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDBGMDel.Shortcut")));
            this.mnuDBGMDel.ShowShortcut = ((bool)(resources.GetObject("mnuDBGMDel.ShowShortcut")));
            this.mnuDBGMDel.Text = resources.GetString("mnuDBGMDel.Text");
            this.mnuDBGMDel.Visible = ((bool)(resources.GetObject("mnuDBGMDel.Visible")));
            // 
            // mnuDeviceCmDelete
            // 
            this.mnuDeviceCmDelete.Enabled = ((bool)(resources.GetObject("mnuDeviceCmDelete.Enabled")));
            this.mnuDeviceCmDelete.Index = -1;
            this.mnuDeviceCmDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDeviceCmDelete.Shortcut")));
            this.mnuDeviceCmDelete.ShowShortcut = ((bool)(resources.GetObject("mnuDeviceCmDelete.ShowShortcut")));
            this.mnuDeviceCmDelete.Text = resources.GetString("mnuDeviceCmDelete.Text");
            this.mnuDeviceCmDelete.Visible = ((bool)(resources.GetObject("mnuDeviceCmDelete.Visible")));
            // 
            // lstLog
            // 
            resources.ApplyResources(this.lstLog, "lstLog");
            this.lstLog.Name = "lstLog";
            // 
            // lblOriginalCm
            // 
            resources.ApplyResources(this.lblOriginalCm, "lblOriginalCm");
            this.lblOriginalCm.Name = "lblOriginalCm";
            // 
            // lblDeviceCm
            // 
            resources.ApplyResources(this.lblDeviceCm, "lblDeviceCm");
            this.lblDeviceCm.Name = "lblDeviceCm";
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // lblLog
            // 
            resources.ApplyResources(this.lblLog, "lblLog");
            this.lblLog.Name = "lblLog";
            // 
            // btnSelect
            // 
            this.btnSelect.BackColor = System.Drawing.Color.White;
            this.btnSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.White;
            this.btnExport.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Name = "btnExport";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // mnuOutput
            // 
            this.mnuOutput.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuClearOutput});
            this.mnuOutput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuOutput.RightToLeft")));
            // 
            // mnuClearOutput
            // 
            this.mnuClearOutput.Enabled = ((bool)(resources.GetObject("mnuClearOutput.Enabled")));
            this.mnuClearOutput.Index = 0;
            this.mnuClearOutput.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuClearOutput.Shortcut")));
            this.mnuClearOutput.ShowShortcut = ((bool)(resources.GetObject("mnuClearOutput.ShowShortcut")));
            this.mnuClearOutput.Text = resources.GetString("mnuClearOutput.Text");
            this.mnuClearOutput.Visible = ((bool)(resources.GetObject("mnuClearOutput.Visible")));
            this.mnuClearOutput.Click += new System.EventHandler(this.mnuClearOutput_Click);
            // 
            // btnImport
            // 
            this.btnImport.BackColor = System.Drawing.Color.White;
            this.btnImport.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.Name = "btnImport";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // lblOBGM
            // 
            resources.ApplyResources(this.lblOBGM, "lblOBGM");
            this.lblOBGM.Name = "lblOBGM";
            // 
            // lblDBGM
            // 
            resources.ApplyResources(this.lblDBGM, "lblDBGM");
            this.lblDBGM.Name = "lblDBGM";
            // 
            // notifyIcon1
            // 
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            // 
            // driveTiles
            // 
            this.driveTiles.AutoAdjustHeight = false;
            this.driveTiles.AutoResize = false;
            resources.ApplyResources(this.driveTiles, "driveTiles");
            this.driveTiles.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.driveTiles.HorizontalSpacing = 5;
            this.driveTiles.ItemHeight = 72;
            this.driveTiles.ItemHorverColor = System.Drawing.Color.Snow;
            this.driveTiles.ItemNormalColor = System.Drawing.Color.White;
            this.driveTiles.ItemSelectionColor = System.Drawing.Color.Blue;
            this.driveTiles.ItemWidth = 150;
            this.driveTiles.Name = "driveTiles";
            this.driveTiles.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.driveTiles.Selected = false;
            this.driveTiles.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.driveTiles.Title = "Control List View";
            this.driveTiles.VerticleSpacing = 5;
            // 
            // grdDeviceBGM
            // 
            resources.ApplyResources(this.grdDeviceBGM, "grdDeviceBGM");
            this.grdDeviceBGM.AutoSizeMinHeight = 10;
            this.grdDeviceBGM.AutoSizeMinWidth = 10;
            this.grdDeviceBGM.AutoStretchColumnsToFitWidth = false;
            this.grdDeviceBGM.AutoStretchRowsToFitHeight = false;
            this.grdDeviceBGM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grdDeviceBGM.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
            this.grdDeviceBGM.FocusStyle = SourceGrid2.FocusStyle.None;
            this.grdDeviceBGM.GridToolTipActive = true;
            this.grdDeviceBGM.Name = "grdDeviceBGM";
            this.grdDeviceBGM.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(((((((((SourceGrid2.GridSpecialKeys.Ctrl_C | SourceGrid2.GridSpecialKeys.Ctrl_V)
                        | SourceGrid2.GridSpecialKeys.Ctrl_X)
                        | SourceGrid2.GridSpecialKeys.Delete)
                        | SourceGrid2.GridSpecialKeys.Tab)
                        | SourceGrid2.GridSpecialKeys.Arrows)
                        | SourceGrid2.GridSpecialKeys.PageDownUp)
                        | SourceGrid2.GridSpecialKeys.Enter)
                        | SourceGrid2.GridSpecialKeys.Escape)));
            // 
            // OriginalBGM
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.grdDeviceBGM);
            this.Controls.Add(this.driveTiles);
            this.Controls.Add(this.lblDBGM);
            this.Controls.Add(this.lblOBGM);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.grdOriginalBGM);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.lblLog);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lstLog);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "OriginalBGM";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.OriginalBGM_Load);
            this.ResumeLayout(false);

        }
		#endregion


        #region Events

        /// <summary>
        /// Sets all captions from the message table, wires the popups, timer and resize handler,
        /// and builds both grids, the drive tiles and the log while the screen is disabled. The
        /// final height works out to lblLog.Top + lblLog.Height + lstLog.Height, because the
        /// btnExport.Bottom terms cancel. Exceptions go to HandleException.
        /// </summary>
        private void OriginalBGM_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = AppUtil.GetMessage("ID_OBGM_ORIGINALBGM");
                lblTitle.Text = AppUtil.GetMessage("ID_OBGM_ORIGINALBGM");
                lblOBGM.Text = AppUtil.GetMessage("ID_OBGM_ORIGINALBGM");
                lblDBGM.Text = AppUtil.GetMessage("ID_OBGM_DEVICEBGM");
                btnSelect.Text = AppUtil.GetMessage("ID_OCM_SEL");
                btnImport.Text = AppUtil.GetMessage("ID_OCM_IMPORT");
                btnExport.Text = AppUtil.GetMessage("ID_OCM_EXPORT");
                lblLog.Text = AppUtil.GetMessage("ID_OCM_LOG");
                mnuDBGMDel.Text = AppUtil.GetMessage("ID_OCM_DEL");
                mnuOBGMDel.Text = AppUtil.GetMessage("ID_OCM_DEL");
                mnuOBGMBrowse.Text = AppUtil.GetMessage("ID_OCM_BROWSE");
                mnuClearOutput.Text = AppUtil.GetMessage("ID_OCM_CLEAR");
                lblOBGM.Text = AppUtil.GetMessage("ID_OBGM_ORIGINALBGM");
                lblDBGM.Text = AppUtil.GetMessage("ID_OBGM_DEVICEBGM");

                // The popup handlers decide, each time a menu opens, whether its Delete item is
                // shown.
                mnuDeviceBgmCntxtMenu.Popup += new EventHandler(this.mnuDeviceBgmCntxtMenu_Popup);
                mnuOriginalBgmCntxtMenu.Popup += new EventHandler(this.mnuOriginalBgmCntxtMenu_Popup);

                this.tmrEnableScreen.Interval = _enableScreenTimerInterval;
                this.tmrEnableScreen.Tick += new EventHandler(this.tmrEnableScreen_Tick);
                this.Resize += new EventHandler(this.OriginalBgm_Resize);
                // Disabled before the grids are built; it is re-enabled once every part below has
                // been set up.
                this.EnableScreen(false);

                // The clear item is removed so the log menu starts empty. DisplayLog puts it back
                // with the first logged line.
                mnuOutput.MenuItems.Remove(this.mnuClearOutput);

                // Order matters: InitializeDriveTiles places the tiles from grdOriginalBGM.Bottom,
                // so the library grid must be laid out first.
                InitializeOriginalBgmGrid();
                InitializeDeviceBgmGrid();
                InitializeDriveTiles();
                InitializeOutputList();
                
                this.EnableScreen(true);
                // The main form's Edit menu stays disabled while this form is open, and OnClose
                // turns it back on.
                AppUtil.GetMainForm().DisableEditMenu(true);
                // Building the grids must not count as an edit, so dirty is cleared once setup is
                // done. Only later user actions make a save necessary.
                this.SetDirty(false);
                this.Height = this.btnExport.Bottom + this.lstLog.Height + this.lblLog.Height +
                               this.lblLog.Top - this.btnExport.Bottom;
                this.AutoScroll = true;
                // Selects the first library data row. SelectGridRow does nothing when the grid has
                // only its header.
                SelectGridRow(ref this.grdOriginalBGM,1);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }            
        }

        /// <summary>
        /// Browse on the library menu copies a picked file into the library and places it on the
        /// selected row; see BrowseBgmFiles.
        /// </summary>
        private void mnuOBGMBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                BrowseBgmFiles();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Deletes the selected library files after confirmation and removes their rows.
        /// EnableScreen(true) runs on the success path and the error path, because the delete
        /// disables the screen.
        /// </summary>
        private void mnuOBGMDel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DeleteBgmFromLibrary(true);                              
                this.EnableScreen(true);                
            }
            catch (Exception ex)
            {
                HandleException(ex);
                this.EnableScreen(true);                
            }
        }

        /// <summary>
        /// Context-menu entry for clearing the selected device slots.
        /// </summary>
        private void mnuDBGMDel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DeleteFromBgmList();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }       

        /// <summary>
        /// Rebuilds every slot from the encoded files in the selected drive's device folder. All
        /// slots are emptied first, so a slot with no matching file ends up blank. Each file's slot
        /// comes from its name, and channels, sample rate and rate come from its header. Duration
        /// is not filled. The form is marked dirty and the number of placed files is logged.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                string driveName = driveTiles.SelectedItem.Title + _deviceBgmDir;

                if (!Directory.Exists(driveName))
                {
                    MessageBox.Show(AppUtil.GetMessage("ID_NO_IMPORT_PATH"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                this.EnableScreen(false);
                
                DirectoryInfo deviceDir = new DirectoryInfo(driveName);
                string bgmFilter = _bgmWild;
                                
                // Returns only names that match BG00???0.jma, which are the files Export writes.
                string[] files = Directory.GetFiles(deviceDir.FullName, bgmFilter);
                               
                // RowsCount - 1 is the number of slots, because row 0 is the header.
                for (int rowIndex = 0; rowIndex < this.grdDeviceBGM.RowsCount - 1; rowIndex++)
                {
                    _deviceBGMData.BGM.SetValue(string.Empty, rowIndex);
                    _deviceBGMData.NoChannel.SetValue(string.Empty, rowIndex);
                    _deviceBGMData.SampFreq.SetValue(string.Empty, rowIndex);
                    _deviceBGMData.BitRate.SetValue(string.Empty, rowIndex);
                }
                
                int importCount = 0;
                
                for (int i = 0; i < files.Length; i++)
                {
                    FileInfo bgmFileInfo = new FileInfo(files[i]);
                    
                    string temp1 = bgmFileInfo.Name.Replace("BG", string.Empty);
                    temp1 = temp1.Replace(bgmFileInfo.Extension, string.Empty);
                    int rowIndex;
                    try
                    {
                        // Example: BG000120.jma loses BG and .jma, leaving 000120, which parses to
                        // 120; 120 / 10 - 1 gives slot index 11 (grid row 12). A name whose ???
                        // part is not digits fails to parse and is skipped.
                        rowIndex = Int32.Parse(temp1) / 10 - 1;
                    }
                    catch
                    {
                        continue;
                    }                    
                    // Indexes outside the slot arrays are skipped, so a stray file cannot
                    // overwrite another slot or throw.
                    if (rowIndex < 0 || rowIndex >= this.grdDeviceBGM.RowsCount - 1) 
                    {
                        continue;
                    }
                    this._deviceBGMData.BGM.SetValue(bgmFileInfo.Name, rowIndex);
                    importCount++;
                    string selectedFile = bgmFileInfo.FullName;

                    if (!bgmFileInfo.Name.Equals(string.Empty))
                    {
                        uint fmtSize = 0;
                        uint fmtId = 0;      // format ID

                        uint avgBytPerSec = 0;                          // average bytes per second
                        uint blkSiz = 0, bitsPerSamp = 0, byteCount = 0;
                        uint chNum = 0, samplesPerSec = 0, timeLen = 0;

                        RiffMgr.GetRiffInfo(selectedFile,  //file name
                                         ref avgBytPerSec,
                                         ref fmtSize,
                                         ref chNum,
                                         ref bitsPerSamp,
                                         ref byteCount,
                                         ref blkSiz,
                                         ref fmtId,
                                         ref timeLen,
                                         ref samplesPerSec);
                        _deviceBGMData.NoChannel.SetValue(chNum.ToString(), rowIndex);
                        // Example: 22050 samples per second shows as 22.05 kHz, and 8000 average
                        // bytes per second shows as 8 kbps after integer division.
                        float temp = (float)samplesPerSec / _hertzUnit; 
                        string temp2 = temp + _sampleFreqUnitSuffix;
                        _deviceBGMData.SampFreq.SetValue(temp2, rowIndex);
                        avgBytPerSec /= _bitRateUnit;
                        string temp3 = avgBytPerSec + _bitRateUnitSuffix;
                        _deviceBGMData.BitRate.SetValue(temp3, rowIndex);
                    }
                    else
                    {
                        _deviceBGMData.NoChannel.SetValue(string.Empty, rowIndex);
                        _deviceBGMData.SampFreq.SetValue(string.Empty, rowIndex);
                        _deviceBGMData.BitRate.SetValue(string.Empty, rowIndex);
                    }
                }
                // Marked dirty even when no file was found, because every slot was cleared above.
                this.SetDirty(true);
                this.DisplayLog(string.Format(AppUtil.GetMessage("ID_OCM_IMPORTED"), importCount));           
                this.btnImport.Focus();               
                this.EnableScreen(true);
                this.grdDeviceBGM.Refresh();               
            }
            catch (Exception ex)
            {
                HandleException(ex);
                this.EnableScreen(true);
            }
        }

        /// <summary>
        /// Shows the device Delete item only when at least one selected row holds a name. The item
        /// is removed first and added back if any selected slot is non-empty. The header row gives
        /// index -1, which is skipped.
        /// </summary>
        private void mnuDeviceBgmCntxtMenu_Popup(object sender, EventArgs e)
        {
            bool invalidFilesExist = false;
            try
            {
                if (this.mnuDeviceBgmCntxtMenu.MenuItems.Contains(this.mnuDBGMDel))
                {
                    this.mnuDeviceBgmCntxtMenu.MenuItems.Remove(this.mnuDBGMDel);
                }

                for (int i = 0; i < this.grdDeviceBGM.Selection.SelectedRows.Length; i++)
                {
                    int row = this.grdDeviceBGM.Selection.SelectedRows[i].Index - 1;
                    if(row >= 0)
                    if (((this._deviceBGMData.BGM.GetValue(row)).ToString() != string.Empty))
                    {
                        invalidFilesExist = true;
                        break;
                    }
                }
                if (invalidFilesExist)
                {
                    this.mnuDeviceBgmCntxtMenu.MenuItems.Add(this.mnuDBGMDel);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Same rule for the library menu. Here the name comes from column 1 of each selected grid
        /// row, with no offset.
        /// </summary>
        private void mnuOriginalBgmCntxtMenu_Popup(object sender, EventArgs e)
        {
            bool invalidFilesExist = false;
            try
            {
                if (this.mnuOriginalBgmCntxtMenu.MenuItems.Contains(this.mnuOBGMDel))
                {
                    this.mnuOriginalBgmCntxtMenu.MenuItems.Remove(this.mnuOBGMDel);
                }

                for (int i = 0; i < this.grdOriginalBGM.Selection.SelectedRows.Length; i++)
                {
                    int row = this.grdOriginalBGM.Selection.SelectedRows[i].Index;
                    if (((this.grdOriginalBGM[row, 1].Value).ToString() != string.Empty))
                    {
                        invalidFilesExist = true;
                        break;
                    }
                }
                if (invalidFilesExist)
                {
                    this.mnuOriginalBgmCntxtMenu.MenuItems.Add(this.mnuOBGMDel);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }    

        #endregion


        #region Event Handlers from Framework

        /// <summary>
		///		Implementation of Framework's IsDirty()
		/// </summary>
		/// <returns>Indicates if the form is dirty</returns>
		protected override bool OnIsDirty()
		{
            // Within this form, DirtyForm changes only through SetDirty.
            return this.DirtyForm;
		}

		/// <summary>
		///		Implementation of Framework's Save
		/// </summary>
		/// <returns>Indicates if the form was saved.</returns>

		protected override bool OnSave()
		{
			// Gets and refreshes the project's list file, writes all slot entries into it, then
			// saves it to disk. Each failure shows and logs ERR_OBGM_FILE and returns false. Dirty
			// is cleared only when both steps succeed, and an exception also returns false.
			try
			{ 
				bool retVal = true;
				
				//Get the entire BGM.LST file from Project manager
				BGMListFile bgmFile = this.GetBGMFile();
                retVal = FillBgmList(ref bgmFile);
                if (retVal == false) 
				{
                    MessageBox.Show(AppUtil.GetMessage("ERR_OBGM_FILE"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorLog.Write(LogType.FILE, AppUtil.GetMessage("ERR_OBGM_FILE"));
					return retVal;
				}  
				
				//save the file. 
				retVal = bgmFile.Save();
				if (retVal == false)
				{
                    MessageBox.Show(AppUtil.GetMessage("ERR_OBGM_FILE"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorLog.Write(LogType.FILE, AppUtil.GetMessage("ERR_OBGM_FILE"));
					return retVal;
				}

				// Reached only after both FillBgmList and Save succeeded, so the in-memory slots
				// now match the saved file.
				this.SetDirty(false);
				
			}
			catch (Exception ex)
			{
				HandleException(ex);
				return false;
			}
			return true; 
		}
        
		/// <summary>
		///		Implementation of Framework's Close()
		/// </summary>
		protected override void OnClose()
		{
 			try
			{
                // Turns back on the Edit menu that OriginalBGM_Load disabled, then closes the
                // form.
                AppUtil.GetMainForm().DisableEditMenu(false);
                this.Close();               
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		/// <summary>
		///		Implementation of Framework's OnCommunication_Event
		/// </summary>
		protected override void OnCommunication_Event()
		{
			try
			{
				// Re-enables the screen whenever the framework reports a communication event.
				EnableScreen(true);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		/// <summary>
		///		Implementation of Framework's OnDeviceChange()
		/// </summary>
		protected override void OnDeviceChanged()
		{
			try
			{				
				// Rebuilds the drive tiles when the set of drives changes.
				UpdateDriveList();
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}        
        
        #endregion


        #region Event Handlers from TORNEVAN

        /// <summary>
        /// Resizes the tile list to one tile per drive, not counting the first entry from
        /// AppUtil.GetDriveList, then rewrites titles and descriptions in order and selects tile 0.
        /// Example: 4 drives and 2 tiles adds one tile. 4 drives and 5 tiles removes tiles 4 and 3,
        /// leaving 3.
        /// </summary>
        private void UpdateDriveList()
        {
            ArrayList drives = AppUtil.GetDriveList();

            /* Add smart tile controls if less number of controllers */
            TileListItem item;
            if (this.driveTiles.Count < drives.Count - 1)
            {
                for (int count = this.driveTiles.Count; count < drives.Count - 1; count++)
                {
                    item = new TileListItem();
                    this.driveTiles.Add(item);
                }
            }
            /* Delete smart tile controls if the device got removed */
            if (this.driveTiles.Count > drives.Count - 1)
            {
                // Removes from the end, so the indexes still to be removed do not shift.
                for (int count = this.driveTiles.Count - 1; count >= drives.Count - 1; count--)
                {
                    this.driveTiles.RemoveAt(count);
                }
            }

            int index = 0;
            bool first = true;
            // Update the drive details
            foreach (DriveInfo drive in drives)
            {
                // The first drive in the list never gets a tile, as in InitializeDriveTiles, so
                // tile index equals drive index minus 1.
                if (first)
                {
                    first = false;
                    continue;
                }
                this.driveTiles[index].Title = drive.Letter;
                this.driveTiles[index].Description = drive.Name;
                this.driveTiles[index].Footer = string.Empty;
                index++;
            }

            if (this.driveTiles[0] != null)
            {
                this.driveTiles[0].Selected = true;
            }

            this.driveTiles.Select();
            this.driveTiles.Focus();
        }

        /// <summary>
        /// Same browse action as mnuOBGMBrowse_Click.
        /// </summary>
        private void mnuBrowse_Click(object sender, EventArgs e)
        {
            try
            { 
                BrowseBgmFiles();    
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Copies the selected library rows into consecutive slots, starting at the selected device
        /// row. The header row, the blank last row, and names already in a slot are skipped; a
        /// duplicate name also shows a message. Name, channels, sample rate and rate are copied,
        /// not duration. Each copy moves the device selection down one row.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.grdOriginalBGM.Selection.SelectedRows.Length == 0)
                {
                    return;
                }
                // Grid row of the first selected device row; its slot index is row - 1.
                int row = this.grdDeviceBGM.Selection.SelectedRows[0].Index;
                int lineCount = 0;
                
                // Example: device row 998 with 3 library rows selected gives 1001, which is more
                // than a 1000-row grid, so nothing is copied and the overflow message is shown.
                // Rows that would later be skipped still count toward this check.
                if (row + this.grdOriginalBGM.Selection.SelectedRows.Length > this.grdDeviceBGM.RowsCount)
                {
                    int temp = this.grdOriginalBGM.Selection.SelectedRows.Length;
                    if(temp > this.grdOriginalBGM.RowsCount - 1)
                    {
                        temp = this.grdOriginalBGM.RowsCount - 1;
                    }
                    string testVariable = grdOriginalBGM[temp, 1].DisplayText;
                    if (testVariable.Equals(string.Empty))
                    {
                        temp--;
                    }
                    MessageBox.Show(AppUtil.GetMessage("MSG_OBGM_BGM_OVERFLOW"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                this.EnableScreen(false);
                for (int counter = 0; counter < this.grdOriginalBGM.Selection.SelectedRows.Length; counter++)
                {
                    bool fileExists = false;
                    if (((this.grdOriginalBGM.Selection.SelectedRows[counter].Index != 0) && !(grdOriginalBGM[(this.grdOriginalBGM.Selection.SelectedRows[counter].Index), 1].DisplayText == "")))
                    {
                        for (int innerCounter = 0; innerCounter < this.grdDeviceBGM.RowsCount - 1; innerCounter++)
                        {
                            // Compares the library name with every slot, so one name cannot sit in
                            // two slots.
                            if ((grdOriginalBGM[(this.grdOriginalBGM.Selection.SelectedRows[counter].Index), 1].DisplayText == (this._deviceBGMData.BGM.GetValue(innerCounter)).ToString()))
                            {
                               MessageBox.Show(string.Format(AppUtil.GetMessage("MSG_OBGM_ALREADY_SELECTED"),(this._deviceBGMData.BGM.GetValue(innerCounter)).ToString()), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                fileExists = true;
                                break;
                            }
                        }                  
                        
                        if (!fileExists)
                        {   
                            // Because of short-circuit evaluation, the replace question appears
                            // only when the target slot already holds a name. Any answer except No
                            // overwrites it, and an empty slot is filled without asking.
                            if (!((this._deviceBGMData.BGM.GetValue(row - 1)).ToString() != string.Empty) || ((DialogResult.No) != MessageBox.Show(string.Format(AppUtil.GetMessage("MSG_OBGM_BGM_REPLACE"),row), AppUtil.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question)))
                            {
                                lineCount++;
                                this._deviceBGMData.BGM.SetValue(this.grdOriginalBGM[(this.grdOriginalBGM.Selection.SelectedRows[counter].Index), 1].DisplayText, row - 1);
                                this._deviceBGMData.NoChannel.SetValue(grdOriginalBGM[(this.grdOriginalBGM.Selection.SelectedRows[counter].Index), 4].DisplayText, row - 1);
                                this._deviceBGMData.SampFreq.SetValue(grdOriginalBGM[(this.grdOriginalBGM.Selection.SelectedRows[counter].Index), 5].DisplayText, row - 1);
                                this._deviceBGMData.BitRate.SetValue(grdOriginalBGM[(this.grdOriginalBGM.Selection.SelectedRows[counter].Index), 6].DisplayText, row - 1);
                                // The selection moves down only while a next row exists. row still
                                // advances, so the next copy targets the following slot.
                                if ((row + 1) != this.grdDeviceBGM.RowsCount)
                                {
                                    SelectGridRow(ref this.grdDeviceBGM, (row + 1));
                                }
                                row++;
                                SetDirty(true);
                            }
                        }
                    }
                }
                this.DisplayLog(string.Format(AppUtil.GetMessage("MSG_OBGM_BGM_LIST_UPDATED"), lineCount));
                this.DisplayLog(AppUtil.GetMessage("ID_OCM_READY"));
                this.btnSelect.Focus();
                this.EnableScreen(true);
                this.grdDeviceBGM.Refresh();
            }
            catch (Exception ex)
            {
                HandleException(ex);
                this.EnableScreen(true);
                this.grdDeviceBGM.Refresh();
            }
        }
		
        /// <summary>
        /// Clears the selected slots after asking per row. The selected grid rows are copied into
        /// rowIndxArray first, because SelectGridRow inside the loop clears the selection. Cancel
        /// ends the loop, No skips the slot, OK clears this slot and all later ones without asking
        /// again, and any other result clears just this slot. Empty slots are passed over. The form
        /// is marked dirty and the count is logged even when nothing was cleared.
        /// </summary>
        internal void DeleteFromBgmList()
        {
            int row = 0;
            int[] rowIndxArray = new int[this.grdDeviceBGM.Selection.SelectedRows.Length];
            if (rowIndxArray.Length == 0)
            {
                return;
            }

            this.EnableScreen(false);
            
            MessageBoxEx msgBox = new MessageBoxEx();
            msgBox.Title = AppUtil.ApplicationName;
            bool deleteAll = false;
            bool cancelled = false;
            int deleteCount = 0;
            
            for (int i = 0; i < rowIndxArray.Length; i++)
            {
                rowIndxArray[i] = this.grdDeviceBGM.Selection.SelectedRows[i].Index;
            }
            
            string tempString = string.Empty;
            for (int counter = 0; counter < rowIndxArray.Length; counter++)
            {
                // Grid row to slot index. The header row gives -1 and is skipped.
                row = rowIndxArray[counter] - 1;
                if (row >= 0)
                {
                    if (row < this.grdDeviceBGM.RowsCount - 1)
                    {
                        // Selects the slot's row before its confirmation appears.
                        SelectGridRow(ref this.grdDeviceBGM, (row + 1));                       
                    }                                    
                    tempString = (this._deviceBGMData.BGM.GetValue(row)).ToString();
                    if (!(tempString == string.Empty))
                    {
                        if (!deleteAll)
                        {
                            msgBox.Message = string.Format(AppUtil.GetMessage("MSG_DEL_CNFRM_BGM_LIST"), tempString);

                            // The answer is checked only until OK sets deleteAll; after that, the
                            // dialog is not shown again.
                            switch (msgBox.ShowDialog())
                            {
                                case DialogResult.Cancel:
                                    cancelled = true;
                                    break;
                                case DialogResult.No:
                                    continue;
                                case DialogResult.OK:
                                    deleteAll = true;
                                    break;
                            }
                            if (cancelled)
                            {
                                break;
                            }
                        }
                        this._deviceBGMData.BGM.SetValue(string.Empty, row);
                        this._deviceBGMData.NoChannel.SetValue(string.Empty, row);
                        this._deviceBGMData.SampFreq.SetValue(string.Empty, row);
                        this._deviceBGMData.BitRate.SetValue(string.Empty, row);
                        if ((row + 2) < this.grdDeviceBGM.RowsCount)
                        {
                            this.grdDeviceBGM.Rows[row + 2].Focus();
                        }
                        deleteCount++;
                        this.DisplayLog(string.Format(AppUtil.GetMessage("MSG_OBGM_BGM_LIST_FILE_DELETE"), tempString));
                        
                        if (row < this.grdDeviceBGM.RowsCount - 1)
                        {
                            SelectGridRow(ref this.grdDeviceBGM, (row + 1));
                        }
                    }
                }
            }
            SetDirty(true);
            this.DisplayLog(string.Format(AppUtil.GetMessage("MSG_OBGM_BGM_LIST_DELETE"),deleteCount));
            this.DisplayLog(AppUtil.GetMessage("ID_OCM_READY"));            
            // After the loop the selection holds only the row SelectGridRow picked last, so this
            // reselects and refocuses that row.
            SelectGridRow(ref this.grdDeviceBGM,(this.grdDeviceBGM.Selection.SelectedRows[0].Index));
            this.EnableScreen(true);
            this.grdDeviceBGM.Refresh(); 
        }

        private void mnuDeviceBgmDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteFromBgmList();
            }
            catch (Exception ex)
            {
                HandleException(ex);
                this.EnableScreen(true);
            }
        }

        /// <summary>
        /// Delete action that removes the selected library files and their rows, then re-enables
        /// the screen.
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            try
            {
                this.DeleteBgmFromLibrary(true);
                this.EnableScreen(true);
            }
            catch (Exception ex)
            {
                HandleException(ex);
                this.EnableScreen(true);
            }
        }

        /// <summary>
        /// Deletes library files from disk. With deleteRow true it takes all selected rows, asks
        /// per row (Cancel stops, No skips, OK stops asking), removes each row and renumbers and
        /// restyles the rows after it. With deleteRow false it takes only the focused row, never
        /// asks, and keeps the row; BrowseBgmFiles uses this to remove the file being replaced. A
        /// blank row or a missing file ends the whole call early.
        /// </summary>
        internal bool DeleteBgmFromLibrary(bool deleteRow)
        {
            FolderSettings folders = AppUtil.GetFolderSettings();
            string bgmLibPath = folders.BGMLib;
            int row = 0;
            // Rows are kept as RowInfo objects, not numbers, and each one's Index is read when the
            // loop reaches it.
            RowInfo[] rowIndxArray;
            if (deleteRow)
            {
                rowIndxArray = new RowInfo[this.grdOriginalBGM.Selection.SelectedRows.Length];
            }
            else
            {
                rowIndxArray = new RowInfo[1];
            }
            if (rowIndxArray.Length == 0)
            {
                return true;
            }
            if (deleteRow)
            {
                for (int i = 0; i < rowIndxArray.Length; i++)
                {
                    rowIndxArray[i] = this.grdOriginalBGM.Selection.SelectedRows[i];
                }
                this.EnableScreen(false);
            }
            else
            {
                rowIndxArray[0] = this.grdOriginalBGM.FocusRow;
            }

            MessageBoxEx msgBox = new MessageBoxEx();
            msgBox.Title = AppUtil.ApplicationName;          
            bool deleteAll = false;
            bool cancelled = false;
            int deleteCount = 0;

            string tempString = string.Empty;
            for (int counter = 0; counter < rowIndxArray.Length; counter++)
            {
                row = rowIndxArray[counter].Index;
                // Row 0 is the header and is never deleted.
                if (row != 0)
                {
                    if (row < this.grdOriginalBGM.RowsCount)
                    {
                        SelectGridRow(ref this.grdOriginalBGM, row);
                    }
                    tempString = (this.grdOriginalBGM[row, 1].DisplayText);
                    // The blank '*' row has an empty name. Reaching it ends the call, so selected
                    // rows after it are not processed.
                    if (tempString == "")
                    {
                        this.EnableScreen(true);
                        return true;
                    }
                    // File path is the library folder plus the name shown in column 1.
                    string temp = bgmLibPath + @"/" + this.grdOriginalBGM[row, 1].ToString();
                    if (!File.Exists(temp))
                    {
                        this.DisplayLog(string.Format(AppUtil.GetMessage("ERR_OBGM_FILE_NOT_FOUND"), temp));
                        this.grdOriginalBGM.Focus();
                        this.EnableScreen(true);
                        return true;
                    }
                    if (!deleteAll)
                    {
                        if (deleteRow)
                        {
                            msgBox.Message = string.Format(AppUtil.GetMessage("MSG_DEL_CNFRM_BGM_LIB"), tempString);

                            switch (msgBox.ShowDialog())
                            {
                                case DialogResult.Cancel:
                                    cancelled = true;
                                    break;
                                case DialogResult.No:
                                    continue;
                                case DialogResult.OK:
                                    deleteAll = true;
                                    break;
                            }
                            if (cancelled)
                            {
                                break;
                            }
                        }
                    }
                    // File.Delete throws on a read-only file, so the read-only flag is cleared
                    // first.
                    FileAttributes attr = File.GetAttributes(temp);
                    if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        File.SetAttributes(temp, attr & ~FileAttributes.ReadOnly);
                    }
                    File.Delete(temp);
                    if (deleteRow)
                    {                       
                        // After removal every later row moves up one. The loop renumbers headers,
                        // with the last row keeping '*', and reapplies the odd/even styles.
                        // Example: a 6-row grid (header, 4 files, blank) minus row 3 leaves 5
                        // rows; row 3 is numbered 3 and row 4 shows '*'.
                        this.grdOriginalBGM.Rows.Remove(row);
                        SelectGridRow(ref this.grdOriginalBGM, row);
                        for (int innerCounter = row; innerCounter < this.grdOriginalBGM.RowsCount; innerCounter++)
                        {
                            if (this.grdOriginalBGM.RowsCount - 1 == innerCounter)
                            {
                                this.grdOriginalBGM[innerCounter, 0].Value = "*";
                            }
                            else
                            {
                                this.grdOriginalBGM[innerCounter, 0].Value = innerCounter;
                            }
                            
                            if ((innerCounter % 2) == 1)
                            {
                                this.grdOriginalBGM[innerCounter, 1].VisualModel = this.m_VisualProperties;
                                if (this.grdOriginalBGM[innerCounter, 1].ColumnSpan == 1)
                                {
                                    this.grdOriginalBGM[innerCounter, 2].VisualModel = this.m_VisualProperties4;
                                }
                                this.grdOriginalBGM[innerCounter, 3].VisualModel = this.m_VisualProperties2;
                                this.grdOriginalBGM[innerCounter, 4].VisualModel = this.m_VisualProperties2;
                                this.grdOriginalBGM[innerCounter, 5].VisualModel = this.m_VisualProperties2;
                                this.grdOriginalBGM[innerCounter, 6].VisualModel = this.m_VisualProperties2;
                            }
                            else
                            {
                                this.grdOriginalBGM[innerCounter, 1].VisualModel = this.m_VisualProperties1;
                                if (this.grdOriginalBGM[innerCounter, 1].ColumnSpan == 1)
                                {
                                    this.grdOriginalBGM[innerCounter, 2].VisualModel = this.m_VisualProperties5;
                                }
                                this.grdOriginalBGM[innerCounter, 3].VisualModel = this.m_VisualProperties3;
                                this.grdOriginalBGM[innerCounter, 4].VisualModel = this.m_VisualProperties3;
                                this.grdOriginalBGM[innerCounter, 5].VisualModel = this.m_VisualProperties3;
                                this.grdOriginalBGM[innerCounter, 6].VisualModel = this.m_VisualProperties3;
                            }
                        }
                    }
                    deleteCount++;

                    this.DisplayLog(string.Format(AppUtil.GetMessage("MSG_OBGM_BGM_LIB_FILE_DELETE"), tempString));
                    this.grdOriginalBGM.Focus();
                }
            }

            // Logs the total actually deleted. Skipped rows and rows after a Cancel are not
            // counted.
            this.DisplayLog(string.Format(AppUtil.GetMessage("MSG_OBGM_BGM_LIB_DELETE"), deleteCount));
            this.DisplayLog(AppUtil.GetMessage("ID_OCM_READY"));            
            SelectGridRow(ref this.grdOriginalBGM,( this.grdOriginalBGM.Selection.SelectedRows[0].Index)); 
            this.EnableScreen(true);          

            return true;
        }

        /// <summary>
        /// Opens the communication link with the configured port, rate, data bits, stop bits,
        /// parity and flow control. Returns true only when Connect returns JCCP_SUCCESS; on failure
        /// the returned error text goes to the status bar and the log. Exceptions are logged and
        /// shown, and the result is false.
        /// </summary>
        private bool ConnectToDevice()
        {
            try
            {
                AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_CONNECTING");
                string errMessage = "";
                PortSettings port = AppUtil.GetConfig().GetPortSettings();
                long ret = AppUtil.GetCommunication().Connect(port.ComPort,
                    (uint)port.TransmissionRate,
                    (uint)port.DataBits,
                    port.GetStopBit_uint(),
                    port.GetParity_uint(),
                    port.GetFlowControl_uint(),
                    0,
                    0,
                    ref errMessage);

                if (ret != Communication.JCCP_SUCCESS)
                {
                    AppUtil.MDIForm.StatusBar.Text = errMessage;
                    this.DisplayLog(errMessage);
                    return false;
                }
                AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.Write(LogType.FILE, ex);
                ErrorLog.Show(LogType.FILE, ex);
            }
            return false;
        }

        /// <summary>
        /// Sends srcFile over the link from AppUtil.GetCommunication. Returns true only on
        /// JCCP_SUCCESS; otherwise the link's error text is passed back through errMessage.
        /// Exceptions are logged and shown, and the result is false.
        /// </summary>
        private bool SendFile(string srcFile, string destFile,ref string errMessage)
        {
            try
            {
                string errMsg = string.Empty;

                Communication comm = AppUtil.GetCommunication();

                if (Communication.JCCP_SUCCESS != comm.SendFile(srcFile, ref errMsg))
                {
                    errMessage = errMsg;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLog.Write(LogType.FILE, ex);
                ErrorLog.Show(LogType.FILE, ex);
            }
            return false;
        }

        /// <summary>
        /// Exports every filled slot. Unsaved changes must be saved first, and declining cancels.
        /// If the selected tile is not the one titled ID_OCM_DEVICE, files are copied into that
        /// drive's device folder; otherwise the link is opened and each file is sent. Each slot's
        /// file is encoded into the temp folder under its slot name, delivered, and the temp copy
        /// deleted. Per-file problems are logged without stopping the loop.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {              
               
                AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_EXPORT");
                if (DirtyForm)
                {
                    if (DialogResult.Yes == MessageBox.Show(AppUtil.GetMessage("ID_OBGM_SAVE_EXPORT"), AppUtil.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        this.OnSave();
                    }
                    else
                    {
                        MessageBox.Show(AppUtil.GetMessage("ID_OCM_EXPORT_CANCEL"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        DisplayLog(AppUtil.GetMessage("ID_OCM_EXPORT_CANCEL"));
                        this.btnExport.Focus();
                        return;
                    }
                }
                // An export needs a selected tile; without one the user is asked to pick a device.
                if (this.driveTiles.SelectedItem == null)
                {
                    this.DisplayLog(AppUtil.GetMessage("MSG_OCM_NO_DEVICE"));
                    this.btnExport.Focus();
                    MessageBox.Show(AppUtil.GetMessage("MSG_OCM_SEL_DEVICE"), AppUtil.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (driveTiles.SelectedItem.Title != AppUtil.GetMessage("ID_OCM_DEVICE"))
                {
                    // Title is a drive letter, so this checks that the drive root exists before
                    // paths are built.
                    if (!Directory.Exists(driveTiles.SelectedItem.Title + @"/"))
                    {
                        MessageBox.Show(AppUtil.GetMessage("MSG_OCM_NO_DRIVE"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    FolderSettings folders = AppUtil.GetFolderSettings();

                    string bgmLibPath = folders.BGMLib;
                    string tempPath = AppUtil.GetActiveProject().GetProjectFile().ProjectPath + _tempDir;
                    string devicePathName = driveTiles.SelectedItem.Title + _deviceBgmDir;
                    // Refuses when the library folder is the same path as the target device
                    // folder.
                    if (bgmLibPath.Equals(devicePathName))
                    {
                        DisplayLog(AppUtil.GetMessage("MSG_OCM_DRIVE_SAME"));
                        this.btnExport.Focus();
                        MessageBox.Show(AppUtil.GetMessage("MSG_OCM_DRIVE_SAME"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    this.EnableScreen(false);

                    DisplayLog(AppUtil.GetMessage("MSG_OCM_EXPORTING"));
                    this.btnExport.Focus();
                    string[] oldFileList = new string[this.grdDeviceBGM.RowsCount];
                    string[] tempFileList = new string[this.grdDeviceBGM.RowsCount];
                    string[] newFileList = new string[this.grdDeviceBGM.RowsCount];
                    string tempString = string.Empty;
                    int counter = 0;
                    // Builds three parallel arrays indexed by slot. counter advances in both
                    // branches, so it equals i and oldFileList[i] pairs with newFileList[i].
                    // Example: slot index 4 holding a.wma gives library/a.wma,
                    // drive/BGM/BG000050.jma and project/TMP/BG000050.jma. Empty slots leave null,
                    // which the copy loop skips.
                    for (int i = 0; i < this.grdDeviceBGM.RowsCount - 1; i++)
                    {
                        if (this._deviceBGMData.BGM.GetValue(i).ToString() != string.Empty)
                        {
                            oldFileList[counter++] = bgmLibPath + @"/" + (this._deviceBGMData.BGM.GetValue(i)).ToString();
                        }
                        else
                        {
                            oldFileList[counter++] = null;
                            continue;
                        }
                        tempString = @"/" + string.Format(_encodedFileName, i + 1);
                        newFileList[i] = devicePathName + tempString;
                        tempFileList[i] = tempPath + tempString;
                    }

                    // Creates the temp folder before encoding writes into it; an existing folder
                    // is left as it is.
                    Directory.CreateDirectory(tempPath);
                    // Checked again after the lists are built, because only the drive root was
                    // checked above.
                    if (!Directory.Exists(devicePathName))
                    {
                        this.DisplayLog(AppUtil.GetMessage("MSG_OCM_NO_DRIVE"));
                        this.btnExport.Focus();
                        MessageBox.Show(AppUtil.GetMessage("MSG_OCM_NO_DRIVE"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.EnableScreen(true);
                        return;
                    }
                    int encodeSuccess = 0;

                    for (int j = 0; j < oldFileList.Length; j++)
                    {
                        if (oldFileList[j] != null)
                        {
                            // Lets the UI handle pending messages between files, so the log shows
                            // progress during a long export.
                            AppUtil.DoEvents();
                            if (!File.Exists(oldFileList[j]))
                            {
                                DisplayLog(string.Format(AppUtil.GetMessage("ERR_OCM_FILE_NOT_FOUND"), (oldFileList[j])));
                                this.btnExport.Focus();
                            }
                            else
                            {
                                DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_EXPORTING_FILE"), oldFileList[j], newFileList[j]));
                                this.btnExport.Focus();
                                // A return value above 0 from EncodeWAV counts as success;
                                // otherwise the file is logged as corrupt and nothing is delivered
                                // for it.
                                if ((RiffMgr.EncodeWAV(oldFileList[j], tempFileList[j])) > 0)
                                {
                                    try
                                    {
                                        // Overwrites any existing device file for the slot. A
                                        // failed copy is reported with the device-full message,
                                        // the temp file is removed and the loop goes on.
                                        File.Copy(tempFileList[j], newFileList[j], true);
                                    }
                                    catch
                                    {
                                        DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_DEVICE_FULL"),oldFileList[j]));
                                        this.btnExport.Focus();
                                        File.Delete(tempFileList[j]);
                                        continue;
                                    }
                                    File.Delete(tempFileList[j]);
                                    encodeSuccess++;
                                }
                                else
                                {
                                    DisplayLog(string.Format(AppUtil.GetMessage("ERR_OCM_CORRUPT_FILE"), (oldFileList[j])));
                                    this.btnExport.Focus();
                                }
                            }
                        }
                    }
                    // The count includes only files that were both encoded and delivered.
                    DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_EXPORTED"), (encodeSuccess.ToString())));
                    this.btnExport.Focus();

                    // The screen is re-enabled by the timer's first tick, not directly here.
                    this.tmrEnableScreen.Start();
                }
                else
                {
                    FolderSettings folders = AppUtil.GetFolderSettings();
                   
                    string bgmLibPath = folders.BGMLib;
                    string tempPath = AppUtil.GetActiveProject().GetProjectFile().ProjectPath + _tempDir;
                    string devicePathName = driveTiles.SelectedItem.Title + _deviceBgmDir;
                    if (bgmLibPath.Equals(devicePathName))
                    {
                        DisplayLog(AppUtil.GetMessage("MSG_OCM_DRIVE_SAME"));
                        this.btnExport.Focus();
                        MessageBox.Show(AppUtil.GetMessage("MSG_OCM_DRIVE_SAME"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    this.EnableScreen(false);

                    DisplayLog(AppUtil.GetMessage("MSG_OCM_EXPORTING"));
                    this.btnExport.Focus();
                    string[] oldFileList = new string[this.grdDeviceBGM.RowsCount];
                    string[] tempFileList = new string[this.grdDeviceBGM.RowsCount];
                    string[] newFileList = new string[this.grdDeviceBGM.RowsCount];
                    string tempString = string.Empty;
                    int counter = 0;
                    for (int i = 0; i < this.grdDeviceBGM.RowsCount - 1; i++)
                    {
                        if (this._deviceBGMData.BGM.GetValue(i).ToString() != string.Empty)
                        {
                            oldFileList[counter++] = bgmLibPath + @"/" + (this._deviceBGMData.BGM.GetValue(i)).ToString();
                        }
                        else
                        {
                            oldFileList[counter++] = null;
                            continue;
                        }
                        tempString = @"/" + string.Format(_encodedFileName, (i + 1));
                        newFileList[i] = devicePathName + tempString;
                        tempFileList[i] = tempPath + tempString;                        
                    }
                    // The link is opened only after the lists are built. If it fails, the screen
                    // is re-enabled and nothing is sent.
                    if (!ConnectToDevice())
                    {                       
                        this.EnableScreen(true);
                        return;
                    }                   
                    Directory.CreateDirectory(tempPath);
                    int encodeSuccess = 0;
                    
                    for (int j = 0; j < oldFileList.Length; j++)
                    {
                        if (oldFileList[j] != null)
                        {
                            AppUtil.DoEvents();
                            if (!File.Exists(oldFileList[j]))
                            {
                                DisplayLog(string.Format(AppUtil.GetMessage("ERR_OBGM_FILE_NOT_FOUND"), (oldFileList[j])));                                
                                this.btnExport.Focus();
                            }
                            else
                            {
                                DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_EXPORTING_FILE"), oldFileList[j],""));
                                this.btnExport.Focus();
                                if ((RiffMgr.EncodeWAV(oldFileList[j], tempFileList[j])) > 0)
                                {
                                    string errMessage = string.Empty;
                                    // Sends the encoded temp file. The temp file is deleted
                                    // whether or not the send succeeds, and only successes are
                                    // counted.
                                    if (!SendFile(tempFileList[j],string.Empty,ref errMessage))
                                    {
                                        DisplayLog(oldFileList[j] + " : " + errMessage);
                                        this.btnExport.Focus();
                                        File.Delete(tempFileList[j]);
                                    }
                                    else
                                    {
                                        File.Delete(tempFileList[j]);
                                        encodeSuccess++;
                                    }
                                }
                                else
                                {
                                    DisplayLog(string.Format(AppUtil.GetMessage("ERR_OCM_CORRUPT_FILE"), (oldFileList[j])));
                                    this.btnExport.Focus();
                                }
                            }
                        }
                    }
                    DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_EXPORTED"), (encodeSuccess.ToString())));
                    this.btnExport.Focus();                    
                    this.tmrEnableScreen.Start();
                }                
            }
            catch (Exception ex)
            {
                // Re-enabled before the exception is shown, so the form is usable after the error
                // dialog.
                this.EnableScreen(true);
                HandleException(ex);
            }
        }

        /// <summary>
        /// Empties the log and removes the clear item until DisplayLog adds a new line.
        /// </summary>
        private void mnuClearOutput_Click(object sender, EventArgs e)
        {
            try
            {
                lstLog.Items.Clear();
                mnuOutput.MenuItems.Remove(mnuClearOutput);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Runs once: re-enables the screen, then stops the timer so it does not fire again.
        /// </summary>
        private void tmrEnableScreen_Tick(object sender, EventArgs e)
        {
            this.EnableScreen(true);
            this.tmrEnableScreen.Stop();
        }        

        #endregion


        #region Helpers        

        /// <summary>
        /// Lays out the library grid at 40% of the form height and defines seven columns, with the
        /// name in column 1 spanning into column 2. Adds one row per library file that passes the
        /// extension and header checks, then a blank row marked '*'. Each data row shows name,
        /// mm/ss duration, channels, kHz and kbps, in alternating styles. A missing library folder
        /// is reported and leaves only the header row.
        /// </summary>
        private void InitializeOriginalBgmGrid()
        {
            lblDBGM.Top = lblTitle.Bottom + 5;
            lblOBGM.Top = lblTitle.Bottom + 5;

            this.grdOriginalBGM.ContextMenuStyle = ContextMenuStyle.CustomSelection;            
            this.grdOriginalBGM.ContextMenu = mnuOriginalBgmCntxtMenu;
            this.mnuOBGMBrowse.Click += new System.EventHandler(this.mnuOBGMBrowse_Click);
            this.mnuOBGMDel.Click += new System.EventHandler(this.mnuOBGMDel_Click);
            // The Delete item starts hidden; mnuOriginalBgmCntxtMenu_Popup adds it when a selected
            // row holds a name.
            if (( this.mnuOriginalBgmCntxtMenu).MenuItems.Contains(this.mnuOBGMDel))
            {
                 this.mnuOriginalBgmCntxtMenu.MenuItems.Remove(this.mnuOBGMDel);
            }
            
            this.lblOBGM.Top = lblTitle.Bottom + 5;
            this.grdOriginalBGM.Top = this.lblOBGM.Bottom;
            // Example: a 600-pixel form gives a 240-pixel grid. The Select button is centered on
            // the grid's middle, so grid top 50 and button height 24 put the button at 50 + 120 -
            // 12 = 158.
            this.grdOriginalBGM.Height = (int)(Height / 100.0 * _gridHeightPercent);
            int buttonTop = this.grdOriginalBGM.Top + this.grdOriginalBGM.Height / 2 - this.btnSelect.Height / 2;
            this.btnSelect.Top = buttonTop;

            this.grdOriginalBGM.AutoScroll = false;
            this.grdOriginalBGM.RowsCount = 1;
            this.grdOriginalBGM.ColumnsCount = _originalBGMColCount;
            this.grdOriginalBGM.FixedRows = _fixedRows;
            this.grdOriginalBGM.FixedColumns = _fixedCols;
            this.grdOriginalBGM.Selection.SelectionMode = GridSelectionMode.Row;
            this.grdOriginalBGM.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdOriginalBGM.Columns[0].Width = _gridHeightPercent;
            this.grdOriginalBGM.Columns[1].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdOriginalBGM.Columns[2].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdOriginalBGM.Columns[3].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdOriginalBGM.Columns[4].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdOriginalBGM.Columns[5].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdOriginalBGM.Columns[6].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
            this.grdOriginalBGM.Selection.EnableMultiSelection = true;

            this.m_VisualProperties = new SourceGrid2.VisualModels.Common(false);

            this.m_VisualProperties1 = new SourceGrid2.VisualModels.Common(false);
            this.m_VisualProperties1.BackColor = Color.FromArgb(237, 243, 254);
            this.m_VisualProperties2 = new SourceGrid2.VisualModels.Common(false);
            this.m_VisualProperties2.TextAlignment = ContentAlignment.MiddleRight;
            this.m_VisualProperties3 = new SourceGrid2.VisualModels.Common(false);
            this.m_VisualProperties3.BackColor = Color.FromArgb(237, 243, 254);
            this.m_VisualProperties3.TextAlignment = ContentAlignment.MiddleRight;
            this.m_VisualProperties4 = new SourceGrid2.VisualModels.Common(false);
            this.m_VisualProperties5 = new SourceGrid2.VisualModels.Common(false);
            ColHeaderModel = new SourceGrid2.VisualModels.Header(false);
            ColHeaderModel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.0f, FontStyle.Bold);
            ColHeaderModel.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            ColHeaderModel1 = new SourceGrid2.VisualModels.Header(false);
            ColHeaderModel1.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.0f, FontStyle.Bold);
            ColHeaderModel1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            ColHeaderModel2 = new SourceGrid2.VisualModels.Header(false);
            ColHeaderModel2.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.0f, FontStyle.Bold);
            ColHeaderModel2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            RowHeaderModel = new SourceGrid2.VisualModels.Header(false);
            RowHeaderModel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);
            RowHeaderModel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            FixedWidthBehavior = new SourceGrid2.BehaviorModels.Resize(SourceGrid2.CellResizeMode.None);
            ColumnBehavior = new SourceGrid2.BehaviorModels.ColumnHeader(false, null, null, FixedWidthBehavior, null, null);
            BrowseLinkBehaviour = new OriginalBgmCustomBehavior();
            BrowseLinkBehaviour.OriginalBgmRef = this;
            // Editable string model, triggered by click, double-click or any key.
            m_CellEditor_BgmName = SourceGrid2.Utility.CreateDataModel(typeof(string));
            m_CellEditor_BgmName.EditableMode = (SourceGrid2.EditableMode.DoubleClick | SourceGrid2.EditableMode.SingleClick | SourceGrid2.EditableMode.AnyKey);              
            
            grdOriginalBGM[0, 0] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_OCM_NO"), ColHeaderModel2, ColumnBehavior);
            this.grdOriginalBGM[0, 0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
            
            grdOriginalBGM[0, 1] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_OBGM_ORIGINALBGM"), ColHeaderModel, ColumnBehavior);
            // Column 1 spans columns 1 and 2, in the header and in every data row, so column 2
            // never holds its own value.
            this.grdOriginalBGM[0, 1].ColumnSpan = 2;
            this.grdOriginalBGM[0, 1].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
            
            grdOriginalBGM[0, 3] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_OCM_TIME"), ColHeaderModel1, ColumnBehavior);
            this.grdOriginalBGM[0, 3].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
            
            grdOriginalBGM[0, 4] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_OCM_CHNL"), ColHeaderModel1, ColumnBehavior);
            this.grdOriginalBGM[0, 4].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

            grdOriginalBGM[0, 5] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_OCM_SAMPFREQ"), ColHeaderModel1, ColumnBehavior);
            this.grdOriginalBGM[0, 5].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
            
            grdOriginalBGM[0, 6] = new SourceGrid2.Cells.Real.Header(AppUtil.GetMessage("ID_OCM_BITRATE"), ColHeaderModel1, ColumnBehavior);
            this.grdOriginalBGM[0, 6].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

            if (mnuOriginalBgmCntxtMenu.MenuItems.Contains(mnuDelete)) mnuOriginalBgmCntxtMenu.MenuItems.Remove(mnuDelete);
            string bgmLibPath = (AppUtil.GetFolderSettings()).BGMLib;
            DirectoryInfo libraryDir = new DirectoryInfo(bgmLibPath);
            
            if (!libraryDir.Exists)
            {
                MessageBox.Show(AppUtil.GetMessage("ERR_OBGM_NO_LIB"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DisplayLog(AppUtil.GetMessage("ERR_OBGM_NO_LIB"));
                if (mnuOriginalBgmCntxtMenu.MenuItems.Contains(this.mnuBrowse)) mnuOriginalBgmCntxtMenu.MenuItems.Remove(this.mnuBrowse);
            }
            else
            {
                FileInfo[] fileArray = libraryDir.GetFiles("*.*");

                string[] fileNameArray = new string[fileArray.Length];
                int visibleRow = 1;
                // i runs from 1 to fileArray.Length + 1, and the extra pass adds the '*' row.
                // visibleRow is decremented for each skipped file to cancel the loop's increment.
                // Example: three files where the second is a .txt gives rows 1 and 2 for the first
                // and third files, and row 3 is '*'.
                for (int i = 1; i < fileArray.Length + 2; i++, visibleRow++)
                {                    
                    if (i < fileArray.Length + 1)
                    {
                        if ((!(fileArray[i - 1].Extension.Equals(_bgmFileExt))) && (!(fileArray[i - 1].Extension.Equals(_bgmEncodedFileExt))))
                        {
                            visibleRow--;
                            continue;
                        }

                        fileNameArray[i - 1] = fileArray[i - 1].Name;

                        // A file that fails the header check was already logged there and gets no
                        // row.
                        if (!WAVFileHeaderValidation(fileArray[i - 1].FullName))
                        {
                            visibleRow--;
                            continue;
                        }
                    }
                    // Rows are appended one at a time, so visibleRow is the newly added last row.
                    grdOriginalBGM.RowsCount += 1;
                    if (i == fileArray.Length + 1)
                    {
                        grdOriginalBGM[visibleRow, 0] = new SourceGrid2.Cells.Real.Header("*", RowHeaderModel, FixedWidthBehavior);
                    }
                    else
                    {
                        grdOriginalBGM[visibleRow, 0] = new SourceGrid2.Cells.Real.Header(visibleRow, RowHeaderModel, FixedWidthBehavior);
                    }
                    (grdOriginalBGM[visibleRow, 0]).Behaviors.Add(BrowseLinkBehaviour);

                    if (i == fileArray.Length + 1)
                    {
                        grdOriginalBGM[visibleRow, 1] = new SourceGrid2.Cells.Real.Cell("");
                    }
                    else
                    {
                        grdOriginalBGM[visibleRow, 1] = new SourceGrid2.Cells.Real.Cell(fileNameArray[i - 1]);
                    }
                    grdOriginalBGM[visibleRow, 1].ColumnSpan = 2;
                    (grdOriginalBGM[visibleRow, 1]).Behaviors.Add(BrowseLinkBehaviour);

                    if (i == fileArray.Length + 1)
                    {
                        grdOriginalBGM[visibleRow, 3] = new SourceGrid2.Cells.Real.Cell("");
                    }
                    else
                    {
                        // Same rounding as above: 59600 becomes (59600 + 500) / 1000 = 60 seconds,
                        // shown as 01 minute 00 seconds.
                        int playtime = RiffMgr.GetWAVPlayTime(fileArray[i - 1].FullName);
                        int seconds = (playtime + (_durationUnit / 2)) / _durationUnit;
                        int mins = seconds / 60;
                        seconds = seconds % 60;
                        string totalDuration = string.Format("{0:00}{1} {2:00}{3}", mins, AppUtil.GetMessage("ID_STG_MINS"), seconds, AppUtil.GetMessage("ID_STG_SECS"));
                        grdOriginalBGM[visibleRow, 3] = new SourceGrid2.Cells.Real.Cell(totalDuration);
                    }
                    (grdOriginalBGM[visibleRow, 3]).Behaviors.Add(BrowseLinkBehaviour);
                    
                    uint fmtSize = 0;
                    uint fmtId = 0;                 // format ID
                    uint bitsPerSamp = 0, byteCount = 0;
                    uint avgBytPerSec = 0, blkSiz = 0;
                    uint chNum = 0, samplesPerSec = 0, timeLen = 0;

                    // Header values stay at their initial 0 for the '*' row, which gets empty
                    // cells instead.
                    if (i != fileArray.Length + 1)
                    {
                        RiffMgr.GetRiffInfo(fileArray[i - 1].FullName,  //file name
                             ref avgBytPerSec,
                             ref fmtSize,
                             ref chNum,
                             ref bitsPerSamp,
                             ref byteCount,
                             ref blkSiz,
                             ref fmtId,
                             ref timeLen,
                             ref samplesPerSec);
                    }

                    if (i == fileArray.Length + 1)
                    {
                        grdOriginalBGM[visibleRow, 4] = new SourceGrid2.Cells.Real.Cell(string.Empty);
                    }
                    else
                    {
                        grdOriginalBGM[visibleRow, 4] = new SourceGrid2.Cells.Real.Cell(chNum);
                    }                    
                    (grdOriginalBGM[visibleRow, 4]).Behaviors.Add(BrowseLinkBehaviour);

                    if (i == fileArray.Length + 1)
                    {
                        grdOriginalBGM[visibleRow, 5] = new SourceGrid2.Cells.Real.Cell(string.Empty);
                    }
                    else
                    {
                        // Example: 44100 samples per second is shown as 44.1 kHz.
                        float temp = (float)(samplesPerSec) / _hertzUnit;
                        string temp1 = temp + _sampleFreqUnitSuffix;  
                        grdOriginalBGM[visibleRow, 5] = new SourceGrid2.Cells.Real.Cell(temp1);
                    }  
                    (grdOriginalBGM[visibleRow, 5]).Behaviors.Add(BrowseLinkBehaviour);

                    if (i == fileArray.Length + 1)
                    {
                        grdOriginalBGM[visibleRow, 6] = new SourceGrid2.Cells.Real.Cell(string.Empty);
                    }
                    else
                    {
                        avgBytPerSec /= _bitRateUnit;
                        string temp2 = avgBytPerSec + _bitRateUnitSuffix;  
                        grdOriginalBGM[visibleRow, 6] = new SourceGrid2.Cells.Real.Cell(temp2);
                    }  
                    (grdOriginalBGM[visibleRow, 6]).Behaviors.Add(BrowseLinkBehaviour);
                    // Odd rows get the plain styles and even rows the light-blue ones.
                    // DeleteBgmFromLibrary and BrowseBgmFiles use the same parity rule.
                    if ((visibleRow % 2) == 1)
                    {
                        this.grdOriginalBGM[visibleRow, 1].VisualModel = this.m_VisualProperties;                        
                        this.grdOriginalBGM[visibleRow, 3].VisualModel = this.m_VisualProperties2;
                        this.grdOriginalBGM[visibleRow, 4].VisualModel = this.m_VisualProperties2;
                        this.grdOriginalBGM[visibleRow, 5].VisualModel = this.m_VisualProperties2;
                        this.grdOriginalBGM[visibleRow, 6].VisualModel = this.m_VisualProperties2;
                    }
                    else
                    {
                        this.grdOriginalBGM[visibleRow, 1].VisualModel = this.m_VisualProperties1;                       
                        this.grdOriginalBGM[visibleRow, 3].VisualModel = this.m_VisualProperties3;
                        this.grdOriginalBGM[visibleRow, 4].VisualModel = this.m_VisualProperties3;
                        this.grdOriginalBGM[visibleRow, 5].VisualModel = this.m_VisualProperties3;
                        this.grdOriginalBGM[visibleRow, 6].VisualModel = this.m_VisualProperties3;
                    }
                }
                // Column widths depend on RowsCount, so they are set only after all rows exist.
                ResizeOBGMColumns();                
                SelectGridRow(ref this.grdOriginalBGM,1);
            }
        }

        /// <summary>
        /// Puts the tiles 10 px under the library grid and the Import and Export buttons 10 px
        /// under the tiles. Then adds one tile per drive, leaving out the first entry from
        /// AppUtil.GetDriveList, and selects the first tile.
        /// </summary>
        private void InitializeDriveTiles()
        {
            driveTiles.Top = this.grdOriginalBGM.Bottom + _gridTileGap;
            btnImport.Top = this.driveTiles.Bottom + _exportTileGap;
            btnExport.Top = this.driveTiles.Bottom + _exportTileGap;
                        
            driveTiles.Title = "";
            driveTiles.SelectedColor = Color.FromArgb(230, 230, 230);
            driveTiles.NormalColor = Color.FromArgb(230, 230, 230);
            driveTiles.ItemWidth = 150;
            driveTiles.ItemSelectionColor = Color.Cornsilk;
            driveTiles.ItemHorverColor = Color.White;
            
            ArrayList drives = AppUtil.GetDriveList();
            
            TileListItem item;
            bool first = true;
            foreach (DriveInfo drive in drives)
            {
                if (first)
                {
                    first = false;
                    continue;
                }
                item = new TileListItem();
                item.Title = drive.Letter;
                item.Description = drive.Name;
                item.Footer = string.Empty;
                driveTiles.Add(item);
            }
            
            if (this.driveTiles[0] != null)
            {
                this.driveTiles[0].Selected = true;
            }            
            this.driveTiles.Focus();
            this.driveTiles.Select();
            this.driveTiles.Refresh();
        }

        private void InitializeOutputList()
        {
            this.lstLog.ContextMenu = this.mnuOutput;
            // Log list height is 22% of the form height.
            this.lstLog.Height = (int)(Height / 100.0 * _listHeightPercent);
        }

        /// <summary>
        /// Cell callback for the device grid. Row 0 gets the requested column's header template;
        /// every other row shares that column's data template, which reads its value from the slot
        /// array by row. Errors are shown in a plain message box.
        /// </summary>
        private void grdDeviceBGM_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
        {
            try
            {
                if (e.Position.Row == 0)
                {
                    e.Cell = _deviceBGMColHeader[e.Position.Column];
                }
                else
                {
                    e.Cell = _deviceBGMColData[e.Position.Column];
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reads the file's RIFF header and accepts it only at 44.1 kHz with format ID _format3,
        /// either mono at 128, 64 or 32, or stereo at 128 or 64 (average bytes per second divided
        /// by 1000). Each nested if is entered only when the previous combination fails, so the
        /// corrupt-file message is logged only when all five fail. A failed header read logs its
        /// own message and makes the result false.
        /// </summary>
        private bool WAVFileHeaderValidation(string selectedFilePath)
        {
            bool status = true;
            uint fmtSize = 0;
            uint fmtId = 0;                 // format ID

            uint avgBytPerSec = 0;          // average bytes per second
            uint blkSiz = 0;
            uint bitsPerSamp = 0;
            uint byteCount = 0;
            uint chNum = 0;
            uint sampFreq = 0;
            uint timeLen = 0;

            if ((RiffMgr.GetRiffInfo(selectedFilePath,  //file name
                 ref avgBytPerSec,
                 ref fmtSize,
                 ref chNum,
                 ref bitsPerSamp,
                 ref byteCount,
                 ref blkSiz,
                 ref fmtId,
                 ref timeLen,
                 ref sampFreq)) <= 0)
            {
                DisplayLog(string.Format(AppUtil.GetMessage("ERR_FILE_INFO_READ_FAILED"),(selectedFilePath)));
                status = false;
            }

            // Example: 44100 Hz, 2 channels and 128000 bytes per second give 44.1, 2 and 128. That
            // fails the three mono tests and matches the first stereo one.
            if (!((_sampleFreq1.Equals((float)sampFreq / _hertzUnit)))
                      || (!(((int)chNum).Equals(_chNum1)))
                      || (!(((int)avgBytPerSec / _bitRateUnit).Equals(_bitRate1)))
                      || (!(((int)fmtId).Equals(_format3))))
            {
                if (!((_sampleFreq1.Equals((float)sampFreq / _hertzUnit)))
                      || (!(((int)chNum).Equals(_chNum1)))
                      || (!(((int)avgBytPerSec / _bitRateUnit).Equals(_bitRate2)))
                      || (!(((int)fmtId).Equals(_format3))))
                {
                    if (!((_sampleFreq1.Equals((float)sampFreq / _hertzUnit)))
                      || (!(((int)chNum).Equals(_chNum1)))
                      || (!(((int)avgBytPerSec / _bitRateUnit).Equals(_bitRate3)))
                      || (!(((int)fmtId).Equals(_format3))))
                    {
                        if (!((_sampleFreq1.Equals((float)sampFreq / _hertzUnit)))
                      || (!(((int)chNum).Equals(_chNum2)))
                      || (!(((int)avgBytPerSec / _bitRateUnit).Equals(_bitRate1)))
                      || (!(((int)fmtId).Equals(_format3))))
                        {
                            if (!((_sampleFreq1.Equals((float)sampFreq / _hertzUnit)))
                      || (!(((int)chNum).Equals(_chNum2)))
                      || (!(((int)avgBytPerSec / _bitRateUnit).Equals(_bitRate2)))
                      || (!(((int)fmtId).Equals(_format3))))
                            {
                                DisplayLog(string.Format(AppUtil.GetMessage("ERR_OCM_CORRUPT_FILE"), selectedFilePath));
                                status = false;
                            }
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Gets the active project's list file object and refreshes it before returning it, so
        /// OnSave edits the current contents.
        /// </summary>
        private BGMListFile GetBGMFile()
        {
            BGMListFile retVal = AppUtil.GetActiveProject().GetBGMListFile();
            retVal.Refresh();
            return retVal;
        }
              
        /// <summary>
        /// For slots 1 to 999, deletes each key and adds it again with the slot's name; an empty
        /// slot writes an empty value. Only the AddValue result decides whether the loop stops. The
        /// count entry is then set to 999. Returns false as soon as a write fails. The slot arrays
        /// need at least _deviceBGMRowCount entries.
        /// </summary>
        private bool FillBgmList(ref BGMListFile bgmFile)
        {
            bool status = true;

            int deviceBgmCount = _deviceBGMRowCount;
            for (int i = 1; (i <= (deviceBgmCount)) && (status == true); i++)
            {
                status = bgmFile.BGMList.DeleteValue(_bgmCategory, string.Format(_bgmKey, i));
                status = bgmFile.BGMList.AddValue(_bgmCategory, string.Format(_bgmKey, i), this._deviceBGMData.BGM.GetValue(i - 1).ToString());
                                
                if (status == false)
                {
                    break;
                }
            }

            if (status == false)
            {
                return status;
            }

            status = bgmFile.BGMList.ModifyValue(_bgmCountKey, _bgmCategory, deviceBgmCount.ToString());
            if (status == false)
            {
                return status;
            }
            return status;
        }

        /// <summary>
        /// Appends a new '*' row and gives the previous last row its number. Example: RowsCount 5
        /// becomes 6, row 5 shows '*' and row 4 shows 4. An even RowsCount makes the new row's
        /// index odd, so it gets the odd-row styles.
        /// </summary>
        private void AddEmptyLastRow()
        {
            this.grdOriginalBGM.RowsCount += 1;
            this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 0] = new SourceGrid2.Cells.Real.Header("*", RowHeaderModel, FixedWidthBehavior);
            this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1 - 1), 0].Value = this.grdOriginalBGM.RowsCount - 1 - 1;
            (this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 0]).Behaviors.Add(this.BrowseLinkBehaviour);
            this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 1] = new SourceGrid2.Cells.Real.Cell("");
            this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 1].ColumnSpan = 2;
            (this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 1]).Behaviors.Add(this.BrowseLinkBehaviour);
            this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 3] = new SourceGrid2.Cells.Real.Cell("");
            (this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 3]).Behaviors.Add(this.BrowseLinkBehaviour);
            this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 4] = new SourceGrid2.Cells.Real.Cell("");
            (this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 4]).Behaviors.Add(this.BrowseLinkBehaviour);
            this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 5] = new SourceGrid2.Cells.Real.Cell("");
            (this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 5]).Behaviors.Add(this.BrowseLinkBehaviour);
            this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 6] = new SourceGrid2.Cells.Real.Cell("");
            (this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 6]).Behaviors.Add(this.BrowseLinkBehaviour);
                                            
            if ((this.grdOriginalBGM.RowsCount % 2) == 0)
            {
                this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 1].VisualModel = this.m_VisualProperties;
                this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 3].VisualModel = this.m_VisualProperties2;
                this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 4].VisualModel = this.m_VisualProperties2;
                this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 5].VisualModel = this.m_VisualProperties2;
                this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 6].VisualModel = this.m_VisualProperties;
            }
            else
            {
                this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 1].VisualModel = this.m_VisualProperties1;
                this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 3].VisualModel = this.m_VisualProperties3;
                this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 4].VisualModel = this.m_VisualProperties3;
                this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 5].VisualModel = this.m_VisualProperties3;
                this.grdOriginalBGM[(this.grdOriginalBGM.RowsCount - 1), 6].VisualModel = this.m_VisualProperties1;
            }            
        }
        
        /// <summary>
        /// Disables or re-enables every direct child control except the log list, plus the main
        /// form's File and Tools menus, its toolbar and the bar switched by EnableOLBar. It also
        /// sets the cursor and the status text. Each path that disables the screen must re-enable
        /// it. When enabling, the tiles are enabled explicitly and the form is redrawn.
        /// </summary>
        internal void EnableScreen(bool screenStatus)
        {
            if (screenStatus)
            {
                Cursor.Current = Cursors.Default;
                AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_READY");
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_BUSY");
            }

            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] != this.lstLog)
                {
                    this.Controls[i].Enabled = screenStatus;
                }
            }
            AppUtil.GetMainForm().DisableFileMenu(!screenStatus);
            AppUtil.GetMainForm().DisableToolsMenu(!screenStatus);
            AppUtil.GetMainForm().DisableToolbar(!screenStatus);
            AppUtil.GetMainForm().EnableOLBar(screenStatus);

            if (screenStatus)
            {                
                this.driveTiles.Enabled = true;
                this.Refresh();
            }
        }
        
        /// <summary>
        /// Appends a log line, makes sure the clear item is on the log menu, and scrolls one line
        /// when the new item falls below the visible area. Example: a 130-pixel list with 13-pixel
        /// items shows 10 lines; adding the 11th item moves TopIndex from 0 to 1.
        /// </summary>
        private void DisplayLog(object itemToBeLogged)
        {
            if (!(this.mnuOutput.MenuItems.Contains(this.mnuClearOutput)))
            {
                this.mnuOutput.MenuItems.Add(this.mnuClearOutput);
            }
            int visibleItemCount = lstLog.Height / lstLog.ItemHeight;
            lstLog.Items.Add(itemToBeLogged);

            if ((lstLog.TopIndex) < (lstLog.Items.Count - visibleItemCount))
            {
                lstLog.TopIndex += 1;
            }
        }

        /// <summary>
        /// Splits the library grid width among columns 1 to 6. It uses width minus 53 px when all
        /// rows fit (row 1's height × RowsCount &lt; grid height), or width minus 73 px when they
        /// do not. Example: width 600 with rows that fit gives column 1 547 × 45 / 100 = 246 px.
        /// Row 1 must exist because its height is read.
        /// </summary>
        private void ResizeOBGMColumns()
        {
            if ((this.grdOriginalBGM.Rows[1].Height) * this.grdOriginalBGM.RowsCount < this.grdOriginalBGM.Height)
            {
                this.grdOriginalBGM.Columns[1].Width = (this.grdOriginalBGM.Width - 53) * 45 / 100;
                this.grdOriginalBGM.Columns[2].Width = (this.grdOriginalBGM.Width - 53) * 12 / 100;
                this.grdOriginalBGM.Columns[3].Width = (this.grdOriginalBGM.Width - 53) * 20 / 100;
                this.grdOriginalBGM.Columns[4].Width = (this.grdOriginalBGM.Width - 53) * 26 / 100;
                this.grdOriginalBGM.Columns[5].Width = (this.grdOriginalBGM.Width - 53) * 32 / 100;
                this.grdOriginalBGM.Columns[6].Width = (this.grdOriginalBGM.Width - 53) * 23 / 100;
            }
            else
            {
                grdOriginalBGM.Columns[1].Width = ((this.grdOriginalBGM.Width) - 73) * 45 / 100;
                grdOriginalBGM.Columns[2].Width = ((this.grdOriginalBGM.Width) - 73) * 12 / 100;
                grdOriginalBGM.Columns[3].Width = ((this.grdOriginalBGM.Width) - 73) * 20 / 100;
                grdOriginalBGM.Columns[4].Width = ((this.grdOriginalBGM.Width) - 73) * 26 / 100;
                grdOriginalBGM.Columns[5].Width = ((this.grdOriginalBGM.Width) - 73) * 32 / 100;
                grdOriginalBGM.Columns[6].Width = ((this.grdOriginalBGM.Width) - 73) * 23 / 100;
            }
        }

        private void ResizeDBGMColumns()
        {
            grdDeviceBGM.Columns[1].Width = ((this.grdDeviceBGM.Width) - 69) * 56 / 100;
            grdDeviceBGM.Columns[2].Width = ((this.grdDeviceBGM.Width) - 69) * 25 / 100;
            grdDeviceBGM.Columns[3].Width = ((this.grdDeviceBGM.Width) - 69) * 36 / 100;
            grdDeviceBGM.Columns[4].Width = ((this.grdDeviceBGM.Width) - 69) * 23 / 100;
        }

        /// <summary>
        /// Recomputes the layout on each resize: both grids under their labels at 40% of the form
        /// height, Select centered on the library grid, tiles 10 px below it, Export 10 px below
        /// the tiles, and the log at 22%. Device columns 1 and 2 each get half of the width minus
        /// 60, so a 500-pixel grid gives 220 each.
        /// </summary>
        private void OriginalBgm_Resize(object sender, System.EventArgs e)
        {
            try
            {
               
                this.lblOBGM.Top = this.lblTitle.Bottom + 5;
                this.grdOriginalBGM.Top = this.lblOBGM.Bottom;
                this.grdOriginalBGM.Height = (int)(Height / 100.0 * _gridHeightPercent);
                int buttonTop = this.grdOriginalBGM.Top + this.grdOriginalBGM.Height / 2 - this.btnSelect.Height / 2;
                this.btnSelect.Top = buttonTop;
               
                this.grdOriginalBGM.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
                this.grdOriginalBGM.Columns[0].Width = _gridHeightPercent;
                this.grdOriginalBGM.Columns[1].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
                this.grdOriginalBGM.Columns[2].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
                this.grdOriginalBGM.Columns[3].AutoSizeMode = SourceGrid2.AutoSizeMode.None;

                this.lblDBGM.Top = this.lblTitle.Bottom + 5;
                this.grdDeviceBGM.Top = this.lblDBGM.Bottom;
                this.grdDeviceBGM.Height = (int)(Height / 100.0 * _gridHeightPercent);
                this.grdDeviceBGM.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
                this.grdDeviceBGM.Columns[0].Width = _gridHeightPercent;
                grdDeviceBGM.Columns[1].Width = (this.grdDeviceBGM.Width - 60) * 50 / 100;
                grdDeviceBGM.Columns[2].Width = (this.grdDeviceBGM.Width - 60) * 50 / 100;
                this.grdDeviceBGM.Columns[1].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
                this.grdDeviceBGM.Columns[2].AutoSizeMode = SourceGrid2.AutoSizeMode.None;

                this.driveTiles.Top = this.grdOriginalBGM.Bottom + _gridTileGap;
                this.btnExport.Top = this.driveTiles.Bottom + _exportTileGap;
                this.lstLog.Height = (int)(Height / 100.0 * _listHeightPercent);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Clears the selection, then focuses and selects rowIndex only when the grid has a row
        /// below the header. rowIndex must be a valid row index.
        /// </summary>
        internal void SelectGridRow(ref GridVirtual gridRef, int rowIndex)
        {
            gridRef.Selection.Clear();

            if (gridRef.RowsCount > 1)
            {
                gridRef.Rows[rowIndex].Focus();
                gridRef.Rows[rowIndex].Select = true;
            }
        }

        /// <summary>
        /// Same as the GridVirtual overload, for the library grid.
        /// </summary>
        internal void SelectGridRow(ref Grid gridRef,int rowIndex)
        {
            gridRef.Selection.Clear();

            if (gridRef.RowsCount > 1)
            {
                gridRef.Rows[rowIndex].Focus();
                gridRef.Rows[rowIndex].Select = true;
            }
        }

        /// <summary>
        /// Setting dirty also flags the main form's project as changed. Clearing it leaves that
        /// flag unchanged.
        /// </summary>
        internal void SetDirty(bool dirtyStatus)
        {
            this.DirtyForm = dirtyStatus;
            if (this.DirtyForm)
            {
                AppUtil.GetMainForm().HasProjectChanged = true;
            }
        }

        /// <summary>
        /// Writes the exception to the file log, then shows it.
        /// </summary>
        internal void HandleException(Exception ex)
        {
            ErrorLog.Write(LogType.FILE, ex);
            ErrorLog.Show(LogType.FILE, ex);
        }

        /// <summary>
        /// Lets the user pick a file, validates its header and copies it into the library under the
        /// same name; a library file with that name blocks the copy. The focused row's old file is
        /// then deleted from disk with DeleteBgmFromLibrary(false). The first selected row is
        /// refilled with the new name, duration, channels, kHz and kbps. If that row was the '*'
        /// row, a new blank row is appended.
        /// </summary>
        internal void BrowseBgmFiles()
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Title = AppUtil.GetMessage("ID_OBGM_BGM_SELECT_TITLE");
            openFile.Filter = AppUtil.GetMessage("ID_BGMFILE_FILTER");

            FolderSettings folders = AppUtil.GetFolderSettings();

            if (_bgmDialogInitialDir != string.Empty)
            {
                openFile.InitialDirectory = _bgmDialogInitialDir;
                openFile.RestoreDirectory = true;
            }
            if (DialogResult.Cancel == openFile.ShowDialog())
            {
                return;
            }
            string selectedFilePath = openFile.FileName;
            // Paths are split at the last '/'. D:/music/a.wma saves D:/music for next time and
            // gives the library path BGMLib + /a.wma.
            _bgmDialogInitialDir = selectedFilePath.Substring(0, selectedFilePath.LastIndexOf(@"/"));
            
            string bgmLibPath = folders.BGMLib;
            string completeFilePath = bgmLibPath + selectedFilePath.Substring(selectedFilePath.LastIndexOf(@"/"));
            
            // Validated before anything is copied, so a rejected file never enters the library.
            if (!WAVFileHeaderValidation(selectedFilePath))
            {
                return;
            }
            if (File.Exists(completeFilePath))
            {
                MessageBox.Show(AppUtil.GetMessage("MSG_OBGM_FILE_EXISTS"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {               
                File.Copy(selectedFilePath, completeFilePath);
            }
            catch
            {   
                // A failed copy is reported with the library-full message, and the selection is
                // reset to the first selected row.
                MessageBox.Show(string.Format(AppUtil.GetMessage("MSG_OBGM_LIB_FULL"),selectedFilePath), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DisplayLog(AppUtil.GetMessage("MSG_OBGM_LIB_FULL"));
                SelectGridRow(ref this.grdOriginalBGM,(this.grdOriginalBGM.Selection.SelectedRows[0].Index));                
                return;
            }
                                    
            // Runs after the copy. A blank focused row ('*') deletes nothing, and the new file
            // simply fills it.
            if (!(DeleteBgmFromLibrary(false)))
            {
                this.EnableScreen(true);
                return;
            }
            this.EnableScreen(true);

            // The first selected row is the one refilled with the new file's details.
            int lastIndex = this.grdOriginalBGM.Selection.SelectedRows[0].Index;            
            int lastIndexOf = (selectedFilePath.LastIndexOf(@"/")) + 1;            
            int lastIndexOf2 = selectedFilePath.LastIndexOf(".");            
            string temp = (selectedFilePath.Substring(lastIndexOf));            
            string temp1 = temp.Substring(0, temp.LastIndexOf("."));            
            // Column 1 gets the file name with its extension, matching the name of the copy in the
            // library.
            this.grdOriginalBGM[lastIndex, 1].Value = temp;

            int playtime = RiffMgr.GetWAVPlayTime(selectedFilePath);
            int seconds = (playtime + (_durationUnit / 2)) / _durationUnit;
            int mins = seconds / 60;
            seconds = seconds % 60;
            string totalDuration = string.Format("{0:00}{1} {2:00}{3}", mins, AppUtil.GetMessage("ID_STG_MINS"), seconds, AppUtil.GetMessage("ID_STG_SECS"));
            this.grdOriginalBGM[lastIndex, 3].Value = totalDuration;

            uint fmtSize = 0;
            uint fmtId = 0;                 // format ID

            uint bitsPerSamp = 0, byteCount = 0;
            uint avgBytPerSec = 0, blkSiz = 0;
            uint chNum = 0, samplesPerSec = 0, timeLen = 0;

            RiffMgr.GetRiffInfo(selectedFilePath,  //file name
                 ref avgBytPerSec,
                 ref fmtSize,
                 ref chNum,
                 ref bitsPerSamp,
                 ref byteCount,
                 ref blkSiz,
                 ref fmtId,
                 ref timeLen,
                 ref samplesPerSec);

            this.grdOriginalBGM[lastIndex, 4].Value = chNum;
            float addZerosToTimePlayed = (float)samplesPerSec / _hertzUnit;
            string stringToDisplay = addZerosToTimePlayed + _sampleFreqUnitSuffix;
            this.grdOriginalBGM[lastIndex, 5].Value = stringToDisplay;
            avgBytPerSec /= _bitRateUnit;
            stringToDisplay = avgBytPerSec + _bitRateUnitSuffix;
            this.grdOriginalBGM[lastIndex, 6].Value = stringToDisplay;

            // Same odd/even styling rule as in InitializeOriginalBgmGrid.
            if ((lastIndex % 2) == 1)
            {
                this.grdOriginalBGM[lastIndex, 1].VisualModel = this.m_VisualProperties;
                this.grdOriginalBGM[lastIndex, 3].VisualModel = this.m_VisualProperties2;
                this.grdOriginalBGM[lastIndex, 4].VisualModel = this.m_VisualProperties2;
                this.grdOriginalBGM[lastIndex, 5].VisualModel = this.m_VisualProperties2;
                this.grdOriginalBGM[lastIndex, 6].VisualModel = this.m_VisualProperties2;
            }
            else
            {
                this.grdOriginalBGM[lastIndex, 1].VisualModel = this.m_VisualProperties1;                
                this.grdOriginalBGM[lastIndex, 3].VisualModel = this.m_VisualProperties3;
                this.grdOriginalBGM[lastIndex, 4].VisualModel = this.m_VisualProperties3;
                this.grdOriginalBGM[lastIndex, 5].VisualModel = this.m_VisualProperties3;
                this.grdOriginalBGM[lastIndex, 6].VisualModel = this.m_VisualProperties3;
            }
            SelectGridRow(ref this.grdOriginalBGM,lastIndex);
            // Add an empty row         
            if (lastIndex == (this.grdOriginalBGM.RowsCount - 1))
            {
                // Filling the '*' row turned it into a data row, so a new blank '*' row is
                // appended below it.
                AddEmptyLastRow();
            }
        }

        #endregion


        #region ENUM

        public enum GridArrayStyle
        {
            None = 0,
            RowHeaderIndex = 1,
            ColumnHeaderIndex = 2,
            Default = 3
        }

        #endregion


        #region Nested Classes

        /// <summary>
        /// Column header with a fixed caption: button look, no resizing, not selectable, centered
        /// bold text. Its value cannot be set, since SetValue throws, and it reports no sort.
        /// </summary>
        private class CellColumnTemplate : SourceGrid2.Cells.Virtual.ColumnHeader
        {
            private string m_Caption;

            public CellColumnTemplate(string p_Caption)
            {
                this.m_Caption = p_Caption;            
                this.Behaviors.Add(new SourceGrid2.BehaviorModels.Button());
                this.Behaviors.Add(new SourceGrid2.BehaviorModels.Resize(SourceGrid2.CellResizeMode.None));
                this.Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
                this.TextAlignment = ContentAlignment.MiddleCenter;
                this.Font = new Font("Microsoft Sans Serif", 8.0f, FontStyle.Bold);
            }

            public override object GetValue(SourceGrid2.Position p_Position)
            {
                return this.m_Caption;
            }

            public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
            {
                throw new ApplicationException("Not Implemented");
            }

            public override SortStatus GetSortStatus(SourceGrid2.Position p_Position)
            {
                return new SortStatus(GridSortMode.None, false);
            }

            public override void SetSortMode(SourceGrid2.Position p_Position, GridSortMode p_Mode)
            {
            }
        }

        /// <summary>
        /// Data cell for one device-grid column, backed by a slot array; the array index is the
        /// grid row minus FixedRows. Values are stored as strings and converted to and from the
        /// declared type with the invariant culture. Other types throw. OBGMRef must be set before
        /// the Delete key is used, because the key handler calls back into the form.
        /// </summary>
        private class CellDataTemplate : CellVirtual
        {
            private OriginalBGM _OBGMRef;
            public OriginalBGM OBGMRef
            {
                set { _OBGMRef = value; }
            }

            private Array m_Rows;
            private Type m_Type;

            public CellDataTemplate(Array p_Rows, Type p_Type)
            {
                this.m_Rows = p_Rows;
                this.DataModel = SourceGrid2.Utility.CreateDataModel(p_Type);
                this.m_Type = p_Type;                       
            }

            public override object GetValue(SourceGrid2.Position p_Position)
            {
                // Example: grid row 5 with one fixed row reads array index 4.
                string retval = this.m_Rows.GetValue(p_Position.Row - this.Grid.FixedRows).ToString();
                if (this.m_Type == typeof(System.String))
                {
                    return retval;
                }
                else if (this.m_Type == typeof(System.Double))
                {
                    return double.Parse(retval, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }
                else if (this.m_Type == typeof(System.Int32))
                {
                    return int.Parse(retval, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }
                else if (this.m_Type == typeof(System.DateTime))
                {
                    return DateTime.Parse(retval, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }
                else
                    throw new ApplicationException("Type not supported");
            }

            public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
            {
                string retval;

                if (this.m_Type == typeof(System.String))
                {
                    retval = (string)p_Value;
                }
                else if (this.m_Type == typeof(System.Double))
                {
                    retval = ((double)p_Value).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }
                else if (this.m_Type == typeof(System.Int32))
                {
                    retval = ((int)p_Value).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }
                else if (this.m_Type == typeof(System.DateTime))
                {
                    retval = ((DateTime)p_Value).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                }
                else
                {
                    throw new ApplicationException("Type not supported");
                }
                
                // Stores the string at the same row offset, then raises the value-changed event
                // for the grid.
                this.m_Rows.SetValue(retval, p_Position.Row - this.Grid.FixedRows);
                OnValueChanged(new SourceGrid2.PositionEventArgs(p_Position, this));
            }
            
            public override void OnClick(SourceGrid2.PositionEventArgs e)
            {
                base.OnClick(e);
            }

            /// <summary>
            /// Ctrl+Home selects row 1 and Ctrl+End selects the last row. Delete behaves like the
            /// device menu's Delete: DeleteFromBgmList is called only when a selected slot holds a
            /// name, and in that case the menu item is left in place.
            /// </summary>
            public override void OnKeyDown(SourceGrid2.PositionKeyEventArgs e)
            {
                base.OnKeyDown(e);
                try
                {
                    if ((e.KeyEventArgs.Control) && (e.KeyEventArgs.KeyCode == Keys.Home))
                    {
                        this.Grid.Selection.Clear();
                        this.Grid.Rows[1].Focus();
                        this.Grid.Rows[1].Select = true;
                    }
                    else if ((e.KeyEventArgs.Control) && (e.KeyEventArgs.KeyCode == Keys.End))
                    {
                        int row = this.Grid.RowsCount - 1;
                        this.Grid.Selection.Clear();
                        this.Grid.Rows[row].Focus();
                        this.Grid.Rows[row].Select = true;
                    }

                    else if (e.KeyEventArgs.KeyCode == Keys.Delete)
                    {
                        bool invalidFilesExist = false;
                        if ((_OBGMRef.DeviceBgmContextMenu.MenuItems.Contains(_OBGMRef.DeviceBgmDeleteMenuItem)))
                        {
                            _OBGMRef.DeviceBgmContextMenu.MenuItems.Remove(_OBGMRef.DeviceBgmDeleteMenuItem);
                        }

                        for (int i = 0; i < this.Grid.Selection.SelectedRows.Length; i++)
                        {
                            // Grid row to slot index. The header row gives -1 and is skipped.
                            int row = this.Grid.Selection.SelectedRows[i].Index - 1;
                            if(row >= 0)
                            if ((this._OBGMRef.DBGMData.BGM.GetValue(row)).ToString() != string.Empty)
                            {
                                invalidFilesExist = true;
                                break;
                            }
                        }
                        if (invalidFilesExist)
                        {
                            _OBGMRef.DeviceBgmContextMenu.MenuItems.Add(_OBGMRef.DeviceBgmDeleteMenuItem);
                            _OBGMRef.DeleteFromBgmList();
                        }                   
                    }
                }
                catch (Exception ex)
                {
                    _OBGMRef.HandleException(ex);
                }
            }
        }

        #endregion

    }
    #endregion
}
