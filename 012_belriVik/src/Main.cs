/*
 * Shows a live list of machines found by UDP discovery and runs admin actions against the one the
 * user picks. The DiscoveryClient created on Load delivers each message through the delegate to
 * OnDiscoveryMessage, which merges it into _nodes under _lock. RefreshList reads a snapshot of
 * recently seen nodes from GetNodes and rebuilds the list view, which changes only when Refresh is
 * pressed or the hide checkbox is toggled. A right-click opens the context menu for the row's app
 * type. Each menu handler reads the IP and app type from the focused row, passes them to
 * _connection.SelectConnection, and only on success opens a dialog or calls AdminClient or
 * ControlClient.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using teldaLix;
using System.IO;
namespace belriVik
{
	public partial class Main : Form
	{
		/// <summary>
		/// Null until Form1_Load creates it; Form1_FormClosing unregisters it.
		/// </summary>
		private DiscoveryClient _discoveryClient;
		/// <summary>
		/// Built once in the constructor, so the instance handed to DiscoveryClient stays
		/// referenced by the form for its whole lifetime.
		/// </summary>
		private DiscoveryClient.DiscoveryMessageDelegate _discoveryMessageDelegate;
		/// <summary>
		/// Guards _nodes; OnDiscoveryMessage and GetNodes both touch the list only inside this
		/// lock.
		/// </summary>
		private object _lock = new Object();
		/// <summary>
		/// Holds one entry per source IP and class pair; entries are never removed, and GetNodes
		/// filters out stale ones instead.
		/// </summary>
		private List<DiscoveryMessage> _nodes = new List<DiscoveryMessage>();
		/// <summary>
		/// A single connection object that every menu handler re-points at the focused row's IP
		/// before acting.
		/// </summary>
		private Connection _connection = new Connection();
		public Main()
		{
			_discoveryMessageDelegate = new DiscoveryClient.DiscoveryMessageDelegate(OnDiscoveryMessage);
			InitializeComponent();
		}
		private void Form1_Load(object sender, EventArgs e)
		{
			_discoveryClient = new DiscoveryClient(_discoveryMessageDelegate);
		}
		private void OnDiscoveryMessage(string sourceIp, uint messageType, uint param, uint startupFlags, uint flags, string version, string connectedToIp, short dsHostedCompanies, uint processUpTimeMins, string machineName)
		{
			// Any message that is not an announcement is dropped before the lock is taken.
			if (messageType != (uint)UdpMessage.Udp_Announce)
				return;
			// In announcements, param carries the sender's class, which is compared against the
			// spawner and server values later.
			UdpClass clazz = (UdpClass)param;
			bool isNew = true;
			lock (_lock)
			{
				// The loop does not stop at the first match, so any duplicate entries for the same
				// pair are all updated.
				foreach (DiscoveryMessage dm in _nodes)
				{
					if (sourceIp == dm.sourceIp && 
						clazz == dm.param)
					{
						// Only the changing fields are refreshed; version, startupFlags,
						// machineName and messageType keep the values from the first announcement.
						isNew = false;
						dm.lastSeen = DateTime.Now;
						dm.flags = flags;
						dm.processUpTimeMins = processUpTimeMins;
						dm.connectedToIp = connectedToIp;
						dm.dsHostedCompanies = dsHostedCompanies;
					}
				}
				// A pair seen for the first time is appended with every field filled and lastSeen
				// set to now.
				if (isNew)
				{
					DiscoveryMessage d = new DiscoveryMessage();
					d.sourceIp = sourceIp;
					d.messageType = (UdpMessage)messageType;
					d.param = clazz;
					d.startupFlags = startupFlags;
					d.flags = flags;
					d.version = version;
					d.connectedToIp = connectedToIp;
					d.dsHostedCompanies = dsHostedCompanies;
					d.processUpTimeMins = processUpTimeMins;
					d.lastSeen = DateTime.Now;
					d.machineName = machineName;
					_nodes.Add(d);
				}
			}
		}
		/// <summary>
		/// Returns a new list, so callers can iterate it without the lock, but its elements are the
		/// same objects OnDiscoveryMessage keeps updating.
		/// </summary>
		private List<DiscoveryMessage> GetNodes()
		{
			List<DiscoveryMessage> out_list = new List<DiscoveryMessage>();
			TimeSpan time_ts = TimeSpan.FromSeconds(7);
			lock (_lock)
			{
				for (int i = 0; i < _nodes.Count; i ++)
				{
					DiscoveryMessage dm = _nodes[i];
					// A node counts as present while now is before lastSeen plus 7 seconds; one
					// last seen at 10:00:00 drops out from 10:00:07 on.
					if (dm.lastSeen + time_ts > DateTime.Now)
					{
						out_list.Add(dm);
					}
				}
			}
			return out_list;
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			RefreshList();
		}
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			_discoveryClient.Unregister();
		}

		/// <summary>
		/// A menu opens only for a right-click inside the focused row's bounds, chosen by the App
		/// text in subitem 2; any other text opens nothing.
		/// </summary>
		private void lv_MouseUp(object sender, MouseEventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			if (e.Button == MouseButtons.Right)
			{
				if (lv.FocusedItem.Bounds.Contains(e.Location))
				{
    				if (lv.FocusedItem.SubItems[2].Text == "Data Service")
					{
						cmsDs.Show(Cursor.Position);
					}
    				if (lv.FocusedItem.SubItems[2].Text == "Sage Accounts")
					{
						cmsAcc.Show(Cursor.Position);
					}
				}
			}
		}

		/// <summary>
		/// Reads the service's registry settings, edits them in RegSettings, and writes them back
		/// only when the dialog returns OK.
		/// </summary>
		private void menu_reg_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string ip = (lv.FocusedItem.SubItems[1].Text);
			// The third argument is false here and in most handlers; only the connection test
			// passes true.
			if (_connection.SelectConnection(ip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			AdminClient ac = new AdminClient();
			// The struct starts at its default and is filled by the call through ref.
			DataServiceRegSettings reg = default(DataServiceRegSettings);
			if (ac.GetDataServiceRegSettings(ref reg) != ServiceCallResult.RESULT_SUCCESS)
			{
				// error geting reg settings
				MessageBox.Show("Unable to retrieve registry settings from " + lv.FocusedItem.Text, "Registry",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			RegSettings rs = new RegSettings(reg, ac);
			rs.Text = "Registry Settings for " + lv.FocusedItem.Text;
			rs.ShowDialog(this);
			// Cancelling or closing the dialog leaves the remote settings untouched.
			if (rs.DialogResult == DialogResult.OK)
			{
				ac.SetDataServiceRegSettings(rs.GetDataServiceRegSettings());
				return;
			}
		}
		private void cbHide_CheckedChanged(object sender, EventArgs e)
		{
			RefreshList();
		}
		/// <summary>
		/// Clears and rebuilds every row, so the previous focus and selection are lost.
		/// </summary>
		private void RefreshList()
		{
			List<DiscoveryMessage> nodes = GetNodes();
			lv.Items.Clear();
			foreach (DiscoveryMessage dm in nodes)
			{
				string typeString = "";
				// A class that is neither spawner nor server gets an empty App text, so
				// right-clicking its row opens no menu.
				if (dm.param == UdpClass.UDP_CLASS_SPAWNER)
					typeString = "Sage Accounts";
				if (dm.param == UdpClass.UDP_CLASS_SERVER)
					typeString = "Data Service";

				string startupFlag = "No";
				// Only a value of exactly 1 shows Yes; the text goes into subitem 6, which is the
				// Firewall Rule column.
				if (dm.startupFlags == 1u)
					startupFlag = "Yes";
				string companyCount = "0";
				string connectedToIpStr = "";
				if (dm.param == UdpClass.UDP_CLASS_SERVER)
					connectedToIpStr = "n/a";
				if (dm.connectedToIp != "0.0.0.0")
					connectedToIpStr = dm.connectedToIp;
				if (dm.connectedToIp == "127.0.0.1")
					connectedToIpStr = "Local Machine";
				// Zero or negative counts stay "0" and spawners always show n/a, so the hide
				// filter only drops server rows that host nothing.
				if (dm.dsHostedCompanies > 0)
					companyCount = dm.dsHostedCompanies.ToString();
				if (dm.param == UdpClass.UDP_CLASS_SPAWNER)
					companyCount = "n/a";
				if (cbHide.Checked == true && companyCount == "0")
					continue;

				// Subitem order is relied on elsewhere: lv_MouseUp and the menu handlers read IP
				// from index 1 and type from index 2, and export writes indexes 1 to 7.
				ListViewItem lvi = lv.Items.Add(dm.machineName);
				lvi.SubItems.Add(dm.sourceIp);
				lvi.SubItems.Add(typeString);
				lvi.SubItems.Add(dm.version);
				// Integer division splits minutes, e.g. 135 gives 2 Hr and 135 - 120 = 15 Min.
				uint uptimeHrs = dm.processUpTimeMins / 60;
				uint uptimeMin = dm.processUpTimeMins - (uptimeHrs * 60);
				string uptimeStr = uptimeHrs.ToString() + " Hr " + uptimeMin.ToString() + " Min";

    			lvi.SubItems.Add(uptimeStr);
    			lvi.SubItems.Add(connectedToIpStr);
    			lvi.SubItems.Add(startupFlag);
				lvi.SubItems.Add(companyCount);
				// Spawners get image 0; servers and any unknown class get image 1.
				if (dm.param == UdpClass.UDP_CLASS_SPAWNER)
					lvi.ImageIndex = 0;
				else
					lvi.ImageIndex = 1;
			}
		}

		/// <summary>
		/// A false return ends silently here; the success box appears only after SelectConnection
		/// returns true.
		/// </summary>
		private void item_testconnection_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string ip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(ip,
				lv.FocusedItem.SubItems[2].Text,
				true) == false)
				return;
			MessageBox.Show("Successfully connected to service on " + lv.FocusedItem.Text, "Connect",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		/// <summary>
		/// Downloads a fixed remote file to a fixed local path, opens it in notepad, and uploads it
		/// only if its hash changed; an unchanged file produces no upload and no message.
		/// </summary>
		private void menu_editcompanyfile_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = lv.FocusedItem.SubItems[1].Text;
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			AdminClient ac = new AdminClient();
			string file_local = "c:\\company";
			string file_remote = "C:\\programdata\\Sage\\Accounts\\2016\\company";
			if (ac.DownloadFile(file_remote, file_local) != ServiceCallResult.RESULT_SUCCESS)
			{
				MessageBox.Show("Error downloading company file", "Edit Company File",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ac.Disconnect();
				return;
			}
			byte[] hash_1 = Helpers.HashFile(file_local);
			// WaitForExit blocks the UI thread until the editor is closed, so the form does not
			// respond meanwhile.
			Process proc = Process.Start("notepad", "\"" + file_local + "\"");
			proc.WaitForExit();
			byte[] hash_2 = Helpers.HashFile(file_local);
			if (!Helpers.CompareByteArrays(hash_1, hash_2))
			{
				if (ac.UploadFile(file_local, file_remote) == ServiceCallResult.RESULT_SUCCESS)
				{
					MessageBox.Show("Company file successfully saved and uploaded", "Edit Company File",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show("Unable to upload company file. Changes not saved", "Edit Company File",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

		}
		private void menu_Threads_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = lv.FocusedItem.SubItems[1].Text;
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			// The dialog gets no IP; it is opened only after the selection above has succeeded.
			Threads sc = new Threads();
			sc.ShowDialog(this);
		}
		private void menu_Connections_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = lv.FocusedItem.SubItems[1].Text;
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			Connections sc = new Connections();
			sc.ShowDialog(this);
		}
		// restart data service
		private void menu_restart_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			// connect to control client
			ControlClient cc = new ControlClient();
			// A failed connect shows an error and returns before either stop or start is
			// attempted.
			if (cc.Connect(selip, 24, "belriVik") != ServiceCallResult.RESULT_SUCCESS)
			{
				MessageBox.Show("Unable to connect to service on " + selip, "Stop Data Service",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			else
			{
				// stop
				if (cc.ShutdownDataService(selip) == ServiceCallResult.RESULT_SUCCESS)
				{
					MessageBox.Show("Data service stopped successfully on " + selip, "Stop Data Service",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show("Error stopping Data service on " + selip, "Stop Data Service",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// start
				if (cc.StartDataService(selip) == ServiceCallResult.RESULT_SUCCESS)
				{
					MessageBox.Show("Data service started successfully on " + selip, "Start Data Service",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show("Error starting Data service on " + selip, "Start Data Service",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			AdminClient ac = new AdminClient();
			ac.Disconnect();
		}
		private void menu_ClearDownSageDrive_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			// This dialog is given the IP directly, unlike the other dialogs, which take no
			// arguments.
			ClearDownSageDrive cds = new ClearDownSageDrive(selip);
			cds.ShowDialog(this);
		}
		private void menu_ClearBankCloudToken_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			AdminClient ac = new AdminClient();
			// The result is not checked and no message is shown either way.
			ac.ClearBankCloudToken();
		}
		private void menu_ClearSagePISigningKey_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			AdminClient ac = new AdminClient();
			// As with the bank token, nothing is reported back to the user.
			ac.ClearSagePISigningKey();
		}
		private void menu_companies_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			Companies cs = new Companies();
			cs.ShowDialog(this);
		}
		private void menu_OpenFiles_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			OpenFiles of = new OpenFiles();
			of.ShowDialog(this);
		}
		private void menu_GetLogFile_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			AdminClient ac = new AdminClient();
			string remote_path = "c:\\RFSDK Log_v24.txt";
			// The local copy is saved to the desktop with the row's machine name and IP in the
			// file name, so logs from different machines do not share a name.
			string local_path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\RFSDK Log_v24 (" + lv.FocusedItem.Text + " " + selip + ").txt";
			ServiceCallResult result = ac.DownloadFile(remote_path, local_path);
			if (result != ServiceCallResult.RESULT_SUCCESS)
			{
				MessageBox.Show("Error retrieving log file from " + lv.FocusedItem.Text, "Retrieve Log",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				MessageBox.Show("Successfully retrieved log file to desktop from " + lv.FocusedItem.Text, "Retrieve Log",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		private void menu_ServiceCallStats_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			CallStats cs = new CallStats();
			cs.ShowDialog(this);
		}
		private void menu_ServiceMemoryUsage_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			MemoryUsage mu = new MemoryUsage();
			mu.ShowDialog(this);
		}
		private void menu_FlushDns_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			// A static call with no IP; it acts on whatever connection SelectConnection left in
			// place.
			if (AdminClient.FlushDns_v24())
			{
				MessageBox.Show("Successfully flushed DNS cache on " + lv.FocusedItem.Text, "Flush DNS",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show("Error flushing DNS cache on " + lv.FocusedItem.Text, "Flush DNS",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void menu_QueryDataServiceInfo_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			DataServiceInfo dsi = new DataServiceInfo();
			dsi.ShowDialog(this);
		}
		/// <summary>
		/// Writes every row currently in the list (rows hidden by the checkbox are skipped), then
		/// the selected service's details in a fixed order; any exception shows one error box.
		/// </summary>
		private void menu_export_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			AdminClient ac = new AdminClient();
			string path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\sg50 network diagnostics export.txt";
			try
			{
				// This constructor overwrites an existing file at the same path.
				StreamWriter sw = new StreamWriter(path);
				foreach (ListViewItem lvi in lv.Items)
				{
					// Each row becomes ten lines: the begin marker, the machine name, subitems 1
					// to 7 and the end marker.
					sw.WriteLine("Begin - Node");
					sw.WriteLine(lvi.Text);
					sw.WriteLine(lvi.SubItems[1].Text);
					sw.WriteLine(lvi.SubItems[2].Text);
					sw.WriteLine(lvi.SubItems[3].Text);
					sw.WriteLine(lvi.SubItems[4].Text);
					sw.WriteLine(lvi.SubItems[5].Text);
					sw.WriteLine(lvi.SubItems[6].Text);
					sw.WriteLine(lvi.SubItems[7].Text);
					sw.WriteLine("End - Node");
				}
				List<CompanyEx> cxList = new List<CompanyEx>();
				// The results of these AdminClient calls are not checked; a failed query leaves
				// its list empty and that section is simply absent.
				ac.GetCompanyExList(ref cxList);
				foreach (CompanyEx cx in cxList)
				{
					cx.Write(sw);
				}
				List<DataServiceConnection> dscList = new List<DataServiceConnection>();
				ac.GetDataServiceConnectionList(ref dscList);
				foreach (DataServiceConnection dsc in dscList)
				{
					dsc.Write(sw);
				}
				List<FileSession> files = new List<FileSession>();
				ac.GetFileSessions(ref files);
				foreach (FileSession f in files)
				{
					f.Write(sw);
				}
				List<ServerThread> threads = new List<ServerThread>();
				ac.GetServerThreadStatus(ref threads);
				foreach (ServerThread thd in threads)
				{
					thd.Write(sw);
				}
				string si = ac.GetServiceInfo();
				sw.WriteLine(si);
				DataServiceRegSettings drs = default(DataServiceRegSettings);
				ac.GetDataServiceRegSettings(ref drs);
				drs.Write(sw);

				List<MemUsage> memUsageList = new List<MemUsage>();
				ac.QueryMemoryUsage(ref memUsageList);
				foreach (MemUsage memUsage in memUsageList)
				{
					memUsage.Write(sw);
				}

				List<ServiceCallStat> callStatList = new List<ServiceCallStat>();
				ac.QueryServiceCallStats(ref callStatList);
				foreach (ServiceCallStat callStat in callStatList)
				{
					callStat.Write(sw);
				}
				sw.Flush();
				sw.Close();
				MessageBox.Show("Exported information to " + path, "Data Export",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception )
			{
				MessageBox.Show("Error exporting information to " + path, "Data Export",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// The dump list dialog opens only when the query succeeds; a failure returns without a
		/// message.
		/// </summary>
		private void menu_QueryCrashDumps_Click(object sender, EventArgs e)
		{
			if (lv.FocusedItem == null)
				return;
			string selip = (lv.FocusedItem.SubItems[1].Text);
			if (_connection.SelectConnection(selip,
				lv.FocusedItem.SubItems[2].Text,
				false) == false)
				return;
			AdminClient ac = new AdminClient();
			List<string> dmpFiles = new List<string>();
			if (ac.QueryDumpFiles(ref dmpFiles) == ServiceCallResult.RESULT_SUCCESS)
			{
				CrashDumps cd = new CrashDumps(dmpFiles);
				cd.ShowDialog(this);
			}
		}
		/// <summary>
		/// Sorting is handed to ColumnSorter with the clicked column; a later RefreshList rebuilds
		/// the rows in node order.
		/// </summary>
		private void lv_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ColumnSorter.Sort(lv, e);
		}
	}
}
