/*
 * Loads device settings from a setup file and a key file into one SettingsScreenData snapshot,
 * shows them in five SourceGrid2 grids, and writes the grid contents back to both files on save.
 * The system operation, control output and reproduction grids are real grids of combo and numeric
 * cells. Their display text is mapped to and from the byte codes held by _setupFile. The control
 * input and function key grids are virtual grids: their column templates read and write the
 * parallel arrays inside _settingsData directly, so code that changes those arrays only needs to
 * refresh the grid. Row edits go through a modal StartNumberEdit dialog, and paste copies rows out
 * of _clipboardData into empty rows. Edits that change data call SetDirty, and the selection
 * handlers keep the context menus and the main form's edit menus in step with what is selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using SourceGrid2;
using SourceLibrary;
using FileManager;
using Framework.Controls;
using ErrorLogger;
namespace TORNEVAN
{
	/// <summary>
	/// Summary description for Settings.
	/// </summary>
	public partial class Settings : CommonForm
	{	
		//external constants for configuration
		private const string _playlistPrefix = "";
		
		//internal constants for window configuration
		private const int _setupFixedRows = 0;
		/// <summary>
		/// The three setup grids have no fixed rows or columns. _setupFixedRows (0) is also used
		/// elsewhere as a plain zero: as the first selected-row index in the edit handler, as the
		/// header-row bound in the shortcut handlers, and as the Substring start in GetMinsAndSecs.
		/// </summary>
		private const int _setupFixedCols = 0;
		/// <summary>
		/// The control input and function key grids keep grid row 0 as a column header, so every
		/// array slot is the grid row minus one. For example, grid row 5 reads and writes slot 4 of
		/// each KeyFileData array.
		/// </summary>
		private const int _keyFixedRows = 1;
		private const int _keyFixedCols = 0;
		/// <summary>
		/// The system operation grid is four rows of label plus value, and the value is always read
		/// from column 1.
		/// </summary>
		private const int _systemOperationRowCount = 4;
		private const int _systemOperationColCount = 2;
		/// <summary>
		/// Control output columns are: label, minutes value, minutes label, seconds value, seconds
		/// label. Combo rows span columns 1 to 4, so their text is still read from column 1.
		/// </summary>
		private const int _controlOutputRowCount = 6;
		private const int _controlOutputColCount = 5;
		/// <summary>
		/// The reproduction grid is five label/value rows: external level, priority order, fade in,
		/// fade out and mixing level.
		/// </summary>
		private const int _reproductionRowCount = 5;
		private const int _reproductionColCount = 2;
		/// <summary>
		/// Both key grids use seven columns: number, playlist, repeat mode, repeat frequency,
		/// interrupt time, shuffle and emergency. These are bound in that order by
		/// InitializeControlInput and InitializeFunctionKey.
		/// </summary>
		private const int _controlInputColCount = 7;
		private const int _functionKeyColCount = 7;
		/// <summary>
		/// The function key table always has four data rows, giving five grid rows including the
		/// header. Load and save both loop exactly this many times.
		/// </summary>
		private const int _functionKeyRowCount = 4;
		/// <summary>
		/// These are the 1-based rows that may hold the special control-input entries: fade 11,
		/// record 12, delete 13, stop-2 14 and stop-1 15. Code compares them with rowIndex+1, or
		/// subtracts 1 to compare with a zero-based slot. For example, stop-1 lives in array slot
		/// 14.
		/// </summary>
		private const int _delControlIPRow = 13;
		private const int _recControlIPRow = 12;
		private const int _stop1ControlIPRow = 15;
		private const int _stop2ControlIPRow = 14;
		private const int _fadeControlIPRow = 11;

		//internal constants for number limits
		private const int _repWtTimeMin = 0;
		/// <summary>
		/// The repeat-wait combo lists 0 to 99 in steps of 1, which is 100 entries.
		/// InitializeControlOutput stores them in an array sized by _mixingLevelMax (100), so both
		/// values must stay equal for the loop to fit.
		/// </summary>
		private const int _repWtTimeMax = 99;
		private const int _repWtTimeStep = 1;
		/// <summary>
		/// Sync output minutes run 0 to 60 and seconds 0 to 59. _syncOPTimeMinMax (60) also serves
		/// as seconds-per-minute in every total-seconds conversion: 2 min 15 s is saved as 135, and
		/// 135 reads back as 135/60 = 2 and 135%60 = 15.
		/// </summary>
		private const int _syncOPTimeMinMin = 0;
		private const int _syncOPTimeSecMin = 0;
		private const int _syncOPTimeMinMax = 60;
		private const int _syncOPTimeSecMax = 59;
		private const int _syncOPTimeMinStep = 1;
		private const int _syncOPTimeSecStep = 1;
		/// <summary>
		/// The priority row offers six orderings of AUX, CM and BGM joined by "&gt;". The display
		/// strings are rebuilt from messages on both load and save, so their text must match
		/// exactly for the mapping to work.
		/// </summary>
		private const int _repPriorityLevelCount = 6;
		private const string _repPriorityLevelSeperator = ">";
		private const int _fadeLevelMin = 0;
		private const int _fadeLevelMax = 4;
		private const int _fadeLevelStep = 1;
		private const int _fadeInMin = 0;
		private const int _fadeInMax = 10;
		private const int _fadeInStep = 1;
		private const int _fadeInDef = 0;
		private const int _fadeWaitMin = 0;
		private const int _fadeWaitMax = 9;
		private const int _fadeWaitStep = 1;
		private const int _fadeOutMin = 0;
		private const int _fadeOutMax = 10;
		private const int _fadeOutStep=1;
		private const int _fadeOutDef = 0;
		private const int _bgmLevel7Min = 1;
		private const int _bgmLevel7Max = 80;
		private const int _bgmLevel7Step = 1;
		private const int _cmLevel7Min = 1;
		private const int _cmLevel7Max = 80;
		private const int _cmLevel7Step = 1;
		private const int _extInputLevelMin = 0;
		private const int _extInputLevelMax = 9;
		private const int _extInputLevelStep = 1;
		private const int _extIPLevelMin = 0;
		private const int _extIPLevelMax = 9;
		private const int _extIPLevelStep = 1;
		/// <summary>
		/// The priority sound source is stored as file codes 2 to 7. Code 5 is written on save when
		/// the cell text matches no ordering.
		/// </summary>
		private const int _prioritySoundSourceMin = 2;
		private const int _prioritySoundSourceMax = 7;
		private const int _prioritySoundSourceDef = 5;
		/// <summary>
		/// Fade in and fade out are offered as 0 to 10 seconds. On load, a file value outside this
		/// range is shown as 0 seconds.
		/// </summary>
		private const int _fadeInOutMin = 0;
		private const int _fadeInOutMax = 10;
		private const int _fadeInOutStep = 1;
		/// <summary>
		/// Mixing level is offered as 0% to 100% in steps of 10 and stored in the file divided by
		/// the step. For example, 70% is saved as 7 and 7 is shown as 70%.
		/// </summary>
		private const int _mixingLevelMin = 0;
		private const int _mixingLevelMax = 100;
		private const int _mixingLevelStep = 10;
		
		//external constants for display formats
		private const string _percentage = "%";
		/// <summary>
		/// Playlist numbers read from the key file are zero-padded to three digits, so 7 becomes
		/// "007". Paste and save treat any PLName that is not none, empty or a special entry as
		/// such a number and pass it to int.Parse.
		/// </summary>
		private const string _playlistFormat = "{0:000}";
		/// <summary>
		/// This is the text shown for a row with no assignment. On save, this text and the empty
		/// string both become FileManagerUtil.None. Paste and selection logic treat only the empty
		/// string as a free row.
		/// </summary>
		private string _noneDisplay = "----------";
		/// <summary>
		/// The interrupt time layout is two-digit minutes, minutes label, one space, two-digit
		/// seconds, seconds label. GetMinsAndSecs finds its fields by position in exactly this
		/// layout.
		/// </summary>
		private const string _timeFormat = "{0:00}{1} {2:00}{3}";
				
		//external constants for automation
		private const int _minNullVal = -1;
		
		/// <summary>
		/// These values are handed to CopyToClipboard by the cut, copy and delete handlers of both
		/// key grids, to say which of the three was chosen.
		/// </summary>
		private enum GRIDUPDATEMODE
		{
			UPDATEMODE_COPY,
			UPDATEMODE_CUT,
			UPDATEMODE_DEL
		}
		/// <summary>
		/// The real grids hold fixed settings whose cells are created one by one in the Initialize
		/// methods.
		/// </summary>
		private SourceGrid2.Grid grdSystemOperation;
		private SourceGrid2.Grid grdControlOutput;
		/// <summary>
		/// The virtual grids hold no cells of their own. They get cells on demand from the column
		/// templates, which are backed by the _settingsData arrays.
		/// </summary>
		private SourceGrid2.GridVirtual grdControlInput;
		private SourceGrid2.GridVirtual grdFunctionKey;
		private System.Windows.Forms.GroupBox grpSystemOperation;
		private System.Windows.Forms.GroupBox grpControlInput;
		private System.Windows.Forms.GroupBox grpControlOutput;
		private System.Windows.Forms.GroupBox grpFunctionKey;
		private System.Windows.Forms.Label lblTitle;
		/// <summary>
		/// Two context menus, one per key grid. Each has cut, copy, paste, delete and edit at
		/// indexes 0 to 4. Their Enabled states are changed by the selection handlers.
		/// </summary>
		private System.Windows.Forms.ContextMenu mnuControlIP;
		private System.Windows.Forms.MenuItem mnuCIPEdit;
		private System.Windows.Forms.MenuItem mnuCIPCopy;
		private System.Windows.Forms.MenuItem mnuCIPPaste;
		private System.Windows.Forms.MenuItem mnuFKEdit;
		private System.Windows.Forms.MenuItem mnuFKCopy;
		private System.Windows.Forms.MenuItem mnuFKPaste;
		private System.Windows.Forms.MenuItem mnuCIPCut;
		private System.Windows.Forms.ContextMenu mnuFunKey;
		private System.Windows.Forms.MenuItem mnuFKCut;
		//internal constants for stretched screen
		private SourceGrid2.BehaviorModels.RowHeader _realRowHeaderModel;		
		private SourceGrid2.VisualModels.Header _realHeaderModel;		
		private SourceGrid2.VisualModels.Common _realCellModel;		
		private SourceGrid2.VisualModels.Header _virtualRowHeaderModel;		
		private SourceGrid2.VisualModels.Common _virtualCellModel;		
		private SourceGrid2.BehaviorModels.Resize FixedWidthBehavior;		
		/// <summary>
		/// These are per-column templates for the virtual grids. Header index i serves grid row 0
		/// of column i, and data index i serves every other row of that column (see the GettingCell
		/// handlers).
		/// </summary>
		private CellColumnTemplate[] _functionKeyColHeader;		
		private SourceGrid2.Cells.Virtual.CellVirtual[] _functionKeyColData;		
		private CellColumnTemplate[] _controlInputColHeader;		
		private SourceGrid2.Cells.Virtual.CellVirtual[] _controlInputColData;
		
		
		//internal variables for control behaviours
		private SystemOperationBehaviour _systemOperationBehaviour;		
		private ControlOutputBehaviour _controlOutputBehaviour;		
		private VoiceOutputBehaviour _voiceOutputBehaviour;		
		private ControlInputBehaviour _controlInputBehaviour;		
		private FunctionKeyBehaviour _functionKeyBehaviour;
		
		//internal variables for display styles
		private SourceGrid2.VisualModels.Common _disabledAppearence;		
		
		//internal constants for file access
		private FileManager.SetUpFile _setupFile;		
		/// <summary>
		/// _keyFile holds one section per key row, named by a section prefix plus the 1-based row
		/// number, and is read and written through ReadKeySettings and SetKeySettings.
		/// </summary>
		private FileManager.KeyFile _keyFile;
		
		//internal structures which stores the screen data
		private SettingsScreenData _settingsData;

		//internal structure which stores clipboad data
		private ClipboardRows _clipboardData;

		//required designer variable
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// This holds the display text of the four system operation combos, not their file codes.
		/// </summary>
		public struct SystemOperationData
		{
			public string CtrlIPMode;
			public string StartPriorityMode;
			public string AutoStartSetting;
			public string LCDBkLight;
		}
		
		/// <summary>
		/// Sync output minutes and seconds are ints because they feed numeric up-down cells. The
		/// other fields are combo display text.
		/// </summary>
		public struct ControlOutputData
		{
			public string RepWtTime;
			public int BGMSyncOPTimeMin;
			public int BGMSyncOPTimeSec;
			public string CMSyncOPMode;
			public int CMSyncOPTimeMin;
			public int CMSyncOPTimeSec;
			public string BGMBlankInt;
			public string CMBlankInt;
		}

		/// <summary>
		/// All reproduction values are held as display text, including the seconds and percent
		/// suffixes.
		/// </summary>
		public struct ReproductionData
		{			 
			public string ExtIPLevel;
			public string RepPriorityLevel;
			public string FadeIn;
			public string FadeOut;
			public string MixingLevel;
		}

		/// <summary>
		/// This is a class, so the form and the behaviour objects share one instance. The key
		/// arrays inside it are references, so the grid templates bound to them see every SetValue
		/// made through _settingsData.
		/// </summary>
		public class SettingsScreenData
		{
			public SystemOperationData SystemOperation;
			public ControlOutputData ControlOutput;
			public ReproductionData Reproduction;
			public KeyFileData FunctionKey;
			public KeyFileData ControlInput;
		}
			
		/// <summary>
		/// Seven parallel arrays indexed by data row (grid row minus one). Index n of every array
		/// describes the same key.
		/// </summary>
		public struct KeyFileData
		{
			public System.Array SNo;
			public System.Array PLName;
			public System.Array RepMode;
			public System.Array RepFreq;
			public System.Array IntTime;
			public System.Array Shuffle;
			public System.Array Emergency;
			/// <summary>
			/// All seven arrays get the same length. SNo holds ints and the rest hold strings.
			/// String slots start as null until the load methods fill them with empty strings or
			/// text.
			/// </summary>
			public KeyFileData(int arraySize)
			{
				SNo = System.Array.CreateInstance(typeof(int), arraySize);
				PLName = System.Array.CreateInstance(typeof(string), arraySize);
				RepMode = System.Array.CreateInstance(typeof(string), arraySize);
				RepFreq = System.Array.CreateInstance(typeof(string), arraySize);
				IntTime = System.Array.CreateInstance(typeof(string), arraySize);
				Shuffle = System.Array.CreateInstance(typeof(string), arraySize);
				Emergency = System.Array.CreateInstance(typeof(string), arraySize);
			}
		}

		//internal structures to support the copy, cut and paste options
		public struct ClipboardRows
		{
			/// <summary>
			/// CopyCount is the number of rows held. Paste does nothing while it is 0, which is
			/// also the value of a default ClipboardRows.
			/// </summary>
			public int CopyCount;
			public System.Array DataCopied;
			/// <summary>
			/// This allocates copyCount empty slots. Each slot must be filled with a ClipboardData
			/// before paste casts it.
			/// </summary>
			public ClipboardRows(int copyCount)
			{
				DataCopied = System.Array.CreateInstance(typeof(ClipboardData), copyCount);
				this.CopyCount = copyCount;
			}
		}
			
		/// <summary>
		/// One copied row. Every field starts as an empty string, so a partly filled entry still
		/// pastes without null values.
		/// </summary>
		public class ClipboardData
		{
			public string PLName;
			public string RepMode;
			public string RepFreq;
			public string IntTime;
			public string Shuffle;
			public string Emergency;
			public ClipboardData()
			{
				PLName=string.Empty;
				RepMode=string.Empty;
				RepFreq=string.Empty;
				IntTime=string.Empty;
				Shuffle=string.Empty;
				Emergency=string.Empty;

			}
		}
		
		/// <summary>
		/// Exposes the key grids' single header row (1) so behaviour code can convert grid rows to
		/// array slots the same way this form does.
		/// </summary>
		public int FixedRows
		{
			get{return _keyFixedRows;}

		}
		public int FixedCols
		{
			get{return _keyFixedCols;}

		}
		/// <summary>
		/// Returns the minute limit as text ("60"), for comparing with a cell's DisplayText.
		/// </summary>
		public string SyncOPTimeMinMax
		{
			get{return _syncOPTimeMinMax.ToString();}
		}
		public int SyncOPTimeMinMin
		{
			get{return _syncOPTimeMinMin;}
		}
		public int SyncOPTimeSecMin
		{
			get{return _syncOPTimeSecMin;}
		}
		/// <summary>
		/// These accessors expose the real grids to the behaviour objects, which read and lock
		/// cells while the user edits.
		/// </summary>
		public SourceGrid2.Grid SystemOperationGrid
		{
			get{return grdSystemOperation;}
		}
		public SourceGrid2.Grid ControlOutputGrid
		{
			get{return grdControlOutput;}
		}
		/// <summary>
		/// VoiceOutputGrid returns the reproduction grid.
		/// </summary>
		public SourceGrid2.Grid VoiceOutputGrid
		{
			get{return grdReproduction;}
		}
		/// <summary>
		/// Returns the live _settingsData object itself, so a caller that changes it changes what
		/// the grids show.
		/// </summary>
		public SettingsScreenData InitialSettings
		{
			get{return _settingsData;}
		}

		//internal constants for stretch variables
		//types of row arrays maintained
		public enum GridArrayStyle
		{
			None,
			RowHeaderIndex,
			ColumnHeaderIndex,
			Default
		}
		private System.Windows.Forms.GroupBox grpReproduction;
		private SourceGrid2.Grid grdReproduction;
		private System.Windows.Forms.MenuItem mnuCIPDel;
		private System.Windows.Forms.MenuItem mnuFKDel;

		/// <summary>
		/// Only the designer controls are built here. Grids are filled later from the Load handler
		/// wired at the end of InitializeComponent.
		/// </summary>
		public Settings(Framework.Controls.Frame objFrame)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer-owned components are disposed here; the grids and menus are children
			// of the form.
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Settings));
			this.grdControlInput = new SourceGrid2.GridVirtual();
			this.grdFunctionKey = new SourceGrid2.GridVirtual();
			this.grdSystemOperation = new SourceGrid2.Grid();
			this.grdControlOutput = new SourceGrid2.Grid();
			this.grdReproduction = new SourceGrid2.Grid();
			this.lblTitle = new System.Windows.Forms.Label();
			this.grpSystemOperation = new System.Windows.Forms.GroupBox();
			this.grpControlInput = new System.Windows.Forms.GroupBox();
			this.grpControlOutput = new System.Windows.Forms.GroupBox();
			this.grpReproduction = new System.Windows.Forms.GroupBox();
			this.grpFunctionKey = new System.Windows.Forms.GroupBox();
			this.mnuControlIP = new System.Windows.Forms.ContextMenu();
			this.mnuCIPCut = new System.Windows.Forms.MenuItem();
			this.mnuCIPCopy = new System.Windows.Forms.MenuItem();
			this.mnuCIPPaste = new System.Windows.Forms.MenuItem();
			this.mnuCIPDel = new System.Windows.Forms.MenuItem();
			this.mnuCIPEdit = new System.Windows.Forms.MenuItem();
			this.mnuFunKey = new System.Windows.Forms.ContextMenu();
			this.mnuFKCut = new System.Windows.Forms.MenuItem();
			this.mnuFKCopy = new System.Windows.Forms.MenuItem();
			this.mnuFKPaste = new System.Windows.Forms.MenuItem();
			this.mnuFKDel = new System.Windows.Forms.MenuItem();
			this.mnuFKEdit = new System.Windows.Forms.MenuItem();
			this.grpSystemOperation.SuspendLayout();
			this.grpControlInput.SuspendLayout();
			this.grpControlOutput.SuspendLayout();
			this.grpReproduction.SuspendLayout();
			this.grpFunctionKey.SuspendLayout();
			this.SuspendLayout();
			// 
			// grdControlInput
			// 
			this.grdControlInput.AccessibleDescription = resources.GetString("grdControlInput.AccessibleDescription");
			this.grdControlInput.AccessibleName = resources.GetString("grdControlInput.AccessibleName");
			this.grdControlInput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdControlInput.Anchor")));
			this.grdControlInput.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdControlInput.AutoScrollMargin")));
			this.grdControlInput.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdControlInput.AutoScrollMinSize")));
			this.grdControlInput.AutoSizeMinHeight = 10;
			this.grdControlInput.AutoSizeMinWidth = 10;
			this.grdControlInput.AutoStretchColumnsToFitWidth = false;
			this.grdControlInput.AutoStretchRowsToFitHeight = false;
			this.grdControlInput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdControlInput.BackgroundImage")));
			this.grdControlInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdControlInput.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdControlInput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdControlInput.Dock")));
			this.grdControlInput.Enabled = ((bool)(resources.GetObject("grdControlInput.Enabled")));
			this.grdControlInput.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdControlInput.Font = ((System.Drawing.Font)(resources.GetObject("grdControlInput.Font")));
			this.grdControlInput.GridToolTipActive = true;
			this.grdControlInput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdControlInput.ImeMode")));
			this.grdControlInput.Location = ((System.Drawing.Point)(resources.GetObject("grdControlInput.Location")));
			this.grdControlInput.Name = "grdControlInput";
			this.grdControlInput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdControlInput.RightToLeft")));
			this.grdControlInput.Size = ((System.Drawing.Size)(resources.GetObject("grdControlInput.Size")));
			this.grdControlInput.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(((((((((SourceGrid2.GridSpecialKeys.Arrows | SourceGrid2.GridSpecialKeys.PageDownUp) 
				| SourceGrid2.GridSpecialKeys.Enter) 
				| SourceGrid2.GridSpecialKeys.Escape) 
				| SourceGrid2.GridSpecialKeys.Tab) 
				| SourceGrid2.GridSpecialKeys.ShiftTab) 
				| SourceGrid2.GridSpecialKeys.CtrlC) 
				| SourceGrid2.GridSpecialKeys.CtrlV) 
				| SourceGrid2.GridSpecialKeys.CtrlX)));
			this.grdControlInput.TabIndex = ((int)(resources.GetObject("grdControlInput.TabIndex")));
			this.grdControlInput.Text = resources.GetString("grdControlInput.Text");
			this.grdControlInput.Visible = ((bool)(resources.GetObject("grdControlInput.Visible")));
			// 
			// grdFunctionKey
			// 
			this.grdFunctionKey.AccessibleDescription = resources.GetString("grdFunctionKey.AccessibleDescription");
			this.grdFunctionKey.AccessibleName = resources.GetString("grdFunctionKey.AccessibleName");
			this.grdFunctionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdFunctionKey.Anchor")));
			this.grdFunctionKey.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdFunctionKey.AutoScrollMargin")));
			this.grdFunctionKey.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdFunctionKey.AutoScrollMinSize")));
			this.grdFunctionKey.AutoSizeMinHeight = 10;
			this.grdFunctionKey.AutoSizeMinWidth = 10;
			this.grdFunctionKey.AutoStretchColumnsToFitWidth = false;
			this.grdFunctionKey.AutoStretchRowsToFitHeight = false;
			this.grdFunctionKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdFunctionKey.BackgroundImage")));
			this.grdFunctionKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdFunctionKey.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdFunctionKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdFunctionKey.Dock")));
			this.grdFunctionKey.Enabled = ((bool)(resources.GetObject("grdFunctionKey.Enabled")));
			this.grdFunctionKey.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdFunctionKey.Font = ((System.Drawing.Font)(resources.GetObject("grdFunctionKey.Font")));
			this.grdFunctionKey.GridToolTipActive = true;
			this.grdFunctionKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdFunctionKey.ImeMode")));
			this.grdFunctionKey.Location = ((System.Drawing.Point)(resources.GetObject("grdFunctionKey.Location")));
			this.grdFunctionKey.Name = "grdFunctionKey";
			this.grdFunctionKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdFunctionKey.RightToLeft")));
			this.grdFunctionKey.Size = ((System.Drawing.Size)(resources.GetObject("grdFunctionKey.Size")));
			this.grdFunctionKey.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(((((((((SourceGrid2.GridSpecialKeys.Arrows | SourceGrid2.GridSpecialKeys.PageDownUp) 
				| SourceGrid2.GridSpecialKeys.Enter) 
				| SourceGrid2.GridSpecialKeys.Escape) 
				| SourceGrid2.GridSpecialKeys.Tab) 
				| SourceGrid2.GridSpecialKeys.ShiftTab) 
				| SourceGrid2.GridSpecialKeys.CtrlC) 
				| SourceGrid2.GridSpecialKeys.CtrlV) 
				| SourceGrid2.GridSpecialKeys.CtrlX)));
			this.grdFunctionKey.TabIndex = ((int)(resources.GetObject("grdFunctionKey.TabIndex")));
			this.grdFunctionKey.Text = resources.GetString("grdFunctionKey.Text");
			this.grdFunctionKey.Visible = ((bool)(resources.GetObject("grdFunctionKey.Visible")));
			// 
			// grdSystemOperation
			// 
			this.grdSystemOperation.AccessibleDescription = resources.GetString("grdSystemOperation.AccessibleDescription");
			this.grdSystemOperation.AccessibleName = resources.GetString("grdSystemOperation.AccessibleName");
			this.grdSystemOperation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdSystemOperation.Anchor")));
			this.grdSystemOperation.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdSystemOperation.AutoScrollMargin")));
			this.grdSystemOperation.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdSystemOperation.AutoScrollMinSize")));
			this.grdSystemOperation.AutoSizeMinHeight = 10;
			this.grdSystemOperation.AutoSizeMinWidth = 10;
			this.grdSystemOperation.AutoStretchColumnsToFitWidth = false;
			this.grdSystemOperation.AutoStretchRowsToFitHeight = false;
			this.grdSystemOperation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdSystemOperation.BackgroundImage")));
			this.grdSystemOperation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdSystemOperation.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdSystemOperation.CustomSort = false;
			this.grdSystemOperation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdSystemOperation.Dock")));
			this.grdSystemOperation.Enabled = ((bool)(resources.GetObject("grdSystemOperation.Enabled")));
			this.grdSystemOperation.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdSystemOperation.Font = ((System.Drawing.Font)(resources.GetObject("grdSystemOperation.Font")));
			this.grdSystemOperation.GridToolTipActive = true;
			this.grdSystemOperation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdSystemOperation.ImeMode")));
			this.grdSystemOperation.Location = ((System.Drawing.Point)(resources.GetObject("grdSystemOperation.Location")));
			this.grdSystemOperation.Name = "grdSystemOperation";
			this.grdSystemOperation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdSystemOperation.RightToLeft")));
			this.grdSystemOperation.Size = ((System.Drawing.Size)(resources.GetObject("grdSystemOperation.Size")));
			this.grdSystemOperation.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(((((((((SourceGrid2.GridSpecialKeys.Arrows | SourceGrid2.GridSpecialKeys.PageDownUp) 
				| SourceGrid2.GridSpecialKeys.Enter) 
				| SourceGrid2.GridSpecialKeys.Escape) 
				| SourceGrid2.GridSpecialKeys.Tab) 
				| SourceGrid2.GridSpecialKeys.ShiftTab) 
				| SourceGrid2.GridSpecialKeys.CtrlC) 
				| SourceGrid2.GridSpecialKeys.CtrlV) 
				| SourceGrid2.GridSpecialKeys.CtrlX)));
			this.grdSystemOperation.TabIndex = ((int)(resources.GetObject("grdSystemOperation.TabIndex")));
			this.grdSystemOperation.Text = resources.GetString("grdSystemOperation.Text");
			this.grdSystemOperation.Visible = ((bool)(resources.GetObject("grdSystemOperation.Visible")));
			// 
			// grdControlOutput
			// 
			this.grdControlOutput.AccessibleDescription = resources.GetString("grdControlOutput.AccessibleDescription");
			this.grdControlOutput.AccessibleName = resources.GetString("grdControlOutput.AccessibleName");
			this.grdControlOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdControlOutput.Anchor")));
			this.grdControlOutput.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdControlOutput.AutoScrollMargin")));
			this.grdControlOutput.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdControlOutput.AutoScrollMinSize")));
			this.grdControlOutput.AutoSizeMinHeight = 10;
			this.grdControlOutput.AutoSizeMinWidth = 10;
			this.grdControlOutput.AutoStretchColumnsToFitWidth = false;
			this.grdControlOutput.AutoStretchRowsToFitHeight = false;
			this.grdControlOutput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdControlOutput.BackgroundImage")));
			this.grdControlOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdControlOutput.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdControlOutput.CustomSort = false;
			this.grdControlOutput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdControlOutput.Dock")));
			this.grdControlOutput.Enabled = ((bool)(resources.GetObject("grdControlOutput.Enabled")));
			this.grdControlOutput.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdControlOutput.Font = ((System.Drawing.Font)(resources.GetObject("grdControlOutput.Font")));
			this.grdControlOutput.GridToolTipActive = true;
			this.grdControlOutput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdControlOutput.ImeMode")));
			this.grdControlOutput.Location = ((System.Drawing.Point)(resources.GetObject("grdControlOutput.Location")));
			this.grdControlOutput.Name = "grdControlOutput";
			this.grdControlOutput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdControlOutput.RightToLeft")));
			this.grdControlOutput.Size = ((System.Drawing.Size)(resources.GetObject("grdControlOutput.Size")));
			this.grdControlOutput.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(((((((((SourceGrid2.GridSpecialKeys.Arrows | SourceGrid2.GridSpecialKeys.PageDownUp) 
				| SourceGrid2.GridSpecialKeys.Enter) 
				| SourceGrid2.GridSpecialKeys.Escape) 
				| SourceGrid2.GridSpecialKeys.Tab) 
				| SourceGrid2.GridSpecialKeys.ShiftTab) 
				| SourceGrid2.GridSpecialKeys.CtrlC) 
				| SourceGrid2.GridSpecialKeys.CtrlV) 
				| SourceGrid2.GridSpecialKeys.CtrlX)));
			this.grdControlOutput.TabIndex = ((int)(resources.GetObject("grdControlOutput.TabIndex")));
			this.grdControlOutput.Text = resources.GetString("grdControlOutput.Text");
			this.grdControlOutput.Visible = ((bool)(resources.GetObject("grdControlOutput.Visible")));
			// 
			// grdReproduction
			// 
			this.grdReproduction.AccessibleDescription = resources.GetString("grdReproduction.AccessibleDescription");
			this.grdReproduction.AccessibleName = resources.GetString("grdReproduction.AccessibleName");
			this.grdReproduction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdReproduction.Anchor")));
			this.grdReproduction.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdReproduction.AutoScrollMargin")));
			this.grdReproduction.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdReproduction.AutoScrollMinSize")));
			this.grdReproduction.AutoSizeMinHeight = 10;
			this.grdReproduction.AutoSizeMinWidth = 10;
			this.grdReproduction.AutoStretchColumnsToFitWidth = false;
			this.grdReproduction.AutoStretchRowsToFitHeight = false;
			this.grdReproduction.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdReproduction.BackgroundImage")));
			this.grdReproduction.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdReproduction.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdReproduction.CustomSort = false;
			this.grdReproduction.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdReproduction.Dock")));
			this.grdReproduction.Enabled = ((bool)(resources.GetObject("grdReproduction.Enabled")));
			this.grdReproduction.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdReproduction.Font = ((System.Drawing.Font)(resources.GetObject("grdReproduction.Font")));
			this.grdReproduction.GridToolTipActive = true;
			this.grdReproduction.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdReproduction.ImeMode")));
			this.grdReproduction.Location = ((System.Drawing.Point)(resources.GetObject("grdReproduction.Location")));
			this.grdReproduction.Name = "grdReproduction";
			this.grdReproduction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdReproduction.RightToLeft")));
			this.grdReproduction.Size = ((System.Drawing.Size)(resources.GetObject("grdReproduction.Size")));
			this.grdReproduction.SpecialKeys = ((SourceGrid2.GridSpecialKeys)(((((((((SourceGrid2.GridSpecialKeys.Arrows | SourceGrid2.GridSpecialKeys.PageDownUp) 
				| SourceGrid2.GridSpecialKeys.Enter) 
				| SourceGrid2.GridSpecialKeys.Escape) 
				| SourceGrid2.GridSpecialKeys.Tab) 
				| SourceGrid2.GridSpecialKeys.ShiftTab) 
				| SourceGrid2.GridSpecialKeys.CtrlC) 
				| SourceGrid2.GridSpecialKeys.CtrlV) 
				| SourceGrid2.GridSpecialKeys.CtrlX)));
			this.grdReproduction.TabIndex = ((int)(resources.GetObject("grdReproduction.TabIndex")));
			this.grdReproduction.Text = resources.GetString("grdReproduction.Text");
			this.grdReproduction.Visible = ((bool)(resources.GetObject("grdReproduction.Visible")));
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
			// grpSystemOperation
			// 
			this.grpSystemOperation.AccessibleDescription = resources.GetString("grpSystemOperation.AccessibleDescription");
			this.grpSystemOperation.AccessibleName = resources.GetString("grpSystemOperation.AccessibleName");
			this.grpSystemOperation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpSystemOperation.Anchor")));
			this.grpSystemOperation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpSystemOperation.BackgroundImage")));
			this.grpSystemOperation.Controls.Add(this.grdSystemOperation);
			this.grpSystemOperation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpSystemOperation.Dock")));
			this.grpSystemOperation.Enabled = ((bool)(resources.GetObject("grpSystemOperation.Enabled")));
			this.grpSystemOperation.Font = ((System.Drawing.Font)(resources.GetObject("grpSystemOperation.Font")));
			this.grpSystemOperation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpSystemOperation.ImeMode")));
			this.grpSystemOperation.Location = ((System.Drawing.Point)(resources.GetObject("grpSystemOperation.Location")));
			this.grpSystemOperation.Name = "grpSystemOperation";
			this.grpSystemOperation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpSystemOperation.RightToLeft")));
			this.grpSystemOperation.Size = ((System.Drawing.Size)(resources.GetObject("grpSystemOperation.Size")));
			this.grpSystemOperation.TabIndex = ((int)(resources.GetObject("grpSystemOperation.TabIndex")));
			this.grpSystemOperation.TabStop = false;
			this.grpSystemOperation.Text = resources.GetString("grpSystemOperation.Text");
			this.grpSystemOperation.Visible = ((bool)(resources.GetObject("grpSystemOperation.Visible")));
			// 
			// grpControlInput
			// 
			this.grpControlInput.AccessibleDescription = resources.GetString("grpControlInput.AccessibleDescription");
			this.grpControlInput.AccessibleName = resources.GetString("grpControlInput.AccessibleName");
			this.grpControlInput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpControlInput.Anchor")));
			this.grpControlInput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpControlInput.BackgroundImage")));
			this.grpControlInput.Controls.Add(this.grdControlInput);
			this.grpControlInput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpControlInput.Dock")));
			this.grpControlInput.Enabled = ((bool)(resources.GetObject("grpControlInput.Enabled")));
			this.grpControlInput.Font = ((System.Drawing.Font)(resources.GetObject("grpControlInput.Font")));
			this.grpControlInput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpControlInput.ImeMode")));
			this.grpControlInput.Location = ((System.Drawing.Point)(resources.GetObject("grpControlInput.Location")));
			this.grpControlInput.Name = "grpControlInput";
			this.grpControlInput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpControlInput.RightToLeft")));
			this.grpControlInput.Size = ((System.Drawing.Size)(resources.GetObject("grpControlInput.Size")));
			this.grpControlInput.TabIndex = ((int)(resources.GetObject("grpControlInput.TabIndex")));
			this.grpControlInput.TabStop = false;
			this.grpControlInput.Text = resources.GetString("grpControlInput.Text");
			this.grpControlInput.Visible = ((bool)(resources.GetObject("grpControlInput.Visible")));
			// 
			// grpControlOutput
			// 
			this.grpControlOutput.AccessibleDescription = resources.GetString("grpControlOutput.AccessibleDescription");
			this.grpControlOutput.AccessibleName = resources.GetString("grpControlOutput.AccessibleName");
			this.grpControlOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpControlOutput.Anchor")));
			this.grpControlOutput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpControlOutput.BackgroundImage")));
			this.grpControlOutput.Controls.Add(this.grdControlOutput);
			this.grpControlOutput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpControlOutput.Dock")));
			this.grpControlOutput.Enabled = ((bool)(resources.GetObject("grpControlOutput.Enabled")));
			this.grpControlOutput.Font = ((System.Drawing.Font)(resources.GetObject("grpControlOutput.Font")));
			this.grpControlOutput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpControlOutput.ImeMode")));
			this.grpControlOutput.Location = ((System.Drawing.Point)(resources.GetObject("grpControlOutput.Location")));
			this.grpControlOutput.Name = "grpControlOutput";
			this.grpControlOutput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpControlOutput.RightToLeft")));
			this.grpControlOutput.Size = ((System.Drawing.Size)(resources.GetObject("grpControlOutput.Size")));
			this.grpControlOutput.TabIndex = ((int)(resources.GetObject("grpControlOutput.TabIndex")));
			this.grpControlOutput.TabStop = false;
			this.grpControlOutput.Text = resources.GetString("grpControlOutput.Text");
			this.grpControlOutput.Visible = ((bool)(resources.GetObject("grpControlOutput.Visible")));
			// 
			// grpReproduction
			// 
			this.grpReproduction.AccessibleDescription = resources.GetString("grpReproduction.AccessibleDescription");
			this.grpReproduction.AccessibleName = resources.GetString("grpReproduction.AccessibleName");
			this.grpReproduction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpReproduction.Anchor")));
			this.grpReproduction.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpReproduction.BackgroundImage")));
			this.grpReproduction.Controls.Add(this.grdReproduction);
			this.grpReproduction.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpReproduction.Dock")));
			this.grpReproduction.Enabled = ((bool)(resources.GetObject("grpReproduction.Enabled")));
			this.grpReproduction.Font = ((System.Drawing.Font)(resources.GetObject("grpReproduction.Font")));
			this.grpReproduction.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpReproduction.ImeMode")));
			this.grpReproduction.Location = ((System.Drawing.Point)(resources.GetObject("grpReproduction.Location")));
			this.grpReproduction.Name = "grpReproduction";
			this.grpReproduction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpReproduction.RightToLeft")));
			this.grpReproduction.Size = ((System.Drawing.Size)(resources.GetObject("grpReproduction.Size")));
			this.grpReproduction.TabIndex = ((int)(resources.GetObject("grpReproduction.TabIndex")));
			this.grpReproduction.TabStop = false;
			this.grpReproduction.Text = resources.GetString("grpReproduction.Text");
			this.grpReproduction.Visible = ((bool)(resources.GetObject("grpReproduction.Visible")));
			// 
			// grpFunctionKey
			// 
			this.grpFunctionKey.AccessibleDescription = resources.GetString("grpFunctionKey.AccessibleDescription");
			this.grpFunctionKey.AccessibleName = resources.GetString("grpFunctionKey.AccessibleName");
			this.grpFunctionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpFunctionKey.Anchor")));
			this.grpFunctionKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpFunctionKey.BackgroundImage")));
			this.grpFunctionKey.Controls.Add(this.grdFunctionKey);
			this.grpFunctionKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpFunctionKey.Dock")));
			this.grpFunctionKey.Enabled = ((bool)(resources.GetObject("grpFunctionKey.Enabled")));
			this.grpFunctionKey.Font = ((System.Drawing.Font)(resources.GetObject("grpFunctionKey.Font")));
			this.grpFunctionKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpFunctionKey.ImeMode")));
			this.grpFunctionKey.Location = ((System.Drawing.Point)(resources.GetObject("grpFunctionKey.Location")));
			this.grpFunctionKey.Name = "grpFunctionKey";
			this.grpFunctionKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpFunctionKey.RightToLeft")));
			this.grpFunctionKey.Size = ((System.Drawing.Size)(resources.GetObject("grpFunctionKey.Size")));
			this.grpFunctionKey.TabIndex = ((int)(resources.GetObject("grpFunctionKey.TabIndex")));
			this.grpFunctionKey.TabStop = false;
			this.grpFunctionKey.Text = resources.GetString("grpFunctionKey.Text");
			this.grpFunctionKey.Visible = ((bool)(resources.GetObject("grpFunctionKey.Visible")));
			// 
			// mnuControlIP
			// 
			this.mnuControlIP.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCIPCut,
            this.mnuCIPCopy,
            this.mnuCIPPaste,
            this.mnuCIPDel,
            this.mnuCIPEdit});
			this.mnuControlIP.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuControlIP.RightToLeft")));
			// 
			// mnuCIPCut
			// 
			this.mnuCIPCut.Enabled = ((bool)(resources.GetObject("mnuCIPCut.Enabled")));
			this.mnuCIPCut.Index = 0;
			this.mnuCIPCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCIPCut.Shortcut")));
			this.mnuCIPCut.ShowShortcut = ((bool)(resources.GetObject("mnuCIPCut.ShowShortcut")));
			this.mnuCIPCut.Text = resources.GetString("mnuCIPCut.Text");
			this.mnuCIPCut.Visible = ((bool)(resources.GetObject("mnuCIPCut.Visible")));
			// 
			// mnuCIPCopy
			// 
			this.mnuCIPCopy.Enabled = ((bool)(resources.GetObject("mnuCIPCopy.Enabled")));
			this.mnuCIPCopy.Index = 1;
			this.mnuCIPCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCIPCopy.Shortcut")));
			this.mnuCIPCopy.ShowShortcut = ((bool)(resources.GetObject("mnuCIPCopy.ShowShortcut")));
			this.mnuCIPCopy.Text = resources.GetString("mnuCIPCopy.Text");
			this.mnuCIPCopy.Visible = ((bool)(resources.GetObject("mnuCIPCopy.Visible")));
			// 
			// mnuCIPPaste
			// 
			this.mnuCIPPaste.Enabled = ((bool)(resources.GetObject("mnuCIPPaste.Enabled")));
			this.mnuCIPPaste.Index = 2;
			this.mnuCIPPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCIPPaste.Shortcut")));
			this.mnuCIPPaste.ShowShortcut = ((bool)(resources.GetObject("mnuCIPPaste.ShowShortcut")));
			this.mnuCIPPaste.Text = resources.GetString("mnuCIPPaste.Text");
			this.mnuCIPPaste.Visible = ((bool)(resources.GetObject("mnuCIPPaste.Visible")));
			// 
			// mnuCIPDel
			// 
			this.mnuCIPDel.Enabled = ((bool)(resources.GetObject("mnuCIPDel.Enabled")));
			this.mnuCIPDel.Index = 3;
			this.mnuCIPDel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCIPDel.Shortcut")));
			this.mnuCIPDel.ShowShortcut = ((bool)(resources.GetObject("mnuCIPDel.ShowShortcut")));
			this.mnuCIPDel.Text = resources.GetString("mnuCIPDel.Text");
			this.mnuCIPDel.Visible = ((bool)(resources.GetObject("mnuCIPDel.Visible")));
			// 
			// mnuCIPEdit
			// 
			this.mnuCIPEdit.Enabled = ((bool)(resources.GetObject("mnuCIPEdit.Enabled")));
			this.mnuCIPEdit.Index = 4;
			this.mnuCIPEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCIPEdit.Shortcut")));
			this.mnuCIPEdit.ShowShortcut = ((bool)(resources.GetObject("mnuCIPEdit.ShowShortcut")));
			this.mnuCIPEdit.Text = resources.GetString("mnuCIPEdit.Text");
			this.mnuCIPEdit.Visible = ((bool)(resources.GetObject("mnuCIPEdit.Visible")));
			// 
			// mnuFunKey
			// 
			this.mnuFunKey.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFKCut,
            this.mnuFKCopy,
            this.mnuFKPaste,
            this.mnuFKDel,
            this.mnuFKEdit});
			this.mnuFunKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuFunKey.RightToLeft")));
			// 
			// mnuFKCut
			// 
			this.mnuFKCut.Enabled = ((bool)(resources.GetObject("mnuFKCut.Enabled")));
			this.mnuFKCut.Index = 0;
			this.mnuFKCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFKCut.Shortcut")));
			this.mnuFKCut.ShowShortcut = ((bool)(resources.GetObject("mnuFKCut.ShowShortcut")));
			this.mnuFKCut.Text = resources.GetString("mnuFKCut.Text");
			this.mnuFKCut.Visible = ((bool)(resources.GetObject("mnuFKCut.Visible")));
			// 
			// mnuFKCopy
			// 
			this.mnuFKCopy.Enabled = ((bool)(resources.GetObject("mnuFKCopy.Enabled")));
			this.mnuFKCopy.Index = 1;
			this.mnuFKCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFKCopy.Shortcut")));
			this.mnuFKCopy.ShowShortcut = ((bool)(resources.GetObject("mnuFKCopy.ShowShortcut")));
			this.mnuFKCopy.Text = resources.GetString("mnuFKCopy.Text");
			this.mnuFKCopy.Visible = ((bool)(resources.GetObject("mnuFKCopy.Visible")));
			// 
			// mnuFKPaste
			// 
			this.mnuFKPaste.Enabled = ((bool)(resources.GetObject("mnuFKPaste.Enabled")));
			this.mnuFKPaste.Index = 2;
			this.mnuFKPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFKPaste.Shortcut")));
			this.mnuFKPaste.ShowShortcut = ((bool)(resources.GetObject("mnuFKPaste.ShowShortcut")));
			this.mnuFKPaste.Text = resources.GetString("mnuFKPaste.Text");
			this.mnuFKPaste.Visible = ((bool)(resources.GetObject("mnuFKPaste.Visible")));
			// 
			// mnuFKDel
			// 
			this.mnuFKDel.Enabled = ((bool)(resources.GetObject("mnuFKDel.Enabled")));
			this.mnuFKDel.Index = 3;
			this.mnuFKDel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFKDel.Shortcut")));
			this.mnuFKDel.ShowShortcut = ((bool)(resources.GetObject("mnuFKDel.ShowShortcut")));
			this.mnuFKDel.Text = resources.GetString("mnuFKDel.Text");
			this.mnuFKDel.Visible = ((bool)(resources.GetObject("mnuFKDel.Visible")));
			// 
			// mnuFKEdit
			// 
			this.mnuFKEdit.Enabled = ((bool)(resources.GetObject("mnuFKEdit.Enabled")));
			this.mnuFKEdit.Index = 4;
			this.mnuFKEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFKEdit.Shortcut")));
			this.mnuFKEdit.ShowShortcut = ((bool)(resources.GetObject("mnuFKEdit.ShowShortcut")));
			this.mnuFKEdit.Text = resources.GetString("mnuFKEdit.Text");
			this.mnuFKEdit.Visible = ((bool)(resources.GetObject("mnuFKEdit.Visible")));
			// 
			// Settings
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.grpFunctionKey);
			this.Controls.Add(this.grpReproduction);
			this.Controls.Add(this.grpControlOutput);
			this.Controls.Add(this.grpControlInput);
			this.Controls.Add(this.grpSystemOperation);
			this.Controls.Add(this.lblTitle);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "Settings";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.Form1_Load);
			this.grpSystemOperation.ResumeLayout(false);
			this.grpControlInput.ResumeLayout(false);
			this.grpControlOutput.ResumeLayout(false);
			this.grpReproduction.ResumeLayout(false);
			this.grpFunctionKey.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//control IP context menu; invoked via double click / context menu edit / right mouse click edit
		private void mnuCIPEdit_Click(object sender, System.EventArgs e)
		{
			// Opens the edit dialog for the first selected row. Grid row indexes are shifted down
			// by one to address the data arrays.
			try
			{
				if(grdControlInput.Selection.SelectedRows.Length == 0)
				{
					return;
				}
				// SelectedRows[_setupFixedRows] is simply the first selected range (index 0).
				// Subtracting 1 turns grid row 3 into slot 2.
				int rowIndex = grdControlInput.Selection.SelectedRows[_setupFixedRows].Index-1;
				if(rowIndex < 0)  //title row clicked
				{
					return;
				}
				// The dialog runs modally and writes back into _settingsData only if the user
				// confirmed.
				SpawnCtrlIPStartNoEdit(rowIndex);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}
		
		//control IP context menu; invoked when user selects the cut option
		private void mnuCIPCut_Click(object sender, System.EventArgs e)
		{
			// Cut, delete and copy differ only in the mode passed, and the same grid field is
			// passed by ref.
			try
			{
				CopyToClipboard(ref grdControlInput, GRIDUPDATEMODE.UPDATEMODE_CUT);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}
		//control IP context menu; invoked when user selects the delete option
		private void mnuCIPDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				CopyToClipboard(ref grdControlInput, GRIDUPDATEMODE.UPDATEMODE_DEL);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}

		//control IP context menu; invoked when user selects the copy option
		private void mnuCIPCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				CopyToClipboard(ref grdControlInput, GRIDUPDATEMODE.UPDATEMODE_COPY);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}

		//control IP context menu; invoked when user selects the paste option
		private void mnuCIPPaste_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Paste writes rows from _clipboardData in order, starting at the first selected
				// row. It stops at the end of the grid or at the first target row whose name is
				// not empty, so earlier rows that were already written stay pasted.
				int copyCount = _clipboardData.CopyCount;
				int selRowCount = grdControlInput.Selection.Count;
				int rowIndex = 0;
				//nothing is copied, hence return as there is nothing to be pasted
				if(copyCount==0)
				{
					return;
				}
				// copyPt indexes both the clipboard entry and, while it is less than the selection
				// count, the selected range to paste into.
				for(int copyPt=0;copyPt<copyCount;copyPt++)
				{
					//check the row has any data, if it has then break from the paste, as no writing is permitted
					if(copyPt < selRowCount)
					{
						// Clipboard rows that fit inside the selection go into the selected rows
						// in order. A selected header row (slot −1) is skipped, and that clipboard
						// row is not pasted anywhere.
						rowIndex = ((SourceGrid2.Range)grdControlInput.Selection.SelectedRows[copyPt]).Index-1;
						if(rowIndex >= grdControlInput.RowsCount-1)
						{
							break;
						}
						else if(rowIndex < 0) //title row
						{
							continue;
						}
					}
					else
					{
						// Clipboard rows beyond the selection continue downward from the last
						// selected row. With grid row 3 as the only selection and three copied
						// rows, the targets are slots 2, 3 and 4: Index 3 plus 0, then 3 plus 1.
						rowIndex = ((SourceGrid2.Range)grdControlInput.Selection.SelectedRows[selRowCount-1]).Index+(copyPt-selRowCount);
						if(rowIndex >= grdControlInput.RowsCount-1)
						{
							break;
						}
						else if(rowIndex < 0) //title row
						{
							continue;
						}

					}
					// An occupied target ends the whole paste rather than skipping ahead, which
					// keeps pasted rows contiguous and never overwrites data.
					if(!_settingsData.ControlInput.PLName.GetValue(rowIndex).ToString().Equals(string.Empty))
					{
						break;
					}
					else
					{
						string clipboardValue = ((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).PLName;
						bool directMode = false;
						// directMode is true when the grid has more data rows than the direct-mode
						// count, which happens when InitializeControlInput sized it for binary
						// mode.
						if(grdControlInput.RowsCount-1 > (int)FileManagerUtil.DirectCISecCount)
						{
							directMode = true;
						}
						// A special entry keeps its text only when pasted onto its own fixed row
						// in the smaller grid. For example, fade pasted into slot 10 (row 11)
						// stays, but pasted anywhere else it becomes the none text.
						if(clipboardValue.Equals(AppUtil.GetMessage("ID_STG_FADE")))
						{
							if((!rowIndex.Equals(_fadeControlIPRow-1)) || (directMode))
							{
								clipboardValue = _noneDisplay;
							}
						}
						// The fade check above is a separate if, so fade text also passes through
						// this chain. None of the later comparisons match it, so fade is not
						// changed again.
						if(clipboardValue.Equals(AppUtil.GetMessage("ID_STG_REC")))
						{
							if((!rowIndex.Equals(_recControlIPRow-1)) || (directMode))
							{
								clipboardValue = _noneDisplay;
							}
						}
						else if(clipboardValue.Equals(AppUtil.GetMessage("ID_STG_DEL")))
						{
							if((!rowIndex.Equals(_delControlIPRow-1)) || (directMode))
							{
								clipboardValue = _noneDisplay;
							}
						}
						else if(clipboardValue.Equals(AppUtil.GetMessage("ID_STG_STP1")))
						{
							if((!rowIndex.Equals(_stop1ControlIPRow-1)) || (directMode))
							{
								clipboardValue = _noneDisplay;
							}
						}
						else if(clipboardValue.Equals(AppUtil.GetMessage("ID_STG_STP2")))
						{
							if((!rowIndex.Equals(_stop2ControlIPRow-1)) || (directMode))
							{
								clipboardValue = _noneDisplay;
							}
						}
						// All six fields are overwritten from the clipboard row. The grid reads
						// these arrays, so the Refresh below is what makes the change visible.
						_settingsData.ControlInput.PLName.SetValue(clipboardValue,rowIndex);
						_settingsData.ControlInput.RepMode.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).RepMode,rowIndex);
						_settingsData.ControlInput.RepFreq.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).RepFreq,rowIndex);
						_settingsData.ControlInput.IntTime.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).IntTime,rowIndex);
						_settingsData.ControlInput.Shuffle.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).Shuffle,rowIndex);
						_settingsData.ControlInput.Emergency.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).Emergency,rowIndex);
					}
				}
				// The form is marked dirty even when the loop stopped before writing any row.
				SetDirty(true);
				grdControlInput.Refresh();
				// Re-running the selection handler with null arguments recomputes which menu items
				// apply to the rows that now have data.
				CIP_Selection_SelectionChange(null,null);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}

		//function key context menu; invoked via double click / context menu edit / right mouse click edit
		private void mnuFKEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(grdFunctionKey.Selection.SelectedRows.Length == 0)
				{
					return;
				}
				// This is the same first-selected-row lookup as for the control input grid. A
				// header click gives −1 and nothing opens.
				int rowIndex = grdFunctionKey.Selection.SelectedRows[0].Index-1;
				if(rowIndex < 0)  //title row clicked
				{
					return;
				}
				SpawnFunKeyStartNoEdit(rowIndex);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}

		//function key context menu; invoked when user selects the cut option
		private void mnuFKCut_Click(object sender, System.EventArgs e)
		{
			try
			{
				CopyToClipboard(ref grdFunctionKey, GRIDUPDATEMODE.UPDATEMODE_CUT);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}

		//function key context menu; invoked when user selects the delete option
		private void mnuFKDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				CopyToClipboard(ref grdFunctionKey, GRIDUPDATEMODE.UPDATEMODE_DEL);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}
		//function key context menu; invoked when user selects the copy option
		private void mnuFKCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				CopyToClipboard(ref grdFunctionKey, GRIDUPDATEMODE.UPDATEMODE_COPY);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}

		//function key context menu; invoked when user selects the paste option
		private void mnuFKPaste_Click(object sender, System.EventArgs e)
		{
			try
			{
				int copyCount = _clipboardData.CopyCount;
				int selRowCount = grdFunctionKey.Selection.Count;
				int rowIndex = 0;
				//nothing is copied, hence return as there is nothing to be pasted
				if(copyCount==0)
				{
					return;
				}

				// The function key paste follows the control input algorithm, but every special
				// entry is replaced by the none text because no function key row accepts one.
				for(int copyPt=0;copyPt<copyCount;copyPt++)
				{
					//check the row has any data, if it has then break from the paste, as no writing is permitted
					if(copyPt < selRowCount)
					{
						// Slot = grid row − 1. Rows past RowsCount−1 lie beyond the table, so the
						// loop stops there.
						rowIndex = ((SourceGrid2.Range)grdFunctionKey.Selection.SelectedRows[copyPt]).Index-1;
						//number of valid rows in grid is copmared since last row is empty.
						if(rowIndex >= grdFunctionKey.RowsCount-1)
						{
							break;
						}
						else if(rowIndex < 0)  //title row
						{
							continue;
						}
					}
					else
					{
						rowIndex = ((SourceGrid2.Range)grdFunctionKey.Selection.SelectedRows[selRowCount-1]).Index+(copyPt-selRowCount);
						if(rowIndex >= grdFunctionKey.RowsCount-1)
						{
							break;
						}
						else if(rowIndex < 0)
						{
							continue;
						}
					}
					if(!_settingsData.FunctionKey.PLName.GetValue(rowIndex).ToString().Equals(string.Empty))
					{
						break;
					}
					else
					{
						string clipboardValue = ((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).PLName;
						// Fade, record, delete and both stop entries always become the none text
						// here.
						if((clipboardValue.Equals(AppUtil.GetMessage("ID_STG_FADE")))||(clipboardValue.Equals(AppUtil.GetMessage("ID_STG_REC")))||(clipboardValue.Equals(AppUtil.GetMessage("ID_STG_DEL")))||(clipboardValue.Equals(AppUtil.GetMessage("ID_STG_STP1")))||(clipboardValue.Equals(AppUtil.GetMessage("ID_STG_STP2"))))
						{
							clipboardValue = _noneDisplay;
						}
						_settingsData.FunctionKey.PLName.SetValue(clipboardValue,rowIndex);
						_settingsData.FunctionKey.RepMode.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).RepMode,rowIndex);
						_settingsData.FunctionKey.RepFreq.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).RepFreq,rowIndex);
						_settingsData.FunctionKey.IntTime.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).IntTime,rowIndex);
						_settingsData.FunctionKey.Shuffle.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).Shuffle,rowIndex);
						_settingsData.FunctionKey.Emergency.SetValue(((ClipboardData)_clipboardData.DataCopied.GetValue(copyPt)).Emergency,rowIndex);
					}
				}
				SetDirty(true);
				grdFunctionKey.Refresh();
				FK_Selection_SelectionChange(null,null);
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}

		//control IP Selection event handler; to check if rows selected for enabling correct options in context menu of grid on right mouse click
		private void CIP_Selection_SelectionChange(object sender,SourceGrid2.SelectionChangeEventArgs e)
		{
			int selectedRowStart;
			int selectedRowEnd;
			int rowIndex;
			try
			{
				// get the full selection range
				selectedRowStart = grdControlInput.Selection.GetRange().Start.Row-1;
				selectedRowEnd = grdControlInput.Selection.GetRange().End.Row-1;
				bool isSelectionEmpty = true;
				// The main form's edit menu is disabled first and re-enabled further down only
				// when the selection contains a row with data.
				AppUtil.GetMainForm().DisableEditMenu(true);
				//if first row contains any data, then paste option should be disabled
				if(selectedRowStart >= 0)
				{
					// Paste is offered only when the first selected row is empty and something has
					// been copied, because paste starts writing at that row and stops at the first
					// occupied one.
					if(_settingsData.ControlInput.PLName.GetValue(selectedRowStart).ToString().Equals(string.Empty))
					{
						if(_clipboardData.CopyCount > 0)
						{
							mnuCIPPaste.Enabled = true;
							AppUtil.GetMainForm().EnablePasteMenu();
						}
					}
					else
					{
						mnuCIPPaste.Enabled = false;
					}
				}
				//check if the selection contains a non empty row
				for(rowIndex=selectedRowStart;rowIndex<=selectedRowEnd;rowIndex++)
				{						
					// The range can contain unselected rows, so each row's own Select flag is
					// checked. The +1 converts the slot back to a grid row.
					if((rowIndex >= 0) && grdControlInput.Rows[rowIndex+1].Select && !_settingsData.ControlInput.PLName.GetValue(rowIndex).ToString().Equals(string.Empty))
					{
						isSelectionEmpty = false;
						break;
					}
				}
				// With no named row selected there is nothing to cut, delete or copy, so all three
				// are turned off.
				if(isSelectionEmpty)
				{
					mnuCIPCut.Enabled = false;
					mnuCIPDel.Enabled = false;
					mnuCIPCopy.Enabled = false;
				}
				else
				{
					mnuCIPCut.Enabled = true;
					mnuCIPDel.Enabled = true;
					mnuCIPCopy.Enabled = true;
					AppUtil.GetMainForm().DisableEditMenu(false);
					// Even with a valid selection, the main form's paste stays off when the first
					// row is occupied or the selection starts on the header.
					if(selectedRowStart >= 0)
					{
						if(!_settingsData.ControlInput.PLName.GetValue(selectedRowStart).ToString().Equals(string.Empty))
						{
							AppUtil.GetMainForm().DisablePasteMenu();
						}
					}
					else
					{
						AppUtil.GetMainForm().DisablePasteMenu();
					}
				}
			}
			catch(Exception ex)
			{
				// Failures here are only logged, not shown. The handler also runs after every
				// paste and dialog edit, where a message box would interrupt the user.
				ErrorLog.Write(LogType.FILE,ex);
			}
		}

		//fun key Selection event handler; to check if rows selected for enabling correct options in context menu of grid on right mouse click
		private void FK_Selection_SelectionChange(object sender,SourceGrid2.SelectionChangeEventArgs e)
		{
			int selectedRowStart;
			int selectedRowEnd;
			int rowIndex;
			try
			{
				// get the full selection range
				selectedRowStart = grdFunctionKey.Selection.GetRange().Start.Row-1;
				selectedRowEnd = grdFunctionKey.Selection.GetRange().End.Row-1;
				bool isSelectionEmpty = true;
				AppUtil.GetMainForm().DisableEditMenu(true);
				//if first row contains any data, then paste option should be disabled
				if(selectedRowStart >= 0)
				{
					if(_settingsData.FunctionKey.PLName.GetValue(selectedRowStart).ToString().Equals(string.Empty))
					{
						if(_clipboardData.CopyCount > 0)
						{
							mnuFKPaste.Enabled = true;
							AppUtil.GetMainForm().EnablePasteMenu();
						}
					}
					else
					{
						mnuFKPaste.Enabled = false;
					}
				}
				//check if the selection contains a non empty row
				for(rowIndex=selectedRowStart;rowIndex<=selectedRowEnd;rowIndex++)
				{
					if((rowIndex >= 0) && grdFunctionKey.Rows[rowIndex+1].Select && !_settingsData.FunctionKey.PLName.GetValue(rowIndex).ToString().Equals(string.Empty))
					{
						isSelectionEmpty = false;
						break;
					}
				}
				if(isSelectionEmpty)
				{
					mnuFKCut.Enabled = false;
					mnuFKDel.Enabled = false;
					mnuFKCopy.Enabled = false;
				}
				else
				{
					mnuFKCut.Enabled = true;
					mnuFKDel.Enabled = true;
					mnuFKCopy.Enabled = true;
					AppUtil.GetMainForm().DisableEditMenu(false);
					if(selectedRowStart >= 0)
					{
						if(!_settingsData.FunctionKey.PLName.GetValue(selectedRowStart).ToString().Equals(string.Empty))
						{
							AppUtil.GetMainForm().DisablePasteMenu();
						}
					}
					else
					{
						AppUtil.GetMainForm().DisablePasteMenu();
					}
				}
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE,ex);
			}
		}

		//event function to handle ctrl+c key press
		protected override void OnCopy()
		{
			try
			{
				// These keyboard shortcuts act only when a key grid holds focus on a data row.
				// FocusRow.Index > 0 excludes the header. Control input is tested before function
				// key.
				if(grdControlInput.ContainsFocus && grdControlInput.FocusRow.Index>_setupFixedRows)
				{
					mnuCIPCopy_Click(null,null);
				}
				else if(grdFunctionKey.ContainsFocus && grdFunctionKey.FocusRow.Index>_setupFixedRows)
				{
					mnuFKCopy_Click(null,null);
				}
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}

		//event function to handle ctrl+x key press
		protected override void OnCut()
		{
			try
			{
				if(grdControlInput.ContainsFocus && grdControlInput.FocusRow.Index>_setupFixedRows)
				{
					mnuCIPCut_Click(null,null);
				}
				else if(grdFunctionKey.ContainsFocus && grdFunctionKey.FocusRow.Index>_setupFixedRows)
				{
					mnuFKCut_Click(null,null);
				}
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}
			
		//event function to handle ctrl+v key press
		protected override void OnPaste()
		{
			try
			{
				if(grdControlInput.ContainsFocus && grdControlInput.FocusRow.Index>_setupFixedRows)
				{
					mnuCIPPaste_Click(null,null);
				}
				else if(grdFunctionKey.ContainsFocus && grdFunctionKey.FocusRow.Index>_setupFixedRows)
				{
					mnuFKPaste_Click(null,null);
				}
			}
			catch(Exception ex)
			{
				HandleException(ex);
			}
		}
			
		//check if data has been modified since last save
		protected override bool OnIsDirty()
		{
			// DirtyForm is the flag kept by SetDirty.
			return (DirtyForm);
		}

		//saving settings screen data to file;
		protected override bool OnSave()
		{
			try
			{
				//set focus on one of the grids to end edit mode if cell is under edit
				grdControlInput.Focus();
				// The grids are read section by section into _setupFile and _keyFile before either
				// file is saved, so a parse failure in any section stops both saves.
				GetSystemOperationDataFromScreen();
				GetControlOutputDataFromScreen();
				GetReproductionDataFromScreen();
				GetControlInputDataFromScreen();
				GetFunctionKeyDataFromScreen();
				// The setup file is saved before the key file. If the key save throws, the setup
				// file is already written and the form stays dirty.
				_setupFile.Save();
				_keyFile.Save();
				// Dirty is cleared only after both saves succeed. On failure the exception is
				// shown and false is returned.
				SetDirty(false);
			}
			catch(Exception ex)
			{
				HandleException(ex);
				return(false);
			}
			return(true);
		}
			
		//override to form close
		protected override void OnClose()
		{
			try
			{			
				this.Close();
			}
			catch(Exception ex)
			{
				this.HandleException(ex);
			}
		}

		//internal function to convert system operation screen content to structure for file
		private void GetSystemOperationDataFromScreen()
		{
			// Grid indexers take [row, column]. Column 1 of each row holds the combo text, which
			// is matched against localized messages. Unknown text falls back to code 0.
			string mode = grdSystemOperation[0,1].DisplayText;
			if(mode.Equals(AppUtil.GetMessage("ID_STG_DIRECT")))
			{
				_setupFile.ControlInputMode = 0;
			}
			else if(mode.Equals(AppUtil.GetMessage("ID_STG_BINARY")))
			{
				_setupFile.ControlInputMode = 1;
			}
			else
			{
				_setupFile.ControlInputMode = 0;
			}

			// Start priority codes 0 to 4 follow the order of the combo list built in
			// InitializeSystemOperation.
			mode = grdSystemOperation[1,1].DisplayText;
			if(mode.Equals(AppUtil.GetMessage("ID_STG_POST_PULSE")))
			{
				_setupFile.StartPriorityMode = 0;
			}
			else if(mode.Equals(AppUtil.GetMessage("ID_STG_PULSE_AHEAD")))
			{
				_setupFile.StartPriorityMode = 1;
			}
			else if(mode.Equals(AppUtil.GetMessage("ID_STG_POST_LEVEL")))
			{
				_setupFile.StartPriorityMode = 2;
			}
			else if(mode.Equals(AppUtil.GetMessage("ID_STG_LEVEL_AHEAD")))
			{
				_setupFile.StartPriorityMode = 3;
			}
			else if(mode.Equals(AppUtil.GetMessage("ID_STG_MEMORY_1BY1")))
			{
				_setupFile.StartPriorityMode = 4;
			}
			else
			{
				_setupFile.StartPriorityMode = 0;
			}

			// Auto start uses codes 0 to 2, and LCD backlight below also uses codes 0 to 2. Both
			// fall back to 0.
			mode = grdSystemOperation[2,1].DisplayText;
			if(mode.Equals(AppUtil.GetMessage("ID_STG_CONTINUANCE")))
			{
				_setupFile.AutoStartSetting = 0;
			}
			else if(mode.Equals(AppUtil.GetMessage("ID_STG_EXECUTION")))
			{
				_setupFile.AutoStartSetting = 1;
			}
			else if(mode.Equals(AppUtil.GetMessage("ID_STG_STOP")))
			{
				_setupFile.AutoStartSetting = 2;
			}
			else
			{
				_setupFile.AutoStartSetting = 0;
			}

			mode = grdSystemOperation[3,1].DisplayText;
			if(mode.Equals(AppUtil.GetMessage("ID_STG_LIGHT")))
			{
				_setupFile.LCDBackLightSetting = 0;
			}
			else if(mode.Equals(AppUtil.GetMessage("ID_STG_TURN_OFF")))
			{
				_setupFile.LCDBackLightSetting = 1;
			}
			else if(mode.Equals(AppUtil.GetMessage("ID_STG_KEY_SYNC")))
			{
				_setupFile.LCDBackLightSetting = 2;
			}
			else
			{
				_setupFile.LCDBackLightSetting = 0;
			}
		}

		//internal function to convert system operation screen content from file
		private void GetSystemOperationDataFromFile()
		{
			// This is the reverse mapping of GetSystemOperationDataFromScreen. Any code outside
			// the known cases is shown as the code-0 text, so saving afterwards writes 0.
			byte mode = _setupFile.ControlInputMode;
			switch(mode)
			{
				case 0:
					_settingsData.SystemOperation.CtrlIPMode = AppUtil.GetMessage("ID_STG_DIRECT");
					break;
				case 1:
					_settingsData.SystemOperation.CtrlIPMode = AppUtil.GetMessage("ID_STG_BINARY");
					break;
				default:
					_settingsData.SystemOperation.CtrlIPMode = AppUtil.GetMessage("ID_STG_DIRECT");
					break;
			}
			
			mode = _setupFile.StartPriorityMode;
			switch(mode)
			 {
				 case 0:
					  _settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_POST_PULSE");
					 break;
				 case 1:
					 _settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_PULSE_AHEAD");
					 break;
				 case 2:
					 _settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_POST_LEVEL");
					 break;
				 case 3:
					 _settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_LEVEL_AHEAD");
					 break;
				 case 4:
					 _settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_MEMORY_1BY1");
					 break;
				 default:
					 _settingsData.SystemOperation.StartPriorityMode = AppUtil.GetMessage("ID_STG_POST_PULSE");
					 break;			
			 }
			mode = _setupFile.AutoStartSetting;
			switch(mode)
			{
				case 0:
					_settingsData.SystemOperation.AutoStartSetting = AppUtil.GetMessage("ID_STG_CONTINUANCE");
					break;
				case 1:
					_settingsData.SystemOperation.AutoStartSetting = AppUtil.GetMessage("ID_STG_EXECUTION");
					break;
				case 2:
					_settingsData.SystemOperation.AutoStartSetting = AppUtil.GetMessage("ID_STG_STOP");
					break;
				default:
					_settingsData.SystemOperation.AutoStartSetting = AppUtil.GetMessage("ID_STG_CONTINUANCE");
					break;				
			}

			mode = _setupFile.LCDBackLightSetting;
			switch(mode)
			{
				case 0:
					_settingsData.SystemOperation.LCDBkLight = AppUtil.GetMessage("ID_STG_LIGHT");
					break;
				case 1:
					_settingsData.SystemOperation.LCDBkLight = AppUtil.GetMessage("ID_STG_TURN_OFF");
					break;
				case 2:
					_settingsData.SystemOperation.LCDBkLight = AppUtil.GetMessage("ID_STG_KEY_SYNC");
					break;
				default:
					_settingsData.SystemOperation.LCDBkLight = AppUtil.GetMessage("ID_STG_LIGHT");
					break;
			}
		}

		//internal function to convert control output screen content to structure for file
		private void GetControlOutputDataFromScreen()
		{
			// The seconds label is stripped before byte.Parse, so "12" followed by the label is
			// saved as 12.
			string strlRpWtTime = grdControlOutput[0,1].DisplayText.Replace(AppUtil.GetMessage("ID_STG_SECS"), string.Empty);
			_setupFile.AmpSyncTime = byte.Parse(strlRpWtTime);
			// Minutes and seconds are combined into total seconds. For example, 2 minutes and 15
			// seconds saves 2×60+15 = 135.
			_setupFile.BGMSyncOutputTime = ushort.Parse((((int.Parse(grdControlOutput[1,1].DisplayText))*_syncOPTimeMinMax)+(int.Parse(grdControlOutput[1,3].DisplayText))).ToString());
			string strlCMSyncMode = grdControlOutput[2,1].DisplayText;
			// CM sync output mode uses codes 0, 2 and 3, and unknown text is saved as 0.
			if(strlCMSyncMode.Equals(AppUtil.GetMessage("ID_STG_SYNC")))
			{
				_setupFile.CMSyncOutputMode = 0;
			}
			else if(strlCMSyncMode.Equals(AppUtil.GetMessage("ID_STG_EMERGENCY")))
			{
				_setupFile.CMSyncOutputMode = 2;
			}
			else if(strlCMSyncMode.Equals(AppUtil.GetMessage("ID_STG_BUSY")))
			{
				_setupFile.CMSyncOutputMode = 3;
			}
			else
			{
				_setupFile.CMSyncOutputMode = 0;
			}
			// The CM sync time is built the same way from row 3, columns 1 and 3.
			_setupFile.CMSyncOutputTime = ushort.Parse((((int.Parse(grdControlOutput[3,1].DisplayText))*_syncOPTimeMinMax)+(int.Parse(grdControlOutput[3,3].DisplayText))).ToString());
			string strlBGMBlankInt = grdControlOutput[4,1].DisplayText;
			// Blank interval OFF is 0 and ON is 1, for both BGM and CM.
			if(strlBGMBlankInt.Equals(AppUtil.GetMessage("ID_STG_OFF")))
			{
				_setupFile.BGMBlankInterval = 0;
			}
			else if(strlBGMBlankInt.Equals(AppUtil.GetMessage("ID_STG_ON")))
			{
				_setupFile.BGMBlankInterval = 1;
			}
			else
			{
				_setupFile.BGMBlankInterval = 0;
			}
			string strlCMBlankInt = grdControlOutput[5,1].DisplayText;
			if(strlCMBlankInt.Equals(AppUtil.GetMessage("ID_STG_OFF")))
			{
				_setupFile.CMBlankInterval = 0;
			}
			else if(strlCMBlankInt.Equals(AppUtil.GetMessage("ID_STG_ON")))
			{
				_setupFile.CMBlankInterval = 1;
			}
			else
			{
				_setupFile.CMBlankInterval = 0;
			}

		}

		//internal function to convert control output screen content from file
		private void GetControlOutputDataFromFile()
		{
			// _syncOPTimeMinMax (60) is used both as the divisor and as the minute cap.
			int remainingSecs;
			byte mode;
			//Repeat Pulse Waiting Time:BGM/CM
			_settingsData.ControlOutput.RepWtTime = _setupFile.AmpSyncTime.ToString() + AppUtil.GetMessage("ID_STG_SECS");

			//BGM sync output time
			remainingSecs = ((int)_setupFile.BGMSyncOutputTime)/_syncOPTimeMinMax;
			// A total of 3600 or more shows as 60 minutes and 0 seconds. Below that, the minutes
			// come from division and the seconds from the remainder, e.g. 135 shows as 2 min 15 s.
			if(remainingSecs < 0)
			{
				_settingsData.ControlOutput.BGMSyncOPTimeMin = _syncOPTimeMinMin;
				_settingsData.ControlOutput.BGMSyncOPTimeSec = _syncOPTimeMinMin;
			}
			else if(remainingSecs >= _syncOPTimeMinMax)
			{
				_settingsData.ControlOutput.BGMSyncOPTimeMin = _syncOPTimeMinMax;
				_settingsData.ControlOutput.BGMSyncOPTimeSec = _syncOPTimeMinMin;
			}
			else
			{
				_settingsData.ControlOutput.BGMSyncOPTimeMin = remainingSecs;
				// The remainder of a division by 60 is at most 59, so the seconds shown always
				// stay within the seconds editor's range.
				remainingSecs = ((int)_setupFile.BGMSyncOutputTime)%_syncOPTimeMinMax;
				if(remainingSecs < 0)
				{
					_settingsData.ControlOutput.BGMSyncOPTimeSec = _syncOPTimeMinMin;
				}
				else if(remainingSecs > _syncOPTimeSecMax)
				{
					_settingsData.ControlOutput.BGMSyncOPTimeSec = _syncOPTimeSecMax;
				}
				else
				{
					_settingsData.ControlOutput.BGMSyncOPTimeSec = remainingSecs;
				}
			}
			
			//CM sync output mode
			mode = _setupFile.CMSyncOutputMode;
			// Codes 0, 2 and 3 have texts. Any other code shows as sync.
			switch(mode)
			{
				case 0:
					_settingsData.ControlOutput.CMSyncOPMode = AppUtil.GetMessage("ID_STG_SYNC");
					break;
				case 2:
					_settingsData.ControlOutput.CMSyncOPMode = AppUtil.GetMessage("ID_STG_EMERGENCY");
					break;
				case 3:
					_settingsData.ControlOutput.CMSyncOPMode = AppUtil.GetMessage("ID_STG_BUSY");
					break;
				default:
					_settingsData.ControlOutput.CMSyncOPMode = AppUtil.GetMessage("ID_STG_SYNC");
					break;
			}
			
			//CM sync output time
			remainingSecs = ((int)_setupFile.CMSyncOutputTime)/_syncOPTimeMinMax;
			if(remainingSecs < 0)
			{
				_settingsData.ControlOutput.CMSyncOPTimeMin = _syncOPTimeMinMin;
				_settingsData.ControlOutput.CMSyncOPTimeSec = _syncOPTimeMinMin;
			}
			else if(remainingSecs >= _syncOPTimeMinMax)
			{
				_settingsData.ControlOutput.CMSyncOPTimeMin = _syncOPTimeMinMax;
				_settingsData.ControlOutput.CMSyncOPTimeSec = _syncOPTimeMinMin;
			}
			else
			{
				_settingsData.ControlOutput.CMSyncOPTimeMin = remainingSecs;
				remainingSecs = ((int)_setupFile.CMSyncOutputTime)%_syncOPTimeMinMax;
				if(remainingSecs < 0)
				{
					_settingsData.ControlOutput.CMSyncOPTimeSec = _syncOPTimeMinMin;
				}
				else if(remainingSecs > _syncOPTimeSecMax)
				{
					_settingsData.ControlOutput.CMSyncOPTimeSec = _syncOPTimeSecMax;
				}
				else
				{
					_settingsData.ControlOutput.CMSyncOPTimeSec = remainingSecs;
				}
			}

			//BGM blank interval
			mode = _setupFile.BGMBlankInterval;
			// Codes other than 0 and 1 show as OFF.
			switch(mode)
			{
				case 0:
					_settingsData.ControlOutput.BGMBlankInt = AppUtil.GetMessage("ID_STG_OFF");
					break;
				case 1:
					_settingsData.ControlOutput.BGMBlankInt = AppUtil.GetMessage("ID_STG_ON");
					break;
				default:
					_settingsData.ControlOutput.BGMBlankInt = AppUtil.GetMessage("ID_STG_OFF");
					break;
			}

			//CM blank interval
			mode = _setupFile.CMBlankInterval;
			switch(mode)
			{
				case 0:
					_settingsData.ControlOutput.CMBlankInt = AppUtil.GetMessage("ID_STG_OFF");
					break;
				case 1:
					_settingsData.ControlOutput.CMBlankInt = AppUtil.GetMessage("ID_STG_ON");
					break;
				default:
					_settingsData.ControlOutput.CMBlankInt = AppUtil.GetMessage("ID_STG_OFF");
					break;
			}
		}

		//internal function to convert reproduction screen content to structure for file
		private void GetReproductionDataFromScreen()
		{
			// The external level text is parsed and divided by its step (1), so the value is
			// stored unchanged.
			string extIPLevel = grdReproduction[0,1].DisplayText;
			
			_setupFile.ExternalInputLevel = byte.Parse(((int.Parse(extIPLevel))/_extIPLevelStep).ToString());
			
			string repPriorityLevel = grdReproduction[1,1].DisplayText;
			// The order text is matched against the six permutations. For example, AUX>CM>BGM is
			// code 2 and BGM>CM>AUX is code 7.
			if(repPriorityLevel.Equals(AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM")))
			{
				_setupFile.PrioritySoundSource = 2;
			}
			else if(repPriorityLevel.Equals(AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM")))
			{
				_setupFile.PrioritySoundSource = 3;
			}
			else if(repPriorityLevel.Equals(AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM")))
			{
				_setupFile.PrioritySoundSource = 4;
			}
			else if(repPriorityLevel.Equals(AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX")))
			{
				_setupFile.PrioritySoundSource = 5;
			}
			else if(repPriorityLevel.Equals(AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM")))
			{
				_setupFile.PrioritySoundSource = 6;
			}
			else if(repPriorityLevel.Equals(AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX")))
			{
				_setupFile.PrioritySoundSource = 7;
			}
			else
			{
				_setupFile.PrioritySoundSource = 5;
			}
			// The seconds label is stripped from the fade-in and fade-out text, and the number is
			// stored as a byte.
			string fadeInOut = grdReproduction[2,1].DisplayText.Replace(AppUtil.GetMessage("ID_STG_SECS"), string.Empty);
			_setupFile.FadoIncarb = byte.Parse(((int.Parse(fadeInOut))/_fadeInOutStep).ToString());
			fadeInOut = grdReproduction[3,1].DisplayText.Replace(AppUtil.GetMessage("ID_STG_SECS"), string.Empty);
			_setupFile.FadeOutCurve = byte.Parse(((int.Parse(fadeInOut))/_fadeInOutStep).ToString());
			// The percent sign is stripped and the value divided by 10, so "70%" is stored as 7.
			string mixingLevel = grdReproduction[4,1].DisplayText.Replace(_percentage, string.Empty);
			_setupFile.MixingLevel = byte.Parse(((int.Parse(mixingLevel))/_mixingLevelStep).ToString());
		
		}

		//internal function to convert reproduction screen content from file
		private void GetReproductionDataFromFile()
		{
			// External input level is shown as the raw byte value.
			_settingsData.Reproduction.ExtIPLevel=_setupFile.ExternalInputLevel.ToString();
	
				byte prioritySoundSource = _setupFile.PrioritySoundSource;
				// Unknown codes show AUX>CM>BGM, the same text as code 2.
				switch(prioritySoundSource)
			{
				case 2:
					_settingsData.Reproduction.RepPriorityLevel = AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM");
					break;
				case 3:
					_settingsData.Reproduction.RepPriorityLevel = AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM");
					break;
				case 4:
					_settingsData.Reproduction.RepPriorityLevel = AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM");
					break;
				case 5:
					_settingsData.Reproduction.RepPriorityLevel = AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX");
					break;
				case 6:
					_settingsData.Reproduction.RepPriorityLevel = AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM");
					break;
				case 7:
					_settingsData.Reproduction.RepPriorityLevel = AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX");
					break;
				default:
					_settingsData.Reproduction.RepPriorityLevel = AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM");
					break;
			}			
			// Fade values outside 0 to 10 are shown as 0 seconds.
			if((_setupFile.FadoIncarb >= _fadeInOutMin)&&(_setupFile.FadoIncarb <= _fadeInOutMax))
			{
				_settingsData.Reproduction.FadeIn = ((byte)_setupFile.FadoIncarb).ToString()+AppUtil.GetMessage("ID_STG_SECS");
			}
			else
			{
				_settingsData.Reproduction.FadeIn = _fadeInMin.ToString()+AppUtil.GetMessage("ID_STG_SECS");
			}			
			if((_setupFile.FadeOutCurve >= _fadeInOutMin)&&(_setupFile.FadeOutCurve <= _fadeInOutMax))
			{
				_settingsData.Reproduction.FadeOut = ((byte)_setupFile.FadeOutCurve).ToString()+AppUtil.GetMessage("ID_STG_SECS");
			}
			else
			{
				_settingsData.Reproduction.FadeOut = _fadeOutMin.ToString()+AppUtil.GetMessage("ID_STG_SECS");
			}			
			// The stored byte is multiplied by 10 for display, so 7 becomes "70%".
			_settingsData.Reproduction.MixingLevel = ((byte)_setupFile.MixingLevel * _mixingLevelStep).ToString()+_percentage;
		}
					
		//internal function to convert control input screen content to structure for file write
		private void GetControlInputDataFromScreen()
		{
			string strlOutputData = string.Empty;
			string strlPlaylist = string.Empty;
			string strlIntTime = string.Empty;
			string strlRepFreq = string.Empty;
			string strlShuffle = string.Empty;
			string strlEmergency = string.Empty;
			string strlRepMode = string.Empty;
			
			// The grid's row count decides how many sections are written: every direct-mode row,
			// or every binary-mode row, depending on how InitializeControlInput sized the grid.
			int totalRows = grdControlInput.RowsCount-1;
			for(int cntRow=0;cntRow<totalRows;cntRow++)
			{
				strlOutputData = _settingsData.ControlInput.PLName.GetValue(cntRow).ToString();
				// The none text and an empty name both write FileManagerUtil.None. Special entries
				// write their own FileManagerUtil markers.
				if(strlOutputData.Equals(_noneDisplay)||strlOutputData.Equals(string.Empty))
				{
					strlOutputData = FileManagerUtil.None;
				}
				else if(strlOutputData.Equals(AppUtil.GetMessage("ID_STG_FADE")))
				{
					strlOutputData=FileManagerUtil.Fade;
				}
				else if(strlOutputData.Equals(AppUtil.GetMessage("ID_STG_DEL")))
				{
					strlOutputData=FileManagerUtil.Deletion;
				}
				else if(strlOutputData.Equals(AppUtil.GetMessage("ID_STG_REC")))
				{
					strlOutputData=FileManagerUtil.Recording;
				}
				else if(strlOutputData.Equals(AppUtil.GetMessage("ID_STG_STP1")))
				{
					strlOutputData=FileManagerUtil.CMStop;
				}
				else if(strlOutputData.Equals(AppUtil.GetMessage("ID_STG_STP2")))
				{
					strlOutputData=FileManagerUtil.BGMStop;
				}
				else
				{
					strlPlaylist = strlOutputData;
					// Anything else must be a playlist number, because int.Parse throws on other
					// text. Numbers inside the CM or BGM range set that output type; a number
					// outside both ranges is written as the output field itself.
					int playListData = int.Parse(strlPlaylist);
					if((playListData>=(int)FileManagerUtil.PlaylistCMStart)&&(playListData<=(int)FileManagerUtil.PlaylistCMEnd))
					{
						strlOutputData = FileManagerUtil.CM;
					}
					else if((playListData>=(int)FileManagerUtil.PlaylistBGMStart)&&(playListData<=(int)FileManagerUtil.PlaylistBGMEnd))
					{
						strlOutputData = FileManagerUtil.BGM;
					}
					
					// An empty interrupt time is saved as 0 seconds.
					int intlMinutes = 0;
					int intlSeconds = 0;

					string strlTimeInMinAndSecs = _settingsData.ControlInput.IntTime.GetValue(cntRow).ToString();
					if(!strlTimeInMinAndSecs.Equals(string.Empty))
					{
						GetMinsAndSecs(strlTimeInMinAndSecs, ref intlMinutes, ref intlSeconds);
					}               
					else
					{
						intlMinutes = _syncOPTimeMinMin;
						intlSeconds = _syncOPTimeMinMin;
					}
					// The time is saved in total seconds, so 3 min 7 s is written as 187.
					strlIntTime = ((intlMinutes*_syncOPTimeMinMax)+intlSeconds).ToString();
					
					
					string repeatFreq = _settingsData.ControlInput.RepFreq.GetValue(cntRow).ToString();
					// The localized endless text is written as FileManagerUtil.EndlessCount. Any
					// other frequency text is written as it stands.
					if(repeatFreq.Equals(AppUtil.GetMessage("ID_STG_ENDLESS")))
					{
						strlRepFreq = FileManagerUtil.EndlessCount;
					}
					else
					{
						strlRepFreq = repeatFreq;
					}
					
					if((_settingsData.ControlInput.Shuffle.GetValue(cntRow).ToString()).Equals(AppUtil.GetMessage("ID_STG_ON")))
					{
						strlShuffle = FileManagerUtil.ShuffleOn;
					}
					else
					{
						strlShuffle = FileManagerUtil.ShuffleOff;
					}
					// Emergency is written only for CM-range playlists. Any other row writes an
					// empty emergency field.
					if((playListData>=(int)FileManagerUtil.PlaylistCMStart)&&(playListData<=(int)FileManagerUtil.PlaylistCMEnd))
					{
						if((_settingsData.ControlInput.Emergency.GetValue(cntRow).ToString()).Equals(AppUtil.GetMessage("ID_STG_EMERGENCY")))
						{
							strlEmergency = FileManagerUtil.EmergencyOn;
						}
						else
						{
							strlEmergency = FileManagerUtil.EmergencyOff;
						}
					}
					else
					{
						strlEmergency = string.Empty;
					}

					// Only the continuous text maps to ContMode. Any other repeat mode text,
					// including empty, is saved as StepMode.
					if((_settingsData.ControlInput.RepMode.GetValue(cntRow).ToString()).Equals(AppUtil.GetMessage("ID_STG_CONT")))
					{
						strlRepMode = FileManagerUtil.ContMode;
					}
					else
					{
						strlRepMode = FileManagerUtil.StepMode;
					}
				}
				// Section names are 1-based. For example, slot 2 is written under ControlInputSec
				// followed by "3".
				_keyFile.SetKeySettings(FileManagerUtil.ControlInputSec+(cntRow+1).ToString(), strlOutputData, strlPlaylist, 
					                                                                            strlRepFreq, strlIntTime,
                                                                                                strlShuffle, strlEmergency,
                                                                                                strlRepMode);
			}
		}

		//internal function to convert function key screen content to structure for file write
		private void GetFunctionKeyDataFromScreen()
		{
			string strlOutputData = string.Empty;
			string strlPlaylist = string.Empty;
			string strlIntTime = string.Empty;
			string strlRepFreq = string.Empty;
			string strlShuffle = string.Empty;
			string strlEmergency = string.Empty;
			string strlRepMode = string.Empty;

			// This does the same conversion as the control input save for the four function key
			// rows, without the special entries, which the function key grid never holds.
			for(int cntRow=0;cntRow<_functionKeyRowCount;cntRow++)
			{
				strlOutputData = _settingsData.FunctionKey.PLName.GetValue(cntRow).ToString();
				if(strlOutputData.Equals(_noneDisplay)||strlOutputData.Equals(string.Empty))
				{
					strlOutputData = FileManagerUtil.None;
				}
				else
				{
					strlPlaylist = strlOutputData;
					int playListData = int.Parse(strlPlaylist);
					if((playListData>=(int)FileManagerUtil.PlaylistCMStart)&&(playListData<=(int)FileManagerUtil.PlaylistCMEnd))
					{
						strlOutputData = FileManagerUtil.CM;
					}
					else if((playListData>=(int)FileManagerUtil.PlaylistBGMStart)&&(playListData<=(int)FileManagerUtil.PlaylistBGMEnd))
					{
						strlOutputData = FileManagerUtil.BGM;
					}
					
					int intlMinutes = 0;
					int intlSeconds = 0;
					
					string strlTimeInMinAndSecs = _settingsData.FunctionKey.IntTime.GetValue(cntRow).ToString();
					if(!strlTimeInMinAndSecs.Equals(string.Empty))
					{
						GetMinsAndSecs(strlTimeInMinAndSecs, ref intlMinutes, ref intlSeconds);
					}               
					else
					{
						intlMinutes = _syncOPTimeMinMin;
						intlSeconds = _syncOPTimeMinMin;
					}
					strlIntTime = ((intlMinutes*_syncOPTimeMinMax)+intlSeconds).ToString();
					
					
					string repeatFreq = _settingsData.FunctionKey.RepFreq.GetValue(cntRow).ToString();
					if(repeatFreq.Equals(AppUtil.GetMessage("ID_STG_ENDLESS")))
					{
						strlRepFreq = FileManagerUtil.EndlessCount;
					}
					else
					{
						strlRepFreq = repeatFreq;
					}
                    
					if((_settingsData.FunctionKey.Shuffle.GetValue(cntRow).ToString()).Equals(AppUtil.GetMessage("ID_STG_ON")))
					{
						strlShuffle = FileManagerUtil.ShuffleOn;
					}
					else
					{
						strlShuffle = FileManagerUtil.ShuffleOff;
					}
					if((playListData>=(int)FileManagerUtil.PlaylistCMStart)&&(playListData<=(int)FileManagerUtil.PlaylistCMEnd))
					{
						if((_settingsData.FunctionKey.Emergency.GetValue(cntRow).ToString()).Equals(AppUtil.GetMessage("ID_STG_EMERGENCY")))
						{
							strlEmergency = FileManagerUtil.EmergencyOn;
						}
						else
						{
							strlEmergency = FileManagerUtil.EmergencyOff;
						}
					}
					else
					{
						strlEmergency = string.Empty;
					}

					if((_settingsData.FunctionKey.RepMode.GetValue(cntRow).ToString()).Equals(AppUtil.GetMessage("ID_STG_CONT")))
					{
						strlRepMode = FileManagerUtil.ContMode;
					}
					else
					{
						strlRepMode = FileManagerUtil.StepMode;
					}
				}
				// Function key sections are named FunctionKeySec plus the 1-based row, from 1 to
				// 4.
				_keyFile.SetKeySettings(FileManagerUtil.FunctionKeySec+(cntRow+1).ToString(), strlOutputData, strlPlaylist, 
					strlRepFreq, strlIntTime,
					strlShuffle, strlEmergency,
					strlRepMode);
			}
		}

		//internal function to convert dialog data to CIP grid
		private void GetStartNoEditDataToCtrlIP(StartNumberEdit startNumberEdit, int rowIndex)
		{
			// Applies a confirmed StartNumberEdit to one control input slot. The generic stop
			// choice becomes stop-1 at row 15 or stop-2 at row 14. On any other row the stop
			// choice leaves the existing name unchanged.
			string startPlaylistName=startNumberEdit.PlaylistName;
			if(startPlaylistName.Equals(AppUtil.GetMessage("ID_STG_STP")))
			{
				if(rowIndex+1 == _stop1ControlIPRow)
				{
					_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_STP1"),rowIndex);
				}
				else if(rowIndex+1 == _stop2ControlIPRow)
				{
					_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_STP2"),rowIndex);
				}
			}
			else
			{
				_settingsData.ControlInput.PLName.SetValue(startPlaylistName,rowIndex);
			}
			// Every detail field is cleared first, so none and special entries end up with blank
			// details.
			_settingsData.ControlInput.RepMode.SetValue(string.Empty,rowIndex);
			_settingsData.ControlInput.RepFreq.SetValue(string.Empty,rowIndex);
			_settingsData.ControlInput.IntTime.SetValue(string.Empty,rowIndex);
			_settingsData.ControlInput.Shuffle.SetValue(string.Empty,rowIndex);
			_settingsData.ControlInput.Emergency.SetValue(string.Empty,rowIndex);
			// Details are copied back only for playlist choices. The interrupt time is formatted
			// only when the dialog's minutes are not −1 (_minNullVal), so a row with no time keeps
			// an empty cell.
			if(!startPlaylistName.Equals(_noneDisplay) && !startPlaylistName.Equals(AppUtil.GetMessage("ID_STG_FADE")) && !startPlaylistName.Equals(AppUtil.GetMessage("ID_STG_DEL")) && !startPlaylistName.Equals(AppUtil.GetMessage("ID_STG_REC")) && !startPlaylistName.Equals(AppUtil.GetMessage("ID_STG_STP")))
			{
				_settingsData.ControlInput.RepMode.SetValue(startNumberEdit.RepMode,rowIndex);
				_settingsData.ControlInput.RepFreq.SetValue(startNumberEdit.RepFreq,rowIndex);
				if(!startNumberEdit.TimeIntMin.Equals(_minNullVal))
				{
					// For example, 3 minutes and 7 seconds becomes "03", the minutes label, a
					// space, "07" and the seconds label.
					string strlIntTime = string.Format(_timeFormat,startNumberEdit.TimeIntMin,AppUtil.GetMessage("ID_STG_MINS"),startNumberEdit.TimeIntSec,AppUtil.GetMessage("ID_STG_SECS"));
					_settingsData.ControlInput.IntTime.SetValue(strlIntTime,rowIndex);
				}
				_settingsData.ControlInput.Shuffle.SetValue(startNumberEdit.Shuffle,rowIndex);
				_settingsData.ControlInput.Emergency.SetValue(startNumberEdit.Emergency,rowIndex);
			}
            grdControlInput.Refresh();
			// The grid reads the arrays directly, so it is refreshed, and the menus are recomputed
			// because the row may have changed between empty and occupied.
			CIP_Selection_SelectionChange(null,null);
		}

		//internal function to convert dialog data to FunKey grid
		private void GetStartNoEditDataToFunKey(StartNumberEdit startNumberEdit, int rowIndex)
		{
			// The function key version writes the dialog's name as it stands, because function
			// keys have no special rows.
			string startPlaylistName=startNumberEdit.PlaylistName;
			
			_settingsData.FunctionKey.PLName.SetValue(startPlaylistName,rowIndex);
			_settingsData.FunctionKey.RepMode.SetValue(string.Empty,rowIndex);
			_settingsData.FunctionKey.RepFreq.SetValue(string.Empty,rowIndex);
			_settingsData.FunctionKey.IntTime.SetValue(string.Empty,rowIndex);
			_settingsData.FunctionKey.Shuffle.SetValue(string.Empty,rowIndex);
			_settingsData.FunctionKey.Emergency.SetValue(string.Empty,rowIndex);
			if(!startPlaylistName.Equals(_noneDisplay))
			{
				_settingsData.FunctionKey.RepMode.SetValue(startNumberEdit.RepMode,rowIndex);
				_settingsData.FunctionKey.RepFreq.SetValue(startNumberEdit.RepFreq,rowIndex);
				if(!startNumberEdit.TimeIntMin.Equals(_minNullVal))
				{
					string intTime = string.Format(_timeFormat,startNumberEdit.TimeIntMin,AppUtil.GetMessage("ID_STG_MINS"),startNumberEdit.TimeIntSec,AppUtil.GetMessage("ID_STG_SECS"));
					_settingsData.FunctionKey.IntTime.SetValue(intTime,rowIndex);
				}
				_settingsData.FunctionKey.Shuffle.SetValue(startNumberEdit.Shuffle,rowIndex);
				_settingsData.FunctionKey.Emergency.SetValue(startNumberEdit.Emergency,rowIndex);
			}
			grdFunctionKey.Refresh();
			FK_Selection_SelectionChange(null,null);
		}

		//internal function to convert control input data stored in file to screen
		private void GetControlInputDataFromFile()
		{
			string strlOutputData = string.Empty;
			string strlPlaylist = string.Empty;
			string strlIntTime = string.Empty;
			string strlRepFreq = string.Empty;
			string strlShuffle = string.Empty;
			string strlEmergency = string.Empty;
			string strlRepMode = string.Empty;
			int playListData = 0;
			bool breakFlag = false;

			//based on control input mode, special settings are permitted or not
			if(grdSystemOperation[0,1].DisplayText.Equals(AppUtil.GetMessage("ID_STG_BINARY")))
			{
				// breakFlag is true in binary mode, where special entries read from the file are
				// shown as the none text.
				breakFlag = true;
			}
			else
			{
				breakFlag = false;
			}
			bool isFileError = false; //if file error occurs, the breakFlag is not used for file handling but for grid writing stopping
			// BinaryCISecCount slots are always filled, even in direct mode, so switching modes
			// later finds every array slot set.
			for(int cntRow=0;cntRow<((int)FileManagerUtil.BinaryCISecCount);cntRow++)
			{
				if(!isFileError)
				{
					// After the first failed read, no further sections are read, and every
					// remaining slot keeps the empty values set below.
					isFileError = !_keyFile.ReadKeySettings(FileManagerUtil.ControlInputSec+(cntRow+1).ToString(), ref strlOutputData, ref strlPlaylist, 
																													ref strlRepFreq, ref strlIntTime,
																													ref strlShuffle, ref strlEmergency,
																													ref strlRepMode);
				}
				// Each slot is reset and numbered 1 upward before the file values are applied, so
				// no stale text from a previous load remains.
				_settingsData.ControlInput.SNo.SetValue((int)(cntRow+1),cntRow);
				_settingsData.ControlInput.PLName.SetValue(string.Empty,cntRow);
				_settingsData.ControlInput.RepMode.SetValue(string.Empty,cntRow);
				_settingsData.ControlInput.RepFreq.SetValue(string.Empty,cntRow);
				_settingsData.ControlInput.IntTime.SetValue(string.Empty,cntRow);
				_settingsData.ControlInput.Shuffle.SetValue(string.Empty,cntRow);
				_settingsData.ControlInput.Emergency.SetValue(string.Empty,cntRow);
				//data should be filled in grid only if atleast till number of rows displayed on screen in direct control mode (irrespective of the control input mode)
				if(!isFileError)
				{
					// CM and BGM entries get a three-digit playlist name and their detail fields
					// translated to display text.
					if(strlOutputData.Equals(FileManagerUtil.CM)||strlOutputData.Equals(FileManagerUtil.BGM))
					{
						playListData = int.Parse(strlPlaylist);
						_settingsData.ControlInput.PLName.SetValue(string.Format(_playlistFormat,playListData),cntRow);
						if(strlRepMode.Equals(FileManagerUtil.ContMode))
						{
							_settingsData.ControlInput.RepMode.SetValue(AppUtil.GetMessage("ID_STG_CONT"),cntRow);
						}
						else if(strlRepMode.Equals(FileManagerUtil.StepMode))
						{
							_settingsData.ControlInput.RepMode.SetValue(AppUtil.GetMessage("ID_STG_SINGLE"),cntRow);
						}
						else
						{
							_settingsData.ControlInput.RepMode.SetValue(string.Empty,cntRow);
						}
						if(strlRepFreq.Equals(FileManagerUtil.EndlessCount))
						{
							_settingsData.ControlInput.RepFreq.SetValue(AppUtil.GetMessage("ID_STG_ENDLESS"),cntRow);
						}
						else
						{
							_settingsData.ControlInput.RepFreq.SetValue(strlRepFreq,cntRow);
						}
						if(!strlIntTime.Equals(string.Empty))
						{
							// The stored total seconds are split with 60. For example, 187 shows
							// as minutes 03 and seconds 07 in _timeFormat.
							int intlMinutes = int.Parse(strlIntTime)/_syncOPTimeMinMax;
							int intlSeconds = int.Parse(strlIntTime)%_syncOPTimeMinMax;
							string strlTimeInMinAndSecs = string.Format(_timeFormat,intlMinutes,AppUtil.GetMessage("ID_STG_MINS"),intlSeconds,AppUtil.GetMessage("ID_STG_SECS"));
							_settingsData.ControlInput.IntTime.SetValue(strlTimeInMinAndSecs,cntRow);
						}
						if(strlShuffle.Equals(FileManagerUtil.ShuffleOn))
						{
							_settingsData.ControlInput.Shuffle.SetValue(AppUtil.GetMessage("ID_STG_ON"),cntRow);
						}
						else if(strlShuffle.Equals(FileManagerUtil.ShuffleOff))
						{
							_settingsData.ControlInput.Shuffle.SetValue(AppUtil.GetMessage("ID_STG_OFF"),cntRow);
						}
						else
						{
							_settingsData.ControlInput.Shuffle.SetValue(string.Empty,cntRow);
						}
						// The emergency column is shown only for CM-range playlists. Emergency-off
						// shows as the "usually" text.
						if((playListData >= (int)FileManagerUtil.PlaylistCMStart)&&(playListData<=(int)FileManagerUtil.PlaylistCMEnd))
						{
							if(strlEmergency.Equals(FileManagerUtil.EmergencyOn))
							{
								_settingsData.ControlInput.Emergency.SetValue(AppUtil.GetMessage("ID_STG_EMERGENCY"),cntRow);
							}
							else if(strlEmergency.Equals(FileManagerUtil.EmergencyOff))
							{
								_settingsData.ControlInput.Emergency.SetValue(AppUtil.GetMessage("ID_STG_USUALLY"),cntRow);
							}
							else
							{
								_settingsData.ControlInput.Emergency.SetValue(string.Empty,cntRow);
							}
						}
						else
						{
							_settingsData.ControlInput.Emergency.SetValue(string.Empty,cntRow);
						}
					}
					else if(strlOutputData.Equals(FileManagerUtil.None)) 
					{
						_settingsData.ControlInput.PLName.SetValue(_noneDisplay,cntRow);
					}
					else
					{
						// In direct mode, a special marker is shown only on its fixed row: CM stop
						// on 15, BGM stop on 14, fade on 11, recording on 12, deletion on 13. A
						// marker anywhere else shows as none.
						if((!breakFlag))
						{
							if(strlOutputData.Equals(FileManagerUtil.CMStop)&&((cntRow+1)==_stop1ControlIPRow))
							{
								_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_STP1"),cntRow);
							}
							else if(strlOutputData.Equals(FileManagerUtil.BGMStop)&&((cntRow+1)==_stop2ControlIPRow))
							{
								_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_STP2"),cntRow);
							}
							else if(strlOutputData.Equals(FileManagerUtil.Fade)&&((cntRow+1)==_fadeControlIPRow))
							{
								_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_FADE"),cntRow);
							}
							else if(strlOutputData.Equals(FileManagerUtil.Recording)&&((cntRow+1)==_recControlIPRow))
							{
								_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_REC"),cntRow);
							}
							else if(strlOutputData.Equals(FileManagerUtil.Deletion) && ((cntRow+1)==_delControlIPRow))
							{
								_settingsData.ControlInput.PLName.SetValue(AppUtil.GetMessage("ID_STG_DEL"),cntRow);
							}
							else
							{
								_settingsData.ControlInput.PLName.SetValue(_noneDisplay,cntRow);
							}
						}
						else
						{
							_settingsData.ControlInput.PLName.SetValue(_noneDisplay,cntRow);
						}
					}
				}
			}
		}

		//internal function to convert function key data stored in file to screen
		private void GetFunctionKeyDataFromFile()
		{
			string strlOutputData = string.Empty;
			string strlPlaylist = string.Empty;
			string strlIntTime = string.Empty;
			string strlRepFreq = string.Empty;
			string strlShuffle = string.Empty;
			string strlEmergency = string.Empty;
			string strlRepMode = string.Empty;
			int playListData = 0;
			bool breakFlag = false;
			// Loads the four function key rows. breakFlag here records a failed read, after which
			// the remaining rows stay empty. Any output type other than CM or BGM shows as none.
			for(int cntRow=0;cntRow<_functionKeyRowCount;cntRow++)
			{
				if(!breakFlag)
				{
					breakFlag = !_keyFile.ReadKeySettings(FileManagerUtil.FunctionKeySec+(cntRow+1).ToString(), ref strlOutputData, ref strlPlaylist, 
																												ref strlRepFreq, ref strlIntTime,
																												ref strlShuffle, ref strlEmergency,
																												ref strlRepMode);
				}
				_settingsData.FunctionKey.SNo.SetValue((int)(cntRow+1),cntRow);
				_settingsData.FunctionKey.PLName.SetValue(string.Empty,cntRow);
				_settingsData.FunctionKey.RepMode.SetValue(string.Empty,cntRow);
				_settingsData.FunctionKey.RepFreq.SetValue(string.Empty,cntRow);
				_settingsData.FunctionKey.IntTime.SetValue(string.Empty,cntRow);
				_settingsData.FunctionKey.Shuffle.SetValue(string.Empty,cntRow);
				_settingsData.FunctionKey.Emergency.SetValue(string.Empty,cntRow);
				if(!breakFlag)
				{
					if(strlOutputData.Equals(FileManagerUtil.CM)||strlOutputData.Equals(FileManagerUtil.BGM))
					{
						playListData = int.Parse(strlPlaylist);
						_settingsData.FunctionKey.PLName.SetValue(string.Format(_playlistFormat,playListData),cntRow);
						if(strlRepMode.Equals(FileManagerUtil.ContMode))
						{
							_settingsData.FunctionKey.RepMode.SetValue(AppUtil.GetMessage("ID_STG_CONT"),cntRow);
						}
						else if(strlRepMode.Equals(FileManagerUtil.StepMode))
						{
							_settingsData.FunctionKey.RepMode.SetValue(AppUtil.GetMessage("ID_STG_SINGLE"),cntRow);
						}
						else
						{
							_settingsData.FunctionKey.RepMode.SetValue(string.Empty,cntRow);
						}
						if(strlRepFreq.Equals(FileManagerUtil.EndlessCount))
						{
							_settingsData.FunctionKey.RepFreq.SetValue(AppUtil.GetMessage("ID_STG_ENDLESS"),cntRow);
						}
						else
						{
							_settingsData.FunctionKey.RepFreq.SetValue(strlRepFreq,cntRow);
						}
						if(!strlIntTime.Equals(string.Empty))
						{
							int intlMinutes = int.Parse(strlIntTime)/_syncOPTimeMinMax;
							int intlSeconds = int.Parse(strlIntTime)%_syncOPTimeMinMax;
							string strlTimeInMinAndSecs = string.Format(_timeFormat,intlMinutes,AppUtil.GetMessage("ID_STG_MINS"),intlSeconds,AppUtil.GetMessage("ID_STG_SECS"));
							_settingsData.FunctionKey.IntTime.SetValue(strlTimeInMinAndSecs,cntRow);
						}
						if(strlShuffle.Equals(FileManagerUtil.ShuffleOn))
						{
							_settingsData.FunctionKey.Shuffle.SetValue(AppUtil.GetMessage("ID_STG_ON"),cntRow);
						}
						else if(strlShuffle.Equals(FileManagerUtil.ShuffleOff))
						{
							_settingsData.FunctionKey.Shuffle.SetValue(AppUtil.GetMessage("ID_STG_OFF"),cntRow);
						}
						else
						{
							_settingsData.FunctionKey.Shuffle.SetValue(string.Empty,cntRow);
						}
						if((playListData >= (int)FileManagerUtil.PlaylistCMStart)&&(playListData <= (int)FileManagerUtil.PlaylistCMEnd))
						{
							if(strlEmergency.Equals(FileManagerUtil.EmergencyOn))
							{
								_settingsData.FunctionKey.Emergency.SetValue(AppUtil.GetMessage("ID_STG_EMERGENCY"),cntRow);
							}
							else if(strlEmergency.Equals(FileManagerUtil.EmergencyOff))
							{
								_settingsData.FunctionKey.Emergency.SetValue(AppUtil.GetMessage("ID_STG_USUALLY"),cntRow);
							}
							else
							{
								_settingsData.FunctionKey.Emergency.SetValue(string.Empty,cntRow);
							}
						}
						else
						{
							_settingsData.FunctionKey.Emergency.SetValue(string.Empty,cntRow);
						}
					}
					else if(strlOutputData.Equals(FileManagerUtil.None)) 
					{
						_settingsData.FunctionKey.PLName.SetValue(_noneDisplay,cntRow);
					}
					else
					{
						_settingsData.FunctionKey.PLName.SetValue(_noneDisplay,cntRow);
					}
				}
			}
		}

		//internal function to store existing grid content before reloading grid; this is needed to avoid dual stops
		internal void SetControlInputDataOnScreen()
		{
			// directMode is set when the binary mode text is selected.
			bool directMode = false;
			if(((grdSystemOperation[0,1].DisplayText).Equals(AppUtil.GetMessage("ID_STG_BINARY"))))
			{
				directMode = true;
			}
			else
			{
				directMode = false;
			}
			string plName = string.Empty;
			if(directMode)
			{
				// Slots from DirectCISecCount upward that are still empty are set to the none text
				// with cleared details. Lower slots lose any special entry, which becomes the none
				// text.
				for(int cntRow=0;cntRow<((int)FileManagerUtil.BinaryCISecCount);cntRow++)
				{
					plName = _settingsData.ControlInput.PLName.GetValue(cntRow).ToString();
					//data should be filled in grid only if atleast till number of rows displayed on screen in direct control mode (irrespective of the control input mode)
					if(cntRow>=((int)FileManagerUtil.DirectCISecCount))
					{
						if(_settingsData.ControlInput.PLName.GetValue(cntRow).ToString().Equals(string.Empty))
						{
							_settingsData.ControlInput.PLName.SetValue(_noneDisplay,cntRow);
							_settingsData.ControlInput.RepMode.SetValue(string.Empty,cntRow);
							_settingsData.ControlInput.RepFreq.SetValue(string.Empty,cntRow);
							_settingsData.ControlInput.IntTime.SetValue(string.Empty,cntRow);
							_settingsData.ControlInput.Shuffle.SetValue(string.Empty,cntRow);
							_settingsData.ControlInput.Emergency.SetValue(string.Empty,cntRow);
						}
					}
					else
					{
						if(plName.Equals(AppUtil.GetMessage("ID_STG_FADE"))||plName.Equals(AppUtil.GetMessage("ID_STG_DEL"))||plName.Equals(AppUtil.GetMessage("ID_STG_REC"))||plName.Equals(AppUtil.GetMessage("ID_STG_STP1"))||plName.Equals(AppUtil.GetMessage("ID_STG_STP2")))
						{
							_settingsData.ControlInput.PLName.SetValue(_noneDisplay,cntRow);
							_settingsData.ControlInput.RepMode.SetValue(string.Empty,cntRow);
							_settingsData.ControlInput.RepFreq.SetValue(string.Empty,cntRow);
							_settingsData.ControlInput.IntTime.SetValue(string.Empty,cntRow);
							_settingsData.ControlInput.Shuffle.SetValue(string.Empty,cntRow);
							_settingsData.ControlInput.Emergency.SetValue(string.Empty,cntRow);
						}
					}
				}
			}
		}

		//internal functions to initialize grids
		private void InitializeSystemOperation()
		{
			// The grid is built as four label rows with a combo in column 1. Each combo starts
			// from the text loaded into _settingsData and offers its fixed option list.
			grdSystemOperation.AutoScroll=false;
			grdSystemOperation.RowsCount = _systemOperationRowCount;
			grdSystemOperation.ColumnsCount = _systemOperationColCount;
			grdSystemOperation.FixedRows = _setupFixedRows;
			grdSystemOperation.FixedColumns = _setupFixedCols;
			grdSystemOperation.Selection.EnableMultiSelection = false;
			grdSystemOperation.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;

			//initialize the control behaviour structures
			_systemOperationBehaviour = new SystemOperationBehaviour(this);
			
			//control input mode
			int rowIndex = 0;
			string chName = AppUtil.GetMessage("ID_STG_CTRL_IP_MODE");
			grdSystemOperation[rowIndex,0] = new SourceGrid2.Cells.Real.Header(chName, _realHeaderModel, _realRowHeaderModel);
			grdSystemOperation[rowIndex,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
			
			//start priority mode
			rowIndex++;
			chName = AppUtil.GetMessage("ID_STG_SRT_PRTY_MODE");
			grdSystemOperation[rowIndex,0] = new SourceGrid2.Cells.Real.Header(chName, _realHeaderModel, _realRowHeaderModel);
			grdSystemOperation[rowIndex,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
			
			//auto start setting
			rowIndex++;
			chName = AppUtil.GetMessage("ID_STG_AUTO_SRT_STG");
			grdSystemOperation[rowIndex,0] = new SourceGrid2.Cells.Real.Header(chName, _realHeaderModel, _realRowHeaderModel);
			grdSystemOperation[rowIndex,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
			
			//LCD back light
			rowIndex++;
			chName = AppUtil.GetMessage("ID_STG_LCD_BKLIGHT");
			grdSystemOperation[rowIndex,0] = new SourceGrid2.Cells.Real.Header(chName, _realHeaderModel, _realRowHeaderModel);
			grdSystemOperation[rowIndex,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

			// The label column gets 5/20 of the grid width. For example, a width of 410 gives
			// 410/20 = 20, and 20×5 = 100.
			int tempWid = grdSystemOperation.Width/20;
			grdSystemOperation.Columns[0].Width = tempWid*5;
			
			//control input mode
			rowIndex = 0;
			string[] ctrlIPMode = new string[2];
			ctrlIPMode[0] = AppUtil.GetMessage("ID_STG_DIRECT");
			ctrlIPMode[1] = AppUtil.GetMessage("ID_STG_BINARY");
			chName = _settingsData.SystemOperation.CtrlIPMode;
			// Combo options are built in the same order as the codes in
			// GetSystemOperationDataFromScreen, and all four value cells share one behaviour
			// instance.
			grdSystemOperation[rowIndex,1] = new SourceGrid2.Cells.Real.ComboBox(chName, typeof(string), ctrlIPMode, true);
			grdSystemOperation[rowIndex,1].Behaviors.Add(_systemOperationBehaviour);
			grdSystemOperation[rowIndex,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			//start priority mode
			rowIndex++;
			string[] stopPulse = new string[5];
			stopPulse[0] = AppUtil.GetMessage("ID_STG_POST_PULSE");
			stopPulse[1] = AppUtil.GetMessage("ID_STG_PULSE_AHEAD");
			stopPulse[2] = AppUtil.GetMessage("ID_STG_POST_LEVEL");
			stopPulse[3] = AppUtil.GetMessage("ID_STG_LEVEL_AHEAD");
			stopPulse[4] = AppUtil.GetMessage("ID_STG_MEMORY_1BY1");
			chName = _settingsData.SystemOperation.StartPriorityMode;
			grdSystemOperation[rowIndex,1] = new SourceGrid2.Cells.Real.ComboBox(chName, typeof(string), stopPulse, true);
			grdSystemOperation[rowIndex,1].Behaviors.Add(_systemOperationBehaviour);
			grdSystemOperation[rowIndex,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			//auto start setting
			rowIndex++;
			string[] autoStart = new string[3];
			autoStart[0] = AppUtil.GetMessage("ID_STG_CONTINUANCE");
			autoStart[1] = AppUtil.GetMessage("ID_STG_EXECUTION");
			autoStart[2] = AppUtil.GetMessage("ID_STG_STOP");
			chName = _settingsData.SystemOperation.AutoStartSetting;
			grdSystemOperation[rowIndex,1] = new SourceGrid2.Cells.Real.ComboBox(chName, typeof(string), autoStart, true);
			grdSystemOperation[rowIndex,1].Behaviors.Add(_systemOperationBehaviour);
			grdSystemOperation[rowIndex,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			//LCD back light
			rowIndex++;
			string[] lcdbkLight = new string[3];
			lcdbkLight[0] = AppUtil.GetMessage("ID_STG_LIGHT");
			lcdbkLight[1] = AppUtil.GetMessage("ID_STG_TURN_OFF");
			lcdbkLight[2] = AppUtil.GetMessage("ID_STG_KEY_SYNC");
			chName = _settingsData.SystemOperation.LCDBkLight;
			grdSystemOperation[rowIndex,1] = new SourceGrid2.Cells.Real.ComboBox(chName, typeof(string), lcdbkLight, true);
			grdSystemOperation[rowIndex,1].Behaviors.Add(_systemOperationBehaviour);
			grdSystemOperation[rowIndex,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;

			// The remaining width goes to the value column.
			grdSystemOperation.StretchColumnsToFitWidth();

		}

		private void InitializeControlOutput()
		{
			// The grid is built as six rows. Rows 1 and 3 split minutes and seconds across columns
			// 1 to 4, and the other rows are single combos spanning those columns.
			grdControlOutput.AutoScroll=false;
			grdControlOutput.RowsCount = _controlOutputRowCount;
			grdControlOutput.ColumnsCount = _controlOutputColCount;
			grdControlOutput.FixedRows = _setupFixedRows;
			grdControlOutput.FixedColumns = _setupFixedCols;
			grdControlOutput.Selection.EnableMultiSelection = false;
			grdControlOutput.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;

			//initialize the control behaviour structures
			_controlOutputBehaviour = new ControlOutputBehaviour(this);

			//repeat pulse waiting time
			int rowIndex = 0;
			string strlDispChName = AppUtil.GetMessage("ID_STG_REP_WT_TIME");
			grdControlOutput[rowIndex++,0] = new SourceGrid2.Cells.Real.Header(strlDispChName,_realHeaderModel,_realRowHeaderModel);
			grdControlOutput[rowIndex-1,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

			//BGM sync output time
			strlDispChName = AppUtil.GetMessage("ID_STG_BGM_SYCN_OP_TIME");
			grdControlOutput[rowIndex++,0] = new SourceGrid2.Cells.Real.Header(strlDispChName,_realHeaderModel,_realRowHeaderModel);
			grdControlOutput[rowIndex-1,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

			//CM sync output mode
			strlDispChName = AppUtil.GetMessage("ID_STG_CM_SYNC_OP_MODE");
			grdControlOutput[rowIndex++,0] = new SourceGrid2.Cells.Real.Header(strlDispChName,_realHeaderModel,_realRowHeaderModel);
			grdControlOutput[rowIndex-1,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

			//CM sync output time
			strlDispChName = AppUtil.GetMessage("ID_STG_CM_SYCN_OP_TIME");
			grdControlOutput[rowIndex++,0] = new SourceGrid2.Cells.Real.Header(strlDispChName,_realHeaderModel,_realRowHeaderModel);
			grdControlOutput[rowIndex-1,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

			//BGM blank interval
			strlDispChName = AppUtil.GetMessage("ID_STG_BGM_BLANK_INT");
			grdControlOutput[rowIndex++,0] = new SourceGrid2.Cells.Real.Header(strlDispChName,_realHeaderModel,_realRowHeaderModel);
			grdControlOutput[rowIndex-1,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
			
			//CM blank interval
			strlDispChName = AppUtil.GetMessage("ID_STG_CM_BLANK_INT");
			grdControlOutput[rowIndex++,0] = new SourceGrid2.Cells.Real.Header(strlDispChName,_realHeaderModel,_realRowHeaderModel);
			grdControlOutput[rowIndex-1,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
			
			//row width setting
			grdControlOutput.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			// The label column matches the system operation grid, so the labels of both groups
			// line up.
			grdControlOutput.Columns[0].Width = grdSystemOperation.Columns[0].Width;

			// The value area is split in twentieths, 8:2:8:2. For example, a column 1 width of 200
			// gives 80, 20, 80 and 20.
			int tempWid = grdControlOutput.Columns[1].Width/20;
			grdControlOutput.Columns[1].Width = tempWid*8; 
            grdControlOutput.Columns[2].Width = tempWid*2;
			grdControlOutput.Columns[3].Width = tempWid*8; 
			grdControlOutput.Columns[4].Width = tempWid*2;

			//repeat pulse waiting time
			string[] repPreTime = new string[_mixingLevelMax];
			int waitTimeSeq;
			
			// Builds 100 entries from 0 to 99, each followed by the seconds label.
			for(waitTimeSeq=_repWtTimeMin;waitTimeSeq<=_repWtTimeMax;waitTimeSeq+=_repWtTimeStep)
			{
				repPreTime[waitTimeSeq] = waitTimeSeq + AppUtil.GetMessage("ID_STG_SECS");
			}
			
			grdControlOutput[0,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.ControlOutput.RepWtTime, typeof(string), repPreTime, true);
			grdControlOutput[0,1].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[0,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			grdControlOutput[0,1].ColumnSpan = 4;

			//BGM sync output time
			grdControlOutput[1,1] = new SourceGrid2.Cells.Real.Cell(_settingsData.ControlOutput.BGMSyncOPTimeMin, new SourceGrid2.DataModels.EditorNumericUpDown(typeof(int), _syncOPTimeMinMax, _syncOPTimeMinMin, _syncOPTimeMinStep));
			grdControlOutput[1,1].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[1,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
            
			grdControlOutput[1,2] = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_STG_MINS"));
			grdControlOutput[1,2].Behaviors.Add(_controlOutputBehaviour);

			grdControlOutput[1,3] = new SourceGrid2.Cells.Real.Cell(_settingsData.ControlOutput.BGMSyncOPTimeSec, new SourceGrid2.DataModels.EditorNumericUpDown(typeof(int), _syncOPTimeSecMax, _syncOPTimeMinMin, _syncOPTimeSecStep));
			grdControlOutput[1,3].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[1,3].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			// At 60 minutes the seconds cell is locked, because the loader shows 60 minutes only
			// as 60 minutes and 0 seconds.
			if(_settingsData.ControlOutput.BGMSyncOPTimeMin == _syncOPTimeMinMax)
				grdControlOutput[1,3].DataModel.EnableEdit = false;

			grdControlOutput[1,4] = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_STG_SECS"));
			grdControlOutput[1,4].Behaviors.Add(_controlOutputBehaviour);

			//CM sync output mode
			string[] cmSyncOP = new string[3];
			cmSyncOP[0] = AppUtil.GetMessage("ID_STG_SYNC");
			cmSyncOP[1] = AppUtil.GetMessage("ID_STG_EMERGENCY");
			cmSyncOP[2] = AppUtil.GetMessage("ID_STG_BUSY");
			grdControlOutput[2,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.ControlOutput.CMSyncOPMode, typeof(string), cmSyncOP, true);
			grdControlOutput[2,1].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[2,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			grdControlOutput[2,1].ColumnSpan = 4;

			//CM sync output time
			grdControlOutput[3,1] = new SourceGrid2.Cells.Real.Cell(_settingsData.ControlOutput.CMSyncOPTimeMin, new SourceGrid2.DataModels.EditorNumericUpDown(typeof(int), _syncOPTimeMinMax, _syncOPTimeMinMin, _syncOPTimeMinStep));
			grdControlOutput[3,1].Behaviors.Add(_controlOutputBehaviour);
            grdControlOutput[3,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
            
			grdControlOutput[3,2] = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_STG_MINS"));
			grdControlOutput[3,2].Behaviors.Add(_controlOutputBehaviour);

			grdControlOutput[3,3] = new SourceGrid2.Cells.Real.Cell(_settingsData.ControlOutput.CMSyncOPTimeSec, new SourceGrid2.DataModels.EditorNumericUpDown(typeof(int), _syncOPTimeSecMax, _syncOPTimeMinMin, _syncOPTimeSecStep));
			grdControlOutput[3,3].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[3,3].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			if(_settingsData.ControlOutput.CMSyncOPTimeMin == _syncOPTimeMinMax)
				grdControlOutput[3,3].DataModel.EnableEdit = false;
			
			grdControlOutput[3,4] = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_STG_SECS"));
			grdControlOutput[3,4].Behaviors.Add(_controlOutputBehaviour);
			
			// CM sync time is editable only while the mode is sync, and its seconds stay locked at
			// 60 minutes as for BGM.
			string tempZone = AppUtil.GetMessage("ID_STG_SYNC");
			if(_settingsData.ControlOutput.CMSyncOPMode.Equals(tempZone))
			{
				grdControlOutput[3,1].DataModel.EnableEdit = true;
				if(_settingsData.ControlOutput.CMSyncOPTimeMin != _syncOPTimeMinMax)
				{
					grdControlOutput[3,3].DataModel.EnableEdit = true;
				}
				else
				{
					grdControlOutput[3,3].DataModel.EnableEdit = false;
				}

			}
			else
			{
				grdControlOutput[3,1].DataModel.EnableEdit = false;
				grdControlOutput[3,3].DataModel.EnableEdit = false;
			}
			
			//BGM blank interval
			string[] bgmBlankInt = new string[2];
			bgmBlankInt[0] = AppUtil.GetMessage("ID_STG_OFF");
			bgmBlankInt[1] = AppUtil.GetMessage("ID_STG_ON");
			grdControlOutput[4,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.ControlOutput.BGMBlankInt, typeof(string), bgmBlankInt, true);
			grdControlOutput[4,1].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[4,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			grdControlOutput[4,1].ColumnSpan = 4;
			
			//CM blank interval
			string[] cmBlankInt = new string[2];
			cmBlankInt[0] = AppUtil.GetMessage("ID_STG_OFF");
			cmBlankInt[1] = AppUtil.GetMessage("ID_STG_ON");
			grdControlOutput[5,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.ControlOutput.CMBlankInt, typeof(string), cmBlankInt, true);
			grdControlOutput[5,1].Behaviors.Add(_controlOutputBehaviour);
			grdControlOutput[5,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			grdControlOutput[5,1].ColumnSpan = 4;

			grdControlOutput.StretchColumnsToFitWidth();
		}

		private void InitializeReproductionSetting()
		{
			// The grid is built as five label/combo rows sized to match the system operation grid,
			// with its group box widened to the same width.
			grdReproduction.AutoScroll=false;
			grdReproduction.RowsCount = _reproductionRowCount;
			grdReproduction.ColumnsCount = _reproductionColCount;
			grdReproduction.FixedRows = _setupFixedRows;
			grdReproduction.FixedColumns = _setupFixedCols;
			grdReproduction.Selection.EnableMultiSelection = false;
			grdReproduction.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;

			//initialize the control behaviour structures
			_voiceOutputBehaviour = new VoiceOutputBehaviour(this);
			//external input level setting
			int rowIndex = 0;
			string chName = AppUtil.GetMessage("ID_STG_EXT_LVL");
			grdReproduction[rowIndex,0] = new SourceGrid2.Cells.Real.Header(chName,_realHeaderModel,_realRowHeaderModel);
			grdReproduction[rowIndex,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

			//repeat priority level setting
			rowIndex++;
			chName = AppUtil.GetMessage("ID_STG_REP_PRIORITY_LVL");
			grdReproduction[rowIndex,0] = new SourceGrid2.Cells.Real.Header(chName,_realHeaderModel,_realRowHeaderModel);
			grdReproduction[rowIndex,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

			//fade in setting
			rowIndex++;
			chName = AppUtil.GetMessage("ID_STG_FADE_IN");
			grdReproduction[rowIndex,0] = new SourceGrid2.Cells.Real.Header(chName,_realHeaderModel,_realRowHeaderModel);
			grdReproduction[rowIndex,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

			//fade out setting
			rowIndex++;
			chName = AppUtil.GetMessage("ID_STG_FADE_OUT");
			grdReproduction[rowIndex,0] = new SourceGrid2.Cells.Real.Header(chName,_realHeaderModel,_realRowHeaderModel);
			grdReproduction[rowIndex,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

			//mixing level
			rowIndex++;
			chName = AppUtil.GetMessage("ID_STG_MIX_LVL");
			grdReproduction[rowIndex,0] = new SourceGrid2.Cells.Real.Header(chName,_realHeaderModel,_realRowHeaderModel);
			grdReproduction[rowIndex,0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);

			grdReproduction.Columns[0].AutoSizeMode = SourceGrid2.AutoSizeMode.None;
			// Copying widths from the system operation grid keeps the two groups visually aligned.
			grdReproduction.Columns[0].Width = grdSystemOperation.Columns[0].Width;
			grdReproduction.Columns[1].Width = grdSystemOperation.Columns[1].Width;
			grdReproduction.Width = grdSystemOperation.Width;
			grpReproduction.Width = grpSystemOperation.Width;
			
			//external input level
			string[] extInLevel = new string[(_extIPLevelMax-_extIPLevelMin)+_repWtTimeStep];
			// Builds 10 entries, "0" to "9". The array length is (9−0)+1, with _repWtTimeStep (1)
			// used as the +1 and as the index step.
			int seqNo = 0;
			for(int cntLnc = _extIPLevelMin; cntLnc <=_extIPLevelMax; cntLnc+=_extIPLevelStep)
			{
				extInLevel[seqNo] = cntLnc.ToString();
				seqNo += _repWtTimeStep;
			}                           
			grdReproduction[0,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.Reproduction.ExtIPLevel, typeof(string), extInLevel, true);
			grdReproduction[0,1].Behaviors.Add(_voiceOutputBehaviour);
			grdReproduction[0,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			//repeat priority level
			string[] RepetitionLevel = new string[_repPriorityLevelCount];
			// The list order differs from the file codes 2 to 7. Codes are matched by text on
			// save, so the order here is only the order shown.
			RepetitionLevel[0] = AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM");
			RepetitionLevel[1] = AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX");
			RepetitionLevel[2] = AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM");
			RepetitionLevel[3] = AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_BGM");
			RepetitionLevel[4] = AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM");
			RepetitionLevel[5] = AppUtil.GetMessage("ID_STG_BGM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_CM")+_repPriorityLevelSeperator+AppUtil.GetMessage("ID_STG_AUX");
			grdReproduction[1,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.Reproduction.RepPriorityLevel, typeof(string), RepetitionLevel, true);
			grdReproduction[1,1].Behaviors.Add(_voiceOutputBehaviour);
			grdReproduction[1,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			//fade in setting
			string[] fadeIn = new string[_fadeControlIPRow];
			// Fade in and fade out list 0 to 10 seconds: 11 entries, the length taken from
			// _fadeControlIPRow (11).
			seqNo = 0;
			for(int cntLnc = _fadeInOutMin; cntLnc <= _fadeInOutMax; cntLnc+=_repWtTimeStep)
			{
				fadeIn[seqNo] = cntLnc.ToString()+AppUtil.GetMessage("ID_STG_SECS");
				seqNo += _repWtTimeStep;
			}
			grdReproduction[2,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.Reproduction.FadeIn, typeof(string), fadeIn, true);
			grdReproduction[2,1].Behaviors.Add(_voiceOutputBehaviour);
			grdReproduction[2,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			//fade out setting
			string[] fadeOut = new string[_fadeControlIPRow];
			seqNo = 0;
			for(int cntLnc = _fadeInOutMin; cntLnc <= _fadeInOutMax; cntLnc+=_repWtTimeStep)
			{
				fadeOut[seqNo] = cntLnc.ToString()+AppUtil.GetMessage("ID_STG_SECS");
				seqNo += _repWtTimeStep;
			}
			grdReproduction[3,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.Reproduction.FadeOut, typeof(string), fadeOut, true);
			grdReproduction[3,1].Behaviors.Add(_voiceOutputBehaviour);
			grdReproduction[3,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			
			//mixing level
			string[] mixLevel = new string[_fadeControlIPRow];
			seqNo = 0;
			// Builds 0% to 100% in steps of 10, again 11 entries in an array of length 11.
			for(int cntLnc = _mixingLevelMin; cntLnc <= _mixingLevelMax; cntLnc+=_mixingLevelStep)
			{
				mixLevel[seqNo++] = cntLnc.ToString()+_percentage;
			}
			grdReproduction[4,1] = new SourceGrid2.Cells.Real.ComboBox(_settingsData.Reproduction.MixingLevel, typeof(string), mixLevel, true);
			grdReproduction[4,1].Behaviors.Add(_voiceOutputBehaviour);
			grdReproduction[4,1].DataModel.EditableMode = SourceGrid2.EditableMode.Focus | SourceGrid2.EditableMode.SingleClick;
			grdReproduction.StretchColumnsToFitWidth();
		}

		//internal function to set the control input grid properties and data
		internal void InitializeControlInput()
		{
			// The grid gets one header row plus either DirectCISecCount or BinaryCISecCount data
			// rows, chosen by the current control input mode combo text.
			grdControlInput.FixedRows = _keyFixedRows;
			grdControlInput.FixedColumns = _keyFixedCols;
			// This reads the live combo text, so calling it after the mode changes resizes the
			// table.
			if((grdSystemOperation[0,1].DisplayText).Equals(AppUtil.GetMessage("ID_STG_DIRECT")))
			{
				grdControlInput.Redim((int)FileManagerUtil.DirectCISecCount+_keyFixedRows, _controlInputColCount);
			}
			else
			{
				grdControlInput.Redim((int)FileManagerUtil.BinaryCISecCount+_keyFixedRows, _controlInputColCount);
			}
			grdControlInput.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
			//create the templates for each columns...configure it for actual use; see the usage of each
			_controlInputColHeader = new CellColumnTemplate[_controlInputColCount];
			_controlInputColData = new SourceGrid2.Cells.Virtual.CellVirtual[_controlInputColCount];
             
			//channel number column
			_controlInputColHeader[0] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_NO"));
			_controlInputColHeader[0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
			_controlInputColHeader[0].TextAlignment = ContentAlignment.MiddleCenter;
			// Each data template is bound to one array of _settingsData.ControlInput. Array slots
			// must exist for every grid row, which the loaders guarantee by filling
			// BinaryCISecCount slots.
			_controlInputColData[0] = new CellDataTemplate((Array)_settingsData.ControlInput.SNo, typeof(int));
			_controlInputColData[0].TextAlignment = ContentAlignment.MiddleCenter;
			_controlInputColData[0].EnableEdit = false;
			_controlInputColData[0].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;	
			// The number column is drawn as a row header with button behaviour, and it is also
			// read-only like every other column here.
			_controlInputColData[0].Behaviors.Add(new SourceGrid2.BehaviorModels.Button());
			_controlInputColData[0].Behaviors.Add(_controlInputBehaviour);

			//source column
			_controlInputColHeader[1] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_PL_NO"));
			_controlInputColHeader[1].TextAlignment = ContentAlignment.MiddleLeft; 
			_controlInputColData[1] = new CellDataTemplate((Array)_settingsData.ControlInput.PLName, typeof(string));
			_controlInputColData[1].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[1].EnableEdit = false;
			_controlInputColData[1].Behaviors.Add(_controlInputBehaviour);
		
			//repeat mode column
			_controlInputColHeader[2] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_REPMODE"));
			_controlInputColHeader[2].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[2] = new CellDataTemplate((Array)_settingsData.ControlInput.RepMode, typeof(string));
			_controlInputColData[2].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[2].EnableEdit = false;
			_controlInputColData[2].Behaviors.Add(_controlInputBehaviour);

			//repeat frequency column
			_controlInputColHeader[3] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_REPFREQ"));
			_controlInputColHeader[3].TextAlignment = ContentAlignment.MiddleRight;
			_controlInputColData[3] = new CellDataTemplate((Array)_settingsData.ControlInput.RepFreq, typeof(string));
			_controlInputColData[3].TextAlignment = ContentAlignment.MiddleRight;
			_controlInputColData[3].EnableEdit = false;
			_controlInputColData[3].Behaviors.Add(_controlInputBehaviour);

			//Interrupt Time column
			_controlInputColHeader[4] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_INTTIME"));
			_controlInputColHeader[4].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[4] = new CellDataTemplate((Array)_settingsData.ControlInput.IntTime, typeof(string));
			_controlInputColData[4].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[4].EnableEdit = false;
			_controlInputColData[4].Behaviors.Add(_controlInputBehaviour);

			//Shuffle column
			_controlInputColHeader[5] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_SHUFFLE"));
			_controlInputColHeader[5].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[5] = new CellDataTemplate((Array)_settingsData.ControlInput.Shuffle, typeof(string));
			_controlInputColData[5].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[5].EnableEdit = false;
			_controlInputColData[5].Behaviors.Add(_controlInputBehaviour);

			//Emergency column
			_controlInputColHeader[6] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_EMERGENCY"));
			_controlInputColHeader[6].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[6] = new CellDataTemplate((Array)_settingsData.ControlInput.Emergency, typeof(string));
			_controlInputColData[6].TextAlignment = ContentAlignment.MiddleLeft;
			_controlInputColData[6].EnableEdit = false;
			_controlInputColData[6].Behaviors.Add(_controlInputBehaviour);
			
			//bind all columns to the c sharpe grid
			for (int cntLnc = 0;cntLnc < _controlInputColCount;cntLnc++)
			{
				// BindToGrid attaches each template to the grid so the grid can draw cells from
				// it.
				_controlInputColData[cntLnc].BindToGrid(grdControlInput); //update col template to grid
				_controlInputColHeader[cntLnc].BindToGrid(grdControlInput);
			}
			// Columns are auto-sized to their content and then stretched to fill the grid's width.
			grdControlInput.AutoSizeView(true);
			grdControlInput.StretchColumnsToFitWidth();
		}

		//internal function to initialize function key grid
		private void InitializeFunctionKey()
		{
			// GettingCell is how the virtual grid asks for a cell. The handler gives the header
			// template for row 0 and the data template for all other rows.
			grdFunctionKey.GettingCell+=new PositionEventHandler(grdFunctionKey_GettingCell);
			_functionKeyBehaviour = new FunctionKeyBehaviour(this);
			grdFunctionKey.FixedRows = _keyFixedRows;
			grdFunctionKey.FixedColumns = _keyFixedCols;
			grdFunctionKey.Redim(_functionKeyRowCount+_keyFixedRows, _functionKeyColCount);
			grdFunctionKey.Selection.SelectionMode = SourceGrid2.GridSelectionMode.Row;
			//context menu attachment
			grdFunctionKey.ContextMenu = mnuFunKey;
			// The click handlers are attached here at runtime, not in InitializeComponent.
			mnuFKEdit.Click += new EventHandler(mnuFKEdit_Click);
			mnuFKCopy.Click += new EventHandler(mnuFKCopy_Click);
			mnuFKCut.Click += new EventHandler(mnuFKCut_Click);
			mnuFKDel.Click += new EventHandler(mnuFKDel_Click);
			mnuFKPaste.Click += new EventHandler(mnuFKPaste_Click);
			//create the templates for each columns...configure it for actual use; see the usage of each
			_functionKeyColHeader = new CellColumnTemplate[_functionKeyColCount];
			_functionKeyColData = new SourceGrid2.Cells.Virtual.CellVirtual[_functionKeyColCount];
             
			//channel number column
			_functionKeyColHeader[0] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_NO"));
			_functionKeyColHeader[0].Behaviors.Add(SourceGrid2.BehaviorModels.Unselectable.Default);
			_functionKeyColHeader[0].TextAlignment = ContentAlignment.MiddleCenter;
			// Column templates mirror the control input layout but bind to the
			// _settingsData.FunctionKey arrays.
			_functionKeyColData[0] = new CellDataTemplate((Array)_settingsData.FunctionKey.SNo, typeof(int));
			_functionKeyColData[0].TextAlignment = ContentAlignment.MiddleCenter;
			_functionKeyColData[0].EnableEdit = false;
			_functionKeyColData[0].Behaviors.Add(_functionKeyBehaviour);
			_functionKeyColData[0].VisualModel = SourceGrid2.VisualModels.Header.RowHeader;
			_functionKeyColData[0].Behaviors.Add(new SourceGrid2.BehaviorModels.Button());

			//source column
			_functionKeyColHeader[1] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_PL_NO"));
			_functionKeyColHeader[1].TextAlignment = ContentAlignment.MiddleLeft; 
			_functionKeyColData[1] = new CellDataTemplate((Array)_settingsData.FunctionKey.PLName, typeof(string));
			_functionKeyColData[1].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[1].EnableEdit = false;
			_functionKeyColData[1].Behaviors.Add(_functionKeyBehaviour);
		
			//repeat mode column
			_functionKeyColHeader[2] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_REPMODE"));
			_functionKeyColHeader[2].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[2] = new CellDataTemplate((Array)_settingsData.FunctionKey.RepMode, typeof(string));
			_functionKeyColData[2].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[2].EnableEdit = false;
			_functionKeyColData[2].Behaviors.Add(_functionKeyBehaviour);

			//repeat frequency column
			_functionKeyColHeader[3] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_REPFREQ"));
			_functionKeyColHeader[3].TextAlignment = ContentAlignment.MiddleRight;
			_functionKeyColData[3] = new CellDataTemplate((Array)_settingsData.FunctionKey.RepFreq, typeof(string));
			_functionKeyColData[3].TextAlignment = ContentAlignment.MiddleRight;
			_functionKeyColData[3].EnableEdit = false;
			_functionKeyColData[3].Behaviors.Add(_functionKeyBehaviour);

			//Interrupt Time column
			_functionKeyColHeader[4] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_INTTIME"));
			_functionKeyColHeader[4].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[4] = new CellDataTemplate((Array)_settingsData.FunctionKey.IntTime, typeof(string));
			_functionKeyColData[4].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[4].EnableEdit = false;
			_functionKeyColData[4].Behaviors.Add(_functionKeyBehaviour);

			//Shuffle column
			_functionKeyColHeader[5] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_SHUFFLE"));
			_functionKeyColHeader[5].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[5] = new CellDataTemplate((Array)_settingsData.FunctionKey.Shuffle, typeof(string));
			_functionKeyColData[5].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[5].EnableEdit = false;
			_functionKeyColData[5].Behaviors.Add(_functionKeyBehaviour);

			//Emergency column
			_functionKeyColHeader[6] = new CellColumnTemplate(AppUtil.GetMessage("ID_STG_EMERGENCY"));
			_functionKeyColHeader[6].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[6] = new CellDataTemplate((Array)_settingsData.FunctionKey.Emergency, typeof(string));
			_functionKeyColData[6].TextAlignment = ContentAlignment.MiddleLeft;
			_functionKeyColData[6].EnableEdit = false;
			_functionKeyColData[6].Behaviors.Add(_functionKeyBehaviour);
			
			//bind all columns to the c sharpe grid
			for (int cntLnc = 0;cntLnc < _functionKeyColCount;cntLnc++)
			{
				_functionKeyColData[cntLnc].BindToGrid(grdFunctionKey); //update col template to grid
				_functionKeyColHeader[cntLnc].BindToGrid(grdFunctionKey);
			}
			grdFunctionKey.AutoSizeView(true);
			grdFunctionKey.StretchColumnsToFitWidth();
		}

		//internal class defines headers for control input and function key grids
		private class CellColumnTemplate : SourceGrid2.Cells.Virtual.ColumnHeader
		{
			string m_Caption; //holds the label value for the header
			/// <summary>
			/// Every header cell shows a fixed caption in bold 8-point type, has button and
			/// non-resizing behaviour, and cannot sort.
			/// </summary>
			public CellColumnTemplate(string p_Caption)
			{
				m_Caption = p_Caption;
				base.Behaviors.Add(new SourceGrid2.BehaviorModels.Button());
				base.Behaviors.Add(new SourceGrid2.BehaviorModels.Resize(SourceGrid2.CellResizeMode.None));
				base.TextAlignment = ContentAlignment.MiddleCenter;
				base.Font = new Font("Microsoft Sans Serif", 8.0F, System.Drawing.FontStyle.Bold);
			}

			public override object GetValue(SourceGrid2.Position p_Position)
			{
				return m_Caption;
			}

			public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
			{
				// Header captions cannot be edited, so any attempt to set a value throws.
				throw new ApplicationException("Not Implemented");
			}

			public override SourceGrid2.SortStatus GetSortStatus(SourceGrid2.Position p_Position)
			{
				return new SourceGrid2.SortStatus(SourceGrid2.GridSortMode.None, false);
			}

			public override void SetSortMode(SourceGrid2.Position p_Position, SourceGrid2.GridSortMode p_Mode)
			{
				//do nothing
			}
		}

		//internal class defines data access for control input and function key grids
		private class CellDataTemplate : SourceGrid2.Cells.Virtual.CellVirtual
		{
			/// <summary>
			/// m_Rows is a reference to one of the KeyFileData arrays, so reads and writes through
			/// the grid go straight into _settingsData.
			/// </summary>
			Array m_Rows;
			System.Type m_Type;
			public CellDataTemplate(Array p_Rows, System.Type p_Type)
			{
				m_Rows = p_Rows;
				base.DataModel = SourceGrid2.Utility.CreateDataModel(p_Type);
				m_Type = p_Type;
			}

			public override object GetValue(SourceGrid2.Position p_Position)
			{
				// Subtracting the grid's fixed rows maps grid row n to slot n−1. The slot is read
				// as text and converted to the column's type using the invariant culture.
				string strlReplacedValue = m_Rows.GetValue(p_Position.Row-base.Grid.FixedRows).ToString();
				if (m_Type == typeof(string))
					return strlReplacedValue;
				else if (m_Type == typeof(double))
					return double.Parse(strlReplacedValue, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				else if (m_Type == typeof(int))
					return int.Parse(strlReplacedValue, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				else if (m_Type == typeof(DateTime))
					return DateTime.Parse(strlReplacedValue, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				else
					throw new ApplicationException("Type not supported");
			}

			public override void SetValue(SourceGrid2.Position p_Position, object p_Value)
			{
				string strlReplacedValue;
				if (m_Type == typeof(string))
					strlReplacedValue = ((string)p_Value);
				else if (m_Type == typeof(double))
					strlReplacedValue = ((double)p_Value).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				else if (m_Type == typeof(int))
					strlReplacedValue = ((int)p_Value).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				else if (m_Type == typeof(DateTime))
					strlReplacedValue = ((DateTime)p_Value).ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				else
					throw new ApplicationException("Type not supported");
				// Values are converted to invariant-culture text before being stored in the array,
				// and the change is then reported so the grid can react.
				m_Rows.SetValue(strlReplacedValue, p_Position.Row-base.Grid.FixedRows);
				OnValueChanged(new SourceGrid2.PositionEventArgs(p_Position, this));
			}

			public override void OnKeyDown(SourceGrid2.PositionKeyEventArgs e)
			{
				base.OnKeyDown(e);
				try
				{
					//set the focus to first row in case of ctrl + home key press
					if(e.KeyEventArgs.Control && (e.KeyEventArgs.KeyCode == Keys.Home))
					{
						// Ctrl+Home selects grid row 1, the first data row below the header.
						// Ctrl+End selects the last row.
						base.Grid.Selection.Clear();
						base.Grid.Rows[1].Focus();
						base.Grid.Rows[1].Select = true ;
					}
						//set the focus to last row in case of ctrl + end key press
					else if(e.KeyEventArgs.Control && (e.KeyEventArgs.KeyCode == Keys.End))
					{
						// The last row index is RowsCount−1, the final data row.
						int  rowIndex= base.Grid.RowsCount - 1 ;
						base.Grid.Selection.Clear();
						base.Grid.Rows[rowIndex].Focus();
						base.Grid.Rows[rowIndex].Select = true;
					}
				}
				catch(System.Exception ex)
				{
					ErrorLogger.ErrorLog.Write(LogType.FILE,ex);
					ErrorLogger.ErrorLog.Show(LogType.FILE,ex);
				}
			}
		}
			
		//internal function to end edit mode if under progress
		private void StopEditing()
		{
			//end edit mode for system operation grid
			Position grdPos = new Position();
			SourceGrid2.Cells.ICellVirtual grdCell;
			// Ends an in-progress edit in the focused row of each grid, always in column 1, where
			// _repWtTimeStep stands for the value 1.
			grdPos = grdSystemOperation.FocusCellPosition;

			if(grdPos.Row >= 0)
			{
				grdCell = grdSystemOperation.GetCell(grdPos.Row, _repWtTimeStep);
				if (grdCell.IsEditing(new Position(grdPos.Row,_repWtTimeStep)))
					grdCell.EndEdit(true);
			}

			//end edit mode for control output grid
			grdPos = grdControlOutput.FocusCellPosition;
			if(grdPos.Row >= 0)
			{
				grdCell = grdControlOutput.GetCell(grdPos.Row, _repWtTimeStep);
				if (grdCell.IsEditing(new Position(grdPos.Row,_repWtTimeStep)))
					grdCell.EndEdit(true);
				
				// When control output row 2 has focus, an edit in column 2 is ended too.
				// _systemOperationColCount supplies the value 2 for both the row and the column.
				if(grdPos.Row == _systemOperationColCount)
				{
					grdCell = grdControlOutput.GetCell(grdPos.Row,_systemOperationColCount);
					if (grdCell.IsEditing(new Position(grdPos.Row,_systemOperationColCount)))
						grdCell.EndEdit(true);
				}
			}

			//end edit mode for reproduction grid
			grdPos = grdReproduction.FocusCellPosition;
			if(grdPos.Row >= 0)
			{
				grdCell = grdReproduction.GetCell(grdPos.Row, _repWtTimeStep);
				if (grdCell.IsEditing(new Position(grdPos.Row,_repWtTimeStep)))
					grdCell.EndEdit(true);
			}
			grdPos = grdControlInput.FocusCellPosition;
			if(grdPos.Row >= 0)
			{
				grdCell = grdControlInput.GetCell(grdPos.Row, _repWtTimeStep);
				if (grdCell.IsEditing(new Position(grdPos.Row,_repWtTimeStep)))
					grdCell.EndEdit(true);
			}
			grdPos = grdFunctionKey.FocusCellPosition;
			if(grdPos.Row >= 0)
			{
				grdCell = grdFunctionKey.GetCell(grdPos.Row, _repWtTimeStep);
				if (grdCell.IsEditing(new Position(grdPos.Row,_repWtTimeStep)))
					grdCell.EndEdit(true);
			}
		}
			
		//internal function to enable/disable and change the cursor
		private void EnableScreen(bool screenStatus)
		{
			// When disabled, shows the wait cursor and a busy status, disables every child
			// control, and disables the main form's file menu, tools menu and toolbar. Enabling
			// reverses each step.
			if(screenStatus)
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_READY");
			}
			else
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_BUSY");
			}
			// Only direct children are toggled; a group box being disabled also disables its grid.
			for(int cntChild = 0;cntChild < Controls.Count;cntChild ++)
			{
				Controls[cntChild].Enabled = screenStatus;
			}
			AppUtil.GetMainForm().DisableFileMenu(!screenStatus);
			AppUtil.GetMainForm().DisableToolsMenu(!screenStatus);
			AppUtil.GetMainForm().DisableToolbar(!screenStatus);
			AppUtil.GetMainForm().EnableOLBar(screenStatus);
		}
		
		//adding fixed header to grids
		private void grdFunctionKey_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
		{
			try
			{
				// Row 0 gets the header template and every other row gets the data template for
				// that column. Exceptions are swallowed so a bad position never breaks painting.
				if (e.Position.Row == 0)
					e.Cell = _functionKeyColHeader[e.Position.Column];
				else
					e.Cell = _functionKeyColData[e.Position.Column];
			}
			catch(Exception)
			{
			}
		}
			
		//adding fixed header to grids
		private void grdControlInput_GettingCell(object sender, SourceGrid2.PositionEventArgs e)
		{
			try
			{
				if (e.Position.Row == 0)
					e.Cell = _controlInputColHeader[e.Position.Column];
				else
					e.Cell = _controlInputColData[e.Position.Column];
			}
			catch(Exception)
			{
			}
		}
			
		//function to refresh control input screen with default data in data update three way
		internal void NonDualControlInputSetting()
		{
			// Slot 13 is the 14th row, the stop-2 row. If it holds stop-2, it is set to the none
			// text and the grid is refreshed.
			int stp2Row = _delControlIPRow;
			if(_settingsData.ControlInput.PLName.GetValue(stp2Row).ToString().Equals(AppUtil.GetMessage("ID_STG_STP2")))
			{
				_settingsData.ControlInput.PLName.SetValue(_noneDisplay,stp2Row);
				grdControlInput.Refresh();
			}
		}
		
		/// <summary>
		/// Only a true value is passed on to the main form. Clearing dirty here never resets
		/// HasProjectChanged.
		/// </summary>
		internal void SetDirty(bool dirtyStatus)
		{
			DirtyForm = dirtyStatus;
			if(DirtyForm)
			{
				AppUtil.GetMainForm().HasProjectChanged = true;
			}
		}

		/// <summary>
		/// Every caught exception is both written to the log file and shown to the user.
		/// </summary>
		internal void HandleException(Exception ex)
		{
			ErrorLogger.ErrorLog.Write(LogType.FILE,ex);
			ErrorLogger.ErrorLog.Show(LogType.FILE,ex);
		}
 
		internal void SpawnCtrlIPStartNoEdit(int rowIndex)
		{
			// Builds the dialog from one control input slot. DirectMode follows the mode combo,
			// and TimeIntMin and TimeIntSec start at −1, meaning no time.
			StartNumberEdit startNoEdit = new StartNumberEdit();
			startNoEdit.ControlIPEdit = true;
			if(grdSystemOperation[0,1].DisplayText.Equals(AppUtil.GetMessage("ID_STG_DIRECT")))
			{
				startNoEdit.DirectMode = true;
			}
			else
			{
				startNoEdit.DirectMode = false;
			}
			// SNo is stored 1-based, so slot 4 passes start number 5.
			startNoEdit.StartNumber = int.Parse((_settingsData.ControlInput.SNo.GetValue(rowIndex)).ToString());
			string strlPLName = _settingsData.ControlInput.PLName.GetValue(rowIndex).ToString();
			startNoEdit.OutputMode = grdSystemOperation[0,1].DisplayText;
			startNoEdit.PlaylistName = strlPLName;
			startNoEdit.TimeIntMin = _minNullVal;
			startNoEdit.TimeIntSec = _minNullVal;

			//assigning properties in start no edit dialog
			if(!strlPLName.Equals(_noneDisplay) && !strlPLName.Equals(AppUtil.GetMessage("ID_STG_DEL")) && !strlPLName.Equals(AppUtil.GetMessage("ID_STG_REC")) && !strlPLName.Equals(AppUtil.GetMessage("ID_STG_STP")))
			{
				startNoEdit.RepMode=_settingsData.ControlInput.RepMode.GetValue(rowIndex).ToString();
				startNoEdit.RepFreq=_settingsData.ControlInput.RepFreq.GetValue(rowIndex).ToString();
				int TimeIntMin=0;
				int TimeIntSec=0;
				string strlDispIntTime = _settingsData.ControlInput.IntTime.GetValue(rowIndex).ToString();
				if(!strlDispIntTime.Equals(string.Empty))
				{
					// An empty interrupt time is passed to the dialog as 0 minutes and 0 seconds,
					// instead of −1.
					GetMinsAndSecs(strlDispIntTime, ref TimeIntMin, ref TimeIntSec);
				}                
				else
				{
					TimeIntMin = _syncOPTimeMinMin;
					TimeIntSec = _syncOPTimeMinMin;
				}
				startNoEdit.TimeIntMin = TimeIntMin;
				startNoEdit.TimeIntSec = TimeIntSec;
				startNoEdit.Shuffle = _settingsData.ControlInput.Shuffle.GetValue(rowIndex).ToString();
				startNoEdit.Emergency = _settingsData.ControlInput.Emergency.GetValue(rowIndex).ToString();
			}
			
			// The dialog is modal. Its DirtyKeyData flag decides whether anything is written back.
			startNoEdit.ShowDialog();
			
			//replacing screen contents with dialog contents if the ok is pressed
			if(startNoEdit.DirtyKeyData==true)
			{
				SetDirty(true);
				GetStartNoEditDataToCtrlIP(startNoEdit, rowIndex);
			}
		}

		private void GetMinsAndSecs(string timeInMinsAndSecs, ref int timeInMins, ref int timeInSecs)
		{
			// Positions are computed for the _timeFormat layout. The last minute digit is one
			// before the minutes label, the seconds start two characters after that label's end,
			// and the seconds end one before the seconds label.
			int idxToMinText = ((timeInMinsAndSecs.IndexOf(AppUtil.GetMessage("ID_STG_MINS")))-1);
			int idxToSecText = ((idxToMinText+AppUtil.GetMessage("ID_STG_MINS").Length)+2);
			int idxFirstSpace = ((timeInMinsAndSecs.IndexOf(AppUtil.GetMessage("ID_STG_SECS")))-1);
			
			try
			{
				// The minutes are the text up to the minutes label. If the label is missing, the
				// length goes negative, Substring throws, and the minutes fall back to 0.
				timeInMins = int.Parse(timeInMinsAndSecs.Substring(_setupFixedRows,(idxToMinText+1)));
			}
			catch
			{
				timeInMins = _syncOPTimeMinMin;
			}
			
			// Only the two parse steps are inside a try. For example, in "05" plus label, space,
			// "30" plus label, this extracts "30".
			string strlStartSecs = timeInMinsAndSecs.Substring(idxToSecText,(((idxFirstSpace)-idxToSecText)+1));

			try
			{
				timeInSecs = int.Parse(strlStartSecs);
			}
			catch
			{
				timeInSecs = _syncOPTimeMinMin;
			}
		}

		internal void SpawnFunKeyStartNoEdit(int rowIndex)
		{
			// The function key version always uses non-direct mode and has no special entries.
			// Only the none text skips copying the row's detail fields into the dialog.
			StartNumberEdit startNoEdit = new StartNumberEdit();
			startNoEdit.ControlIPEdit = false;
			startNoEdit.DirectMode = false;
			startNoEdit.StartNumber = int.Parse((_settingsData.FunctionKey.SNo.GetValue(rowIndex)).ToString());
			string strlPLName = _settingsData.FunctionKey.PLName.GetValue(rowIndex).ToString();
			startNoEdit.OutputMode = grdSystemOperation[0,1].DisplayText;
			startNoEdit.PlaylistName = strlPLName;
			startNoEdit.TimeIntMin = _minNullVal;
			startNoEdit.TimeIntSec = _minNullVal;

			//assigning properties in start no edit dialog
			if(!strlPLName.Equals(_noneDisplay))
			{
				startNoEdit.RepMode=_settingsData.FunctionKey.RepMode.GetValue(rowIndex).ToString();
				startNoEdit.RepFreq=_settingsData.FunctionKey.RepFreq.GetValue(rowIndex).ToString();
				int TimeIntMin=0;
				int TimeIntSec=0;
				string strlDispIntTime = _settingsData.FunctionKey.IntTime.GetValue(rowIndex).ToString();	
				if(!strlDispIntTime.Equals(string.Empty))
				{
					GetMinsAndSecs(strlDispIntTime, ref TimeIntMin, ref TimeIntSec);
				}                
				else
				{
					TimeIntMin = _syncOPTimeMinMin;
					TimeIntSec = _syncOPTimeMinMin;
				}
				startNoEdit.TimeIntMin = TimeIntMin;
				startNoEdit.TimeIntSec = TimeIntSec;
				startNoEdit.Shuffle = _settingsData.FunctionKey.Shuffle.GetValue(rowIndex).ToString();
				startNoEdit.Emergency = _settingsData.FunctionKey.Emergency.GetValue(rowIndex).ToString();
			}
			
			startNoEdit.ShowDialog();
			
			//replacing screen contents with dialog contents if the ok is pressed
			if(startNoEdit.DirtyKeyData==true)
			{
				SetDirty(true);
				GetStartNoEditDataToFunKey(startNoEdit, rowIndex);
			}
		}
	}
}
