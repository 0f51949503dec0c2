#define ERROR_LOG

using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.Data;

using FMUtility				= FileManager.FolderSettings;
using AppUtil				= TORNEVAN.AppUtil;
using CMFile				= FileManager.CMListFile;
using DriveInfo				= SourceLibrary.Com.DriveInfo;
using FileManager;
using Framework.Controls.ControlListView;
using SourceGrid2;
using SourceGrid2.Cells.Real;
using SourceGrid2.Cells.Virtual;
using SourceGrid2.DataModels;
using SourceGrid2.VisualModels;
using SourceGrid2.Cells.Conditions;
using SourceGrid2.DragDrop;
using SourceGrid2.BehaviorModels;
using SourceGrid2.Cells;
using SourceGrid2.Cells.Editors;
using SourceGrid2.Cells.Data;







namespace TORNEVAN
{
	/// <summary>
	/// Screen for the original CM library and the device CM list.
	/// </summary>
	public partial class OriginalCM : CommonForm
	{
		
		//GENERAL
		private SourceGrid2.Grid grdOriginalCM;
		private System.Windows.Forms.ListBox lstLog;
		private System.Windows.Forms.Label lblOriginalCm;
		private System.Windows.Forms.Label lblDeviceCm;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.ContextMenu mnuOriginalCmCntxtMenu;
		private System.Windows.Forms.ContextMenu mnuDeviceCmCntxtMenu;
		private System.Windows.Forms.MenuItem mnuBrowse;
		private System.Windows.Forms.MenuItem mnuDelete;
		private System.Windows.Forms.MenuItem mnuDeviceCmDelete;
		private System.Windows.Forms.ContextMenu mnuOutput;
		private System.Windows.Forms.MenuItem mnuClearOutput;
		private System.Windows.Forms.Label lblLog;
		private System.ComponentModel.IContainer components;

		SourceGrid2.VisualModels.Header ColHeaderModel;
		SourceGrid2.VisualModels.Header ColHeaderModel1;
		SourceGrid2.VisualModels.Header ColHeaderModel2;
	
		SourceGrid2.VisualModels.Header RowHeaderModel;

		SourceGrid2.BehaviorModels.ColumnHeader ColumnBehavior;
		SourceGrid2.BehaviorModels.Resize FixedWidthBehavior;

		#region Custom Declaration

		OriginalCmCustomBehavior BrowseLinkBehaviour;
		private IDataModel m_CellEditor_CmName;

		SourceGrid2.VisualModels.Common m_VisualProperties;
		SourceGrid2.VisualModels.Common m_VisualProperties1;
		SourceGrid2.VisualModels.Common m_VisualProperties2;
		SourceGrid2.VisualModels.Common m_VisualProperties3;
		SourceGrid2.VisualModels.Common m_VisualProperties4;
		SourceGrid2.VisualModels.Common m_VisualProperties5;

		const int _deviceCMRowCount = 999;
		const int _deviceCMColCount = 5;
		int _fixedRows = 1;
		int _fixedCols = 0;
		const int _originalBGMColCount = 7;
		const int _format1 = 1;
		const int _format2 = 7;
		const int _gridTileGap = 10;
		const int _exportTileGap = 10;
		const int _gridHeightPercent = 40; 
		const int _listHeightPercent = 22;
		const string _tempDir = @"\TMP";
		const string _deviceCmDir = @"/CM";
		const string _cmListDir = @"\CM";
		const string _cmFileName = @"\CM.LST";
		const string _cmFileExt = ".wav";
		const string _cmEncodedFileExt = ".jav";
		const string _encodedFileName = "CM00{0:000}0.jav";
		const string _cmCategory = " ";
		const string _cmCountKey = " ";
		const string _cmKey = "cm{0:000}";
		const string _cmFilter = @"{0} (*.wav)|*.wav";
		const string _cmWild = @"CM00???0.jav";
		const float _bitRate = 16.0F;
		const int _chNum1 = 1;
		const int _chNum2 = 2;
		const int _enableScreenTimerInterval = 1;
		const string _sampleFreqUnitSuffix = " kHz";
		const float _sampleFreq1 = 44.1F;
		const float _sampleFreq2 = 22.05F;
		const int _hertzUnit = 1000;
		const int _durationUnit = 1000;
		const int _sampleFreqUnit = 1000;
		Color _titleBkColor = Color.FromArgb(231,237,246);
		
		public enum GridArrayStyle
		{
			None,
			RowHeaderIndex,
			ColumnHeaderIndex,
			Default
		}

		#endregion

		#region DeviceCmGrid Elements

		CellColumnTemplate[] _deviceCMColHeader;
		CellVirtual[] _deviceCMColData;
		DeviceCMData _deviceCMData;
		
		public DeviceCMData DCMData
		{
			get{return _deviceCMData;}
		}

		#endregion

		#region Variables

		System.Windows.Forms.Timer tmrEnableScreen = new System.Windows.Forms.Timer();
		string _cmDialogInitialDir = string.Empty;

		#endregion
	
		#region Properties
		public System.Drawing.Point OriginalCmMousePos
		{
			get{return grdOriginalCM.PointToClient(System.Windows.Forms.Control.MousePosition);}
		}

		public System.Drawing.Point DeviceCmMousePos
		{
			get{return grdDeviceCM.PointToClient(System.Windows.Forms.Control.MousePosition);}
		}

		public Grid OriginalCmGrid
		{
			get{return grdOriginalCM;}
		}

		public GridVirtual DeviceCmGrid
		{
			get{return grdDeviceCM;}
		}		

		public ContextMenu OriginalCmContextMenu
		{
			get {return mnuOriginalCmCntxtMenu;}
		}

		public ContextMenu DeviceCmContextMenu
		{
			get {return mnuDeviceCmCntxtMenu;}
		}

		public MenuItem OriginalCmDeleteMenuItem
		{
			get {return mnuOCMDel;}
		}

		public MenuItem DeviceCmDeleteMenuItem
		{
			get {return mnuDCMDel;}
		}

		public SourceGrid2.VisualModels.Common VisualProperties4
		{
			get {return m_VisualProperties4;}
		}

		public SourceGrid2.VisualModels.Common VisualProperties5
		{
			get {return m_VisualProperties5;}
		}

		#endregion
		private System.Windows.Forms.MenuItem mnuDCMDel;
		private System.Windows.Forms.MenuItem mnuOCMBrowse;
		private System.Windows.Forms.MenuItem mnuOCMDel;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Label lblOCM;
		private System.Windows.Forms.Label lblDCM;
		private GridVirtual grdDeviceCM;
		private NotifyIcon notifyIcon1;
		private ControlListView driveTiles;

		#region WinForm Designer Generated Code

