/*
 * Dialog for editing one playlist step: a file number, a volume and a blank time held as
 * "mm:ss:fff" text. The caller sets StepNo, FileNo, FileVol, BlankTimeStr and StepLabel before
 * showing it. The load handler copies those into the controls. OK requires a file number, rebuilds
 * the time text, records in IsDirty whether anything changed from what was loaded, and closes with
 * DialogResult.OK. The parent form's type chooses between CM and BGM file lists and default
 * volumes.
 */
#region System Imports
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
#endregion			//End of System Imports


namespace TORNEVAN
{
	/// <summary>
	/// Form used to edit a step of a CM/BGM playlist.
	/// </summary>
	public class PlayListStepEdit : System.Windows.Forms.Form
	{

		#region Member variables
		private System.Windows.Forms.Label		lblStepNo;		
		private System.Windows.Forms.Label		lblFileNo;		
		private System.Windows.Forms.Label		lblBlank;		
		private System.Windows.Forms.Label		lblFileVol;		
		private System.Windows.Forms.ComboBox	cboFileNo;	
		private System.Windows.Forms.ComboBox	cboFileVol;	
		private System.Windows.Forms.Label		lblMin;		
		private System.Windows.Forms.Label		lblSec;
		private System.Windows.Forms.Label		lblMSec;
		private System.Windows.Forms.NumericUpDown	numMin;		
		private System.Windows.Forms.NumericUpDown	numSec;
		private System.Windows.Forms.NumericUpDown	numMSec;
		private System.Windows.Forms.Button		btnOk;	
		private System.Windows.Forms.Button		btnCancel;
		/// <summary>
		/// Shown in lblStep on load and reset to 0 by Cancel.
		/// </summary>
		private int								_stepNo;
		/// <summary>
		/// Starts as "00:00:00" and is rewritten from the three spinners only when OK succeeds.
		/// </summary>
		private string							_blankTimeStr;
		/// <summary>
		/// Snapshot taken on load, so OK can tell whether the time was edited.
		/// </summary>
		private string							_oldBlankTimeStr;
		/// <summary>
		/// Holds the caller's value until OK replaces it with a different selection, so FileNo
		/// reads back the result after the dialog closes.
		/// </summary>
		private string							_oldFileNo;
		private string							_oldFileVol;
		private System.Windows.Forms.Label lblStep;
		private bool							_isDirty;
		private bool							_isLoading;
		/// <summary>
		/// Only its type is read, to choose the file list and the default volume.
		/// </summary>
		private CommonForm						_refPlaylistCreation;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor/Destructor

