/*
 * A WinForms options dialog that lets the user edit three folder paths in a list view and the
 * serial port settings in drop-down combo boxes, then writes them to the configuration from
 * AppUtil.GetConfig(). Options_Load fills the controls from the stored settings and from localized
 * AppUtil.GetMessage strings, then disables Apply. The combo SelectedIndexChanged handlers and
 * btnModify_Click enable Apply again when a value changes. OK and Apply both call CheckFolder to
 * create missing folders and then SaveOption to copy the control values back and save; OK then
 * closes the dialog, while Apply leaves it open. Each handler catches its own exceptions and
 * reports them through ErrorLog rather than rethrowing.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ErrorLogger;

namespace TORNEVAN
{
	/// <summary>
	/// Enter triggers Apply, not OK, because AcceptButton is btnApply. Escape triggers btnCancel
	/// through CancelButton. Both are set in InitializeComponent.
	/// </summary>
	public class Options : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabOptions;
		private System.Windows.Forms.TabPage tabFileLocations;
		private System.Windows.Forms.GroupBox grpBox1;
		private System.Windows.Forms.ListView listFileTypes;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnModify;
		private System.Windows.Forms.Label lblTransRate;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.Label lblStopBits;
		private System.Windows.Forms.Label lblParity;
		private System.Windows.Forms.Label lblDataBits;
		private System.Windows.Forms.ComboBox cboFlowCtrl;
		private System.Windows.Forms.Label lblFlowCtrl;
		private System.Windows.Forms.ComboBox cboStopBits;
		private System.Windows.Forms.ComboBox cboParity;
		private System.Windows.Forms.ComboBox cboDataBits;
		private System.Windows.Forms.ComboBox cboTransRate;
		private System.Windows.Forms.ComboBox cboPortName;
		/// <summary>
		/// These six fields hold the last item text each combo box handler recorded. A handler
		/// compares against its field to decide whether Apply needs enabling.
		/// </summary>
		private string _oldComboPortVal;
		private string _oldComboTxVal;
		private string _oldComboDataVal;
		private string _oldComboParityVal;
		private string _oldComboStopVal;
		private string _oldComboFlowVal;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Options ()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Options));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabFileLocations = new System.Windows.Forms.TabPage();
			this.btnModify = new System.Windows.Forms.Button();
			this.listFileTypes = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.tabOptions = new System.Windows.Forms.TabPage();
			this.grpBox1 = new System.Windows.Forms.GroupBox();
			this.cboFlowCtrl = new System.Windows.Forms.ComboBox();
			this.lblFlowCtrl = new System.Windows.Forms.Label();
			this.cboStopBits = new System.Windows.Forms.ComboBox();
			this.lblStopBits = new System.Windows.Forms.Label();
			this.cboParity = new System.Windows.Forms.ComboBox();
			this.lblParity = new System.Windows.Forms.Label();
			this.cboDataBits = new System.Windows.Forms.ComboBox();
			this.lblDataBits = new System.Windows.Forms.Label();
			this.cboTransRate = new System.Windows.Forms.ComboBox();
			this.lblTransRate = new System.Windows.Forms.Label();
			this.cboPortName = new System.Windows.Forms.ComboBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabFileLocations.SuspendLayout();
			this.tabOptions.SuspendLayout();
			this.grpBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.AccessibleDescription = ((string)(resources.GetObject("tabControl1.AccessibleDescription")));
			this.tabControl1.AccessibleName = ((string)(resources.GetObject("tabControl1.AccessibleName")));
			this.tabControl1.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl1.Alignment")));
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl1.Anchor")));
			this.tabControl1.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl1.Appearance")));
			this.tabControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl1.BackgroundImage")));
			this.tabControl1.Controls.Add(this.tabFileLocations);
			this.tabControl1.Controls.Add(this.tabOptions);
			this.tabControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl1.Dock")));
			this.tabControl1.Enabled = ((bool)(resources.GetObject("tabControl1.Enabled")));
			this.tabControl1.Font = ((System.Drawing.Font)(resources.GetObject("tabControl1.Font")));
			this.tabControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl1.ImeMode")));
			this.tabControl1.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl1.ItemSize")));
			this.tabControl1.Location = ((System.Drawing.Point)(resources.GetObject("tabControl1.Location")));
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl1.Padding")));
			this.tabControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl1.RightToLeft")));
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.ShowToolTips = ((bool)(resources.GetObject("tabControl1.ShowToolTips")));
			this.tabControl1.Size = ((System.Drawing.Size)(resources.GetObject("tabControl1.Size")));
			this.tabControl1.TabIndex = ((int)(resources.GetObject("tabControl1.TabIndex")));
			this.tabControl1.Text = resources.GetString("tabControl1.Text");
			this.tabControl1.Visible = ((bool)(resources.GetObject("tabControl1.Visible")));
			// 
			// tabFileLocations
			// 
			this.tabFileLocations.AccessibleDescription = ((string)(resources.GetObject("tabFileLocations.AccessibleDescription")));
			this.tabFileLocations.AccessibleName = ((string)(resources.GetObject("tabFileLocations.AccessibleName")));
			this.tabFileLocations.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabFileLocations.Anchor")));
			this.tabFileLocations.AutoScroll = ((bool)(resources.GetObject("tabFileLocations.AutoScroll")));
			this.tabFileLocations.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabFileLocations.AutoScrollMargin")));
			this.tabFileLocations.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabFileLocations.AutoScrollMinSize")));
			this.tabFileLocations.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabFileLocations.BackgroundImage")));
			this.tabFileLocations.Controls.Add(this.btnModify);
			this.tabFileLocations.Controls.Add(this.listFileTypes);
			this.tabFileLocations.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabFileLocations.Dock")));
			this.tabFileLocations.Enabled = ((bool)(resources.GetObject("tabFileLocations.Enabled")));
			this.tabFileLocations.Font = ((System.Drawing.Font)(resources.GetObject("tabFileLocations.Font")));
			this.tabFileLocations.ImageIndex = ((int)(resources.GetObject("tabFileLocations.ImageIndex")));
			this.tabFileLocations.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabFileLocations.ImeMode")));
			this.tabFileLocations.Location = ((System.Drawing.Point)(resources.GetObject("tabFileLocations.Location")));
			this.tabFileLocations.Name = "tabFileLocations";
			this.tabFileLocations.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabFileLocations.RightToLeft")));
			this.tabFileLocations.Size = ((System.Drawing.Size)(resources.GetObject("tabFileLocations.Size")));
			this.tabFileLocations.TabIndex = ((int)(resources.GetObject("tabFileLocations.TabIndex")));
			this.tabFileLocations.Text = resources.GetString("tabFileLocations.Text");
			this.tabFileLocations.ToolTipText = resources.GetString("tabFileLocations.ToolTipText");
			this.tabFileLocations.Visible = ((bool)(resources.GetObject("tabFileLocations.Visible")));
			// 
			// btnModify
			// 
			this.btnModify.AccessibleDescription = ((string)(resources.GetObject("btnModify.AccessibleDescription")));
			this.btnModify.AccessibleName = ((string)(resources.GetObject("btnModify.AccessibleName")));
			this.btnModify.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnModify.Anchor")));
			this.btnModify.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnModify.BackgroundImage")));
			this.btnModify.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnModify.Dock")));
			this.btnModify.Enabled = ((bool)(resources.GetObject("btnModify.Enabled")));
			this.btnModify.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnModify.FlatStyle")));
			this.btnModify.Font = ((System.Drawing.Font)(resources.GetObject("btnModify.Font")));
			this.btnModify.Image = ((System.Drawing.Image)(resources.GetObject("btnModify.Image")));
			this.btnModify.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnModify.ImageAlign")));
			this.btnModify.ImageIndex = ((int)(resources.GetObject("btnModify.ImageIndex")));
			this.btnModify.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnModify.ImeMode")));
			this.btnModify.Location = ((System.Drawing.Point)(resources.GetObject("btnModify.Location")));
			this.btnModify.Name = "btnModify";
			this.btnModify.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnModify.RightToLeft")));
			this.btnModify.Size = ((System.Drawing.Size)(resources.GetObject("btnModify.Size")));
			this.btnModify.TabIndex = ((int)(resources.GetObject("btnModify.TabIndex")));
			this.btnModify.Text = resources.GetString("btnModify.Text");
			this.btnModify.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnModify.TextAlign")));
			this.btnModify.Visible = ((bool)(resources.GetObject("btnModify.Visible")));
			this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
			// 
			// listFileTypes
			// 
			this.listFileTypes.AccessibleDescription = ((string)(resources.GetObject("listFileTypes.AccessibleDescription")));
			this.listFileTypes.AccessibleName = ((string)(resources.GetObject("listFileTypes.AccessibleName")));
			this.listFileTypes.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.listFileTypes.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listFileTypes.Alignment")));
			this.listFileTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listFileTypes.Anchor")));
			this.listFileTypes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listFileTypes.BackgroundImage")));
			this.listFileTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeader1,
																							 this.columnHeader2});
			this.listFileTypes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listFileTypes.Dock")));
			this.listFileTypes.Enabled = ((bool)(resources.GetObject("listFileTypes.Enabled")));
			this.listFileTypes.Font = ((System.Drawing.Font)(resources.GetObject("listFileTypes.Font")));
			this.listFileTypes.FullRowSelect = true;
			this.listFileTypes.HideSelection = false;
			this.listFileTypes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listFileTypes.ImeMode")));
			this.listFileTypes.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																						  ((System.Windows.Forms.ListViewItem)(resources.GetObject("listFileTypes.Items"))),
																						  ((System.Windows.Forms.ListViewItem)(resources.GetObject("listFileTypes.Items1"))),
																						  ((System.Windows.Forms.ListViewItem)(resources.GetObject("listFileTypes.Items2")))});
			this.listFileTypes.LabelWrap = ((bool)(resources.GetObject("listFileTypes.LabelWrap")));
			this.listFileTypes.Location = ((System.Drawing.Point)(resources.GetObject("listFileTypes.Location")));
			this.listFileTypes.MultiSelect = false;
			this.listFileTypes.Name = "listFileTypes";
			this.listFileTypes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listFileTypes.RightToLeft")));
			this.listFileTypes.Size = ((System.Drawing.Size)(resources.GetObject("listFileTypes.Size")));
			this.listFileTypes.TabIndex = ((int)(resources.GetObject("listFileTypes.TabIndex")));
			this.listFileTypes.Text = resources.GetString("listFileTypes.Text");
			this.listFileTypes.View = System.Windows.Forms.View.Details;
			this.listFileTypes.Visible = ((bool)(resources.GetObject("listFileTypes.Visible")));
			this.listFileTypes.SelectedIndexChanged += new System.EventHandler(this.listFileTypes_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = resources.GetString("columnHeader1.Text");
			this.columnHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader1.TextAlign")));
			this.columnHeader1.Width = ((int)(resources.GetObject("columnHeader1.Width")));
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = resources.GetString("columnHeader2.Text");
			this.columnHeader2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader2.TextAlign")));
			this.columnHeader2.Width = ((int)(resources.GetObject("columnHeader2.Width")));
			// 
			// tabOptions
			// 
			this.tabOptions.AccessibleDescription = ((string)(resources.GetObject("tabOptions.AccessibleDescription")));
			this.tabOptions.AccessibleName = ((string)(resources.GetObject("tabOptions.AccessibleName")));
			this.tabOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabOptions.Anchor")));
			this.tabOptions.AutoScroll = ((bool)(resources.GetObject("tabOptions.AutoScroll")));
			this.tabOptions.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabOptions.AutoScrollMargin")));
			this.tabOptions.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabOptions.AutoScrollMinSize")));
			this.tabOptions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabOptions.BackgroundImage")));
			this.tabOptions.Controls.Add(this.grpBox1);
			this.tabOptions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabOptions.Dock")));
			this.tabOptions.Enabled = ((bool)(resources.GetObject("tabOptions.Enabled")));
			this.tabOptions.Font = ((System.Drawing.Font)(resources.GetObject("tabOptions.Font")));
			this.tabOptions.ImageIndex = ((int)(resources.GetObject("tabOptions.ImageIndex")));
			this.tabOptions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabOptions.ImeMode")));
			this.tabOptions.Location = ((System.Drawing.Point)(resources.GetObject("tabOptions.Location")));
			this.tabOptions.Name = "tabOptions";
			this.tabOptions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabOptions.RightToLeft")));
			this.tabOptions.Size = ((System.Drawing.Size)(resources.GetObject("tabOptions.Size")));
			this.tabOptions.TabIndex = ((int)(resources.GetObject("tabOptions.TabIndex")));
			this.tabOptions.Text = resources.GetString("tabOptions.Text");
			this.tabOptions.ToolTipText = resources.GetString("tabOptions.ToolTipText");
			this.tabOptions.Visible = ((bool)(resources.GetObject("tabOptions.Visible")));
			// 
			// grpBox1
			// 
			this.grpBox1.AccessibleDescription = ((string)(resources.GetObject("grpBox1.AccessibleDescription")));
			this.grpBox1.AccessibleName = ((string)(resources.GetObject("grpBox1.AccessibleName")));
			this.grpBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpBox1.Anchor")));
			this.grpBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpBox1.BackgroundImage")));
			this.grpBox1.Controls.Add(this.cboFlowCtrl);
			this.grpBox1.Controls.Add(this.lblFlowCtrl);
			this.grpBox1.Controls.Add(this.cboStopBits);
			this.grpBox1.Controls.Add(this.lblStopBits);
			this.grpBox1.Controls.Add(this.cboParity);
			this.grpBox1.Controls.Add(this.lblParity);
			this.grpBox1.Controls.Add(this.cboDataBits);
			this.grpBox1.Controls.Add(this.lblDataBits);
			this.grpBox1.Controls.Add(this.cboTransRate);
			this.grpBox1.Controls.Add(this.lblTransRate);
			this.grpBox1.Controls.Add(this.cboPortName);
			this.grpBox1.Controls.Add(this.lblPort);
			this.grpBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpBox1.Dock")));
			this.grpBox1.Enabled = ((bool)(resources.GetObject("grpBox1.Enabled")));
			this.grpBox1.Font = ((System.Drawing.Font)(resources.GetObject("grpBox1.Font")));
			this.grpBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpBox1.ImeMode")));
			this.grpBox1.Location = ((System.Drawing.Point)(resources.GetObject("grpBox1.Location")));
			this.grpBox1.Name = "grpBox1";
			this.grpBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpBox1.RightToLeft")));
			this.grpBox1.Size = ((System.Drawing.Size)(resources.GetObject("grpBox1.Size")));
			this.grpBox1.TabIndex = ((int)(resources.GetObject("grpBox1.TabIndex")));
			this.grpBox1.TabStop = false;
			this.grpBox1.Text = resources.GetString("grpBox1.Text");
			this.grpBox1.Visible = ((bool)(resources.GetObject("grpBox1.Visible")));
			// 
			// cboFlowCtrl
			// 
			this.cboFlowCtrl.AccessibleDescription = ((string)(resources.GetObject("cboFlowCtrl.AccessibleDescription")));
			this.cboFlowCtrl.AccessibleName = ((string)(resources.GetObject("cboFlowCtrl.AccessibleName")));
			this.cboFlowCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboFlowCtrl.Anchor")));
			this.cboFlowCtrl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboFlowCtrl.BackgroundImage")));
			this.cboFlowCtrl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboFlowCtrl.Dock")));
			this.cboFlowCtrl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFlowCtrl.Enabled = ((bool)(resources.GetObject("cboFlowCtrl.Enabled")));
			this.cboFlowCtrl.Font = ((System.Drawing.Font)(resources.GetObject("cboFlowCtrl.Font")));
			this.cboFlowCtrl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboFlowCtrl.ImeMode")));
			this.cboFlowCtrl.IntegralHeight = ((bool)(resources.GetObject("cboFlowCtrl.IntegralHeight")));
			this.cboFlowCtrl.ItemHeight = ((int)(resources.GetObject("cboFlowCtrl.ItemHeight")));
			this.cboFlowCtrl.Items.AddRange(new object[] {
															 resources.GetString("cboFlowCtrl.Items"),
															 resources.GetString("cboFlowCtrl.Items1"),
															 resources.GetString("cboFlowCtrl.Items2")});
			this.cboFlowCtrl.Location = ((System.Drawing.Point)(resources.GetObject("cboFlowCtrl.Location")));
			this.cboFlowCtrl.MaxDropDownItems = ((int)(resources.GetObject("cboFlowCtrl.MaxDropDownItems")));
			this.cboFlowCtrl.MaxLength = ((int)(resources.GetObject("cboFlowCtrl.MaxLength")));
			this.cboFlowCtrl.Name = "cboFlowCtrl";
			this.cboFlowCtrl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboFlowCtrl.RightToLeft")));
			this.cboFlowCtrl.Size = ((System.Drawing.Size)(resources.GetObject("cboFlowCtrl.Size")));
			this.cboFlowCtrl.TabIndex = ((int)(resources.GetObject("cboFlowCtrl.TabIndex")));
			this.cboFlowCtrl.Text = resources.GetString("cboFlowCtrl.Text");
			this.cboFlowCtrl.Visible = ((bool)(resources.GetObject("cboFlowCtrl.Visible")));
			this.cboFlowCtrl.SelectedIndexChanged += new System.EventHandler(this.cboFlowCtrl_SelectedIndexChanged);
			// 
			// lblFlowCtrl
			// 
			this.lblFlowCtrl.AccessibleDescription = ((string)(resources.GetObject("lblFlowCtrl.AccessibleDescription")));
			this.lblFlowCtrl.AccessibleName = ((string)(resources.GetObject("lblFlowCtrl.AccessibleName")));
			this.lblFlowCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblFlowCtrl.Anchor")));
			this.lblFlowCtrl.AutoSize = ((bool)(resources.GetObject("lblFlowCtrl.AutoSize")));
			this.lblFlowCtrl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblFlowCtrl.Dock")));
			this.lblFlowCtrl.Enabled = ((bool)(resources.GetObject("lblFlowCtrl.Enabled")));
			this.lblFlowCtrl.Font = ((System.Drawing.Font)(resources.GetObject("lblFlowCtrl.Font")));
			this.lblFlowCtrl.Image = ((System.Drawing.Image)(resources.GetObject("lblFlowCtrl.Image")));
			this.lblFlowCtrl.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFlowCtrl.ImageAlign")));
			this.lblFlowCtrl.ImageIndex = ((int)(resources.GetObject("lblFlowCtrl.ImageIndex")));
			this.lblFlowCtrl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblFlowCtrl.ImeMode")));
			this.lblFlowCtrl.Location = ((System.Drawing.Point)(resources.GetObject("lblFlowCtrl.Location")));
			this.lblFlowCtrl.Name = "lblFlowCtrl";
			this.lblFlowCtrl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblFlowCtrl.RightToLeft")));
			this.lblFlowCtrl.Size = ((System.Drawing.Size)(resources.GetObject("lblFlowCtrl.Size")));
			this.lblFlowCtrl.TabIndex = ((int)(resources.GetObject("lblFlowCtrl.TabIndex")));
			this.lblFlowCtrl.Text = resources.GetString("lblFlowCtrl.Text");
			this.lblFlowCtrl.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblFlowCtrl.TextAlign")));
			this.lblFlowCtrl.Visible = ((bool)(resources.GetObject("lblFlowCtrl.Visible")));
			// 
			// cboStopBits
			// 
			this.cboStopBits.AccessibleDescription = ((string)(resources.GetObject("cboStopBits.AccessibleDescription")));
			this.cboStopBits.AccessibleName = ((string)(resources.GetObject("cboStopBits.AccessibleName")));
			this.cboStopBits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboStopBits.Anchor")));
			this.cboStopBits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboStopBits.BackgroundImage")));
			this.cboStopBits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboStopBits.Dock")));
			this.cboStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboStopBits.Enabled = ((bool)(resources.GetObject("cboStopBits.Enabled")));
			this.cboStopBits.Font = ((System.Drawing.Font)(resources.GetObject("cboStopBits.Font")));
			this.cboStopBits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboStopBits.ImeMode")));
			this.cboStopBits.IntegralHeight = ((bool)(resources.GetObject("cboStopBits.IntegralHeight")));
			this.cboStopBits.ItemHeight = ((int)(resources.GetObject("cboStopBits.ItemHeight")));
			this.cboStopBits.Items.AddRange(new object[] {
															 resources.GetString("cboStopBits.Items"),
															 resources.GetString("cboStopBits.Items1")});
			this.cboStopBits.Location = ((System.Drawing.Point)(resources.GetObject("cboStopBits.Location")));
			this.cboStopBits.MaxDropDownItems = ((int)(resources.GetObject("cboStopBits.MaxDropDownItems")));
			this.cboStopBits.MaxLength = ((int)(resources.GetObject("cboStopBits.MaxLength")));
			this.cboStopBits.Name = "cboStopBits";
			this.cboStopBits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboStopBits.RightToLeft")));
			this.cboStopBits.Size = ((System.Drawing.Size)(resources.GetObject("cboStopBits.Size")));
			this.cboStopBits.TabIndex = ((int)(resources.GetObject("cboStopBits.TabIndex")));
			this.cboStopBits.Text = resources.GetString("cboStopBits.Text");
			this.cboStopBits.Visible = ((bool)(resources.GetObject("cboStopBits.Visible")));
			this.cboStopBits.SelectedIndexChanged += new System.EventHandler(this.cboStopBits_SelectedIndexChanged);
			// 
			// lblStopBits
			// 
			this.lblStopBits.AccessibleDescription = ((string)(resources.GetObject("lblStopBits.AccessibleDescription")));
			this.lblStopBits.AccessibleName = ((string)(resources.GetObject("lblStopBits.AccessibleName")));
			this.lblStopBits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblStopBits.Anchor")));
			this.lblStopBits.AutoSize = ((bool)(resources.GetObject("lblStopBits.AutoSize")));
			this.lblStopBits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblStopBits.Dock")));
			this.lblStopBits.Enabled = ((bool)(resources.GetObject("lblStopBits.Enabled")));
			this.lblStopBits.Font = ((System.Drawing.Font)(resources.GetObject("lblStopBits.Font")));
			this.lblStopBits.Image = ((System.Drawing.Image)(resources.GetObject("lblStopBits.Image")));
			this.lblStopBits.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStopBits.ImageAlign")));
			this.lblStopBits.ImageIndex = ((int)(resources.GetObject("lblStopBits.ImageIndex")));
			this.lblStopBits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblStopBits.ImeMode")));
			this.lblStopBits.Location = ((System.Drawing.Point)(resources.GetObject("lblStopBits.Location")));
			this.lblStopBits.Name = "lblStopBits";
			this.lblStopBits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblStopBits.RightToLeft")));
			this.lblStopBits.Size = ((System.Drawing.Size)(resources.GetObject("lblStopBits.Size")));
			this.lblStopBits.TabIndex = ((int)(resources.GetObject("lblStopBits.TabIndex")));
			this.lblStopBits.Text = resources.GetString("lblStopBits.Text");
			this.lblStopBits.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStopBits.TextAlign")));
			this.lblStopBits.Visible = ((bool)(resources.GetObject("lblStopBits.Visible")));
			// 
			// cboParity
			// 
			this.cboParity.AccessibleDescription = ((string)(resources.GetObject("cboParity.AccessibleDescription")));
			this.cboParity.AccessibleName = ((string)(resources.GetObject("cboParity.AccessibleName")));
			this.cboParity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboParity.Anchor")));
			this.cboParity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboParity.BackgroundImage")));
			this.cboParity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboParity.Dock")));
			this.cboParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboParity.Enabled = ((bool)(resources.GetObject("cboParity.Enabled")));
			this.cboParity.Font = ((System.Drawing.Font)(resources.GetObject("cboParity.Font")));
			this.cboParity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboParity.ImeMode")));
			this.cboParity.IntegralHeight = ((bool)(resources.GetObject("cboParity.IntegralHeight")));
			this.cboParity.ItemHeight = ((int)(resources.GetObject("cboParity.ItemHeight")));
			this.cboParity.Items.AddRange(new object[] {
														   resources.GetString("cboParity.Items"),
														   resources.GetString("cboParity.Items1"),
														   resources.GetString("cboParity.Items2"),
														   resources.GetString("cboParity.Items3"),
														   resources.GetString("cboParity.Items4")});
			this.cboParity.Location = ((System.Drawing.Point)(resources.GetObject("cboParity.Location")));
			this.cboParity.MaxDropDownItems = ((int)(resources.GetObject("cboParity.MaxDropDownItems")));
			this.cboParity.MaxLength = ((int)(resources.GetObject("cboParity.MaxLength")));
			this.cboParity.Name = "cboParity";
			this.cboParity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboParity.RightToLeft")));
			this.cboParity.Size = ((System.Drawing.Size)(resources.GetObject("cboParity.Size")));
			this.cboParity.TabIndex = ((int)(resources.GetObject("cboParity.TabIndex")));
			this.cboParity.Text = resources.GetString("cboParity.Text");
			this.cboParity.Visible = ((bool)(resources.GetObject("cboParity.Visible")));
			this.cboParity.SelectedIndexChanged += new System.EventHandler(this.cboParity_SelectedIndexChanged);
			// 
			// lblParity
			// 
			this.lblParity.AccessibleDescription = ((string)(resources.GetObject("lblParity.AccessibleDescription")));
			this.lblParity.AccessibleName = ((string)(resources.GetObject("lblParity.AccessibleName")));
			this.lblParity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblParity.Anchor")));
			this.lblParity.AutoSize = ((bool)(resources.GetObject("lblParity.AutoSize")));
			this.lblParity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblParity.Dock")));
			this.lblParity.Enabled = ((bool)(resources.GetObject("lblParity.Enabled")));
			this.lblParity.Font = ((System.Drawing.Font)(resources.GetObject("lblParity.Font")));
			this.lblParity.Image = ((System.Drawing.Image)(resources.GetObject("lblParity.Image")));
			this.lblParity.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblParity.ImageAlign")));
			this.lblParity.ImageIndex = ((int)(resources.GetObject("lblParity.ImageIndex")));
			this.lblParity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblParity.ImeMode")));
			this.lblParity.Location = ((System.Drawing.Point)(resources.GetObject("lblParity.Location")));
			this.lblParity.Name = "lblParity";
			this.lblParity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblParity.RightToLeft")));
			this.lblParity.Size = ((System.Drawing.Size)(resources.GetObject("lblParity.Size")));
			this.lblParity.TabIndex = ((int)(resources.GetObject("lblParity.TabIndex")));
			this.lblParity.Text = resources.GetString("lblParity.Text");
			this.lblParity.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblParity.TextAlign")));
			this.lblParity.Visible = ((bool)(resources.GetObject("lblParity.Visible")));
			// 
			// cboDataBits
			// 
			this.cboDataBits.AccessibleDescription = ((string)(resources.GetObject("cboDataBits.AccessibleDescription")));
			this.cboDataBits.AccessibleName = ((string)(resources.GetObject("cboDataBits.AccessibleName")));
			this.cboDataBits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboDataBits.Anchor")));
			this.cboDataBits.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboDataBits.BackgroundImage")));
			this.cboDataBits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboDataBits.Dock")));
			this.cboDataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDataBits.Enabled = ((bool)(resources.GetObject("cboDataBits.Enabled")));
			this.cboDataBits.Font = ((System.Drawing.Font)(resources.GetObject("cboDataBits.Font")));
			this.cboDataBits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboDataBits.ImeMode")));
			this.cboDataBits.IntegralHeight = ((bool)(resources.GetObject("cboDataBits.IntegralHeight")));
			this.cboDataBits.ItemHeight = ((int)(resources.GetObject("cboDataBits.ItemHeight")));
			this.cboDataBits.Items.AddRange(new object[] {
															 resources.GetString("cboDataBits.Items"),
															 resources.GetString("cboDataBits.Items1"),
															 resources.GetString("cboDataBits.Items2"),
															 resources.GetString("cboDataBits.Items3")});
			this.cboDataBits.Location = ((System.Drawing.Point)(resources.GetObject("cboDataBits.Location")));
			this.cboDataBits.MaxDropDownItems = ((int)(resources.GetObject("cboDataBits.MaxDropDownItems")));
			this.cboDataBits.MaxLength = ((int)(resources.GetObject("cboDataBits.MaxLength")));
			this.cboDataBits.Name = "cboDataBits";
			this.cboDataBits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboDataBits.RightToLeft")));
			this.cboDataBits.Size = ((System.Drawing.Size)(resources.GetObject("cboDataBits.Size")));
			this.cboDataBits.TabIndex = ((int)(resources.GetObject("cboDataBits.TabIndex")));
			this.cboDataBits.Text = resources.GetString("cboDataBits.Text");
			this.cboDataBits.Visible = ((bool)(resources.GetObject("cboDataBits.Visible")));
			this.cboDataBits.SelectedIndexChanged += new System.EventHandler(this.cboDataBits_SelectedIndexChanged);
			// 
			// lblDataBits
			// 
			this.lblDataBits.AccessibleDescription = ((string)(resources.GetObject("lblDataBits.AccessibleDescription")));
			this.lblDataBits.AccessibleName = ((string)(resources.GetObject("lblDataBits.AccessibleName")));
			this.lblDataBits.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDataBits.Anchor")));
			this.lblDataBits.AutoSize = ((bool)(resources.GetObject("lblDataBits.AutoSize")));
			this.lblDataBits.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDataBits.Dock")));
			this.lblDataBits.Enabled = ((bool)(resources.GetObject("lblDataBits.Enabled")));
			this.lblDataBits.Font = ((System.Drawing.Font)(resources.GetObject("lblDataBits.Font")));
			this.lblDataBits.Image = ((System.Drawing.Image)(resources.GetObject("lblDataBits.Image")));
			this.lblDataBits.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDataBits.ImageAlign")));
			this.lblDataBits.ImageIndex = ((int)(resources.GetObject("lblDataBits.ImageIndex")));
			this.lblDataBits.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDataBits.ImeMode")));
			this.lblDataBits.Location = ((System.Drawing.Point)(resources.GetObject("lblDataBits.Location")));
			this.lblDataBits.Name = "lblDataBits";
			this.lblDataBits.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDataBits.RightToLeft")));
			this.lblDataBits.Size = ((System.Drawing.Size)(resources.GetObject("lblDataBits.Size")));
			this.lblDataBits.TabIndex = ((int)(resources.GetObject("lblDataBits.TabIndex")));
			this.lblDataBits.Text = resources.GetString("lblDataBits.Text");
			this.lblDataBits.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDataBits.TextAlign")));
			this.lblDataBits.Visible = ((bool)(resources.GetObject("lblDataBits.Visible")));
			// 
			// cboTransRate
			// 
			this.cboTransRate.AccessibleDescription = ((string)(resources.GetObject("cboTransRate.AccessibleDescription")));
			this.cboTransRate.AccessibleName = ((string)(resources.GetObject("cboTransRate.AccessibleName")));
			this.cboTransRate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboTransRate.Anchor")));
			this.cboTransRate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboTransRate.BackgroundImage")));
			this.cboTransRate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboTransRate.Dock")));
			this.cboTransRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTransRate.Enabled = ((bool)(resources.GetObject("cboTransRate.Enabled")));
			this.cboTransRate.Font = ((System.Drawing.Font)(resources.GetObject("cboTransRate.Font")));
			this.cboTransRate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboTransRate.ImeMode")));
			this.cboTransRate.IntegralHeight = ((bool)(resources.GetObject("cboTransRate.IntegralHeight")));
			this.cboTransRate.ItemHeight = ((int)(resources.GetObject("cboTransRate.ItemHeight")));
			this.cboTransRate.Items.AddRange(new object[] {
															  resources.GetString("cboTransRate.Items"),
															  resources.GetString("cboTransRate.Items1"),
															  resources.GetString("cboTransRate.Items2"),
															  resources.GetString("cboTransRate.Items3"),
															  resources.GetString("cboTransRate.Items4"),
															  resources.GetString("cboTransRate.Items5"),
															  resources.GetString("cboTransRate.Items6"),
															  resources.GetString("cboTransRate.Items7"),
															  resources.GetString("cboTransRate.Items8"),
															  resources.GetString("cboTransRate.Items9"),
															  resources.GetString("cboTransRate.Items10"),
															  resources.GetString("cboTransRate.Items11"),
															  resources.GetString("cboTransRate.Items12")});
			this.cboTransRate.Location = ((System.Drawing.Point)(resources.GetObject("cboTransRate.Location")));
			this.cboTransRate.MaxDropDownItems = ((int)(resources.GetObject("cboTransRate.MaxDropDownItems")));
			this.cboTransRate.MaxLength = ((int)(resources.GetObject("cboTransRate.MaxLength")));
			this.cboTransRate.Name = "cboTransRate";
			this.cboTransRate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboTransRate.RightToLeft")));
			this.cboTransRate.Size = ((System.Drawing.Size)(resources.GetObject("cboTransRate.Size")));
			this.cboTransRate.TabIndex = ((int)(resources.GetObject("cboTransRate.TabIndex")));
			this.cboTransRate.Text = resources.GetString("cboTransRate.Text");
			this.cboTransRate.Visible = ((bool)(resources.GetObject("cboTransRate.Visible")));
			this.cboTransRate.SelectedIndexChanged += new System.EventHandler(this.cboTransRate_SelectedIndexChanged);
			// 
			// lblTransRate
			// 
			this.lblTransRate.AccessibleDescription = ((string)(resources.GetObject("lblTransRate.AccessibleDescription")));
			this.lblTransRate.AccessibleName = ((string)(resources.GetObject("lblTransRate.AccessibleName")));
			this.lblTransRate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTransRate.Anchor")));
			this.lblTransRate.AutoSize = ((bool)(resources.GetObject("lblTransRate.AutoSize")));
			this.lblTransRate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTransRate.Dock")));
			this.lblTransRate.Enabled = ((bool)(resources.GetObject("lblTransRate.Enabled")));
			this.lblTransRate.Font = ((System.Drawing.Font)(resources.GetObject("lblTransRate.Font")));
			this.lblTransRate.Image = ((System.Drawing.Image)(resources.GetObject("lblTransRate.Image")));
			this.lblTransRate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTransRate.ImageAlign")));
			this.lblTransRate.ImageIndex = ((int)(resources.GetObject("lblTransRate.ImageIndex")));
			this.lblTransRate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTransRate.ImeMode")));
			this.lblTransRate.Location = ((System.Drawing.Point)(resources.GetObject("lblTransRate.Location")));
			this.lblTransRate.Name = "lblTransRate";
			this.lblTransRate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTransRate.RightToLeft")));
			this.lblTransRate.Size = ((System.Drawing.Size)(resources.GetObject("lblTransRate.Size")));
			this.lblTransRate.TabIndex = ((int)(resources.GetObject("lblTransRate.TabIndex")));
			this.lblTransRate.Text = resources.GetString("lblTransRate.Text");
			this.lblTransRate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTransRate.TextAlign")));
			this.lblTransRate.Visible = ((bool)(resources.GetObject("lblTransRate.Visible")));
			// 
			// cboPortName
			// 
			this.cboPortName.AccessibleDescription = ((string)(resources.GetObject("cboPortName.AccessibleDescription")));
			this.cboPortName.AccessibleName = ((string)(resources.GetObject("cboPortName.AccessibleName")));
			this.cboPortName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboPortName.Anchor")));
			this.cboPortName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboPortName.BackgroundImage")));
			this.cboPortName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboPortName.Dock")));
			this.cboPortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPortName.Enabled = ((bool)(resources.GetObject("cboPortName.Enabled")));
			this.cboPortName.Font = ((System.Drawing.Font)(resources.GetObject("cboPortName.Font")));
			this.cboPortName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboPortName.ImeMode")));
			this.cboPortName.IntegralHeight = ((bool)(resources.GetObject("cboPortName.IntegralHeight")));
			this.cboPortName.ItemHeight = ((int)(resources.GetObject("cboPortName.ItemHeight")));
			this.cboPortName.Location = ((System.Drawing.Point)(resources.GetObject("cboPortName.Location")));
			this.cboPortName.MaxDropDownItems = ((int)(resources.GetObject("cboPortName.MaxDropDownItems")));
			this.cboPortName.MaxLength = ((int)(resources.GetObject("cboPortName.MaxLength")));
			this.cboPortName.Name = "cboPortName";
			this.cboPortName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboPortName.RightToLeft")));
			this.cboPortName.Size = ((System.Drawing.Size)(resources.GetObject("cboPortName.Size")));
			this.cboPortName.TabIndex = ((int)(resources.GetObject("cboPortName.TabIndex")));
			this.cboPortName.Text = resources.GetString("cboPortName.Text");
			this.cboPortName.Visible = ((bool)(resources.GetObject("cboPortName.Visible")));
			this.cboPortName.SelectedIndexChanged += new System.EventHandler(this.cboPortName_SelectedIndexChanged);
			// 
			// lblPort
			// 
			this.lblPort.AccessibleDescription = ((string)(resources.GetObject("lblPort.AccessibleDescription")));
			this.lblPort.AccessibleName = ((string)(resources.GetObject("lblPort.AccessibleName")));
			this.lblPort.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPort.Anchor")));
			this.lblPort.AutoSize = ((bool)(resources.GetObject("lblPort.AutoSize")));
			this.lblPort.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPort.Dock")));
			this.lblPort.Enabled = ((bool)(resources.GetObject("lblPort.Enabled")));
			this.lblPort.Font = ((System.Drawing.Font)(resources.GetObject("lblPort.Font")));
			this.lblPort.Image = ((System.Drawing.Image)(resources.GetObject("lblPort.Image")));
			this.lblPort.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPort.ImageAlign")));
			this.lblPort.ImageIndex = ((int)(resources.GetObject("lblPort.ImageIndex")));
			this.lblPort.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPort.ImeMode")));
			this.lblPort.Location = ((System.Drawing.Point)(resources.GetObject("lblPort.Location")));
			this.lblPort.Name = "lblPort";
			this.lblPort.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPort.RightToLeft")));
			this.lblPort.Size = ((System.Drawing.Size)(resources.GetObject("lblPort.Size")));
			this.lblPort.TabIndex = ((int)(resources.GetObject("lblPort.TabIndex")));
			this.lblPort.Text = resources.GetString("lblPort.Text");
			this.lblPort.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPort.TextAlign")));
			this.lblPort.Visible = ((bool)(resources.GetObject("lblPort.Visible")));
			// 
			// btnApply
			// 
			this.btnApply.AccessibleDescription = ((string)(resources.GetObject("btnApply.AccessibleDescription")));
			this.btnApply.AccessibleName = ((string)(resources.GetObject("btnApply.AccessibleName")));
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnApply.Anchor")));
			this.btnApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnApply.BackgroundImage")));
			this.btnApply.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnApply.Dock")));
			this.btnApply.Enabled = ((bool)(resources.GetObject("btnApply.Enabled")));
			this.btnApply.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnApply.FlatStyle")));
			this.btnApply.Font = ((System.Drawing.Font)(resources.GetObject("btnApply.Font")));
			this.btnApply.Image = ((System.Drawing.Image)(resources.GetObject("btnApply.Image")));
			this.btnApply.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnApply.ImageAlign")));
			this.btnApply.ImageIndex = ((int)(resources.GetObject("btnApply.ImageIndex")));
			this.btnApply.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnApply.ImeMode")));
			this.btnApply.Location = ((System.Drawing.Point)(resources.GetObject("btnApply.Location")));
			this.btnApply.Name = "btnApply";
			this.btnApply.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnApply.RightToLeft")));
			this.btnApply.Size = ((System.Drawing.Size)(resources.GetObject("btnApply.Size")));
			this.btnApply.TabIndex = ((int)(resources.GetObject("btnApply.TabIndex")));
			this.btnApply.Text = resources.GetString("btnApply.Text");
			this.btnApply.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnApply.TextAlign")));
			this.btnApply.Visible = ((bool)(resources.GetObject("btnApply.Visible")));
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = ((string)(resources.GetObject("btnOK.AccessibleDescription")));
			this.btnOK.AccessibleName = ((string)(resources.GetObject("btnOK.AccessibleName")));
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
			this.btnCancel.AccessibleDescription = ((string)(resources.GetObject("btnCancel.AccessibleDescription")));
			this.btnCancel.AccessibleName = ((string)(resources.GetObject("btnCancel.AccessibleName")));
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
			// Options
			// 
			this.AcceptButton = this.btnApply;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.tabControl1);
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
			this.Name = "Options";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.Options_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabFileLocations.ResumeLayout(false);
			this.tabOptions.ResumeLayout(false);
			this.grpBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens a folder browser on the selected row's path and writes the chosen folder into that
		/// row's second column. The configuration is untouched until SaveOption runs. An empty list
		/// makes Items[0] throw, and the catch reports it.
		/// </summary>
		private void btnModify_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Ensures SelectedIndices[0] below exists when the user pressed Modify with no row
				// selected.
				if(listFileTypes.SelectedItems.Count == 0)
				{
					listFileTypes.Items[0].Selected = true;
				}
				System.Windows.Forms.FolderBrowserDialog 
					fbDialog = new System.Windows.Forms.FolderBrowserDialog();

				int selectedItem = listFileTypes.SelectedIndices[0];
				string curPath = listFileTypes.Items[selectedItem].SubItems[1].Text;
				// The Trim check keeps an empty or all-blank path away from the DirectoryInfo
				// constructor, which throws on an empty path.
				DirectoryInfo curDirectory = curPath.Trim().Length > 0 ? new DirectoryInfo(curPath) : null;
				// A stored path that is empty or no longer exists would give the browser a useless
				// start point, so the process's current directory is used instead.
				if(curDirectory != null && curDirectory.Exists)
				{
					// This reads the same row text as curPath, untrimmed.
					fbDialog.SelectedPath = listFileTypes.SelectedItems[0].SubItems[1].Text;
				}
				else
				{
					fbDialog.SelectedPath = System.Environment.CurrentDirectory;
				}
				fbDialog.ShowNewFolderButton = true;
				// If the browser is cancelled, both the row and Apply are left unchanged.
				if(DialogResult.OK == fbDialog.ShowDialog(this))
				{
					// Apply is enabled only for a different path, but the chosen path is written
					// back either way.
					if(!fbDialog.SelectedPath.Equals(listFileTypes.SelectedItems[0].SubItems[1].Text))
					{
						btnApply.Enabled = true;
					}
					listFileTypes.SelectedItems[0].SubItems[1].Text = fbDialog.SelectedPath;
				}
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE,ex);
				ErrorLog.Show((LogType.FILE),ex);
			}
		}

		/// <summary>
		/// Closing does not undo anything an earlier Apply already saved.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE,ex);
				ErrorLog.Show((LogType.FILE),ex);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// CheckFolder logs its own errors and does not rethrow. Settings are saved, and
				// the dialog closes, even if a folder could not be created.
				CheckFolder();
				SaveOption();
				this.Close();
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE,ex);
				ErrorLog.Show((LogType.FILE),ex);
			}
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			try
			{
				// As with OK, CheckFolder and SaveOption catch their own exceptions. Apply is
				// therefore greyed out even when folder creation or saving failed.
				CheckFolder();
				SaveOption();
				// Unlike OK, Apply keeps the dialog open and greys itself out until the next
				// change.
				btnApply.Enabled = false;
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE,ex);
				ErrorLog.Show((LogType.FILE),ex);
			}
		}
		/// <summary>
		/// Writes the control values into the objects returned by GetPortSettings and
		/// GetFolderSettings, then calls Save on the configuration.
		/// </summary>
		private void SaveOption()
		{
			try
			{
				FileManager.PortSettings pPortSetting  = AppUtil.GetConfig().GetPortSettings();
				// Port fields are written only when a port name is shown. A non-numeric rate,
				// data-bit or stop-bit text makes Convert.ToUInt64 throw. The catch then skips
				// Save, so nothing in the configuration is written.
				if(cboPortName.Text != "")
				{
					pPortSetting.ComPort 		 = cboPortName.Text;
					pPortSetting.TransmissionRate= Convert.ToUInt64(cboTransRate.Text);
					pPortSetting.DataBits 		 = Convert.ToUInt64(cboDataBits.Text);
					// Parity and flow control are stored as the displayed text, that is, the
					// localized strings loaded in Options_Load. Options_Load later matches them
					// back by that same text.
					pPortSetting.Parity 		 = cboParity.Text;
					pPortSetting.StopBits 		 =Convert.ToUInt64( cboStopBits.Text);
					pPortSetting.FlowControl 	 = cboFlowCtrl.Text;
				}
				// The folder paths are written and saved even when the port fields were skipped
				// because no port name was shown.
				FileManager.FolderSettings pFolderSetting = AppUtil.GetConfig().GetFolderSettings();
				// Items 0, 1 and 2 map to the working folder, CM library and BGM library. This
				// must match the order used in Options_Load.
				pFolderSetting.DA300WorkingDir = listFileTypes.Items[0].SubItems[1].Text;
				pFolderSetting.CMLib= listFileTypes.Items[1].SubItems[1].Text;
				pFolderSetting.BGMLib= listFileTypes.Items[2].SubItems[1].Text;
				
				AppUtil.GetConfig().Save();
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE,ex);
				ErrorLog.Show((LogType.FILE),ex);
			}
		}

		private void Options_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Tab 0 is the file locations page and tab 1 is the port page, because that is the
				// order in which InitializeComponent adds them.
				tabControl1.TabPages[0].Text = AppUtil.GetMessage("ID_OP_FILE_LOC");
				tabControl1.TabPages[1].Text = AppUtil.GetMessage("ID_OP_PORT_SET");
				listFileTypes.Columns[0].Text = AppUtil.GetMessage("ID_OP_FILE_TYPE");
				listFileTypes.Columns[1].Text = AppUtil.GetMessage("ID_OP_LOC");
				listFileTypes.Items[0].Text = AppUtil.GetMessage("ID_OP_WORK_DIR");
				listFileTypes.Items[1].Text = AppUtil.GetMessage("ID_OP_CM_LIB");
				listFileTypes.Items[2].Text = AppUtil.GetMessage("ID_OP_BGM_LIB");
				
				// The designer's resource items are replaced with localized entries before the
				// stored values are assigned below. Stored parity and flow texts are compared
				// against these localized strings.
				cboParity.Items.Clear();
				cboParity.Items.Add(AppUtil.GetMessage("ID_OP_PAR_EVEN"));
				cboParity.Items.Add(AppUtil.GetMessage("ID_OP_PAR_ODD"));
				cboParity.Items.Add(AppUtil.GetMessage("ID_OP_PAR_NONE"));

				cboFlowCtrl.Items.Clear();
				cboFlowCtrl.Items.Add(AppUtil.GetMessage("ID_OP_FLOW_X"));
				cboFlowCtrl.Items.Add(AppUtil.GetMessage("ID_OP_FLOW_H"));
				cboFlowCtrl.Items.Add(AppUtil.GetMessage("ID_OP_FLOW_NONE"));
				// Row 0 starts selected, and it stays highlighted because HideSelection is false.
				listFileTypes.Items[0].Selected = true;
			
				//Get the ports available on the computer
				ArrayList PortList = FileManager.PortSettings.QueryCOMPorts();
				//Clears the list in Port box
				cboPortName.Items.Clear();
				//add ports in port box
				for(int i=0;i<PortList.Count;i++)
				{
					// The items are whatever objects QueryCOMPorts returns. They are later
					// compared with the stored ComPort through Equals.
					cboPortName.Items.Add(PortList[i]);
				}

				//Config Setting for Port
				FileManager.PortSettings pPortSetting  = AppUtil.GetPortSettings();
				// any currently selected port in the available ports?    
				bool IsPortAvail = false;
				// Checks whether the stored port is among those found now. A port that is gone
				// falls back to the first one listed.
				for (int i = 0; i  < PortList.Count; i ++)
				{
					// string.Equals with an object argument matches only another string with the
					// same characters, case included. A null ComPort throws here and ends up in
					// the catch below.
					if (pPortSetting.ComPort.Equals(PortList[i]))
					{
						IsPortAvail = true;
						break;
					}
				}

				//setting the default values to port,transrate,databits,parity,stopbits and flowcontrol
				// if a port is avail on pc then select it
				if (IsPortAvail)
					cboPortName.Text = pPortSetting.ComPort;
				else
				{
					// Arbitrarily choose the first port
					cboPortName.Text = cboPortName.Items[0].ToString();
				}
				//if Config Setting returns empty string in comport then ,the first port is selected
				if(cboPortName.Text == "")
				{
					cboPortName.Text = cboPortName.Items[0].ToString();
				}
				// The numeric rate is turned into text so it can be matched against the list's
				// entries.
				cboTransRate.Text = pPortSetting.TransmissionRate.ToString();
				//if Config Setting  returns empty string in Transmission speed then ,the default rate is selected
				if(cboTransRate.Text == "")
				{
					// The default rate is the seventh entry of the designer's rate list.
					// Reordering that list changes the default.
					cboTransRate.Text = cboTransRate.Items[6].ToString();
				}
				cboDataBits.Text = pPortSetting.DataBits.ToString();
				//if Config Setting  returns empty string in data bits then ,the default data bits are selected
				if(cboDataBits.Text == "")
				{
					// The default data bits are the fourth designer entry. The list must keep at
					// least four items.
					cboDataBits.Text = cboDataBits.Items[3].ToString();
				}
				cboParity.Text = pPortSetting.Parity.ToString();
				//if Config Setting  returns empty string in pariy then ,"EVEN" is selected
				if(cboParity.Text == "")
				{
					cboParity.Text = AppUtil.GetMessage("ID_OP_PAR_EVEN");
				}
				cboStopBits.Text = pPortSetting.StopBits.ToString();
				//if Config Setting  returns empty string in stop bits then ,the first item is selected
				if(cboStopBits.Text == "")
				{
					// The default stop bits are the first designer entry.
					cboStopBits.Text = cboStopBits.Items[0].ToString();
				}
				cboFlowCtrl.Text = pPortSetting.FlowControl.ToString();
				//if Config Setting  returns empty string in flow control then ,"none" is selected
				if(cboFlowCtrl.Text == "")
				{
					cboFlowCtrl.Text = AppUtil.GetMessage("ID_OP_FLOW_NONE");
				}
			}
			catch(Exception)
			{
				// Any failure in the port block above lands here, including an empty port list,
				// where Items[0] throws. The port name box stays enabled, and the folder block
				// below still runs because it has its own try.
				ErrorLog.Show(LogType.FILE,AppUtil.GetMessage("ERR_OPTION_USB_DISCONNECT"));
				// Nothing in this form re-enables these boxes, so they stay disabled for as long
				// as the dialog is open.
				cboTransRate.Enabled = false;
				cboDataBits.Enabled = false;
				cboParity.Enabled = false;
				cboStopBits.Enabled = false;
				cboFlowCtrl.Enabled = false;			
			}

			// The folder block runs separately from the port block, so a port failure does not
			// leave the path column empty.
			try
			{
				//Config Setting for Folders
				FileManager.FolderSettings fFolderSetting = AppUtil.GetFolderSettings();
				//setting Work Dir location ,CM lib location ,BGM Lib location
				listFileTypes.Items[0].SubItems[1].Text = fFolderSetting.DA300WorkingDir;
				listFileTypes.Items[1].SubItems[1].Text = fFolderSetting.CMLib;
				listFileTypes.Items[2].SubItems[1].Text = fFolderSetting.BGMLib;
				// Assigning Text to the combo boxes above fires their SelectedIndexChanged
				// handlers, which enable Apply. This runs after them so the dialog opens with
				// Apply disabled. If the folder block throws first, Apply stays enabled.
				btnApply.Enabled = false;
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE,ex);
				ErrorLog.Show((LogType.FILE),ex);
				
			}
		}

		/// <summary>
		/// Walks every row and creates each listed folder that does not exist. DirectoryInfo.Create
		/// also creates any missing parent folders. A failure is reported but not rethrown, so OK
		/// and Apply go on to SaveOption.
		/// </summary>
		private void CheckFolder()
		{
			try
			{
               for(int iIndexDir=0;iIndexDir < listFileTypes.Items.Count;iIndexDir++)
				{
					// An empty path makes the DirectoryInfo constructor throw. The catch then ends
					// the loop, so later entries are not checked or created.
					DirectoryInfo curDirectory = new DirectoryInfo(listFileTypes.Items[iIndexDir].SubItems[1].Text);
					if(!curDirectory.Exists)
					{
						curDirectory.Create();
					}
				}
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE,ex);
				ErrorLog.Show((LogType.FILE),ex);

			}
		}

		private void cboPortName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The _old* fields start null, so the first selection always enables Apply.
			// Reselecting the value already recorded leaves Apply as it is.
			if(_oldComboPortVal == cboPortName.SelectedItem.ToString())
                return;
			// Options_Load's Text assignments also pass through this handler, so the loaded values
			// become the recorded ones. The record changes only on a real change: picking COM2,
			// then COM1 again, enables Apply each time even though the value returned to the
			// stored one.
			btnApply.Enabled = true;
            _oldComboPortVal = cboPortName.SelectedItem.ToString();
		}

		private void cboTransRate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This follows the same pattern as the port handler, with its own recorded value.
			if(_oldComboTxVal == cboTransRate.SelectedItem.ToString())
                return;
			btnApply.Enabled = true;
            _oldComboTxVal = cboTransRate.SelectedItem.ToString();
		}

		private void cboDataBits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The data bits handler uses the same comparison, recorded in _oldComboDataVal.
			if(_oldComboDataVal == cboDataBits.SelectedItem.ToString())
                return;
			btnApply.Enabled = true;
            _oldComboDataVal = cboDataBits.SelectedItem.ToString();
		}

		private void cboParity_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The parity handler uses the same comparison, recorded in _oldComboParityVal.
			if(_oldComboParityVal == cboParity.SelectedItem.ToString())
                return;
			btnApply.Enabled = true;
            _oldComboParityVal = cboParity.SelectedItem.ToString();
		}

		private void cboStopBits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The stop bits handler uses the same comparison, recorded in _oldComboStopVal.
			if(_oldComboStopVal == cboStopBits.SelectedItem.ToString())
                return;
			btnApply.Enabled = true;
            _oldComboStopVal = cboStopBits.SelectedItem.ToString();
		}

		private void cboFlowCtrl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The flow control handler uses the same comparison. It sets Apply a second time after
			// recording the value, which has no further effect.
			if(_oldComboFlowVal == cboFlowCtrl.SelectedItem.ToString())
                return;
			btnApply.Enabled = true;
            _oldComboFlowVal = cboFlowCtrl.SelectedItem.ToString();
			
			btnApply.Enabled = true;
		}

		/// <summary>
		/// This handler is wired in InitializeComponent but does nothing. btnModify_Click reads the
		/// selection itself when it is clicked.
		/// </summary>
		private void listFileTypes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
