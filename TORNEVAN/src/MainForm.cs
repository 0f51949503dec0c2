/*
 * Hosts one project at a time in the application's main window. It sets up the menus and toolbar,
 * opens the configuration and the device communication object, and swaps work screens into the
 * frame as the user clicks items in the side bar. Creating or loading a PA-DA300 project fills
 * that side bar through PopulateControls. Each side-bar click goes through Save, which asks
 * whether a dirty screen should be kept before the next screen replaces it. New, open, close and
 * exit first call UpdateRecentProjectList, which saves the screen and moves the current project to
 * the head of the recent list kept in the config; a false result from it stops the action. Menu
 * and toolbar state is set by SetControls and by public switches, and WndProc blocks restoring the
 * window and forwards device arrival and removal notices to the screens that use a device.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Xml;
using System.IO;
using System.Diagnostics;

using Framework;
using Framework.Controls;
using Framework.Controls.OLBar;

using ErrorLogger;
using FileManager;

namespace TORNEVAN
{
	/// <summary>
	/// The window is an MDI container with a fixed border that starts maximized.
	/// fraProjectContainer holds both the side bar and the current screen, and most handlers below
	/// act on whatever screen it holds.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region  -- Declarations --
		//Designer controls
		private System.Windows.Forms.StatusBar stbProgramChime;
		private System.Windows.Forms.ToolBar tlbActions;
		private Framework.Controls.Frame fraProjectContainer;
		private System.Windows.Forms.MainMenu mainProgramChimeMenu;
		private Framework.Controls.MenuImage.MenuImage mnuImageControl;
		private System.Windows.Forms.ImageList ilstMenuIcons;
		private System.Windows.Forms.ToolBarButton tbtnNew;
		private System.Windows.Forms.ToolBarButton tbtnOpen;
		private System.Windows.Forms.ToolBarButton tbtnSave;
		private System.Windows.Forms.ToolBarButton tbtnSeperator;
		private System.Windows.Forms.ToolBarButton tbtnCut;
		private System.Windows.Forms.ToolBarButton tbtnCopy;
		private System.Windows.Forms.ToolBarButton tbtnPaste;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ilstOLBarIcons;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuNewProject;
		private System.Windows.Forms.MenuItem mnuOpenProject;
		private System.Windows.Forms.MenuItem mnuCloseProject;
		private System.Windows.Forms.MenuItem mnuSave;
		private System.Windows.Forms.MenuItem mnuSaveProjectAs;
		private System.Windows.Forms.MenuItem mnuRecentProjects;
		private System.Windows.Forms.MenuItem mnuExport;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem mnuEdit;
		private System.Windows.Forms.MenuItem mnuCut;
		private System.Windows.Forms.MenuItem mnuCopy;
		private System.Windows.Forms.MenuItem mnuPaste;
		private System.Windows.Forms.MenuItem mnuTools;
		private System.Windows.Forms.MenuItem mnuOptions;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.MenuItem mnuWeb;
		private System.Windows.Forms.MenuItem mnuPattern;
		private System.Windows.Forms.MenuItem mnuModify;
		private System.Windows.Forms.MenuItem mnuSeperator1;
		private System.Windows.Forms.MenuItem mnuSeperator2;
		private System.Windows.Forms.MenuItem mnuSeperator3;
		private System.Windows.Forms.MenuItem mnuSeperator4;
		private System.Windows.Forms.MenuItem mnuSeperator5;
		private System.Windows.Forms.ToolBarButton tbtnOptions;
		private System.Windows.Forms.Timer tmrSplash;
		private System.Windows.Forms.MenuItem mnuTORNEVANHelp;
		private System.Windows.Forms.ImageList ilstRecentProjectIcons;
		private System.Windows.Forms.MenuItem mnuCSV;
		private System.Windows.Forms.ImageList ilstToolbarIcons;
		//private Classes & Structures
		private Project _activeProject = null;
		/// <summary>
		/// Guards MainForm_Layout so the splash hand-off runs on the first layout only.
		/// </summary>
		private bool _isLayoutCalled = false;
		private System.Globalization.CultureInfo japCulture;
		/// <summary>
		/// Created in the constructor and kept even when Open fails, so later calls read from a
		/// config that may not be open.
		/// </summary>
		private ConfigFile _objConfig = null;
		private Communication _objCommunication = null;
		/// <summary>
		/// The screen shown in the frame. Save, Cut, Copy, Paste, export and close commands all go
		/// to it. It is null before a project is open and right after PopulateControls.
		/// </summary>
		private CommonForm _activeForm = null;
		private string _projectName = string.Empty;
		/// <summary>
		/// Full path of the project file, or empty when none is open. It is the key that
		/// IsProjectExists and the recent-menu click compare against.
		/// </summary>
		private string _projectFile=string.Empty;
		private bool _hasProjectChanged = false;
		/// <summary>
		/// True while Save runs for a side-bar switch, so the old screen is closed after the
		/// prompt. UpdateRecentProjectList sets it false, so a save for new, close or exit leaves
		/// the screen open.
		/// </summary>
		private bool _isSwitching = false;
		private bool _isExit = true;
		/// <summary>
		/// Recent projects, newest first. They are read from the config in MainForm_Load and
		/// written back by UpdateRecentProjectList.
		/// </summary>
		private ArrayList _recentProjectList = null;
		private Framework.Controls.OLBar.OLBar _outlookBar = null;
		/// <summary>
		/// Program that mnuWeb_Click starts, with the web-site address as its argument.
		/// </summary>
		private string _defaultBrowser = "iexplore.exe";
		/// <summary>
		/// Public Enumerations
		/// </summary>	
		public enum SortOrder { Asc, Desc }
		private const int WM_DEVICECHANGE = 0x219; /* Device state change */
		private const int DBT_DEVICEARRIVAL = 0x8000; /* device detection*/
		private const int DBT_DEVICEREMOVECOMPLETE = 0x8004; /* device removed event*/
		private const int DBT_DEVNODES_CHANGED = 0x0007; /* removable device*/
		/// <summary>
		/// A parameterless signature that matches DeviceChanged on the screens, so
		/// NotifyDeviceChange can pass it to Invoke.
		/// </summary>
		private delegate void PassDeviceChangeNotification();

		/// <summary>
		/// Orders RecentProject entries by Date. Asc puts the oldest first; Desc and any other
		/// value put the newest first. Every item must be a RecentProject, or the cast throws.
		/// </summary>
		private class Sort:IComparer
		{
			//private Variables
			private SortOrder _type;
			//Constructors
			public Sort(SortOrder type)
			{
				_type = type;
			}
			//Methods
			public int Compare(object x, object y)
			{
				switch(_type)
				{
					case SortOrder.Asc :
						return (((RecentProject) x).Date).CompareTo(((RecentProject) y).Date);
					case SortOrder.Desc:
						return (((RecentProject) y).Date).CompareTo(((RecentProject) x).Date);
					default:
						return (((RecentProject) y).Date).CompareTo(((RecentProject)x).Date);
				}
			}
        }

		#endregion

		#region ** Main window events **
		/// <summary>
		/// Sets the culture, builds the controls, opens the config and shows the placeholder
		/// screen. It does not create the communication object; that is left to MainForm_Load.
		/// </summary>
		public MainForm()
		{
            try
            {
                // The culture is set on the thread before InitializeComponent, because the
                // ResourceManager there looks up localized values by CurrentUICulture.
                // CurrentCulture also makes dates and numbers use Japanese formatting.
                japCulture = new CultureInfo("ja-JP");
                Thread.CurrentThread.CurrentUICulture = japCulture;
                Thread.CurrentThread.CurrentCulture = japCulture;
                InitializeComponent();
                // Mono's ToolBar takes the focus on a click; a Windows toolbar leaves it on the screen's grid.
                typeof(Control).GetMethod("SetStyle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tlbActions, new object[] { ControlStyles.Selectable, false });
                AppUtil.MDIForm = this;
                AppUtil.ApplicationName = AppUtil.GetMessage("ID_MF_APPLICATION_NAME");
                _objConfig = new ConfigFile();
                // A missing or unreadable config file is logged and shown, but startup continues.
                if (!_objConfig.Open(AppUtil.ConfigFilePath))
                {
                    ErrorLog.Write(LogType.File, AppUtil.GetMessage("ERR_MF_CONFIG"));
                    MessageBox.Show(AppUtil.GetMessage("ERR_MF_CONFIG"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // With no project open, the side bar is hidden and the placeholder screen fills
                // the frame.
                fraProjectContainer.HideBar = true;
                fraProjectContainer.Frame_Form = new InitialForm(fraProjectContainer);
            }
            catch (Exception exc)
            {
                //Disables all the menus
                Disable(mnuFile); Disable(mnuEdit); Disable(mnuTools); Disable(mnuHelp); Disable(tlbActions);
                // Any startup failure leaves the four top menus and every toolbar button disabled,
                // so no command can run.
                ErrorLog.Write(LogType.File, exc);
                ErrorLog.Show(LogType.File, exc);
            }
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.stbProgramChime = new System.Windows.Forms.StatusBar();
			this.tlbActions = new System.Windows.Forms.ToolBar();
			this.tbtnNew = new System.Windows.Forms.ToolBarButton();
			this.tbtnOpen = new System.Windows.Forms.ToolBarButton();
			this.tbtnSave = new System.Windows.Forms.ToolBarButton();
			this.tbtnSeperator = new System.Windows.Forms.ToolBarButton();
			this.tbtnCut = new System.Windows.Forms.ToolBarButton();
			this.tbtnCopy = new System.Windows.Forms.ToolBarButton();
			this.tbtnPaste = new System.Windows.Forms.ToolBarButton();
			this.tbtnOptions = new System.Windows.Forms.ToolBarButton();
			this.ilstToolbarIcons = new System.Windows.Forms.ImageList(this.components);
			this.fraProjectContainer = new Framework.Controls.Frame();
			this.mainProgramChimeMenu = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuNewProject = new System.Windows.Forms.MenuItem();
			this.mnuOpenProject = new System.Windows.Forms.MenuItem();
			this.mnuCloseProject = new System.Windows.Forms.MenuItem();
			this.mnuSeperator1 = new System.Windows.Forms.MenuItem();
			this.mnuSave = new System.Windows.Forms.MenuItem();
			this.mnuSaveProjectAs = new System.Windows.Forms.MenuItem();
			this.mnuSeperator2 = new System.Windows.Forms.MenuItem();
			this.mnuRecentProjects = new System.Windows.Forms.MenuItem();
			this.mnuSeperator3 = new System.Windows.Forms.MenuItem();
			this.mnuExport = new System.Windows.Forms.MenuItem();
			this.mnuCSV = new System.Windows.Forms.MenuItem();
			this.mnuSeperator4 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.mnuEdit = new System.Windows.Forms.MenuItem();
			this.mnuCut = new System.Windows.Forms.MenuItem();
			this.mnuCopy = new System.Windows.Forms.MenuItem();
			this.mnuPaste = new System.Windows.Forms.MenuItem();
			this.mnuPattern = new System.Windows.Forms.MenuItem();
			this.mnuModify = new System.Windows.Forms.MenuItem();
			this.mnuTools = new System.Windows.Forms.MenuItem();
			this.mnuOptions = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.mnuTORNEVANHelp = new System.Windows.Forms.MenuItem();
			this.mnuSeperator5 = new System.Windows.Forms.MenuItem();
			this.mnuWeb = new System.Windows.Forms.MenuItem();
			this.mnuImageControl = new Framework.Controls.MenuImage.MenuImage(this.components);
			this.ilstMenuIcons = new System.Windows.Forms.ImageList(this.components);
			this.ilstOLBarIcons = new System.Windows.Forms.ImageList(this.components);
			this.tmrSplash = new System.Windows.Forms.Timer(this.components);
			this.ilstRecentProjectIcons = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// stbProgramChime
			// 
			this.stbProgramChime.AccessibleDescription = resources.GetString("stbProgramChime.AccessibleDescription");
			this.stbProgramChime.AccessibleName = resources.GetString("stbProgramChime.AccessibleName");
			this.stbProgramChime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("stbProgramChime.Anchor")));
			this.stbProgramChime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("stbProgramChime.BackgroundImage")));
			this.stbProgramChime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("stbProgramChime.Dock")));
			this.stbProgramChime.Enabled = ((bool)(resources.GetObject("stbProgramChime.Enabled")));
			this.stbProgramChime.Font = ((System.Drawing.Font)(resources.GetObject("stbProgramChime.Font")));
			this.stbProgramChime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("stbProgramChime.ImeMode")));
			this.stbProgramChime.Location = ((System.Drawing.Point)(resources.GetObject("stbProgramChime.Location")));
			this.stbProgramChime.Name = "stbProgramChime";
			this.stbProgramChime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("stbProgramChime.RightToLeft")));
			this.stbProgramChime.Size = ((System.Drawing.Size)(resources.GetObject("stbProgramChime.Size")));
			this.stbProgramChime.TabIndex = ((int)(resources.GetObject("stbProgramChime.TabIndex")));
			this.stbProgramChime.Text = resources.GetString("stbProgramChime.Text");
			this.stbProgramChime.Visible = ((bool)(resources.GetObject("stbProgramChime.Visible")));
			// 
			// tlbActions
			// 
			this.tlbActions.AccessibleDescription = resources.GetString("tlbActions.AccessibleDescription");
			this.tlbActions.AccessibleName = resources.GetString("tlbActions.AccessibleName");
			this.tlbActions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tlbActions.Anchor")));
			this.tlbActions.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("tlbActions.Appearance")));
			this.tlbActions.AutoSize = ((bool)(resources.GetObject("tlbActions.AutoSize")));
			this.tlbActions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tlbActions.BackgroundImage")));
			this.tlbActions.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.tbtnNew,
																						  this.tbtnOpen,
																						  this.tbtnSave,
																						  this.tbtnSeperator,
																						  this.tbtnCut,
																						  this.tbtnCopy,
																						  this.tbtnPaste,
																						  this.tbtnOptions});
			this.tlbActions.ButtonSize = ((System.Drawing.Size)(resources.GetObject("tlbActions.ButtonSize")));
			this.tlbActions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tlbActions.Dock")));
			this.tlbActions.DropDownArrows = ((bool)(resources.GetObject("tlbActions.DropDownArrows")));
			this.tlbActions.Enabled = ((bool)(resources.GetObject("tlbActions.Enabled")));
			this.tlbActions.Font = ((System.Drawing.Font)(resources.GetObject("tlbActions.Font")));
			this.tlbActions.ImageList = this.ilstToolbarIcons;
			this.tlbActions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tlbActions.ImeMode")));
			this.tlbActions.Location = ((System.Drawing.Point)(resources.GetObject("tlbActions.Location")));
			this.tlbActions.Name = "tlbActions";
			this.tlbActions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tlbActions.RightToLeft")));
			this.tlbActions.ShowToolTips = ((bool)(resources.GetObject("tlbActions.ShowToolTips")));
			this.tlbActions.Size = ((System.Drawing.Size)(resources.GetObject("tlbActions.Size")));
			this.tlbActions.TabIndex = ((int)(resources.GetObject("tlbActions.TabIndex")));
			this.tlbActions.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("tlbActions.TextAlign")));
			this.tlbActions.Visible = ((bool)(resources.GetObject("tlbActions.Visible")));
			this.tlbActions.Wrappable = ((bool)(resources.GetObject("tlbActions.Wrappable")));
			this.tlbActions.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlbActions_ButtonClick);
			// 
			// tbtnNew
			// 
			this.tbtnNew.Enabled = ((bool)(resources.GetObject("tbtnNew.Enabled")));
			this.tbtnNew.ImageIndex = ((int)(resources.GetObject("tbtnNew.ImageIndex")));
			this.tbtnNew.Text = resources.GetString("tbtnNew.Text");
			this.tbtnNew.ToolTipText = resources.GetString("tbtnNew.ToolTipText");
			this.tbtnNew.Visible = ((bool)(resources.GetObject("tbtnNew.Visible")));
			// 
			// tbtnOpen
			// 
			this.tbtnOpen.Enabled = ((bool)(resources.GetObject("tbtnOpen.Enabled")));
			this.tbtnOpen.ImageIndex = ((int)(resources.GetObject("tbtnOpen.ImageIndex")));
			this.tbtnOpen.Text = resources.GetString("tbtnOpen.Text");
			this.tbtnOpen.ToolTipText = resources.GetString("tbtnOpen.ToolTipText");
			this.tbtnOpen.Visible = ((bool)(resources.GetObject("tbtnOpen.Visible")));
			// 
			// tbtnSave
			// 
			this.tbtnSave.Enabled = ((bool)(resources.GetObject("tbtnSave.Enabled")));
			this.tbtnSave.ImageIndex = ((int)(resources.GetObject("tbtnSave.ImageIndex")));
			this.tbtnSave.Text = resources.GetString("tbtnSave.Text");
			this.tbtnSave.ToolTipText = resources.GetString("tbtnSave.ToolTipText");
			this.tbtnSave.Visible = ((bool)(resources.GetObject("tbtnSave.Visible")));
			// 
			// tbtnSeperator
			// 
			this.tbtnSeperator.Enabled = ((bool)(resources.GetObject("tbtnSeperator.Enabled")));
			this.tbtnSeperator.ImageIndex = ((int)(resources.GetObject("tbtnSeperator.ImageIndex")));
			this.tbtnSeperator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.tbtnSeperator.Text = resources.GetString("tbtnSeperator.Text");
			this.tbtnSeperator.ToolTipText = resources.GetString("tbtnSeperator.ToolTipText");
			this.tbtnSeperator.Visible = ((bool)(resources.GetObject("tbtnSeperator.Visible")));
			// 
			// tbtnCut
			// 
			this.tbtnCut.Enabled = ((bool)(resources.GetObject("tbtnCut.Enabled")));
			this.tbtnCut.ImageIndex = ((int)(resources.GetObject("tbtnCut.ImageIndex")));
			this.tbtnCut.Text = resources.GetString("tbtnCut.Text");
			this.tbtnCut.ToolTipText = resources.GetString("tbtnCut.ToolTipText");
			this.tbtnCut.Visible = ((bool)(resources.GetObject("tbtnCut.Visible")));
			// 
			// tbtnCopy
			// 
			this.tbtnCopy.Enabled = ((bool)(resources.GetObject("tbtnCopy.Enabled")));
			this.tbtnCopy.ImageIndex = ((int)(resources.GetObject("tbtnCopy.ImageIndex")));
			this.tbtnCopy.Text = resources.GetString("tbtnCopy.Text");
			this.tbtnCopy.ToolTipText = resources.GetString("tbtnCopy.ToolTipText");
			this.tbtnCopy.Visible = ((bool)(resources.GetObject("tbtnCopy.Visible")));
			// 
			// tbtnPaste
			// 
			this.tbtnPaste.Enabled = ((bool)(resources.GetObject("tbtnPaste.Enabled")));
			this.tbtnPaste.ImageIndex = ((int)(resources.GetObject("tbtnPaste.ImageIndex")));
			this.tbtnPaste.Text = resources.GetString("tbtnPaste.Text");
			this.tbtnPaste.ToolTipText = resources.GetString("tbtnPaste.ToolTipText");
			this.tbtnPaste.Visible = ((bool)(resources.GetObject("tbtnPaste.Visible")));
			// 
			// tbtnOptions
			// 
			this.tbtnOptions.Enabled = ((bool)(resources.GetObject("tbtnOptions.Enabled")));
			this.tbtnOptions.ImageIndex = ((int)(resources.GetObject("tbtnOptions.ImageIndex")));
			this.tbtnOptions.Text = resources.GetString("tbtnOptions.Text");
			this.tbtnOptions.ToolTipText = resources.GetString("tbtnOptions.ToolTipText");
			this.tbtnOptions.Visible = ((bool)(resources.GetObject("tbtnOptions.Visible")));
			// 
			// ilstToolbarIcons
			// 
			this.ilstToolbarIcons.ImageSize = ((System.Drawing.Size)(resources.GetObject("ilstToolbarIcons.ImageSize")));
			this.ilstToolbarIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilstToolbarIcons.ImageStream")));
			this.ilstToolbarIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// fraProjectContainer
			// 
			this.fraProjectContainer.AccessibleDescription = resources.GetString("fraProjectContainer.AccessibleDescription");
			this.fraProjectContainer.AccessibleName = resources.GetString("fraProjectContainer.AccessibleName");
			this.fraProjectContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fraProjectContainer.Anchor")));
			this.fraProjectContainer.AutoScroll = ((bool)(resources.GetObject("fraProjectContainer.AutoScroll")));
			this.fraProjectContainer.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("fraProjectContainer.AutoScrollMargin")));
			this.fraProjectContainer.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("fraProjectContainer.AutoScrollMinSize")));
			this.fraProjectContainer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fraProjectContainer.BackgroundImage")));
			this.fraProjectContainer.ControlPaneWitdh = 120;
			this.fraProjectContainer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fraProjectContainer.Dock")));
			this.fraProjectContainer.Enabled = ((bool)(resources.GetObject("fraProjectContainer.Enabled")));
			this.fraProjectContainer.Font = ((System.Drawing.Font)(resources.GetObject("fraProjectContainer.Font")));
			this.fraProjectContainer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fraProjectContainer.ImeMode")));
			this.fraProjectContainer.Location = ((System.Drawing.Point)(resources.GetObject("fraProjectContainer.Location")));
			this.fraProjectContainer.Name = "fraProjectContainer";
			this.fraProjectContainer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fraProjectContainer.RightToLeft")));
			this.fraProjectContainer.Size = ((System.Drawing.Size)(resources.GetObject("fraProjectContainer.Size")));
			this.fraProjectContainer.SplitterColor = System.Drawing.SystemColors.Control;
			this.fraProjectContainer.SplitterMinExtra = 0;
			this.fraProjectContainer.SplitterMinSize = 0;
			this.fraProjectContainer.SplitterWidth = 2;
			this.fraProjectContainer.TabIndex = ((int)(resources.GetObject("fraProjectContainer.TabIndex")));
			this.fraProjectContainer.TopPaneBkColor = System.Drawing.SystemColors.Control;
			this.fraProjectContainer.TopPaneHeight = 25;
			this.fraProjectContainer.Visible = ((bool)(resources.GetObject("fraProjectContainer.Visible")));
			// 
			// mainProgramChimeMenu
			// 
			this.mainProgramChimeMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.mnuFile,
																								 this.mnuEdit,
																								 this.mnuPattern,
																								 this.mnuTools,
																								 this.mnuHelp});
			this.mainProgramChimeMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mainProgramChimeMenu.RightToLeft")));
			// 
			// mnuFile
			// 
			this.mnuFile.Enabled = ((bool)(resources.GetObject("mnuFile.Enabled")));
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuNewProject,
																					this.mnuOpenProject,
																					this.mnuCloseProject,
																					this.mnuSeperator1,
																					this.mnuSave,
																					this.mnuSaveProjectAs,
																					this.mnuSeperator2,
																					this.mnuRecentProjects,
																					this.mnuSeperator3,
																					this.mnuExport,
																					this.mnuSeperator4,
																					this.mnuExit});
			this.mnuFile.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuFile.Shortcut")));
			this.mnuFile.ShowShortcut = ((bool)(resources.GetObject("mnuFile.ShowShortcut")));
			this.mnuFile.Text = resources.GetString("mnuFile.Text");
			this.mnuFile.Visible = ((bool)(resources.GetObject("mnuFile.Visible")));
			this.mnuFile.Select += new System.EventHandler(this.mnuFile_Select);
			// 
			// mnuNewProject
			// 
			this.mnuNewProject.Enabled = ((bool)(resources.GetObject("mnuNewProject.Enabled")));
			this.mnuNewProject.Index = 0;
			this.mnuImageControl.SetMenuImage(this.mnuNewProject, "0");
			this.mnuNewProject.OwnerDraw = true;
			this.mnuNewProject.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewProject.Shortcut")));
			this.mnuNewProject.ShowShortcut = ((bool)(resources.GetObject("mnuNewProject.ShowShortcut")));
			this.mnuNewProject.Text = resources.GetString("mnuNewProject.Text");
			this.mnuNewProject.Visible = ((bool)(resources.GetObject("mnuNewProject.Visible")));
			this.mnuNewProject.Click += new System.EventHandler(this.mnuNewProject_Click);
			this.mnuNewProject.Select += new System.EventHandler(this.mnuNewProject_Select);
			// 
			// mnuOpenProject
			// 
			this.mnuOpenProject.Enabled = ((bool)(resources.GetObject("mnuOpenProject.Enabled")));
			this.mnuOpenProject.Index = 1;
			this.mnuImageControl.SetMenuImage(this.mnuOpenProject, "1");
			this.mnuOpenProject.OwnerDraw = true;
			this.mnuOpenProject.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuOpenProject.Shortcut")));
			this.mnuOpenProject.ShowShortcut = ((bool)(resources.GetObject("mnuOpenProject.ShowShortcut")));
			this.mnuOpenProject.Text = resources.GetString("mnuOpenProject.Text");
			this.mnuOpenProject.Visible = ((bool)(resources.GetObject("mnuOpenProject.Visible")));
			this.mnuOpenProject.Click += new System.EventHandler(this.mnuOpenProject_Click);
			this.mnuOpenProject.Select += new System.EventHandler(this.mnuOpenProject_Select);
			// 
			// mnuCloseProject
			// 
			this.mnuCloseProject.Enabled = ((bool)(resources.GetObject("mnuCloseProject.Enabled")));
			this.mnuCloseProject.Index = 2;
			this.mnuImageControl.SetMenuImage(this.mnuCloseProject, null);
			this.mnuCloseProject.OwnerDraw = true;
			this.mnuCloseProject.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCloseProject.Shortcut")));
			this.mnuCloseProject.ShowShortcut = ((bool)(resources.GetObject("mnuCloseProject.ShowShortcut")));
			this.mnuCloseProject.Text = resources.GetString("mnuCloseProject.Text");
			this.mnuCloseProject.Visible = ((bool)(resources.GetObject("mnuCloseProject.Visible")));
			this.mnuCloseProject.Click += new System.EventHandler(this.mnuCloseProject_Click);
			this.mnuCloseProject.Select += new System.EventHandler(this.mnuCloseProject_Select);
			// 
			// mnuSeperator1
			// 
			this.mnuSeperator1.Enabled = ((bool)(resources.GetObject("mnuSeperator1.Enabled")));
			this.mnuSeperator1.Index = 3;
			this.mnuImageControl.SetMenuImage(this.mnuSeperator1, null);
			this.mnuSeperator1.OwnerDraw = true;
			this.mnuSeperator1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuSeperator1.Shortcut")));
			this.mnuSeperator1.ShowShortcut = ((bool)(resources.GetObject("mnuSeperator1.ShowShortcut")));
			this.mnuSeperator1.Text = resources.GetString("mnuSeperator1.Text");
			this.mnuSeperator1.Visible = ((bool)(resources.GetObject("mnuSeperator1.Visible")));
			// 
			// mnuSave
			// 
			this.mnuSave.Enabled = ((bool)(resources.GetObject("mnuSave.Enabled")));
			this.mnuSave.Index = 4;
			this.mnuImageControl.SetMenuImage(this.mnuSave, "2");
			this.mnuSave.OwnerDraw = true;
			this.mnuSave.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuSave.Shortcut")));
			this.mnuSave.ShowShortcut = ((bool)(resources.GetObject("mnuSave.ShowShortcut")));
			this.mnuSave.Text = resources.GetString("mnuSave.Text");
			this.mnuSave.Visible = ((bool)(resources.GetObject("mnuSave.Visible")));
			this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			this.mnuSave.Select += new System.EventHandler(this.mnuSave_Select);
			// 
			// mnuSaveProjectAs
			// 
			this.mnuSaveProjectAs.Enabled = ((bool)(resources.GetObject("mnuSaveProjectAs.Enabled")));
			this.mnuSaveProjectAs.Index = 5;
			this.mnuImageControl.SetMenuImage(this.mnuSaveProjectAs, null);
			this.mnuSaveProjectAs.OwnerDraw = true;
			this.mnuSaveProjectAs.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuSaveProjectAs.Shortcut")));
			this.mnuSaveProjectAs.ShowShortcut = ((bool)(resources.GetObject("mnuSaveProjectAs.ShowShortcut")));
			this.mnuSaveProjectAs.Text = resources.GetString("mnuSaveProjectAs.Text");
			this.mnuSaveProjectAs.Visible = ((bool)(resources.GetObject("mnuSaveProjectAs.Visible")));
			this.mnuSaveProjectAs.Click += new System.EventHandler(this.mnuSaveProjectAs_Click);
			this.mnuSaveProjectAs.Select += new System.EventHandler(this.mnuSaveProjectAs_Select);
			// 
			// mnuSeperator2
			// 
			this.mnuSeperator2.Enabled = ((bool)(resources.GetObject("mnuSeperator2.Enabled")));
			this.mnuSeperator2.Index = 6;
			this.mnuImageControl.SetMenuImage(this.mnuSeperator2, null);
			this.mnuSeperator2.OwnerDraw = true;
			this.mnuSeperator2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuSeperator2.Shortcut")));
			this.mnuSeperator2.ShowShortcut = ((bool)(resources.GetObject("mnuSeperator2.ShowShortcut")));
			this.mnuSeperator2.Text = resources.GetString("mnuSeperator2.Text");
			this.mnuSeperator2.Visible = ((bool)(resources.GetObject("mnuSeperator2.Visible")));
			// 
			// mnuRecentProjects
			// 
			this.mnuRecentProjects.Enabled = ((bool)(resources.GetObject("mnuRecentProjects.Enabled")));
            this.mnuRecentProjects.Index = 7;
			this.mnuImageControl.SetMenuImage(this.mnuRecentProjects, null);
			this.mnuRecentProjects.MergeOrder = 1;
			this.mnuRecentProjects.OwnerDraw = true;
			this.mnuRecentProjects.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuRecentProjects.Shortcut")));
			this.mnuRecentProjects.ShowShortcut = ((bool)(resources.GetObject("mnuRecentProjects.ShowShortcut")));
			this.mnuRecentProjects.Text = resources.GetString("mnuRecentProjects.Text");
			this.mnuRecentProjects.Visible = ((bool)(resources.GetObject("mnuRecentProjects.Visible")));
			this.mnuRecentProjects.Select += new System.EventHandler(this.mnuRecentProjects_Select);
			// 
			// mnuSeperator3
			// 
			this.mnuSeperator3.Enabled = ((bool)(resources.GetObject("mnuSeperator3.Enabled")));
			this.mnuSeperator3.Index = 8;
			this.mnuImageControl.SetMenuImage(this.mnuSeperator3, null);
			this.mnuSeperator3.OwnerDraw = true;
			this.mnuSeperator3.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuSeperator3.Shortcut")));
			this.mnuSeperator3.ShowShortcut = ((bool)(resources.GetObject("mnuSeperator3.ShowShortcut")));
			this.mnuSeperator3.Text = resources.GetString("mnuSeperator3.Text");
			this.mnuSeperator3.Visible = ((bool)(resources.GetObject("mnuSeperator3.Visible")));
			// 
			// mnuExport
			// 
			this.mnuExport.Enabled = ((bool)(resources.GetObject("mnuExport.Enabled")));
			this.mnuExport.Index = 9;
			this.mnuImageControl.SetMenuImage(this.mnuExport, null);
			this.mnuExport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuCSV});
			this.mnuExport.OwnerDraw = true;
			this.mnuExport.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuExport.Shortcut")));
			this.mnuExport.ShowShortcut = ((bool)(resources.GetObject("mnuExport.ShowShortcut")));
			this.mnuExport.Text = resources.GetString("mnuExport.Text");
			this.mnuExport.Visible = ((bool)(resources.GetObject("mnuExport.Visible")));
			// 
			// mnuCSV
			// 
			this.mnuCSV.Enabled = ((bool)(resources.GetObject("mnuCSV.Enabled")));
			this.mnuCSV.Index = 0;
			this.mnuImageControl.SetMenuImage(this.mnuCSV, null);
			this.mnuCSV.OwnerDraw = true;
			this.mnuCSV.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCSV.Shortcut")));
			this.mnuCSV.ShowShortcut = ((bool)(resources.GetObject("mnuCSV.ShowShortcut")));
			this.mnuCSV.Text = resources.GetString("mnuCSV.Text");
			this.mnuCSV.Visible = ((bool)(resources.GetObject("mnuCSV.Visible")));
			this.mnuCSV.Click += new System.EventHandler(this.mnuCSV_Click);
			// 
			// mnuSeperator4
			// 
			this.mnuSeperator4.Enabled = ((bool)(resources.GetObject("mnuSeperator4.Enabled")));
			this.mnuSeperator4.Index = 10;
			this.mnuImageControl.SetMenuImage(this.mnuSeperator4, null);
			this.mnuSeperator4.OwnerDraw = true;
			this.mnuSeperator4.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuSeperator4.Shortcut")));
			this.mnuSeperator4.ShowShortcut = ((bool)(resources.GetObject("mnuSeperator4.ShowShortcut")));
			this.mnuSeperator4.Text = resources.GetString("mnuSeperator4.Text");
			this.mnuSeperator4.Visible = ((bool)(resources.GetObject("mnuSeperator4.Visible")));
			// 
			// mnuExit
			// 
			this.mnuExit.Enabled = ((bool)(resources.GetObject("mnuExit.Enabled")));
			this.mnuExit.Index = 11;
			this.mnuImageControl.SetMenuImage(this.mnuExit, null);
			this.mnuExit.OwnerDraw = true;
			this.mnuExit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuExit.Shortcut")));
			this.mnuExit.ShowShortcut = ((bool)(resources.GetObject("mnuExit.ShowShortcut")));
			this.mnuExit.Text = resources.GetString("mnuExit.Text");
			this.mnuExit.Visible = ((bool)(resources.GetObject("mnuExit.Visible")));
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			this.mnuExit.Select += new System.EventHandler(this.mnuExit_Select);
			// 
			// mnuEdit
			// 
			this.mnuEdit.Enabled = ((bool)(resources.GetObject("mnuEdit.Enabled")));
			this.mnuEdit.Index = 1;
			this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuCut,
																					this.mnuCopy,
																					this.mnuPaste});
			this.mnuEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuEdit.Shortcut")));
			this.mnuEdit.ShowShortcut = ((bool)(resources.GetObject("mnuEdit.ShowShortcut")));
			this.mnuEdit.Text = resources.GetString("mnuEdit.Text");
			this.mnuEdit.Visible = ((bool)(resources.GetObject("mnuEdit.Visible")));
			this.mnuEdit.Popup += new System.EventHandler(this.mnuEdit_Popup);
			this.mnuEdit.Select += new System.EventHandler(this.mnuEdit_Select);
			// 
			// mnuCut
			// 
			this.mnuCut.Enabled = ((bool)(resources.GetObject("mnuCut.Enabled")));
			this.mnuCut.Index = 0;
			this.mnuImageControl.SetMenuImage(this.mnuCut, "3");
			this.mnuCut.OwnerDraw = true;
			this.mnuCut.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCut.Shortcut")));
			this.mnuCut.ShowShortcut = ((bool)(resources.GetObject("mnuCut.ShowShortcut")));
			this.mnuCut.Text = resources.GetString("mnuCut.Text");
			this.mnuCut.Visible = ((bool)(resources.GetObject("mnuCut.Visible")));
			this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
			this.mnuCut.Select += new System.EventHandler(this.mnuCut_Select);
			// 
			// mnuCopy
			// 
			this.mnuCopy.Enabled = ((bool)(resources.GetObject("mnuCopy.Enabled")));
			this.mnuCopy.Index = 1;
			this.mnuImageControl.SetMenuImage(this.mnuCopy, "4");
			this.mnuCopy.OwnerDraw = true;
			this.mnuCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuCopy.Shortcut")));
			this.mnuCopy.ShowShortcut = ((bool)(resources.GetObject("mnuCopy.ShowShortcut")));
			this.mnuCopy.Text = resources.GetString("mnuCopy.Text");
			this.mnuCopy.Visible = ((bool)(resources.GetObject("mnuCopy.Visible")));
			this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
			this.mnuCopy.Select += new System.EventHandler(this.mnuCopy_Select);
			// 
			// mnuPaste
			// 
			this.mnuPaste.Enabled = ((bool)(resources.GetObject("mnuPaste.Enabled")));
			this.mnuPaste.Index = 2;
			this.mnuImageControl.SetMenuImage(this.mnuPaste, "5");
			this.mnuPaste.OwnerDraw = true;
			this.mnuPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuPaste.Shortcut")));
			this.mnuPaste.ShowShortcut = ((bool)(resources.GetObject("mnuPaste.ShowShortcut")));
			this.mnuPaste.Text = resources.GetString("mnuPaste.Text");
			this.mnuPaste.Visible = ((bool)(resources.GetObject("mnuPaste.Visible")));
			this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
			this.mnuPaste.Select += new System.EventHandler(this.mnuPaste_Select);
			// 
			// mnuPattern
			// 
			this.mnuPattern.Enabled = ((bool)(resources.GetObject("mnuPattern.Enabled")));
			this.mnuPattern.Index = 2;
			this.mnuPattern.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnuModify});
			this.mnuPattern.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuPattern.Shortcut")));
			this.mnuPattern.ShowShortcut = ((bool)(resources.GetObject("mnuPattern.ShowShortcut")));
			this.mnuPattern.Text = resources.GetString("mnuPattern.Text");
			this.mnuPattern.Visible = ((bool)(resources.GetObject("mnuPattern.Visible")));
			this.mnuPattern.Select += new System.EventHandler(this.mnuPattern_Select);
			// 
			// mnuModify
			// 
			this.mnuModify.Enabled = ((bool)(resources.GetObject("mnuModify.Enabled")));
			this.mnuModify.Index = 0;
			this.mnuImageControl.SetMenuImage(this.mnuModify, null);
			this.mnuModify.OwnerDraw = true;
			this.mnuModify.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuModify.Shortcut")));
			this.mnuModify.ShowShortcut = ((bool)(resources.GetObject("mnuModify.ShowShortcut")));
			this.mnuModify.Text = resources.GetString("mnuModify.Text");
			this.mnuModify.Visible = ((bool)(resources.GetObject("mnuModify.Visible")));
			this.mnuModify.Click += new System.EventHandler(this.mnuModify_Click);
			this.mnuModify.Select += new System.EventHandler(this.mnuModify_Select);
			// 
			// mnuTools
			// 
			this.mnuTools.Enabled = ((bool)(resources.GetObject("mnuTools.Enabled")));
			this.mnuTools.Index = 3;
			this.mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuOptions});
			this.mnuTools.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuTools.Shortcut")));
			this.mnuTools.ShowShortcut = ((bool)(resources.GetObject("mnuTools.ShowShortcut")));
			this.mnuTools.Text = resources.GetString("mnuTools.Text");
			this.mnuTools.Visible = ((bool)(resources.GetObject("mnuTools.Visible")));
			this.mnuTools.Select += new System.EventHandler(this.mnuTools_Select);
			// 
			// mnuOptions
			// 
			this.mnuOptions.Enabled = ((bool)(resources.GetObject("mnuOptions.Enabled")));
			this.mnuOptions.Index = 0;
			this.mnuImageControl.SetMenuImage(this.mnuOptions, "7");
			this.mnuOptions.OwnerDraw = true;
			this.mnuOptions.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuOptions.Shortcut")));
			this.mnuOptions.ShowShortcut = ((bool)(resources.GetObject("mnuOptions.ShowShortcut")));
			this.mnuOptions.Text = resources.GetString("mnuOptions.Text");
			this.mnuOptions.Visible = ((bool)(resources.GetObject("mnuOptions.Visible")));
			this.mnuOptions.Click += new System.EventHandler(this.mnuOptions_Click);
			this.mnuOptions.Select += new System.EventHandler(this.mnuOptions_Select);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Enabled = ((bool)(resources.GetObject("mnuHelp.Enabled")));
			this.mnuHelp.Index = 4;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuAbout,
																					this.mnuTORNEVANHelp,
																					this.mnuSeperator5,
																					this.mnuWeb});
			this.mnuHelp.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuHelp.Shortcut")));
			this.mnuHelp.ShowShortcut = ((bool)(resources.GetObject("mnuHelp.ShowShortcut")));
			this.mnuHelp.Text = resources.GetString("mnuHelp.Text");
			this.mnuHelp.Visible = ((bool)(resources.GetObject("mnuHelp.Visible")));
			this.mnuHelp.Select += new System.EventHandler(this.mnuHelp_Select);
			// 
			// mnuAbout
			// 
			this.mnuAbout.Enabled = ((bool)(resources.GetObject("mnuAbout.Enabled")));
			this.mnuAbout.Index = 0;
			this.mnuImageControl.SetMenuImage(this.mnuAbout, null);
			this.mnuAbout.OwnerDraw = true;
			this.mnuAbout.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuAbout.Shortcut")));
			this.mnuAbout.ShowShortcut = ((bool)(resources.GetObject("mnuAbout.ShowShortcut")));
			this.mnuAbout.Text = resources.GetString("mnuAbout.Text");
			this.mnuAbout.Visible = ((bool)(resources.GetObject("mnuAbout.Visible")));
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			this.mnuAbout.Select += new System.EventHandler(this.mnuAbout_Select);
			// 
			// mnuTORNEVANHelp
			// 
			this.mnuTORNEVANHelp.Enabled = ((bool)(resources.GetObject("mnuTORNEVANHelp.Enabled")));
			this.mnuTORNEVANHelp.Index = 1;
			this.mnuImageControl.SetMenuImage(this.mnuTORNEVANHelp, null);
			this.mnuTORNEVANHelp.OwnerDraw = true;
			this.mnuTORNEVANHelp.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuTORNEVANHelp.Shortcut")));
			this.mnuTORNEVANHelp.ShowShortcut = ((bool)(resources.GetObject("mnuTORNEVANHelp.ShowShortcut")));
			this.mnuTORNEVANHelp.Text = resources.GetString("mnuTORNEVANHelp.Text");
			this.mnuTORNEVANHelp.Visible = ((bool)(resources.GetObject("mnuTORNEVANHelp.Visible")));
			this.mnuTORNEVANHelp.Click += new System.EventHandler(this.mnuTORNEVANHelp_Click);
			this.mnuTORNEVANHelp.Select += new System.EventHandler(this.mnuTORNEVANHelp_Select);
			// 
			// mnuSeperator5
			// 
			this.mnuSeperator5.Enabled = ((bool)(resources.GetObject("mnuSeperator5.Enabled")));
			this.mnuSeperator5.Index = 2;
			this.mnuImageControl.SetMenuImage(this.mnuSeperator5, null);
			this.mnuSeperator5.OwnerDraw = true;
			this.mnuSeperator5.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuSeperator5.Shortcut")));
			this.mnuSeperator5.ShowShortcut = ((bool)(resources.GetObject("mnuSeperator5.ShowShortcut")));
			this.mnuSeperator5.Text = resources.GetString("mnuSeperator5.Text");
			this.mnuSeperator5.Visible = ((bool)(resources.GetObject("mnuSeperator5.Visible")));
			// 
			// mnuWeb
			// 
			this.mnuWeb.Enabled = ((bool)(resources.GetObject("mnuWeb.Enabled")));
			this.mnuWeb.Index = 3;
			this.mnuImageControl.SetMenuImage(this.mnuWeb, null);
			this.mnuWeb.OwnerDraw = true;
			this.mnuWeb.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuWeb.Shortcut")));
			this.mnuWeb.ShowShortcut = ((bool)(resources.GetObject("mnuWeb.ShowShortcut")));
			this.mnuWeb.Text = resources.GetString("mnuWeb.Text");
			this.mnuWeb.Visible = ((bool)(resources.GetObject("mnuWeb.Visible")));
			this.mnuWeb.Click += new System.EventHandler(this.mnuWeb_Click);
			this.mnuWeb.Select += new System.EventHandler(this.mnuWeb_Select);
			// 
			// mnuImageControl
			// 
			this.mnuImageControl.ImageList = this.ilstMenuIcons;
			// 
			// ilstMenuIcons
			// 
			this.ilstMenuIcons.ImageSize = ((System.Drawing.Size)(resources.GetObject("ilstMenuIcons.ImageSize")));
			this.ilstMenuIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilstMenuIcons.ImageStream")));
			this.ilstMenuIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ilstOLBarIcons
			// 
			this.ilstOLBarIcons.ImageSize = ((System.Drawing.Size)(resources.GetObject("ilstOLBarIcons.ImageSize")));
			this.ilstOLBarIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilstOLBarIcons.ImageStream")));
			this.ilstOLBarIcons.TransparentColor = System.Drawing.Color.Fuchsia;
			// 
			// ilstRecentProjectIcons
			// 
			this.ilstRecentProjectIcons.ImageSize = ((System.Drawing.Size)(resources.GetObject("ilstRecentProjectIcons.ImageSize")));
			this.ilstRecentProjectIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilstRecentProjectIcons.ImageStream")));
			this.ilstRecentProjectIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// MainForm
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.fraProjectContainer);
			this.Controls.Add(this.tlbActions);
			this.Controls.Add(this.stbProgramChime);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.IsMdiContainer = true;
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.Menu = this.mainProgramChimeMenu;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "MainForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.MainForm_Layout);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Runs after the constructor: applies config settings, loads the recent list, then starts
		/// device communication.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
            try
            {
                // Hides the Help menu's separator and the web-site item, at positions 2 and 3 as
                // added in InitializeComponent.
                mnuHelp.MenuItems[2].Visible = false;
                mnuHelp.MenuItems[3].Visible = false;
                ErrorLog.ApplicationName = AppUtil.ApplicationName;
                // Logging to file follows the switch in the config.
                ErrorLog.HasLog = _objConfig.GetEnableLog();
                _recentProjectList = GetConfig().GetRecentProjects();
                // No project is open yet, so this sets the plain title and turns the project
                // commands off.
                SetControls();
                StatusBar.Text = AppUtil.GetMessage("ID_INIT_COM");
                string strError = string.Empty;
                _objCommunication = new Communication();
              
                // A failed initialization is shown in a message box, but the form stays usable.
                long lResult = _objCommunication.Initialize(GetConfig().GetEnableLog(), ref strError);
                this.Activate();
                if (lResult != Communication.JCCP_SUCCESS)
                {
                    StatusBar.Text = strError;
                    MessageBox.Show(strError, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                }
            }
            catch (Exception exc)
            {
                ErrorLog.Write(LogType.File, exc);
                ErrorLog.Show(LogType.File, exc);
            }
            finally
            {
                // Runs in every case, so the status bar ends on the ready text even after an
                // initialization error.
                StatusBar.Text = AppUtil.GetMessage("ID_READY");
            } 
		}
		#region outlook bar
		/// <summary>
		/// Handles a side-bar click. The item index, which PopulateControls fixes, chooses which
		/// screen is built into the frame. It returns true only when the switch happened. It
		/// returns false when the form is hidden, the save prompt is cancelled, the screen's save
		/// fails, the index is outside 0 to 7, or an exception occurs.
		/// </summary>
		private bool OutlookBar_ItemClicked(object sender, ItemClicked_EventArgs e)
		{
			bool retValue = false;
			try
			{
				if (this.Visible)
				{
					Cursor.Current= System.Windows.Forms.Cursors.WaitCursor;
					// Makes Save close the current screen once its prompt is answered.
					_isSwitching = true;
					switch (e.Item.Index)
					{
						case 0:
						{
							//Settings
							if (retValue = IsSwitching())
							{
								// Reached only when Save allowed leaving the old screen; the new
								// screen then receives all menu and toolbar commands.
								_activeForm = new Settings(fraProjectContainer);
								fraProjectContainer.Frame_Form = _activeForm;
							}
							break;
						}
						case 1:
						{
							//C/M Play List Creation
							if (retValue = IsSwitching())
							{
								_activeForm = new CMPlayListCreation(fraProjectContainer);
								fraProjectContainer.Frame_Form = _activeForm;
							}
							break;
						}
						case 2:
						{
							//BGM Play List Creation
							if (retValue = IsSwitching())
							{
								_activeForm = new BGMPlayListCreation(fraProjectContainer);
								fraProjectContainer.Frame_Form = _activeForm;
							}
							break;
						}
						case 3:
						{
							//External Control
							if (retValue = IsSwitching())
							{
								_activeForm = new ExternalControl(fraProjectContainer);
								fraProjectContainer.Frame_Form = _activeForm;
							}
							break;
						}
						case 4:
						{
							//Device Access
							if (retValue = IsSwitching())
							{
								_activeForm = new DeviceAccess(fraProjectContainer);
								fraProjectContainer.Frame_Form = _activeForm;
							}
							break;
						}
						case 5:
						{
							//Voice File Edit
							if (retValue = IsSwitching())
							{
								_activeForm = new VoiceFileEdit(fraProjectContainer);
								fraProjectContainer.Frame_Form = _activeForm;
							}
							break;
						}
						case 6:
						{
							//Original C/M
							if (retValue = IsSwitching())
							{
								_activeForm = new OriginalCM(fraProjectContainer);
								fraProjectContainer.Frame_Form = _activeForm;
							}
							break;
						}
						case 7:
						{
							//Original BGM
							if (retValue = IsSwitching())
							{
								_activeForm = new OriginalBGM(fraProjectContainer);
								fraProjectContainer.Frame_Form = _activeForm;
							}
							break;
						}
					}
				}
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				Cursor.Current= System.Windows.Forms.Cursors.Default;
			}
			return retValue;
		}
		#endregion	

		#region ** Member Methods **

		/// <summary>
		/// Returns Save's verdict, and true lets the caller replace the screen. Whether Save also
		/// closes the screen depends on _isSwitching, which the caller sets.
		/// </summary>
		private bool IsSwitching()
		{
			return Save();
		}

		/// <summary>
		/// Create a new Project.
		/// </summary>
		public void CreateProject(string projectName, string type,string path)
		{
			// Builds the project file path, creates the project on disk through
			// PADA300Project.Create and, on success, makes it active and fills the side bar. Only
			// the PA-DA300 type is handled; any other type changes only the name and path fields.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				StatusBar.Text = AppUtil.GetMessage("ID_MF_FILE_NEW");
				_projectName = projectName;
				// For example, path /work and name Show give /work/Show/Show followed by the
				// extension text from ID_MF_PROJECT_EXTN.
				_projectFile = path + @"/" + projectName + @"/" + projectName + AppUtil.GetMessage("ID_MF_PROJECT_EXTN");
				switch (type)
				{
					case "PA-DA300"://Name of project file should with PA-DA300 Project type
						{
							PADA300Project newProject = new PADA300Project();
							bool retValue = false;
							try 
							{
								retValue = newProject.Create(projectName,path,_objConfig.GetFolderSettings().DefaultDir);
							}
							catch (PathTooLongException e)
							{
								// A too-long path goes up to the caller. Any other failure in
								// Create becomes a false result and an error message.
								throw e;
							}
							catch (System.Exception)
							{
								retValue = false;
							}
							if (retValue)
							{
								ActiveProject	= newProject;
								PopulateControls();
								// A new project counts as changed, so closing it writes the
								// project file first.
								HasProjectChanged = true;
								SetControls();
							}
							else
							{
								ErrorLog.Write(LogType.File, AppUtil.GetMessage("ERR_MF_CREATE_PROJECT"));
								MessageBox.Show(AppUtil.GetMessage("ERR_MF_CREATE_PROJECT"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							break;
						}
				}
			}
			catch (PathTooLongException pathExcep)
			{
				// Rethrown past the general handler so the caller sees it. The finally block still
				// clears the status bar and resets the cursor.
				throw pathExcep;
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				ClearStatusbar();
				Cursor.Current= System.Windows.Forms.Cursors.Default;
			}
		}
		/// <summary>
		/// Open a Project
		/// </summary>
		public void LoadProject(string projectFileName)
		{
			// Reads the root Project element for its name and Model attributes, opens the file
			// through the matching project class and makes it active. Any exception, including a
			// missing attribute or malformed XML, is logged and reported as a read error.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				//save project to recentproject list..
				if (!UpdateRecentProjectList())
					return;
				// Reached only after the current screen was saved and the current project
				// recorded. If the user cancels that step the method returns early, but the
				// finally block still restores the status text and cursor.
				StatusBar.Text = AppUtil.GetMessage("ID_MF_FILE_OPEN");
				if (File.Exists(projectFileName))
				{
					string projectType = string.Empty;
					#region ** Get the project type of the project file being loaded **
					XmlDocument doc = new XmlDocument();
					// With no resolver, loading the file fetches no external DTDs or entities.
					doc.XmlResolver = null;
					doc.Load(projectFileName);
					XmlNode nodeProject = doc.SelectSingleNode("Project");
					if (nodeProject != null)
					{
						// The name is taken before opening, so SetControls puts it in the title
						// even when Open fails or the Model is not matched.
						_projectName = nodeProject.Attributes["name"].Value;
						projectType = nodeProject.Attributes["Model"].Value;
						#endregion
						switch (projectType)
						{
							#region ** PA-DA300 Project Type **
							case "PA-DA300":
								{
									PADA300Project newProject = new PADA300Project();
									if (newProject.Open(projectFileName))
									{
										_projectFile = projectFileName;
										ActiveProject = newProject;
										PopulateControls();
										// A freshly opened project starts as unchanged.
										HasProjectChanged = false;
									}
									else
									{
										ErrorLog.Write(LogType.File, AppUtil.GetMessage("ERR_MF_OPEN_PROJECT"));
										MessageBox.Show(AppUtil.GetMessage("ERR_MF_OPEN_PROJECT"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
									break;
								}
								#endregion
						}
						// Runs whether or not Open succeeded or the Model matched a case.
						SetControls();
					}
					else
					{
						ErrorLog.Write(LogType.File, AppUtil.GetMessage("ERR_MF_OPEN_PROJECT1"));
						MessageBox.Show(AppUtil.GetMessage("ERR_MF_OPEN_PROJECT1"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					ErrorLog.Write(LogType.File, AppUtil.GetMessage("ERR_MF_OPEN_PROJECT2"));
					MessageBox.Show(AppUtil.GetMessage("ERR_MF_OPEN_PROJECT2"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
              MessageBox.Show(AppUtil.GetMessage("PRJFILE_READ_ERR"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
				Cursor.Current= System.Windows.Forms.Cursors.Default;
			}
		}
		/// <summary>
		/// Arrange the Application elements on form load.
		/// </summary>
		public void PopulateControls()
		{
			//Ouylook Bar
			_outlookBar = new Framework.Controls.OLBar.OLBar();
			// Default Images
			_outlookBar.ImageList = this.ilstOLBarIcons;
			// Events
			_outlookBar.ItemClicked += new Framework.Controls.OLBar.ItemClickedEventHandler(OutlookBar_ItemClicked);
			// Builds a new side bar for the open project. It has eight items, each using the image
			// with the same index in ilstOLBarIcons, and their order must match the cases in
			// OutlookBar_ItemClicked. Adding or reordering items needs the same change there.
			Bar olbarBar = null;
			olbarBar = _outlookBar.Bars.Add(AppUtil.GetMessage("ID_MF_BAR1"));
			olbarBar.ItemsStyle = Framework.Controls.OLBar.ItemsStyle.LargeIcons;
			olbarBar.Items.Add(AppUtil.GetMessage ("ID_MF_BAR1_ITEM1"),0);
			olbarBar.Items.Add(AppUtil.GetMessage ("ID_MF_BAR1_ITEM2"),1);
			olbarBar.Items.Add(AppUtil.GetMessage ("ID_MF_BAR1_ITEM3"),2);
			olbarBar.Items.Add(AppUtil.GetMessage ("ID_MF_BAR1_ITEM4"),3);
			olbarBar.Items.Add(AppUtil.GetMessage ("ID_MF_BAR1_ITEM5"),4);
			olbarBar.Items.Add(AppUtil.GetMessage ("ID_MF_BAR1_ITEM6"),5);
			olbarBar.Items.Add(AppUtil.GetMessage ("ID_MF_BAR1_ITEM7"),6);
			olbarBar.Items.Add(AppUtil.GetMessage ("ID_MF_BAR1_ITEM8"),7);
			this.fraProjectContainer.Frame_BarControl = _outlookBar;
			this.fraProjectContainer.HideBar = false;
			// Cleared before the first item is selected, so Save has no screen from the previous
			// project to prompt about.
			_activeForm = null;
			_outlookBar.Select(0);
		}
		/// <summary>
		/// To enable/disable OutLook bar
		/// </summary>
		public void	EnableOLBar(bool Enable)
		{
			// Does nothing until a project has built the side bar.
			if (_outlookBar != null)
				_outlookBar.Enabled = Enable;
		}

		/// <summary>
		/// Set the state of the Menus.
		/// </summary>
		private void SetControls()
		{
			// The title is the application name, followed by " - " and the project name when one
			// is set.
			if (_projectName.Length > 0)
			{
				this.Text = AppUtil.ApplicationName + " - " + _projectName;
			}
			else
			{
				this.Text = AppUtil.ApplicationName;
			}
			if (ActiveProject != null)
			{
				this.DisableControls(false);
				// Paste stays off after the other project commands are enabled, until
				// EnablePasteMenu turns it on.
				Disable(tbtnPaste);
			}
			else
			{
				this.DisableControls(true);
			}

		}
		/// <summary>
		/// disable controls for active project ..
		/// </summary>
		public void DisableControls(bool isDisable)
		{
			// true turns off the project commands. New, Open, Recent and Exit keep their current
			// state.
			if (isDisable)
			{
				Disable(mnuCloseProject);
				Disable(mnuSave);
				Disable(mnuSaveProjectAs);
				DisableChildMenu(mnuEdit);
				Disable(tbtnSave);
				Disable(tbtnCut);
				Disable(tbtnCopy);
				Disable(tbtnPaste);
				Disable(tbtnSeperator);
			}
			else
			{
				EnableChildMenu(mnuFile);
				// Every File item is enabled, then the export submenu items are turned off again,
				// so CSV export stays off until IsExportCSV(true).
				DisableChildMenu(mnuExport);
				EnableChildMenu(mnuEdit);
				Enable(tbtnSave);
				Enable(tbtnCut);
				Enable(tbtnCopy);
				Enable(tbtnPaste);
				Enable(tbtnSeperator);
			}
		}
		#region get methods...
		/// <summary>
		/// Return the common Configurations..
		/// </summary>
		/// <returns></returns>
		public ConfigFile GetConfig()
		{
			return _objConfig;
		}
		/// <summary>
		/// Return the Communication class object.
		/// </summary>
		/// <returns></returns>
		public Communication GetCommunication()
		{
			return _objCommunication;
		}
		/// <summary>
		/// Return the actively open project.
		/// </summary>
		/// <returns></returns>
		public Project GetActiveProject()
		{
			return ActiveProject;
		}
		#endregion

		#endregion

		#region *** Toohbar & menu events ***
		/// <summary>
		/// Layout fires many times, so the flag makes the splash hand-off happen once, on the first
		/// layout.
		/// </summary>
		private void MainForm_Layout(object sender, LayoutEventArgs e)
		{
			try
			{
				if (!_isLayoutCalled)
				{
					_isLayoutCalled = true;
					if (SplashScreen.SplashForm != null) SplashScreen.SplashForm.Owner = this;
					this.Activate();
					SplashScreen.CloseForm();
					tmrSplash.Start();
				}
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
		}
		/// <summary>
		/// Save any controls data if dirty..
		/// </summary>
		private bool Save()
		{
			// Cancel returns false. After Yes, a failed _activeForm.Save() also returns false and
			// leaves the screen open.
			bool retValue = true;
			// With no open screen there is nothing to ask, and the result is true.
			if (_activeForm != null)
			{
				if (_activeForm.IsDirty())
				{
					DialogResult dlgResult = MessageBox.Show(AppUtil.GetMessage("ERR_MF_SAVE"), AppUtil.ApplicationName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
					Cursor.Current = Cursors.WaitCursor;
					if (dlgResult == DialogResult.Yes)
					{
						if (_activeForm.Save())
						{
							// Only a side-bar switch closes the screen here. For new, close and
							// exit the screen stays open, and close and exit close it themselves
							// afterwards.
							if (_isSwitching) _activeForm.FormClose();
						}
						else
						{
							retValue = false;
						}
					}
					else if (dlgResult == DialogResult.No)
					{
						//don't save
						if (_isSwitching) _activeForm.FormClose();
					}
					//Cancel
					else if (dlgResult == DialogResult.Cancel)
					{
						retValue = false;
					}
				}
				else
				{
					Cursor.Current = Cursors.WaitCursor;
					if (_isSwitching) _activeForm.FormClose();
				}
				Cursor.Current = Cursors.Default;
			}
			return retValue;
		}
		/// <summary>
		/// Matches the clicked button against each field. New and Open work like their File menu
		/// handlers.
		/// </summary>
		private void tlbActions_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try
			{
				//New Project
				if (e.Button == this.tbtnNew)
				{
					// Saves the screen and records the current project first; a cancel there stops
					// the New dialog from opening.
					if(!UpdateRecentProjectList())
						return;
					NewProject newPrjDialog = new NewProject();
					newPrjDialog.ShowDialog(this);
				}
					//Open Project
				else if (e.Button == this.tbtnOpen)
				{
					OpenFileDialog openPrjDialog = new OpenFileDialog();
					// The dialog starts in the working folder from the settings. RestoreDirectory
					// puts the process's current directory back afterwards.
					openPrjDialog.InitialDirectory = AppUtil.GetFolderSettings().DA300WorkingDir;
					openPrjDialog.RestoreDirectory = true;					
					openPrjDialog.Filter = AppUtil.GetMessage("ID_MF_PROJECT_FILTER");
					openPrjDialog.Title = AppUtil.GetMessage("ID_MF_OPEN_PROJECT_TITLE");
					
					DialogResult dlgResult = openPrjDialog.ShowDialog(this);
					if (dlgResult == DialogResult.OK)
					{
						LoadProject(openPrjDialog.FileName);
					}
				}
					//Save
				else if (e.Button == this.tbtnSave)
				{
					if (_activeForm != null) _activeForm.Save();
				}
					//Cut
				else if (e.Button == this.tbtnCut)
				{
					_activeForm.Cut();
				}
					//Copy 
				else if (e.Button == this.tbtnCopy)
				{
					_activeForm.Copy();
				}
					//Paste
				else if (e.Button == this.tbtnPaste)
				{
					_activeForm.Paste();
				}
					//Options
				else if (e.Button == this.tbtnOptions)
				{
					Options optionsDialog = new Options();
					optionsDialog.ShowDialog(this);
				}
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		#endregion

		#region  *** menu click events ***

		private void mnuOptions_Click(object sender, System.EventArgs e)
		{
			try
			{
				Options optionsDialog = new Options();
				optionsDialog.ShowDialog(this);
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}

		//Export to CSV file
		private void mnuCSV_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The active screen writes the CSV itself.
				_activeForm.ExportToCSV();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		#region ** Pattern **
		//modify selected C/M in "Pattern Table"
		private void mnuModify_Click(object sender, System.EventArgs e)
		{
			try
			{
				_activeForm.Modify();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		//insert C/M in "Pattern Table"
		private void mnuInsert_Click(object sender, System.EventArgs e)
		{
			try
			{
				_activeForm.Insert();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		//delete selected C/M in "Pattern Table"
		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				_activeForm.Delete();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}

		#endregion

		#region	** Edit **
		//Paste command to OCM table
		private void mnuPaste_Click(object sender, System.EventArgs e)
		{
			try
			{
				_activeForm.Paste();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		//Copy command to OCM table
		private void mnuCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				_activeForm.Copy();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		//Cut command to OCM table
		private void mnuCut_Click(object sender, System.EventArgs e)
		{
			try
			{
				_activeForm.Cut();
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		#endregion
		#region ** File **
		//save project as
		private void mnuSaveProjectAs_Click(object sender, System.EventArgs e)
		{
			try
			{
				StatusBar.Text = AppUtil.GetMessage("MSG_OCM_SAVING");
				//Before save active form data..
				if (_activeForm != null)
				{
					// If the screen cannot save, the Save As dialog is not shown; the finally
					// block still resets the status text.
					if (!_activeForm.Save())
						return;
				}
				StatusBar.Text = AppUtil.GetMessage("ID_MF_FILE_SAVE_AS");
				SaveProject projectDialog = new SaveProject();
				projectDialog.ShowDialog(this);
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		//save project
		private void mnuSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (_activeForm != null)
				{
					_activeForm.Save();
				}
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		/// <summary>
		/// Exit order: save and record the recent list, then, if connected, let the screen prepare
		/// and disconnect the device. After that it closes the screen, shuts communication down and
		/// ends the process.
		/// </summary>
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				if (!UpdateRecentProjectList())
					return;
				//Disconnect from device if connected.
				if(_objCommunication.IsConnected())
				{
					string msg = "";
					StatusBar.Text = AppUtil.GetMessage ("ID_DISCONNECT_COM");
					// The screen gets a chance to act before the connection drops.
					if (_activeForm != null) _activeForm.BeforeDisconnect();
					//Disconnect control is clicked.
					if(Communication.JCCP_SUCCESS!=_objCommunication.Disconnect(ref msg))
					{
						// A failed disconnect is only shown in the status bar, and the exit
						// continues.
						StatusBar.Text = msg;
					}
				}
				if (_activeForm != null) _activeForm.FormClose();
				_objCommunication.Finish();
				
                // Ends the process with exit code 0.
                System.Environment.Exit(0);
				_isExit = true;
           	}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		#region ** Help **
		//Application About dialog
		private void mnuAbout_Click(object sender, System.EventArgs e)
		{

			StatusBar.Text = AppUtil.GetMessage("ID_READY");
			About aboutDialog = new About();
			aboutDialog.ShowDialog(this);
		}
		//Application help dialog
		private void mnuTORNEVANHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// If the help file is missing, nothing opens and no message is shown.
				if(File.Exists(AppUtil.HelpFilePath))
				{
					// The path is quoted so a folder name with spaces reaches xdg-open as a single
					// argument.
					Process.Start("xdg-open", "\"" + AppUtil.HelpFilePath + "\""); // Mono's shell execute opens no document
				}
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		#endregion

		#region ** Events **
		/// <summary>
		/// Passes the opening of the Edit menu on to the active screen; nothing happens when no
		/// screen is open.
		/// </summary>
		private void mnuEdit_Popup(object sender, EventArgs e)
		{
			if (_activeForm != null) _activeForm.EdiMenuPopup();
		}
		public void EnablePasteMenu()
		{
			// Keeps the Paste menu item and toolbar button in step.
			Enable(mnuPaste);
			Enable(tbtnPaste);
		}
		public void DisablePasteMenu()
		{
			Disable(mnuPaste);
			Disable(tbtnPaste);
		}
		#endregion
		#endregion
		// update reccent project list...
		private bool IsProjectExists()
		{
			// Compares the exact, case-sensitive path text against each recent entry.
			bool retValue = false;
			foreach(RecentProject recentPrj in _recentProjectList)
			{
				if (_projectFile.Equals(recentPrj.Path))
				{
					retValue = true;
					break;
				}
			}
			return retValue;
		}

		/// <summary>
		/// Saves the active screen, moves the open project to the top of the recent list, stores
		/// the config and rebuilds the menu. It returns false when the user cancels the save
		/// prompt or the screen's save fails, and callers use that to abort new, close and exit.
		/// </summary>
		private bool UpdateRecentProjectList()
		{
			// Runs Save as a non-switching save, so the screen stays open afterwards.
			_isSwitching = false;
			if (!Save())
				return false;
			ArrayList newRecentList = null;
			// Nothing is recorded when no project is open, but the config is still saved and the
			// menu rebuilt.
			if (_projectName.Length > 0 && _projectFile.Length > 0)
			{
				//first recentProject alwaays sort descending
				if (IsProjectExists())
				{
					// Known path: a new list puts the project first, stamped with the current
					// time, followed by the other entries in their old order, and its old entry is
					// dropped.
					newRecentList = new ArrayList();
					RecentProject activePrjRecent;
					activePrjRecent.Name = _projectName;
					activePrjRecent.Path = _projectFile;
					activePrjRecent.Date = DateTime.Now;
					if ((activePrjRecent.Name.Length>0)&&(activePrjRecent.Path.Length>0))
					{
						newRecentList.Add(activePrjRecent);
					}
					
					foreach(RecentProject recentPrj in _recentProjectList)
					{
						if (!_projectFile.Equals(recentPrj.Path))
						{
							newRecentList.Add(recentPrj);
						}
					}
					_recentProjectList = newRecentList;
					GetConfig().SetRecentProjects(_recentProjectList);
				}
				else
				{
					//add projectname
					RecentProject activePrjRecent;
					activePrjRecent.Name = _projectName;
					activePrjRecent.Path = _projectFile;
					activePrjRecent.Date = DateTime.Now;
					// Unknown path with room left: the project is inserted at the head.
					if (_recentProjectList.Count < AppUtil.GetMainForm().GetConfig().ProjectCount)
					{
							if ((activePrjRecent.Name.Length>0)&&(activePrjRecent.Path.Length>0))
							{
								_recentProjectList.Insert(0,activePrjRecent);
							}
						GetConfig().SetRecentProjects(_recentProjectList);
					}
					else
					{
						//discard last project name..and insert active project name..
						newRecentList = new ArrayList();
						newRecentList.Add(activePrjRecent);
						// List full: the new list holds the active project followed by the first
						// ProjectCount minus 1 old entries. With ProjectCount 5 and five entries,
						// counter runs 1 to 4, so four old entries are kept, the oldest is
						// dropped, and the total is five.
						int counter=1;
						foreach(RecentProject recentPrj in _recentProjectList)
						{                                     
							if (counter>=AppUtil.GetMainForm().GetConfig().ProjectCount)
							{
								break;
							}
							newRecentList.Add(recentPrj);
							counter++;
						}
						_recentProjectList = newRecentList;
						GetConfig().SetRecentProjects(_recentProjectList);
					}
					
				}
			}
			
			// The config is saved on every call, including when no project is open.
			GetConfig().Save();
			LoadRecentProjectMenu(_recentProjectList);
			return true;
		}
		private void mnuCloseProject_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A changed project writes its project file before the screen's save prompt.
				if (this.HasProjectChanged)
				{
					AppUtil.GetActiveProject().GetProjectFile().Save();
				}
				// If the screen save is cancelled or fails, the project stays open.
				if(UpdateRecentProjectList())
				{
					Cursor.Current= System.Windows.Forms.Cursors.WaitCursor;
					StatusBar.Text = AppUtil.GetMessage("ID_MF_FILE_CLOSE");
					_activeForm.FormClose();
					ActiveProject.Close();
					_outlookBar = null;//Create new instance...
					// An empty bar replaces the project's side bar, and the frame hides it.
					_outlookBar = new Framework.Controls.OLBar.OLBar();
					// Remove events..
					_outlookBar.ItemClicked-=new Framework.Controls.OLBar.ItemClickedEventHandler(OutlookBar_ItemClicked);
					this.fraProjectContainer.Frame_BarControl = _outlookBar;
					this.fraProjectContainer.HideBar = true;
					_projectName = string.Empty;
					_projectFile = string.Empty;
					_activeForm = null;
					ActiveProject = null;
					this.SetControls();
					// The window goes back to the placeholder screen shown at startup.
					fraProjectContainer.Frame_Form = new InitialForm(fraProjectContainer);
				}
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
				Cursor.Current= System.Windows.Forms.Cursors.Default;
			}
		}
		/// <summary>
		/// Runs when the window is closed from the title bar or by the system.
		/// </summary>
		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Cancelling the save prompt also cancels the window close.
				if (!UpdateRecentProjectList())
				{
					e.Cancel = true;
					return;
				}
				if (_activeForm != null) _activeForm.FormClose();
				// Unlike the Exit menu, this path does not call Disconnect before Finish.
				_objCommunication.Finish();
				_isExit = true;
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		/// <summary>
		/// A cancel in the save step keeps the New dialog from opening.
		/// </summary>
		private void mnuNewProject_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!UpdateRecentProjectList())
					return;
				NewProject newPrjDialog = new NewProject();
				newPrjDialog.ShowDialog(this);
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
			finally
			{
				StatusBar.Text = AppUtil.GetMessage("ID_READY");
			}
		}
		/// <summary>
		/// Same as the Open toolbar button, without its own exception handler. LoadProject catches
		/// its own errors.
		/// </summary>
		private void mnuOpenProject_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openPrjDialog = new OpenFileDialog();
			openPrjDialog.InitialDirectory = AppUtil.GetFolderSettings().DA300WorkingDir;
			openPrjDialog.RestoreDirectory = true;					
			openPrjDialog.Filter = AppUtil.GetMessage("ID_MF_PROJECT_FILTER");
			openPrjDialog.Title = AppUtil.GetMessage("ID_MF_OPEN_PROJECT_TITLE");
					
			DialogResult dlgResult = openPrjDialog.ShowDialog(this);
			if (dlgResult == DialogResult.OK)
			{
				LoadProject(openPrjDialog.FileName);
			}
			StatusBar.Text = AppUtil.GetMessage("ID_READY");
		}
		/// <summary>
		/// Starts the configured browser with the web-site address from the config. The menu item
		/// for it is hidden in MainForm_Load.
		/// </summary>
		private void mnuWeb_Click(object sender, System.EventArgs e)
		{
			string programName = _defaultBrowser;
			string url = _objConfig.GetWebSite();
			Process webSite = new Process();
			webSite.StartInfo.FileName = programName;
			webSite.StartInfo.Arguments = url;
			webSite.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
			webSite.StartInfo.UseShellExecute = true;
			webSite.Start();
			StatusBar.Text = AppUtil.GetMessage("ID_READY");
		}
		#region ** Menu Select Events **
		/// <summary>
		/// Top-level menus clear the status text when selected, and each command item shows its
		/// help string from the message resources.
		/// </summary>
		private void mnuHelp_Select(object sender, System.EventArgs e)
		{
			ClearStatusbar();
		}

		private void mnuTools_Select(object sender, System.EventArgs e)
		{
			ClearStatusbar();
		}

		private void mnuPattern_Select(object sender, System.EventArgs e)
		{
			ClearStatusbar();
		}

		private void mnuEdit_Select(object sender, System.EventArgs e)
		{
			ClearStatusbar();
		}

		private void mnuFile_Select(object sender, System.EventArgs e)
		{
			ClearStatusbar();
		}

		private void mnuWeb_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_HELP_WEB");
		}

		private void mnuTORNEVANHelp_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_HELP_F1");
		}

		private void mnuAbout_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_HELP_ABOUT");
		}

		private void mnuOptions_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_TOOLS_OPTION");
		}

		private void mnuModify_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_PATTERN_MODIFY");
		}

		private void mnuInsert_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_PATTERN_INSERT");
		}

		private void mnuPaste_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_EDIT_PASTE");
		}

		private void mnuCopy_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_EDIT_COPY");
		}

		private void mnuCut_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_EDIT_CUT");
		}

		private void mnuExit_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_FILE_EXIT");
		}

		private void mnuRecentProjects_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_FILE_RECENT_PROJECTS");
		}

		private void mnuSaveProjectAs_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_FILE_SAVE_AS");
		}

		private void mnuSave_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_FILE_SAVE");
		}

		private void mnuCloseProject_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_FILE_CLOSE");
		}

		private void mnuOpenProject_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_FILE_OPEN");
		}

		private void mnuNewProject_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text =AppUtil.GetMessage("ID_MF_FILE_NEW");
		}
		// clear status bar text..
		private void ClearStatusbar()
		{
			StatusBar.Text = "";
		}
		#endregion
		#region -- Dynamic menu code --

		/// <summary>
		/// Returns true, after an error message, when the project cannot be created there: either
		/// the project file already exists, or the project folder exists and holds any subfolder or
		/// file. An empty or absent folder returns false.
		/// </summary>
		public bool IsExists(string project, string path)
		{
			bool retValue = false;
			// For example, path /work and project Show check /work/Show/Show plus the extension,
			// then the folder /work/Show/.
			string filePath = path + @"/" + project + @"/";
			string newpath = filePath + project + AppUtil.GetMessage("ID_MF_PROJECT_EXTN");
			if (File.Exists(newpath))
			{
				MessageBox.Show(AppUtil.GetMessage("ERR_NP_PROJECT_CREATE1"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				retValue = true;
			}
			else if (Directory.Exists(filePath))
			{
				DirectoryInfo dirInfo = new DirectoryInfo(filePath);
				if (dirInfo != null)
				{
					if(dirInfo.GetDirectories().Length>0)
					{
						MessageBox.Show(AppUtil.GetMessage("ERR_NP_PROJECT_CREATE2"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						retValue = true;
					}
					else if (dirInfo.GetFiles("*.*").Length>0)
					{
						MessageBox.Show(AppUtil.GetMessage("ERR_NP_PROJECT_CREATE2"), AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						retValue = true;
					}
				}
			}
			return retValue;
		}
		//load all recent project names..
		public void LoadRecentProjectMenu(ArrayList list)
		{
			// The menu is rebuilt from scratch each time. Entries past ProjectCount are skipped,
			// and each item's text is the project path, which the click handler opens.
			mnuRecentProjects.MenuItems.Clear();
			int counter = 0;
			MenuItem menuTemp=null;
			foreach(RecentProject recentPrj in list)
			{
				if (counter<GetConfig().ProjectCount)
				{
					menuTemp = AddMenuItem(recentPrj.Path);
					mnuRecentProjects.MenuItems.Add(menuTemp);
				}
				counter++;
			}
		}
		//some custom methods..
		private MenuItem AddMenuItem(string title)
		{
			// The item is owner-drawn, so both the DrawItem and MeasureItem handlers must be
			// attached.
			MenuItem item = new MenuItem(title);
			item.Click += new EventHandler(menuItemDynamicMenu_Click);
			item.OwnerDraw = true;
			item.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItemDynamicMenu_DrawItem);
			item.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(menuItemDynamicMenu_MeasureItem);
			item.Select += new System.EventHandler (menu_Select);
			return item;
		}
		//menu select event..
		private void menu_Select(object sender, System.EventArgs e)
		{
			StatusBar.Text = AppUtil.GetMessage("ID_MF_RECENT_FILE");
		}
		private void menuItemDynamicMenu_Click(object sender, System.EventArgs e)
		{
			MenuItem buttonClicked = (MenuItem)sender;
			// Clicking the project that is already open does nothing; the comparison is exact on
			// the path text.
			if (!_projectFile.Equals(buttonClicked.Text))
			{
				LoadProject(buttonClicked.Text);
			}
		}
		private void menuItemDynamicMenu_DrawItem(object sender, DrawItemEventArgs e)
		{

			// States are compared for equality, not as flags. The combined Default, Checked and
			// Grayed value and Focus alone draw the highlight. Checked alone or None draws the
			// plain item, and any other combination draws nothing.
			if (e.State==(DrawItemState.Default | DrawItemState.Checked | DrawItemState.Grayed))
				HighlightMenuItem(e);
			if (e.State==DrawItemState.Focus)
				HighlightMenuItem(e);
			else if (e.State==DrawItemState.Checked)
				DisplayMenuItem(sender,e);
			else if (e.State==DrawItemState.None)
				DisplayMenuItem(sender,e);
		}
		private void DisplayMenuItem(object sender, DrawItemEventArgs e)
		{
			SolidBrush brBackground;

			// Paints a white background, a beige 18-pixel strip at the left edge and black text.
			Pen pen =new Pen (Color.White ,1);
			e.Graphics.DrawRectangle(pen, e.Bounds);
			SolidBrush bckMenu = new SolidBrush (Color.White );
			e.Graphics.FillRectangle(bckMenu ,e.Bounds);
			MenuItem item =(MenuItem)sender;
			Rectangle bounds = e.Bounds; 
			SolidBrush foreBrush = new SolidBrush(Color.Black );			   
			// Text starts 20 pixels right of the item's left edge, past the 18-pixel strip.
			RectangleF layoutRectangle = new RectangleF(e.Bounds.X + 20, e.Bounds.Y , e.Bounds.Width , (float)e.Bounds.Height );
			brBackground = new SolidBrush(Color.FromArgb(236, 233, 216));
			e.Graphics.FillRectangle(brBackground, bounds.Left, bounds.Top,18, bounds.Bottom);
			e.Graphics.DrawString(item.Text, e.Font, foreBrush, layoutRectangle);
		}
		private void HighlightMenuItem(DrawItemEventArgs e)
		{
			Pen pen =new Pen (Color.Black ,1);
			e.Graphics.DrawRectangle(pen,e.Bounds);
			SolidBrush brBackground;
			// An alpha of 40 lets the blue overlay tint what is already drawn instead of covering
			// it.
			brBackground = new SolidBrush(Color.FromArgb(40,10,10,255));
			e.Graphics.FillRectangle(brBackground,e.Bounds);
		}

		private void menuItemDynamicMenu_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			// Every recent item is 20 pixels tall, and its width is the text measured in the
			// form's font.
			e.ItemHeight = 20;
			SizeF sizeString = new SizeF ();
			sizeString=e.Graphics.MeasureString (item.Text,this.Font );
			e.ItemWidth=(int)sizeString.Width ;
		}

		/// <summary>
		/// Sorts the given list in place, newest Date first, and returns the same list object.
		/// </summary>
		public ArrayList GetSortedList(ArrayList list)
		{
			list.Sort(new Sort(SortOrder.Desc));
			return list;
		}

		#endregion

		/// <summary>
		/// Base runs first so Handle is valid. The handle is written to StartupObject's shared
		/// memory each time a handle is created.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);
			
			IntPtr formHandle = Handle;
			try{
				lock(this){ 
					StartupObject.sharedMemory.WriteHandle(formHandle); 
				}
			}
			catch (Exception exc)
			{
				ErrorLog.Write(LogType.File, exc);
				ErrorLog.Show(LogType.File, exc);
			}
		}

		/// <summary>
		/// Shows or hides the Pattern menu together with all of its descendants.
		/// </summary>
		public void IsPatternShow(bool flag)
		{
			if(flag)
			{
				Show(mnuPattern);
			}
			else
			{
				Hide(mnuPattern);
			}
		}

		public void DisableFileMenu(bool flag)
		{
			if(flag)
			{
				// Disabling turns off the File items but leaves the File header enabled. Enabling
				// also enables the header.
				DisableChildMenu(mnuFile);
			}
			else
			{
				EnableChildMenu(mnuFile);
			}
		}

		public void DisableEditMenu(bool flag)
		{
			if(flag)
			{
				// The Edit toolbar buttons follow the menu, so shortcuts and buttons agree.
				DisableChildMenu(mnuEdit);
				EnableEditToolbarButtons(false);
			}
			else
			{
				EnableChildMenu(mnuEdit);
				EnableEditToolbarButtons(true);
			}
		}

		public void DisableToolsMenu(bool flag)
		{
			if(flag)
			{
				DisableChildMenu(mnuTools);
			}
			else
			{
				EnableChildMenu(mnuTools);
			}
		}

		public void DisableToolbar(bool flag)
		{
			if(flag)
			{
				// Affects every toolbar button, including Options and the separator.
				Disable(tlbActions);
			}
			else
			{
				Enable(tlbActions);
			}
		}

		public void IsExportCSV(bool flag)
		{
			if(flag)
			{
				EnableChildMenu(mnuExport);
			}
			else
			{
				DisableChildMenu(mnuExport);
			}
		}

		/// <summary>
		/// Works one level deep only: grandchildren keep their state, and the menu itself stays
		/// enabled.
		/// </summary>
		private void DisableChildMenu(MenuItem menu)
		{
			foreach(MenuItem item in menu.MenuItems)
			{
				Disable(item);
				item.Enabled = false;
			}
		}

		private void Disable(MenuItem menu)
		{
			menu.Enabled = false;
		}

		/// <summary>
		/// Enables the menu itself and its direct children, but not deeper levels.
		/// </summary>
		private void EnableChildMenu(MenuItem menu)
		{
			menu.Enabled = true;
			foreach (MenuItem item in menu.MenuItems)
			{
				Enable(item);
				item.Enabled = true;
			}
		}

		private void Enable(MenuItem menu)
		{
			menu.Enabled = true;
		}

		/// <summary>
		/// Recurses through all levels, unlike the enable helpers.
		/// </summary>
		private void Show(MenuItem menu)
		{
			menu.Visible = true;
			foreach (MenuItem item in menu.MenuItems)
			{
				Show(item);
				item.Visible = true;
			}
		}

		private void Hide(MenuItem menu)
		{
			menu.Visible = false;
			foreach (MenuItem item in menu.MenuItems)
			{
				Hide(item);
				item.Visible = false;
			}
		}

		private void Disable(ToolBar toolbar)
		{
			if (toolbar != null)
			{
				foreach (ToolBarButton ctrl in toolbar.Buttons)
				{
					ctrl.Enabled = false;
				}
			}
		}

		private void Enable(ToolBar toolbar)
		{
			if (toolbar != null)
			{
				foreach (ToolBarButton ctrl in toolbar.Buttons)
				{
					ctrl.Enabled = true;
				}
			}
		}

		private void Disable(ToolBarButton btn)
		{
			if (btn != null)
				btn.Enabled = false;
		}

		private void Enable(ToolBarButton btn)
		{
			if (btn != null)
				btn.Enabled = true;
		}

		private void Show(ToolBarButton btn)
		{
			if (btn != null)
				btn.Visible = true;
		}

		private void Hide(ToolBarButton btn)
		{
			if (btn != null)
				btn.Visible = false;
		}

		/// <summary>
		/// Disables every descendant control recursively, while the control passed in keeps its own
		/// state.
		/// </summary>
		private void Disable(Control ctrl)
		{
			if (ctrl != null)
			{
				foreach (Control item in ctrl.Controls)
				{
					Disable(item);
					item.Enabled = false;
				}
			}
		}

		public void EnableEditToolbarButtons(bool enable)
		{
			if(enable)
			{
				Enable(tbtnCopy);
				Enable(tbtnCut);
				Enable(tbtnPaste);
			}
			else
			{
				Disable(tbtnCopy);
				Disable(tbtnCut);
				Disable(tbtnPaste);
			}
		}

		#region ** Properties **
		/// <summary>
		/// Status Bar control
		/// </summary>
		public StatusBar StatusBar
		{
			// The form's status bar; every handler here writes its progress and ready text through
			// this property.
			get { return this.stbProgramChime; }
			set { this.stbProgramChime = value; }
		}
		#endregion

		#region ** Private Properties **
		/// <summary>
		/// Set the actively open project.
		/// </summary>
		private Project ActiveProject
		{
			get { return this._activeProject; }
			set { this._activeProject = value;}
		}
		/// <summary>
		/// Set the Project status flag.
		/// </summary>
		public bool HasProjectChanged
		{
			// Set true on create and false on load. mnuCloseProject_Click writes the project file
			// when it is true.
			get { return this._hasProjectChanged; }
			set	{ this._hasProjectChanged = value; }
		}
		#endregion
		#region ** Recent Project Path Property **
		/// <summary>
		/// Two folder levels up from the project file. For a file at path/name/name plus extension,
		/// as CreateProject builds it, that is the parent path, so /work/Show/Show.ext gives /work.
		/// </summary>
		public string RecentPath
		{get{return Path.GetDirectoryName(Path.GetDirectoryName(_projectFile));}}
		#endregion

		#region ** WndProc Override **
		protected override void WndProc(ref Message m) 
		{
			// System commands the existing comments call restores are dropped, so the window stays
			// maximized; a restore while minimized still goes through.
			switch (m.Msg) 
			{
				case 0x112:// WM_SYSCOMMAND
					//Ignore restore by double-click on the title bar
					if (m.WParam.ToInt32() == 0xF122)
						return;
					if (this.WindowState != FormWindowState.Minimized) 
					{
						//Ignore restore while the window is not minimized
						if(m.WParam.ToInt32() == 0xF120)
							return;
					}
					base.WndProc(ref m);
					break;
				// Only arrival, removal-complete and node-change notices are passed on. Other
				// device-change messages reach neither the screen nor the base handler.
				case WM_DEVICECHANGE:
					if((int)m.WParam != DBT_DEVICEARRIVAL &&
						(int)m.WParam != DBT_DEVICEREMOVECOMPLETE &&
						(int)m.WParam != DBT_DEVNODES_CHANGED)
							break;
					NotifyDeviceChange ();
					break;			
				default:
					base.WndProc(ref m);
					break;
			}
		}
		private void NotifyDeviceChange ()
		{
			// Only the three screens that work with a device get the notice; any other screen, or
			// none, ignores it.
			if (_activeForm == null)
				return;


			if (_activeForm is DeviceAccess ||
				_activeForm is OriginalCM ||
                _activeForm is OriginalBGM)
			{
				PassDeviceChangeNotification setScaleDelegate =
					new PassDeviceChangeNotification(_activeForm.DeviceChanged);

				// Invoke runs DeviceChanged synchronously. WndProc already runs on the form's
				// thread, so the call returns only after the screen has handled it.
				this.Invoke(setScaleDelegate);
			}
		}
		#endregion
	}
}
