/*
 * Starts the tray watcher by reading the accounts data folder from a /D: command-line argument,
 * and stops with an error box if the argument is absent or the folder does not exist. A named
 * mutex keeps a single instance alive. A later instance finds the running instance's window by
 * title, sends it its own folder path in a WM_COPYDATA message, and exits. The first instance runs
 * frmSysTray with the path until that form closes.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Sage.Data.Tmail;
using Sage.Interop.Win32;
using Sage.Tmail.SysTray.Properties;

namespace Sage.Tmail.SysTray {
	internal static class Program {
		#region InterProcessConstants
		public const int SHOW_MAIN_WINDOW = 1024;
		/// <summary>
		/// The receiving form's WndProc tests for the same message id, 0x4A.
		/// </summary>
		public const int WM_COPYDATA = 0x4A;
		#endregion

		private static string _accountsLocation = string.Empty;

		/// <summary>
		/// Returns the text after the first argument starting with "/D:" in any case, so
		/// "/d:C:\Data" yields "C:\Data"; empty when none matches.
		/// </summary>
		private static string GetAccountsLocation() {
			foreach (string argument in Environment.GetCommandLineArgs()) {
				if (argument.ToUpper().StartsWith("/D:")) {
					return argument.Substring(3);
				}
			}

			return string.Empty;
		}

		[STAThread]
		static void Main() {
			_accountsLocation = GetAccountsLocation();
			if (_accountsLocation == string.Empty) {
				Errors.WriteLog(Resources.NoConfigCommandLineError, Errors.eTraceLevel.Verbose);
				MessageBox.Show(Resources.ErrorStartingApplication + Application.ProductName + "  can only be run from within Sage Accounts.", Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Check that the Accounts directory exists
			if (Directory.Exists(_accountsLocation) == false) {
				Errors.WriteLog(Resources.InvalidAccountsLocation, Errors.eTraceLevel.Verbose);
				MessageBox.Show("Unable start " + TmailConstants.ApplicationName + ". The data path " + _accountsLocation + " does not exist.", Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//  Check to see if another instance of this application is running.  If so, we need to shutdown this new instance.
			bool createdNew;
			// Requests initial ownership; createdNew is false when another process already holds a
			// mutex of this name.
			Mutex appMutex = new Mutex(true, "TmailSysTray", out createdNew);
			if (!createdNew) {
				// Matches the Text that frmSysTray.InitializeComponent gives the running
				// instance's hidden form.
				IntPtr watcherWindowHandle = Win32API.FindWindowByPartialName("Transaction Email File Watcher");
				if (!watcherWindowHandle.Equals(IntPtr.Zero)) {
					Win32API.CopyDataStruct cds;
					cds = default(Win32API.CopyDataStruct);
					cds.dwData = (IntPtr)1351;
					// The receiver keeps the bytes only up to the first null, so the ANSI
					// terminator must lie within the cbData bytes sent.
					cds.lpData = (int)Marshal.StringToHGlobalAnsi(_accountsLocation);
					cds.cbData = _accountsLocation.Length * 2;

					// SendMessage waits for the receiving WndProc to return, so the buffer is read
					// before this process exits.
					Win32API.SendMessage(watcherWindowHandle, WM_COPYDATA, IntPtr.Zero, Win32API.VarPtr(cds));
				}

				return;		//  Exit this process
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new frmSysTray(_accountsLocation));
			// Keeps the mutex reachable for the whole Run loop, so later instances still see it as
			// existing.
			GC.KeepAlive(appMutex);
		}
	}
}
