using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using teldaLix;
using Xunit;

namespace Enterprise.Tests.DataServiceClients
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, and every test here starts its own
    /// StandIn.
    /// </summary>
    [Collection("sg50 stand-in")]
    public class AdminClientTests
    {
        const ServiceCallResult Ok = ServiceCallResult.Success;

        [Fact]
        public void Control_StartsStopsAndReportsStatusAndUsers()
        {
            using (var s = new StandIn())
            {
                var status = ServiceStatus.Unknown;
                Assert.Equal(Ok, s.Control.GetDataServiceStatus(StandIn.Host, ref status));
                Assert.Equal(ServiceStatus.Running, status);
                var users = new List<User>();
                Assert.Equal(Ok, s.Control.GetConnectedUsers(StandIn.Host, ref users));
                Assert.Equal(new[] { "MANAGER", "mary", "tom" }, users.Select(u => u.UserName));
                Assert.Equal("Harbour Lights Ltd", users[1].CompanyName);

                Assert.Equal(Ok, s.Control.ShutdownDataService(StandIn.Host));
                Assert.Equal(Ok, s.Control.GetDataServiceStatus(StandIn.Host, ref status));
                Assert.Equal(ServiceStatus.Stopped, status);
                // A fresh Connect failing shows the service is really down, not only reported as
                // stopped.
                Assert.Equal(ServiceCallResult.ConnectionError, new AdminClient().Connect(StandIn.Host, "x", ClientType.NetDiagTool));
                Assert.Equal(Ok, s.Control.StartDataService(StandIn.Host));
                // Control only reaches StandIn.Host; any other host gives ConnectionError.
                Assert.Equal(ServiceCallResult.ConnectionError, s.Control.StartDataService("elsewhere.example"));
            }
        }

        [Fact]
        public void Connect_Disconnect_AccessDeniedAndDroppedLink()
        {
            using (var s = new StandIn())
            {
                var denied = new AdminClient();
                // ClientType.Unknown is refused, while NetDiagTool, File and Accounts clients are
                // accepted in these tests.
                Assert.Equal(ServiceCallResult.AccessDenied, denied.Connect(StandIn.Host, "x", ClientType.Unknown));
                Assert.False(denied.IsConnected());

                var ac = s.Admin();
                Assert.True(ac.IsConnected());
                Assert.True(ac.IsConnectedToControlService());
                ac.Disconnect();
                Assert.False(ac.IsConnected());
                var settings = new Settings();
                // After Disconnect, calls return NotConnected instead of reaching the service.
                Assert.Equal(ServiceCallResult.NotConnected, ac.GetSettings(ref settings));

                Assert.Equal(Ok, ac.Connect(StandIn.Host, "x", ClientType.File));
                long closedId = -1;
                // The delegate is kept in a local and held by GC.KeepAlive below, so it stays
                // reachable for as long as the client may invoke it.
                AdminClient.ConnectionClosedDelegate onClosed = (ref long id) => closedId = id;
                ac.SetConnectionClosedCallback(onClosed);
                Assert.Equal(Ok, s.Control.ShutdownDataService(StandIn.Host));
                // Shutting the service down fires the closed callback with a positive id and drops
                // the link.
                Assert.True(closedId > 0);
                Assert.False(ac.IsConnected());
                GC.KeepAlive(onClosed);
            }
        }

        [Fact]
        public void Settings_RoundTrip()
        {
            using (var s = new StandIn())
            {
                var ac = s.Admin();
                var settings = new Settings();
                Assert.Equal(Ok, ac.GetSettings(ref settings));
                Assert.Equal('D', settings.BackupDrive);
                Assert.Equal("23:00", settings.DailyBackupTime);
                Assert.False(settings.LimitReached);
                settings.DailyBackupTime = "21:30";
                settings.RegularBackupStartingAt = "07:15";
                // Zero is kept as zero on the way back, not swapped for a default.
                settings.SpaceLimitGB = 0;
                settings.BackupDrive = 'E';
                settings.RegularBackupEnabled = true;
                Assert.Equal(Ok, ac.SetSettings(settings));
                var back = new Settings();
                // The values are read back over a second connection, so they come from the service
                // and not from this client.
                Assert.Equal(Ok, s.Admin().GetSettings(ref back));
                Assert.Equal(("21:30", "07:15", 'E', true, 0u), (back.DailyBackupTime, back.RegularBackupStartingAt, back.BackupDrive, back.RegularBackupEnabled, back.SpaceLimitGB));
                // This field is never assigned in the test, yet it must come back as Subscription
                // after SetSettings.
                Assert.Equal(OfficeLicenseEntitlement.Subscription, back.OfficeLicenseEntitlement);

                var types = new BackupFileTypes();
                Assert.Equal(Ok, ac.GetBackupTypeSettings(ref types));
                Assert.True(types.AccountsDataEnabled && !types.ImagesEnabled);
                types.ImagesEnabled = true; types.ReportsEnabled = false;
                Assert.Equal(Ok, ac.SetBackupTypeSettings(types));
                var types2 = new BackupFileTypes();
                ac.GetBackupTypeSettings(ref types2);
                Assert.Equal(types, types2);

                var proxy = new ProxySettings { UseProxy = true, ProxyAddress = "proxy.local:8080", Domain = "OFFICE", UserName = "px", Password = "pw" };
                Assert.Equal(Ok, ac.SetProxySettings(proxy));
                var proxy2 = new ProxySettings();
                Assert.Equal(Ok, ac.GetProxySettings(ref proxy2));
                Assert.Equal(proxy, proxy2);

                var reg = new DataServiceRegSettings();
                Assert.Equal(Ok, ac.GetDataServiceRegSettings(ref reg));
                Assert.Equal(30000, reg.m_RequestTimeoutMs);
                reg.m_RequestTimeoutMs = 1234; reg.m_LogVerbose = true; reg.m_RetainSnapshots = true;
                Assert.Equal(Ok, ac.SetDataServiceRegSettings(reg));
                var reg2 = new DataServiceRegSettings();
                ac.GetDataServiceRegSettings(ref reg2);
                Assert.Equal(reg, reg2);
            }
        }

        [Fact]
        public void QueryData_FiltersSortsAndPagesWithTotal()
        {
            using (var s = new StandIn())
            {
                var ac = s.Admin();
                var companies = new List<Company>();
                uint total = 0;
                var sorts = new List<SortCriterion> { new SortCriterion { Column = ColumnName.CompanyName, Descending = true } };
                var filters = new List<FilterCriterion> { new FilterCriterion { Column = ColumnName.DataVersion, Operator = FilterOperator.GreaterEqual, Value = "24" } };
                // The first argument is a row offset and the second a row count. With two matching
                // rows, (0, 1) yields row 0 and (1, 5) yields only row 1. Total is 2 either way.
                Assert.Equal(Ok, ac.QueryData(0, 1, ref companies, ref total, sorts, filters));
                Assert.Equal(2u, total);
                Assert.Equal("Harbour Lights Ltd", companies.Single().CompanyName);
                Assert.Equal(100, companies[0].PriorityLevel);
                Assert.Equal(Ok, ac.QueryData(1, 5, ref companies, ref total, sorts, filters));
                Assert.Equal("Bridge Street Bakery", companies.Single().CompanyName);

                var backups = new List<Backup>();
                var byDate = new List<SortCriterion> { new SortCriterion { Column = ColumnName.Date, Descending = true } };
                var notUploaded = new List<FilterCriterion>
                {
                    new FilterCriterion { Column = ColumnName.BackupItem_ExtraInfo, Operator = FilterOperator.NotEqualTo, Value = "Uploaded" },
                    new FilterCriterion { Column = ColumnName.Backup_SourcePath, Operator = FilterOperator.Contains, Value = @"c:\programdata\accounts\company.001\accdata\" },
                };
                // Both filters apply, so only ids 4 and 3 pass, newest first. Total counts
                // matches, not the page.
                Assert.Equal(Ok, ac.QueryData(0, 10, ref backups, ref total, byDate, notUploaded));
                Assert.Equal(new uint[] { 4, 3 }, backups.Select(b => b.Id));
                Assert.Equal(2u, total);
                Assert.Equal(BackupState.RunWithErrors, backups[0].BackupStatus);
                Assert.Equal(52690944L, backups[0].SizeBytes);

                uint count = 0;
                // Minor is the less-than operator.
                var olderThan = new List<FilterCriterion> { new FilterCriterion { Column = ColumnName.Date, Operator = FilterOperator.Minor, Value = "2026-12-02" } };
                Assert.Equal(Ok, ac.GetCount<CheckDataResult>(olderThan, ref count));
                Assert.Equal(1u, count);
                var bad = new List<FilterCriterion> { new FilterCriterion { Column = ColumnName.SnapshotId, Operator = FilterOperator.Equal, Value = "1" } };
                // SnapshotId does not apply to Company, so the count is refused with Unsupported.
                Assert.Equal(ServiceCallResult.Unsupported, ac.GetCount<Company>(bad, ref count));
            }
        }

        [Fact]
        public void DeleteData_ByIdsThenAll()
        {
            using (var s = new StandIn())
            {
                var ac = s.Admin();
                // The file exists before the delete, so the later check proves the delete removed
                // it.
                string file = s.ServerFile("d/Backups/Accounts/COMPANY.000_20261201.001");
                Assert.True(File.Exists(file));
                // With the flag set, deleting the records also deletes their files under the
                // server root.
                Assert.Equal(Ok, ac.DeleteData<Backup>(new List<uint> { 1, 5 }, true));
                var backups = new List<Backup>();
                uint total = 0;
                ac.QueryData(0, 100, ref backups, ref total, null, null);
                Assert.Equal(new uint[] { 2, 3, 4 }, backups.Select(b => b.Id));
                Assert.False(File.Exists(file));
                long bytes = 0;
                Assert.Equal(Ok, ac.GetTotalBackupBytes(ref bytes));
                // The total is the sum of the sizes of backups 2, 3 and 4. The last term,
                // 52690944, is backup 4, as checked above.
                Assert.Equal(18911232L + 52428800 + 52690944, bytes);

                // An empty id list deletes every CheckDataResult. The count starts at 9, so
                // reading 0 proves it was overwritten.
                Assert.Equal(Ok, ac.DeleteData<CheckDataResult>(new List<uint>(), false));
                uint count = 9;
                ac.GetCount<CheckDataResult>(null, ref count);
                Assert.Equal(0u, count);
            }
        }

        [Fact]
        public void SetBackupEnabled_ChangesCompanyFlags()
        {
            using (var s = new StandIn())
            {
                var ac = s.Admin();
                Assert.Equal(Ok, ac.SetBackupEnabled(new List<Company> { new Company { Id = 1, BackupEnabled = false }, new Company { Id = 3, BackupEnabled = true } }));
                Assert.Equal(Ok, ac.SetOneDriveBackupEnabled(new List<Company> { new Company { Id = 2, IsOneDriveBackupEnabled = true } }));
                var companies = new List<Company>();
                uint total = 0;
                ac.QueryData(0, 10, ref companies, ref total, null, null);
                // With no sort, rows come back by id. Company 2 is left untouched by
                // SetBackupEnabled, so its flag stays true.
                Assert.Equal(new[] { false, true, true }, companies.Select(c => c.BackupEnabled));
                Assert.True(companies[1].IsOneDriveBackupEnabled);
                // An unknown id gives NotFound.
                Assert.Equal(ServiceCallResult.NotFound, ac.SetBackupEnabled(new List<Company> { new Company { Id = 99 } }));
            }
        }

        [Fact]
        public void EmailNotifications_FlushReplacesList()
        {
            using (var s = new StandIn())
            {
                var ac = s.Admin();
                var items = new List<EmailNotification>();
                uint total = 0;
                Assert.Equal(Ok, ac.GetToNotificationEmailAddress(0, 10, ref items, ref total, null, null));
                Assert.Equal(2u, total);
                var list = new List<EmailNotification> { items[1], new EmailNotification { Email = "new@example.org" } };
                // A flush replaces the whole list. The first entry is dropped, the kept one keeps
                // id 2 and the new one gets id 3.
                Assert.Equal(Ok, ac.SetEmailNotifications(list, true));
                items.Clear();
                var sort = new List<SortCriterion> { new SortCriterion { Column = ColumnName.EmailAddress } };
                Assert.Equal(Ok, ac.GetToNotificationEmailAddress(0, 10, ref items, ref total, sort, null));
                Assert.Equal(new[] { "mary@harbourlights.example", "new@example.org" }, items.Select(e => e.Email));
                Assert.Equal(new uint[] { 2, 3 }, items.Select(e => e.Id));
            }
        }

        [Fact]
        public void Discovery_HearsServiceAndAccountsAnnouncements()
        {
            using (var s = new StandIn())
            {
                var heard = new List<DiscoveryMessage>();
                DiscoveryClient.DiscoveryMessageDelegate cb = (ip, type, param, startup, flags, version, to, hosted, up, machine) =>
                {
                    // The callback can run on another thread, so every access to heard takes its
                    // lock.
                    lock (heard) heard.Add(new DiscoveryMessage { sourceIp = ip, messageType = (UdpMessage)type, param = (UdpClass)param, flags = flags, version = version, connectedToIp = to, dsHostedCompanies = hosted, machineName = machine });
                };
                var dc = new DiscoveryClient(cb);
                try
                {
                    s.Admin(ClientType.Accounts);
                    // Polls for at most 60 × 50 ms = 3 s until both the DataService and Accounts
                    // announcements have arrived.
                    for (int i = 0; i < 60 && !HasBoth(heard); i++) Thread.Sleep(50);
                }
                finally { dc.Unregister(); }
                GC.KeepAlive(cb);
                lock (heard)
                {
                    var server = heard.First(m => m.param == UdpClass.UDP_CLASS_SERVER);
                    // dsHostedCompanies is 3, matching the three companies listed elsewhere.
                    Assert.Equal(("127.0.0.1", UdpMessage.Udp_Announce, "24.0.1", (short)3, 1u), (server.sourceIp, server.messageType, server.version, server.dsHostedCompanies, server.flags));
                    Assert.Equal(StandIn.Host, heard.First(m => m.param == UdpClass.UDP_CLASS_SPAWNER).connectedToIp);
                }
            }
        }

        static bool HasBoth(List<DiscoveryMessage> heard)
        {
            lock (heard) return heard.Any(m => m.param == UdpClass.Udp_App_DataService) && heard.Any(m => m.param == UdpClass.Udp_App_Accounts);
        }

        [Fact]
        public void Files_DownloadAndUploadUnderServerRoot()
        {
            using (var s = new StandIn())
            {
                var ac = s.Admin();
                string local = Path.Combine(s.Dir, "log.txt");
                Assert.Equal(Ok, ac.DownloadFile(@"c:\RFSDK Log_v24.txt", local));
                Assert.Contains("Service started", File.ReadAllText(local));
                Assert.Equal(ServiceCallResult.NotFound, ac.DownloadFile(@"c:\missing.txt", local));

                File.WriteAllText(local, "uploaded");
                // Windows paths map under the server root, so C:\... lands at ServerFile("c/...").
                Assert.Equal(Ok, ac.UploadFile(local, @"C:\ProgramData\Accounts\COMPANY.009\notes.txt"));
                Assert.Equal("uploaded", File.ReadAllText(s.ServerFile("c/ProgramData/Accounts/COMPANY.009/notes.txt")));
                var sessions = new List<FileSession>();
                Assert.Equal(Ok, ac.GetFileSessions(ref sessions));
                // One session per transfer, in order: the download is read-only and the upload is
                // writable.
                Assert.Equal(new[] { false, true }, sessions.Select(f => f.m_fWritable));

                var drives = new List<string>();
                Assert.Equal(Ok, ac.GetServerFixedDrives(ref drives));
                Assert.Equal(new[] { "C:", "D:" }, drives);
                // This call returns an int, with 0 for success, not a ServiceCallResult.
                Assert.Equal(0, ac.CreateBackupLocation(@"D:\Offsite"));
                Assert.True(Directory.Exists(s.ServerFile("d/Offsite")));
                var locations = new List<string>();
                Assert.Equal(Ok, ac.GetAvailableBackupLocations(ref locations));
                Assert.Equal(new[] { @"D:\Backups", @"D:\Offsite" }, locations);
            }
        }

        [Fact]
        public void Diagnostics_ReportConnectionsCallsMemoryAndCompanies()
        {
            using (var s = new StandIn())
            {
                var ac = s.Admin();
                var settings = new Settings();
                ac.GetSettings(ref settings);
                // Two calls, so the stats below must count exactly 2 for GetSettings.
                ac.GetSettings(ref settings);

                var conns = new List<DataServiceConnection>();
                Assert.Equal(Ok, ac.GetDataServiceConnectionList(ref conns));
                // Only this client is connected, which is also why the service info reports 1
                // connection.
                Assert.Equal("NetDiagTool", conns.Single().m_Type);
                var stats = new List<ServiceCallStat>();
                Assert.Equal(Ok, ac.QueryServiceCallStats(ref stats));
                var get = stats.Single(c => ac.GetServiceCallName(c.m_RequestType) == "GetSettings");
                Assert.Equal(2, get.m_CallCount);
                var mem = new List<MemUsage>();
                Assert.Equal(Ok, ac.QueryMemoryUsage(ref mem));
                Assert.True(mem.Single().m_WorkingSetSize > 0);
                var threads = new List<ServerThread>();
                Assert.Equal(Ok, ac.GetServerThreadStatus(ref threads));
                Assert.True(threads.Single().m_wasStarted);
                var ex = new List<CompanyEx>();
                Assert.Equal(Ok, ac.GetCompanyExList(ref ex));
                Assert.Equal(("c0ffee02-0002", true, 2, "mary"), (ex[1].m_CloudClientId, ex[1].m_fCloudEnabled, ex[1].m_ChangesetsNotComplete, ex[1].m_LastClashOwner));
                Assert.Contains("3 companies, 1 connections", ac.GetServiceInfo());
                var dumps = new List<string>();
                Assert.Equal(Ok, ac.QueryDumpFiles(ref dumps));
                Assert.Equal("sg50svc_20261130.dmp", dumps.Single());
            }
        }

        [Fact]
        public void Authenticate_ChecksAccountsAndManagerGroup()
        {
            using (var s = new StandIn())
            {
                var ac = s.Admin();
                // The manager scheme needs the manager group, which tom lacks. The Windows logon
                // scheme checks only the password, with an empty domain.
                Assert.Equal(Ok, ac.Authenticate(AuthScheme.AuthScheme_ManagerUserRequired, "manager", "letmein", "OFFICE"));
                Assert.Equal(ServiceCallResult.AccessDenied, ac.Authenticate(AuthScheme.AuthScheme_ManagerUserRequired, "tom", "tompass", "OFFICE"));
                Assert.Equal(Ok, ac.Authenticate(AuthScheme.AuthScheme_WinLogonRequired, "tom", "tompass", ""));
                Assert.Equal(ServiceCallResult.AccessDenied, ac.Authenticate(AuthScheme.AuthScheme_WinLogonRequired, "tom", "wrong", ""));
            }
        }

        [Fact]
        public void SageDrive_CloudIdsFoldersAndMainSite()
        {
            using (var s = new StandIn())
            {
                var ac = s.Admin();
                const string path = @"C:\ProgramData\Accounts\COMPANY.001\ACCDATA";
                // The id matches the one reported for ex[1].
                Assert.Equal("c0ffee02-0002", ac.GetCloudDatasetId(path, true));
                Assert.True(ac.BecomeMainSite(path, 0));
                Assert.Equal(Ok, ac.DeleteDatasetFromSageDriveFolder("c0ffee02-0002"));
                Assert.False(Directory.Exists(Path.Combine(s.Dir, "sagedrive", "c0ffee02-0002")));
                Assert.Equal(Ok, ac.DeleteDatasetFromSageDrive(path));
                var ex = new List<CompanyEx>();
                ac.GetCompanyExList(ref ex);
                // Removing the dataset clears the cloud id, the cloud flag and the priority level.
                Assert.Equal(("", false, 0), (ex[1].m_CloudClientId, ex[1].m_fCloudEnabled, ex[1].m_PriorityLevel));
                // After the removal no collaborate folder is found for COMPANY.001, while
                // COMPANY.000 still has one.
                Assert.Equal(ServiceCallResult.NotFound, ac.DeleteCollaborateFolder(path, true));
                Assert.Equal(Ok, ac.DeleteCollaborateFolder(@"C:\ProgramData\Accounts\COMPANY.000\ACCDATA", true));
            }
        }

        [Fact]
        public void BackupRestoreObservers_AreToldOfRegistration()
        {
            using (var s = new StandIn())
            {
                var ac = s.Admin();
                var told = new List<BackupRestoreNotification>();
                AdminClient.BackupRestoreNotificationDelegate cb = (path, n) => told.Add(n);
                uint id = 0;
                Assert.Equal(Ok, ac.RegisterBackupRestoreNotifications(cb, ref id));
                Assert.Equal(Ok, ac.UnregisterBackupRestoreNotifications(id));
                // The id is spent after one unregister, so a second one gives NotFound.
                Assert.Equal(ServiceCallResult.NotFound, ac.UnregisterBackupRestoreNotifications(id));
                // Both notifications are checked right after the calls with no wait, so they
                // arrive before each call returns.
                Assert.Equal(new[] { BackupRestoreNotification.RegisterBackupRestoreNotifications, BackupRestoreNotification.UnRegisterBackupRestoreNotifications }, told.ToArray());
                GC.KeepAlive(cb);
            }
        }

        [Fact]
        public void ToServiceCallResult_MapsTheExtraCodes()
        {
            Assert.Equal(ServiceCallResult.SCR_SageDriveDeleteFailure, AdminClient.ToServiceCallResult(11));
            Assert.Equal(ServiceCallResult.SCR_SageDriveCloudClientDeleteFailure, AdminClient.ToServiceCallResult(17));
            // Any code without its own mapping falls back to Unsupported.
            Assert.Equal(ServiceCallResult.Unsupported, AdminClient.ToServiceCallResult(18));
        }
    }
}
