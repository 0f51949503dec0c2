/*
 * Lists the drives from AppUtil.GetDriveList as tiles and moves the active project's files between
 * the project and the chosen target. When the chosen tile's title equals the ID_DEVICE_NAME
 * message, files go over a Communication connection; otherwise they are copied on disk to that
 * drive. Export runs Scr2Bin before transferring, and import runs Bin2Scr after transferring. The
 * target is held in _driveSelected, which is set to the first tile on load or refresh and changed
 * by the list's selection event. Each operation disables the screen, and a timer re-enables it
 * after the click handler returns.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Framework.Controls;
using Framework.Controls.ControlListView;
using SourceGrid2;
using DriveInfo = SourceLibrary.Com.DriveInfo;
namespace TORNEVAN
{
	public class DeviceAccess : TORNEVAN.CommonForm
	{
		ArrayList arr = new ArrayList();

		/// <summary>
		/// Started at the end of each import or export path; its Tick re-enables the screen and
		/// stops itself, so controls return only once the click handler has finished and the
		/// message loop runs again.
		/// </summary>
		private Timer tmrEnableScreen = new System.Windows.Forms.Timer();
		private Framework.Controls.ControlListView.ControlListView controlListView1;
		private System.Windows.Forms.ListBox lstLog;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Label lblDev;
        private System.Windows.Forms.ProgressBar prgImportExport;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Title of the selected tile: a drive letter, or the device name that switches transfers
		/// to the communication path; stays null until a drive has been loaded or picked.
		/// </summary>
		private string _driveSelected;
		private string _driveDescription;

		/// <summary>
		/// Appended to the drive after a successful export copy, e.g. "E:" gives "E:/TMP", which is
		/// created when absent.
		/// </summary>
		private const string _tempDir = @"/TMP";
        /// <summary>
        /// Interval in milliseconds for the Windows Forms timer, so the re-enable happens on the
        /// first tick after the handler returns.
        /// </summary>
        private const int _enableScreenTimerInterval = 1;

		public DeviceAccess(Framework.Controls.Frame wFrame):base()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Re-enables the edit menu that the Load handler left disabled, then closes the form.
		/// </summary>
		protected override void OnClose()
		{
			AppUtil.GetMainForm().DisableEditMenu(false);
			base.Close();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceAccess));
			this.controlListView1 = new Framework.Controls.ControlListView.ControlListView();
			this.lstLog = new System.Windows.Forms.ListBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.btnExport = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.lblDev = new System.Windows.Forms.Label();
			this.prgImportExport = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// controlListView1
			// 
			this.controlListView1.AutoAdjustHeight = false;
			this.controlListView1.AutoResize = false;
			this.controlListView1.AutoScroll = true;
			this.controlListView1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.controlListView1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.controlListView1.HorizontalSpacing = 5;
			this.controlListView1.ItemHeight = 72;
			this.controlListView1.ItemHorverColor = System.Drawing.Color.Snow;
			this.controlListView1.ItemNormalColor = System.Drawing.Color.White;
			this.controlListView1.ItemSelectionColor = System.Drawing.Color.WhiteSmoke;
			this.controlListView1.ItemWidth = 150;
			this.controlListView1.Location = new System.Drawing.Point(8, 48);
			this.controlListView1.Name = "controlListView1";
			this.controlListView1.NormalColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.controlListView1.Selected = false;
			this.controlListView1.SelectedColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(216)), ((System.Byte)(216)));
			this.controlListView1.Size = new System.Drawing.Size(192, 440);
			this.controlListView1.TabIndex = 0;
			this.controlListView1.Title = "Control List View";
			this.controlListView1.VerticleSpacing = 5;
			// 
			// lstLog
			// 
			this.lstLog.ContextMenu = this.contextMenu1;
			this.lstLog.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lstLog.Location = new System.Drawing.Point(0, 508);
			this.lstLog.Name = "listBox2";
			this.lstLog.Size = new System.Drawing.Size(816, 121);
			this.lstLog.TabIndex = 3;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem1});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = resources.GetString("menuItem1.Text");
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// btnExport
			// 
			this.btnExport.BackColor = System.Drawing.Color.Ivory;
			this.btnExport.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
			this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnExport.Location = new System.Drawing.Point(224, 272);
			this.btnExport.Name = "button1";
			this.btnExport.Size = new System.Drawing.Size(160, 64);
			this.btnExport.TabIndex = 4;
			this.btnExport.Text = resources.GetString("btnExport.Text");
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// btnImport
			// 
			this.btnImport.BackColor = System.Drawing.Color.Ivory;
			this.btnImport.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnImport.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
			this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnImport.Location = new System.Drawing.Point(224, 200);
			this.btnImport.Name = "button2";
			this.btnImport.Size = new System.Drawing.Size(160, 64);
			this.btnImport.TabIndex = 5;
			this.btnImport.Text = resources.GetString("btnImport.Text");
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// lblDev
			// 
			this.lblDev.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblDev.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDev.Location = new System.Drawing.Point(0, 0);
			this.lblDev.Name = "label1";
			this.lblDev.Size = new System.Drawing.Size(816, 40);
			this.lblDev.TabIndex = 7;
			this.lblDev.Text = resources.GetString("lblDev.Text");
			// 
			// prgImportExport
			// 
			this.prgImportExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.prgImportExport.Location = new System.Drawing.Point(0, 491);
			this.prgImportExport.Name = "progressBar1";
			this.prgImportExport.Size = new System.Drawing.Size(816, 16);
			this.prgImportExport.TabIndex = 8;
			// 
			// DeviceAccess
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(816, 629);
			this.Controls.Add(this.prgImportExport);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.controlListView1);
			this.Controls.Add(this.lstLog);
			this.Controls.Add(this.lblDev);
			this.Name = "DeviceSettings";
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.frmDeviceSettings_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Wires the re-enable timer, builds one tile per drive and preselects the first one. The
		/// File menu is turned back on at the end, but the Edit menu stays disabled until OnClose.
		/// </summary>
		private void frmDeviceSettings_Load(object sender, System.EventArgs e)
		{
			this.AutoScroll = true;
			tmrEnableScreen.Interval = _enableScreenTimerInterval;
			tmrEnableScreen.Tick += new EventHandler(tmrEnableScreen_Tick);

			AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_BUSY");
			AppUtil.GetMainForm().DisableFileMenu(true);
			AppUtil.GetMainForm().DisableEditMenu(true);
			Cursor.Current = Cursors.WaitCursor;

			controlListView1.SelectedColor = Color.FromArgb(230,230,230);
			controlListView1.NormalColor = Color.FromArgb(230,230,230);
			controlListView1.ItemWidth = 150;
			controlListView1.ItemSelectionColor = Color.Cornsilk;
			controlListView1.ItemHorverColor = Color.White;

			// Each drive becomes a tile with its letter as Title and its name as Description; the
			// first drive's values are stored directly as the initial selection.
			ArrayList driveList = AppUtil.GetDriveList();
			int idx = 0;
			foreach(DriveInfo drive in driveList)
			{
				TileListItem item = new TileListItem();
				item.Title = drive.Letter;
				item.Description = drive.Name;
				item.Footer = "";
				controlListView1.Add(item);
				if(idx==0)
				{
					_driveDescription = item.Description;
					_driveSelected = item.Title;
				}
				item.ImageIndex = 0;
				idx++;
			}
			controlListView1.Select();
            controlListView1.Focus();
			if(controlListView1[0]!=null)
				controlListView1[0].Selected = true;
			
            // Subscribed only after the first tile is marked selected; the initial choice is
            // recorded by the loop above, not through this handler.
            controlListView1.SelectedIndexChanged += new SelectedIndexChangedEventHandler(controlListView1_Click);

			controlListView1.BackColor = SystemColors.Control;
			controlListView1.SelectedColor = SystemColors.Control;
			lblDev.BackColor = Color.FromArgb(231,237,246);
			AppUtil.GetMainForm().DisableFileMenu(false);
			Cursor.Current = Cursors.Default;
			AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_OCM_READY");
		}

		protected override void OnCommunication_Event()
		{
		}
		/// <summary>
		/// Logs the source path and asks the communication object to send it. Returns true only on
		/// JCCP_SUCCESS. A failure puts the returned message on the status bar and in the log. An
		/// exception is written and shown by ErrorLogger, and false is returned.
		/// </summary>
		private bool SendFile(string srcFile, string destFile)
		{
			try
			{
				DisplayLog(srcFile);

				Communication com = AppUtil.GetCommunication();
				string msg = "";
				if(Communication.JCCP_SUCCESS != com.SendFile(srcFile, ref msg))
				{
					AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_EXP_FSEND_FAIL") + ":" + msg;
					DisplayLog(AppUtil.GetMessage("ID_EXP_FSEND_FAIL") + ":" + msg);
					return false;
				}
				else
				{
					return true;
				}
			}
			catch(Exception ex)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.FILE, ex);
				ErrorLogger.ErrorLog.Show(ErrorLogger.LogType.FILE, ex);
			}
			return false;
		}
		/// <summary>
		/// Same pattern as SendFile but passes both paths to ReceiveFile; on failure the status bar
		/// shows only the raw message while the log prefixes ID_EXP_FRCV_FAIL.
		/// </summary>
		private bool ReceiveFile(string srcFile, string destFile)
		{
			try
			{
				DisplayLog(srcFile);
				Communication com = AppUtil.GetCommunication();
				string msg = "";
				if(Communication.JCCP_SUCCESS != com.ReceiveFile(srcFile, destFile, ref msg))
				{
					AppUtil.MDIForm.StatusBar.Text = msg;
					DisplayLog(AppUtil.GetMessage("ID_EXP_FRCV_FAIL") + ":" + msg);
					return false;
				}
				else
				{
					return true;
				}
			}
			catch(Exception ex)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.FILE, ex);
				ErrorLogger.ErrorLog.Show(ErrorLogger.LogType.FILE, ex);
			}
			return false;
		}
		/// <summary>
		/// Copies every source to its destination, overwriting existing files. Stops at the first
		/// missing source, resets progress and returns false without setting errMsg. Only an
		/// exception fills errMsg. An empty list skips the loop, sets progress to 100 and returns
		/// true.
		/// </summary>
		private bool CopyFiles(ArrayList fileList, ref string errMsg)
		{
			try
			{
				System.IO.FileInfo srcFileInfo, destFileInfo;
				foreach(FileManager.FPath fPath in fileList)
				{
					srcFileInfo = new FileInfo(fPath.sourcePath);
					destFileInfo = new FileInfo(fPath.destPath);
					if(!srcFileInfo.Exists)
					{
						string strMsg = string.Format(AppUtil.GetMessage("ID_FILE_NOT_FOUND"), fPath.sourcePath);
						DisplayLog(strMsg);
						prgImportExport.Value = 0;
						return false;
					}
					// CreateDirectory also succeeds when the folder already exists, so only the
					// destination file's absence matters here.
					if(!destFileInfo.Exists)
					{
						Directory.CreateDirectory(destFileInfo.DirectoryName);
					}
					srcFileInfo.CopyTo(fPath.destPath, true);
					DisplayLog(srcFileInfo.Name);
					// Integer share of 90 per file, e.g. 4 files add 22 each for 88, then the bar
					// is set to 100 after the loop; with more than 90 files the share is 0.
					prgImportExport.Value += (int)(90/ fileList.Count);
					AppUtil.DoEvents();
				}
				prgImportExport.Value = 100;
			}
			catch(Exception ex)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.FILE, ex);
				ErrorLogger.ErrorLog.Show(ErrorLogger.LogType.FILE, ex);
				errMsg = ex.Message;
				return false;
			}
			return true;
		}
		/// <summary>
		/// First checks that the device named in the config is attached, then connects using the
		/// configured port settings. Returns false with the message logged when either step fails,
		/// or after an exception has been reported.
		/// </summary>
		private bool ConnectToDevice()
		{
			try
			{
				AppUtil.GetMainForm().StatusBar.Text = AppUtil.GetMessage("ID_CONNECTING");
				string msg = "";
				string devName = AppUtil.GetConfig().GetDA300DeviceName();
				if(!AppUtil.GetCommunication().IsConnectedDevice(devName,ref msg))
				{
					AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_NODEVICE");
					DisplayLog(AppUtil.GetMessage("ID_NODEVICE"));
					return false;
				}
				FileManager.PortSettings ps = AppUtil.GetConfig().GetPortSettings();
				long result = AppUtil.GetCommunication().Connect(devName, 
					(uint)ps.TransmissionRate, 
					(uint)ps.DataBits,
					ps.GetStopBit_uint(),
					ps.GetParity_uint(),
					ps.GetFlowControl_uint(),
					0,0, ref msg);
				if(result != Communication.JCCP_SUCCESS)
				{
					AppUtil.MDIForm.StatusBar.Text = msg;
					DisplayLog(msg);
					return false;
				}
				return true;
			}
			catch(Exception ex)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.FILE, ex);
				ErrorLogger.ErrorLog.Show(ErrorLogger.LogType.FILE, ex);
			}
			return false;
		}
		/// <summary>
		/// Visible rows are the list height divided by its item height. After appending, the top
		/// index moves down by one when more items exist than fit below it, so the newest line
		/// stays in view as lines arrive one at a time.
		/// </summary>
		private void DisplayLog(string itemToBeLogged)
		{
			int noOfVisibleItems = lstLog.Height/lstLog.ItemHeight;
			lstLog.Items.Add(itemToBeLogged);
			if(lstLog.TopIndex < (lstLog.Items.Count - noOfVisibleItems) )
				lstLog.TopIndex = lstLog.TopIndex + 1;
		}
		/// <summary>
		/// Toggles every child control except the log, so the log remains scrollable during a
		/// transfer. It also switches the main form's OL bar, File and Tools menus and toolbar,
		/// with a wait cursor while disabled.
		/// </summary>
		private void EnableScreen(bool Enable)
		{
			if(Enable==false)
				Cursor.Current = Cursors.WaitCursor;
			else
				Cursor.Current = Cursors.Default;

			for(int i=0; i<Controls.Count; i++)
			{
				if(Controls[i]!=lstLog)
					Controls[i].Enabled = Enable;
			}
			AppUtil.GetMainForm().EnableOLBar(Enable);
			AppUtil.GetMainForm().DisableFileMenu(!Enable);
			AppUtil.GetMainForm().DisableToolsMenu(!Enable);
			AppUtil.GetMainForm().DisableToolbar(!Enable);
		}
		/// <summary>
		/// Guards against a click arriving while EnableScreen has disabled the button. Cancelling
		/// the confirmation returns before anything is disabled. With no drive selected, an error
		/// box is shown and the timer still re-enables the screen.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!btnExport.Enabled)
				{
					return;
				}
				if (DialogResult.Cancel == MessageBox.Show(AppUtil.GetMessage("MSG_CNFRM_EXPORT"), AppUtil.ApplicationName, 
					MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
				{
					return;
				}

				string strSendMsg = String.Empty;

				EnableScreen(false);

				prgImportExport.Maximum = 100;
				prgImportExport.Value = 0;

				if(_driveSelected==null)
				{
					string strMsg = AppUtil.GetMessage("ID_SELECT_DRIVE");
					AppUtil.MDIForm.StatusBar.Text = "";
					MessageBox.Show(strMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					DisplayLog(AppUtil.GetMessage("ID_EXP_BIN"));
					AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_EXP_BIN");
					
					// The project is converted before any transfer; a failure logs the returned
					// message and skips the transfer.
					if(!AppUtil.GetActiveProject().Scr2Bin(ref strSendMsg))
					{
						DisplayLog(strSendMsg);
						AppUtil.MDIForm.StatusBar.Text = strSendMsg;
					}
					else
					{
						prgImportExport.Value = 10;
						// Copy the project files
						ArrayList fileList;
// Export path selected is device path
						if(_driveSelected == AppUtil.GetMessage("ID_DEVICE_NAME"))
						{
							// For the device, the export list is built with an empty base path.
							fileList = AppUtil.GetActiveProject().GetExportPath("");
							DisplayLog(AppUtil.GetMessage("MSG_OCM_EXPORTING"));
							AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("MSG_OCM_EXPORTING");
							// connect to device
							if(!ConnectToDevice())
							{
								prgImportExport.Value = 0;
							}
							else
							{ 
								int i=0; 
								for(i=0;i<fileList.Count;i++) 
								{ 
									FileManager.FPath fPath = (FileManager.FPath)fileList[i]; 
									if(!SendFile(fPath.sourcePath, fPath.destPath)) 
									{ 
										prgImportExport.Value = 0;
										break; 
									} 
									prgImportExport.Value += (int)(90/ fileList.Count); 
									AppUtil.DoEvents(); 
								} 
								// i equals Count only when the loop was not broken, meaning every
								// file was sent; the device is then reset, otherwise it is
								// disconnected.
								if(i==fileList.Count) 
								{ 
									AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_RESET_COM"); 
									if(Communication.JCCP_SUCCESS != AppUtil.GetCommunication().SystemResetAsync(ref strSendMsg)) 
									{ 
										DisplayLog(strSendMsg); 
										AppUtil.MDIForm.StatusBar.Text = strSendMsg;
										prgImportExport.Value = 0;
									} 
									else 
									{ 
										prgImportExport.Value = 100;
										DisplayLog(AppUtil.GetMessage("ID_EXP_SEND_OK")); 
										AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_EXP_SEND_OK"); 
										prgImportExport.Value = 0;
									} 
								} 
								else 
								{ 
									AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_DISCONNECT_COM"); 
									// disconnect from device
									if(Communication.JCCP_SUCCESS != AppUtil.GetCommunication().Disconnect(ref strSendMsg)) 
									{ 
										AppUtil.MDIForm.StatusBar.Text = strSendMsg;
									} 
								} 
							} 
						}
						else
						{
							// For a drive, the root must exist, e.g. "E:/"; otherwise the user is
							// asked to insert a disk and nothing is copied.
							DirectoryInfo dir = new DirectoryInfo(_driveSelected+@"/");
							if(!dir.Exists)
							{
								DisplayLog(string.Format(AppUtil.GetMessage("ID_INSERT_DISK"), _driveSelected));
								AppUtil.MDIForm.StatusBar.Text = "";
								prgImportExport.Value = 0;
							}
							else
							{
								fileList = AppUtil.GetActiveProject().GetExportPath(_driveSelected+@"/");

								DisplayLog(AppUtil.GetMessage("ID_EXP_COPY"));
								AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_EXP_COPY");
								if(!CopyFiles(fileList, ref strSendMsg))
								{
									DisplayLog(AppUtil.GetMessage("ID_EXP_COPY_FAIL"));
									AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_EXP_COPY_FAIL");
									prgImportExport.Value = 0;
								}
								else
								{
									string dirName = _driveSelected+_tempDir;
									if(!Directory.Exists(dirName))
									{
										Directory.CreateDirectory(dirName);
									}
									DisplayLog(AppUtil.GetMessage("ID_EXP_SEND_OK"));
									AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_EXP_SEND_OK");
									prgImportExport.Value = 0;
								}
							}
						}
					}
				}
				// Reached by every path that did not throw; the catch below re-enables the screen
				// directly because the timer is not started there.
				tmrEnableScreen.Start();
			}
			catch(Exception ex)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.FILE, ex);
				ErrorLogger.ErrorLog.Show(ErrorLogger.LogType.FILE, ex);
				EnableScreen(true);
				AppUtil.MDIForm.StatusBar.Text = "";
				prgImportExport.Value = 0;
			}
		}

		/// <summary>
		/// Import mirrors export in reverse: files are received from the device or copied from the
		/// drive first, then both paths converge on Bin2Scr. Each early return starts the timer
		/// first, because otherwise the screen would stay disabled.
		/// </summary>
		private void btnImport_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!btnImport.Enabled)
				{
					return;
				}
				if (DialogResult.Cancel == MessageBox.Show(AppUtil.GetMessage("MSG_CNFRM_IMPORT"), AppUtil.ApplicationName, 
					MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
				{
					return;
				}

				string strSendMsgs = String.Empty;

				EnableScreen(false);

				prgImportExport.Maximum = 100;
				prgImportExport.Value = 0;

				if(_driveSelected==null)
				{
					string strMsg = AppUtil.GetMessage("ID_SELECT_DRIVE");
					AppUtil.MDIForm.StatusBar.Text = "";
					AppUtil.MDIForm.StatusBar.Text = "";
					MessageBox.Show(strMsg, AppUtil.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					ArrayList fileList;
// Import path selected is device path
					if(_driveSelected == AppUtil.GetMessage("ID_DEVICE_NAME"))
					{
						// For the device, import paths are built from the fixed base A:\.
						fileList = AppUtil.GetActiveProject().GetImportPath(@"A:\");
						DisplayLog(AppUtil.GetMessage("ID_IMP_RCV"));
						AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_IMP_RCV");
						if(!ConnectToDevice())
						{
							tmrEnableScreen.Start();
							return;
						}
						// Records a failed receive so the loop can stop, while the disconnect
						// below still runs for both outcomes.
						bool ret = true;
						for(int i=0;i<fileList.Count;i++)
						{
							FileManager.FPath fPath = (FileManager.FPath)fileList[i];
							if(!ReceiveFile(fPath.sourcePath, fPath.destPath))
							{
								ret = false;
								prgImportExport.Value = 0;
								break;
							}
							prgImportExport.Value += (int)(90/ fileList.Count);
							AppUtil.DoEvents();
						}
						AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_DISCONNECT_COM");
						// Disconnect from device
						if(Communication.JCCP_SUCCESS != AppUtil.GetCommunication().Disconnect(ref strSendMsgs))
						{
							AppUtil.MDIForm.StatusBar.Text = strSendMsgs;
						}
						if(!ret)
						{
							tmrEnableScreen.Start();
							return;
						}
					}
					else
					{
						System.IO.DirectoryInfo dir = new DirectoryInfo(_driveSelected+@"/");
						if(!dir.Exists)
						{
							DisplayLog(string.Format(AppUtil.GetMessage("ID_INSERT_DISK"), _driveSelected));
							AppUtil.MDIForm.StatusBar.Text = "";
							tmrEnableScreen.Start();
							return;
						}
						fileList = AppUtil.GetActiveProject().GetImportPath(_driveSelected+@"/");

						DisplayLog(AppUtil.GetMessage("ID_IMP_COPY"));
						AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_IMP_RCV");
						if(!CopyFiles(fileList, ref strSendMsgs))
						{
							DisplayLog(AppUtil.GetMessage("ID_IMP_COPY_FAIL"));
							AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_IMP_COPY_FAIL");
							tmrEnableScreen.Start();
							return;
						}
					}
					// Conversion between *.bin/*.scr
					DisplayLog(AppUtil.GetMessage("ID_IMP_BIN"));
					AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_IMP_BIN");
					if(!AppUtil.GetActiveProject().Bin2Scr(ref strSendMsgs))
					{
						prgImportExport.Value = 0;
						DisplayLog(strSendMsgs);
						AppUtil.MDIForm.StatusBar.Text = strSendMsgs;
					}
					else
					{
						prgImportExport.Value = 100;
						DisplayLog(AppUtil.GetMessage("ID_IMP_OK"));
						AppUtil.MDIForm.StatusBar.Text = AppUtil.GetMessage("ID_IMP_OK");
						prgImportExport.Value = 0;
					}
				}
				tmrEnableScreen.Start();
			}
			catch(Exception ex)
			{
				ErrorLogger.ErrorLog.Write(ErrorLogger.LogType.FILE, ex);
				ErrorLogger.ErrorLog.Show(ErrorLogger.LogType.FILE, ex);
				EnableScreen(true);
				prgImportExport.Value = 0;
				AppUtil.MDIForm.StatusBar.Text = "";
			}
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Context-menu action on the log list that empties it.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			lstLog.Items.Clear();
		}

		/// <summary>
		/// A null tile is ignored, so the previous selection remains the transfer target.
		/// </summary>
		private void controlListView1_Click(object sender, TileListItem t)
		{
            if (t == null) return;
			_driveDescription = t.Description;
			_driveSelected = t.Title;
		}

		/// <summary>
		/// Rebuilds the tiles when the base class reports a device change.
		/// </summary>
		protected override void OnDeviceChanged()
		{
			UpdateDriveList();
		}

		/// <summary>
		/// Reuses existing tiles: appends blank ones or removes from the end until the count
		/// matches, then rewrites each tile's text. For example, 3 tiles and 5 drives add two
		/// tiles, while 5 tiles and 2 drives remove indices 4 and 3. The selection is always reset
		/// to the first drive.
		/// </summary>
		public void UpdateDriveList()
		{
			ArrayList driveList = AppUtil.GetDriveList();
			if(driveList.Count>controlListView1.Count)
			{
				for(int i=controlListView1.Count; i<driveList.Count; i++)
				{
					TileListItem item = new TileListItem();
					controlListView1.Add(item);
				}
			}
			if(driveList.Count<controlListView1.Count)
			{
				for(int i=controlListView1.Count-1;i>=driveList.Count;i--)
				{
					controlListView1.RemoveAt(i);
				}
			}
			int idx = 0;
			foreach(DriveInfo drive in driveList)
			{
				controlListView1[idx].Title = drive.Letter;
				controlListView1[idx].Description = drive.Name;
				controlListView1[idx].Footer = "";
				if(idx==0)
				{
					_driveDescription = controlListView1[idx].Description;
					_driveSelected = controlListView1[idx].Title;
				}
				controlListView1[idx].ImageIndex = 0;
				idx++;
			}
			controlListView1.Select();
			controlListView1.Focus();
			if(controlListView1[0]!=null)
				controlListView1[0].Selected = true;
		}

		/// <summary>
		/// Stops after one tick, so each Start re-enables the screen exactly once.
		/// </summary>
		private void tmrEnableScreen_Tick(object sender, EventArgs e)
		{
			EnableScreen(true);
			tmrEnableScreen.Stop();
		}
	}

	/// <summary>
	/// A list-view row that shows the device name as its text and the description as its first
	/// subitem, and exposes both values read-only.
	/// </summary>
	public class DeviceItem : System.Windows.Forms.ListViewItem 
	{ 
		private string m_DeviceName; 
		private string m_Desc; 
 
		public DeviceItem(string Devicename, string Desc)
	    { 
			m_DeviceName = Devicename; 
			m_Desc = Desc; 

			base.Text = m_DeviceName; 
			base.SubItems.Add(Desc); 
	    } 
 
	    public string DeviceName 
	    { 
			get 
			{ 
				return m_DeviceName; 
			} 
	    } 
 
	    public string DeviceDesc 
	    { 
			get 
			{ 
				return m_Desc; 
			} 
	    } 
	} 
}
