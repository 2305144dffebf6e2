namespace belriVik
{
	partial class Main
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			this.btnRefresh = new System.Windows.Forms.Button();
			this.lv = new System.Windows.Forms.ListView();
			this.Machine = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.il = new System.Windows.Forms.ImageList(this.components);
			this.cmsAcc = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menu_editcompanyfile = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsDs = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menu_TestDsConnection = new System.Windows.Forms.ToolStripMenuItem();
			this._____sep1 = new System.Windows.Forms.ToolStripSeparator();
			this.menu_ClearDownSageDrive = new System.Windows.Forms.ToolStripMenuItem();
			this.menu_ClearBankCloudToken = new System.Windows.Forms.ToolStripMenuItem();
			this.menu_QueryCompanies = new System.Windows.Forms.ToolStripMenuItem();
			this.menu_QueryConnections = new System.Windows.Forms.ToolStripMenuItem();
			this.menu_QueryOpenFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.menu_QueryThreads = new System.Windows.Forms.ToolStripMenuItem();
			this.menu_QueryCrashDumps = new System.Windows.Forms.ToolStripMenuItem();
			this._____sep2 = new System.Windows.Forms.ToolStripSeparator();
			this.menu_QueryDataServiceInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.menu_ChangeDsRegistry = new System.Windows.Forms.ToolStripMenuItem();
			this._____sep3 = new System.Windows.Forms.ToolStripSeparator();
			this.menu_ServiceMemoryUsage = new System.Windows.Forms.ToolStripMenuItem();
			this.menu_ServiceCallStats = new System.Windows.Forms.ToolStripMenuItem();
			this._____sep4 = new System.Windows.Forms.ToolStripSeparator();
			this.menu_FlushDns = new System.Windows.Forms.ToolStripMenuItem();
			this._____sep5 = new System.Windows.Forms.ToolStripSeparator();
			this.menu_GetLogFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menu_RestartDs = new System.Windows.Forms.ToolStripMenuItem();
			this.menu_export = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.cbHide = new System.Windows.Forms.CheckBox();
			this.menu_ClearSagePISigningKey = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsAcc.SuspendLayout();
			this.cmsDs.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(749, 415);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(71, 27);
			this.btnRefresh.TabIndex = 0;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// lv
			// 
			this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.Machine,
			this.columnHeader7,
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader5,
			this.columnHeader4,
			this.columnHeader6});
			this.lv.FullRowSelect = true;
			this.lv.Location = new System.Drawing.Point(12, 12);
			this.lv.MultiSelect = false;
			this.lv.Name = "lv";
			this.lv.Size = new System.Drawing.Size(829, 397);
			this.lv.SmallImageList = this.il;
			this.lv.TabIndex = 1;
			this.lv.UseCompatibleStateImageBehavior = false;
			this.lv.View = System.Windows.Forms.View.Details;
			this.lv.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lv_ColumnClick);
			this.lv.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lv_MouseUp);
			// 
			// Machine
			// 
			this.Machine.Text = "Machine";
			this.Machine.Width = 160;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "IP";
			this.columnHeader7.Width = 100;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "App";
			this.columnHeader1.Width = 100;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Version";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Up Time";
			this.columnHeader3.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.DisplayIndex = 6;
			this.columnHeader5.Text = "Connected To";
			this.columnHeader5.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.DisplayIndex = 5;
			this.columnHeader4.Text = "Firewall Rule";
			this.columnHeader4.Width = 80;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Dataset Count";
			this.columnHeader6.Width = 100;
			// 
			// il
			// 
			this.il.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
			this.il.TransparentColor = System.Drawing.Color.Transparent;
			this.il.Images.SetKeyName(0, "pic1.png");
			this.il.Images.SetKeyName(1, "pic2.png");
			// 
			// cmsAcc
			// 
			this.cmsAcc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menu_editcompanyfile});
			this.cmsAcc.Name = "cmsAcc";
			this.cmsAcc.Size = new System.Drawing.Size(167, 26);
			// 
			// menu_editcompanyfile
			// 
			this.menu_editcompanyfile.Name = "menu_editcompanyfile";
			this.menu_editcompanyfile.Size = new System.Drawing.Size(166, 22);
			this.menu_editcompanyfile.Text = "Edit company file";
			this.menu_editcompanyfile.Click += new System.EventHandler(this.menu_editcompanyfile_Click);
			// 
			// cmsDs
			// 
			this.cmsDs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menu_TestDsConnection,
			this._____sep1,
			this.menu_ClearDownSageDrive,
			this.menu_ClearBankCloudToken,
			this.menu_ClearSagePISigningKey,
			this.menu_QueryCompanies,
			this.menu_QueryConnections,
			this.menu_QueryOpenFiles,
			this.menu_QueryThreads,
			this.menu_QueryCrashDumps,
			this._____sep2,
			this.menu_QueryDataServiceInfo,
			this.menu_ChangeDsRegistry,
			this._____sep3,
			this.menu_ServiceMemoryUsage,
			this.menu_ServiceCallStats,
			this._____sep4,
			this.menu_FlushDns,
			this._____sep5,
			this.menu_GetLogFile,
			this.menu_RestartDs,
			this.menu_export});
			this.cmsDs.Name = "cmsDs";
			this.cmsDs.Size = new System.Drawing.Size(290, 430);
			// 
			// menu_TestDsConnection
			// 
			this.menu_TestDsConnection.Name = "menu_TestDsConnection";
			this.menu_TestDsConnection.Size = new System.Drawing.Size(289, 22);
			this.menu_TestDsConnection.Text = "Test data service connection";
			this.menu_TestDsConnection.Click += new System.EventHandler(this.item_testconnection_Click);
			// 
			// _____sep1
			// 
			this._____sep1.Name = "_____sep1";
			this._____sep1.Size = new System.Drawing.Size(286, 6);
			// 
			// menu_ClearDownSageDrive
			// 
			this.menu_ClearDownSageDrive.Name = "menu_ClearDownSageDrive";
			this.menu_ClearDownSageDrive.Size = new System.Drawing.Size(289, 22);
			this.menu_ClearDownSageDrive.Text = "Clear Down Sage Drive/Change Priority...";
			this.menu_ClearDownSageDrive.Click += new System.EventHandler(this.menu_ClearDownSageDrive_Click);
			// 
			// menu_ClearBankCloudToken
			// 
			this.menu_ClearBankCloudToken.Name = "menu_ClearBankCloudToken";
			this.menu_ClearBankCloudToken.Size = new System.Drawing.Size(289, 22);
			this.menu_ClearBankCloudToken.Text = "Clear Bank Cloud Token";
			this.menu_ClearBankCloudToken.Click += new System.EventHandler(this.menu_ClearBankCloudToken_Click);
			// 
			// menu_QueryCompanies
			// 
			this.menu_QueryCompanies.Name = "menu_QueryCompanies";
			this.menu_QueryCompanies.Size = new System.Drawing.Size(289, 22);
			this.menu_QueryCompanies.Text = "Query companies...";
			this.menu_QueryCompanies.Click += new System.EventHandler(this.menu_companies_Click);
			// 
			// menu_QueryConnections
			// 
			this.menu_QueryConnections.Name = "menu_QueryConnections";
			this.menu_QueryConnections.Size = new System.Drawing.Size(289, 22);
			this.menu_QueryConnections.Text = "Query connections...";
			this.menu_QueryConnections.Click += new System.EventHandler(this.menu_Connections_Click);
			// 
			// menu_QueryOpenFiles
			// 
			this.menu_QueryOpenFiles.Name = "menu_QueryOpenFiles";
			this.menu_QueryOpenFiles.Size = new System.Drawing.Size(289, 22);
			this.menu_QueryOpenFiles.Text = "Query open files...";
			this.menu_QueryOpenFiles.Click += new System.EventHandler(this.menu_OpenFiles_Click);
			// 
			// menu_QueryThreads
			// 
			this.menu_QueryThreads.Name = "menu_QueryThreads";
			this.menu_QueryThreads.Size = new System.Drawing.Size(289, 22);
			this.menu_QueryThreads.Text = "Query threads...";
			this.menu_QueryThreads.Click += new System.EventHandler(this.menu_Threads_Click);
			// 
			// menu_QueryCrashDumps
			// 
			this.menu_QueryCrashDumps.Name = "menu_QueryCrashDumps";
			this.menu_QueryCrashDumps.Size = new System.Drawing.Size(289, 22);
			this.menu_QueryCrashDumps.Text = "Query crash dumps...";
			this.menu_QueryCrashDumps.Click += new System.EventHandler(this.menu_QueryCrashDumps_Click);
			// 
			// _____sep2
			// 
			this._____sep2.Name = "_____sep2";
			this._____sep2.Size = new System.Drawing.Size(286, 6);
			// 
			// menu_QueryDataServiceInfo
			// 
			this.menu_QueryDataServiceInfo.Name = "menu_QueryDataServiceInfo";
			this.menu_QueryDataServiceInfo.Size = new System.Drawing.Size(289, 22);
			this.menu_QueryDataServiceInfo.Text = "Query data service info...";
			this.menu_QueryDataServiceInfo.Click += new System.EventHandler(this.menu_QueryDataServiceInfo_Click);
			// 
			// menu_ChangeDsRegistry
			// 
			this.menu_ChangeDsRegistry.Name = "menu_ChangeDsRegistry";
			this.menu_ChangeDsRegistry.Size = new System.Drawing.Size(289, 22);
			this.menu_ChangeDsRegistry.Text = "Change data service registry settings...";
			this.menu_ChangeDsRegistry.Click += new System.EventHandler(this.menu_reg_Click);
			// 
			// _____sep3
			// 
			this._____sep3.Name = "_____sep3";
			this._____sep3.Size = new System.Drawing.Size(286, 6);
			// 
			// menu_ServiceMemoryUsage
			// 
			this.menu_ServiceMemoryUsage.Name = "menu_ServiceMemoryUsage";
			this.menu_ServiceMemoryUsage.Size = new System.Drawing.Size(289, 22);
			this.menu_ServiceMemoryUsage.Text = "Service memory usage...";
			this.menu_ServiceMemoryUsage.Click += new System.EventHandler(this.menu_ServiceMemoryUsage_Click);
			// 
			// menu_ServiceCallStats
			// 
			this.menu_ServiceCallStats.Name = "menu_ServiceCallStats";
			this.menu_ServiceCallStats.Size = new System.Drawing.Size(289, 22);
			this.menu_ServiceCallStats.Text = "Service call stats...";
			this.menu_ServiceCallStats.Click += new System.EventHandler(this.menu_ServiceCallStats_Click);
			// 
			// _____sep4
			// 
			this._____sep4.Name = "_____sep4";
			this._____sep4.Size = new System.Drawing.Size(286, 6);
			// 
			// menu_FlushDns
			// 
			this.menu_FlushDns.Name = "menu_FlushDns";
			this.menu_FlushDns.Size = new System.Drawing.Size(289, 22);
			this.menu_FlushDns.Text = "Flush DNS";
			this.menu_FlushDns.Click += new System.EventHandler(this.menu_FlushDns_Click);
			// 
			// _____sep5
			// 
			this._____sep5.Name = "_____sep5";
			this._____sep5.Size = new System.Drawing.Size(286, 6);
			// 
			// menu_GetLogFile
			// 
			this.menu_GetLogFile.Name = "menu_GetLogFile";
			this.menu_GetLogFile.Size = new System.Drawing.Size(289, 22);
			this.menu_GetLogFile.Text = "Get log file";
			this.menu_GetLogFile.Click += new System.EventHandler(this.menu_GetLogFile_Click);
			// 
			// menu_RestartDs
			// 
			this.menu_RestartDs.Name = "menu_RestartDs";
			this.menu_RestartDs.Size = new System.Drawing.Size(289, 22);
			this.menu_RestartDs.Text = "Restart data service";
			this.menu_RestartDs.Click += new System.EventHandler(this.menu_restart_Click);
			// 
			// menu_export
			// 
			this.menu_export.Name = "menu_export";
			this.menu_export.Size = new System.Drawing.Size(289, 22);
			this.menu_export.Text = "Export info";
			this.menu_export.Click += new System.EventHandler(this.menu_export_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(226, 22);
			this.toolStripMenuItem6.Text = "Performance data...";
			// 
			// cbHide
			// 
			this.cbHide.AutoSize = true;
			this.cbHide.Location = new System.Drawing.Point(549, 425);
			this.cbHide.Name = "cbHide";
			this.cbHide.Size = new System.Drawing.Size(194, 17);
			this.cbHide.TabIndex = 2;
			this.cbHide.Text = "Hide data services with no datasets";
			this.cbHide.UseVisualStyleBackColor = true;
			this.cbHide.CheckedChanged += new System.EventHandler(this.cbHide_CheckedChanged);
			// 
			// menu_ClearSagePISigningKey
			// 
			this.menu_ClearSagePISigningKey.Name = "menu_ClearSagePISigningKey";
			this.menu_ClearSagePISigningKey.Size = new System.Drawing.Size(289, 22);
			this.menu_ClearSagePISigningKey.Text = "Clear SagePI Token";
			this.menu_ClearSagePISigningKey.Click += new System.EventHandler(this.menu_ClearSagePISigningKey_Click);
			// 
			// Main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(853, 454);
			this.Controls.Add(this.cbHide);
			this.Controls.Add(this.lv);
			this.Controls.Add(this.btnRefresh);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "Main";
			this.Text = "Sage Accounts network auto detect v24";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.cmsAcc.ResumeLayout(false);
			this.cmsDs.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.ListView lv;
		private System.Windows.Forms.ColumnHeader Machine;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ContextMenuStrip cmsAcc;
		private System.Windows.Forms.ToolStripMenuItem menu_editcompanyfile;
		private System.Windows.Forms.ContextMenuStrip cmsDs;
		private System.Windows.Forms.ToolStripMenuItem menu_TestDsConnection;
		private System.Windows.Forms.ToolStripSeparator _____sep4;
		private System.Windows.Forms.ToolStripMenuItem menu_GetLogFile;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem menu_QueryDataServiceInfo;
		private System.Windows.Forms.ToolStripSeparator _____sep1;
		private System.Windows.Forms.ToolStripMenuItem menu_ChangeDsRegistry;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.CheckBox cbHide;
		private System.Windows.Forms.ImageList il;
		private System.Windows.Forms.ToolStripMenuItem menu_QueryConnections;
		private System.Windows.Forms.ToolStripMenuItem menu_QueryOpenFiles;
		private System.Windows.Forms.ToolStripMenuItem menu_QueryThreads;
		private System.Windows.Forms.ToolStripMenuItem menu_QueryCompanies;
		private System.Windows.Forms.ToolStripMenuItem menu_RestartDs;
		private System.Windows.Forms.ToolStripSeparator _____sep2;
		private System.Windows.Forms.ToolStripSeparator _____sep3;
		private System.Windows.Forms.ToolStripMenuItem menu_ServiceMemoryUsage;
		private System.Windows.Forms.ToolStripMenuItem menu_ServiceCallStats;
		private System.Windows.Forms.ToolStripMenuItem menu_FlushDns;
		private System.Windows.Forms.ToolStripSeparator _____sep5;
		private System.Windows.Forms.ToolStripMenuItem menu_export;
		private System.Windows.Forms.ToolStripMenuItem menu_QueryCrashDumps;
		private System.Windows.Forms.ToolStripMenuItem menu_ClearDownSageDrive;
		private System.Windows.Forms.ToolStripMenuItem menu_ClearBankCloudToken;
		private System.Windows.Forms.ToolStripMenuItem menu_ClearSagePISigningKey;
	}
}
