/*
 * Shows a start page that lists the projects found as subfolders of the working directory, and
 * lets the user start a new project, browse for one, or open or delete a listed one. On Load the
 * form shows a busy status and calls LoadRecentProjects. That method scans the folders through
 * GetAllProjects, fills a three-column grid (name link, path, date) under a header row, and then
 * the ready status is restored. The selected grid row is state shared by the context menu: Open
 * maps grid row N to project N-1, and Delete uses the folder named in column 0. Each way of
 * opening a project, whether the link cell, the file dialog or the menu, ends in the main form's
 * LoadProject.
 */
namespace TORNEVAN
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using SourceGrid2;
	using SourceGrid2.Cells;
	using SourceGrid2.VisualModels;
	using SourceGrid2.DataModels;
	using SourceGrid2.BehaviorModels;
	using FileManager;
	using Framework;
	using Framework.Controls;
	using System.Runtime.InteropServices;
	using ErrorLogger;

	public class InitialForm : System.Windows.Forms.Form
	{
		//first we create the necessary constants.
		const int SC_MAXIMIZE = 0xF030;
		const int SC_MOVE = 0xF010;
		const int MF_BYCOMMAND = 0x00000000;
		/// <summary>
		/// GWL_STYLE selects the window style word for GetWindowLong and SetWindowLong;
		/// WS_MAXIMIZEBOX is the bit cleared from that word in DisableMaximizeBox.
		/// </summary>
		const int GWL_STYLE = (-16);
		const int WS_MAXIMIZEBOX = 0x10000;

		private System.Windows.Forms.Label lblPADA600;
		private System.Windows.Forms.LinkLabel lnkRegister;
		private System.Windows.Forms.Button btnNewProject;
		private System.Windows.Forms.Button btnOpenProject;
		private System.Windows.Forms.Label lblExistingProject;
		private System.Windows.Forms.PictureBox picBarDesign;
		private System.Windows.Forms.ContextMenu mnuRecent;
		private System.Windows.Forms.MenuItem mnuDel;
		private System.Windows.Forms.MenuItem mnuOpen;
		private SourceGrid2.Grid grdRecentProject;
		/// <summary>
		/// Holds designer components, which are disposed in Dispose only when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Win32 API
		// Next we load the library functions from user32.dll
		[DllImport("user32.dll", SetLastError = true)]
		private static extern int GetSystemMenu(IntPtr hWnd, int revert);

		/// <summary>
		/// Passing revert as 0 to GetSystemMenu returns the window's current system menu, which
		/// DeleteMenu then edits.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true)]
		private static extern int DeleteMenu(int menu, int ideItem, int enable);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern int GetWindowLong(IntPtr hWnd, int index);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern int SetWindowLong(IntPtr hWnd, int index, int newLong);
		#endregion

		/// <summary>
		/// Only builds the controls; the grid is filled later, by the Load handler.
		/// </summary>
		public InitialForm(Frame objFrame)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// disposing is false on the finalizer path, so the managed components are released
			// only on an explicit Dispose.
			if (disposing )
			{
				if( components != null) 
					components.Dispose();
			}
			
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InitialForm));
			this.lblPADA600 = new System.Windows.Forms.Label();
			this.lnkRegister = new System.Windows.Forms.LinkLabel();
			this.btnNewProject = new System.Windows.Forms.Button();
			this.btnOpenProject = new System.Windows.Forms.Button();
			this.lblExistingProject = new System.Windows.Forms.Label();
			this.picBarDesign = new System.Windows.Forms.PictureBox();
			this.grdRecentProject = new SourceGrid2.Grid();
			this.mnuRecent = new System.Windows.Forms.ContextMenu();
			this.mnuDel = new System.Windows.Forms.MenuItem();
			this.mnuOpen = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lblPADA600
			// 
			this.lblPADA600.AccessibleDescription = resources.GetString("lblPADA600.AccessibleDescription");
			this.lblPADA600.AccessibleName = resources.GetString("lblPADA600.AccessibleName");
			this.lblPADA600.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPADA600.Anchor")));
			this.lblPADA600.AutoSize = ((bool)(resources.GetObject("lblPADA600.AutoSize")));
			this.lblPADA600.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblPADA600.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPADA600.Dock")));
			this.lblPADA600.Enabled = ((bool)(resources.GetObject("lblPADA600.Enabled")));
			this.lblPADA600.Font = ((System.Drawing.Font)(resources.GetObject("lblPADA600.Font")));
			this.lblPADA600.Image = ((System.Drawing.Image)(resources.GetObject("lblPADA600.Image")));
			this.lblPADA600.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPADA600.ImageAlign")));
			this.lblPADA600.ImageIndex = ((int)(resources.GetObject("lblPADA600.ImageIndex")));
			this.lblPADA600.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPADA600.ImeMode")));
			this.lblPADA600.Location = ((System.Drawing.Point)(resources.GetObject("lblPADA600.Location")));
			this.lblPADA600.Name = "lblPADA600";
			this.lblPADA600.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPADA600.RightToLeft")));
			this.lblPADA600.Size = ((System.Drawing.Size)(resources.GetObject("lblPADA600.Size")));
			this.lblPADA600.TabIndex = ((int)(resources.GetObject("lblPADA600.TabIndex")));
			this.lblPADA600.Text = resources.GetString("lblPADA600.Text");
			this.lblPADA600.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPADA600.TextAlign")));
			this.lblPADA600.Visible = ((bool)(resources.GetObject("lblPADA600.Visible")));
			// 
			// lnkRegister
			// 
			this.lnkRegister.AccessibleDescription = resources.GetString("lnkRegister.AccessibleDescription");
			this.lnkRegister.AccessibleName = resources.GetString("lnkRegister.AccessibleName");
			this.lnkRegister.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lnkRegister.Anchor")));
			this.lnkRegister.AutoSize = ((bool)(resources.GetObject("lnkRegister.AutoSize")));
			this.lnkRegister.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lnkRegister.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lnkRegister.Dock")));
			this.lnkRegister.Enabled = ((bool)(resources.GetObject("lnkRegister.Enabled")));
			this.lnkRegister.Font = ((System.Drawing.Font)(resources.GetObject("lnkRegister.Font")));
			this.lnkRegister.Image = ((System.Drawing.Image)(resources.GetObject("lnkRegister.Image")));
			this.lnkRegister.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkRegister.ImageAlign")));
			this.lnkRegister.ImageIndex = ((int)(resources.GetObject("lnkRegister.ImageIndex")));
			this.lnkRegister.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lnkRegister.ImeMode")));
			this.lnkRegister.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("lnkRegister.LinkArea")));
			this.lnkRegister.Location = ((System.Drawing.Point)(resources.GetObject("lnkRegister.Location")));
			this.lnkRegister.Name = "lnkRegister";
			this.lnkRegister.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lnkRegister.RightToLeft")));
			this.lnkRegister.Size = ((System.Drawing.Size)(resources.GetObject("lnkRegister.Size")));
			this.lnkRegister.TabIndex = ((int)(resources.GetObject("lnkRegister.TabIndex")));
			this.lnkRegister.TabStop = true;
			this.lnkRegister.Text = resources.GetString("lnkRegister.Text");
			this.lnkRegister.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lnkRegister.TextAlign")));
			this.lnkRegister.Visible = ((bool)(resources.GetObject("lnkRegister.Visible")));
			// 
			// btnNewProject
			// 
			this.btnNewProject.AccessibleDescription = resources.GetString("btnNewProject.AccessibleDescription");
			this.btnNewProject.AccessibleName = resources.GetString("btnNewProject.AccessibleName");
			this.btnNewProject.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnNewProject.Anchor")));
			this.btnNewProject.BackColor = System.Drawing.Color.LightYellow;
			this.btnNewProject.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNewProject.BackgroundImage")));
			this.btnNewProject.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNewProject.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnNewProject.Dock")));
			this.btnNewProject.Enabled = ((bool)(resources.GetObject("btnNewProject.Enabled")));
			this.btnNewProject.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnNewProject.FlatStyle")));
			this.btnNewProject.Font = ((System.Drawing.Font)(resources.GetObject("btnNewProject.Font")));
			this.btnNewProject.ForeColor = System.Drawing.Color.MediumBlue;
			this.btnNewProject.Image = ((System.Drawing.Image)(resources.GetObject("btnNewProject.Image")));
			this.btnNewProject.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnNewProject.ImageAlign")));
			this.btnNewProject.ImageIndex = ((int)(resources.GetObject("btnNewProject.ImageIndex")));
			this.btnNewProject.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnNewProject.ImeMode")));
			this.btnNewProject.Location = ((System.Drawing.Point)(resources.GetObject("btnNewProject.Location")));
			this.btnNewProject.Name = "btnNewProject";
			this.btnNewProject.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnNewProject.RightToLeft")));
			this.btnNewProject.Size = ((System.Drawing.Size)(resources.GetObject("btnNewProject.Size")));
			this.btnNewProject.TabIndex = ((int)(resources.GetObject("btnNewProject.TabIndex")));
			this.btnNewProject.Text = resources.GetString("btnNewProject.Text");
			this.btnNewProject.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnNewProject.TextAlign")));
			this.btnNewProject.Visible = ((bool)(resources.GetObject("btnNewProject.Visible")));
			this.btnNewProject.Click += new System.EventHandler(this.btnNewProject_Click);
			// 
			// btnOpenProject
			// 
			this.btnOpenProject.AccessibleDescription = resources.GetString("btnOpenProject.AccessibleDescription");
			this.btnOpenProject.AccessibleName = resources.GetString("btnOpenProject.AccessibleName");
			this.btnOpenProject.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOpenProject.Anchor")));
			this.btnOpenProject.BackColor = System.Drawing.Color.LightYellow;
			this.btnOpenProject.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOpenProject.BackgroundImage")));
			this.btnOpenProject.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnOpenProject.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOpenProject.Dock")));
			this.btnOpenProject.Enabled = ((bool)(resources.GetObject("btnOpenProject.Enabled")));
			this.btnOpenProject.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOpenProject.FlatStyle")));
			this.btnOpenProject.Font = ((System.Drawing.Font)(resources.GetObject("btnOpenProject.Font")));
			this.btnOpenProject.ForeColor = System.Drawing.Color.MediumBlue;
			this.btnOpenProject.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenProject.Image")));
			this.btnOpenProject.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOpenProject.ImageAlign")));
			this.btnOpenProject.ImageIndex = ((int)(resources.GetObject("btnOpenProject.ImageIndex")));
			this.btnOpenProject.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOpenProject.ImeMode")));
			this.btnOpenProject.Location = ((System.Drawing.Point)(resources.GetObject("btnOpenProject.Location")));
			this.btnOpenProject.Name = "btnOpenProject";
			this.btnOpenProject.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOpenProject.RightToLeft")));
			this.btnOpenProject.Size = ((System.Drawing.Size)(resources.GetObject("btnOpenProject.Size")));
			this.btnOpenProject.TabIndex = ((int)(resources.GetObject("btnOpenProject.TabIndex")));
			this.btnOpenProject.Text = resources.GetString("btnOpenProject.Text");
			this.btnOpenProject.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOpenProject.TextAlign")));
			this.btnOpenProject.Visible = ((bool)(resources.GetObject("btnOpenProject.Visible")));
			this.btnOpenProject.Click += new System.EventHandler(this.btnOpenProject_Click);
			// 
			// lblExistingProject
			// 
			this.lblExistingProject.AccessibleDescription = resources.GetString("lblExistingProject.AccessibleDescription");
			this.lblExistingProject.AccessibleName = resources.GetString("lblExistingProject.AccessibleName");
			this.lblExistingProject.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblExistingProject.Anchor")));
			this.lblExistingProject.AutoSize = ((bool)(resources.GetObject("lblExistingProject.AutoSize")));
			this.lblExistingProject.BackColor = System.Drawing.Color.CornflowerBlue;
			this.lblExistingProject.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblExistingProject.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblExistingProject.Dock")));
			this.lblExistingProject.Enabled = ((bool)(resources.GetObject("lblExistingProject.Enabled")));
			this.lblExistingProject.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.lblExistingProject.Font = ((System.Drawing.Font)(resources.GetObject("lblExistingProject.Font")));
			this.lblExistingProject.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.lblExistingProject.Image = ((System.Drawing.Image)(resources.GetObject("lblExistingProject.Image")));
			this.lblExistingProject.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblExistingProject.ImageAlign")));
			this.lblExistingProject.ImageIndex = ((int)(resources.GetObject("lblExistingProject.ImageIndex")));
			this.lblExistingProject.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblExistingProject.ImeMode")));
			this.lblExistingProject.Location = ((System.Drawing.Point)(resources.GetObject("lblExistingProject.Location")));
			this.lblExistingProject.Name = "lblExistingProject";
			this.lblExistingProject.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblExistingProject.RightToLeft")));
			this.lblExistingProject.Size = ((System.Drawing.Size)(resources.GetObject("lblExistingProject.Size")));
			this.lblExistingProject.TabIndex = ((int)(resources.GetObject("lblExistingProject.TabIndex")));
			this.lblExistingProject.Text = resources.GetString("lblExistingProject.Text");
			this.lblExistingProject.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblExistingProject.TextAlign")));
			this.lblExistingProject.Visible = ((bool)(resources.GetObject("lblExistingProject.Visible")));
			// 
			// picBarDesign
			// 
			this.picBarDesign.AccessibleDescription = resources.GetString("picBarDesign.AccessibleDescription");
			this.picBarDesign.AccessibleName = resources.GetString("picBarDesign.AccessibleName");
			this.picBarDesign.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("picBarDesign.Anchor")));
			this.picBarDesign.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBarDesign.BackgroundImage")));
			this.picBarDesign.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("picBarDesign.Dock")));
			this.picBarDesign.Enabled = ((bool)(resources.GetObject("picBarDesign.Enabled")));
			this.picBarDesign.Font = ((System.Drawing.Font)(resources.GetObject("picBarDesign.Font")));
			this.picBarDesign.Image = ((System.Drawing.Image)(resources.GetObject("picBarDesign.Image")));
			this.picBarDesign.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("picBarDesign.ImeMode")));
			this.picBarDesign.Location = ((System.Drawing.Point)(resources.GetObject("picBarDesign.Location")));
			this.picBarDesign.Name = "picBarDesign";
			this.picBarDesign.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("picBarDesign.RightToLeft")));
			this.picBarDesign.Size = ((System.Drawing.Size)(resources.GetObject("picBarDesign.Size")));
			this.picBarDesign.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("picBarDesign.SizeMode")));
			this.picBarDesign.TabIndex = ((int)(resources.GetObject("picBarDesign.TabIndex")));
			this.picBarDesign.TabStop = false;
			this.picBarDesign.Text = resources.GetString("picBarDesign.Text");
			this.picBarDesign.Visible = ((bool)(resources.GetObject("picBarDesign.Visible")));
			// 
			// grdRecentProject
			// 
			this.grdRecentProject.AccessibleDescription = resources.GetString("grdRecentProject.AccessibleDescription");
			this.grdRecentProject.AccessibleName = resources.GetString("grdRecentProject.AccessibleName");
			this.grdRecentProject.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdRecentProject.Anchor")));
			this.grdRecentProject.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("grdRecentProject.AutoScrollMargin")));
			this.grdRecentProject.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("grdRecentProject.AutoScrollMinSize")));
			this.grdRecentProject.AutoSizeMinHeight = 10;
			this.grdRecentProject.AutoSizeMinWidth = 10;
			this.grdRecentProject.AutoStretchColumnsToFitWidth = true;
			this.grdRecentProject.AutoStretchRowsToFitHeight = true;
			this.grdRecentProject.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdRecentProject.BackgroundImage")));
			this.grdRecentProject.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grdRecentProject.ContextMenu = this.mnuRecent;
			this.grdRecentProject.ContextMenuStyle = SourceGrid2.ContextMenuStyle.None;
			this.grdRecentProject.CustomSort = false;
			this.grdRecentProject.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grdRecentProject.Dock")));
			this.grdRecentProject.Enabled = ((bool)(resources.GetObject("grdRecentProject.Enabled")));
			this.grdRecentProject.FocusStyle = SourceGrid2.FocusStyle.None;
			this.grdRecentProject.Font = ((System.Drawing.Font)(resources.GetObject("grdRecentProject.Font")));
			this.grdRecentProject.GridToolTipActive = true;
			this.grdRecentProject.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdRecentProject.ImeMode")));
			this.grdRecentProject.Location = ((System.Drawing.Point)(resources.GetObject("grdRecentProject.Location")));
			this.grdRecentProject.Name = "grdRecentProject";
			this.grdRecentProject.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grdRecentProject.RightToLeft")));
			this.grdRecentProject.Size = ((System.Drawing.Size)(resources.GetObject("grdRecentProject.Size")));
			this.grdRecentProject.SpecialKeys = SourceGrid2.GridSpecialKeys.Default;
			this.grdRecentProject.TabIndex = ((int)(resources.GetObject("grdRecentProject.TabIndex")));
			this.grdRecentProject.Text = resources.GetString("grdRecentProject.Text");
			this.grdRecentProject.Visible = ((bool)(resources.GetObject("grdRecentProject.Visible")));
			// 
			// mnuRecent
			// 
			this.mnuRecent.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuOpen,
																					  this.mnuDel});
			this.mnuRecent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuRecent.RightToLeft")));
			// 
			// mnuDel
			// 
			this.mnuDel.Enabled = ((bool)(resources.GetObject("mnuDel.Enabled")));
			this.mnuDel.Index = 1;
			this.mnuDel.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDel.Shortcut")));
			this.mnuDel.ShowShortcut = ((bool)(resources.GetObject("mnuDel.ShowShortcut")));
			this.mnuDel.Text = resources.GetString("mnuDel.Text");
			this.mnuDel.Visible = ((bool)(resources.GetObject("mnuDel.Visible")));
			this.mnuDel.Click += new System.EventHandler(this.mnuDel_Click);
			// 
			// mnuOpen
			// 
			this.mnuOpen.Enabled = ((bool)(resources.GetObject("mnuOpen.Enabled")));
			this.mnuOpen.Index = 0;
			this.mnuOpen.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuOpen.Shortcut")));
			this.mnuOpen.ShowShortcut = ((bool)(resources.GetObject("mnuOpen.ShowShortcut")));
			this.mnuOpen.Text = resources.GetString("mnuOpen.Text");
			this.mnuOpen.Visible = ((bool)(resources.GetObject("mnuOpen.Visible")));
			this.mnuOpen.Click += new System.EventHandler(this.menuOpen_Click);
			// 
			// InitialForm
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.grdRecentProject);
			this.Controls.Add(this.picBarDesign);
			this.Controls.Add(this.btnOpenProject);
			this.Controls.Add(this.btnNewProject);
			this.Controls.Add(this.lnkRegister);
			this.Controls.Add(this.lblExistingProject);
			this.Controls.Add(this.lblPADA600);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "InitialForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.InitialForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// If anything throws before the last status line runs, the status bar keeps the busy
		/// message, and the error is written to the file log and shown.
		/// </summary>
		private void InitialForm_Load(object sender, System.EventArgs e)
		{
			try
			{				
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_BUSY");

				this.AutoScroll = true;
				// Replaces the white background set by the designer; the grid later copies this
				// color.
				this.BackColor = System.Drawing.Color.FromArgb(231, 237, 246);
				
				// This configured list only feeds the main form's recent-project menu; the grid
				// itself is built from a folder scan.
				ArrayList list = AppUtil.GetMainForm().GetConfig().GetRecentProjects();
				LoadRecentProjects(list);
				
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_READY");
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE, ex);
                ErrorLog.Show(LogType.FILE, ex);
			}
		}		

		/// <summary>
		/// Link cell that loads the project at the path given when it was created.
		/// </summary>
		public class CellLinkSample : SourceGrid2.Cells.Real.Link
		{
			/// <summary>
			/// Name is the link text; path is what the click loads.
			/// </summary>
			private string _projectName;
			private string _projectPath;

			public CellLinkSample(string name, string path) : base(name)
			{
				_projectName = name;
				_projectPath = path;
			}

			public override void OnClick(PositionEventArgs e)
			{
				base.OnClick(e);

				// An empty path does nothing beyond the base click handling.
				if(_projectPath.Length > 0)
					AppUtil.GetMainForm().LoadProject(_projectPath);
			}
		}

		/// <summary>
		/// Called both on Load and after a delete, so every call resets the sizes, row count and
		/// cells.
		/// </summary>
		private void LoadRecentProjects(ArrayList list)
		{			
			//grid - check
			grdRecentProject.AutoStretchColumnsToFitWidth = false;
			grdRecentProject.AutoStretchRowsToFitHeight = false;
			// Single-row selection matters because Open and Delete read only SelectedRows[0].
			grdRecentProject.Selection.SelectionMode = GridSelectionMode.Row;
			grdRecentProject.Selection.EnableMultiSelection = false;
			// The grid is 75 percent of the form width, so a 1000 px form gives a 750 px grid.
			grdRecentProject.Width = (int)(this.Width / 100.0f * 75);
			lblExistingProject.Width = 1020;
			grdRecentProject.Refresh();

			ArrayList projects = GetAllProjects();

			// No return value is taken, so any ordering comes from GetSortedList acting on this
			// same list.
			AppUtil.GetMainForm().GetSortedList(projects);

			// One extra row holds the column headers.
			grdRecentProject.RowsCount = projects.Count + 1; 
			grdRecentProject.ColumnsCount = 3; 
			// Keeping row 0 fixed holds the header in view while the project rows scroll.
			grdRecentProject.FixedRows = 1;
			grdRecentProject.BackColor = this.BackColor;

			//Fixed cells style
			//Link visual highlight when the mouse is over the cell
			Common clickColor = (Common)SourceGrid2.VisualModels.Common.LinkStyle.Clone(false);
			clickColor.TextAlignment = ContentAlignment.MiddleLeft;

			//Cell visual
			Common cellVisual1 = new Common();
			cellVisual1.BackColor = Color.SteelBlue;
			cellVisual1.ForeColor = Color.White;
			cellVisual1.Font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);
			cellVisual1.TextAlignment = ContentAlignment.MiddleLeft;

			//Resize behavior for fixed cells
			SourceGrid2.BehaviorModels.Resize cellResize = new SourceGrid2.BehaviorModels.Resize(CellResizeMode.Width);				
			Unselectable unselectableBehavior = new Unselectable();	
			SourceGrid2.BehaviorModels.ColumnHeader cellNoResize = new SourceGrid2.BehaviorModels.ColumnHeader(false, null, null, cellResize, null, unselectableBehavior);

			// Stays 0 unless the rows turn out taller than the grid; the loop below then sets it
			// to 20.
			int vScrollBarWidth = 0;

			// Columns take 15/75/10 percent of the width left after the scroll bar. With a 750 px
			// grid and no scroll bar this gives 112, 562 and 75; with 20 px reserved it gives 109,
			// 547 and 73.
			grdRecentProject.Columns[0].Width = (int)((grdRecentProject.Width - vScrollBarWidth) / 100.0f * 15.0f);
			grdRecentProject.Columns[1].Width = (int)((grdRecentProject.Width - vScrollBarWidth) / 100.0f * 75.0f);
			grdRecentProject.Columns[2].Width = (int)((grdRecentProject.Width - vScrollBarWidth) / 100.0f * 10.0f);
			// The header fills row 0; the postfix row++ in the last header line moves row to 1 for
			// the first project.
			int row = 0;	
			grdRecentProject[row, 0] = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_MF_PROJECT_NAME"), null, cellVisual1);
			grdRecentProject[row, 0].Behaviors.Add(cellResize);//aggiungo behavior per resize
			grdRecentProject[row, 0].Behaviors.Add(unselectableBehavior); //aggiungo behavior perche e'fissa
			grdRecentProject[row, 1] = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_MF_PROJECT_PATH"), null, cellVisual1);
			grdRecentProject[row, 1].Behaviors.Add(cellResize);//aggiungo behavior per resize
			grdRecentProject[row, 1].Behaviors.Add(unselectableBehavior); //aggiungo behavior perche e'fissa
			grdRecentProject[row, 2] = new SourceGrid2.Cells.Real.Cell(AppUtil.GetMessage("ID_MF_PROJECT_MODIFIED"), null, cellVisual1);
			grdRecentProject[row, 2].Behaviors.Add(cellResize);//aggiungo behavior per resize
			grdRecentProject[row++, 2].Behaviors.Add(unselectableBehavior); //aggiungo behavior perche e'fissa

			for(int i = 0; i < projects.Count; i++, row++)
			{
				// Each list entry is cast to RecentProject, so the list may hold only that type.
				CellLinkSample cell = new CellLinkSample(((RecentProject)projects[i]).Name, ((RecentProject)projects[i]).Path);
				cell.VisualModel = clickColor;
				grdRecentProject[row, 0] = cell;

				SourceGrid2.Cells.Real.Cell recentCell = new SourceGrid2.Cells.Real.Cell(((RecentProject)projects[i]).Path);
				recentCell.ToolTipText = ((RecentProject)projects[i]).Path; 
				grdRecentProject[row, 1] = recentCell;

				// ToShortDateString formats the date with the current culture.
				grdRecentProject[row, 2] = new SourceGrid2.Cells.Real.Cell(((RecentProject)projects[i]).Date.ToShortDateString());

				// Rows[0].Height serves as the row height for every row. Once the rows outgrow the
				// grid, 20 px are reserved for the vertical scroll bar and the columns are
				// resized.
				if (grdRecentProject.Height < grdRecentProject.Rows.Count * grdRecentProject.Rows[0].Height)
				{
					// Rows.Count already equals projects + 1 here, so this test gives the same
					// result on every pass. After the height is set to 21 rows, a re-run triggers
					// it only when there are more than 20 projects.
					vScrollBarWidth = 20;
					grdRecentProject.Columns[0].Width = (int)((grdRecentProject.Width - vScrollBarWidth) / 100.0f * 15.0f);
					grdRecentProject.Columns[1].Width = (int)((grdRecentProject.Width - vScrollBarWidth) / 100.0f * 75.0f);
					grdRecentProject.Columns[2].Width = (int)((grdRecentProject.Width - vScrollBarWidth) / 100.0f * 10.0f);                    
				}
			}

			// Height is fixed at 21 row heights: the header plus 20 project rows.
			grdRecentProject.Height = grdRecentProject.Rows[0].Height * 21;  
            
			Size scrollMargin = new Size(grdRecentProject.Height, 20);
			grdRecentProject.AutoScrollMargin = scrollMargin;

			// With only the header row, Open and Delete are disabled because both read
			// SelectedRows[0].
			if(grdRecentProject.RowsCount > 1)
			{
				// Selecting the first project row gives Open and Delete a selection to read.
				grdRecentProject.Rows[1].Select = true;
			}
			else
			{
				mnuRecent.MenuItems[0].Enabled = false;
				mnuRecent.MenuItems[1].Enabled = false;
			}
			
			// The main form's menu is rebuilt from the configured list, not from the folder scan.
			AppUtil.GetMainForm().LoadRecentProjectMenu(list);

			if(list.Count == 0)
			{
				// This relies on the main menu layout: item 7 of the first top-level menu is
				// disabled when the recent list is empty.
				AppUtil.GetMainForm().Menu.MenuItems[0].MenuItems[7].Enabled = false;
			}			
		}

		/// <summary>
		/// The new-project dialog is modal and owned by this form; any exception is written to the
		/// file log and shown.
		/// </summary>
		private void btnNewProject_Click(object sender, System.EventArgs e)
		{
			try 
			{
				NewProject newProject = new NewProject();
				newProject.ShowDialog(this);
			}
			catch(Exception ex)
			{
				ErrorLog.Write(LogType.FILE, ex);
                ErrorLog.Show(LogType.FILE, ex);
			}
		}

		/// <summary>
		/// Unlike the other handlers, this one catches no exceptions, so a failing LoadProject
		/// reaches the caller.
		/// </summary>
		private void btnOpenProject_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog OFileDlg = new OpenFileDialog();
			OFileDlg.Title = AppUtil.GetMessage("ID_MF_OPEN_PROJECT_TITLE");
			// Starts in the same working directory that GetAllProjects scans.
			OFileDlg.InitialDirectory = AppUtil.GetFolderSettings().DA300WorkingDir;
			// RestoreDirectory puts the process's current directory back after the dialog closes.
			OFileDlg.RestoreDirectory =true;
			OFileDlg.Filter = AppUtil.GetMessage("ID_MF_PROJECT_FILTER"); 

			if (OFileDlg.ShowDialog(this) == DialogResult.OK)
			{
				AppUtil.GetMainForm().LoadProject(OFileDlg.FileName);
			}
		}
		
		/// <summary>
		/// Scans only the immediate subfolders of the working directory and keeps the order in
		/// which GetDirectories returns them. A missing working directory makes GetDirectories
		/// throw, and that exception reaches the caller.
		/// </summary>
		private ArrayList GetAllProjects()
		{					
			ArrayList prjs = new ArrayList();

			System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(AppUtil.GetFolderSettings().DA300WorkingDir);
			System.IO.DirectoryInfo[] dirs = dir.GetDirectories();
 
			foreach(System.IO.DirectoryInfo projectDir in dirs)
			{
				// Each project is expected at <folder>\<folder name>.prj. A folder whose file
				// fails with FileException is logged and skipped; other exceptions reach the
				// caller.
				System.IO.FileInfo file = new System.IO.FileInfo(projectDir.FullName + "/" + projectDir.Name + ".prj");
				FileManager.ProjectFile prjFile = new FileManager.PADA300ProjectFile();

				try 
				{
					prjFile.Open(file.FullName);
				}
				catch(FileException ex)
				{
					ErrorLog.Write(LogType.FILE, ex);
					continue;
				}

				RecentProject rp = new RecentProject();
				rp.Name = prjFile.ProjectName;
				rp.Path = file.FullName;
				// The date shown is the folder's last write time, not the project file's.
				rp.Date = projectDir.LastWriteTime;

				if(!rp.Equals(null))
					prjs.Add(rp);

				prjFile = null;
			}			

			return prjs;
		}

		/// <summary>
		/// Asks for confirmation, removes the matching recent-project entry, deletes the project
		/// folder recursively, and then drops the grid row and moves the selection.
		/// </summary>
		private void mnuDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// This throws if no row is selected; the outer catch reports it.
				if(System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show(string.Format(AppUtil.GetMessage("MSG_CONFIRM_PRJ_DEL"), grdRecentProject[grdRecentProject.Selection.SelectedRows[0].Index, 1].DisplayText), AppUtil.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				{
					return;
				}

				int row = grdRecentProject.Selection.SelectedRows[0].Index;
				string prjDir = AppUtil.GetFolderSettings().DA300WorkingDir;
				// The folder name comes from the column 0 cell of the selected row.
				prjDir = prjDir + "/" + grdRecentProject[row, 0];

				if(System.IO.Directory.Exists(prjDir))
				{
					ArrayList recentList = AppUtil.GetConfig().GetRecentProjects();
					// Paths are compared in upper case, so entries that differ only in letter case
					// still match.
					string project = (prjDir + "/" + grdRecentProject[row, 0] + ".prj").ToUpper();
					for(int i=0; i<recentList.Count; i++)
					{
						string sz = ((RecentProject)recentList[i]).Path.ToUpper();
						if(project.Equals(sz))
						{
							// Only the first matching entry is removed, because the loop breaks
							// right after it.
							recentList.RemoveAt(i);
							AppUtil.GetConfig().SetRecentProjects(recentList);
							// The grid is rebuilt here before the folder is deleted, so the
							// project is still listed. The Rows.Remove further down drops that row
							// afterwards.
							LoadRecentProjects(recentList);
							break;
						}
					}

					try
					{
						// The recursive delete removes the folder together with everything in it.
						System.IO.Directory.Delete(prjDir, true);					
					}
					catch
					{
						System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("MSG_PRJ_NO_DEL"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);    
						// If the folder cannot be deleted, the grid row stays in place. The
						// recent-projects entry has already been removed by then.
						return;
					}
					
				}
				else
				{
					// When the folder is already gone, only this message is shown. The row is
					// still removed from the grid below.
					System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("MSG_NO_PRJ"), AppUtil.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);				
				}

				// row is the index the deleted project had, and the removal shifts the rows below
				// it up by one.
				grdRecentProject.Rows.Remove(row);
				grdRecentProject.Selection.Clear();
				// If the last row was removed, selection moves to the new last row. Row 0 is the
				// header and is never selected.
				if(row == grdRecentProject.RowsCount)
					row--;
				// With three projects (rows 0 to 3), deleting row 3 leaves 3 rows and selects row
				// 2. Deleting the only project leaves row at 0, so nothing is selected.
				if (row != 0)
				{
					grdRecentProject.Rows[row].Select = true;
				}
								
				// Only the header is left, so both menu items are disabled.
				if(grdRecentProject.RowsCount < 2)
				{
					mnuRecent.MenuItems[0].Enabled = false;
					mnuRecent.MenuItems[1].Enabled = false;
				}
			}
			catch(Exception ex)
			{
				ErrorLog.Show(LogType.FILE, ex);
                ErrorLog.Write(LogType.FILE, ex);
			}
		}

		private void menuOpen_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Throws when no row is selected; the catch below shows and logs the error.
				int row = grdRecentProject.Selection.SelectedRows[0].Index;
				string Path = string.Empty;

				// Row 0 is the header, so grid row N maps to project index N-1. The list is
				// rebuilt from disk on each call, and the check keeps the index inside it when the
				// folder contents have changed since the grid was filled.
				if((row-1) < GetAllProjects().Count)
				{
					// Each GetAllProjects call rescans the folders and reopens every project file.
					Path = ((RecentProject)GetAllProjects()[row-1]).Path;
					if(Path.Length > 0)
					{
						AppUtil.GetMainForm().LoadProject(Path);
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(AppUtil.GetMessage("ERR_MF_OPEN_PROJECT2"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error); 
				}				
			}
			catch(Exception ex)
			{
				ErrorLog.Show(LogType.FILE, ex);
                ErrorLog.Write(LogType.FILE, ex);
			}
		}

		/// <summary>
		/// Clears the maximize-box style bit on the main form's window. For example, a style of
		/// 0x00CF0000 becomes 0x00CE0000.
		/// </summary>
		private void DisableMaximizeBox()
		{
			// This works on the main form's window, not on this form.
			IntPtr hWnd = AppUtil.GetMainForm().Handle;
			//Retrieve the Window's current style.
			int intCurrentStyle = GetWindowLong(hWnd, GWL_STYLE);

			//Then we have to remove the sizebox bit of the window. We do this using the AND logical operator.
			intCurrentStyle = intCurrentStyle & ~WS_MAXIMIZEBOX;

			//Finally we set the window's prefrences.
			SetWindowLong(hWnd, GWL_STYLE, intCurrentStyle);

			// The maximize and move commands are removed from the system menu, so the window can
			// no longer be maximized or moved from it.
			int sysMenu = GetSystemMenu(hWnd, 0);

			DeleteMenu(sysMenu, SC_MAXIMIZE, 0); //for those of you who don't know, 0x0 = MF_BYCOMMAND
			DeleteMenu(sysMenu, SC_MOVE, 0);
		}
	}
}
