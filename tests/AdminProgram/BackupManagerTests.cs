using System.IO;
using Enterprise.Tests.DataServiceClients;
using Xunit;

namespace Enterprise.Tests.AdminProgram
{
    /// <summary>
    /// The jobs of 001 (data service client) and 002 (control service client), run from the admin program's stand-in
    /// against the data/control service stand-in (one started per test by DataServiceClients.StandIn).
    /// </summary>
    [Collection("sg50 stand-in")]
    public class BackupManagerTests
    {
        /// <summary>
        /// Each AdminConsole.Run script opens with this line, since the commands after it act on a
        /// connection.
        /// </summary>
        const string Connect = "connect 127.0.0.1";

        [Fact]
        public void Connect_AndRefusedWhileTheServiceIsStopped()
        {
            using (var s = new StandIn())
            {
                // Order matters. The refusal at the end is reached only after "control shutdown"
                // has stopped the service. The 23 given to the second connectraw appears in the
                // missing library name asserted below.
                var o = AdminConsole.Run(Connect, "state", "connectraw 127.0.0.1 \"my app\"", "connectraw 127.0.0.1 23", "disconnect",
                    "connectasync 127.0.0.1", "state",
                    "control connect 127.0.0.1", "control shutdown 127.0.0.1", Connect, "state");
                // Expected texts join adjacent output lines with \n, so they also fix the order in
                // which the commands answered.
                Assert.Contains("connect: ResultSuccess\nconnected=True server=127.0.0.1", o);
                Assert.Contains("connectraw: ResultSuccess", o);
                Assert.Contains("connectasync: ResultSuccess\nconnected=True", o);
                Assert.Contains("connectraw: SecurityDllNotFound\nerror: sg50AdminDll_v23.dll", o);
                // The failed connect leaves no server recorded: state shows "server=" with nothing
                // after it.
                Assert.Contains("control shutdown: ResultSuccess\nconnect: ConnectionError\nconnected=False server= ", o);
            }
        }

        [Fact]
        public void BackupSettings_LoadedAndSaved()
        {
            using (var s = new StandIn())
            {
                // The second "settings" runs after savesettings in the same session, so it reads
                // back what was saved.
                var o = AdminConsole.Run(Connect, "settings",
                    "savesettings IsRegularBackupEnabled=true BackupInterval=2 BackupDrive=E MainBackupLocation=E:\\Safe ImagesEnabled=true",
                    "settings");
                Assert.Contains("IsRegularBackupEnabled=False IsDailyBackupEnabled=True DailyBackupAt=23:00 BackupInterval=4", o);
                Assert.Contains("ImagesEnabled=False", o);
                Assert.Contains("AvailableBackupLocations=[C:, D:, D:\\Backups]", o);
                Assert.Contains("savesettings: ResultSuccess", o);
                Assert.Contains("IsRegularBackupEnabled=True IsDailyBackupEnabled=True DailyBackupAt=23:00 BackupInterval=2", o);
                // Drive and location read back exactly as given, while IsUnderDiskSpaceLimit stays
                // False.
                Assert.Contains("BackupDrive=E IsUnderDiskSpaceLimit=False MainBackupLocation=E:\\Safe", o);
                Assert.Contains("ImagesEnabled=True", o);
                // The main location is offered beside the drives and locations when none of them is it.
                Assert.Contains("AvailableBackupLocations=[C:, D:, D:\\Backups, E:\\Safe]", o);
            }
        }

        [Fact]
        public void ProxySettings_LoadedAndSaved()
        {
            using (var s = new StandIn())
            {
                var o = AdminConsole.Run(Connect, "proxy", "saveproxy UseProxy=true Address=proxy.local:8080 Username=u Password=p Domain=D", "proxy");
                // Before saving, the address is empty, so the next field follows straight after
                // "Address= ".
                Assert.Contains("proxy: ResultSuccess\nUseProxy=False Address= ", o);
                // saveproxy is followed at once by a fresh read, which must return all five saved
                // fields.
                Assert.Contains("saveproxy: ResultSuccess\nproxy: ResultSuccess\nUseProxy=True Address=proxy.local:8080 Username=u Password=p Domain=D", o);
            }
        }

