/*
 * Keeps a hidden form whose tray icon reports outbound *.XML files waiting in the configured
 * application data folder. On Load, the parameterless GetConfiguration reads the INI settings
 * under the accounts path, and Initialise points the FileSystemWatcher at ApplicationDataPath and
 * runs a first count. A WM_COPYDATA message from a later instance can switch the accounts path,
 * reloading the configuration and re-running Initialise. A double-click on the icon or the menu
 * brings the main application forward or starts it, then closes this form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Sage.Business.Tmail;
using Sage.Data.Tmail;
using Sage.Interop.Win32;
using Sage.Tmail.SysTray.Properties;

namespace Sage.Tmail.SysTray {
	public class frmSysTray : Form {
		/// <summary>
		/// Null until a GetConfiguration call succeeds; Initialise returns false while it is null.
		/// </summary>
		private ConfigurationSettings _config = null;
		private string _accountsDataPath = string.Empty;

		public frmSysTray(string AccountsLocation) {
			InitializeComponent();
			this._accountsDataPath = AccountsLocation;
		}

		/// <summary>
		/// Only WM_COPYDATA is handled here; every other message goes to the base form.
		/// </summary>
		protected override void WndProc(ref Message m) {
			const int WM_COPYDATA = 0x4A;

			switch (m.Msg) {
				case WM_COPYDATA:
					Win32API.CopyDataStruct cds = (Win32API.CopyDataStruct)m.GetLParam(typeof(Win32API.CopyDataStruct));

					// Convert the copy data into a string.
					byte[] rawString = new byte[cds.cbData];
					Marshal.Copy(new IntPtr(cds.lpData), rawString, 0, cds.cbData);
					// Encoding.Default decodes the ANSI bytes that the sending instance wrote with
					// StringToHGlobalAnsi.
					string newPath = Encoding.Default.GetString(rawString);
					// The data must contain a null; otherwise IndexOf returns -1 and Substring
					// throws.
					newPath = newPath.Substring(0, newPath.IndexOf("\0"));

					// A path equal to the current one, ignoring case, changes nothing.
					if (newPath.ToUpper() != this._accountsDataPath.ToUpper()) {
						this._accountsDataPath = newPath;
						// If the new configuration cannot be loaded, closing the form ends
						// Application.Run and the process.
						if (GetConfiguration(this._accountsDataPath) == false) {
							this.DialogResult = DialogResult.Cancel;
							this.Close();
							return;
						} else {
							this.Initialise();
						}
					}
					break;
				default:
					base.WndProc(ref m);
					break;
			}
		}

		/// <summary>
		/// Rejects an empty or missing accounts folder with an error box, then loads
		/// accountsPath\folder\INI; any constructor exception is logged and returns false.
		/// </summary>
		private bool GetConfiguration() {
			Errors.WriteLog(Resources.DeterminingConfigurationLocation, Errors.eTraceLevel.MethodFlow);

			string _configurationFilePath = string.Empty;
			if (this._accountsDataPath.Length == 0 || !System.IO.Directory.Exists(this._accountsDataPath)) {
				Errors.WriteLog(Resources.NoConfigCommandLineError, Errors.eTraceLevel.Verbose);
				MessageBox.Show(Resources.ErrorStartingApplication + TmailConstants.ApplicationName + "  can only be run from within Sage Accounts.", Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			_configurationFilePath = this._accountsDataPath + @"\" + TmailConstants.ApplicationFolderName + @"\" + TmailConstants.ApplicationINIFileName;

			try {
				this._config = new ConfigurationSettings(_configurationFilePath);
				Errors.WriteLog("The configuration file '" + _configurationFilePath + "' was successfully loaded.", Errors.eTraceLevel.Verbose);
			} catch (Exception e) {
				Errors.WriteLog(Resources.ConfigFileLoadFailed + e.Message, Errors.eTraceLevel.Verbose);
				return false;
			}

			return true;
		}


		/// <summary>
		/// Loads the same INI path as the parameterless overload, without the folder check or
		/// message box, building it from _accountsDataPath, which WndProc sets before this call.
		/// </summary>
		private bool GetConfiguration(string DataPath) {
			string _configurationFilePath = string.Empty;

			_configurationFilePath = this._accountsDataPath + @"\" + TmailConstants.ApplicationFolderName + @"\" + TmailConstants.ApplicationINIFileName;

			try {
				this._config = new ConfigurationSettings(_configurationFilePath);
				Errors.WriteLog("The configuration file '" + _configurationFilePath + "' was successfully loaded.", Errors.eTraceLevel.Verbose);
			} catch (Exception e) {
				Errors.WriteLog(Resources.ConfigFileLoadFailed + e.Message, Errors.eTraceLevel.Verbose);
				return false;
			}

			return true;
		}

		private void quitToolStripMenuItem1_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void showMainWindowToolStripMenuItem_Click(object sender, EventArgs e) {
			this.ShowMainWindow();
		}

		/// <summary>
		/// Brings a window whose title contains the main application's name forward. If none
		/// exists, it starts the executable from ApplicationPath with /D:"path" so it gets the same
		/// folder. On a launch failure the tray stays open; otherwise the icon is hidden and the
		/// form closes.
		/// </summary>
		private void ShowMainWindow() {
			IntPtr appMainWindowHandle = Win32API.FindWindowByPartialName("Sage 50 Transaction Email");
			if (!appMainWindowHandle.Equals(IntPtr.Zero)) {
				Win32API.SetForegroundWindow(appMainWindowHandle);
			} else {
				Process _newProcess = new Process();
				_newProcess.StartInfo.FileName = this._config.ApplicationPath + @"\" + TmailConstants.ApplicationEXEFileName;
				_newProcess.StartInfo.Arguments = "/D:\"" + this._accountsDataPath + "\"";
				bool _started;
				try {
					// Start can return false as well as throw, and both cases go to the warning
					// below.
					_started = _newProcess.Start();
				} catch (Win32Exception) {
					_started = false;
				}
				if (_started == false) {
					Errors.WriteLog(Resources.MissingTmailEXE, Errors.eTraceLevel.Verbose);
					MessageBox.Show("There was a problem starting Transaction Email.", Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			// Hiding the icon first keeps it from lingering in the tray after the form closes.
			this.nfiOutboundFileNotify.Visible = false;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmSysTray_Load(object sender, EventArgs e) {
			// ******  Hide the Form Window  ******
			this.Visible = false;  // Hide form

			// Get the configuration settings
			if (this.GetConfiguration() == false) {
				Errors.WriteLog("Unable to determine configuration file location", Errors.eTraceLevel.Verbose);
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				return;
			}

			this.Initialise();
		}

		private bool Initialise() {
			if (this._config == null) {
				return false;
			}
			// Events stay off while Path changes, then resume for the new folder.
			this.fswOutboundFiles.EnableRaisingEvents = false;
			this.nfiOutboundFileNotify.Visible = false;
			this.nfiOutboundFileNotify.Text = Resources.WaitingForNewMessage;
			this.fswOutboundFiles.Path = this._config.ApplicationDataPath;
			this.fswOutboundFiles.EnableRaisingEvents = true;
			// Counts files that arrived before the watcher was started.
			this.CheckForOutboundMessages();
			return true;
		}

		/// <summary>
		/// SynchronizingObject is this form, so the handler runs on the UI thread and can update
		/// the NotifyIcon.
		/// </summary>
		private void fswOutboundFiles_Created(object sender, System.IO.FileSystemEventArgs e) {
			Errors.WriteLog(Resources.NewOutboundFile, Errors.eTraceLevel.Errors);
			this.CheckForOutboundMessages();
		}

		/// <summary>
		/// Same "/D:" parsing as Program's version, with method-flow logging.
		/// </summary>
		private string GetAccountsLocation() {
			Errors.WriteLog("Determining Accounts data location", Errors.eTraceLevel.MethodFlow);

			foreach (string _argument in Environment.GetCommandLineArgs()) {
				if (_argument.ToUpper().StartsWith("/D:")) {
					return _argument.Substring(3);
				}
			}

			Errors.WriteLog("Failed to determine Accounts data location", Errors.eTraceLevel.MethodFlow);

			return string.Empty;
		}

		/// <summary>
		/// Determines if the there are files waiting to be imported.
		/// </summary>
		private void CheckForOutboundMessages() {
			FileIO _fileIO = new FileIO(this._config.ApplicationDataPath);
			// With no files, the icon keeps its current text and visibility.
			if (_fileIO.OutboundFileCount > 0) {
				this.nfiOutboundFileNotify.Text = _fileIO.OutboundFileCount + " outbound message(s) waiting.";
				this.nfiOutboundFileNotify.Visible = true;
				this.nfiOutboundFileNotify.BalloonTipText = this.nfiOutboundFileNotify.Text;
				// The balloon is requested for 5000 ms.
				this.nfiOutboundFileNotify.ShowBalloonTip(5000);
			}
		}

		private void frmSysTray_VisibleChanged(object sender, EventArgs e) {
			// Re-hides the form whenever it is shown, so only the tray icon is seen.
			this.Visible = false;
		}

		private void nfiOutboundFileNotify_DoubleClick(object sender, EventArgs e) {
			this.ShowMainWindow();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;
		private Label lblTitle;
		private ContextMenuStrip SystemTrayContextMenu;
		private ToolStripMenuItem showMainWindowToolStripMenuItem;
		private ToolStripMenuItem quitToolStripMenuItem1;
		private System.IO.FileSystemWatcher fswOutboundFiles;
		private NotifyIcon nfiOutboundFileNotify;

		/// <summary>
		/// The Text set below is the title that Program searches for, so the two strings must stay
		/// in step.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSysTray));
			this.lblTitle = new Label();
			this.SystemTrayContextMenu = new ContextMenuStrip(this.components);
			this.showMainWindowToolStripMenuItem = new ToolStripMenuItem();
			this.quitToolStripMenuItem1 = new ToolStripMenuItem();
			this.fswOutboundFiles = new System.IO.FileSystemWatcher();
			this.nfiOutboundFileNotify = new NotifyIcon(this.components);
			this.SystemTrayContextMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fswOutboundFiles)).BeginInit();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Location = new Point(44, 40);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new Size(177, 24);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Transaction Email";
			// 
			// SystemTrayContextMenu
			// 
			this.SystemTrayContextMenu.Items.AddRange(new ToolStripItem[] {
				this.showMainWindowToolStripMenuItem,
				this.quitToolStripMenuItem1});
			this.SystemTrayContextMenu.Name = "SystemTrayContextMenu";
			this.SystemTrayContextMenu.Size = new Size(178, 48);
			// 
			// showMainWindowToolStripMenuItem
			// 
			this.showMainWindowToolStripMenuItem.Name = "showMainWindowToolStripMenuItem";
			this.showMainWindowToolStripMenuItem.Size = new Size(177, 22);
			this.showMainWindowToolStripMenuItem.Text = "Show Main Window";
			this.showMainWindowToolStripMenuItem.Click += new EventHandler(this.showMainWindowToolStripMenuItem_Click);
			// 
			// quitToolStripMenuItem1
			// 
			this.quitToolStripMenuItem1.Name = "quitToolStripMenuItem1";
			this.quitToolStripMenuItem1.Size = new Size(177, 22);
			this.quitToolStripMenuItem1.Text = "Quit";
			this.quitToolStripMenuItem1.Click += new EventHandler(this.quitToolStripMenuItem1_Click);
			// 
			// fswOutboundFiles
			// 
			this.fswOutboundFiles.EnableRaisingEvents = true;
			this.fswOutboundFiles.Filter = "*.XML";
			this.fswOutboundFiles.SynchronizingObject = this;
			this.fswOutboundFiles.Created += new System.IO.FileSystemEventHandler(this.fswOutboundFiles_Created);
			// 
			// nfiOutboundFileNotify
			// 
			this.nfiOutboundFileNotify.BalloonTipIcon = ToolTipIcon.Info;
			this.nfiOutboundFileNotify.BalloonTipTitle = "Transaction Email";
			this.nfiOutboundFileNotify.ContextMenuStrip = this.SystemTrayContextMenu;
			this.nfiOutboundFileNotify.Icon = ((Icon)(resources.GetObject("nfiOutboundFileNotify.Icon")));
			this.nfiOutboundFileNotify.Text = "Waiting for new messages";
			this.nfiOutboundFileNotify.DoubleClick += new EventHandler(this.nfiOutboundFileNotify_DoubleClick);
			// 
			// frmSysTray
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(292, 266);
			this.ControlBox = false;
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSysTray";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Transaction Email File Watcher";
			this.TransparencyKey = SystemColors.Control;
			this.Load += new EventHandler(this.frmSysTray_Load);
			this.VisibleChanged += new EventHandler(this.frmSysTray_VisibleChanged);
			this.SystemTrayContextMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fswOutboundFiles)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
