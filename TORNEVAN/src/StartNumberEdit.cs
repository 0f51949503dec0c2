/*
 * Edits the settings tied to one key or input number: the playlist it plays, plus its repeat mode,
 * repeat count, interval, shuffle and emergency options. The caller sets the properties before the
 * form is shown. Load fills the lists from localized messages and the playlist ranges of
 * FileManagerUtil, then restores the stored values. Handlers are attached in an order that makes
 * this restore run the same enabling logic as a user selection. A playlist selection drives
 * EnableScreen, and the repeat mode then gates the count and interval through
 * SetReproductionAccess and EnableReproduction. On OK the interval is checked, each control is
 * compared with its stored field, and changes are written back and flagged in DirtyKeyData.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Collections.Generic;

using ErrorLogger;
using Framework;
using FileManager;
using SourceLibrary;

namespace TORNEVAN
{
	/// <summary>
	/// Summary description for StartNumberEdit.
	/// </summary>
	public class StartNumberEdit : System.Windows.Forms.Form
	{
		#region Constants
		/// <summary>
		/// Playlist entries are shown as three-digit numbers, so 7 becomes "007" and 123 stays
		/// "123".
		/// </summary>
		private const int	_playllistCount = 999;
		/// <summary>
		/// Used for both playlist ranges in Load. EnableScreen later parses the padded text back
		/// with int.Parse, so "042" gives 42.
		/// </summary>
		private const string _playlistFormat = "{0:000}";
		private const char	_outputDestSeperator = ',';
		/// <summary>
		/// Start numbers that get a special-action entry in direct mode. Each maps to exactly one
		/// message key in Load.
		/// </summary>
		private const int	_stopStrtNo1 = 15;
		private const int	_stopStrtNo2 = 14;
		private const int	_delStrtNo = 13;
		private const int	_recStrtNo = 12;
		private const int	_fadeStrtNo = 11;
		/// <summary>
		/// Bounds of the numbered repeat counts that Load adds after the endless entry, giving 99
		/// numbered items.
		/// </summary>
		private const int	_repFreqMin = 1;
		private const int	_repFreqMax = 99;
		/// <summary>
		/// Index chosen in cmbRepFreq when the count is empty. Because the endless entry sits at
		/// index 0, index 1 is the count 1.
		/// </summary>
		private const int	_defaultRepFreq = 1;
		/// <summary>
		/// Stored in _min to mean no interval is set. Load then shows the spin boxes at their
		/// minimum, and OK writes it back when the interval is disabled.
		/// </summary>
		private const int   _minNullVal = -1;
		#endregion Constants

		#region Controls
		private System.Windows.Forms.Label lblStartNo;
		private System.Windows.Forms.Label lblRepMode;
		private System.Windows.Forms.ComboBox cmbRepMode;
		private System.Windows.Forms.Label lblRepFreq;
		private System.Windows.Forms.Label lblTimeInt;
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.Label lblShuffle;
		private System.Windows.Forms.ComboBox cmbShuffle;
		private System.Windows.Forms.Label lblEmergency;
		private System.Windows.Forms.ComboBox cmbEmergency;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox grpGroup;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.NumericUpDown updMin;
		private System.Windows.Forms.NumericUpDown updSec;
		private System.Windows.Forms.ComboBox cmbPlayList;
		private System.Windows.Forms.Label lblPlayListName;
		private System.Windows.Forms.Label lblSec;
		#endregion Controls

		#region Fields
		/// <summary>
		/// Set only by btnOK_Click when a stored field changes, and reset at the end of Load.
		/// </summary>
		private bool _dirty;
		/// <summary>
		/// Chooses which pair of title and caption messages Load shows.
		/// </summary>
		private bool _controlIPEdit;
		private bool _directMode;
		private string _outputMode;
		private int _startNumber;
		private string _playlistName;
		private string _outputDest;
		private string _repMode;
		private string _repFreq;
		/// <summary>
		/// Interval minutes from 0 to 99, or _minNullVal when no interval is set.
		/// </summary>
		private int _min;
		private int _sec;
		private string _shuffle;
		private string _emergency;
		private int _lastMinVal;
		private System.Windows.Forms.ComboBox cmbRepFreq;
		private int _lastSecVal;
		/// <summary>
		/// Text of the first playlist entry, which means no assignment.
		/// cmbType_SelectedIndexChanged compares the selection against it.
		/// </summary>
		private string _noneDisplay = string.Empty;
		#endregion Fields

		#region Properies
		/// <summary>
		/// True after OK only when at least one setting differs from what was passed in. Cancel
		/// leaves it false.
		/// </summary>
		public bool DirtyKeyData
		{
			get
			{
				return _dirty;
			}
		}

		/// <summary>
		/// Write-only. Load reads it, so it must be set before the form is shown.
		/// </summary>
		public bool ControlIPEdit
		{
			set
			{
				_controlIPEdit = value;
			}
		}

		/// <summary>
		/// Write-only. Read in Load to decide whether a special-action entry is offered.
		/// </summary>
		public bool DirectMode
		{
			set
			{
				_directMode = value;
			}
		}

		public string OutputMode
		{
			set
			{
				_outputMode = value;
			}
		}

		/// <summary>
		/// Read only in Load, for the caption and the special-action check, so it must be set
		/// before the form is shown.
		/// </summary>
		public int StartNumber
		{
			set
			{
				_startNumber = value;
			}
		}
		
		/// <summary>
		/// Before showing, selects the matching entry by display text. After OK, it holds the
		/// chosen text: a three-digit number, a special-action message or the blank entry.
		/// </summary>
		public string PlaylistName
		{
			get
			{
				return _playlistName;
			}
			set
			{
				_playlistName = value;
			}
		}
		
		public string OutputDest
		{
			get
			{
				return _outputDest;
			}
			set
			{
				_outputDest = value;
			}
		}


		/// <summary>
		/// Holds the display text of the mode entry, not its index. It is empty when the option was
		/// disabled at OK.
		/// </summary>
		public string RepMode
		{
			get
			{
				return _repMode;
			}
			set
			{
				_repMode = value;
			}
		}


		/// <summary>
		/// Holds the display text of the count, either the endless message or a number from 1 to
		/// 99. It is empty when the count was disabled at OK.
		/// </summary>
		public string RepFreq
		{
			get
			{
				return _repFreq;
			}
			set
			{
				_repFreq = value;
			}
		}


		public int TimeIntMin
		{
			get
			{
				return _min;
			}
			set
			{
				_min = value;
			}
		}


		public int TimeIntSec
		{
			get
			{
				return _sec;
			}
			set
			{
				_sec = value;
			}
		}


		public string Shuffle
		{
			get
			{
				return _shuffle;
			}
			set
			{
				_shuffle = value;
			}
		}


		/// <summary>
		/// Keeps a value only when a CM playlist is chosen. For any other selection OK clears it.
		/// </summary>
		public string Emergency
		{
			get
			{
				return _emergency;
			}
			set
			{
				_emergency = value;
			}
		}

		#endregion  Properties


		#region Class Members

		#region Constructors

		/// <summary>
		/// Gives every stored value an empty default. The caller overwrites them through the
		/// properties before the form is shown.
		/// </summary>
		public StartNumberEdit()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_dirty = false;
			_directMode = false;
			_outputMode = string.Empty;
			_startNumber = 0;
			_playlistName = string.Empty;
			_outputDest = string.Empty;
			_repMode = string.Empty;
			_repFreq = string.Empty;
			_min = 0;
			_sec = 0;
			_shuffle = string.Empty;
			_emergency = string.Empty;
		}

		#endregion Constructors

		#region Methods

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

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Builds the controls from the form's resources and sets the spin limits: 99 for minutes,
		/// and 50 in steps of 10 for seconds. Only Load and the button clicks are hooked here. The
		/// list and spin handlers are attached later in Load.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(StartNumberEdit));
			this.lblStartNo = new System.Windows.Forms.Label();
			this.lblRepMode = new System.Windows.Forms.Label();
			this.cmbRepMode = new System.Windows.Forms.ComboBox();
			this.lblRepFreq = new System.Windows.Forms.Label();
			this.lblTimeInt = new System.Windows.Forms.Label();
			this.updMin = new System.Windows.Forms.NumericUpDown();
			this.updSec = new System.Windows.Forms.NumericUpDown();
			this.lblMin = new System.Windows.Forms.Label();
			this.lblSec = new System.Windows.Forms.Label();
			this.lblShuffle = new System.Windows.Forms.Label();
			this.cmbShuffle = new System.Windows.Forms.ComboBox();
			this.lblEmergency = new System.Windows.Forms.Label();
			this.cmbEmergency = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.grpGroup = new System.Windows.Forms.GroupBox();
			this.cmbRepFreq = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.cmbPlayList = new System.Windows.Forms.ComboBox();
			this.lblPlayListName = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.updMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updSec)).BeginInit();
			this.grpGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblStartNo
			// 
			this.lblStartNo.AccessibleDescription = resources.GetString("lblStartNo.AccessibleDescription");
			this.lblStartNo.AccessibleName = resources.GetString("lblStartNo.AccessibleName");
			this.lblStartNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblStartNo.Anchor")));
			this.lblStartNo.AutoSize = ((bool)(resources.GetObject("lblStartNo.AutoSize")));
			this.lblStartNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblStartNo.Dock")));
			this.lblStartNo.Enabled = ((bool)(resources.GetObject("lblStartNo.Enabled")));
			this.lblStartNo.Font = ((System.Drawing.Font)(resources.GetObject("lblStartNo.Font")));
			this.lblStartNo.Image = ((System.Drawing.Image)(resources.GetObject("lblStartNo.Image")));
			this.lblStartNo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStartNo.ImageAlign")));
			this.lblStartNo.ImageIndex = ((int)(resources.GetObject("lblStartNo.ImageIndex")));
			this.lblStartNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblStartNo.ImeMode")));
			this.lblStartNo.Location = ((System.Drawing.Point)(resources.GetObject("lblStartNo.Location")));
			this.lblStartNo.Name = "lblStartNo";
			this.lblStartNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblStartNo.RightToLeft")));
			this.lblStartNo.Size = ((System.Drawing.Size)(resources.GetObject("lblStartNo.Size")));
			this.lblStartNo.TabIndex = ((int)(resources.GetObject("lblStartNo.TabIndex")));
			this.lblStartNo.Text = resources.GetString("lblStartNo.Text");
			this.lblStartNo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStartNo.TextAlign")));
			this.lblStartNo.Visible = ((bool)(resources.GetObject("lblStartNo.Visible")));
			// 
			// lblRepMode
			// 
			this.lblRepMode.AccessibleDescription = resources.GetString("lblRepMode.AccessibleDescription");
			this.lblRepMode.AccessibleName = resources.GetString("lblRepMode.AccessibleName");
			this.lblRepMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRepMode.Anchor")));
			this.lblRepMode.AutoSize = ((bool)(resources.GetObject("lblRepMode.AutoSize")));
			this.lblRepMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRepMode.Dock")));
			this.lblRepMode.Enabled = ((bool)(resources.GetObject("lblRepMode.Enabled")));
			this.lblRepMode.Font = ((System.Drawing.Font)(resources.GetObject("lblRepMode.Font")));
			this.lblRepMode.Image = ((System.Drawing.Image)(resources.GetObject("lblRepMode.Image")));
			this.lblRepMode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRepMode.ImageAlign")));
			this.lblRepMode.ImageIndex = ((int)(resources.GetObject("lblRepMode.ImageIndex")));
			this.lblRepMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRepMode.ImeMode")));
			this.lblRepMode.Location = ((System.Drawing.Point)(resources.GetObject("lblRepMode.Location")));
			this.lblRepMode.Name = "lblRepMode";
			this.lblRepMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRepMode.RightToLeft")));
			this.lblRepMode.Size = ((System.Drawing.Size)(resources.GetObject("lblRepMode.Size")));
			this.lblRepMode.TabIndex = ((int)(resources.GetObject("lblRepMode.TabIndex")));
			this.lblRepMode.Text = resources.GetString("lblRepMode.Text");
			this.lblRepMode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRepMode.TextAlign")));
			this.lblRepMode.Visible = ((bool)(resources.GetObject("lblRepMode.Visible")));
			// 
			// cmbRepMode
			// 
			this.cmbRepMode.AccessibleDescription = resources.GetString("cmbRepMode.AccessibleDescription");
			this.cmbRepMode.AccessibleName = resources.GetString("cmbRepMode.AccessibleName");
			this.cmbRepMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbRepMode.Anchor")));
			this.cmbRepMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbRepMode.BackgroundImage")));
			this.cmbRepMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbRepMode.Dock")));
			this.cmbRepMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRepMode.Enabled = ((bool)(resources.GetObject("cmbRepMode.Enabled")));
			this.cmbRepMode.Font = ((System.Drawing.Font)(resources.GetObject("cmbRepMode.Font")));
			this.cmbRepMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbRepMode.ImeMode")));
			this.cmbRepMode.IntegralHeight = ((bool)(resources.GetObject("cmbRepMode.IntegralHeight")));
			this.cmbRepMode.ItemHeight = ((int)(resources.GetObject("cmbRepMode.ItemHeight")));
			this.cmbRepMode.Location = ((System.Drawing.Point)(resources.GetObject("cmbRepMode.Location")));
			this.cmbRepMode.MaxDropDownItems = ((int)(resources.GetObject("cmbRepMode.MaxDropDownItems")));
			this.cmbRepMode.MaxLength = ((int)(resources.GetObject("cmbRepMode.MaxLength")));
			this.cmbRepMode.Name = "cmbRepMode";
			this.cmbRepMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbRepMode.RightToLeft")));
			this.cmbRepMode.Size = ((System.Drawing.Size)(resources.GetObject("cmbRepMode.Size")));
			this.cmbRepMode.TabIndex = ((int)(resources.GetObject("cmbRepMode.TabIndex")));
			this.cmbRepMode.Text = resources.GetString("cmbRepMode.Text");
			this.cmbRepMode.Visible = ((bool)(resources.GetObject("cmbRepMode.Visible")));
			// 
			// lblRepFreq
			// 
			this.lblRepFreq.AccessibleDescription = resources.GetString("lblRepFreq.AccessibleDescription");
			this.lblRepFreq.AccessibleName = resources.GetString("lblRepFreq.AccessibleName");
			this.lblRepFreq.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRepFreq.Anchor")));
			this.lblRepFreq.AutoSize = ((bool)(resources.GetObject("lblRepFreq.AutoSize")));
			this.lblRepFreq.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRepFreq.Dock")));
			this.lblRepFreq.Enabled = ((bool)(resources.GetObject("lblRepFreq.Enabled")));
			this.lblRepFreq.Font = ((System.Drawing.Font)(resources.GetObject("lblRepFreq.Font")));
			this.lblRepFreq.Image = ((System.Drawing.Image)(resources.GetObject("lblRepFreq.Image")));
			this.lblRepFreq.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRepFreq.ImageAlign")));
			this.lblRepFreq.ImageIndex = ((int)(resources.GetObject("lblRepFreq.ImageIndex")));
			this.lblRepFreq.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRepFreq.ImeMode")));
			this.lblRepFreq.Location = ((System.Drawing.Point)(resources.GetObject("lblRepFreq.Location")));
			this.lblRepFreq.Name = "lblRepFreq";
			this.lblRepFreq.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRepFreq.RightToLeft")));
			this.lblRepFreq.Size = ((System.Drawing.Size)(resources.GetObject("lblRepFreq.Size")));
			this.lblRepFreq.TabIndex = ((int)(resources.GetObject("lblRepFreq.TabIndex")));
			this.lblRepFreq.Text = resources.GetString("lblRepFreq.Text");
			this.lblRepFreq.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRepFreq.TextAlign")));
			this.lblRepFreq.Visible = ((bool)(resources.GetObject("lblRepFreq.Visible")));
			// 
			// lblTimeInt
			// 
			this.lblTimeInt.AccessibleDescription = resources.GetString("lblTimeInt.AccessibleDescription");
			this.lblTimeInt.AccessibleName = resources.GetString("lblTimeInt.AccessibleName");
			this.lblTimeInt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTimeInt.Anchor")));
			this.lblTimeInt.AutoSize = ((bool)(resources.GetObject("lblTimeInt.AutoSize")));
			this.lblTimeInt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTimeInt.Dock")));
			this.lblTimeInt.Enabled = ((bool)(resources.GetObject("lblTimeInt.Enabled")));
			this.lblTimeInt.Font = ((System.Drawing.Font)(resources.GetObject("lblTimeInt.Font")));
			this.lblTimeInt.Image = ((System.Drawing.Image)(resources.GetObject("lblTimeInt.Image")));
			this.lblTimeInt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTimeInt.ImageAlign")));
			this.lblTimeInt.ImageIndex = ((int)(resources.GetObject("lblTimeInt.ImageIndex")));
			this.lblTimeInt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTimeInt.ImeMode")));
			this.lblTimeInt.Location = ((System.Drawing.Point)(resources.GetObject("lblTimeInt.Location")));
			this.lblTimeInt.Name = "lblTimeInt";
			this.lblTimeInt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTimeInt.RightToLeft")));
			this.lblTimeInt.Size = ((System.Drawing.Size)(resources.GetObject("lblTimeInt.Size")));
			this.lblTimeInt.TabIndex = ((int)(resources.GetObject("lblTimeInt.TabIndex")));
			this.lblTimeInt.Text = resources.GetString("lblTimeInt.Text");
			this.lblTimeInt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTimeInt.TextAlign")));
			this.lblTimeInt.Visible = ((bool)(resources.GetObject("lblTimeInt.Visible")));
			// 
			// updMin
			// 
			this.updMin.AccessibleDescription = resources.GetString("updMin.AccessibleDescription");
			this.updMin.AccessibleName = resources.GetString("updMin.AccessibleName");
			this.updMin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("updMin.Anchor")));
			this.updMin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("updMin.Dock")));
			this.updMin.Enabled = ((bool)(resources.GetObject("updMin.Enabled")));
			this.updMin.Font = ((System.Drawing.Font)(resources.GetObject("updMin.Font")));
			this.updMin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("updMin.ImeMode")));
			this.updMin.Location = ((System.Drawing.Point)(resources.GetObject("updMin.Location")));
			this.updMin.Maximum = new System.Decimal(new int[] {
																   99,
																   0,
																   0,
																   0});
			this.updMin.Name = "updMin";
			this.updMin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("updMin.RightToLeft")));
			this.updMin.Size = ((System.Drawing.Size)(resources.GetObject("updMin.Size")));
			this.updMin.TabIndex = ((int)(resources.GetObject("updMin.TabIndex")));
			this.updMin.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("updMin.TextAlign")));
			this.updMin.ThousandsSeparator = ((bool)(resources.GetObject("updMin.ThousandsSeparator")));
			this.updMin.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("updMin.UpDownAlign")));
			this.updMin.Visible = ((bool)(resources.GetObject("updMin.Visible")));
			// 
			// updSec
			// 
			this.updSec.AccessibleDescription = resources.GetString("updSec.AccessibleDescription");
			this.updSec.AccessibleName = resources.GetString("updSec.AccessibleName");
			this.updSec.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("updSec.Anchor")));
			this.updSec.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("updSec.Dock")));
			this.updSec.Enabled = ((bool)(resources.GetObject("updSec.Enabled")));
			this.updSec.Font = ((System.Drawing.Font)(resources.GetObject("updSec.Font")));
			this.updSec.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("updSec.ImeMode")));
			this.updSec.Increment = new System.Decimal(new int[] {
																	 10,
																	 0,
																	 0,
																	 0});
			this.updSec.Location = ((System.Drawing.Point)(resources.GetObject("updSec.Location")));
			this.updSec.Maximum = new System.Decimal(new int[] {
																   50,
																   0,
																   0,
																   0});
			this.updSec.Name = "updSec";
			this.updSec.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("updSec.RightToLeft")));
			this.updSec.Size = ((System.Drawing.Size)(resources.GetObject("updSec.Size")));
			this.updSec.TabIndex = ((int)(resources.GetObject("updSec.TabIndex")));
			this.updSec.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("updSec.TextAlign")));
			this.updSec.ThousandsSeparator = ((bool)(resources.GetObject("updSec.ThousandsSeparator")));
			this.updSec.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("updSec.UpDownAlign")));
			this.updSec.Visible = ((bool)(resources.GetObject("updSec.Visible")));
			// 
			// lblMin
			// 
			this.lblMin.AccessibleDescription = resources.GetString("lblMin.AccessibleDescription");
			this.lblMin.AccessibleName = resources.GetString("lblMin.AccessibleName");
			this.lblMin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblMin.Anchor")));
			this.lblMin.AutoSize = ((bool)(resources.GetObject("lblMin.AutoSize")));
			this.lblMin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblMin.Dock")));
			this.lblMin.Enabled = ((bool)(resources.GetObject("lblMin.Enabled")));
			this.lblMin.Font = ((System.Drawing.Font)(resources.GetObject("lblMin.Font")));
			this.lblMin.Image = ((System.Drawing.Image)(resources.GetObject("lblMin.Image")));
			this.lblMin.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMin.ImageAlign")));
			this.lblMin.ImageIndex = ((int)(resources.GetObject("lblMin.ImageIndex")));
			this.lblMin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblMin.ImeMode")));
			this.lblMin.Location = ((System.Drawing.Point)(resources.GetObject("lblMin.Location")));
			this.lblMin.Name = "lblMin";
			this.lblMin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblMin.RightToLeft")));
			this.lblMin.Size = ((System.Drawing.Size)(resources.GetObject("lblMin.Size")));
			this.lblMin.TabIndex = ((int)(resources.GetObject("lblMin.TabIndex")));
			this.lblMin.Text = resources.GetString("lblMin.Text");
			this.lblMin.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMin.TextAlign")));
			this.lblMin.Visible = ((bool)(resources.GetObject("lblMin.Visible")));
			// 
			// lblSec
			// 
			this.lblSec.AccessibleDescription = resources.GetString("lblSec.AccessibleDescription");
			this.lblSec.AccessibleName = resources.GetString("lblSec.AccessibleName");
			this.lblSec.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSec.Anchor")));
			this.lblSec.AutoSize = ((bool)(resources.GetObject("lblSec.AutoSize")));
			this.lblSec.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSec.Dock")));
			this.lblSec.Enabled = ((bool)(resources.GetObject("lblSec.Enabled")));
			this.lblSec.Font = ((System.Drawing.Font)(resources.GetObject("lblSec.Font")));
			this.lblSec.Image = ((System.Drawing.Image)(resources.GetObject("lblSec.Image")));
			this.lblSec.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSec.ImageAlign")));
			this.lblSec.ImageIndex = ((int)(resources.GetObject("lblSec.ImageIndex")));
			this.lblSec.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSec.ImeMode")));
			this.lblSec.Location = ((System.Drawing.Point)(resources.GetObject("lblSec.Location")));
			this.lblSec.Name = "lblSec";
			this.lblSec.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSec.RightToLeft")));
			this.lblSec.Size = ((System.Drawing.Size)(resources.GetObject("lblSec.Size")));
			this.lblSec.TabIndex = ((int)(resources.GetObject("lblSec.TabIndex")));
			this.lblSec.Text = resources.GetString("lblSec.Text");
			this.lblSec.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSec.TextAlign")));
			this.lblSec.Visible = ((bool)(resources.GetObject("lblSec.Visible")));
			// 
			// lblShuffle
			// 
			this.lblShuffle.AccessibleDescription = resources.GetString("lblShuffle.AccessibleDescription");
			this.lblShuffle.AccessibleName = resources.GetString("lblShuffle.AccessibleName");
			this.lblShuffle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblShuffle.Anchor")));
			this.lblShuffle.AutoSize = ((bool)(resources.GetObject("lblShuffle.AutoSize")));
			this.lblShuffle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblShuffle.Dock")));
			this.lblShuffle.Enabled = ((bool)(resources.GetObject("lblShuffle.Enabled")));
			this.lblShuffle.Font = ((System.Drawing.Font)(resources.GetObject("lblShuffle.Font")));
			this.lblShuffle.Image = ((System.Drawing.Image)(resources.GetObject("lblShuffle.Image")));
			this.lblShuffle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblShuffle.ImageAlign")));
			this.lblShuffle.ImageIndex = ((int)(resources.GetObject("lblShuffle.ImageIndex")));
			this.lblShuffle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblShuffle.ImeMode")));
			this.lblShuffle.Location = ((System.Drawing.Point)(resources.GetObject("lblShuffle.Location")));
			this.lblShuffle.Name = "lblShuffle";
			this.lblShuffle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblShuffle.RightToLeft")));
			this.lblShuffle.Size = ((System.Drawing.Size)(resources.GetObject("lblShuffle.Size")));
			this.lblShuffle.TabIndex = ((int)(resources.GetObject("lblShuffle.TabIndex")));
			this.lblShuffle.Text = resources.GetString("lblShuffle.Text");
			this.lblShuffle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblShuffle.TextAlign")));
			this.lblShuffle.Visible = ((bool)(resources.GetObject("lblShuffle.Visible")));
			// 
			// cmbShuffle
			// 
			this.cmbShuffle.AccessibleDescription = resources.GetString("cmbShuffle.AccessibleDescription");
			this.cmbShuffle.AccessibleName = resources.GetString("cmbShuffle.AccessibleName");
			this.cmbShuffle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbShuffle.Anchor")));
			this.cmbShuffle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbShuffle.BackgroundImage")));
			this.cmbShuffle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbShuffle.Dock")));
			this.cmbShuffle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbShuffle.Enabled = ((bool)(resources.GetObject("cmbShuffle.Enabled")));
			this.cmbShuffle.Font = ((System.Drawing.Font)(resources.GetObject("cmbShuffle.Font")));
			this.cmbShuffle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbShuffle.ImeMode")));
			this.cmbShuffle.IntegralHeight = ((bool)(resources.GetObject("cmbShuffle.IntegralHeight")));
			this.cmbShuffle.ItemHeight = ((int)(resources.GetObject("cmbShuffle.ItemHeight")));
			this.cmbShuffle.Location = ((System.Drawing.Point)(resources.GetObject("cmbShuffle.Location")));
			this.cmbShuffle.MaxDropDownItems = ((int)(resources.GetObject("cmbShuffle.MaxDropDownItems")));
			this.cmbShuffle.MaxLength = ((int)(resources.GetObject("cmbShuffle.MaxLength")));
			this.cmbShuffle.Name = "cmbShuffle";
			this.cmbShuffle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbShuffle.RightToLeft")));
			this.cmbShuffle.Size = ((System.Drawing.Size)(resources.GetObject("cmbShuffle.Size")));
			this.cmbShuffle.TabIndex = ((int)(resources.GetObject("cmbShuffle.TabIndex")));
			this.cmbShuffle.Text = resources.GetString("cmbShuffle.Text");
			this.cmbShuffle.Visible = ((bool)(resources.GetObject("cmbShuffle.Visible")));
			// 
			// lblEmergency
			// 
			this.lblEmergency.AccessibleDescription = resources.GetString("lblEmergency.AccessibleDescription");
			this.lblEmergency.AccessibleName = resources.GetString("lblEmergency.AccessibleName");
			this.lblEmergency.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblEmergency.Anchor")));
			this.lblEmergency.AutoSize = ((bool)(resources.GetObject("lblEmergency.AutoSize")));
			this.lblEmergency.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblEmergency.Dock")));
			this.lblEmergency.Enabled = ((bool)(resources.GetObject("lblEmergency.Enabled")));
			this.lblEmergency.Font = ((System.Drawing.Font)(resources.GetObject("lblEmergency.Font")));
			this.lblEmergency.Image = ((System.Drawing.Image)(resources.GetObject("lblEmergency.Image")));
			this.lblEmergency.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblEmergency.ImageAlign")));
			this.lblEmergency.ImageIndex = ((int)(resources.GetObject("lblEmergency.ImageIndex")));
			this.lblEmergency.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblEmergency.ImeMode")));
			this.lblEmergency.Location = ((System.Drawing.Point)(resources.GetObject("lblEmergency.Location")));
			this.lblEmergency.Name = "lblEmergency";
			this.lblEmergency.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblEmergency.RightToLeft")));
			this.lblEmergency.Size = ((System.Drawing.Size)(resources.GetObject("lblEmergency.Size")));
			this.lblEmergency.TabIndex = ((int)(resources.GetObject("lblEmergency.TabIndex")));
			this.lblEmergency.Text = resources.GetString("lblEmergency.Text");
			this.lblEmergency.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblEmergency.TextAlign")));
			this.lblEmergency.Visible = ((bool)(resources.GetObject("lblEmergency.Visible")));
			// 
			// cmbEmergency
			// 
			this.cmbEmergency.AccessibleDescription = resources.GetString("cmbEmergency.AccessibleDescription");
			this.cmbEmergency.AccessibleName = resources.GetString("cmbEmergency.AccessibleName");
			this.cmbEmergency.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbEmergency.Anchor")));
			this.cmbEmergency.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbEmergency.BackgroundImage")));
			this.cmbEmergency.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbEmergency.Dock")));
			this.cmbEmergency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbEmergency.Enabled = ((bool)(resources.GetObject("cmbEmergency.Enabled")));
			this.cmbEmergency.Font = ((System.Drawing.Font)(resources.GetObject("cmbEmergency.Font")));
			this.cmbEmergency.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbEmergency.ImeMode")));
			this.cmbEmergency.IntegralHeight = ((bool)(resources.GetObject("cmbEmergency.IntegralHeight")));
			this.cmbEmergency.ItemHeight = ((int)(resources.GetObject("cmbEmergency.ItemHeight")));
			this.cmbEmergency.Location = ((System.Drawing.Point)(resources.GetObject("cmbEmergency.Location")));
			this.cmbEmergency.MaxDropDownItems = ((int)(resources.GetObject("cmbEmergency.MaxDropDownItems")));
			this.cmbEmergency.MaxLength = ((int)(resources.GetObject("cmbEmergency.MaxLength")));
			this.cmbEmergency.Name = "cmbEmergency";
			this.cmbEmergency.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbEmergency.RightToLeft")));
			this.cmbEmergency.Size = ((System.Drawing.Size)(resources.GetObject("cmbEmergency.Size")));
			this.cmbEmergency.TabIndex = ((int)(resources.GetObject("cmbEmergency.TabIndex")));
			this.cmbEmergency.Text = resources.GetString("cmbEmergency.Text");
			this.cmbEmergency.Visible = ((bool)(resources.GetObject("cmbEmergency.Visible")));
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
			// grpGroup
			// 
			this.grpGroup.AccessibleDescription = resources.GetString("grpGroup.AccessibleDescription");
			this.grpGroup.AccessibleName = resources.GetString("grpGroup.AccessibleName");
			this.grpGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpGroup.Anchor")));
			this.grpGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpGroup.BackgroundImage")));
			this.grpGroup.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.cmbRepFreq,
																				   this.lblSec,
																				   this.lblEmergency,
																				   this.lblShuffle,
																				   this.updMin,
																				   this.cmbEmergency,
																				   this.cmbShuffle,
																				   this.updSec,
																				   this.lblTimeInt,
																				   this.cmbRepMode,
																				   this.lblRepFreq,
																				   this.lblMin,
																				   this.lblRepMode});
			this.grpGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpGroup.Dock")));
			this.grpGroup.Enabled = ((bool)(resources.GetObject("grpGroup.Enabled")));
			this.grpGroup.Font = ((System.Drawing.Font)(resources.GetObject("grpGroup.Font")));
			this.grpGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpGroup.ImeMode")));
			this.grpGroup.Location = ((System.Drawing.Point)(resources.GetObject("grpGroup.Location")));
			this.grpGroup.Name = "grpGroup";
			this.grpGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpGroup.RightToLeft")));
			this.grpGroup.Size = ((System.Drawing.Size)(resources.GetObject("grpGroup.Size")));
			this.grpGroup.TabIndex = ((int)(resources.GetObject("grpGroup.TabIndex")));
			this.grpGroup.TabStop = false;
			this.grpGroup.Text = resources.GetString("grpGroup.Text");
			this.grpGroup.Visible = ((bool)(resources.GetObject("grpGroup.Visible")));
			// 
			// cmbRepFreq
			// 
			this.cmbRepFreq.AccessibleDescription = resources.GetString("cmbRepFreq.AccessibleDescription");
			this.cmbRepFreq.AccessibleName = resources.GetString("cmbRepFreq.AccessibleName");
			this.cmbRepFreq.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbRepFreq.Anchor")));
			this.cmbRepFreq.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbRepFreq.BackgroundImage")));
			this.cmbRepFreq.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbRepFreq.Dock")));
			this.cmbRepFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRepFreq.Enabled = ((bool)(resources.GetObject("cmbRepFreq.Enabled")));
			this.cmbRepFreq.Font = ((System.Drawing.Font)(resources.GetObject("cmbRepFreq.Font")));
			this.cmbRepFreq.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbRepFreq.ImeMode")));
			this.cmbRepFreq.IntegralHeight = ((bool)(resources.GetObject("cmbRepFreq.IntegralHeight")));
			this.cmbRepFreq.ItemHeight = ((int)(resources.GetObject("cmbRepFreq.ItemHeight")));
			this.cmbRepFreq.Location = ((System.Drawing.Point)(resources.GetObject("cmbRepFreq.Location")));
			this.cmbRepFreq.MaxDropDownItems = ((int)(resources.GetObject("cmbRepFreq.MaxDropDownItems")));
			this.cmbRepFreq.MaxLength = ((int)(resources.GetObject("cmbRepFreq.MaxLength")));
			this.cmbRepFreq.Name = "cmbRepFreq";
			this.cmbRepFreq.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbRepFreq.RightToLeft")));
			this.cmbRepFreq.Size = ((System.Drawing.Size)(resources.GetObject("cmbRepFreq.Size")));
			this.cmbRepFreq.TabIndex = ((int)(resources.GetObject("cmbRepFreq.TabIndex")));
			this.cmbRepFreq.Text = resources.GetString("cmbRepFreq.Text");
			this.cmbRepFreq.Visible = ((bool)(resources.GetObject("cmbRepFreq.Visible")));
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
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// cmbPlayList
			// 
			this.cmbPlayList.AccessibleDescription = resources.GetString("cmbPlayList.AccessibleDescription");
			this.cmbPlayList.AccessibleName = resources.GetString("cmbPlayList.AccessibleName");
			this.cmbPlayList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbPlayList.Anchor")));
			this.cmbPlayList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbPlayList.BackgroundImage")));
			this.cmbPlayList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbPlayList.Dock")));
			this.cmbPlayList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPlayList.Enabled = ((bool)(resources.GetObject("cmbPlayList.Enabled")));
			this.cmbPlayList.Font = ((System.Drawing.Font)(resources.GetObject("cmbPlayList.Font")));
			this.cmbPlayList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbPlayList.ImeMode")));
			this.cmbPlayList.IntegralHeight = ((bool)(resources.GetObject("cmbPlayList.IntegralHeight")));
			this.cmbPlayList.ItemHeight = ((int)(resources.GetObject("cmbPlayList.ItemHeight")));
			this.cmbPlayList.Location = ((System.Drawing.Point)(resources.GetObject("cmbPlayList.Location")));
			this.cmbPlayList.MaxDropDownItems = ((int)(resources.GetObject("cmbPlayList.MaxDropDownItems")));
			this.cmbPlayList.MaxLength = ((int)(resources.GetObject("cmbPlayList.MaxLength")));
			this.cmbPlayList.Name = "cmbPlayList";
			this.cmbPlayList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbPlayList.RightToLeft")));
			this.cmbPlayList.Size = ((System.Drawing.Size)(resources.GetObject("cmbPlayList.Size")));
			this.cmbPlayList.TabIndex = ((int)(resources.GetObject("cmbPlayList.TabIndex")));
			this.cmbPlayList.Text = resources.GetString("cmbPlayList.Text");
			this.cmbPlayList.Visible = ((bool)(resources.GetObject("cmbPlayList.Visible")));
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
			// StartNumberEdit
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.grpGroup,
																		  this.btnOK,
																		  this.lblStartNo,
																		  this.cmbPlayList,
																		  this.lblPlayListName});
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
			this.Name = "StartNumberEdit";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.StartNumberEdit_Load);
			((System.ComponentModel.ISupportInitialize)(this.updMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updSec)).EndInit();
			this.grpGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the lists first and restores the stored values after, so each stored text has an
		/// entry to match.
		/// </summary>
		private void StartNumberEdit_Load(object sender, System.EventArgs e)
		{
			_noneDisplay = string.Empty;
			if ( _controlIPEdit == true )
			{
				this.Text = AppUtil.GetMessage("ID_STG_CIP_EDIT_TITLE");
				this.lblStartNo.Text = AppUtil.GetMessage("ID_STG_CIP_EDIT");
			}
			else
			{
				this.Text = AppUtil.GetMessage("ID_STG_FK_EDIT_TITLE");
				this.lblStartNo.Text = AppUtil.GetMessage("ID_STG_FK_EDIT");
			}
			this.lblPlayListName.Text = AppUtil.GetMessage("ID_STG_PL");
			this.lblRepMode.Text = AppUtil.GetMessage("ID_STG_REPMODE");
			this.lblRepFreq.Text = AppUtil.GetMessage("ID_STG_REPFREQ");
			this.lblTimeInt.Text = AppUtil.GetMessage("ID_STG_INTTIME");
			this.lblShuffle.Text = AppUtil.GetMessage("ID_STG_SHUFFLE");
			this.lblEmergency.Text = AppUtil.GetMessage("ID_STG_EMERGENCY_LBL");
			this.lblMin.Text = AppUtil.GetMessage("ID_STG_MIN");
			this.lblSec.Text = AppUtil.GetMessage("ID_STG_SEC");
			this.grpGroup.Text = AppUtil.GetMessage("ID_STG_TITLE");
			this.btnCancel.Text = AppUtil.GetMessage("ID_STG_CANCEL");
			// Appends the key or input number to the localized caption.
			this.lblStartNo.Text += _startNumber;

			// The endless entry takes index 0, so the counts 1 to 99 sit at the index equal to
			// their value.
			cmbRepFreq.Items.Add(AppUtil.GetMessage("ID_STG_ENDLESS"));
			for (int i = _repFreqMin; i <= _repFreqMax; i++)
			{
				cmbRepFreq.Items.Add(i);
			}
			// Selected by display text, so a stored count must equal an entry text, such as "5" or
			// the endless message.
			cmbRepFreq.Text = _repFreq;

			cmbRepMode.Items.Add(AppUtil.GetMessage("ID_STG_CONT"));
			cmbRepMode.Items.Add(AppUtil.GetMessage("ID_STG_SINGLE"));
			// Attached before Text is set, so restoring the stored mode already runs
			// SetReproductionAccess.
			cmbRepMode.SelectedIndexChanged += new System.EventHandler(this.cmbRepMode_SelectedIndexChanged);
			cmbRepMode.Text = _repMode;

			//if _min is -1 set to the minimum
			if (_min != _minNullVal)
			{ 
				// NumericUpDown rejects values outside its Minimum and Maximum with an exception,
				// so stored values must lie within 0 to 99 minutes and 0 to 50 seconds.
				updMin.Value = _min;
				updSec.Value =_sec;
				_lastMinVal = _min;
				_lastSecVal = _sec;
			}
			else
			{
				updMin.Value = updMin.Minimum;
				updSec.Value = updSec.Minimum;
				_lastMinVal = (int)updMin.Value;
				_lastSecVal = (int)updSec.Value;
			}
			// Attached only after the stored minutes and seconds are loaded, so ValidateTime does
			// not run on the initial values.
			updMin.ValueChanged += new System.EventHandler(this.updMin_ValueChanged);
			updMin.Leave +=new System.EventHandler(this.updMin_Leave);
			updSec.Leave +=new System.EventHandler(this.updSec_Leave);
			
			// On is index 0 and off is index 1. EnableScreen relies on this order when it picks
			// the default.
			cmbShuffle.Items.Add(AppUtil.GetMessage("ID_STG_ON"));
			cmbShuffle.Items.Add(AppUtil.GetMessage("ID_STG_OFF"));
			cmbShuffle.Text = _shuffle;

			// Emergency is index 0 and usual is index 1, the order EnableScreen assumes for its
			// default.
			cmbEmergency.Items.Add(AppUtil.GetMessage("ID_STG_EMERGENCY"));
			cmbEmergency.Items.Add(AppUtil.GetMessage("ID_STG_USUALLY"));
			cmbEmergency.Text = _emergency;

			// This entry comes first and stands for no assignment. Selecting it disables every
			// option below.
			cmbPlayList.Items.Add(_noneDisplay);
			
			// Only start numbers 11 to 15 in direct mode get one extra special-action entry. Other
			// numbers get playlists only.
			if (_directMode == true)
			{
				if (_startNumber == _delStrtNo)
					cmbPlayList.Items.Add(AppUtil.GetMessage("ID_STG_DEL"));
				else if (_startNumber == _fadeStrtNo)
					cmbPlayList.Items.Add(AppUtil.GetMessage("ID_STG_FADE"));
				else if (_startNumber == _recStrtNo)
					cmbPlayList.Items.Add(AppUtil.GetMessage("ID_STG_REC"));
				else if (_startNumber == _stopStrtNo1)
					cmbPlayList.Items.Add(AppUtil.GetMessage("ID_STG_STP1"));
				else if (_startNumber == _stopStrtNo2)
					cmbPlayList.Items.Add(AppUtil.GetMessage("ID_STG_STP2"));
			}

			//Add movie CM playlits list 
			for (uint i = FileManagerUtil.PlaylistCMStart;
				   i <= FileManagerUtil.PlaylistCMEnd;
				   i++)
			{
				// Each number is padded to three digits, for example 5 becomes "005". EnableScreen
				// later tells CM from BGM entries by checking the parsed number against the CM
				// range.
				cmbPlayList.Items.Add(string.Format(_playlistFormat, i));
			}

			//Add movie BGM playlits list 
			for (uint i = FileManagerUtil.PlaylistBGMStart;
				i <= FileManagerUtil.PlaylistBGMEnd;
				i++)
			{
				cmbPlayList.Items.Add(string.Format(_playlistFormat, i));
			}

			// Attached before the stored playlist is selected, so that selection runs EnableScreen
			// and sets every control's enabled state.
			cmbPlayList.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);

            cmbPlayList.Text = _playlistName;
			// Reset because the selections made during load are not user edits.
			_dirty = false;
		}

		/// <summary>
		/// The blank entry and the special actions carry no repeat, shuffle or emergency settings.
		/// </summary>
		private void cmbType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Every entry that is not a number lands in this branch, which keeps message text away
			// from the int.Parse in EnableScreen.
			if (cmbPlayList.Text.Equals(_noneDisplay) ||
				cmbPlayList.Text.Equals(AppUtil.GetMessage("ID_STG_FADE")) ||
				cmbPlayList.Text.Equals(AppUtil.GetMessage("ID_STG_DEL")) ||
				cmbPlayList.Text.Equals(AppUtil.GetMessage("ID_STG_REC")) ||
				cmbPlayList.Text.Equals(AppUtil.GetMessage("ID_STG_STP1")) ||
				cmbPlayList.Text.Equals(AppUtil.GetMessage("ID_STG_STP2")))
			{
				EnableScreen(false);
			}
			else
			{
				EnableScreen(true);
			}
		}
		/// <summary>
		/// Called on each playlist change. It switches all option controls on or off together and,
		/// when they are on, fills each empty option with a default.
		/// </summary>
		private void EnableScreen(bool enableStatus)
		{
			//Replay Mode Objects
			cmbRepMode.Enabled = enableStatus;
			// Runs before the empty repeat mode gets its default below. Setting SelectedIndex
			// there raises cmbRepMode_SelectedIndexChanged, which runs this again with the new
			// mode.
			SetReproductionAccess(enableStatus);

			//Shuffle Obejcts
			cmbShuffle.Enabled = enableStatus;
			//Emergency only for CM playlists
			if (enableStatus == true)
			{
				// Reached only for entries from the numbered lists, so the text is digits and
				// "042" parses to 42.
				int val = int.Parse(cmbPlayList.Text);
				// A number inside the CM range enables the emergency option. A BGM number disables
				// it, and OK then clears _emergency.
				if (val >= FileManagerUtil.PlaylistCMStart &&
					val <= FileManagerUtil.PlaylistCMEnd)
					cmbEmergency.Enabled = true;
				else
					cmbEmergency.Enabled = false;
			}
			else
				cmbEmergency.Enabled = false;

			if(enableStatus == true) 
			{
				// Defaults are the continuous mode (index 0), shuffle off (index 1) and the usual,
				// non-emergency priority (index 1).
				if (cmbRepMode.Text.Equals(string.Empty))
					cmbRepMode.SelectedIndex = 0;

				if (cmbShuffle.Text.Equals(string.Empty))
					cmbShuffle.SelectedIndex = 1;

				if (cmbEmergency.Text.Equals(string.Empty))
					cmbEmergency.SelectedIndex = 1;
			}
		}

		/// <summary>
		/// The repeat count and interval apply only to the continuous mode at index 0.
		/// </summary>
		private void SetReproductionAccess(bool enableStatus)
		{
			// Index 0 is the continuous entry added first in Load. The single entry at index 1, or
			// no selection at all, disables the count and interval.
			if ((enableStatus == true) && 
				(cmbRepMode.SelectedIndex == 0))
			{
				//Enable only in "Continuous mode"
				if (cmbRepMode.SelectedIndex == 0)
					EnableReproduction(true);
			}
			else
			{
				EnableReproduction(false);
			}
		}

		private void EnableReproduction(bool enableStatus)
		{
			// The count and both spin boxes follow one flag, except that the seconds stay off at
			// the minute maximum.
			cmbRepFreq.Enabled = enableStatus;
			//Set default if screen enabled
			if(enableStatus == true && cmbRepFreq.Text.Equals(string.Empty))
				cmbRepFreq.SelectedIndex = _defaultRepFreq;
			updMin.Enabled = enableStatus;
						
			// At the 99-minute maximum the seconds stay disabled, so the longest interval is
			// 99:00.
			if (enableStatus == true && updMin.Value < updMin.Maximum)
				updSec.Enabled = enableStatus;
			else
				updSec.Enabled = false;
		}
		
		/// <summary>
		/// Always passes true, so during Load the stored mode first enables the count and interval.
		/// The later playlist selection then corrects them through EnableScreen.
		/// </summary>
		private void cmbRepMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetReproductionAccess(true);
		}
	
		/// <summary>
		/// Time checks come first and return without closing, leaving the user on the dialog.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//validate Min and Sec fields
			if (this.updMin.Value > this.updMin.Maximum)
			{
				MessageBox.Show(AppUtil.GetMessage("MSG_STG_TIME_ERR"), AppUtil.ApplicationName, 
								MessageBoxButtons.OK, MessageBoxIcon.Error);

				// Highlights the digits in the box so the user can retype them straight away.
				updMin.Select(0, updMin.Value.ToString().Length);
				return;
			}
			if (this.updSec.Value > this.updSec.Maximum)
			{
				MessageBox.Show(AppUtil.GetMessage("MSG_STG_TIME_ERR"), AppUtil.ApplicationName, 
								MessageBoxButtons.OK, MessageBoxIcon.Error);

				updSec.Select(0, updSec.Value.ToString().Length);
				return;
			}
			// At maximum minutes, any seconds above the minimum would exceed the allowed longest
			// interval.
			if (this.updMin.Value == this.updMin.Maximum) 
				if (this.updSec.Value > this.updSec.Minimum)
				{
					MessageBox.Show(AppUtil.GetMessage("MSG_STG_TIME_ERR"), AppUtil.ApplicationName, 
									MessageBoxButtons.OK, MessageBoxIcon.Error);

					updMin.Select(0, updMin.Value.ToString().Length);
					return;
				}

			// Each field sets _dirty only when its value really differs. The caller reads
			// DirtyKeyData and the properties after the dialog closes.
			if(!cmbPlayList.Text.Equals(_playlistName))
			{
				_dirty = true;
				// Stores the display text itself, so the caller receives "042" rather than 42.
				_playlistName = cmbPlayList.Text;
			}

			// A disabled option is stored as empty, so settings left over from an earlier playlist
			// are cleared.
			if (cmbRepMode.Enabled == false) 
			{
				if (!_repMode.Equals(string.Empty))
				{
					_dirty = true;
					_repMode = string.Empty;
				}
			}
			else if(!cmbRepMode.Text.Equals(_repMode))
			{
				_dirty = true;
				_repMode = cmbRepMode.Text;
			}
			if (cmbRepFreq.Enabled == false)
			{
				if (!_repFreq.Equals(string.Empty))
				{
					_dirty = true;
					_repFreq = string.Empty;
				}
			}
			else if(!cmbRepFreq.Text.Equals(_repFreq))
			{
				_dirty = true;
				_repFreq = cmbRepFreq.Text;
			}
			// A disabled interval is stored as _minNullVal. The seconds are kept as they were.
			if (updMin.Enabled == false)
			{
				if (!_min.Equals((int)_minNullVal))
				{
					_dirty = true;
					_min = _minNullVal;
				}
			}
			else if(updMin.Value != _min)
			{
				_dirty = true;
				// When the minutes change, the seconds are stored too, even if they did not
				// change.
				_min = int.Parse(updMin.Text);
				_sec = int.Parse(updSec.Text);
			}
			else if(updSec.Value != _sec)
			{
				// Reached only when the minutes are unchanged, so an edit to the seconds alone is
				// still recorded.
				_dirty = true;
				_sec = int.Parse(updSec.Text);
			}

			if (cmbShuffle.Enabled == false)
			{
				if (!_shuffle.Equals(string.Empty))
				{
					_dirty = true;
					_shuffle = string.Empty;
				}
			}
			else if(!cmbShuffle.Text.Equals(_shuffle))
			{
				_dirty = true;
				_shuffle = cmbShuffle.Text;
			}

			if (cmbEmergency.Enabled == false)
			{
				if  (!_emergency.Equals(string.Empty))
				{
					_dirty = true;
					_emergency = string.Empty;
				}
			}
			else if(!cmbEmergency.Text.Equals(_emergency))
			{
				_dirty = true;
				_emergency = cmbEmergency.Text;
			}
			// No DialogResult is set here, so the caller learns whether anything changed through
			// DirtyKeyData.
			this.Close();
		}

		private void HandleException(Exception ex)
		{
			// Writes the exception to the LocalTORNEVAN log before showing it.
			ErrorLog.Write(LogType.LocalTORNEVAN,ex);
			ErrorLog.Show(LogType.LocalTORNEVAN,ex);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Leaves every stored field and DirtyKeyData as Load left them.
			this.Close();
		}

		private void updMin_ValueChanged(object sender, System.EventArgs e)
		{
			// Runs on each change of the minutes, so reaching 99 resets and locks the seconds at
			// once.
			ValidateTime();
		}

		private void updMin_Leave(object sender, System.EventArgs e)
		{
			// Checks the minutes again when focus leaves the box.
			ValidateTime();

		}
		/// <summary>
		/// Typed seconds are snapped down to a multiple of Increment (10). For example, 37 becomes
		/// 30 and 45 becomes 40, while anything at or above 50 becomes 50. Exact multiples are left
		/// alone.
		/// </summary>
		private void updSec_Leave(object sender, System.EventArgs e)
		{
			if ( this.updSec.Value  >=  this.updSec.Maximum)
			{
				updSec.Text = updSec.Maximum.ToString();
			}
			else 
				if(this.updSec.Value  <  this.updSec.Minimum)
			{
				updSec.Text = updSec.Minimum.ToString();
			}
				else 
					if(this.updSec.Value  >  this.updSec.Increment *0 && 
						this.updSec.Value  <  this.updSec.Increment *1)
				{
					updSec.Text = (updSec.Increment * 0).ToString();
				}
				else 
					if(this.updSec.Value  >  this.updSec.Increment *1 && 
						this.updSec.Value  <  this.updSec.Increment *2)
				{
					updSec.Text = (updSec.Increment * 1).ToString();
				}
				else 
					if(this.updSec.Value  >  this.updSec.Increment *2 && 
						this.updSec.Value  <  this.updSec.Increment *3)
				{
					updSec.Text = (updSec.Increment * 2).ToString();
				}
				else 
					if(this.updSec.Value  >  this.updSec.Increment *3 && 
						this.updSec.Value  <  this.updSec.Increment *4)
				{
					updSec.Text = (updSec.Increment * 3).ToString();
				}
				else 
					if(this.updSec.Value  >  this.updSec.Increment *3 && 
						this.updSec.Value  <  this.updSec.Increment *4)
				{
					updSec.Text = (updSec.Increment * 3).ToString();
				}
				else 
					if(this.updSec.Value  >  this.updSec.Increment *4 && 
						this.updSec.Value  <  this.updSec.Increment *5)
				{
					updSec.Text = (updSec.Increment * 4).ToString();
				}

		}
		/// <summary>
		/// Reaching the minute maximum forces the seconds to their minimum and locks them, giving
		/// 99:00. Below the maximum, the seconds are enabled again.
		/// </summary>
		private void ValidateTime()
		{
			if ( this.updMin.Value  >=  this.updMin.Maximum)
			{
				updSec.Text = updSec.Minimum.ToString();
				updSec.Enabled = false;
				// Pulls any minute value above the maximum back to 99 and stops before the seconds
				// could be re-enabled.
				updMin.Text = updMin.Maximum.ToString();
				return;
			}
			else 
				if(this.updMin.Value  <  this.updMin.Minimum)
			{
				updMin.Text = updMin.Minimum.ToString();
			}

			// Any minute value below the maximum unlocks the seconds again.
			updSec.Enabled = true;
		}
		#endregion Methods
		#endregion Class Members
	}
}