        [Fact]
        public void PerCompanyBackupSwitches()
        {
            using (var s = new StandIn())
            {
                // Each switch command takes several id=on|off pairs. "sort=Id" keeps the rows in
                // the order the assertions expect.
                var o = AdminConsole.Run(Connect, "backup 3=on 1=off", "onedrive 1=off", "list CompanyItem 0 10 sort=Id");
                // A switch command prints one overall result, not one per pair.
                Assert.Contains("backup: True\nonedrive: True", o);
                // Company 1 shows both switches off: IsSelected from "backup 1=off" and
                // IsBackupToOneDrive from "onedrive 1=off".
                Assert.Contains("Id=1 Path=C:\\ProgramData\\Accounts\\COMPANY.000\\ACCDATA IsSelected=False CompanyName=Bridge Street Bakery DataVersion=v24 OverdriveEnabled=False IsBackupToOneDrive=False", o);
                Assert.Contains("Id=3 Path=C:\\ProgramData\\Accounts\\COMPANY.002\\ACCDATA IsSelected=True", o);
            }
        }

        [Fact]
        public void PagedSortedFilteredLists_WithCounts()
        {
            using (var s = new StandIn())
            {
                // A list takes a start index and a page size, so "1 2" skips one row and returns
                // two. A filter is Field:Operator:Value, and "bridge" must match the capitalised
                // company name.
                var o = AdminConsole.Run(Connect,
                    "count BackupItem", "list BackupItem 1 2 sort=Date:desc",
                    "count BackupItem where=CompanyName:Contains:bridge", "list BackupItem 0 10 sort=Size where=CompanyName:Contains:bridge",
                    "count CheckDataItem where=Errors:Equal:0", "list CheckDataItem 0 10 sort=Warnings:desc where=Errors:Equal:0",
                    "count UserItem", "list UserItem 0 1 sort=User:desc",
                    "count EmailNotificationItem", "list EmailNotificationItem 0 10");
                // The output reads "list: rows returned of total matching". With one row skipped
                // under Date descending, backup 3 comes first.
                Assert.Contains("count: 5\nlist: 2 of 5\n  Id=3 CompanyName=Harbour Lights Ltd", o);
                // Count and list agree under the same filter, and ascending Size puts backup 2
                // before backup 1.
                Assert.Contains("\n  Id=2 CompanyName=Bridge Street Bakery BackupPath=D:\\Backups\\Accounts\\COMPANY.000_20261202.001 FileSize=18911232 Status=CheckOk DataVersion=v24 OneDrivebackupStatus=Uploaded Time=2026-12-02 23:00:09\ncount: 2\nlist: 2 of 2\n  Id=1 ", o);
                Assert.Contains("count: 2\nlist: 2 of 2\n  Id=2 Comments=1 Errors=0 Warnings=2 SplitCount=1 CompanyName=Bridge Street Bakery DataVersion=v24 Time=2026-12-02 22:58:33 Status=Warning (One or more checks reported warnings. Hover for details.)\n  Id=1 ", o);
                // A page size of 1 caps the rows returned while the total still counts all three
                // users.
                Assert.Contains("count: 3\nlist: 1 of 3\n  Id=3 UserName=tom Client=WAREHOUSE-PC CompanyName=Harbour Lights Ltd DataVersion=v24 LoginTime=2026-12-14 09:10:05\n", o);
                Assert.Contains("count: 2\nlist: 2 of 2\n  Id=1 EmailAddress=office@bridgestreet.example\n  Id=2 EmailAddress=mary@harbourlights.example", o);
            }
        }

        [Fact]
        public void CompanyCount_MatchesItsPages()
        {
            // Harbour Lights (data priority 100, a remote site) is left out of the pages, so the count leaves it out too.
            using (var s = new StandIn())
                Assert.Contains("count: 2\nlist: 2 of 2\n  Id=1 ", AdminConsole.Run(Connect, "count CompanyItem", "list CompanyItem 0 10 sort=Id", "count CompanyOverviewItem"));
        }