		public PlayListStepEdit(CommonForm parentWnd)
		{
			InitializeComponent();
			this._blankTimeStr = "00:00:00";
			this._refPlaylistCreation	= parentWnd;
			// Must run after the parent is stored, because the list depends on its type.
			this.PopulateFileNumbers();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PlayListStepEdit));
			this.lblStepNo = new System.Windows.Forms.Label();
			this.lblFileNo = new System.Windows.Forms.Label();
			this.lblBlank = new System.Windows.Forms.Label();
			this.lblFileVol = new System.Windows.Forms.Label();
			this.cboFileNo = new System.Windows.Forms.ComboBox();
			this.cboFileVol = new System.Windows.Forms.ComboBox();
			this.numMin = new System.Windows.Forms.NumericUpDown();
			this.numSec = new System.Windows.Forms.NumericUpDown();
			this.numMSec = new System.Windows.Forms.NumericUpDown();
			this.lblMin = new System.Windows.Forms.Label();
			this.lblSec = new System.Windows.Forms.Label();
			this.lblMSec = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblStep = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numMin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSec)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMSec)).BeginInit();
			this.SuspendLayout();
			// 
			// lblStepNo
			// 
			this.lblStepNo.AccessibleDescription = resources.GetString("lblStepNo.AccessibleDescription");
			this.lblStepNo.AccessibleName = resources.GetString("lblStepNo.AccessibleName");
			this.lblStepNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblStepNo.Anchor")));
			this.lblStepNo.AutoSize = ((bool)(resources.GetObject("lblStepNo.AutoSize")));
			this.lblStepNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblStepNo.Dock")));
			this.lblStepNo.Enabled = ((bool)(resources.GetObject("lblStepNo.Enabled")));
			this.lblStepNo.Font = ((System.Drawing.Font)(resources.GetObject("lblStepNo.Font")));
			this.lblStepNo.Image = ((System.Drawing.Image)(resources.GetObject("lblStepNo.Image")));
			this.lblStepNo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStepNo.ImageAlign")));
			this.lblStepNo.ImageIndex = ((int)(resources.GetObject("lblStepNo.ImageIndex")));
			this.lblStepNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblStepNo.ImeMode")));
			this.lblStepNo.Location = ((System.Drawing.Point)(resources.GetObject("lblStepNo.Location")));
			this.lblStepNo.Name = "lblStepNo";
			this.lblStepNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblStepNo.RightToLeft")));
			this.lblStepNo.Size = ((System.Drawing.Size)(resources.GetObject("lblStepNo.Size")));
			this.lblStepNo.TabIndex = ((int)(resources.GetObject("lblStepNo.TabIndex")));
			this.lblStepNo.Text = resources.GetString("lblStepNo.Text");
			this.lblStepNo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStepNo.TextAlign")));
			this.lblStepNo.Visible = ((bool)(resources.GetObject("lblStepNo.Visible")));
			// 
			// lblFileNo
			// 
			this.lblFileNo.AccessibleDescription = resources.GetString("lblFileNo.AccessibleDescription");
			this.lblFileNo.AccessibleName = resources.GetString("lblFileNo.AccessibleName");
			this.lblFileNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFileNo.Anchor")));
			this.lblFileNo.AutoSize = ((bool)(resources.GetObject("lblFileNo.AutoSize")));
			this.lblFileNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFileNo.Dock")));
			this.lblFileNo.Enabled = ((bool)(resources.GetObject("lblFileNo.Enabled")));
			this.lblFileNo.Font = ((System.Drawing.Font)(resources.GetObject("lblFileNo.Font")));
			this.lblFileNo.Image = ((System.Drawing.Image)(resources.GetObject("lblFileNo.Image")));
			this.lblFileNo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFileNo.ImageAlign")));
			this.lblFileNo.ImageIndex = ((int)(resources.GetObject("lblFileNo.ImageIndex")));
			this.lblFileNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFileNo.ImeMode")));
			this.lblFileNo.Location = ((System.Drawing.Point)(resources.GetObject("lblFileNo.Location")));
			this.lblFileNo.Name = "lblFileNo";
			this.lblFileNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFileNo.RightToLeft")));
			this.lblFileNo.Size = ((System.Drawing.Size)(resources.GetObject("lblFileNo.Size")));
			this.lblFileNo.TabIndex = ((int)(resources.GetObject("lblFileNo.TabIndex")));
			this.lblFileNo.Text = resources.GetString("lblFileNo.Text");
			this.lblFileNo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFileNo.TextAlign")));
			this.lblFileNo.Visible = ((bool)(resources.GetObject("lblFileNo.Visible")));
			// 
			// lblBlank
			// 
			this.lblBlank.AccessibleDescription = resources.GetString("lblBlank.AccessibleDescription");
			this.lblBlank.AccessibleName = resources.GetString("lblBlank.AccessibleName");
			this.lblBlank.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblBlank.Anchor")));
			this.lblBlank.AutoSize = ((bool)(resources.GetObject("lblBlank.AutoSize")));
			this.lblBlank.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblBlank.Dock")));
			this.lblBlank.Enabled = ((bool)(resources.GetObject("lblBlank.Enabled")));
			this.lblBlank.Font = ((System.Drawing.Font)(resources.GetObject("lblBlank.Font")));
			this.lblBlank.Image = ((System.Drawing.Image)(resources.GetObject("lblBlank.Image")));
			this.lblBlank.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblBlank.ImageAlign")));
			this.lblBlank.ImageIndex = ((int)(resources.GetObject("lblBlank.ImageIndex")));
			this.lblBlank.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblBlank.ImeMode")));
			this.lblBlank.Location = ((System.Drawing.Point)(resources.GetObject("lblBlank.Location")));
			this.lblBlank.Name = "lblBlank";
			this.lblBlank.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblBlank.RightToLeft")));
			this.lblBlank.Size = ((System.Drawing.Size)(resources.GetObject("lblBlank.Size")));
			this.lblBlank.TabIndex = ((int)(resources.GetObject("lblBlank.TabIndex")));
			this.lblBlank.Text = resources.GetString("lblBlank.Text");
			this.lblBlank.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblBlank.TextAlign")));
			this.lblBlank.Visible = ((bool)(resources.GetObject("lblBlank.Visible")));
			// 
			// lblFileVol
			// 
			this.lblFileVol.AccessibleDescription = resources.GetString("lblFileVol.AccessibleDescription");
			this.lblFileVol.AccessibleName = resources.GetString("lblFileVol.AccessibleName");
			this.lblFileVol.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFileVol.Anchor")));
			this.lblFileVol.AutoSize = ((bool)(resources.GetObject("lblFileVol.AutoSize")));
			this.lblFileVol.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFileVol.Dock")));
			this.lblFileVol.Enabled = ((bool)(resources.GetObject("lblFileVol.Enabled")));
			this.lblFileVol.Font = ((System.Drawing.Font)(resources.GetObject("lblFileVol.Font")));
			this.lblFileVol.Image = ((System.Drawing.Image)(resources.GetObject("lblFileVol.Image")));
			this.lblFileVol.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFileVol.ImageAlign")));
			this.lblFileVol.ImageIndex = ((int)(resources.GetObject("lblFileVol.ImageIndex")));
			this.lblFileVol.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFileVol.ImeMode")));
			this.lblFileVol.Location = ((System.Drawing.Point)(resources.GetObject("lblFileVol.Location")));
			this.lblFileVol.Name = "lblFileVol";
			this.lblFileVol.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFileVol.RightToLeft")));
			this.lblFileVol.Size = ((System.Drawing.Size)(resources.GetObject("lblFileVol.Size")));
			this.lblFileVol.TabIndex = ((int)(resources.GetObject("lblFileVol.TabIndex")));
			this.lblFileVol.Text = resources.GetString("lblFileVol.Text");
			this.lblFileVol.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFileVol.TextAlign")));
			this.lblFileVol.Visible = ((bool)(resources.GetObject("lblFileVol.Visible")));
			// 
			// cboFileNo
			// 
			this.cboFileNo.AccessibleDescription = resources.GetString("cboFileNo.AccessibleDescription");
			this.cboFileNo.AccessibleName = resources.GetString("cboFileNo.AccessibleName");
			this.cboFileNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboFileNo.Anchor")));
			this.cboFileNo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboFileNo.BackgroundImage")));
			this.cboFileNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboFileNo.Dock")));
			this.cboFileNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFileNo.Enabled = ((bool)(resources.GetObject("cboFileNo.Enabled")));
			this.cboFileNo.Font = ((System.Drawing.Font)(resources.GetObject("cboFileNo.Font")));
			this.cboFileNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboFileNo.ImeMode")));
			this.cboFileNo.IntegralHeight = ((bool)(resources.GetObject("cboFileNo.IntegralHeight")));
			this.cboFileNo.ItemHeight = ((int)(resources.GetObject("cboFileNo.ItemHeight")));
			this.cboFileNo.Location = ((System.Drawing.Point)(resources.GetObject("cboFileNo.Location")));
			this.cboFileNo.MaxDropDownItems = ((int)(resources.GetObject("cboFileNo.MaxDropDownItems")));
			this.cboFileNo.MaxLength = ((int)(resources.GetObject("cboFileNo.MaxLength")));
			this.cboFileNo.Name = "cboFileNo";
			this.cboFileNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboFileNo.RightToLeft")));
			this.cboFileNo.Size = ((System.Drawing.Size)(resources.GetObject("cboFileNo.Size")));
			this.cboFileNo.TabIndex = ((int)(resources.GetObject("cboFileNo.TabIndex")));
			this.cboFileNo.Text = resources.GetString("cboFileNo.Text");
			this.cboFileNo.Visible = ((bool)(resources.GetObject("cboFileNo.Visible")));
			// 
			// cboFileVol
			// 
			this.cboFileVol.AccessibleDescription = resources.GetString("cboFileVol.AccessibleDescription");
			this.cboFileVol.AccessibleName = resources.GetString("cboFileVol.AccessibleName");
			this.cboFileVol.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboFileVol.Anchor")));
			this.cboFileVol.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboFileVol.BackgroundImage")));
			this.cboFileVol.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboFileVol.Dock")));
			this.cboFileVol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFileVol.Enabled = ((bool)(resources.GetObject("cboFileVol.Enabled")));
			this.cboFileVol.Font = ((System.Drawing.Font)(resources.GetObject("cboFileVol.Font")));
			this.cboFileVol.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboFileVol.ImeMode")));
			this.cboFileVol.IntegralHeight = ((bool)(resources.GetObject("cboFileVol.IntegralHeight")));
			this.cboFileVol.ItemHeight = ((int)(resources.GetObject("cboFileVol.ItemHeight")));
			this.cboFileVol.Items.AddRange(new object[] {
															resources.GetString("cboFileVol.Items"),
															resources.GetString("cboFileVol.Items1"),
															resources.GetString("cboFileVol.Items2"),
															resources.GetString("cboFileVol.Items3"),
															resources.GetString("cboFileVol.Items4"),
															resources.GetString("cboFileVol.Items5"),
															resources.GetString("cboFileVol.Items6"),
															resources.GetString("cboFileVol.Items7"),
															resources.GetString("cboFileVol.Items8"),
															resources.GetString("cboFileVol.Items9"),
															resources.GetString("cboFileVol.Items10")});
			this.cboFileVol.Location = ((System.Drawing.Point)(resources.GetObject("cboFileVol.Location")));
			this.cboFileVol.MaxDropDownItems = ((int)(resources.GetObject("cboFileVol.MaxDropDownItems")));
			this.cboFileVol.MaxLength = ((int)(resources.GetObject("cboFileVol.MaxLength")));
			this.cboFileVol.Name = "cboFileVol";
			this.cboFileVol.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboFileVol.RightToLeft")));
			this.cboFileVol.Size = ((System.Drawing.Size)(resources.GetObject("cboFileVol.Size")));
			this.cboFileVol.TabIndex = ((int)(resources.GetObject("cboFileVol.TabIndex")));
			this.cboFileVol.Text = resources.GetString("cboFileVol.Text");
			this.cboFileVol.Visible = ((bool)(resources.GetObject("cboFileVol.Visible")));
			// 
			// numMin
			// 
			this.numMin.AccessibleDescription = resources.GetString("numMin.AccessibleDescription");
			this.numMin.AccessibleName = resources.GetString("numMin.AccessibleName");
			this.numMin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numMin.Anchor")));
			this.numMin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numMin.Dock")));
			this.numMin.Enabled = ((bool)(resources.GetObject("numMin.Enabled")));
			this.numMin.Font = ((System.Drawing.Font)(resources.GetObject("numMin.Font")));
			this.numMin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numMin.ImeMode")));
			this.numMin.Location = ((System.Drawing.Point)(resources.GetObject("numMin.Location")));
			this.numMin.Maximum = new System.Decimal(new int[] {
																   99,
																   0,
																   0,
																   0});
			this.numMin.Name = "numMin";
			this.numMin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numMin.RightToLeft")));
			this.numMin.Size = ((System.Drawing.Size)(resources.GetObject("numMin.Size")));
			this.numMin.TabIndex = ((int)(resources.GetObject("numMin.TabIndex")));
			this.numMin.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numMin.TextAlign")));
			this.numMin.ThousandsSeparator = ((bool)(resources.GetObject("numMin.ThousandsSeparator")));
			this.numMin.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numMin.UpDownAlign")));
			this.numMin.Visible = ((bool)(resources.GetObject("numMin.Visible")));
			this.numMin.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numMin_KeyUp);
			this.numMin.ValueChanged += new System.EventHandler(this.numMin_ValueChanged);
			// 
			// numSec
			// 
			this.numSec.AccessibleDescription = resources.GetString("numSec.AccessibleDescription");
			this.numSec.AccessibleName = resources.GetString("numSec.AccessibleName");
			this.numSec.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numSec.Anchor")));
			this.numSec.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numSec.Dock")));
			this.numSec.Enabled = ((bool)(resources.GetObject("numSec.Enabled")));
			this.numSec.Font = ((System.Drawing.Font)(resources.GetObject("numSec.Font")));
			this.numSec.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numSec.ImeMode")));
			this.numSec.Location = ((System.Drawing.Point)(resources.GetObject("numSec.Location")));
			this.numSec.Maximum = new System.Decimal(new int[] {
																   59,
																   0,
																   0,
																   0});
			this.numSec.Name = "numSec";
			this.numSec.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numSec.RightToLeft")));
			this.numSec.Size = ((System.Drawing.Size)(resources.GetObject("numSec.Size")));
			this.numSec.TabIndex = ((int)(resources.GetObject("numSec.TabIndex")));
			this.numSec.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numSec.TextAlign")));
			this.numSec.ThousandsSeparator = ((bool)(resources.GetObject("numSec.ThousandsSeparator")));
			this.numSec.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numSec.UpDownAlign")));
			this.numSec.Visible = ((bool)(resources.GetObject("numSec.Visible")));
			this.numSec.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numSec_KeyUp);
			// 
			// numMSec
			// 
			this.numMSec.AccessibleDescription = resources.GetString("numMSec.AccessibleDescription");
			this.numMSec.AccessibleName = resources.GetString("numMSec.AccessibleName");
			this.numMSec.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numMSec.Anchor")));
			this.numMSec.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numMSec.Dock")));
			this.numMSec.Enabled = ((bool)(resources.GetObject("numMSec.Enabled")));
			this.numMSec.Font = ((System.Drawing.Font)(resources.GetObject("numMSec.Font")));
			this.numMSec.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numMSec.ImeMode")));
			this.numMSec.Increment = new System.Decimal(new int[] {
																	  500,
																	  0,
																	  0,
																	  0});
			this.numMSec.Location = ((System.Drawing.Point)(resources.GetObject("numMSec.Location")));
			this.numMSec.Maximum = new System.Decimal(new int[] {
																	500,
																	0,
																	0,
																	0});
			this.numMSec.Name = "numMSec";
			this.numMSec.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numMSec.RightToLeft")));
			this.numMSec.Size = ((System.Drawing.Size)(resources.GetObject("numMSec.Size")));
			this.numMSec.TabIndex = ((int)(resources.GetObject("numMSec.TabIndex")));
			this.numMSec.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numMSec.TextAlign")));
			this.numMSec.ThousandsSeparator = ((bool)(resources.GetObject("numMSec.ThousandsSeparator")));
			this.numMSec.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numMSec.UpDownAlign")));
			this.numMSec.Visible = ((bool)(resources.GetObject("numMSec.Visible")));
			this.numMSec.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numMSec_KeyUp);
			this.numMSec.ValueChanged += new System.EventHandler(this.numMSec_ValueChanged);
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
			// lblMSec
			// 
			this.lblMSec.AccessibleDescription = resources.GetString("lblMSec.AccessibleDescription");
			this.lblMSec.AccessibleName = resources.GetString("lblMSec.AccessibleName");
			this.lblMSec.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblMSec.Anchor")));
			this.lblMSec.AutoSize = ((bool)(resources.GetObject("lblMSec.AutoSize")));
			this.lblMSec.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblMSec.Dock")));
			this.lblMSec.Enabled = ((bool)(resources.GetObject("lblMSec.Enabled")));
			this.lblMSec.Font = ((System.Drawing.Font)(resources.GetObject("lblMSec.Font")));
			this.lblMSec.Image = ((System.Drawing.Image)(resources.GetObject("lblMSec.Image")));
			this.lblMSec.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMSec.ImageAlign")));
			this.lblMSec.ImageIndex = ((int)(resources.GetObject("lblMSec.ImageIndex")));
			this.lblMSec.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblMSec.ImeMode")));
			this.lblMSec.Location = ((System.Drawing.Point)(resources.GetObject("lblMSec.Location")));
			this.lblMSec.Name = "lblMSec";
			this.lblMSec.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblMSec.RightToLeft")));
			this.lblMSec.Size = ((System.Drawing.Size)(resources.GetObject("lblMSec.Size")));
			this.lblMSec.TabIndex = ((int)(resources.GetObject("lblMSec.TabIndex")));
			this.lblMSec.Text = resources.GetString("lblMSec.Text");
			this.lblMSec.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblMSec.TextAlign")));
			this.lblMSec.Visible = ((bool)(resources.GetObject("lblMSec.Visible")));
			// 
			// btnOk
			// 
			this.btnOk.AccessibleDescription = resources.GetString("btnOk.AccessibleDescription");
			this.btnOk.AccessibleName = resources.GetString("btnOk.AccessibleName");
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOk.Anchor")));
			this.btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOk.BackgroundImage")));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOk.Dock")));
			this.btnOk.Enabled = ((bool)(resources.GetObject("btnOk.Enabled")));
			this.btnOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOk.FlatStyle")));
			this.btnOk.Font = ((System.Drawing.Font)(resources.GetObject("btnOk.Font")));
			this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
			this.btnOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOk.ImageAlign")));
			this.btnOk.ImageIndex = ((int)(resources.GetObject("btnOk.ImageIndex")));
			this.btnOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOk.ImeMode")));
			this.btnOk.Location = ((System.Drawing.Point)(resources.GetObject("btnOk.Location")));
			this.btnOk.Name = "btnOk";
			this.btnOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOk.RightToLeft")));
			this.btnOk.Size = ((System.Drawing.Size)(resources.GetObject("btnOk.Size")));
			this.btnOk.TabIndex = ((int)(resources.GetObject("btnOk.TabIndex")));
			this.btnOk.Text = resources.GetString("btnOk.Text");
			this.btnOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOk.TextAlign")));
			this.btnOk.Visible = ((bool)(resources.GetObject("btnOk.Visible")));
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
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
			// lblStep
			// 
			this.lblStep.AccessibleDescription = resources.GetString("lblStep.AccessibleDescription");
			this.lblStep.AccessibleName = resources.GetString("lblStep.AccessibleName");
			this.lblStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblStep.Anchor")));
			this.lblStep.AutoSize = ((bool)(resources.GetObject("lblStep.AutoSize")));
			this.lblStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblStep.Dock")));
			this.lblStep.Enabled = ((bool)(resources.GetObject("lblStep.Enabled")));
			this.lblStep.Font = ((System.Drawing.Font)(resources.GetObject("lblStep.Font")));
			this.lblStep.Image = ((System.Drawing.Image)(resources.GetObject("lblStep.Image")));
			this.lblStep.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStep.ImageAlign")));
			this.lblStep.ImageIndex = ((int)(resources.GetObject("lblStep.ImageIndex")));
			this.lblStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblStep.ImeMode")));
			this.lblStep.Location = ((System.Drawing.Point)(resources.GetObject("lblStep.Location")));
			this.lblStep.Name = "lblStep";
			this.lblStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblStep.RightToLeft")));
			this.lblStep.Size = ((System.Drawing.Size)(resources.GetObject("lblStep.Size")));
			this.lblStep.TabIndex = ((int)(resources.GetObject("lblStep.TabIndex")));
			this.lblStep.Text = resources.GetString("lblStep.Text");
			this.lblStep.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStep.TextAlign")));
			this.lblStep.Visible = ((bool)(resources.GetObject("lblStep.Visible")));
			// 
			// PlayListStepEdit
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
			this.Controls.Add(this.lblStep);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblMSec);
			this.Controls.Add(this.lblSec);
			this.Controls.Add(this.lblMin);
			this.Controls.Add(this.numMSec);
			this.Controls.Add(this.numSec);
			this.Controls.Add(this.numMin);
			this.Controls.Add(this.cboFileVol);
			this.Controls.Add(this.cboFileNo);
			this.Controls.Add(this.lblFileVol);
			this.Controls.Add(this.lblBlank);
			this.Controls.Add(this.lblFileNo);
			this.Controls.Add(this.lblStepNo);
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
			this.Name = "PlayListStepEdit";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.PlayListStepEdit_Load);
			((System.ComponentModel.ISupportInitialize)(this.numMin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSec)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMSec)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		#region Properties
		
		public int StepNo
		{
			get{return this._stepNo;} 
			set{ _stepNo = value; }
		}

		/// <summary>
		/// FileNo and FileVol need non-null values before OK, because UpdateDirtyStatus calls
		/// CompareTo on them.
		/// </summary>
		public string FileNo
		{
			get {return this._oldFileNo; } 
			set { this._oldFileNo = value; }
		}

		public string FileVol
		{
			get {return this._oldFileVol; } 
			set { this._oldFileVol = value; }
		}
		
		/// <summary>
		/// Text in "mm:ss:fff" form, parsed on load by ParseBlankTimeStr.
		/// </summary>
		public string BlankTimeStr
		{
			get {return this._blankTimeStr;}
			set {this._blankTimeStr = value;}
		}
		
		/// <summary>
		/// Reset to false on every load, so it only reflects edits after OK.
		/// </summary>
		public bool IsDirty
		{
			get{return this._isDirty;}
			set{this._isDirty = value;}
		}

		public string StepLabel
		{
			get {return this.lblStepNo.Text;}
			set {this.lblStepNo.Text = value;}
		}
		#endregion

		#region Events

		/// <summary>
		/// Moves the caller-supplied field values into the controls.
		/// </summary>
		private void PlayListStepEdit_Load(object sender, System.EventArgs e)
		{
			this._isLoading		= true;
			// Places the number directly after the caption, so StepLabel must be set before the
			// form loads.
			this.lblStep.Left	= this.lblStepNo.Left + this.lblStepNo.Width;
			this._oldBlankTimeStr = this._blankTimeStr;
			this.cboFileNo.Text = this._oldFileNo;
			this.cboFileVol.Text = this._oldFileVol;
			this.lblStep.Text	= this._stepNo.ToString();

			// The parts are set half-seconds, seconds, minutes, in that order, because minutes at
			// maximum shrink the other two ranges to zero and a larger value assigned afterwards
			// would be rejected.
			int[] time = this.ParseBlankTimeStr();
			this.numMSec.Value	= (decimal)time[2];
			this.numSec.Value	= (decimal)time[1];
			this.numMin.Value	= (decimal)time[0];
			// Cleared after filling the controls, since setting their values counts as loading,
			// not editing.
			this._isDirty		= false;
			this._isLoading		= false;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Without a file number the dialog stays open and nothing is updated.
			if(!this.ValidateData())
			{
				return;
			}
			// Runs before closing so the properties hold the new values when ShowDialog returns.
			this.UpdateDirtyStatus();
			//to return from this Dialog to the owner of this dialog.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			//to discard all changes done within to this Dialog and close this form.
			this._blankTimeStr = string.Empty;
			// After Cancel, BlankTimeStr is empty and StepNo is 0.
			this._stepNo = 0;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Typed text can fall outside the range, so it is clamped back to the nearest limit.
		/// </summary>
		private void numMin_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(this.numMin.Value > this.numMin.Maximum)
			{
				this.numMin.Value = this.numMin.Maximum;
				return;
			}
			if(this.numMin.Value < this.numMin.Minimum)
			{
				this.numMin.Value = this.numMin.Minimum;
			}
		}

		private void numSec_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(this.numSec.Value > this.numSec.Maximum)
			{
				this.numSec.Value = this.numSec.Maximum;
				return;
			}
			if(this.numSec.Value < this.numSec.Minimum)
			{
				this.numSec.Value = this.numSec.Minimum;
			}
		}

		private void numMSec_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(this.numMSec.Value > this.numMSec.Maximum)
			{
				this.numMSec.Value = this.numMSec.Maximum;
				return;
			}
			if(this.numMSec.Value < this.numMSec.Minimum)
			{
				this.numMSec.Value = this.numMSec.Minimum;
			}
		}

		/// <summary>
		/// Snaps to the nearest end of the range: with a maximum of 500, 200 becomes 0 and 250
		/// becomes 500. When the maximum is 0, every value settles at 0.
		/// </summary>
		private void numMSec_ValueChanged(object sender, System.EventArgs e)
		{
			if( this.numMSec.Value >= 0 && 
				this.numMSec.Value < ( this.numMSec.Maximum / 2 ) )
			{
				// Assigning Value raises ValueChanged again, but the new value is already at a
				// limit and is assigned unchanged, so the event does not repeat.
				this.numMSec.Value = this.numMSec.Minimum;
				return;
			}
			this.numMSec.Value = this.numMSec.Maximum;
		}

		/// <summary>
		/// At the top minute value no seconds or half-seconds may follow, so their maxima drop to
		/// their minima. The restored limits of 59 and 500 must match the designer settings.
		/// </summary>
		private void numMin_ValueChanged(object sender, System.EventArgs e)
		{
			// With 99 minutes, both maxima become 0, and NumericUpDown lowers the current seconds
			// and half-second values to 0 as well.
			if(this.numMin.Value == this.numMin.Maximum)
			{
				this.numSec.Maximum  = this.numSec.Minimum;
				this.numMSec.Maximum = this.numMSec.Minimum;
				return;
			}
			// Any minute value below 99 restores the full ranges.
			this.numSec.Maximum  = 59;
			this.numMSec.Maximum = 500;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Fills the list with formatted numbers from 1 up to the parent type's maximum, in
		/// ascending order.
		/// </summary>
		private void PopulateFileNumbers()
		{
			this.cboFileNo.Items.Clear();
		
			// Any parent that is not CMPlayListCreation, including null, gets the BGM list.
			if(this._refPlaylistCreation is CMPlayListCreation)
			{
				for(int i=1; i <= CMPlayListCreation.MaxCMFiles; i++)
				{
					this.cboFileNo.Items.Add(string.Format(CMPlayListCreation.FileNumFmt, i));
				}
			}
			else
			{
				for(int i=1; i <= BGMPlayListCreation.MaxBGMFiles; i++)
				{
					this.cboFileNo.Items.Add(string.Format(BGMPlayListCreation.FileNumFmt, i));
				}
			}
		}
		
		private void UpdateDirtyStatus()
		{
			this._isDirty		= false;
			// Example: 1 minute, 5 seconds and 500 gives "01:05:500". Dirty means this text
			// differs from the one loaded in PlayListStepEdit_Load.
			this._blankTimeStr	= String.Format("{0:00}:{1:00}:{2:000}", this.numMin.Value, this.numSec.Value, this.numMSec.Value );
			// Any text difference marks the step dirty. For example, "00:00:00" loaded and
			// "00:00:000" rebuilt already differ.
			if(this._blankTimeStr.CompareTo(this._oldBlankTimeStr) != 0)
			{
				this._isDirty = true;
			}

			// FileNo and FileVol must be assigned before OK is pressed, since they are compared
			// here. After OK, their getters return the newly chosen values.
			if(this._oldFileNo.CompareTo(this.cboFileNo.Text) != 0)
			{
				this._oldFileNo = this.cboFileNo.Text;
				this._isDirty	= true;
			}

			if(this._oldFileVol.CompareTo(this.cboFileVol.Text) != 0)
			{
				this._oldFileVol = this.cboFileVol.Text;
				this._isDirty	= true;
			}
		}

		/// <summary>
		/// Splits on ':' into minutes, seconds and half-seconds. Missing parts stay 0, so "05:30"
		/// gives 5, 30, 0. A null or empty string gives all zeros, and a non-numeric part makes
		/// Convert throw.
		/// </summary>
		private int[] ParseBlankTimeStr()
		{
			// A new int array starts at zeros, which covers missing parts.
			int[] v = new int[3];
			if(this._blankTimeStr != null && this._blankTimeStr.Length != 0)
			{
				string[] blnktime = this._blankTimeStr.Split(':');
				if(blnktime.Length != 0)
				{
					if(blnktime.Length >= 1)
					{
						// For "01:05:500" this gives 1, 5 and 500.
						v[0] = Convert.ToInt32(blnktime[0]);
					}
					if(blnktime.Length >= 2)
					{
						v[1] = Convert.ToInt32(blnktime[1]);
					}
					if(blnktime.Length >= 3)
					{
						v[2] = Convert.ToInt32(blnktime[2]);
					}
				}
			}
			return v;
		}

		/// <summary>
		/// A selected file number is the only condition. The volume and time are not checked.
		/// </summary>
		private bool ValidateData()
		{
			bool res = false; //initialization
			
			if(this.cboFileNo.Text.Length != 0)
			{
				res = true;
			}
			return res;
		}

		#endregion


		#region Public Methods

		/// <summary>
		/// Resets the controls for a new step: no step number, the first file, the parent type's
		/// default volume and zero time.
		/// </summary>
		public void SetDefaultValues()
		{
			this.lblStep.Text	 = string.Empty;		
			// Relies on the file list filled in the constructor, so index 0 exists.
			this.cboFileNo.SelectedIndex = 0;

			if(this._refPlaylistCreation is CMPlayListCreation)
			{
				this.cboFileVol.Text = CMPlayListCreation.DefaultStepVolume;
			}
			else
			{
				this.cboFileVol.Text = BGMPlayListCreation.DefaultStepVolume;
			}
			
			// Minutes go first, so their ValueChanged restores the seconds and half-second maxima
			// before those two are set.
			this.numMin.Value   = this.numMin.Minimum;
			this.numSec.Value   = this.numSec.Minimum;
			this.numMSec.Value	= this.numMSec.Minimum;
		}

		#endregion
	}
}