		/// <summary>
		/// The constructor for this form class.
		/// </summary>
		public OriginalCM(Framework.Controls.Frame wFrame)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			lblTitle.BackColor = _titleBkColor;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OriginalCM));
			this.grdOriginalCM = new SourceGrid2.Grid();
			this.mnuOriginalCmCntxtMenu = new System.Windows.Forms.ContextMenu();
			this.mnuOCMBrowse = new System.Windows.Forms.MenuItem();
			this.mnuOCMDel = new System.Windows.Forms.MenuItem();
			this.mnuBrowse = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.mnuDeviceCmCntxtMenu = new System.Windows.Forms.ContextMenu();
			this.mnuDCMDel = new System.Windows.Forms.MenuItem();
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
			this.grdDeviceCM = new SourceGrid2.GridVirtual();
			this.btnImport = new System.Windows.Forms.Button();
			this.lblOCM = new System.Windows.Forms.Label();
			this.lblDCM = new System.Windows.Forms.Label();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.driveTiles = new Framework.Controls.ControlListView.ControlListView();
			this.SuspendLayout();
			// 
			// grdOriginalCM
			// 
			this.grdOriginalCM.AccessibleDescription = resources.GetString("grdOriginalCM.AccessibleDescription");
			this.grdOriginalCM.AccessibleName = resources.GetString("grdOriginalCM.AccessibleName");
			this.grdOriginalCM.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdOriginalCM.Anchor")));
			this.grdOriginalCM.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdOriginalCM.AutoScrollMargin")));
			this.grdOriginalCM.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdOriginalCM.AutoScrollMinSize")));
			this.grdOriginalCM.AutoSizeMinHeight = 10;
			this.grdOriginalCM.AutoSizeMinWidth = 10;
			this.grdOriginalCM.AutoStretchColumnsToFitWidth = false;
			this.grdOriginalCM.AutoStretchRowsToFitHeight = false;
			this.grdOriginalCM.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdOriginalCM.BackgroundImage")));
			this.grdOriginalCM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdOriginalCM.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdOriginalCM.CustomSort = false;
			this.grdOriginalCM.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdOriginalCM.Dock")));
			this.grdOriginalCM.Enabled = ((bool)(resources.GetObject("grdOriginalCM.Enabled")));
			this.grdOriginalCM.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdOriginalCM.Font = ((System.Drawing.Font)(resources.GetObject("grdOriginalCM.Font")));
			this.grdOriginalCM.GridToolTipActive = true;
			this.grdOriginalCM.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdOriginalCM.ImeMode")));
			this.grdOriginalCM.Location = ((System.Drawing.Point)(resources.GetObject("grdOriginalCM.Location")));
			this.grdOriginalCM.Name = "grdOriginalCM";
			this.grdOriginalCM.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdOriginalCM.RightToLeft")));
			this.grdOriginalCM.Size = ((System.Drawing.Size)(resources.GetObject("grdOriginalCM.Size")));
			this.grdOriginalCM.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.grdOriginalCM.TabIndex = ((int)(resources.GetObject("grdOriginalCM.TabIndex")));
			this.grdOriginalCM.Text = resources.GetString("grdOriginalCM.Text");
			this.grdOriginalCM.Visible = ((bool)(resources.GetObject("grdOriginalCM.Visible")));
			// 
			// mnuOriginalCmCntxtMenu
			// 
			this.mnuOriginalCmCntxtMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									this.mnuOCMBrowse,
																									this.mnuOCMDel});
			this.mnuOriginalCmCntxtMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuOriginalCmCntxtMenu.RightToLeft")));
			// 
			// mnuOCMBrowse
			// 
			this.mnuOCMBrowse.Enabled = ((bool)(resources.GetObject("mnuOCMBrowse.Enabled")));
			this.mnuOCMBrowse.Index = 0;
			this.mnuOCMBrowse.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuOCMBrowse.Shortcut")));
			this.mnuOCMBrowse.ShowShortcut = ((bool)(resources.GetObject("mnuOCMBrowse.ShowShortcut")));
			this.mnuOCMBrowse.Text = resources.GetString("mnuOCMBrowse.Text");
			this.mnuOCMBrowse.Visible = ((bool)(resources.GetObject("mnuOCMBrowse.Visible")));
			// 
			// mnuOCMDel
			// 
			this.mnuOCMDel.Enabled = ((bool)(resources.GetObject("mnuOCMDel.Enabled")));
			this.mnuOCMDel.Index = 1;
			this.mnuOCMDel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuOCMDel.Shortcut")));
			this.mnuOCMDel.ShowShortcut = ((bool)(resources.GetObject("mnuOCMDel.ShowShortcut")));
			this.mnuOCMDel.Text = resources.GetString("mnuOCMDel.Text");
			this.mnuOCMDel.Visible = ((bool)(resources.GetObject("mnuOCMDel.Visible")));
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
			// mnuDeviceCmCntxtMenu
			// 
			this.mnuDeviceCmCntxtMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								  this.mnuDCMDel});
			this.mnuDeviceCmCntxtMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuDeviceCmCntxtMenu.RightToLeft")));
			// 
			// mnuDCMDel
			// 
			this.mnuDCMDel.Enabled = ((bool)(resources.GetObject("mnuDCMDel.Enabled")));
			this.mnuDCMDel.Index = 0;
			this.mnuDCMDel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDCMDel.Shortcut")));
			this.mnuDCMDel.ShowShortcut = ((bool)(resources.GetObject("mnuDCMDel.ShowShortcut")));
			this.mnuDCMDel.Text = resources.GetString("mnuDCMDel.Text");
			this.mnuDCMDel.Visible = ((bool)(resources.GetObject("mnuDCMDel.Visible")));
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
			this.lstLog.AccessibleDescription = resources.GetString("lstLog.AccessibleDescription");
			this.lstLog.AccessibleName = resources.GetString("lstLog.AccessibleName");
			this.lstLog.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lstLog.Anchor")));
			this.lstLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lstLog.BackgroundImage")));
			this.lstLog.ColumnWidth = ((int)(resources.GetObject("lstLog.ColumnWidth")));
			this.lstLog.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lstLog.Dock")));
			this.lstLog.Enabled = ((bool)(resources.GetObject("lstLog.Enabled")));
			this.lstLog.Font = ((System.Drawing.Font)(resources.GetObject("lstLog.Font")));
			this.lstLog.HorizontalExtent = ((int)(resources.GetObject("lstLog.HorizontalExtent")));
			this.lstLog.HorizontalScrollbar = ((bool)(resources.GetObject("lstLog.HorizontalScrollbar")));
			this.lstLog.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lstLog.ImeMode")));
			this.lstLog.IntegralHeight = ((bool)(resources.GetObject("lstLog.IntegralHeight")));
			this.lstLog.ItemHeight = ((int)(resources.GetObject("lstLog.ItemHeight")));
			this.lstLog.Location = ((System.Drawing.Point)(resources.GetObject("lstLog.Location")));
			this.lstLog.Name = "lstLog";
			this.lstLog.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lstLog.RightToLeft")));
			this.lstLog.ScrollAlwaysVisible = ((bool)(resources.GetObject("lstLog.ScrollAlwaysVisible")));
			this.lstLog.Size = ((System.Drawing.Size)(resources.GetObject("lstLog.Size")));
			this.lstLog.TabIndex = ((int)(resources.GetObject("lstLog.TabIndex")));
			this.lstLog.Visible = ((bool)(resources.GetObject("lstLog.Visible")));
			// 
			// lblOriginalCm
			// 
			this.lblOriginalCm.AccessibleDescription = resources.GetString("lblOriginalCm.AccessibleDescription");
			this.lblOriginalCm.AccessibleName = resources.GetString("lblOriginalCm.AccessibleName");
			this.lblOriginalCm.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblOriginalCm.Anchor")));
			this.lblOriginalCm.AutoSize = ((bool)(resources.GetObject("lblOriginalCm.AutoSize")));
			this.lblOriginalCm.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblOriginalCm.Dock")));
			this.lblOriginalCm.Enabled = ((bool)(resources.GetObject("lblOriginalCm.Enabled")));
			this.lblOriginalCm.Font = ((System.Drawing.Font)(resources.GetObject("lblOriginalCm.Font")));
			this.lblOriginalCm.Image = ((System.Drawing.Image)(resources.GetObject("lblOriginalCm.Image")));
			this.lblOriginalCm.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblOriginalCm.ImageAlign")));
			this.lblOriginalCm.ImageIndex = ((int)(resources.GetObject("lblOriginalCm.ImageIndex")));
			this.lblOriginalCm.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblOriginalCm.ImeMode")));
			this.lblOriginalCm.Location = ((System.Drawing.Point)(resources.GetObject("lblOriginalCm.Location")));
			this.lblOriginalCm.Name = "lblOriginalCm";
			this.lblOriginalCm.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblOriginalCm.RightToLeft")));
			this.lblOriginalCm.Size = ((System.Drawing.Size)(resources.GetObject("lblOriginalCm.Size")));
			this.lblOriginalCm.TabIndex = ((int)(resources.GetObject("lblOriginalCm.TabIndex")));
			this.lblOriginalCm.Text = resources.GetString("lblOriginalCm.Text");
			this.lblOriginalCm.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblOriginalCm.TextAlign")));
			this.lblOriginalCm.Visible = ((bool)(resources.GetObject("lblOriginalCm.Visible")));
			// 
			// lblDeviceCm
			// 
			this.lblDeviceCm.AccessibleDescription = resources.GetString("lblDeviceCm.AccessibleDescription");
			this.lblDeviceCm.AccessibleName = resources.GetString("lblDeviceCm.AccessibleName");
			this.lblDeviceCm.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDeviceCm.Anchor")));
			this.lblDeviceCm.AutoSize = ((bool)(resources.GetObject("lblDeviceCm.AutoSize")));
			this.lblDeviceCm.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDeviceCm.Dock")));
			this.lblDeviceCm.Enabled = ((bool)(resources.GetObject("lblDeviceCm.Enabled")));
			this.lblDeviceCm.Font = ((System.Drawing.Font)(resources.GetObject("lblDeviceCm.Font")));
			this.lblDeviceCm.Image = ((System.Drawing.Image)(resources.GetObject("lblDeviceCm.Image")));
			this.lblDeviceCm.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDeviceCm.ImageAlign")));
			this.lblDeviceCm.ImageIndex = ((int)(resources.GetObject("lblDeviceCm.ImageIndex")));
			this.lblDeviceCm.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDeviceCm.ImeMode")));
			this.lblDeviceCm.Location = ((System.Drawing.Point)(resources.GetObject("lblDeviceCm.Location")));
			this.lblDeviceCm.Name = "lblDeviceCm";
			this.lblDeviceCm.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDeviceCm.RightToLeft")));
			this.lblDeviceCm.Size = ((System.Drawing.Size)(resources.GetObject("lblDeviceCm.Size")));
			this.lblDeviceCm.TabIndex = ((int)(resources.GetObject("lblDeviceCm.TabIndex")));
			this.lblDeviceCm.Text = resources.GetString("lblDeviceCm.Text");
			this.lblDeviceCm.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDeviceCm.TextAlign")));
			this.lblDeviceCm.Visible = ((bool)(resources.GetObject("lblDeviceCm.Visible")));
			// 
			// lblTitle
			// 
			this.lblTitle.AccessibleDescription = resources.GetString("lblTitle.AccessibleDescription");
			this.lblTitle.AccessibleName = resources.GetString("lblTitle.AccessibleName");
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTitle.Anchor")));
			this.lblTitle.AutoSize = ((bool)(resources.GetObject("lblTitle.AutoSize")));
			this.lblTitle.BackColor = System.Drawing.SystemColors.GrayText;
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
			// lblLog
			// 
			this.lblLog.AccessibleDescription = resources.GetString("lblLog.AccessibleDescription");
			this.lblLog.AccessibleName = resources.GetString("lblLog.AccessibleName");
			this.lblLog.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLog.Anchor")));
			this.lblLog.AutoSize = ((bool)(resources.GetObject("lblLog.AutoSize")));
			this.lblLog.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLog.Dock")));
			this.lblLog.Enabled = ((bool)(resources.GetObject("lblLog.Enabled")));
			this.lblLog.Font = ((System.Drawing.Font)(resources.GetObject("lblLog.Font")));
			this.lblLog.Image = ((System.Drawing.Image)(resources.GetObject("lblLog.Image")));
			this.lblLog.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLog.ImageAlign")));
			this.lblLog.ImageIndex = ((int)(resources.GetObject("lblLog.ImageIndex")));
			this.lblLog.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLog.ImeMode")));
			this.lblLog.Location = ((System.Drawing.Point)(resources.GetObject("lblLog.Location")));
			this.lblLog.Name = "lblLog";
			this.lblLog.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLog.RightToLeft")));
			this.lblLog.Size = ((System.Drawing.Size)(resources.GetObject("lblLog.Size")));
			this.lblLog.TabIndex = ((int)(resources.GetObject("lblLog.TabIndex")));
			this.lblLog.Text = resources.GetString("lblLog.Text");
			this.lblLog.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLog.TextAlign")));
			this.lblLog.Visible = ((bool)(resources.GetObject("lblLog.Visible")));
			// 
			// btnSelect
			// 
			this.btnSelect.AccessibleDescription = resources.GetString("btnSelect.AccessibleDescription");
			this.btnSelect.AccessibleName = resources.GetString("btnSelect.AccessibleName");
			this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnSelect.Anchor")));
			this.btnSelect.BackColor = System.Drawing.Color.White;
			this.btnSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelect.BackgroundImage")));
			this.btnSelect.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnSelect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnSelect.Dock")));
			this.btnSelect.Enabled = ((bool)(resources.GetObject("btnSelect.Enabled")));
			this.btnSelect.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnSelect.FlatStyle")));
			this.btnSelect.Font = ((System.Drawing.Font)(resources.GetObject("btnSelect.Font")));
			this.btnSelect.Image = ((System.Drawing.Image)(resources.GetObject("btnSelect.Image")));
			this.btnSelect.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelect.ImageAlign")));
			this.btnSelect.ImageIndex = ((int)(resources.GetObject("btnSelect.ImageIndex")));
			this.btnSelect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnSelect.ImeMode")));
			this.btnSelect.Location = ((System.Drawing.Point)(resources.GetObject("btnSelect.Location")));
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnSelect.RightToLeft")));
			this.btnSelect.Size = ((System.Drawing.Size)(resources.GetObject("btnSelect.Size")));
			this.btnSelect.TabIndex = ((int)(resources.GetObject("btnSelect.TabIndex")));
			this.btnSelect.Text = resources.GetString("btnSelect.Text");
			this.btnSelect.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelect.TextAlign")));
			this.btnSelect.Visible = ((bool)(resources.GetObject("btnSelect.Visible")));
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// btnExport
			// 
			this.btnExport.AccessibleDescription = resources.GetString("btnExport.AccessibleDescription");
			this.btnExport.AccessibleName = resources.GetString("btnExport.AccessibleName");
			this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnExport.Anchor")));
			this.btnExport.BackColor = System.Drawing.Color.White;
			this.btnExport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExport.BackgroundImage")));
			this.btnExport.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnExport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnExport.Dock")));
			this.btnExport.Enabled = ((bool)(resources.GetObject("btnExport.Enabled")));
			this.btnExport.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnExport.FlatStyle")));
			this.btnExport.Font = ((System.Drawing.Font)(resources.GetObject("btnExport.Font")));
			this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
			this.btnExport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnExport.ImageAlign")));
			this.btnExport.ImageIndex = ((int)(resources.GetObject("btnExport.ImageIndex")));
			this.btnExport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnExport.ImeMode")));
			this.btnExport.Location = ((System.Drawing.Point)(resources.GetObject("btnExport.Location")));
			this.btnExport.Name = "btnExport";
			this.btnExport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnExport.RightToLeft")));
			this.btnExport.Size = ((System.Drawing.Size)(resources.GetObject("btnExport.Size")));
			this.btnExport.TabIndex = ((int)(resources.GetObject("btnExport.TabIndex")));
			this.btnExport.Text = resources.GetString("btnExport.Text");
			this.btnExport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnExport.TextAlign")));
			this.btnExport.Visible = ((bool)(resources.GetObject("btnExport.Visible")));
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
			// grdDeviceCM
			// 
			this.grdDeviceCM.AccessibleDescription = resources.GetString("grdDeviceCM.AccessibleDescription");
			this.grdDeviceCM.AccessibleName = resources.GetString("grdDeviceCM.AccessibleName");
			this.grdDeviceCM.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdDeviceCM.Anchor")));
			this.grdDeviceCM.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdDeviceCM.AutoScrollMargin")));
			this.grdDeviceCM.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdDeviceCM.AutoScrollMinSize")));
			this.grdDeviceCM.AutoSizeMinHeight = 10;
			this.grdDeviceCM.AutoSizeMinWidth = 10;
			this.grdDeviceCM.AutoStretchColumnsToFitWidth = false;
			this.grdDeviceCM.AutoStretchRowsToFitHeight = false;
			this.grdDeviceCM.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdDeviceCM.BackgroundImage")));
			this.grdDeviceCM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdDeviceCM.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdDeviceCM.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdDeviceCM.Dock")));
			this.grdDeviceCM.Enabled = ((bool)(resources.GetObject("grdDeviceCM.Enabled")));
			this.grdDeviceCM.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdDeviceCM.Font = ((System.Drawing.Font)(resources.GetObject("grdDeviceCM.Font")));
			this.grdDeviceCM.GridToolTipActive = true;
			this.grdDeviceCM.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdDeviceCM.ImeMode")));
			this.grdDeviceCM.Location = ((System.Drawing.Point)(resources.GetObject("grdDeviceCM.Location")));
			this.grdDeviceCM.Name = "grdDeviceCM";
			this.grdDeviceCM.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdDeviceCM.RightToLeft")));
			this.grdDeviceCM.Size = ((System.Drawing.Size)(resources.GetObject("grdDeviceCM.Size")));
			this.grdDeviceCM.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.grdDeviceCM.TabIndex = ((int)(resources.GetObject("grdDeviceCM.TabIndex")));
			this.grdDeviceCM.Text = resources.GetString("grdDeviceCM.Text");
			this.grdDeviceCM.Visible = ((bool)(resources.GetObject("grdDeviceCM.Visible")));
			// 
			// btnImport
			// 
			this.btnImport.AccessibleDescription = resources.GetString("btnImport.AccessibleDescription");
			this.btnImport.AccessibleName = resources.GetString("btnImport.AccessibleName");
			this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnImport.Anchor")));
			this.btnImport.BackColor = System.Drawing.Color.White;
			this.btnImport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnImport.BackgroundImage")));
			this.btnImport.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnImport.Dock")));
			this.btnImport.Enabled = ((bool)(resources.GetObject("btnImport.Enabled")));
			this.btnImport.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnImport.FlatStyle")));
			this.btnImport.Font = ((System.Drawing.Font)(resources.GetObject("btnImport.Font")));
			this.btnImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));
			this.btnImport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnImport.ImageAlign")));
			this.btnImport.ImageIndex = ((int)(resources.GetObject("btnImport.ImageIndex")));
			this.btnImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnImport.ImeMode")));
			this.btnImport.Location = ((System.Drawing.Point)(resources.GetObject("btnImport.Location")));
			this.btnImport.Name = "btnImport";
			this.btnImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnImport.RightToLeft")));
			this.btnImport.Size = ((System.Drawing.Size)(resources.GetObject("btnImport.Size")));
			this.btnImport.TabIndex = ((int)(resources.GetObject("btnImport.TabIndex")));
			this.btnImport.Text = resources.GetString("btnImport.Text");
			this.btnImport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnImport.TextAlign")));
			this.btnImport.Visible = ((bool)(resources.GetObject("btnImport.Visible")));
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// lblOCM
			// 
			this.lblOCM.AccessibleDescription = resources.GetString("lblOCM.AccessibleDescription");
			this.lblOCM.AccessibleName = resources.GetString("lblOCM.AccessibleName");
			this.lblOCM.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblOCM.Anchor")));
			this.lblOCM.AutoSize = ((bool)(resources.GetObject("lblOCM.AutoSize")));
			this.lblOCM.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblOCM.Dock")));
			this.lblOCM.Enabled = ((bool)(resources.GetObject("lblOCM.Enabled")));
			this.lblOCM.Font = ((System.Drawing.Font)(resources.GetObject("lblOCM.Font")));
			this.lblOCM.Image = ((System.Drawing.Image)(resources.GetObject("lblOCM.Image")));
			this.lblOCM.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblOCM.ImageAlign")));
			this.lblOCM.ImageIndex = ((int)(resources.GetObject("lblOCM.ImageIndex")));
			this.lblOCM.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblOCM.ImeMode")));
			this.lblOCM.Location = ((System.Drawing.Point)(resources.GetObject("lblOCM.Location")));
			this.lblOCM.Name = "lblOCM";
			this.lblOCM.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblOCM.RightToLeft")));
			this.lblOCM.Size = ((System.Drawing.Size)(resources.GetObject("lblOCM.Size")));
			this.lblOCM.TabIndex = ((int)(resources.GetObject("lblOCM.TabIndex")));
			this.lblOCM.Text = resources.GetString("lblOCM.Text");
			this.lblOCM.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblOCM.TextAlign")));
			this.lblOCM.Visible = ((bool)(resources.GetObject("lblOCM.Visible")));
			// 
			// lblDCM
			// 
			this.lblDCM.AccessibleDescription = resources.GetString("lblDCM.AccessibleDescription");
			this.lblDCM.AccessibleName = resources.GetString("lblDCM.AccessibleName");
			this.lblDCM.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDCM.Anchor")));
			this.lblDCM.AutoSize = ((bool)(resources.GetObject("lblDCM.AutoSize")));
			this.lblDCM.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDCM.Dock")));
			this.lblDCM.Enabled = ((bool)(resources.GetObject("lblDCM.Enabled")));
			this.lblDCM.Font = ((System.Drawing.Font)(resources.GetObject("lblDCM.Font")));
			this.lblDCM.Image = ((System.Drawing.Image)(resources.GetObject("lblDCM.Image")));
			this.lblDCM.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDCM.ImageAlign")));
			this.lblDCM.ImageIndex = ((int)(resources.GetObject("lblDCM.ImageIndex")));
			this.lblDCM.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDCM.ImeMode")));
			this.lblDCM.Location = ((System.Drawing.Point)(resources.GetObject("lblDCM.Location")));
			this.lblDCM.Name = "lblDCM";
			this.lblDCM.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDCM.RightToLeft")));
			this.lblDCM.Size = ((System.Drawing.Size)(resources.GetObject("lblDCM.Size")));
			this.lblDCM.TabIndex = ((int)(resources.GetObject("lblDCM.TabIndex")));
			this.lblDCM.Text = resources.GetString("lblDCM.Text");
			this.lblDCM.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDCM.TextAlign")));
			this.lblDCM.Visible = ((bool)(resources.GetObject("lblDCM.Visible")));
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = resources.GetString("notifyIcon1.Text");
			this.notifyIcon1.Visible = ((bool)(resources.GetObject("notifyIcon1.Visible")));
			// 
			// driveTiles
			// 
			this.driveTiles.AccessibleDescription = resources.GetString("driveTiles.AccessibleDescription");
			this.driveTiles.AccessibleName = resources.GetString("driveTiles.AccessibleName");
			this.driveTiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("driveTiles.Anchor")));
			this.driveTiles.AutoAdjustHeight = false;
			this.driveTiles.AutoResize = false;
			this.driveTiles.AutoScroll = ((bool)(resources.GetObject("driveTiles.AutoScroll")));
			this.driveTiles.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("driveTiles.AutoScrollMargin")));
			this.driveTiles.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("driveTiles.AutoScrollMinSize")));
			this.driveTiles.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.driveTiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("driveTiles.BackgroundImage")));
			this.driveTiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("driveTiles.Dock")));
			this.driveTiles.Enabled = ((bool)(resources.GetObject("driveTiles.Enabled")));
			this.driveTiles.Font = ((System.Drawing.Font)(resources.GetObject("driveTiles.Font")));
			this.driveTiles.HorizontalSpacing = 5;
			this.driveTiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("driveTiles.ImeMode")));
			this.driveTiles.ItemHeight = 72;
			this.driveTiles.ItemHorverColor = System.Drawing.Color.Snow;
			this.driveTiles.ItemNormalColor = System.Drawing.Color.White;
			this.driveTiles.ItemSelectionColor = System.Drawing.Color.Blue;
			this.driveTiles.ItemWidth = 150;
			this.driveTiles.Location = ((System.Drawing.Point)(resources.GetObject("driveTiles.Location")));
			this.driveTiles.Name = "driveTiles";
			this.driveTiles.NormalColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.driveTiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("driveTiles.RightToLeft")));
			this.driveTiles.Selected = false;
			this.driveTiles.SelectedColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(216)), ((System.Byte)(216)));
			this.driveTiles.Size = ((System.Drawing.Size)(resources.GetObject("driveTiles.Size")));
			this.driveTiles.TabIndex = ((int)(resources.GetObject("driveTiles.TabIndex")));
			this.driveTiles.Title = "Control List View";
			this.driveTiles.VerticleSpacing = 5;
			this.driveTiles.Visible = ((bool)(resources.GetObject("driveTiles.Visible")));
			// 
			// OriginalCM
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.driveTiles);
			this.Controls.Add(this.lblDCM);
			this.Controls.Add(this.lblOCM);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.grdOriginalCM);
			this.Controls.Add(this.grdDeviceCM);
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
			this.Name = "OriginalCM";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.OriginalCM_Load);
			this.ResumeLayout(false);
		}

		#endregion
		#region Event Handlers

		private void OriginalCM_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.Text = AppUtil.GetMessage("ID_OCM_ORIGINALCM");
				lblOCM.Text = AppUtil.GetMessage("ID_OCM_ORIGINALCM");
				lblDCM.Text = AppUtil.GetMessage("ID_OCM_DEVICECM");
				btnSelect.Text = AppUtil.GetMessage("ID_OCM_SEL");
				btnImport.Text = AppUtil.GetMessage("ID_OCM_IMPORT");
				btnExport.Text = AppUtil.GetMessage("ID_OCM_EXPORT");
				lblLog.Text = AppUtil.GetMessage("ID_OCM_LOG");
				mnuDCMDel.Text = AppUtil.GetMessage("ID_OCM_DEL");
				mnuOCMDel.Text = AppUtil.GetMessage("ID_OCM_DEL");
				mnuOCMBrowse.Text = AppUtil.GetMessage("ID_OCM_BROWSE");
				mnuClearOutput.Text = AppUtil.GetMessage("ID_OCM_CLEAR");
				lblOCM.Text = AppUtil.GetMessage("ID_OCM_ORIGINALCM");
				lblDCM.Text = AppUtil.GetMessage("ID_OCM_DEVICECM");
				mnuDeviceCmCntxtMenu.Popup += new System.EventHandler(this.mnuDeviceCmCntxtMenu_Popup);
				mnuOriginalCmCntxtMenu.Popup += new EventHandler(mnuOriginalCmCntxtMenu_Popup);

				tmrEnableScreen.Interval = _enableScreenTimerInterval;
				tmrEnableScreen.Tick += new System.EventHandler(this.tmrEnableScreen_Tick);

				this.Resize +=new EventHandler (this.OriginalCm_Resize);

				//The screen stays disabled while the grids and tiles are loaded
				EnableScreen(false);

				mnuOutput.MenuItems.Remove(mnuClearOutput);

				InitializeOriginalCmGrid();
				InitializeDeviceCmGrid();
				InitializeDriveTiles();
				InitializeOutputList();
				EnableScreen(true);
				
				AppUtil.GetMainForm().DisableEditMenu(true);

				SetDirty(false);

				this.Height =  btnExport.Bottom + 
							   lstLog.Height + 
							   lblLog.Height +
							   (lblLog.Top - btnExport.Bottom);

				this.AutoScroll = true;

				SelectGridRow(ref grdOriginalCM, 1);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		private void mnuOCMBrowse_Click(object sender, System.EventArgs e)
		{
			try
			{
				BrowseCmFiles();
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		private void mnuOCMDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				DeleteCmFromLibrary(true);
			}
			catch (Exception ex)
			{
				HandleException(ex);
				EnableScreen(true);
			}
		}

		private void mnuDCMDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				DeleteFromCmList();
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			try
			{
				string driveName = driveTiles.SelectedItem.Title + _deviceCmDir;
				if (!Directory.Exists(driveName))
				{
					System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("ID_NO_IMPORT_PATH"),
														 AppUtil.ApplicationName, 
														 MessageBoxButtons.OK, 
														 MessageBoxIcon.Error);
					return;
				}

				EnableScreen(false);

				DirectoryInfo dirInfo = new DirectoryInfo(driveName);
				string strWildCard = _cmWild;
				string[] filesInDir = Directory.GetFiles(dirInfo.FullName, strWildCard);

				for (int i = 0; i < grdDeviceCM.RowsCount - 1; i++)
				{
					_deviceCMData.CM.SetValue(string.Empty, i);
					_deviceCMData.NoChannel.SetValue(string.Empty, i);
					_deviceCMData.SampFreq.SetValue(string.Empty, i);
					_deviceCMData.CMFormat.SetValue(string.Empty, i);
				}
				
				int countLoaded = 0;

				for (int i = 0; i < filesInDir.Length; i++)
				{
					FileInfo fileInfo = new FileInfo(filesInDir[i]);

					string fileName = fileInfo.Name.Replace("CM", string.Empty);
					fileName = fileName.Replace(fileInfo.Extension, string.Empty);

					# region FileIndexValidation

					int recnum;
					try
					{
						recnum = int.Parse(fileName)/10 - 1;
					}
					catch
					{
						continue;
					}

					# endregion FileIndexValidation

					if (recnum < 0 || recnum >= grdDeviceCM.RowsCount - 1)
					{
						//Since there is no index corresponding to the imported file
						//the file is skipped
						continue;
					}

					_deviceCMData.CM.SetValue(fileInfo.Name, recnum);
					countLoaded ++;
					string fullName = fileInfo.FullName;

					#region FileProperty

					if (fileInfo.Name.Equals(string.Empty)) 
					{
						_deviceCMData.NoChannel.SetValue(string.Empty, recnum);
						_deviceCMData.SampFreq.SetValue(string.Empty, recnum);
						_deviceCMData.CMFormat.SetValue(string.Empty, recnum);
						continue;
					}

					uint dataPos, wavePos, audioFormatPos, waveDataLengthPos, 
						byteRatePos, ulawByteRatePos, frequencyPos,
						nChannlesPos, riffReturn;
					dataPos = 0; wavePos = 0; audioFormatPos = 0; waveDataLengthPos = 0; 
					byteRatePos = 0; ulawByteRatePos = 0; frequencyPos = 0;
					nChannlesPos = 0; riffReturn = 0;

					RiffMgr.GetRiffInfo(fullName, 
										ref wavePos, 
										ref dataPos, 
										ref nChannlesPos, 
										ref riffReturn, 
										ref ulawByteRatePos, 
										ref byteRatePos, 
										ref audioFormatPos, 
										ref waveDataLengthPos, 
										ref frequencyPos);

					_deviceCMData.NoChannel.SetValue(nChannlesPos.ToString(), recnum);
					float sampFreq = (float) frequencyPos/_sampleFreqUnit;
					string strSampFreq = string.Format("{0}{1}", sampFreq, _sampleFreqUnitSuffix);
					_deviceCMData.SampFreq.SetValue(strSampFreq, recnum);
					
					if (audioFormatPos == _format1)
					{
						_deviceCMData.CMFormat.SetValue(AppUtil.GetMessage("ID_OCM_LPC"), recnum);
					}
					else if (audioFormatPos == _format2)
					{
						_deviceCMData.CMFormat.SetValue(AppUtil.GetMessage("ID_OCM_ULAW"), recnum);
					}
					else
					{
						_deviceCMData.CMFormat.SetValue(string.Empty, recnum);
					}

					#endregion FileProperty
				}

				SetDirty(true);
				DisplayLog(string.Format(AppUtil.GetMessage("ID_OCM_IMPORTED"), countLoaded));
				btnImport.Focus();
				EnableScreen(true);
				grdDeviceCM.Refresh();
			}
			catch (Exception ex)
			{
				HandleException(ex);
				EnableScreen(true);
			}
		}

		private void mnuDeviceCmCntxtMenu_Popup(object sender, System.EventArgs e)
		{
			bool selectedRowHasFile = false;

			try
			{
				if (mnuDeviceCmCntxtMenu.MenuItems.Contains(mnuDCMDel))
				{
					mnuDeviceCmCntxtMenu.MenuItems.Remove(mnuDCMDel);
				}

				for (int i = 0; i < grdDeviceCM.Selection.SelectedRows.Length; i++)	
				{					
					int rowIndex = grdDeviceCM.Selection.SelectedRows[i].Index - 1;

					if (rowIndex < 0) 
					{
						continue;
					}
					if(_deviceCMData.CM.GetValue(rowIndex).ToString() != string.Empty)
					{
						selectedRowHasFile = true;
						break;
					}
				}
				if(selectedRowHasFile)
				{
					mnuDeviceCmCntxtMenu.MenuItems.Add(mnuDCMDel);
				}
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		private void mnuOriginalCmCntxtMenu_Popup(object sender, EventArgs e)
		{
			bool rowValid = false;
			try
			{
				if (mnuOriginalCmCntxtMenu.MenuItems.Contains(mnuOCMDel))
				{
					mnuOriginalCmCntxtMenu.MenuItems.Remove(mnuOCMDel);
				}
				for (int i = 0; i < grdOriginalCM.Selection.SelectedRows.Length; i++)	
				{					
					int currentRowIndex = grdOriginalCM.Selection.SelectedRows[i].Index;

					if (grdOriginalCM[currentRowIndex, 1].Value.ToString() != string.Empty)
					{
						rowValid = true;
						break;
					}
				}
				if(rowValid)
				{
					mnuOriginalCmCntxtMenu.MenuItems.Add(mnuOCMDel);
				}
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		protected override bool OnIsDirty()
		{
			return DirtyForm;
		}

		protected override bool OnSave()
		{
			try
			{
				bool saved = true;
				CMFile cmFile = GetCMFile();
				saved = FillCmList(ref cmFile);
				if (!saved)
				{
					System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("ERR_OCM_FILE"), 
														 AppUtil.ApplicationName,
														 MessageBoxButtons.OK, 
														 MessageBoxIcon.Error);

					ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.File, AppUtil.GetMessage("ERR_OCM_FILE"));
					return saved;
				}
				saved = cmFile.Save();
				if (!saved) 
				{
					System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("ERR_OCM_FILE"), 
						AppUtil.ApplicationName,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);

					ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.File, AppUtil.GetMessage("ERR_OCM_FILE"));
					return saved;
				}
				SetDirty(false);
			}
			catch (Exception ex)
			{
				HandleException(ex);
				return false;
			}
			return true;
		}

		protected override void OnClose()
		{
 			try
			{              
				AppUtil.GetMainForm().DisableEditMenu(false);
				this.Close();
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}	
		}

		protected override void OnCommunication_Event()
		{
			try
			{
				EnableScreen(true);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		protected override void OnDeviceChanged()
		{
			try
			{
				UpdateDriveList();
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		private void UpdateDriveList()
		{
			ArrayList driveList = AppUtil.GetDriveList();
			TileListItem tileListItem;

			if (driveTiles.Count < driveList.Count - 1)
			{
				// 1 - for removing root drive									
				for (int i = driveTiles.Count; i < driveList.Count - 1; i++)
				{
					tileListItem = new TileListItem();
					driveTiles.Add(tileListItem);
				}
			}
			if (driveTiles.Count > driveList.Count - 1)
			{
				// 1 - for removing root drive										
				for (int i = driveTiles.Count - 1; i >= driveList.Count - 1; i--)
				{
					driveTiles.RemoveAt(i);
				}
			}
			int j = 0;
			bool skipRootIteration = true;
			foreach (DriveInfo drive in driveList)
			{
				if (skipRootIteration)
				{
					//skipping the root folder for display
					skipRootIteration = false;
					continue;
				}
				driveTiles[j].Title = drive.Letter;
				driveTiles[j].Description = drive.Name;
				driveTiles[j].Footer = string.Empty;
				j++;
			}
			if (driveTiles[0] != null)
			{
				driveTiles[0].Selected = true;
			}

			driveTiles.Select();
			driveTiles.Focus();
		}

		private void mnuBrowse_Click(object sender, System.EventArgs e)
		{
			try
			{
				BrowseCmFiles();
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			int firstSelectedRowIndex;
			int addTo = 0;
			bool alreadyExistsInList = false;

			try
			{
				if (grdOriginalCM.Selection.SelectedRows.Length == 0) 
				{
					//No rows to select
					return;
				}
				firstSelectedRowIndex = grdDeviceCM.Selection.SelectedRows[0].Index;
				addTo = 0;

				if ((firstSelectedRowIndex  + grdOriginalCM.Selection.SelectedRows.Length) > grdDeviceCM.RowsCount)
				{
					int selectedRowsCount = grdOriginalCM.Selection.SelectedRows.Length;
					// This below logic takes care of the condition
					// If multiple rows are selected and when
					// Select is Clicked, only rows > empty rows upto
					// device cm get added to the cm list
					if (selectedRowsCount > grdOriginalCM.RowsCount - 1) 
					{
						selectedRowsCount = grdOriginalCM.RowsCount - 1;
					}
					string lastSelectedString = grdOriginalCM[selectedRowsCount, 1].DisplayText;

					if (lastSelectedString.Equals(string.Empty)) 
					{
						selectedRowsCount --;
					}
					System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("MSG_OCM_CM_OVERFLOW"),
													     AppUtil.ApplicationName, 
													     MessageBoxButtons.OK,
													     MessageBoxIcon.Information);
					return;
				}

				#region FileListCreation

				EnableScreen(false);

				for (int j = 0; j < grdOriginalCM.Selection.SelectedRows.Length; j++)
				{
					alreadyExistsInList = false;

					if (grdOriginalCM.Selection.SelectedRows[j].Index == 0) 
					{
						//selected the grid header
						continue;
					}
					if (grdOriginalCM[grdOriginalCM.Selection.SelectedRows[j].Index,1].DisplayText == "")
					{
						//selected a blank row
						continue;
					}
	
					for (int k = 0; k < grdDeviceCM.RowsCount - 1; k++)
					{
						if (grdOriginalCM[grdOriginalCM.Selection.SelectedRows[j].Index, 1].DisplayText == _deviceCMData.CM.GetValue(k).ToString())
						{
							System.Windows.Forms.MessageBox.Show(string.Format(AppUtil.GetMessage("MSG_OCM_ALREADY_SELECTED"), _deviceCMData.CM.GetValue(k).ToString()),
															     AppUtil.ApplicationName, 
																 MessageBoxButtons.OK,
																 MessageBoxIcon.Information);
							alreadyExistsInList = true;
							break;
						}
					}
					if (alreadyExistsInList) 
					{
						continue;
					}
					if (_deviceCMData.CM.GetValue(firstSelectedRowIndex - 1).ToString() != string.Empty)
					{
						DialogResult dResult = System.Windows.Forms.MessageBox.Show(string.Format(AppUtil.GetMessage("MSG_OCM_CM_REPLACE"), firstSelectedRowIndex), 
																					AppUtil.ApplicationName, 
																					MessageBoxButtons.YesNo,
																					MessageBoxIcon.Question);
						if (dResult == DialogResult.No) 
						{
							continue;
						}
					}

					addTo ++;

					_deviceCMData.CM.SetValue(grdOriginalCM[grdOriginalCM.Selection.SelectedRows[j].Index,1].DisplayText, firstSelectedRowIndex - 1);
					_deviceCMData.NoChannel.SetValue(grdOriginalCM[grdOriginalCM.Selection.SelectedRows[j].Index,4].DisplayText, firstSelectedRowIndex - 1);
					_deviceCMData.SampFreq.SetValue(grdOriginalCM[grdOriginalCM.Selection.SelectedRows[j].Index,5].DisplayText, firstSelectedRowIndex - 1);
					_deviceCMData.CMFormat.SetValue(grdOriginalCM[grdOriginalCM.Selection.SelectedRows[j].Index,6].DisplayText, firstSelectedRowIndex - 1);

					// The current selected row is to be focused on
					// Not the row to which a cm has been added

					if (firstSelectedRowIndex + 1 != grdDeviceCM.RowsCount) 
					{
						SelectGridRow(ref grdDeviceCM, firstSelectedRowIndex + 1);
					}

					firstSelectedRowIndex ++;

					SetDirty(true);
				}

				#endregion FileListCreation

				DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_CM_LIST_UPDATED"), addTo));
				DisplayLog(AppUtil.GetMessage("ID_OCM_READY"));
				btnSelect.Focus();
				EnableScreen(true);
				grdDeviceCM.Refresh();
			}
			catch (Exception ex)
			{
				HandleException(ex);
				EnableScreen(true);
				grdDeviceCM.Refresh();
			}
		}

		internal void DeleteFromCmList()
		{
			int recIndex = 0;
			int rowCount;
			rowCount = grdDeviceCM.Selection.SelectedRows.Length;
			int[] selectedRows = new int[rowCount];

			if (selectedRows.Length == 0)
			{
				return;
			}
			
			EnableScreen(false);

			MessageBoxEx messageBox = new MessageBoxEx();
			messageBox.Title = AppUtil.ApplicationName;
			bool yestoAll = false;
			int deletedCount = 0;

			for (int i = 0; i < selectedRows.Length; i++)
			{
				selectedRows[i] = grdDeviceCM.Selection.SelectedRows[i].Index;
			}

			string recStr = string.Empty;
			for ( int j = 0; j < selectedRows.Length; j++)
			{
				recIndex = selectedRows[j] - 1;

				if (recIndex < 0) 
				{
					//Skips the header row
					continue;
				}
				if (recIndex < grdDeviceCM.RowsCount-1)
				{
					SelectGridRow(ref grdDeviceCM, recIndex+1);
				}

				recStr = _deviceCMData.CM.GetValue(recIndex).ToString();

				if (recStr == string.Empty)
				{
					continue;
				}
				if (!yestoAll)
				{
					messageBox.Message = string.Format(AppUtil.GetMessage("MSG_DEL_CNFRM_CM_LIST"), recStr);
					DialogResult mBoxResult = messageBox.ShowDialog();

					if (mBoxResult == DialogResult.Cancel)
					{
						break;
					}
					else if (mBoxResult == DialogResult.No)
					{
						continue;
					}
					else if (mBoxResult == DialogResult.OK)
					{
						yestoAll = true;
					}
				}
				_deviceCMData.CM.SetValue(string.Empty, recIndex);
				_deviceCMData.NoChannel.SetValue(string.Empty, recIndex);
				_deviceCMData.SampFreq.SetValue(string.Empty, recIndex);
				_deviceCMData.CMFormat.SetValue(string.Empty, recIndex);
				if (recIndex + 2 < grdDeviceCM.RowsCount)
				{
					grdDeviceCM.Rows[recIndex+2].Focus();
				}
				deletedCount ++;
				DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_CM_LIST_FILE_DELETE"), recStr));

				if (recIndex < grdDeviceCM.RowsCount-1)
				{
					SelectGridRow(ref grdDeviceCM, recIndex+1);
				}
			}
			
			SetDirty(true);
			DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_CM_LIST_DELETE"), deletedCount));
			DisplayLog(AppUtil.GetMessage("ID_OCM_READY"));
			SelectGridRow(ref grdDeviceCM, grdDeviceCM.Selection.SelectedRows[0].Index);
			EnableScreen(true);
			grdDeviceCM.Refresh();
			
		}

		private void mnuDeviceCmDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				DeleteFromCmList();
			}
			catch (Exception ex)
			{
				HandleException(ex);
				EnableScreen(true);
			}
		}

		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				DeleteCmFromLibrary(true);
				EnableScreen(true);
			}
			catch (Exception ex)
			{
				HandleException(ex);
				EnableScreen(true);
			}

		}

		internal bool DeleteCmFromLibrary(bool deleteRow)
		{
			string CmDir = AppUtil.GetFolderSettings().CMLib;
			int rowIndex = 0;
			SourceGrid2.RowInfo[] selectedRows;
			if (deleteRow)
			{
				selectedRows = new RowInfo[grdOriginalCM.Selection.SelectedRows.Length];
			}
			else
			{
				selectedRows = new RowInfo[1];
			}

			if (selectedRows.Length == 0)
			{
				// No CM's to delete
				return true;
			}

			//The selected Rows is passed
			//By retrieving the Row from grid everytime one cm is deleted,
			//the deletion flow gets corrupted
			if (deleteRow)
			{
				for (int i = 0; i < selectedRows.Length; i++)
				{
					// Gets the selected rows in a list to do further operations
					// since the row selection on grid is lost after deletion
					selectedRows[i] = grdOriginalCM.Selection.SelectedRows[i];
				}
				EnableScreen(false);
			}
			else 
			{
				selectedRows[0] = grdOriginalCM.FocusRow;
			}

			MessageBoxEx messageBox = new MessageBoxEx();
			messageBox.Title = AppUtil.ApplicationName;
			bool yestoAll = false;
			int deletedCount = 0;
			string fileName = string.Empty;
			for (int i = 0; i < selectedRows.Length; i++)
			{
				rowIndex = selectedRows[i].Index;

				if (rowIndex == 0) 
				{
					//Do not allow the deletion of the grid header row
					continue;
				}
				if (rowIndex < grdOriginalCM.RowsCount)
				{
					SelectGridRow(ref grdOriginalCM, rowIndex);
				}

				fileName = grdOriginalCM[rowIndex, 1].DisplayText;

				if (fileName == "")
				{
					EnableScreen(true);
					return true;
				}

				string deleteFrom = CmDir + "/" + grdOriginalCM[rowIndex, 1];

				if (!File.Exists(deleteFrom))
				{
					DisplayLog(string.Format(AppUtil.GetMessage("ERR_OCM_FILE_NOT_FOUND"), deleteFrom));
					grdOriginalCM.Focus();
					EnableScreen(true);
					return true;
				}
				
				//delete flow
				if (!yestoAll)
				{
					if (deleteRow)
					{
						messageBox.Message = string.Format(AppUtil.GetMessage("MSG_DEL_CNFRM_CM_LIB"), fileName);
						DialogResult mBoxResult = messageBox.ShowDialog();

						if (mBoxResult == DialogResult.Cancel)
						{
							break;
						}
						else if (mBoxResult == DialogResult.No)
						{
							continue;
						}
						else if (mBoxResult == DialogResult.OK)
						{
							yestoAll = true;
						}
					}
				}

				# region DeletionReadOnlyFile

				FileAttributes attr = File.GetAttributes(deleteFrom);
				if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					File.SetAttributes(deleteFrom, attr & ~FileAttributes.ReadOnly);
				}
				
				# endregion DeletionReadOnlyFile

				File.Delete(deleteFrom);


				//
				// Consider the case where the all the three selected rows have to be deleted;
				// when the first selected row gets deleted the other rows which are yet to get
				// deleted move adjacent to it thus overwriting the corresponding values in the
				// rows which are to deleted.

				if (deleteRow)
				{
					grdOriginalCM.Rows.Remove(rowIndex);
					SelectGridRow(ref grdOriginalCM, rowIndex);
				
					for (int j = rowIndex; j < grdOriginalCM.RowsCount; j ++)
					{
						#region Row Header

						if (grdOriginalCM.RowsCount - 1 == j)
						{
							grdOriginalCM[j, 0].Value = "*";
						}
						else 
						{
							grdOriginalCM[j, 0].Value = j;
						}

						#endregion Row Header

						#region Visible Properties Adjusting

						if (j % 2 == 1)
						{
							grdOriginalCM[j, 1].VisualModel = m_VisualProperties;
							if (grdOriginalCM[j, 1].ColumnSpan == 1)
							{
								grdOriginalCM[j, 2].VisualModel = m_VisualProperties4;
							}
							grdOriginalCM[j, 3].VisualModel = m_VisualProperties2;
							grdOriginalCM[j, 4].VisualModel = m_VisualProperties2;
							grdOriginalCM[j, 5].VisualModel = m_VisualProperties2;
							grdOriginalCM[j, 6].VisualModel = m_VisualProperties;
						}
						else
						{
							grdOriginalCM[j, 1].VisualModel = m_VisualProperties1;
							if (grdOriginalCM[j, 1].ColumnSpan == 1)
							{
								grdOriginalCM[j, 2].VisualModel = m_VisualProperties5;
							}
							grdOriginalCM[j, 3].VisualModel = m_VisualProperties3;
							grdOriginalCM[j, 4].VisualModel = m_VisualProperties3;
							grdOriginalCM[j, 5].VisualModel = m_VisualProperties3;
							grdOriginalCM[j, 6].VisualModel = m_VisualProperties1;
						}

						#endregion Visible Properties Adjusting
					}
				}
				
				deletedCount ++;
				DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_CM_LIB_FILE_DELETE"), fileName));
				grdOriginalCM.Focus();
			}
			
			DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_CM_LIB_DELETE"), deletedCount));
			DisplayLog(AppUtil.GetMessage("ID_OCM_READY"));
			SelectGridRow(ref grdOriginalCM, grdOriginalCM.Selection.SelectedRows[0].Index);
			EnableScreen(true);
			
			return true;
		}

		bool ConnectToDevice()
		{
			try
			{
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_CONNECTING");
				string errMessage = "";
				
				PortSettings portSettings = AppUtil.GetConfig().GetPortSettings();

				long retStatus = AppUtil.GetCommunication().Connect(portSettings.ComPort, 
						(uint) portSettings.TransmissionRate,
						(uint) portSettings.DataBits,
						portSettings.GetStopBit_uint(),
						portSettings.GetParity_uint(),
						portSettings.GetFlowControl_uint(),
						0,
						0,
						ref errMessage);
				if (retStatus != Communication.JCCP_SUCCESS)
				{
					AppUtil.MDIForm.StatusBar.Text = errMessage;
					DisplayLog(errMessage);
					return false;
				}
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
				return true;
			}
			catch (Exception ex)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.File, ex);
				ErrorLogger.ErrorLog.Show(ErrorLogger.LogType.File, ex);
			}
			return false;
		}


		private bool SendFile(string srcFile,  string destFile, ref string errMessage)
		{
			try
			{
				string messageStr = string.Empty;
				Communication wComm = AppUtil.GetCommunication();
				if (Communication.JCCP_SUCCESS != wComm.SendFile(srcFile,  ref messageStr))
				{
					errMessage = messageStr;
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.File, ex);
				ErrorLogger.ErrorLog.Show(ErrorLogger.LogType.File, ex);
			}
			return false;
		}
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			try 
			{
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_EXPORT");
				
				if (DirtyForm) 
				{
					if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("ID_OCM_SAVE_EXPORT"),
																									   AppUtil.ApplicationName,
																									   MessageBoxButtons.YesNo,
																									   MessageBoxIcon.Question)) 
					{
						OnSave();
					}
					else 
					{
						System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("ID_OCM_EXPORT_CANCEL"),
															 AppUtil.ApplicationName,
															 MessageBoxButtons.OK,
															 MessageBoxIcon.Information);
						DisplayLog(AppUtil.GetMessage("ID_OCM_EXPORT_CANCEL"));
						btnExport.Focus();
						return;
					}
				}

				if((driveTiles.SelectedItem == null))
				{
					DisplayLog(AppUtil.GetMessage("MSG_OCM_NO_DEVICE"));
					btnExport.Focus();
					System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("MSG_OCM_SEL_DEVICE"), 
														 AppUtil.ApplicationName, 
														 MessageBoxButtons.OK, 
														 MessageBoxIcon.Information);
					return;
				}
 
				if (driveTiles.SelectedItem.Title != AppUtil.GetMessage("ID_OCM_DEVICE") &&
					!Directory.Exists(driveTiles.SelectedItem.Title + @"/"))
				{
					System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("MSG_OCM_NO_DRIVE"), 
														 AppUtil.ApplicationName, 
														 MessageBoxButtons.OK, 
														 MessageBoxIcon.Error);
					return;
				}

				#region Remainder

				if (driveTiles.SelectedItem.Title != AppUtil.GetMessage("ID_OCM_DEVICE"))
				{
					string LibraryDirectory = AppUtil.GetFolderSettings().CMLib;

					string tempDir, encodeDir, msgString;

					tempDir = AppUtil.GetActiveProject().GetProjectFile().ProjectPath;
					tempDir = tempDir + @"/TMP";
					encodeDir = driveTiles.SelectedItem.Title + _deviceCmDir;
					if (LibraryDirectory.Equals(encodeDir))
					{
						DisplayLog(AppUtil.GetMessage("MSG_OCM_DRIVE_SAME"));
						btnExport.Focus();
						System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("MSG_OCM_DRIVE_SAME"), 
															 AppUtil.ApplicationName, 
															 MessageBoxButtons.OK, 
															 MessageBoxIcon.Information);
						return;
					}

					EnableScreen(false);
					DisplayLog(AppUtil.GetMessage("MSG_OCM_EXPORTING"));
					btnExport.Focus();
					string[] localFiles = new string[grdDeviceCM.RowsCount];
					string[] tempFiles = new string[grdDeviceCM.RowsCount];
					string[] encodedFiles = new string[grdDeviceCM.RowsCount];

					msgString = string.Empty;
					int nonNull = 0;
					for (int i = 0; i < grdDeviceCM.RowsCount - 1; i++)
					{
						if(_deviceCMData.CM.GetValue(i).ToString() != string.Empty)
						{
							localFiles[nonNull++] = LibraryDirectory + "/" +
								_deviceCMData.CM.GetValue(i).ToString();
						}
						else 
						{
							localFiles[nonNull++] = null;
							continue;
						}

						msgString = @"/" + string.Format(_encodedFileName, i+1);

						encodedFiles[i] = encodeDir + msgString;
						tempFiles[i] = tempDir + msgString;
					}
					
					Directory.CreateDirectory(tempDir);

					#region ExistenceValidation

					if (!Directory.Exists(encodeDir))
					{
						DisplayLog(AppUtil.GetMessage("MSG_OCM_NO_DRIVE"));
						btnExport.Focus();
						System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("MSG_OCM_NO_DRIVE"), 
															 AppUtil.ApplicationName, 
															 MessageBoxButtons.OK, 
															 MessageBoxIcon.Error);
						EnableScreen(true);
						return;
					}

					#endregion ExistenceValidation

					//Start exporting

					int exportCount = 0;

					for (int i = 0; i < localFiles.Length; i++)
					{
						if(localFiles[i] == null)
						{
							continue;
						}
						AppUtil.DoEvents();
						if (!File.Exists(localFiles[i]))
						{
							DisplayLog(string.Format(AppUtil.GetMessage("ERR_OCM_FILE_NOT_FOUND"), localFiles[i]));
							btnExport.Focus();
							continue;
						}

						DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_EXPORTING_FILE"), localFiles[i], encodedFiles[i]));
						btnExport.Focus();

						if (RiffMgr.EncodeWAV(localFiles[i], tempFiles[i]) <= 0)
						{
							DisplayLog(string.Format(AppUtil.GetMessage("ERR_OCM_CORRUPT_FILE"), localFiles[i]));
							btnExport.Focus();
							continue;
						}

						try
						{
							File.Copy(tempFiles[i], encodedFiles[i], true);
						}
						catch
						{
							DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_DEVICE_FULL"), localFiles[i]));
							btnExport.Focus();
							File.Delete(tempFiles[i]);
							continue;
						}

						File.Delete(tempFiles[i]);

						exportCount ++;
					}

					DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_EXPORTED"), exportCount.ToString()));
					btnExport.Focus();
					tmrEnableScreen.Start();
				}
				#endregion Remainder

				#region Send File

				else
				{
					string LibraryDirectory = AppUtil.GetFolderSettings().CMLib;

					string tempDir, encodeDir, msgString;

					tempDir = AppUtil.GetActiveProject().GetProjectFile().ProjectPath;
					tempDir = tempDir + @"/TMP";
					encodeDir = driveTiles.SelectedItem.Title + _deviceCmDir;
					if (LibraryDirectory.Equals(encodeDir))
					{
						DisplayLog(AppUtil.GetMessage("MSG_OCM_DRIVE_SAME"));
						btnExport.Focus();
						System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("MSG_OCM_DRIVE_SAME"), 
							AppUtil.ApplicationName, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Information);
						return;
					}

					EnableScreen(false);
					DisplayLog(AppUtil.GetMessage("MSG_OCM_EXPORTING"));
					btnExport.Focus();
					string[] localFiles = new string[grdDeviceCM.RowsCount];
					string[] tempFiles = new string[grdDeviceCM.RowsCount];
					string[] encodedFiles = new string[grdDeviceCM.RowsCount];

					msgString = string.Empty;
					int nonNull = 0;
					for (int i = 0; i < grdDeviceCM.RowsCount - 1; i++)
					{
						if(_deviceCMData.CM.GetValue(i).ToString() != string.Empty)
						{
							localFiles[nonNull++] = LibraryDirectory + "/" +
								_deviceCMData.CM.GetValue(i).ToString();
						}
						else 
						{
							localFiles[nonNull++] = null;
							continue;
						}

						msgString = @"/" + string.Format(_encodedFileName, i+1);

						encodedFiles[i] = encodeDir + msgString;
						tempFiles[i] = tempDir + msgString;
					}

					#region Connect To Device

					if (!ConnectToDevice())
					{
						EnableScreen(true);
						return;
					}
					
					#endregion Connect To Device


					Directory.CreateDirectory(tempDir);


					//Start exporting

					int exportCount = 0;

					for (int i = 0; i < localFiles.Length; i++)
					{
						if(localFiles[i] == null)
						{
							continue;
						}
						AppUtil.DoEvents();
						if (!File.Exists(localFiles[i]))
						{
							DisplayLog(string.Format(AppUtil.GetMessage("ERR_OCM_FILE_NOT_FOUND"), localFiles[i]));
							btnExport.Focus();
							continue;
						}

						DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_EXPORTING_FILE"), localFiles[i], ""));
						btnExport.Focus();

						if (RiffMgr.EncodeWAV(localFiles[i], tempFiles[i]) <= 0)
						{
							DisplayLog(string.Format(AppUtil.GetMessage("ERR_OCM_CORRUPT_FILE"), localFiles[i]));
							btnExport.Focus();
							continue;
						}

						string errorStr = string.Empty;
						if (!SendFile(tempFiles[i], "", ref errorStr))
						{
							DisplayLog(localFiles[i] + " : " + errorStr);
							btnExport.Focus();
							File.Delete(tempFiles[i]);
							continue;
						}

						File.Delete(tempFiles[i]);

						exportCount ++;
					}

					DisplayLog(string.Format(AppUtil.GetMessage("MSG_OCM_EXPORTED"), exportCount.ToString()));
					btnExport.Focus();
					tmrEnableScreen.Start();

				}
				#endregion Send File

			}
			catch (Exception ex)
			{
				EnableScreen(true);
				HandleException(ex);
			}
		}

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

		private void tmrEnableScreen_Tick(object sender, EventArgs e)
		{
			EnableScreen(true);
			tmrEnableScreen.Stop();
		}
		#endregion

		#region Functions

		#region Initialize

		private void InitializeOriginalCmGrid()
		{
			lblDCM.Top = lblTitle.Bottom + 5;
			lblOCM.Top = lblTitle.Bottom + 5;

			grdOriginalCM.ContextMenuStyle = ContextMenuStyle.CellContextMenu;
			grdOriginalCM.ContextMenu = mnuOriginalCmCntxtMenu;
			mnuOCMBrowse.Click +=new EventHandler(mnuOCMBrowse_Click);
			mnuOCMDel.Click +=new EventHandler(mnuOCMDel_Click);
			if (mnuOriginalCmCntxtMenu.MenuItems.Contains(mnuOCMDel))
			{
				mnuOriginalCmCntxtMenu.MenuItems.Remove(mnuOCMDel);
			}
			lblOriginalCm.Top = lblTitle.Bottom + 5;
			grdOriginalCM.Top = lblOriginalCm.Bottom;
			grdOriginalCM.Height = (int)(this.Height / 100F * _gridHeightPercent);
			int btnTileSelectorYPos = grdOriginalCM.Top + (grdOriginalCM.Height)/2 - btnSelect.Height/2;
			btnSelect.Top = btnTileSelectorYPos;

			#region Initial Data Setting

			grdOriginalCM.AutoScroll = false;
			grdOriginalCM.RowsCount = 1;
			grdOriginalCM.ColumnsCount = 7;
			grdOriginalCM.FixedRows = _fixedRows;
			grdOriginalCM.FixedColumns = _fixedCols;
			grdOriginalCM.Selection.SelectionMode = GridSelectionMode.Row;

			grdOriginalCM.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdOriginalCM.Columns[0].Width = _gridHeightPercent;
			grdOriginalCM.Columns[1].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdOriginalCM.Columns[2].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdOriginalCM.Columns[3].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdOriginalCM.Columns[4].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdOriginalCM.Columns[5].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			grdOriginalCM.Columns[6].AutoSizeMode = SourceGrid2.AutoSizeMode.None;

			grdOriginalCM.Selection.EnableMultiSelection = true;
			
			#endregion Initial Data Setting

			#region Custom instance creation

			m_VisualProperties = new SourceGrid2.VisualModels.Common(false);
			m_VisualProperties1 = new SourceGrid2.VisualModels.Common(false);
			m_VisualProperties1.BackColor = Color.FromArgb(237, 243, 254);
			m_VisualProperties2 = new SourceGrid2.VisualModels.Common(false);
			m_VisualProperties2.TextAlignment = ContentAlignment.MiddleRight;
			m_VisualProperties3 = new SourceGrid2.VisualModels.Common(false);
			m_VisualProperties3.BackColor = Color.FromArgb(237, 243, 254);
			m_VisualProperties3.TextAlignment = ContentAlignment.MiddleRight;
			m_VisualProperties4 = new SourceGrid2.VisualModels.Common(false);
			m_VisualProperties5 = new SourceGrid2.VisualModels.Common(false);

			#endregion Custom instance creation

			#region VisualProperties Setting
			ColHeaderModel = new SourceGrid2.VisualModels.Header(false);
			ColHeaderModel.Font = new System.Drawing.Font(FontFamily.GenericSansSerif,8, FontStyle.Bold);
			ColHeaderModel.TextAlignment = ContentAlignment.MiddleLeft;
			ColHeaderModel1 = new SourceGrid2.VisualModels.Header(false);
			ColHeaderModel1.Font = new System.Drawing.Font(FontFamily.GenericSansSerif,8, FontStyle.Bold);
			ColHeaderModel1.TextAlignment = ContentAlignment.MiddleRight;
			ColHeaderModel2 = new SourceGrid2.VisualModels.Header(false);
			ColHeaderModel2.Font = new System.Drawing.Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
			ColHeaderModel2.TextAlignment = ContentAlignment.MiddleCenter;

			RowHeaderModel = new SourceGrid2.VisualModels.Header(false);
			RowHeaderModel.Font = new System.Drawing.Font(FontFamily.GenericSansSerif,8, FontStyle.Regular);
			RowHeaderModel.TextAlignment = ContentAlignment.MiddleCenter;

			#endregion VisualProperties Setting

			FixedWidthBehavior = new SourceGrid2.BehaviorModels.Resize(CellResizeMode.None);
			ColumnBehavior = new SourceGrid2.BehaviorModels.ColumnHeader(false, null, null, FixedWidthBehavior, null, null);
            
			BrowseLinkBehaviour = new OriginalCmCustomBehavior();
			BrowseLinkBehaviour.OriginalCmRef = this;

			m_CellEditor_CmName = SourceGrid2.Utility.CreateDataModel(typeof(string)); 
			
			// This determines the cell's edit behavior - in this case
			// we have an string that'll be edited with a StringEditorControl
			m_CellEditor_CmName .EditableMode = EditableMode.Focus|EditableMode.AnyKey|EditableMode.SingleClick;

			#region ColumnHeaders

			grdOriginalCM[0, 0]  = new SourceGrid2.Cells.Real.Header((object)AppUtil.GetMessage("ID_OCM_NO"),ColHeaderModel2, ColumnBehavior);
			grdOriginalCM[0, 0].Behaviors.Add(Unselectable.Default);
			grdOriginalCM[0, 1]  = new SourceGrid2.Cells.Real.Header((object)AppUtil.GetMessage("ID_OCM_ORIGINALCM"),ColHeaderModel, ColumnBehavior);
			grdOriginalCM[0, 1].ColumnSpan = 2;
			grdOriginalCM[0, 1].Behaviors.Add(Unselectable.Default);
			grdOriginalCM[0, 3]  = new SourceGrid2.Cells.Real.Header((object)AppUtil.GetMessage("ID_OCM_TIME"),ColHeaderModel1, ColumnBehavior);
			grdOriginalCM[0, 3].Behaviors.Add(Unselectable.Default);
			grdOriginalCM[0, 4]  = new SourceGrid2.Cells.Real.Header((object)AppUtil.GetMessage("ID_OCM_CHNL"),ColHeaderModel1, ColumnBehavior);
			grdOriginalCM[0, 4].Behaviors.Add(Unselectable.Default);
			grdOriginalCM[0, 5]  = new SourceGrid2.Cells.Real.Header((object)AppUtil.GetMessage("ID_OCM_SAMPFREQ"),ColHeaderModel1, ColumnBehavior);
			grdOriginalCM[0, 5].Behaviors.Add(Unselectable.Default);
			grdOriginalCM[0, 6]  = new SourceGrid2.Cells.Real.Header((object)AppUtil.GetMessage("ID_OCM_FORMAT"),ColHeaderModel1, ColumnBehavior);
			grdOriginalCM[0, 6].Behaviors.Add(Unselectable.Default);
			
			#endregion ColumnHeaders

			// Context menu initial removal
			if (mnuOriginalCmCntxtMenu.MenuItems.Contains(mnuDelete)) mnuOriginalCmCntxtMenu.MenuItems.Remove(mnuDelete);

			string backgroundFiles = AppUtil.GetFolderSettings().CMLib;
			DirectoryInfo cmDir = new DirectoryInfo(backgroundFiles);
			if (!cmDir.Exists)
			{
				System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("ERR_OCM_NO_LIB"),
													 AppUtil.ApplicationName,
													 MessageBoxButtons.OK,
													 MessageBoxIcon.Error);
				DisplayLog(AppUtil.GetMessage("ERR_OCM_NO_LIB"));
				if (mnuOriginalCmCntxtMenu.MenuItems.Contains(mnuBrowse)) mnuOriginalCmCntxtMenu.MenuItems.Remove(mnuBrowse);
				return;
			}

			FileInfo[] fInfo;
			fInfo = cmDir.GetFiles("**");
			string[] cmName = new string[fInfo.Length];
			int grdRow = 1;
			for (int i = 1; i < fInfo.Length + 2; i ++, grdRow ++)
			{
				if (i < fInfo.Length + 1)
				{
					if (!(fInfo[i-1].Extension.Equals(_cmFileExt) || fInfo[i-1].Extension.Equals(_cmEncodedFileExt)))
					{
						grdRow --;
						continue;
					}
					cmName[i - 1] = fInfo[i-1].Name;
					if (!WAVFileHeaderValidation(fInfo[i-1].FullName))
					{
						grdRow --;
						continue;
					}
				}
				grdOriginalCM.RowsCount +=1;

				#region RowHeaders

				if (i == fInfo.Length + 1)
				{
					grdOriginalCM[grdRow, 0]  = new SourceGrid2.Cells.Real.Header((object)"*", RowHeaderModel, FixedWidthBehavior);
				}
				else
				{
					grdOriginalCM[grdRow, 0]  = new SourceGrid2.Cells.Real.Header((object)grdRow, RowHeaderModel, FixedWidthBehavior);
				}
				grdOriginalCM[grdRow, 0].Behaviors.Add(BrowseLinkBehaviour);

				#endregion RowHeaders

				if (i == fInfo.Length + 1)
				{
					grdOriginalCM[grdRow, 1]  = new SourceGrid2.Cells.Real.Cell((object)"");
				}
				else
				{
					grdOriginalCM[grdRow, 1]  = new SourceGrid2.Cells.Real.Cell((object)cmName[i-1]);
				}
				grdOriginalCM[grdRow, 1].ColumnSpan = 2;
				grdOriginalCM[grdRow, 1].Behaviors.Add(BrowseLinkBehaviour);

				#region Initial Values

				if (i == fInfo.Length + 1)
				{
					grdOriginalCM[grdRow, 3]  = new SourceGrid2.Cells.Real.Cell((object)"");
				}
				else
				{
					int wPlayTime = RiffMgr.GetWAVPlayTime(fInfo[i-1].FullName);
					int wSecTime = (wPlayTime + _durationUnit/2) / _durationUnit;
					int wMinTime = wSecTime / 60;
					wSecTime = wSecTime % 60;
					string strPlayTime = string.Format("{0:00}{1} {2:00}{3}", 
						wMinTime, AppUtil.GetMessage("ID_STG_MINS"),
						wSecTime, AppUtil.GetMessage("ID_STG_SECS"));
					grdOriginalCM[grdRow, 3]  = new SourceGrid2.Cells.Real.Cell((object)strPlayTime);
				}
				grdOriginalCM[grdRow, 3].Behaviors.Add(BrowseLinkBehaviour);

				uint dataPos, wavePos, audioFormatPos, waveDataLengthPos, 
					byteRatePos, ulawByteRatePos, frequencyPos,
					nChannlesPos, riffReturn;
				dataPos = 0;wavePos = 0; audioFormatPos = 0; waveDataLengthPos = 0; 
				byteRatePos = 0; ulawByteRatePos = 0; frequencyPos = 0;
				nChannlesPos = 0; riffReturn = 0;

				if (i != fInfo.Length + 1)
				{
					RiffMgr.GetRiffInfo(fInfo[i-1].FullName, 
										ref wavePos, 
										ref dataPos, 
										ref nChannlesPos, 
										ref riffReturn, 
										ref ulawByteRatePos, 
										ref byteRatePos, 
										ref audioFormatPos, 
										ref waveDataLengthPos, 
										ref frequencyPos);
				}

				if (i == fInfo.Length + 1)
				{
					grdOriginalCM[grdRow, 4]  = new SourceGrid2.Cells.Real.Cell(string.Empty);
				}
				else
				{
					grdOriginalCM[grdRow, 4]  = new SourceGrid2.Cells.Real.Cell(nChannlesPos);
				}
				grdOriginalCM[grdRow, 4].Behaviors.Add(BrowseLinkBehaviour);

				if (i == fInfo.Length + 1)
				{
					grdOriginalCM[grdRow, 5]  = new SourceGrid2.Cells.Real.Cell(string.Empty);
				}
				else
				{
					float sampFreq = (float) frequencyPos/_sampleFreqUnit;
					string strSampFreq = string.Format("{0}{1}", sampFreq, _sampleFreqUnitSuffix);
					grdOriginalCM[grdRow, 5] = new SourceGrid2.Cells.Real.Cell(strSampFreq);
				}
				grdOriginalCM[grdRow, 5].Behaviors.Add(BrowseLinkBehaviour);

				if (i == fInfo.Length + 1)
				{
					grdOriginalCM[grdRow, 6]  = new SourceGrid2.Cells.Real.Cell(string.Empty);
				}
				else if (audioFormatPos == _format1)
				{
					grdOriginalCM[grdRow, 6]  = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_OCM_LPC"));
				}
				else if (audioFormatPos == _format2)
				{
					grdOriginalCM[grdRow, 6]  = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_OCM_ULAW"));
				}
				else 
				{
					grdOriginalCM[grdRow, 6]  = new SourceGrid2.Cells.Real.Cell(string.Empty);
				}
				
				#endregion Initial Values

				grdOriginalCM[grdRow, 6].Behaviors.Add(BrowseLinkBehaviour);

				#region Visual Properties

				if (grdRow % 2 == 1)
				{
					grdOriginalCM[grdRow, 1].VisualModel = m_VisualProperties;
					grdOriginalCM[grdRow, 3].VisualModel = m_VisualProperties2;
					grdOriginalCM[grdRow, 4].VisualModel = m_VisualProperties2;
					grdOriginalCM[grdRow, 5].VisualModel = m_VisualProperties2;
					grdOriginalCM[grdRow, 6].VisualModel = m_VisualProperties;
				}
				else
				{
					grdOriginalCM[grdRow, 1].VisualModel = m_VisualProperties1;
					grdOriginalCM[grdRow, 3].VisualModel = m_VisualProperties3;
					grdOriginalCM[grdRow, 4].VisualModel = m_VisualProperties3;
					grdOriginalCM[grdRow, 5].VisualModel = m_VisualProperties3;
					grdOriginalCM[grdRow, 6].VisualModel = m_VisualProperties1;
				}

				#endregion Visual Properties

			}
			ResizeOCMColumns();
			SelectGridRow(ref grdOriginalCM, 1);

		}

		private void InitializeDriveTiles()
		{
			driveTiles.Top = grdOriginalCM.Bottom + _gridTileGap;
			btnExport.Top = driveTiles.Bottom + _exportTileGap;
			btnImport.Top = driveTiles.Bottom + _exportTileGap;

			driveTiles.Title = "";
			driveTiles.SelectedColor = Color.FromArgb(230,230,230);
			driveTiles.NormalColor = Color.FromArgb(230,230,230);
			driveTiles.ItemWidth = 150;
			driveTiles.ItemSelectionColor = System.Drawing.Color.Cornsilk;
			driveTiles.ItemHorverColor = System.Drawing.Color.White;

			ArrayList driveList = AppUtil.GetDriveList();
			TileListItem tileListItem;

			bool skipRoot = true;
			foreach (DriveInfo drive in driveList)
			{
				if (skipRoot)
				{
					skipRoot = false;
					continue;
				}
				tileListItem = new TileListItem();
				tileListItem.Title = drive.Letter;
				tileListItem.Description = drive.Name;
				tileListItem.Footer = string.Empty;
				driveTiles.Add(tileListItem);
			}

			if (driveTiles[0] != null)
			{
				driveTiles[0].Selected = true;
			}

			driveTiles.Focus();
			driveTiles.Select();
			driveTiles.Refresh();
		}

		private void InitializeOutputList()
		{
			lstLog.ContextMenu = mnuOutput;
			lstLog.Height = (int)(this.Height / 100F * _listHeightPercent);
		}

		#endregion Initialization

		private bool WAVFileHeaderValidation(string selectedFilePath)
		{
			bool returnStatus = true;
			
			uint dataPos, wavePos, audioFormatPos, waveDataLengthPos, 
				byteRatePos, ulawByteRatePos, frequencyPos,
				nChannlesPos, riffReturn;
			dataPos = 0;wavePos = 0; audioFormatPos = 0; waveDataLengthPos = 0; 
			byteRatePos = 0; ulawByteRatePos = 0; frequencyPos = 0;
			nChannlesPos = 0; riffReturn = 0;

			if (RiffMgr.GetRiffInfo(selectedFilePath, ref wavePos, ref dataPos, ref nChannlesPos, 
				ref riffReturn, ref ulawByteRatePos, ref byteRatePos, 
				ref audioFormatPos, ref waveDataLengthPos, ref frequencyPos) <= 0)
			{
				DisplayLog(string.Format(AppUtil.GetMessage("ERR_FILE_INFO_READ_FAILED"), selectedFilePath));
				returnStatus = false;
			}

			if (!_sampleFreq1.Equals((float) frequencyPos/_sampleFreqUnit) || 
				(!_chNum1.Equals((int)nChannlesPos)) || (!_format1.Equals((int)audioFormatPos)))
			{
				if (!_sampleFreq1.Equals((float) frequencyPos/_sampleFreqUnit) || 
					(!_chNum1.Equals((int)nChannlesPos)) || (!_format2.Equals((int)audioFormatPos)))
				{
					if (!_sampleFreq2.Equals((float) frequencyPos/_sampleFreqUnit) || 
						(!_chNum1.Equals((int)nChannlesPos)) || (!_format1.Equals((int)audioFormatPos)))
					{
						if (!_sampleFreq2.Equals((float) frequencyPos/_sampleFreqUnit) || 
							(!_chNum1.Equals((int)nChannlesPos)) || (!_format2.Equals((int)audioFormatPos)))
						{
							if (!_sampleFreq2.Equals((float) frequencyPos/_sampleFreqUnit) || 
								(!_chNum2.Equals((int)nChannlesPos)) || (!_format1.Equals((int)audioFormatPos)))
							{
								if (!_sampleFreq2.Equals((float) frequencyPos/_sampleFreqUnit) || 
									(!_chNum2.Equals((int)nChannlesPos)) || (!_format2.Equals((int)audioFormatPos)))
								{
									DisplayLog(string.Format(AppUtil.GetMessage("ERR_OCM_CORRUPT_FILE"), selectedFilePath));
									returnStatus = false;
								}
							}
						}
					}
				}
			}
			return returnStatus;
		}

		private CMFile GetCMFile()
		{
			CMFile cmFile = AppUtil.GetActiveProject().GetCMListFile();
			cmFile.Refresh();
			return cmFile;
		}
		private bool FillCmList(ref CMFile cmFile)
		{
			bool rVal = true;
			int startCmLoop, endCmLoop;

			endCmLoop = _deviceCMRowCount; 
			startCmLoop = 1;

			
			for (int j = startCmLoop; j <= endCmLoop && rVal !=false; j++) 
			{
				rVal = cmFile.CMList.DeleteValue(_cmCategory, string.Format(_cmKey, j));
				rVal = cmFile.CMList.AddValue(_cmCategory, string.Format(_cmKey, j), _deviceCMData.CM.GetValue(j-startCmLoop).ToString());
				if (!rVal)
					break;
			}

			if (!rVal)
				return rVal;

			rVal = cmFile.CMList.ModifyValue(_cmCategory, _cmCountKey, _deviceCMRowCount.ToString());
			if (!rVal)
				return rVal;

			return rVal;
		}

		private void AddEmptyLastRow() 
		{
			grdOriginalCM.RowsCount += 1;
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 0] = new SourceGrid2.Cells.Real.Header((object)"*", RowHeaderModel, FixedWidthBehavior);
			grdOriginalCM[grdOriginalCM.RowsCount - 2, 0].Value = grdOriginalCM.RowsCount - 2;

			grdOriginalCM[grdOriginalCM.RowsCount - 1, 0].Behaviors.Add(BrowseLinkBehaviour);
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 1] = new SourceGrid2.Cells.Real.Cell((object)"");
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 1].ColumnSpan = 2;
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 1].Behaviors.Add(BrowseLinkBehaviour);

			//Set Emptynull value before adding to the datagrid
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 3] = new SourceGrid2.Cells.Real.Cell((object)"");
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 3].Behaviors.Add(BrowseLinkBehaviour);
			
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 4] = new SourceGrid2.Cells.Real.Cell((object)"");
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 4].Behaviors.Add(BrowseLinkBehaviour);
			
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 5] = new SourceGrid2.Cells.Real.Cell((object)"");
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 5].Behaviors.Add(BrowseLinkBehaviour);
			
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 6] = new SourceGrid2.Cells.Real.Cell((object)"");
			grdOriginalCM[grdOriginalCM.RowsCount - 1, 6].Behaviors.Add(BrowseLinkBehaviour);

			if (grdOriginalCM.RowsCount % 2 == 0) //row even of last row index is odd
			{
				grdOriginalCM[grdOriginalCM.RowsCount - 1, 1].VisualModel = m_VisualProperties;
				grdOriginalCM[grdOriginalCM.RowsCount - 1, 3].VisualModel = m_VisualProperties2;
				grdOriginalCM[grdOriginalCM.RowsCount - 1, 4].VisualModel = m_VisualProperties2;
				grdOriginalCM[grdOriginalCM.RowsCount - 1, 5].VisualModel = m_VisualProperties2;
				grdOriginalCM[grdOriginalCM.RowsCount - 1, 6].VisualModel = m_VisualProperties;
			}
			else
			{
				grdOriginalCM[grdOriginalCM.RowsCount - 1, 1].VisualModel = m_VisualProperties1;
				grdOriginalCM[grdOriginalCM.RowsCount - 1, 3].VisualModel = m_VisualProperties3;
				grdOriginalCM[grdOriginalCM.RowsCount - 1, 4].VisualModel = m_VisualProperties3;
				grdOriginalCM[grdOriginalCM.RowsCount - 1, 5].VisualModel = m_VisualProperties3;
				grdOriginalCM[grdOriginalCM.RowsCount - 1, 6].VisualModel = m_VisualProperties1;
			}
		}

		/// <summary>
		/// Enables or disables the screen controls and the main form menus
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

			for(int i=0; i<this.Controls.Count ;i++)
			{
				if (!this.Controls[i].Equals(lstLog))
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
				driveTiles.Enabled = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// Log display and menu item handling
		/// </summary>
		private void DisplayLog(object itemToBeLogged)
		{
			//Enables the "&Clear" option to display
			if (!mnuOutput.MenuItems.Contains(mnuClearOutput))
			{
				mnuOutput.MenuItems.Add(mnuClearOutput);
			}
			
			int displayLength = lstLog.Height/lstLog.ItemHeight;


			lstLog.Items.Add(itemToBeLogged);
			if (lstLog.TopIndex < lstLog.Items.Count - displayLength)
			{
				lstLog.TopIndex += 1; 
			}
		}

		private void ResizeOCMColumns()
		{
			if (grdOriginalCM.Rows[1].Height * grdOriginalCM.RowsCount < grdOriginalCM.Height)
			{
				grdOriginalCM.Columns[1].Width = (grdOriginalCM.Width - 53) * 45 / 100;
				grdOriginalCM.Columns[2].Width = (grdOriginalCM.Width - 53) * 12 / 100;
				grdOriginalCM.Columns[3].Width = (grdOriginalCM.Width - 53) * 20 / 100;
				grdOriginalCM.Columns[4].Width = (grdOriginalCM.Width - 53) * 26 / 100;
				grdOriginalCM.Columns[5].Width = (grdOriginalCM.Width - 53) * 32 / 100;
				grdOriginalCM.Columns[6].Width = (grdOriginalCM.Width - 53) * 23 / 100;
			}
			else 
			{
				grdOriginalCM.Columns[1].Width = (grdOriginalCM.Width - 73) * 45 / 100;
				grdOriginalCM.Columns[2].Width = (grdOriginalCM.Width - 73) * 12 / 100;
				grdOriginalCM.Columns[3].Width = (grdOriginalCM.Width - 73) * 20 / 100;
				grdOriginalCM.Columns[4].Width = (grdOriginalCM.Width - 73) * 26 / 100;
				grdOriginalCM.Columns[5].Width = (grdOriginalCM.Width - 73) * 32 / 100;
				grdOriginalCM.Columns[6].Width = (grdOriginalCM.Width - 73) * 23 / 100;
			}
		}

		private void ResizeDCMColumns()
		{
			grdDeviceCM.Columns[1].Width = (grdDeviceCM.Width - 69) * 56 / 100;
			grdDeviceCM.Columns[2].Width = (grdDeviceCM.Width - 69) * 25 / 100;
			grdDeviceCM.Columns[3].Width = (grdDeviceCM.Width - 69) * 36 / 100;
			grdDeviceCM.Columns[4].Width = (grdDeviceCM.Width - 69) * 23 / 100;
			
		}

		private void OriginalCm_Resize(object sender, EventArgs e)
		{
			try
			{
				lblOCM.Top = lblTitle.Bottom + 5;
				grdOriginalCM.Top = lblOCM.Bottom;
				grdOriginalCM.Height = (int)(this.Height / 100F * _gridHeightPercent);
				int btnTileSelectorYPos = grdOriginalCM.Top + (grdOriginalCM.Height)/2 - btnSelect.Height/2;
				btnSelect.Top = btnTileSelectorYPos;
				grdOriginalCM.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
				grdOriginalCM.Columns[0].Width = _gridHeightPercent;
				grdOriginalCM.Columns[1].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
				grdOriginalCM.Columns[2].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
				grdOriginalCM.Columns[3].AutoSizeMode = SourceGrid2.AutoSizeMode.None;

				lblDCM.Top = lblTitle.Bottom + 5;
				grdDeviceCM.Top = lblDCM.Bottom;
				grdDeviceCM.Height = (int)(this.Height / 100F * _gridHeightPercent);
				grdDeviceCM.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
				grdDeviceCM.Columns[0].Width = _gridHeightPercent;
				grdDeviceCM.Columns[1].Width = (grdDeviceCM.Width - 60) * 50 / 100;
				grdDeviceCM.Columns[2].Width = (grdDeviceCM.Width - 60) * 50 / 100;
				grdDeviceCM.Columns[1].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
				grdDeviceCM.Columns[2].AutoSizeMode = SourceGrid2.AutoSizeMode.None;

				driveTiles.Top = grdOriginalCM.Bottom + _gridTileGap;
				btnExport.Top = driveTiles.Bottom + _exportTileGap;

				lstLog.Height = (int)(this.Height / 100F * _listHeightPercent);
			}
			catch (Exception ex)
			{
				HandleException(ex);
			}
		}

		internal void SelectGridRow(ref GridVirtual gridRef, int rowIndex)
		{
			gridRef.Selection.Clear();

			if (gridRef.RowsCount > 1)
			{
				gridRef.Rows[rowIndex].Focus();
				gridRef.Rows[rowIndex].Select = true;
			}
		}

		internal void SelectGridRow(ref Grid gridRef, int rowIndex)
		{
			gridRef.Selection.Clear();

			if (gridRef.RowsCount > 1)
			{
				gridRef.Rows[rowIndex].Focus();
				gridRef.Rows[rowIndex].Select = true;
			}
		}

		internal void SetDirty(bool dirtyStatus)
		{
			DirtyForm = dirtyStatus;
			if (DirtyForm)
			{
				AppUtil.GetMainForm().HasProjectChanged = true;
			}
		}

		#region Exception Handler

		/// <summary>
		/// The exception handler. 
		/// </summary>		
		internal void HandleException(Exception ex)
		{
			ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.File, ex);
			ErrorLogger.ErrorLog.Show(ErrorLogger.LogType.File, ex);
		}

		#endregion Exception Handler

		#endregion Functions
		#region Additions

		internal void BrowseCmFiles()
		{
			OpenFileDialog fOpen = new OpenFileDialog();
			fOpen.Title = AppUtil.GetMessage("ID_OCM_CM_SELECT_TITLE");
			fOpen.Filter = AppUtil.GetMessage("ID_AUDIOFILE_FILTER");

			if(_cmDialogInitialDir != string.Empty)
			{
				fOpen.InitialDirectory = _cmDialogInitialDir;
				fOpen.RestoreDirectory = true;
			}

			DialogResult dlgResult = fOpen.ShowDialog();
			if (dlgResult == DialogResult.Cancel)
			{
				return;
			}
			string selectedFilePath = fOpen.FileName;
			
			_cmDialogInitialDir = selectedFilePath.Substring(0, selectedFilePath.LastIndexOf(@"/"));
			
			string selectedFileName;

			string backgroundFiles = AppUtil.GetFolderSettings().CMLib;

			selectedFileName = selectedFilePath.Substring(selectedFilePath.LastIndexOf(@"/"));
			string cmBrowseFileName = backgroundFiles + selectedFileName;

			if (!WAVFileHeaderValidation(selectedFilePath))
			{
				return;
			}
			
			#region Validation

			if (File.Exists(cmBrowseFileName))
			{
				System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("MSG_OCM_FILE_EXISTS"),
													 AppUtil.ApplicationName, 
													 MessageBoxButtons.OK,
													 MessageBoxIcon.Information);
				return;
			}

			#endregion Validation

			try
			{
				File.Copy(selectedFilePath, cmBrowseFileName);
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(string.Format(AppUtil.GetMessage("MSG_OCM_LIB_FULL"), selectedFilePath),
													 AppUtil.ApplicationName, 
													 MessageBoxButtons.OK, 
													 MessageBoxIcon.Information);
				DisplayLog(AppUtil.GetMessage("MSG_OCM_LIB_FULL"));
				SelectGridRow(ref grdOriginalCM, grdOriginalCM.Selection.SelectedRows[0].Index);
				return;
			}
			
			//Delete to move index

			if (!DeleteCmFromLibrary(false))
			{
				return;
			}

			#region DataAdding

			int currentIndex = grdOriginalCM.Selection.SelectedRows[0].Index;
			int startIndex = selectedFilePath.LastIndexOf(@"/") + 1;
			string cmName = selectedFilePath.Substring(startIndex);
			grdOriginalCM[currentIndex, 1].Value = cmName;

			#region PlayTime

			int wPlayTime = RiffMgr.GetWAVPlayTime(selectedFilePath);
			int wSecTime = (wPlayTime + _durationUnit/2) / _durationUnit;
			int wMinTime = wSecTime / 60;
			wSecTime = wSecTime % 60;
			string strPlayTime = string.Format("{0:00}{1} {2:00}{3}", 
				wMinTime, AppUtil.GetMessage("ID_STG_MINS"),
				wSecTime, AppUtil.GetMessage("ID_STG_SECS"));
			grdOriginalCM[currentIndex, 3].Value = strPlayTime;
			uint dataPos, wavePos, audioFormatPos, waveDataLengthPos, 
				byteRatePos, ulawByteRatePos, frequencyPos,
				nChannlesPos, riffReturn;
			dataPos = 0;wavePos = 0; audioFormatPos = 0; waveDataLengthPos = 0; 
			byteRatePos = 0; ulawByteRatePos = 0; frequencyPos = 0;
			nChannlesPos = 0; riffReturn = 0;
			RiffMgr.GetRiffInfo(selectedFilePath, 
								ref wavePos, 
								ref dataPos, 
								ref nChannlesPos, 
								ref riffReturn, 
								ref ulawByteRatePos, 
								ref byteRatePos, 
								ref audioFormatPos, 
								ref waveDataLengthPos, 
								ref frequencyPos);
			grdOriginalCM[currentIndex, 4].Value = nChannlesPos;
			float sampFreq = (float) frequencyPos/_sampleFreqUnit;
			string strSampFreq = string.Format("{0}{1}", sampFreq, _sampleFreqUnitSuffix);
			grdOriginalCM[currentIndex, 5].Value = strSampFreq;
			
			if (audioFormatPos == _format1)
			{
				grdOriginalCM[currentIndex, 6].Value = AppUtil.GetMessage("ID_OCM_LPC");
			}
			else if (audioFormatPos == _format2)
			{
				grdOriginalCM[currentIndex, 6].Value = AppUtil.GetMessage("ID_OCM_ULAW");
			}
			else 
			{
				grdOriginalCM[currentIndex, 6].Value = string.Empty;
			}

			#endregion PlayTime

			#region Visual Properties

			if (currentIndex % 2 == 1)
			{
				grdOriginalCM[currentIndex, 1].VisualModel = m_VisualProperties;
				grdOriginalCM[currentIndex, 3].VisualModel = m_VisualProperties2;
				grdOriginalCM[currentIndex, 4].VisualModel = m_VisualProperties2;
				grdOriginalCM[currentIndex, 5].VisualModel = m_VisualProperties2;
				grdOriginalCM[currentIndex, 6].VisualModel = m_VisualProperties;
			}
			else
			{
				grdOriginalCM[currentIndex, 1].VisualModel = m_VisualProperties1;
				grdOriginalCM[currentIndex, 3].VisualModel = m_VisualProperties3;
				grdOriginalCM[currentIndex, 4].VisualModel = m_VisualProperties3;
				grdOriginalCM[currentIndex, 5].VisualModel = m_VisualProperties3;
				grdOriginalCM[currentIndex, 6].VisualModel = m_VisualProperties1;
			}

			SelectGridRow(ref grdOriginalCM, currentIndex);
			
			#endregion Visual Properties

			if (currentIndex == grdOriginalCM.RowsCount - 1)
			{
				AddEmptyLastRow();
			}

			#endregion DataAdding
		}
		#endregion Additions

		#region DeviceCmGrid Elements
	
		private class CellColumnTemplate : SourceGrid2.Cells.Virtual.ColumnHeader
		{
			private string m_Caption;

			public CellColumnTemplate(string p_Caption) 
			{
				m_Caption = p_Caption;
				Behaviors.Add(new SourceGrid2.BehaviorModels.Button());
				Behaviors.Add(new SourceGrid2.BehaviorModels.Resize(SourceGrid2.CellResizeMode.None));
				Behaviors.Add(Unselectable.Default);
				this.TextAlignment=ContentAlignment.MiddleCenter;
				this.Font = new System.Drawing.Font("Microsoft Sans Serif",8,FontStyle.Bold);
			}

			public override object GetValue(Position p_Position)
			{
				return m_Caption;
			}

			public override void SetValue(Position p_Position, object p_Value)
			{
				throw new ApplicationException("Not Implemented");
			}

			public override SourceGrid2.SortStatus GetSortStatus(Position p_Position)
			{
				// disable sorting
				return new SourceGrid2.SortStatus(GridSortMode.None, false);
			}

			public override void SetSortMode(Position p_Position, GridSortMode p_Mode)
			{
				// Sorting is disabled
			}
		}

		private class CellDataTemplate : SourceGrid2.Cells.Virtual.CellVirtual
		{
			OriginalCM _OCMRef;
			public OriginalCM OCMRef 
			{
				set 
				{
					_OCMRef = value;
				}
			}

			private Array m_Rows;
			private Type m_Type;
	        
			public CellDataTemplate(Array p_Rows, Type p_Type)
			{
				m_Rows = p_Rows;
				DataModel = SourceGrid2.Utility.CreateDataModel(p_Type);
				m_Type = p_Type;
			}

			public override object GetValue(Position p_Position)
			{
				string cellValue = m_Rows.GetValue(p_Position.Row - base.Grid.FixedRows).ToString();

				if (m_Type == typeof (string)) 
				{
					return cellValue;
				}
				else if (m_Type == typeof (Double))
				{
					return Double.Parse(cellValue, CultureInfo.InvariantCulture.NumberFormat);
				}
				else if (m_Type == typeof (int))
				{
					return int.Parse(cellValue, CultureInfo.InvariantCulture.NumberFormat);
				}
				else if (m_Type == typeof (DateTime))
				{
					return DateTime.Parse(cellValue, CultureInfo.InvariantCulture.NumberFormat);
				}
				else 
				{
					throw new ApplicationException("Type not supported");
				}
			}

			public override void SetValue(Position p_Position, object p_Value)
			{
				string cellValue;
				if (m_Type == typeof (string)) 
				{
					cellValue = (string) p_Value;
				}
				else if (m_Type == typeof (Double))
				{
					cellValue = ((Double) p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
				}
				else if (m_Type == typeof (int))
				{
					cellValue = ((int) p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
				}
				else if (m_Type == typeof (DateTime))
				{
					cellValue = ((DateTime) p_Value).ToString(CultureInfo.InvariantCulture.NumberFormat);
				}
				else 
				{
					throw new ApplicationException("Type not supported");
				}
				m_Rows.SetValue(cellValue, p_Position.Row - base.Grid.FixedRows);
				this.OnValueChanged(new PositionEventArgs(p_Position, this));
			}

			#region Additional Property Handler

			public override void OnClick(PositionEventArgs e)
			{
				base.OnClick(e);
			}

			public override void OnKeyDown(PositionKeyEventArgs e)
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
						int selectedIndex = this.Grid.RowsCount - 1;
						this.Grid.Selection.Clear();
						this.Grid.Rows[selectedIndex].Focus();
						this.Grid.Rows[selectedIndex].Select = true;
					}
					else if (e.KeyEventArgs.KeyCode == Keys.Delete)
					{
						bool rowsHasFiles = false;
						if (_OCMRef.DeviceCmContextMenu.MenuItems.Contains(_OCMRef.DeviceCmDeleteMenuItem))
						{
							_OCMRef.DeviceCmContextMenu.MenuItems.Remove(_OCMRef.DeviceCmDeleteMenuItem);
						}
						for (int i = 0; i < this.Grid.Selection.SelectedRows.Length; i++)	
						{					
							int rowIndex = this.Grid.Selection.SelectedRows[i].Index - 1;

							if (rowIndex < 0) 
							{
								continue;
							}
							if (_OCMRef.DCMData.CM.GetValue(rowIndex).ToString() != string.Empty)
							{
								rowsHasFiles = true;
								break;
							}
						}

						if (rowsHasFiles)
						{
							_OCMRef.DeviceCmContextMenu.MenuItems.Add(_OCMRef.DeviceCmDeleteMenuItem);
							_OCMRef.DeleteFromCmList();
						}
					}
				}
				catch (Exception ex)
				{
					_OCMRef.HandleException(ex);
				}
			}


			#endregion Additional Property handler
		}

		private void grdDeviceCM_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
		{

			try
			{
				if (e.Position.Row == 0)
				{
					e.Cell = _deviceCMColHeader[e.Position.Column];
					return;
				}
				e.Cell = _deviceCMColData[e.Position.Column];
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

		#endregion DeviceCmGrid elements
	}
}