        [Fact]
        public void CompanyOverview_Rows()
        {
            using (var s = new StandIn())
            {
                var o = AdminConsole.Run(Connect, "list CompanyOverviewItem 0 10");
                // Each company is followed by indented status lines. The user line says "user" for
                // exactly one accessible user.
                Assert.Contains("list: 2 of 2\n  Bridge Street Bakery\n    Title=user: 0 selected of 1 accessible Status=CheckOk Info=null\n" +
                    "    Title=Data Integrity warnings reported. Status=Warning Info=null\n" +
                    "    Title=Backups are enabled from now on using your OneDrive Cloud. Status=CheckOk Info=(Last run ", o);
                // Zero accessible users still takes the plural "users".
                Assert.Contains("  Ashgrove Nurseries\n    Title=users: 0 selected of 0 accessible Status=Information Info=null\n" +
                    "    Title=No results found. Status=Disabled Info=null\n    Title=Backups are disabled from now on. Status=Disabled Info=null\n", o);
            }
        }

        [Fact]
        public void CompanyOverview_PluralUsersAndDataCheckErrors()
        {
            using (var s = new StandIn())
            {
                // Harbour Lights becomes a main site, so the overview lists it: two users, a check with errors.
                var o = AdminConsole.Run(Connect, "list CompanyOverviewItem 0 10");
                // While the company is a remote site, the overview leaves it out.
                Assert.DoesNotContain("Harbour Lights", o);
                var ac = s.Admin();
                // BecomeMainSite takes the company's data path and a priority, here 0.
                Assert.True(ac.BecomeMainSite(@"C:\ProgramData\Accounts\COMPANY.001\ACCDATA", 0));
                ac.Disconnect();
                // Page "1 1" skips the first company, and the total now counts three.
                o = AdminConsole.Run(Connect, "list CompanyOverviewItem 1 1");
                Assert.Contains("list: 1 of 3\n  Harbour Lights Ltd\n    Title=users: 0 selected of 2 accessible Status=CheckOk Info=null\n" +
                    "    Title=Data Integrity errors reported. Status=UserAction Info=null\n", o);
            }
        }

        [Fact]
        public void DeleteBackupsAndCheckDataRows()
        {
            using (var s = new StandIn())
            {
                // "delete" takes row ids, or "all" for every row.
                var o = AdminConsole.Run(Connect, "delete BackupItem 1 2", "list BackupItem 0 10 sort=Id", "delete CheckDataItem all", "count CheckDataItem");
                // Three of five backups remain, and Id=3 comes first in id order, so ids 1 and 2
                // were the ones removed.
                Assert.Contains("delete: True\nlist: 3 of 3\n  Id=3 ", o);
                Assert.Contains("delete: True\ncount: 0", o);
            }
        }

        [Fact]
        public void EmailRecipients_EditedAndFlushed()
        {
            using (var s = new StandIn())
            {
                var o = AdminConsole.Run(Connect, "list EmailNotificationItem 0 10", "addemail new@x.example",
                    "removeemail office@bridgestreet.example", "count EmailNotificationItem", "flushemails");
                // One address added and one removed leaves two, and the flush sends to both.
                Assert.Contains("addemail: True\nremoveemail: True\ncount: 2\nflushemails: ResultSuccess (2 sent)", o);
                // This second session lists the edits of the first, so they outlived it.
                o = AdminConsole.Run(Connect, "list EmailNotificationItem 0 10", "delete EmailNotificationItem all", "saveemailconfig", "flushemails");
                Assert.Contains("list: 2 of 2\n  Id=2 EmailAddress=mary@harbourlights.example\n  Id=3 EmailAddress=new@x.example\n", o);
                Assert.Contains("delete: True\nsaveemailconfig: ResultSuccess\nflushemails: ResultSuccess (0 sent)", o);
                // A third session still finds none, so saveemailconfig kept the empty list.
                Assert.Contains("count: 0", AdminConsole.Run(Connect, "count EmailNotificationItem"));
            }
        }

