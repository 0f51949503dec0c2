/*
 * Runs a window that links to a serial device and works as a remote panel for it. At load it
 * connects using the configured device name and port settings. It then offers four function keys,
 * start and stop commands, reading of up to 100 device log entries into a list, clearing the
 * device log, and saving the listed entries to a text file. Every device command takes the same
 * path: EnableScreen(false) locks this form and the main window, ConnectToDevice sets up the link
 * again, the Communication call's result is checked against JCCP_SUCCESS, and the one-shot
 * tmrEnableScreen unlocks the screen afterwards. tmrCmnd ticks refresh the date label and clock
 * and also unlock the screen, which is why reading the log stops those timers first.
 */
#define TRACE

namespace TORNEVAN
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Framework;
	using Framework.Controls;
	using FileManager;
	using ErrorLogger;
	using System.Xml.Serialization;
	using System.IO;

	/// <summary>
	/// A CommonForm subclass whose overrides fix how it behaves inside the main window; all device
	/// work goes through AppUtil.GetCommunication().
	/// </summary>
	public class ExternalControl : CommonForm
	{
		private PictureBox picBox1;
		private SaveFileDialog saveFileDialog1;
		/// <summary>
		/// One-shot timer that the command handlers start to unlock the screen; it is built here
		/// rather than in InitializeComponent, and the Load handler gives it its interval and Tick
		/// handler.
		/// </summary>
		private Timer tmrEnableScreen = new Timer();
		private Label lblDateTime;
		private PictureBox picBox2;
		private Label lblExCtrl;
		private PictureBox pictureBox1;
		/// <summary>
		/// Holds the lines shown to the user: DisplayLog adds to it, btnLogDisp_Click and
		/// btnClrLog_Click empty it, and btnSaveLog_Click writes it out.
		/// </summary>
		private ListBox lstLog;
		private Button btnLogDisp;
		private Button btnClrLog;
		private Button btnSaveLog;
		/// <summary>
		/// Clock refresh timer; the designer enables it, but its Tick handler is attached only once
		/// the Load handler has connected.
		/// </summary>
		private Timer tmrCmnd;
		private System.ComponentModel.IContainer components;
		private ToolTip ToolTip;
		private Label label1;
		private Button btnExecute;
		private Button btnF1;
		private Button btnF2;
		private Button btnF3;
		private Button btnF4;
		/// <summary>
		/// Clock control that RefreshDateTime updates on each tmrCmnd tick, and that EnableTimers
		/// and OnBeforeDisconnect stop and start.
		/// </summary>
		private DigitalClockCtrl timeDisp;
		private Label lblDate;
		/// <summary>
		/// Shown together with lblProgress only while btnLogDisp_Click reads entries; ShowScreen
		/// leaves both alone, so they keep that state.
		/// </summary>
		private ProgressBar prgLog;
		private Label lblProgress;
		/// <summary>
		/// Holds the connecting message during Load and, if the connect fails, the error text.
		/// </summary>
		private Label lblConnecting;
		/// <summary>
		/// Read once in the Load handler as tmrEnableScreen's interval in milliseconds.
		/// </summary>
		private const int _enableScreenTimerInterval = 1;
		private Button btnStop;
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="ExternalControl"> 																		
		/// <DESCRIPTION>Constructor of this class</DESCRIPTION> 													
		/// <PARAM>Framework.Frame objFrame</PARAM> 																
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		public ExternalControl(Framework.Controls.Frame objFrame)
		{
			InitializeComponent();
			// Set after InitializeComponent so this color replaces whatever the designer resources
			// gave label1.
			label1.BackColor = Color.FromArgb(231, 237, 246);
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="RefreshDateTime"> 																		
		/// <DESCRIPTION>This routine refreshes the date & time.</DESCRIPTION> 										
		/// <PARAM>None</PARAM> 																					
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void RefreshDateTime()
		{
			// Any failure while updating the date or clock is logged and shown, and the catch
			// block still unlocks the screen.
			try
			{
				// "d" gives the short date pattern of the current culture.
				string strDate = System.DateTime.Now.ToString("d");
				lblDate.Text = strDate;
				// Set on every tick because the Load handler and OnBeforeDisconnect set the clock
				// type to NONE; the first tick after a successful connect switches it back to
				// DIGITAL.
				timeDisp.SetClockType = ClockType.DIGITAL;
				timeDisp.CurrentTime = System.DateTime.Now;
				// Every clock tick re-enables the whole screen, so a disabled screen stays
				// disabled only while tmrCmnd is stopped or no tick gets processed.
				EnableScreen(true);
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
				EnableScreen(true);
			}
		}
		#region OVERRIDE_FUNCTIONS
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="Dispose"> 																			
		/// <DESCRIPTION>This function overrides the base class function Dispose.</DESCRIPTION> 		
		/// <PARAM>bool disposing</PARAM> 																			
		///	<RETURN>None</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		protected override void Dispose(bool disposing)
		{
			// Standard disposal: components owns tmrCmnd and the ToolTip, so both are released
			// here when disposing is true; base.Dispose runs in both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Form Designer generated code
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="InitializeComponent"> 																
		/// <DESCRIPTION>Custom routine.</DESCRIPTION> 															
		/// <PARAM>None</PARAM> 																				
		///	<RETURN>None</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExternalControl));
			this.lstLog = new System.Windows.Forms.ListBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnLogDisp = new System.Windows.Forms.Button();
			this.btnClrLog = new System.Windows.Forms.Button();
			this.btnSaveLog = new System.Windows.Forms.Button();
			this.tmrCmnd = new System.Windows.Forms.Timer(this.components);
			this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.btnF1 = new System.Windows.Forms.Button();
			this.btnF2 = new System.Windows.Forms.Button();
			this.btnF3 = new System.Windows.Forms.Button();
			this.btnF4 = new System.Windows.Forms.Button();
			this.btnExecute = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.timeDisp = new Framework.Controls.DigitalClockCtrl();
			this.lblDate = new System.Windows.Forms.Label();
			this.prgLog = new System.Windows.Forms.ProgressBar();
			this.lblProgress = new System.Windows.Forms.Label();
			this.lblConnecting = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lstLog
			//
			this.lstLog.AccessibleDescription = ((string)(resources.GetObject("lstLog.AccessibleDescription")));
			this.lstLog.AccessibleName = ((string)(resources.GetObject("lstLog.AccessibleName")));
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
			this.ToolTip.SetToolTip(this.lstLog, resources.GetString("lstLog.ToolTip"));
			this.lstLog.Visible = ((bool)(resources.GetObject("lstLog.Visible")));
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = resources.GetString("saveFileDialog1.Filter");
			this.saveFileDialog1.Title = resources.GetString("saveFileDialog1.Title");
			// 
			// pictureBox1
			//
			this.pictureBox1.AccessibleDescription = ((string)(resources.GetObject("pictureBox1.AccessibleDescription")));
			this.pictureBox1.AccessibleName = ((string)(resources.GetObject("pictureBox1.AccessibleName")));
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox1.Anchor")));
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox1.Dock")));
			this.pictureBox1.Enabled = ((bool)(resources.GetObject("pictureBox1.Enabled")));
			this.pictureBox1.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox1.Font")));
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox1.ImeMode")));
			this.pictureBox1.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox1.Location")));
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox1.RightToLeft")));
			this.pictureBox1.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox1.Size")));
			this.pictureBox1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox1.SizeMode")));
			this.pictureBox1.TabIndex = ((int)(resources.GetObject("pictureBox1.TabIndex")));
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
			this.ToolTip.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
			this.pictureBox1.Visible = ((bool)(resources.GetObject("pictureBox1.Visible")));
			// 
			// btnLogDisp
			//
			this.btnLogDisp.AccessibleDescription = ((string)(resources.GetObject("btnLogDisp.AccessibleDescription")));
			this.btnLogDisp.AccessibleName = ((string)(resources.GetObject("btnLogDisp.AccessibleName")));
			this.btnLogDisp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnLogDisp.Anchor")));
			this.btnLogDisp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLogDisp.BackgroundImage")));
			this.btnLogDisp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnLogDisp.Dock")));
			this.btnLogDisp.Enabled = ((bool)(resources.GetObject("btnLogDisp.Enabled")));
			this.btnLogDisp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnLogDisp.FlatStyle")));
			this.btnLogDisp.Font = ((System.Drawing.Font)(resources.GetObject("btnLogDisp.Font")));
			this.btnLogDisp.Image = ((System.Drawing.Image)(resources.GetObject("btnLogDisp.Image")));
			this.btnLogDisp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnLogDisp.ImageAlign")));
			this.btnLogDisp.ImageIndex = ((int)(resources.GetObject("btnLogDisp.ImageIndex")));
			this.btnLogDisp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnLogDisp.ImeMode")));
			this.btnLogDisp.Location = ((System.Drawing.Point)(resources.GetObject("btnLogDisp.Location")));
			this.btnLogDisp.Name = "btnLogDisp";
			this.btnLogDisp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnLogDisp.RightToLeft")));
			this.btnLogDisp.Size = ((System.Drawing.Size)(resources.GetObject("btnLogDisp.Size")));
			this.btnLogDisp.TabIndex = ((int)(resources.GetObject("btnLogDisp.TabIndex")));
			this.btnLogDisp.Text = resources.GetString("btnLogDisp.Text");
			this.btnLogDisp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnLogDisp.TextAlign")));
			this.ToolTip.SetToolTip(this.btnLogDisp, resources.GetString("btnLogDisp.ToolTip"));
			this.btnLogDisp.Visible = ((bool)(resources.GetObject("btnLogDisp.Visible")));
			this.btnLogDisp.Click += new System.EventHandler(this.btnLogDisp_Click);
			this.btnLogDisp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnLogDisp_MouseMove);
			// 
			// btnClrLog
			//
			this.btnClrLog.AccessibleDescription = ((string)(resources.GetObject("btnClrLog.AccessibleDescription")));
			this.btnClrLog.AccessibleName = ((string)(resources.GetObject("btnClrLog.AccessibleName")));
			this.btnClrLog.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnClrLog.Anchor")));
			this.btnClrLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClrLog.BackgroundImage")));
			this.btnClrLog.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnClrLog.Dock")));
			this.btnClrLog.Enabled = ((bool)(resources.GetObject("btnClrLog.Enabled")));
			this.btnClrLog.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnClrLog.FlatStyle")));
			this.btnClrLog.Font = ((System.Drawing.Font)(resources.GetObject("btnClrLog.Font")));
			this.btnClrLog.Image = ((System.Drawing.Image)(resources.GetObject("btnClrLog.Image")));
			this.btnClrLog.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClrLog.ImageAlign")));
			this.btnClrLog.ImageIndex = ((int)(resources.GetObject("btnClrLog.ImageIndex")));
			this.btnClrLog.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnClrLog.ImeMode")));
			this.btnClrLog.Location = ((System.Drawing.Point)(resources.GetObject("btnClrLog.Location")));
			this.btnClrLog.Name = "btnClrLog";
			this.btnClrLog.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnClrLog.RightToLeft")));
			this.btnClrLog.Size = ((System.Drawing.Size)(resources.GetObject("btnClrLog.Size")));
			this.btnClrLog.TabIndex = ((int)(resources.GetObject("btnClrLog.TabIndex")));
			this.btnClrLog.Text = resources.GetString("btnClrLog.Text");
			this.btnClrLog.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClrLog.TextAlign")));
			this.ToolTip.SetToolTip(this.btnClrLog, resources.GetString("btnClrLog.ToolTip"));
			this.btnClrLog.Visible = ((bool)(resources.GetObject("btnClrLog.Visible")));
			this.btnClrLog.Click += new System.EventHandler(this.btnClrLog_Click);
			this.btnClrLog.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClrLog_MouseMove);
			// 
			// btnSaveLog
			//
			this.btnSaveLog.AccessibleDescription = ((string)(resources.GetObject("btnSaveLog.AccessibleDescription")));
			this.btnSaveLog.AccessibleName = ((string)(resources.GetObject("btnSaveLog.AccessibleName")));
			this.btnSaveLog.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnSaveLog.Anchor")));
			this.btnSaveLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveLog.BackgroundImage")));
			this.btnSaveLog.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnSaveLog.Dock")));
			this.btnSaveLog.Enabled = ((bool)(resources.GetObject("btnSaveLog.Enabled")));
			this.btnSaveLog.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnSaveLog.FlatStyle")));
			this.btnSaveLog.Font = ((System.Drawing.Font)(resources.GetObject("btnSaveLog.Font")));
			this.btnSaveLog.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveLog.Image")));
			this.btnSaveLog.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSaveLog.ImageAlign")));
			this.btnSaveLog.ImageIndex = ((int)(resources.GetObject("btnSaveLog.ImageIndex")));
			this.btnSaveLog.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnSaveLog.ImeMode")));
			this.btnSaveLog.Location = ((System.Drawing.Point)(resources.GetObject("btnSaveLog.Location")));
			this.btnSaveLog.Name = "btnSaveLog";
			this.btnSaveLog.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnSaveLog.RightToLeft")));
			this.btnSaveLog.Size = ((System.Drawing.Size)(resources.GetObject("btnSaveLog.Size")));
			this.btnSaveLog.TabIndex = ((int)(resources.GetObject("btnSaveLog.TabIndex")));
			this.btnSaveLog.Text = resources.GetString("btnSaveLog.Text");
			this.btnSaveLog.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSaveLog.TextAlign")));
			this.ToolTip.SetToolTip(this.btnSaveLog, resources.GetString("btnSaveLog.ToolTip"));
			this.btnSaveLog.Visible = ((bool)(resources.GetObject("btnSaveLog.Visible")));
			this.btnSaveLog.Click += new System.EventHandler(this.btnSaveLog_Click);
			this.btnSaveLog.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnSaveLog_MouseMove);
			// 
			// tmrCmnd
			//
			this.tmrCmnd.Enabled = true;
			// 
			// ToolTip
			//
			this.ToolTip.AutoPopDelay = 5000;
			this.ToolTip.InitialDelay = 500;
			this.ToolTip.ReshowDelay = 50;
			// 
			// label1
			//
			this.label1.AccessibleDescription = ((string)(resources.GetObject("label1.AccessibleDescription")));
			this.label1.AccessibleName = ((string)(resources.GetObject("label1.AccessibleName")));
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.ToolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// btnF1
			//
			this.btnF1.AccessibleDescription = ((string)(resources.GetObject("btnF1.AccessibleDescription")));
			this.btnF1.AccessibleName = ((string)(resources.GetObject("btnF1.AccessibleName")));
			this.btnF1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnF1.Anchor")));
			this.btnF1.BackColor = System.Drawing.SystemColors.Control;
			this.btnF1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnF1.BackgroundImage")));
			this.btnF1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnF1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnF1.Dock")));
			this.btnF1.Enabled = ((bool)(resources.GetObject("btnF1.Enabled")));
			this.btnF1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnF1.FlatStyle")));
			this.btnF1.Font = ((System.Drawing.Font)(resources.GetObject("btnF1.Font")));
			this.btnF1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnF1.Image = ((System.Drawing.Image)(resources.GetObject("btnF1.Image")));
			this.btnF1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnF1.ImageAlign")));
			this.btnF1.ImageIndex = ((int)(resources.GetObject("btnF1.ImageIndex")));
			this.btnF1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnF1.ImeMode")));
			this.btnF1.Location = ((System.Drawing.Point)(resources.GetObject("btnF1.Location")));
			this.btnF1.Name = "btnF1";
			this.btnF1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnF1.RightToLeft")));
			this.btnF1.Size = ((System.Drawing.Size)(resources.GetObject("btnF1.Size")));
			this.btnF1.TabIndex = ((int)(resources.GetObject("btnF1.TabIndex")));
			this.btnF1.Text = resources.GetString("btnF1.Text");
			this.btnF1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnF1.TextAlign")));
			this.ToolTip.SetToolTip(this.btnF1, resources.GetString("btnF1.ToolTip"));
			this.btnF1.Visible = ((bool)(resources.GetObject("btnF1.Visible")));
			this.btnF1.Click += new System.EventHandler(this.btnF1_Click);
			// 
			// btnF2
			//
			this.btnF2.AccessibleDescription = ((string)(resources.GetObject("btnF2.AccessibleDescription")));
			this.btnF2.AccessibleName = ((string)(resources.GetObject("btnF2.AccessibleName")));
			this.btnF2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnF2.Anchor")));
			this.btnF2.BackColor = System.Drawing.SystemColors.Control;
			this.btnF2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnF2.BackgroundImage")));
			this.btnF2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnF2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnF2.Dock")));
			this.btnF2.Enabled = ((bool)(resources.GetObject("btnF2.Enabled")));
			this.btnF2.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnF2.FlatStyle")));
			this.btnF2.Font = ((System.Drawing.Font)(resources.GetObject("btnF2.Font")));
			this.btnF2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnF2.Image = ((System.Drawing.Image)(resources.GetObject("btnF2.Image")));
			this.btnF2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnF2.ImageAlign")));
			this.btnF2.ImageIndex = ((int)(resources.GetObject("btnF2.ImageIndex")));
			this.btnF2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnF2.ImeMode")));
			this.btnF2.Location = ((System.Drawing.Point)(resources.GetObject("btnF2.Location")));
			this.btnF2.Name = "btnF2";
			this.btnF2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnF2.RightToLeft")));
			this.btnF2.Size = ((System.Drawing.Size)(resources.GetObject("btnF2.Size")));
			this.btnF2.TabIndex = ((int)(resources.GetObject("btnF2.TabIndex")));
			this.btnF2.Text = resources.GetString("btnF2.Text");
			this.btnF2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnF2.TextAlign")));
			this.ToolTip.SetToolTip(this.btnF2, resources.GetString("btnF2.ToolTip"));
			this.btnF2.Visible = ((bool)(resources.GetObject("btnF2.Visible")));
			this.btnF2.Click += new System.EventHandler(this.btnF2_Click);
			// 
			// btnF3
			//
			this.btnF3.AccessibleDescription = ((string)(resources.GetObject("btnF3.AccessibleDescription")));
			this.btnF3.AccessibleName = ((string)(resources.GetObject("btnF3.AccessibleName")));
			this.btnF3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnF3.Anchor")));
			this.btnF3.BackColor = System.Drawing.SystemColors.Control;
			this.btnF3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnF3.BackgroundImage")));
			this.btnF3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnF3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnF3.Dock")));
			this.btnF3.Enabled = ((bool)(resources.GetObject("btnF3.Enabled")));
			this.btnF3.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnF3.FlatStyle")));
			this.btnF3.Font = ((System.Drawing.Font)(resources.GetObject("btnF3.Font")));
			this.btnF3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnF3.Image = ((System.Drawing.Image)(resources.GetObject("btnF3.Image")));
			this.btnF3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnF3.ImageAlign")));
			this.btnF3.ImageIndex = ((int)(resources.GetObject("btnF3.ImageIndex")));
			this.btnF3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnF3.ImeMode")));
			this.btnF3.Location = ((System.Drawing.Point)(resources.GetObject("btnF3.Location")));
			this.btnF3.Name = "btnF3";
			this.btnF3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnF3.RightToLeft")));
			this.btnF3.Size = ((System.Drawing.Size)(resources.GetObject("btnF3.Size")));
			this.btnF3.TabIndex = ((int)(resources.GetObject("btnF3.TabIndex")));
			this.btnF3.Text = resources.GetString("btnF3.Text");
			this.btnF3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnF3.TextAlign")));
			this.ToolTip.SetToolTip(this.btnF3, resources.GetString("btnF3.ToolTip"));
			this.btnF3.Visible = ((bool)(resources.GetObject("btnF3.Visible")));
			this.btnF3.Click += new System.EventHandler(this.btnF3_Click);
			// 
			// btnF4
			//
			this.btnF4.AccessibleDescription = ((string)(resources.GetObject("btnF4.AccessibleDescription")));
			this.btnF4.AccessibleName = ((string)(resources.GetObject("btnF4.AccessibleName")));
			this.btnF4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnF4.Anchor")));
			this.btnF4.BackColor = System.Drawing.SystemColors.Control;
			this.btnF4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnF4.BackgroundImage")));
			this.btnF4.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnF4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnF4.Dock")));
			this.btnF4.Enabled = ((bool)(resources.GetObject("btnF4.Enabled")));
			this.btnF4.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnF4.FlatStyle")));
			this.btnF4.Font = ((System.Drawing.Font)(resources.GetObject("btnF4.Font")));
			this.btnF4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnF4.Image = ((System.Drawing.Image)(resources.GetObject("btnF4.Image")));
			this.btnF4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnF4.ImageAlign")));
			this.btnF4.ImageIndex = ((int)(resources.GetObject("btnF4.ImageIndex")));
			this.btnF4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnF4.ImeMode")));
			this.btnF4.Location = ((System.Drawing.Point)(resources.GetObject("btnF4.Location")));
			this.btnF4.Name = "btnF4";
			this.btnF4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnF4.RightToLeft")));
			this.btnF4.Size = ((System.Drawing.Size)(resources.GetObject("btnF4.Size")));
			this.btnF4.TabIndex = ((int)(resources.GetObject("btnF4.TabIndex")));
			this.btnF4.Text = resources.GetString("btnF4.Text");
			this.btnF4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnF4.TextAlign")));
			this.ToolTip.SetToolTip(this.btnF4, resources.GetString("btnF4.ToolTip"));
			this.btnF4.Visible = ((bool)(resources.GetObject("btnF4.Visible")));
			this.btnF4.Click += new System.EventHandler(this.btnF4_Click);
			// 
			// btnExecute
			//
			this.btnExecute.AccessibleDescription = ((string)(resources.GetObject("btnExecute.AccessibleDescription")));
			this.btnExecute.AccessibleName = ((string)(resources.GetObject("btnExecute.AccessibleName")));
			this.btnExecute.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnExecute.Anchor")));
			this.btnExecute.BackColor = System.Drawing.SystemColors.Control;
			this.btnExecute.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExecute.BackgroundImage")));
			this.btnExecute.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnExecute.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnExecute.Dock")));
			this.btnExecute.Enabled = ((bool)(resources.GetObject("btnExecute.Enabled")));
			this.btnExecute.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnExecute.FlatStyle")));
			this.btnExecute.Font = ((System.Drawing.Font)(resources.GetObject("btnExecute.Font")));
			this.btnExecute.ForeColor = System.Drawing.SystemColors.InfoText;
			this.btnExecute.Image = ((System.Drawing.Image)(resources.GetObject("btnExecute.Image")));
			this.btnExecute.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnExecute.ImageAlign")));
			this.btnExecute.ImageIndex = ((int)(resources.GetObject("btnExecute.ImageIndex")));
			this.btnExecute.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnExecute.ImeMode")));
			this.btnExecute.Location = ((System.Drawing.Point)(resources.GetObject("btnExecute.Location")));
			this.btnExecute.Name = "btnExecute";
			this.btnExecute.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnExecute.RightToLeft")));
			this.btnExecute.Size = ((System.Drawing.Size)(resources.GetObject("btnExecute.Size")));
			this.btnExecute.TabIndex = ((int)(resources.GetObject("btnExecute.TabIndex")));
			this.btnExecute.Text = resources.GetString("btnExecute.Text");
			this.btnExecute.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnExecute.TextAlign")));
			this.ToolTip.SetToolTip(this.btnExecute, resources.GetString("btnExecute.ToolTip"));
			this.btnExecute.Visible = ((bool)(resources.GetObject("btnExecute.Visible")));
			this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
			// 
			// btnStop
			//
			this.btnStop.AccessibleDescription = ((string)(resources.GetObject("btnStop.AccessibleDescription")));
			this.btnStop.AccessibleName = ((string)(resources.GetObject("btnStop.AccessibleName")));
			this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnStop.Anchor")));
			this.btnStop.BackColor = System.Drawing.SystemColors.Control;
			this.btnStop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnStop.BackgroundImage")));
			this.btnStop.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnStop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnStop.Dock")));
			this.btnStop.Enabled = ((bool)(resources.GetObject("btnStop.Enabled")));
			this.btnStop.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnStop.FlatStyle")));
			this.btnStop.Font = ((System.Drawing.Font)(resources.GetObject("btnStop.Font")));
			this.btnStop.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnStop.Image = ((System.Drawing.Image)(resources.GetObject("btnStop.Image")));
			this.btnStop.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnStop.ImageAlign")));
			this.btnStop.ImageIndex = ((int)(resources.GetObject("btnStop.ImageIndex")));
			this.btnStop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnStop.ImeMode")));
			this.btnStop.Location = ((System.Drawing.Point)(resources.GetObject("btnStop.Location")));
			this.btnStop.Name = "btnStop";
			this.btnStop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnStop.RightToLeft")));
			this.btnStop.Size = ((System.Drawing.Size)(resources.GetObject("btnStop.Size")));
			this.btnStop.TabIndex = ((int)(resources.GetObject("btnStop.TabIndex")));
			this.btnStop.Text = resources.GetString("btnStop.Text");
			this.btnStop.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnStop.TextAlign")));
			this.ToolTip.SetToolTip(this.btnStop, resources.GetString("btnStop.ToolTip"));
			this.btnStop.Visible = ((bool)(resources.GetObject("btnStop.Visible")));
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// timeDisp
			//
			this.timeDisp.AccessibleDescription = ((string)(resources.GetObject("timeDisp.AccessibleDescription")));
			this.timeDisp.AccessibleName = ((string)(resources.GetObject("timeDisp.AccessibleName")));
			this.timeDisp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("timeDisp.Anchor")));
			this.timeDisp.AutoScroll = ((bool)(resources.GetObject("timeDisp.AutoScroll")));
			this.timeDisp.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("timeDisp.AutoScrollMargin")));
			this.timeDisp.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("timeDisp.AutoScrollMinSize")));
			this.timeDisp.BackColor = System.Drawing.Color.Black;
			this.timeDisp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("timeDisp.BackgroundImage")));
			this.timeDisp.CountDownTime = 10000;
			this.timeDisp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("timeDisp.Dock")));
			this.timeDisp.Enabled = ((bool)(resources.GetObject("timeDisp.Enabled")));
			this.timeDisp.Font = ((System.Drawing.Font)(resources.GetObject("timeDisp.Font")));
			this.timeDisp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("timeDisp.ImeMode")));
			this.timeDisp.Location = ((System.Drawing.Point)(resources.GetObject("timeDisp.Location")));
			this.timeDisp.Name = "timeDisp";
			this.timeDisp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("timeDisp.RightToLeft")));
			this.timeDisp.SetClockType = Framework.Controls.ClockType.DIGITAL;
			this.timeDisp.Size = ((System.Drawing.Size)(resources.GetObject("timeDisp.Size")));
			this.timeDisp.TabIndex = ((int)(resources.GetObject("timeDisp.TabIndex")));
			this.ToolTip.SetToolTip(this.timeDisp, resources.GetString("timeDisp.ToolTip"));
			this.timeDisp.Visible = ((bool)(resources.GetObject("timeDisp.Visible")));
			// 
			// lblDate
			//
			this.lblDate.AccessibleDescription = ((string)(resources.GetObject("lblDate.AccessibleDescription")));
			this.lblDate.AccessibleName = ((string)(resources.GetObject("lblDate.AccessibleName")));
			this.lblDate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDate.Anchor")));
			this.lblDate.AutoSize = ((bool)(resources.GetObject("lblDate.AutoSize")));
			this.lblDate.BackColor = System.Drawing.Color.Black;
			this.lblDate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDate.Dock")));
			this.lblDate.Enabled = ((bool)(resources.GetObject("lblDate.Enabled")));
			this.lblDate.Font = ((System.Drawing.Font)(resources.GetObject("lblDate.Font")));
			this.lblDate.ForeColor = System.Drawing.Color.Red;
			this.lblDate.Image = ((System.Drawing.Image)(resources.GetObject("lblDate.Image")));
			this.lblDate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDate.ImageAlign")));
			this.lblDate.ImageIndex = ((int)(resources.GetObject("lblDate.ImageIndex")));
			this.lblDate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDate.ImeMode")));
			this.lblDate.Location = ((System.Drawing.Point)(resources.GetObject("lblDate.Location")));
			this.lblDate.Name = "lblDate";
			this.lblDate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDate.RightToLeft")));
			this.lblDate.Size = ((System.Drawing.Size)(resources.GetObject("lblDate.Size")));
			this.lblDate.TabIndex = ((int)(resources.GetObject("lblDate.TabIndex")));
			this.lblDate.Text = resources.GetString("lblDate.Text");
			this.lblDate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDate.TextAlign")));
			this.ToolTip.SetToolTip(this.lblDate, resources.GetString("lblDate.ToolTip"));
			this.lblDate.Visible = ((bool)(resources.GetObject("lblDate.Visible")));
			// 
			// prgLog
			//
			this.prgLog.AccessibleDescription = ((string)(resources.GetObject("prgLog.AccessibleDescription")));
			this.prgLog.AccessibleName = ((string)(resources.GetObject("prgLog.AccessibleName")));
			this.prgLog.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("prgLog.Anchor")));
			this.prgLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("prgLog.BackgroundImage")));
			this.prgLog.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("prgLog.Dock")));
			this.prgLog.Enabled = ((bool)(resources.GetObject("prgLog.Enabled")));
			this.prgLog.Font = ((System.Drawing.Font)(resources.GetObject("prgLog.Font")));
			this.prgLog.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("prgLog.ImeMode")));
			this.prgLog.Location = ((System.Drawing.Point)(resources.GetObject("prgLog.Location")));
			this.prgLog.Name = "prgLog";
			this.prgLog.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("prgLog.RightToLeft")));
			this.prgLog.Size = ((System.Drawing.Size)(resources.GetObject("prgLog.Size")));
			this.prgLog.TabIndex = ((int)(resources.GetObject("prgLog.TabIndex")));
			this.prgLog.Text = resources.GetString("prgLog.Text");
			this.ToolTip.SetToolTip(this.prgLog, resources.GetString("prgLog.ToolTip"));
			this.prgLog.Visible = ((bool)(resources.GetObject("prgLog.Visible")));
			// 
			// lblProgress
			//
			this.lblProgress.AccessibleDescription = ((string)(resources.GetObject("lblProgress.AccessibleDescription")));
			this.lblProgress.AccessibleName = ((string)(resources.GetObject("lblProgress.AccessibleName")));
			this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblProgress.Anchor")));
			this.lblProgress.AutoSize = ((bool)(resources.GetObject("lblProgress.AutoSize")));
			this.lblProgress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblProgress.Dock")));
			this.lblProgress.Enabled = ((bool)(resources.GetObject("lblProgress.Enabled")));
			this.lblProgress.Font = ((System.Drawing.Font)(resources.GetObject("lblProgress.Font")));
			this.lblProgress.Image = ((System.Drawing.Image)(resources.GetObject("lblProgress.Image")));
			this.lblProgress.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblProgress.ImageAlign")));
			this.lblProgress.ImageIndex = ((int)(resources.GetObject("lblProgress.ImageIndex")));
			this.lblProgress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblProgress.ImeMode")));
			this.lblProgress.Location = ((System.Drawing.Point)(resources.GetObject("lblProgress.Location")));
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblProgress.RightToLeft")));
			this.lblProgress.Size = ((System.Drawing.Size)(resources.GetObject("lblProgress.Size")));
			this.lblProgress.TabIndex = ((int)(resources.GetObject("lblProgress.TabIndex")));
			this.lblProgress.Text = resources.GetString("lblProgress.Text");
			this.lblProgress.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblProgress.TextAlign")));
			this.ToolTip.SetToolTip(this.lblProgress, resources.GetString("lblProgress.ToolTip"));
			this.lblProgress.Visible = ((bool)(resources.GetObject("lblProgress.Visible")));
			// 
			// lblConnecting
			//
			this.lblConnecting.AccessibleDescription = ((string)(resources.GetObject("lblConnecting.AccessibleDescription")));
			this.lblConnecting.AccessibleName = ((string)(resources.GetObject("lblConnecting.AccessibleName")));
			this.lblConnecting.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblConnecting.Anchor")));
			this.lblConnecting.AutoSize = ((bool)(resources.GetObject("lblConnecting.AutoSize")));
			this.lblConnecting.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblConnecting.Dock")));
			this.lblConnecting.Enabled = ((bool)(resources.GetObject("lblConnecting.Enabled")));
			this.lblConnecting.Font = ((System.Drawing.Font)(resources.GetObject("lblConnecting.Font")));
			this.lblConnecting.Image = ((System.Drawing.Image)(resources.GetObject("lblConnecting.Image")));
			this.lblConnecting.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblConnecting.ImageAlign")));
			this.lblConnecting.ImageIndex = ((int)(resources.GetObject("lblConnecting.ImageIndex")));
			this.lblConnecting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblConnecting.ImeMode")));
			this.lblConnecting.Location = ((System.Drawing.Point)(resources.GetObject("lblConnecting.Location")));
			this.lblConnecting.Name = "lblConnecting";
			this.lblConnecting.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblConnecting.RightToLeft")));
			this.lblConnecting.Size = ((System.Drawing.Size)(resources.GetObject("lblConnecting.Size")));
			this.lblConnecting.TabIndex = ((int)(resources.GetObject("lblConnecting.TabIndex")));
			this.lblConnecting.Text = resources.GetString("lblConnecting.Text");
			this.lblConnecting.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblConnecting.TextAlign")));
			this.ToolTip.SetToolTip(this.lblConnecting, resources.GetString("lblConnecting.ToolTip"));
			this.lblConnecting.Visible = ((bool)(resources.GetObject("lblConnecting.Visible")));
			// 
			// ExternalControl
			//
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.lblConnecting);
			this.Controls.Add(this.btnF4);
			this.Controls.Add(this.btnF3);
			this.Controls.Add(this.btnF2);
			this.Controls.Add(this.btnF1);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.prgLog);
			this.Controls.Add(this.lblDate);
			this.Controls.Add(this.timeDisp);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnExecute);
			this.Controls.Add(this.btnLogDisp);
			this.Controls.Add(this.lstLog);
			this.Controls.Add(this.btnClrLog);
			this.Controls.Add(this.btnSaveLog);
			this.Controls.Add(this.pictureBox1);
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
			this.Name = "ExternalControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.ExternalControl_Load);
			this.ResumeLayout(false);
		}
		#endregion
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="OnIsDirty"> 																		
		/// <DESCRIPTION>Custom routine.</DESCRIPTION> 															
		/// <PARAM>None</PARAM> 																				
		///	<RETURN>bool</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		protected override bool OnIsDirty()
		{
			// This window holds no editable data, so it never reports unsaved changes.
			return (false);
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="OnSave"> 																		
		/// <DESCRIPTION>Custom routine.</DESCRIPTION> 															
		/// <PARAM>None</PARAM> 																				
		///	<RETURN>bool</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		protected override bool OnSave()
		{
			// Nothing to save; reporting success lets the caller go on.
			return true;
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="OnClose"> 																		
		/// <DESCRIPTION>Custom routine.</DESCRIPTION> 															
		/// <PARAM>None</PARAM> 																				
		///	<RETURN>None</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		protected override void OnClose()
		{
			// Order matters: the screen is locked and the clock stopped before the port is closed,
			// and a failed disconnect only reports its message before the window closes anyway.
			EnableScreen(false);
			// BeforeDisconnect is called ahead of Disconnect so the refresh timer is no longer
			// running when the link goes down.
			BeforeDisconnect();
			string ErrMsg = "";
			// The status bar shows the disconnect message while Disconnect runs; ErrMsg replaces
			// it only on failure.
			AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_DISCONNECT_COM");
			if (Communication.JCCP_SUCCESS != AppUtil.GetCommunication().Disconnect(ref ErrMsg))
			{
				AppUtil.MDIForm.StatusBar.Text = ErrMsg;
			}
			// Unlocking here also gives back the main window's outlook bar, menus and toolbar,
			// since EnableScreen drives those as well as this form.
			EnableScreen(true);
			// Gives back the edit menu that the Load handler disabled.
			AppUtil.GetMainForm().DisableEditMenu(false);
			// Close runs after the device is released and the menus restored, so the window goes
			// away whatever Disconnect returned.
			Close();
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="OnBeforeDisconnect"> 																		
		/// <DESCRIPTION>Custom routine.</DESCRIPTION> 															
		/// <PARAM>None</PARAM> 																				
		///	<RETURN>bool</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		protected override bool OnBeforeDisconnect()
		{
			// The clock type is reset before Stop_Clock. tmrCmnd is disposed here, so it cannot be
			// restarted after this point.
			this.timeDisp.SetClockType = ClockType.NONE;
			// Stop_Clock halts the clock control itself; tmrCmnd is stopped as well, so no later
			// RefreshDateTime tick can set the clock back to DIGITAL.
			this.timeDisp.Stop_Clock();
			this.tmrCmnd.Stop();
			this.tmrCmnd.Dispose();
			return true;
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="OnCommunication_Event"> 																		
		/// <DESCRIPTION>Custom routine.</DESCRIPTION> 															
		/// <PARAM>None</PARAM> 																				
		///	<RETURN>None</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		protected override void OnCommunication_Event()
		{
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="ExternalControl_Load"> 																		
		/// <DESCRIPTION>Custom routine.</DESCRIPTION> 															
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		private void ExternalControl_Load(object sender, System.EventArgs e)
		{
			try
			{
				// tmrEnableScreen gets its interval and Tick handler here, once per load, before
				// any command handler can start it.
				tmrEnableScreen.Interval = _enableScreenTimerInterval;
				tmrEnableScreen.Tick += new EventHandler(tmrEnableScreen_Tick);

				// The clock shows no time until the first tmrCmnd tick, where RefreshDateTime sets
				// it to DIGITAL.
				this.timeDisp.SetClockType = ClockType.NONE;
				// Locks this form and the main window for the whole connect; on success nothing in
				// this method unlocks it, and the first tmrCmnd tick does so through
				// RefreshDateTime.
				EnableScreen(false);

				this.AutoScroll = true;
				// The edit menu stays disabled while this window is open; OnClose enables it
				// again.
				AppUtil.GetMainForm().DisableEditMenu(true);
				// Controls are hidden during the connect so no key or button can be pressed before
				// a link exists.
				ShowScreen(false);	// to avoid touching the keys/buttons 
				lblConnecting.Visible = true;
				lblConnecting.Text = AppUtil.GetMessage("ID_CONNECTING");

				// Receives the device or connect error text from ConnectToDevice.
				string ErrMsg = "";

				// On failure the window shows only the connecting label, which now holds the
				// error, and the command controls stay hidden. EnableScreen(true) still runs to
				// give back the menus and toolbar.
				if (!ConnectToDevice(ref ErrMsg))
				{
					lblConnecting.Text = ErrMsg;
					EnableScreen(true);
					return;
				}
				else
				{
					// The label is hidden only on success; ShowScreen never touches it, so it has
					// to be hidden here.
					lblConnecting.Visible = false;
				}
				// Only reached after a successful connect; every control except the four that
				// ShowScreen skips becomes visible.
				ShowScreen(true);
				// The tick handler is attached only after a successful connect. tmrCmnd is already
				// enabled by the designer, but its ticks do nothing until this line runs.
				tmrCmnd.Tick += new EventHandler(tmrCmnd_Tick);
				tmrCmnd.Start();
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
			catch (Exception exc)
			{
				// Errors are written to the log file and also shown to the user; the screen is
				// re-enabled so the window does not stay locked.
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
				EnableScreen(true);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnSaveLog_Click"> 																		
		/// <DESCRIPTION>Event Handler for Save button</DESCRIPTION> 												
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnSaveLog_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A new dialog is built on each click, with its extension and filter taken from
				// the message table.
				SaveFileDialog saveFile = new SaveFileDialog();
				saveFile.DefaultExt = AppUtil.GetMessage("ID_EX_TXT");
				saveFile.Filter = AppUtil.GetMessage("ID_EX_TEXT_FILES");
				// Writing happens only when a non-empty file name was chosen with OK.
				if (DialogResult.OK == saveFile.ShowDialog() && saveFile.FileName.Length > 0)
				{
					// The file is overwritten, not appended, and written in the system's default
					// ANSI code page.
					StreamWriter sw = new StreamWriter(saveFile.FileName, false, System.Text.Encoding.Default);
					System.DateTime dt = System.DateTime.Now;
					// Layout: a heading line, the save time in the current culture's format, then
					// one line per list entry in display order.
					sw.WriteLine(AppUtil.GetMessage("ID_EX_DATE_TIME"));
					// DateTime.ToString with no format uses the current culture's general pattern,
					// giving date and time together.
					sw.WriteLine(dt.ToString());
					for (int i = 0; i < lstLog.Items.Count; ++i)
					{
						// WriteLine(object) writes each item's ToString; the items are the
						// numbered strings built in btnLogDisp_Click or the error messages added
						// by ConnectToDevice.
						sw.WriteLine(lstLog.Items[i]);
					}
					// Closing flushes the buffered text to the file.
					sw.Close();
				}
			}
			catch (Exception exc)
			{
				// Any dialog or file error, such as an unwritable path, is logged and shown, and
				// the list is not changed.
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnLogDisp_MouseMove"> 																	
		/// <DESCRIPTION>Event Handler to show Help for the Function button</DESCRIPTION> 							
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnLogDisp_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Tooltip text is fetched from the message table on each mouse move rather than from
			// the designer resources.
			ToolTip.SetToolTip(this.btnLogDisp, AppUtil.GetMessage("ID_EX_LOG_DISPLAY"));
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnClrLog_MouseMove"> 																	
		/// <DESCRIPTION>Event Handler to show Help for the Function button</DESCRIPTION> 							
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnClrLog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Same as btnLogDisp_MouseMove, with the clear-log message.
			ToolTip.SetToolTip(this.btnClrLog, AppUtil.GetMessage("ID_EX_CLEAR"));
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnSaveLog_MouseMove"> 																	
		/// <DESCRIPTION>Event Handler to show Help for the Function button</DESCRIPTION> 							
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnSaveLog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Same as btnLogDisp_MouseMove, with the save-log message.
			ToolTip.SetToolTip(this.btnSaveLog, AppUtil.GetMessage("ID_EX_SAVE_LOG"));
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="ConnectToDevice"> 																		
		/// <DESCRIPTION>This routine connects to device.</DESCRIPTION> 											
		/// <PARAM>ref string errMsg</PARAM> 																					
		///	<RETURN>bool</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private bool ConnectToDevice(ref string errMsg)
		{
			try
			{
				// The device name comes from configuration and is used both for the presence check
				// and for Connect.
				string DeviceName = AppUtil.GetConfig().GetDA300DeviceName();
				// The device must be detected before Connect is tried; a missing device also
				// writes its message into the log list.
				if (!AppUtil.GetCommunication().IsConnectedDevice(DeviceName, ref errMsg))
				{
					// The error goes to the status bar and the list; callers also show errMsg in a
					// message box.
					AppUtil.MDIForm.StatusBar.Text = errMsg;
					DisplayLog(errMsg);
					return false;
				}
				// The status bar shows the connecting message while Connect blocks.
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_CONNECTING");
				// Rate and data bits are cast to uint; stop bit, parity and flow control go
				// through the settings' own conversion methods; the two zeros are passed as they
				// stand.
				PortSettings settings = AppUtil.GetConfig().GetPortSettings();
				// Port parameters come from the saved port settings. A return value of 200 means
				// success here, as in every communication call in this class.
				long err = AppUtil.GetCommunication().Connect(DeviceName, (uint)settings.TransmissionRate, (uint)settings.DataBits, settings.GetStopBit_uint(), settings.GetParity_uint(), settings.GetFlowControl_uint(), 0, 0, ref errMsg);
				// Any other code fails the connect, and errMsg then holds the text Connect put in
				// it.
				if (err != Communication.JCCP_SUCCESS)
				{
					AppUtil.GetMainForm().StatusBar.Text = errMsg;
					return false;
				}
				return true;
			}
			catch (Exception exc)
			{
				// On an exception false is returned and errMsg keeps whatever text it had, so the
				// caller's message box shows that text after the error dialog.
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
			}
			return false;
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnF1_Click"> 																		
		/// <DESCRIPTION>Event Handler for F1 key.</DESCRIPTION> 													
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnF1_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Locks the screen before the blocking device calls so that a second click cannot
				// start another command.
				EnableScreen(false);
				string errMsg = "";
				// Each command reconnects first, so a link lost since the last command is set up
				// again before the key goes out.
				if (!ConnectToDevice(ref errMsg))
				{
					// A failed connect skips the key but still falls through to the Ready status
					// and the timed unlock below.
					MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					Communication obj = AppUtil.GetCommunication();
					AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_SENDING_KEY");
					// The number passed matches the button, 1 to 4.
					if (Communication.JCCP_SUCCESS != obj.FunctionKey(1, ref errMsg))
					{
						AppUtil.GetMainForm().StatusBar.Text = errMsg;
						MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				// Ready replaces any error on the status bar; the modal message box has already
				// shown that error, so the user sees it first.
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
				// Re-enabling goes through a 1 ms one-shot timer instead of a direct call. Windows
				// delivers timer messages only when no other messages are waiting, so clicks
				// queued during the blocking call reach disabled controls first.
				tmrEnableScreen.Start();
			}
			catch (Exception exc)
			{
				// On an exception the screen is unlocked directly, since tmrEnableScreen.Start may
				// not have been reached.
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
				EnableScreen (true);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnF2_Click"> 																		
		/// <DESCRIPTION>Event Handler for F2 key.</DESCRIPTION> 													
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnF2_Click(object sender, System.EventArgs e)
		{
			// Same lock, reconnect, send and timed-unlock sequence as btnF1_Click, sending
			// function key 2.
			try
			{
				EnableScreen(false);
				string errMsg = "";
				if (!ConnectToDevice(ref errMsg))
				{
					MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					Communication obj = AppUtil.GetCommunication();
					AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_SENDING_KEY");
					if (Communication.JCCP_SUCCESS != obj.FunctionKey(2, ref errMsg))
					{
						AppUtil.GetMainForm().StatusBar.Text = errMsg;
						MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
				tmrEnableScreen.Start();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
				EnableScreen (true);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnF3_Click"> 																		
		/// <DESCRIPTION>Event Handler for F3 key.</DESCRIPTION> 													
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnF3_Click(object sender, System.EventArgs e)
		{
			// Same sequence as btnF1_Click, sending function key 3.
			try
			{
				EnableScreen(false);
				string errMsg = "";
				if (!ConnectToDevice(ref errMsg))
				{
					MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					Communication obj = AppUtil.GetCommunication();
					AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_SENDING_KEY");
					if (Communication.JCCP_SUCCESS != obj.FunctionKey(3, ref errMsg))
					{
						AppUtil.GetMainForm().StatusBar.Text = errMsg;
						MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
				tmrEnableScreen.Start();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
				EnableScreen (true);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnF4_Click"> 																		
		/// <DESCRIPTION>Event Handler for F4 key.</DESCRIPTION> 													
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnF4_Click(object sender, System.EventArgs e)
		{
			// Same sequence as btnF1_Click, sending function key 4.
			try
			{
				EnableScreen(false);
				string errMsg = "";
				if (!ConnectToDevice(ref errMsg))
				{
					MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					Communication obj = AppUtil.GetCommunication();
					AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_SENDING_KEY");
					if (Communication.JCCP_SUCCESS != obj.FunctionKey(4, ref errMsg))
					{
						AppUtil.GetMainForm().StatusBar.Text = errMsg;
						MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
				tmrEnableScreen.Start();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
				EnableScreen(true);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnExecute_Click"> 																		
		/// <DESCRIPTION>Event Handler for Execute key.</DESCRIPTION> 												
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnExecute_Click(object sender, System.EventArgs e)
		{
			// Same lock, reconnect and timed-unlock sequence as the function keys, with Execute in
			// place of FunctionKey.
			try
			{
				EnableScreen(false);
				string errMsg = "";
				if (!ConnectToDevice(ref errMsg))
				{
					MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					Communication obj = AppUtil.GetCommunication();
					AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_SENDING_KEY");
					// 1 starts the device and btnStop sends 0 to stop it; both go through Execute.
					if (Communication.JCCP_SUCCESS != obj.Execute(1, ref errMsg))
					{
						AppUtil.GetMainForm().StatusBar.Text = errMsg;
						MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
				tmrEnableScreen.Start();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
				EnableScreen(true);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnStop_Click"> 																		
		/// <DESCRIPTION>Event Handler for Stop/Execute key.</DESCRIPTION> 											
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnStop_Click(object sender, System.EventArgs e)
		{
			// Same sequence as btnExecute_Click; only the argument to Execute differs.
			try
			{
				EnableScreen(false);
				string errMsg = "";
				if (!ConnectToDevice(ref errMsg))
				{
					MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					Communication obj = AppUtil.GetCommunication();
					AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_SENDING_KEY");
					if (Communication.JCCP_SUCCESS != obj.Execute(0, ref errMsg))
					{
						AppUtil.GetMainForm().StatusBar.Text = errMsg;
						MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
				tmrEnableScreen.Start();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
				EnableScreen(true);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnLogDisp_Click"> 																		
		/// <DESCRIPTION>Event Handler for Display Log button</DESCRIPTION> 										
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnLogDisp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Timers stop first because each tmrCmnd tick runs RefreshDateTime, which calls
				// EnableScreen(true); the DoEvents calls in the read loop would otherwise let a
				// tick re-enable the screen in the middle of the transfer.
				EnableTimers(false);
				EnableScreen(false);
				string errMsg = "";
				if (!ConnectToDevice(ref errMsg))
				{
					MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					Communication obj = AppUtil.GetCommunication();
					AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_SENDING_KEY");
					// Starts at 0, and GetLogCount writes the log count into it.
					uint limit = 0;
					// The first argument, 1, is the same value GetLogInformation receives below.
					if (Communication.JCCP_SUCCESS != obj.GetLogCount(1, ref limit, ref errMsg))
					{
						AppUtil.GetMainForm().StatusBar.Text = errMsg;
						MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						// The list is cleared only after the count request succeeds, so a failed
						// count leaves the previous listing in place.
						lstLog.Items.Clear();
						// With a count of 0 the progress display stays hidden, the loop below does
						// not run, and the list is left empty.
						if (limit > 0)
						{
							lblProgress.Visible = true;
							prgLog.Visible = true;
							// Maximum takes the count before the 100 cap, so with 250 entries the
							// bar stops at 100 of 250 when the loop ends; logNo never exceeds the
							// count, so Value stays in range.
							prgLog.Maximum = (int)limit;
							prgLog.Value = 0;
							// DoEvents lets the progress bar and label repaint while the serial
							// calls block the UI thread; EnableScreen(false) above keeps buttons
							// from being clicked again during that time.
							AppUtil.DoEvents();
						}
						// Limit the logs to 100.
						if (limit > 100)
						{
							limit = 100;
						}
						// Log numbers run from 1 to limit inclusive, so at most 100 requests go
						// out; entries beyond the 100th are never read. A failed read stops the
						// loop and keeps the entries already listed.
						for (uint logNo = 1; logNo <= limit; ++logNo)
						{
							// Shown as "( n/limit )", e.g. "( 7/100 )" on the seventh of a capped
							// read.
							lblProgress.Text = string.Format("( {0}/{1} )", logNo, limit);
							prgLog.Value = (int)logNo;
							// GetLogInformation fills this with the entry text for logNo.
							string itemToBeLogged = "";
							if (Communication.JCCP_SUCCESS != obj.GetLogInformation(1, logNo, ref itemToBeLogged, ref errMsg))
							{
								AppUtil.GetMainForm().StatusBar.Text = errMsg;
								MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
								break;
							}
							// The number is padded to three digits so entries line up and sort in
							// order, e.g. logNo 7 gives "007 " followed by the device text.
							itemToBeLogged = String.Format("{0:000} {1}", logNo, itemToBeLogged);
							DisplayLog(itemToBeLogged);
							itemToBeLogged = string.Empty;
							// Lets each new row and the progress text paint before the next
							// blocking read.
							AppUtil.DoEvents();
						}
						// The progress display is hidden and reset both after a full read and
						// after a break on a failed read.
						lblProgress.Visible = false;
						prgLog.Visible = false;
						prgLog.Maximum = 0;
						prgLog.Value = 0;
					}
				}
				// The screen unlock is left to tmrEnableScreen, but the timers restart at once;
				// the next tmrCmnd tick also unlocks the screen through RefreshDateTime.
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
				tmrEnableScreen.Start();
				EnableTimers(true);
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
				lblProgress.Visible = true;
				prgLog.Visible = true;
				prgLog.Maximum = 0;
				prgLog.Value = 0;
				// The screen is unlocked and the timers restarted directly, because the normal
				// path after the loop was not reached.
				EnableScreen(true);
				EnableTimers (true);
			}
		}


		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="btnClrLog_Click"> 																		
		/// <DESCRIPTION>Event Handler for Clear Log key.</DESCRIPTION> 											
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void btnClrLog_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A disabled button does nothing, even if a click reaches this handler.
				if (!btnClrLog.Enabled)
				{
					return;
				}
				// Cancel returns before anything is disabled, so nothing needs to be re-enabled on
				// that path.
				if (DialogResult.Cancel == MessageBox.Show (AppUtil.GetMessage("MSG_CNFRM_LOG_CLR"), AppUtil.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
				{
					return;
				}
				// Locking comes after the confirmation, so the question box is answered with the
				// screen in its normal state.
				EnableScreen(false);
				string errMsg = "";
				if (!ConnectToDevice(ref errMsg))
				{
					MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					// Same send pattern as the other commands, with ClearLog in place of a key.
					Communication obj = AppUtil.GetCommunication();
					AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_SENDING_KEY");
					// Clearing acts on the device's log; the list below is emptied afterwards,
					// whether or not this call succeeded.
					if (Communication.JCCP_SUCCESS != obj.ClearLog(ref errMsg))
					{
						AppUtil.GetMainForm().StatusBar.Text = errMsg;
						MessageBox.Show(errMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_READY");
				tmrEnableScreen.Start();
				lstLog.Items.Clear();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.FILE, exc);
				ErrorLog.Show(LogType.FILE, exc);
				// On an exception the list keeps its entries, since the Clear call above is only
				// reached on the normal path.
				EnableScreen(true);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="tmrEnableScreen_Tick"> 																	
		/// <DESCRIPTION>Custom routine.</DESCRIPTION> 															
		/// <PARAM>None</PARAM> 																					
		///	<RETURN>None</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		private void tmrEnableScreen_Tick(object sender, System.EventArgs e)
		{
			// One-shot: the timer stops itself after the first tick, and each command handler
			// starts it again.
			EnableScreen(true);
			tmrEnableScreen.Stop();
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="ShowScreen"> 																	
		/// <DESCRIPTION>Custom routine.</DESCRIPTION> 															
		/// <PARAM>bool Show</PARAM> 																					
		///	<RETURN>None</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		private void ShowScreen(bool Show)
		{
			// Walks only the form's direct children, so controls inside a container follow their
			// parent's visibility.
			for (int count = 0; count < Controls.Count; ++count)
			{
				// These four controls keep their own visibility so the connecting message and
				// progress display can show while everything else is hidden.
				if (  ! (   (Controls[count] == label1)
						 || (Controls[count] == lblConnecting)
						 || (Controls[count] == prgLog)
						 || (Controls[count] == lblProgress)
						)
					)
					Controls[count].Visible = Show;
			}
			// DoEvents lets the hide or show paint before the caller goes on to a blocking call,
			// such as the connect in the Load handler.
			AppUtil.DoEvents();
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="EnableScreen"> 																	
		/// <DESCRIPTION>Custom routine.</DESCRIPTION> 															
		/// <PARAM>bool Enable</PARAM> 																					
		///	<RETURN>None</RETURN>																				
		///////////////////////////////////////////////////////////////////////////////////////////
		private void EnableScreen(bool Enable)
		{
			// The wait cursor marks the locked state, and the default cursor comes back when the
			// screen is enabled again.
			if (!Enable)
			{
				Cursor.Current = Cursors.WaitCursor;
			}
			else
			{
				Cursor.Current = Cursors.Default;
			}
			// Direct children only; unlike ShowScreen, this loop also enables and disables label1,
			// lblConnecting and the progress controls.
			for (int count = 0; count < Controls.Count; ++count)
			{
				// lstLog is left enabled so the log can still be scrolled while a command is
				// running.
				if (Controls[count] != lstLog)
				{
					Controls[count].Enabled = Enable;
				}
			}
			// lblDate and timeDisp are direct children as well, so the loop has already set them
			// and these lines set the same value again.
			lblDate.Enabled = Enable;
			timeDisp.Enabled = Enable;
			// The main window's outlook bar, menus and toolbar follow the same lock state, so no
			// other screen can be opened during a device call.
			AppUtil.GetMainForm().EnableOLBar(Enable);
			// The three Disable calls take the inverse flag, so EnableScreen(false) disables the
			// file menu, the tools menu and the toolbar.
			AppUtil.GetMainForm().DisableFileMenu(!Enable);
			AppUtil.GetMainForm().DisableToolsMenu(!Enable);
			AppUtil.GetMainForm().DisableToolbar(!Enable);
			// Edit toolbar buttons stay disabled in both states; this window offers no edit
			// actions.
			AppUtil.GetMainForm().EnableEditToolbarButtons(false);
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="tmrCmnd_Tick"> 																	
		/// <DESCRIPTION>Event Handler for tmrCmnd Control, called after specified interval;</DESCRIPTION>	
		/// <PARAM>System.Object sender</PARAM> 																	
		/// <PARAM>System.EventArgs e</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void tmrCmnd_Tick(object sender, System.EventArgs e)
		{
			// The timer stops before the work and restarts after it, so a slow refresh cannot
			// stack up ticks. The first tick uses the designer interval; every later tick uses 500
			// ms.
			tmrCmnd.Stop();
			// The wait cursor shows only during the refresh and is reset to the default once the
			// timer is running again.
			Cursor.Current = Cursors.WaitCursor;
			RefreshDateTime();
			tmrCmnd.Interval = 500;
			tmrCmnd.Start();
			Cursor.Current = Cursors.Default;
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="EnableTimers"> 																	
		/// <DESCRIPTION>This routine enables/disables the tmrCmnd timer and the clock.</DESCRIPTION> 							
		/// <PARAM>bool Start</PARAM> 																		
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void EnableTimers(bool Start)
		{
			// Called only around the log read; Start resumes tmrCmnd with the interval it last
			// had, which is 500 ms after the first tick.
			if (Start)
			{
				tmrCmnd.Start();
				this.timeDisp.Start_Clock();
			}
			else
			{
				tmrCmnd.Stop();
				this.timeDisp.Stop_Clock();
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		/// <FUNCTION NAME="DisplayLog"> 																		
		/// <DESCRIPTION>This routine displays item in the log display.</DESCRIPTION> 								
		/// <PARAM>string itemToBeLogged</PARAM> 																					
		///	<RETURN>None</RETURN>																					
		///////////////////////////////////////////////////////////////////////////////////////////
		private void DisplayLog(string itemToBeLogged)
		{
			// Number of whole rows that fit, e.g. a 160-pixel list with 16-pixel rows shows 10.
			// Index 0 is accepted even while the list is empty.
			int VisibleItems = lstLog.Height / lstLog.ItemHeight;
			// ConnectToDevice also calls this, so device errors appear in the list among the log
			// entries.
			lstLog.Items.Add(itemToBeLogged);
			// The list scrolls one row only when the new item falls below the visible area, so the
			// latest entry stays in view while the user can still scroll back.
			if (lstLog.TopIndex < (lstLog.Items.Count - VisibleItems))
			{
				// With 10 visible rows, adding the 11th item makes Count minus VisibleItems 1, so
				// TopIndex 0 becomes 1 and rows 1 to 10 show; a TopIndex already at 1 is left
				// alone.
				lstLog.TopIndex += 1;
			}
		}
	}
}