        [Fact]
        public void TotalBackupSize()
        {
            using (var s = new StandIn())
                Assert.Contains("size: 150245376", AdminConsole.Run(Connect, "size"));
        }

        [Fact]
        public void CreateBackupLocation()
        {
            using (var s = new StandIn())
            {
                var o = AdminConsole.Run(Connect, "mklocation C:\\NewBackups", "settings");
                // mklocation prints 0 when the folder was made.
                Assert.Contains("mklocation: 0", o);
                // The new location is added after the existing ones.
                Assert.Contains("AvailableBackupLocations=[C:, D:, D:\\Backups, C:\\NewBackups]", o);
                Assert.True(Directory.Exists(s.ServerFile("c/NewBackups")));
            }
        }

        [Fact]
        public void LicenceCaching()
        {
            using (var s = new StandIn())
            {
                var o = AdminConsole.Run(Connect, "licence", "licence allow on", "licence", "licence clear");
                // "allow on" changes only allowsStoring, and stores stays False.
                Assert.Contains("supports=True canClear=True stores=False allowsStoring=False\nallow: ResultSuccess\nsupports=True canClear=True stores=False allowsStoring=True\nclear: ResultSuccess", o);
            }
        }

        [Fact]
        public void ConnectionClosedNotice_FromAnotherThread()
        {
            using (var s = new StandIn())
            {
                // Kept running between commands so the service can be stopped mid-session while
                // the program waits for the notice.
                var c = new AdminConsole();
                try
                {
                    c.Send(Connect, "connect: ResultSuccess");
                    // The service stops under the program: the native library reports it on this (not the UI) thread.
                    Assert.Equal(teldaLix.ServiceCallResult.Success, s.Control.ShutdownDataService(StandIn.Host));
                    // The notice arrives unprompted. Only after it does state report the
                    // connection as closed.
                    c.WaitFor("notice: -1: Client connection has been closed");
                    c.Send("state", "connected=False");
                }
                finally
                {
                    // Ended even when an assertion fails, so the console process never outlives
                    // the test.
                    c.End();
                }
            }
        }

        [Fact]
        public void FailedCall_DisconnectsAndNotifies()
        {
            using (var s = new StandIn())
            {
                // The service answers this operator as unsupported. The program prints a notice,
                // returns an empty list and drops the connection.
                var o = AdminConsole.Run(Connect, "list BackupItem 0 10 where=Size:MachesAnySmallest:1", "state");
                Assert.Contains("notice: Unsupported: The data service does not support this request.\nlist: 0 of 0\nconnected=False", o);
            }
        }

        [Fact]
        public void Control_ConnectStartShutdownStatusUsers()
        {
            using (var s = new StandIn())
            {
                // Control commands name the host each time and need no "connect". A start against
                // a host with no service ends in ConnectionError.
                var o = AdminConsole.Run("control start 127.0.0.1", "control connect 127.0.0.1", "control status 127.0.0.1",
                    "control users 127.0.0.1", "control shutdown 127.0.0.1", "control status 127.0.0.1", "control start 127.0.0.1",
                    "control status 127.0.0.1", "control start elsewhere.example");
                // Users from the control service carry Id=0 and DataVersion=null.
                Assert.Contains("control status: ResultSuccess Running\ncontrol users: ResultSuccess\n  Id=0 UserName=MANAGER Client=FRONTDESK-PC CompanyName=Bridge Street Bakery DataVersion=null LoginTime=2026-12-14 08:02:11\n  Id=0 UserName=mary ", o);
                Assert.Contains("control shutdown: ResultSuccess\ncontrol status: ResultSuccess Stopped\ncontrol start: ResultSuccess\ncontrol status: ResultSuccess Running\ncontrol start: ConnectionError", o);
            }
        }
    }
}
