using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Enterprise.Tests.DataServiceClients;
using teldaLix;
using Xunit;

namespace Enterprise.Tests.BelriVik
{
    // 012 belriVik: its main window run against the data/control service stand-in, its menus clicked as a
    // user clicks them. Every dialog it opens is recorded (title, message, labels and rows) and then
    // answered: by the test where it says so, else with Yes/OK or closed.
    [Collection("sg50 stand-in")]
    public class BelriVikTests
    {
        sealed class App : IDisposable
        {
            public readonly StandIn Service = new StandIn();
            public readonly List<string> Seen = new List<string>();
            public Func<Form, bool> Answer;
            /// <summary>
            /// XDG_DESKTOP_DIR is pointed here so files the app saves to the desktop land in this
            /// folder.
            /// </summary>
            public readonly string Desktop = Path.Combine(Path.GetTempPath(), "belrivik-" + Guid.NewGuid().ToString("N"));
            /// <summary>
            /// Dialogs already recorded; a form is recorded once for as long as it stays visible.
            /// </summary>
            readonly HashSet<Form> _open = new HashSet<Form>();
            readonly Thread _thread;
            Form _main;

            public App()
            {
                Directory.CreateDirectory(Desktop);
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Desktop);
                var shown = new ManualResetEvent(false);
                // The window runs its own STA thread and message loop, and the test thread reaches
                // it through Invoke.
                _thread = new Thread(() =>
                {
                    _main = new belriVik.Main();
                    // Ticks on the UI thread every 50 ms, and still tick while a modal dialog runs
                    // its own loop, so Sweep sees every dialog.
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => Sweep();
                    timer.Start();
                    // Mono's WinForms synchronisation context posts (a BackgroundWorker's completion, say) to one
                    // control made on the first UI thread the process had; this test process has had others.
                    new WindowsFormsSynchronizationContext();
                    var invoker = new Control();
                    invoker.CreateControl();
                    // Replaces the control that Mono's private static field holds with one made on
                    // this thread.
                    typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, invoker);
                    _main.Shown += (s, e) => shown.Set();
                    Application.Run(_main);
                });
                _thread.SetApartmentState(ApartmentState.STA);
                _thread.Start();
                // No test touches the window until it has been shown, waiting up to 20 s.
                Assert.True(shown.WaitOne(20000));
            }

            /// <summary>
            /// Reads a private field by name, so renaming that field in the form breaks the tests
            /// at run time.
            /// </summary>
            T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            public ListView List => Field<ListView>(_main, "lv");
            public CheckBox Hide => Field<CheckBox>(_main, "cbHide");

            /// <summary>
            /// Calls the protected handler directly, raising the same event a header click raises.
            /// </summary>
            public void ClickColumn(int column) => Do(() => typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(List, new object[] { new ColumnClickEventArgs(column) }));

            /// <summary>
            /// Invoke blocks until the action has run on the UI thread, and rethrows its exceptions
            /// here.
            /// </summary>
            public void Do(Action action) => _main.Invoke(action);

            // Refreshes the node list until the rows are there, as a user presses Refresh.
            public List<string> Nodes(Func<List<string>, bool> ready)
            {
                List<string> rows = null;
                // Up to 100 tries 100 ms apart. The last rows are returned even if never ready, so
                // the assertion shows what was there.
                for (int i = 0; i < 100; i++)
                {
                    Do(() => Field<Button>(_main, "btnRefresh").PerformClick());
                    rows = Rows(List);
                    if (ready(rows)) break;
                    Thread.Sleep(100);
                }
                return rows;
            }

            // Right-clicks the row of the given app and picks a menu item.
            public void Menu(string app, string item)
            {
                // Cleared first, so Saw finds only dialogs opened by this action.
                Seen.Clear();
                // Column 2 of a row holds the app name.
                Nodes(rows => rows.Any(r => r.Split('|')[2] == app));
                Do(() =>
                {
                    // The menu acts on the focused row.
                    List.Items.Cast<ListViewItem>().First(i => i.SubItems[2].Text == app).Focused = true;
                    Field<ToolStripMenuItem>(_main, item).PerformClick();
                });
            }

            static List<string> Rows(ListView lv) =>
                lv.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToList();

            static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

            void Sweep()
            {
                // A closed form is forgotten, so if it is shown again it is recorded again.
                _open.RemoveWhere(f => !f.Visible);
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Skips the main window, forms owned by another thread, and forms already
                    // recorded.
                    if (f == _main || !f.Visible || f.InvokeRequired || !_open.Add(f))
                        continue;
                    // This private field is present only on Mono's message box form, so its
                    // presence marks one.
                    var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    var parts = new List<string> { f.Text };
                    if (text != null) parts.Add((string)text.GetValue(f));
                    parts.AddRange(All(f).OfType<Label>().Select(l => l.Text));
                    parts.AddRange(All(f).OfType<ListView>().SelectMany(Rows));
                    Seen.Add(string.Join("\n", parts));
                    // An answer that opens another dialog must post it (BeginInvoke): the sweep is not re-entered.
                    if (Answer != null && Answer(f))
                        continue;
                    // The & of a mnemonic is stripped before comparing.
                    Button yes = All(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes" || b.Text == "OK");
                    // Message boxes get Yes or OK, other forms are closed, and the clear-down
                    // progress form is never closed here.
                    if (text != null && yes != null) yes.PerformClick();
                    else if (!(f is belriVik.ClearDownDriveProgressBar)) f.Close();
                }
            }

            /// <summary>
            /// With no match, it returns every dialog seen, so a failed assertion shows what did
            /// appear.
            /// </summary>
            public string Saw(string start) => Seen.FirstOrDefault(s => s.StartsWith(start)) ?? string.Join("\n----\n", Seen);

            public void Dispose()
            {
                // Closing the main form ends Application.Run on its thread. The join waits up to
                // 10 s.
                Do(() => _main.Close());
                _thread.Join(10000);
                // The variable is process-wide, so it is cleared for the tests that follow.
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
                Directory.Delete(Desktop, true);
                Service.Dispose();
            }
        }

        static void EditState(StandIn service, Func<string, bool> keep)
        {
            string state = Path.Combine(service.Dir, "state.txt");
            File.WriteAllLines(state, File.ReadAllLines(state).Where(keep));
        }

        [Fact]
        public void ListsTheNodesHeardFiltersEmptyDataServicesAndSortsByColumn()
        {
            using (var app = new App())
            {
                app.Service.Admin(ClientType.Accounts);   // an accounts program announces itself when it connects
                // Two rows are expected: the data service and the announced accounts program.
                var rows = app.Nodes(r => r.Count == 2);
                string host = Dns.GetHostName();
                Assert.Contains(rows, r => r.StartsWith(host + "|127.0.0.1|Data Service|24.0.1|0 Hr 0 Min|n/a|No|3"));
                Assert.Contains(rows, r => r.StartsWith(host + "|127.0.0.1|Sage Accounts|24.0.1|0 Hr 0 Min|Local Machine|No|n/a"));
                // A second click on the same column reverses the order.
                app.ClickColumn(2);
                Assert.Equal("Data Service", app.List.Items[0].SubItems[2].Text);
                app.ClickColumn(2);
                Assert.Equal("Sage Accounts", app.List.Items[0].SubItems[2].Text);

                // Without company lines the data service holds none, so checking Hide drops its
                // row.
                EditState(app.Service, l => !l.StartsWith("company\t"));
                app.Do(() => app.Hide.Checked = true);
                rows = app.Nodes(r => r.Count == 1);
                Assert.Equal("Sage Accounts", rows.Single().Split('|')[2]);
            }
        }

        [Fact]
        public void TestsTheConnectionAndSaysWhenItCannotConnect()
        {
            using (var app = new App())
            {
                app.Menu("Data Service", "menu_TestDsConnection");
                Assert.StartsWith("Connect\nSuccessfully connected to service on ", app.Saw("Connect"));
                app.Service.Control.ShutdownDataService(StandIn.Host);
                // Focus is set by hand instead of through Menu, which would refresh the list
                // first.
                app.Do(() => app.List.Items.Cast<ListViewItem>().First(i => i.SubItems[2].Text == "Data Service").Focused = true);
                app.Seen.Clear();
                // A menu item other than the test-connection one still reports the failed
                // connection and opens no Threads dialog.
                app.Do(() => ((ToolStripMenuItem)typeof(belriVik.Main).GetField("menu_QueryThreads", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.List.FindForm())).PerformClick());
                Assert.StartsWith("Connect\nUnable to connect to Data Service on 127.0.0.1", app.Saw("Connect"));
                Assert.DoesNotContain(app.Seen, s => s.StartsWith("Threads"));
                app.Service.Control.StartDataService(StandIn.Host);
            }
        }

        [Fact]
        public void ClearsDownTheCloudDriveOnlyForACompanyWithNoUsersAndChangesTheSite()
        {
            using (var app = new App())
            {
                string button = null, company = "1";
                Form dialog = null;
                app.Answer = f =>
                {
                    // Returning false leaves any other dialog to the default answer.
                    if (!(f is belriVik.ClearDownSageDrive) || button == null) return false;
                    dialog = f;
                    var lv = (ListView)f.Controls.Find("lvCompanies", true)[0];
                    lv.Items.Cast<ListViewItem>().First(i => i.Text == company).Selected = true;
                    // Posted, so the click runs after Sweep has returned. The dialog is closed
                    // once the button has acted.
                    f.BeginInvoke(new Action(() => { ((Button)f.Controls.Find(button, true)[0]).PerformClick(); f.Close(); }));
                    return true;
                };
                button = "btnContinue";
                app.Menu("Data Service", "menu_ClearDownSageDrive");
                // Bridge Street Bakery (cloud enabled, main site) has a user logged in: refused.
                Assert.Contains("1|Bridge Street Bakery|C:\\ProgramData\\Accounts\\COMPANY.000\\ACCDATA|2026-12-01 09:15:00|Main", app.Saw("Clear"));
                Assert.Contains("not closed your Sage 50 Accounts software", app.Saw("Error"));
                Assert.True(Directory.Exists(app.Service.ServerFile("c/ProgramData/Accounts/COMPANY.000/ACCDATA/COLLABORATE")));

                // With that user line gone, the company has nobody logged in and the clear-down
                // goes ahead.
                EditState(app.Service, l => !l.StartsWith("user\t1\t"));
                // A cloud folder under the company's client id, which the clear-down must remove.
                Directory.CreateDirectory(Path.Combine(app.Service.Dir, "sagedrive/c0ffee01-0001"));
                app.Menu("Data Service", "menu_ClearDownSageDrive");
                Assert.StartsWith("Success\n", app.Saw("Success"));
                // The dialog's private progress form shows the last path and step it reached.
                var progress = typeof(belriVik.ClearDownSageDrive).GetField("progressBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Assert.Equal("C:\\ProgramData\\Accounts\\COMPANY.000\\ACCDATA", ((Control)progress).Controls.Find("lblDataPath", false)[0].Text);
                Assert.StartsWith("Removing folder: ", ((Control)progress).Controls.Find("lblDescription", false)[0].Text);
                Assert.False(Directory.Exists(Path.Combine(app.Service.Dir, "sagedrive/c0ffee01-0001")));
                Assert.False(Directory.Exists(app.Service.ServerFile("c/ProgramData/Accounts/COMPANY.000/ACCDATA/COLLABORATE")));

                // The other button, used on company 2, must set its priority to 0.
                button = "btnBecomeMainSite";
                company = "2";
                app.Menu("Data Service", "menu_ClearDownSageDrive");
                var companies = new List<CompanyEx>();
                app.Service.Admin().GetCompanyExList(ref companies);
                Assert.Equal(0, companies.First(c => c.m_Id == 2).m_PriorityLevel);
            }
        }

        [Fact]
        public void ClearsTheBankCloudAndPaymentsTokens()
        {
            using (var app = new App())
            {
                // Confirms the token is there first, so its absence later shows the menus removed
                // it.
                Assert.Contains("bank-token-1", File.ReadAllText(Path.Combine(app.Service.Dir, "state.txt")));
                app.Menu("Data Service", "menu_ClearBankCloudToken");
                app.Menu("Data Service", "menu_ClearSagePISigningKey");
                string state = File.ReadAllText(Path.Combine(app.Service.Dir, "state.txt"));
                Assert.DoesNotContain("bank-token-1", state);
                Assert.DoesNotContain("signing-key-1", state);
            }
        }

        [Fact]
        public void ShowsTheCompaniesAndACompanysInfo()
        {
            using (var app = new App())
            {
                app.Answer = f =>
                {
                    if (!(f is belriVik.Companies)) return false;
                    var lv = (ListView)f.Controls.Find("lvCompanies", true)[0];
                    // The second row is focused, and the double-click handler then runs posted,
                    // after Sweep returns.
                    lv.Items[1].Focused = true;
                    f.BeginInvoke(new Action(() =>
                    {
                        typeof(belriVik.Companies).GetMethod("lvCompanies_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
                        f.Close();
                    }));
                    return true;
                };
                app.Menu("Data Service", "menu_QueryCompanies");
                Assert.Contains("2|C:\\ProgramData\\Accounts\\COMPANY.001\\ACCDATA", app.Saw("Companies"));
                string info = app.Saw("Company Info - Harbour Lights Ltd");
                Assert.Contains("Id|2\n", info);
                Assert.Contains("CloudClientId|c0ffee02-0002\n", info);
                Assert.Contains("LastClashOwner|mary", info);
            }
        }

        [Fact]
        public void ShowsTheServicesDiagnostics()
        {
            using (var app = new App())
            {
                app.Menu("Data Service", "menu_QueryConnections");
                Assert.Contains("|127.0.0.1|", app.Saw("Connections"));
                app.Menu("Data Service", "menu_QueryOpenFiles");
                Assert.StartsWith("Open Files", app.Saw("Open Files"));
                app.Menu("Data Service", "menu_QueryThreads");
                Assert.Contains("Main: announcements and shutdown check", app.Saw("Threads"));
                app.Menu("Data Service", "menu_QueryCrashDumps");
                Assert.Contains("sg50svc_20261130.dmp", app.Saw("Crash Dumps"));
                app.Menu("Data Service", "menu_QueryDataServiceInfo");
                Assert.Contains("Data Service 24.0.1", app.Saw("Data Service Info"));
                app.Menu("Data Service", "menu_ServiceMemoryUsage");
                Assert.Matches("Service Memory Usage(.|\n)*\n[0-9]+\\|[0-9]+", app.Saw("Service Memory Usage"));
                app.Menu("Data Service", "menu_ServiceCallStats");
                Assert.Matches("\n1\\|Connect\\|[0-9]+", app.Saw("Service Call Stats"));
            }
        }

        [Fact]
        public void ChangesTheRegistrySettingsOfTheService()
        {
            using (var app = new App())
            {
                // Read first, so the timeout flag can be flipped from whatever it was.
                var before = new DataServiceRegSettings();
                app.Service.Admin().GetDataServiceRegSettings(ref before);
                app.Answer = f =>
                {
                    if (!(f is belriVik.RegSettings)) return false;
                    ((CheckBox)f.Controls.Find("cb_timeout", true)[0]).Checked = !before.m_RequestTimeoutEnabled;
                    f.Controls.Find("txtTimeout", true)[0].Text = "45000";
                    ((Button)f.Controls.Find("btnApply", true)[0]).PerformClick();
                    return true;
                };
                app.Menu("Data Service", "menu_ChangeDsRegistry");
                var after = new DataServiceRegSettings();
                app.Service.Admin().GetDataServiceRegSettings(ref after);
                Assert.Equal(!before.m_RequestTimeoutEnabled, after.m_RequestTimeoutEnabled);
                Assert.Equal(45000, after.m_RequestTimeoutMs);
                // A setting the dialog did not touch stays as it was.
                Assert.Equal(before.m_LogErrors, after.m_LogErrors);
            }
        }

        [Fact]
        public void FlushesDnsGetsTheLogFileAndExportsTheInformation()
        {
            using (var app = new App())
            {
                app.Menu("Data Service", "menu_FlushDns");
                Assert.StartsWith("Flush DNS\nSuccessfully flushed DNS cache on ", app.Saw("Flush DNS"));

                app.Menu("Data Service", "menu_GetLogFile");
                // The saved log's name carries the host address. Single requires exactly one such
                // file.
                string log = Directory.GetFiles(app.Desktop, "RFSDK Log_v24 (*127.0.0.1).txt").Single();
                Assert.Equal(File.ReadAllText(app.Service.ServerFile("c/RFSDK Log_v24.txt")), File.ReadAllText(log));

                app.Menu("Data Service", "menu_export");
                string export = File.ReadAllText(Path.Combine(app.Desktop, "sg50 network diagnostics export.txt"));
                Assert.StartsWith("Begin - Node\n" + Dns.GetHostName() + "\n127.0.0.1\nData Service\n", export);
                foreach (string block in new[] { "CompanyEx\n1\nC:\\ProgramData\\Accounts\\COMPANY.000\\ACCDATA", "DataServiceConnection", "ServerThread", "DataServiceRegSettings", "MemUsage", "ServiceCallStat" })
                    Assert.Contains("Begin - " + block, export);
                Assert.Contains("Data Service 24.0.1", export);
            }
        }

        [Fact]
        public void RestartsTheDataService()
        {
            using (var app = new App())
            {
                // A different pid after the restart shows the process was really replaced.
                string pid = File.ReadAllText(Path.Combine(app.Service.Dir, "service.pid"));
                app.Menu("Data Service", "menu_RestartDs");
                Assert.StartsWith("Stop Data Service\nData service stopped successfully on 127.0.0.1", app.Saw("Stop"));
                Assert.StartsWith("Start Data Service\nData service started successfully on 127.0.0.1", app.Saw("Start"));
                Assert.NotEqual(pid, File.ReadAllText(Path.Combine(app.Service.Dir, "service.pid")));
            }
        }

        [Fact]
        public void EditsTheCompanyFileAndUploadsItOnlyWhenChanged()
        {
            string work = Path.Combine(Path.GetTempPath(), "belrivik-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(work, "c:"));
            string editor = Path.Combine(work, "edit.sh");
            // Saved so that finally restores the process-wide directory, PATH and EDITOR.
            string cwd = Environment.CurrentDirectory, path = Environment.GetEnvironmentVariable("PATH");
            try
            {
                Environment.CurrentDirectory = work;
                // Put first, so programs in stubs/notepad are found before any others of the same
                // name.
                Environment.SetEnvironmentVariable("PATH", Path.Combine(Repo.Root, "stubs/notepad") + ":" + path);
                Environment.SetEnvironmentVariable("EDITOR", editor);
                using (var app = new App())
                {
                    string remote = app.Service.ServerFile("c/programdata/Sage/Accounts/2016/company");
                    Directory.CreateDirectory(Path.GetDirectoryName(remote));
                    File.WriteAllText(remote, "[Company]\nName=Bridge Street Bakery\n");
                    app.Service.Admin(ClientType.Accounts);
                    // An editor that changes nothing: no dialog may appear.
                    File.WriteAllText(editor, "#!/bin/sh\ntrue\n");
                    Process.Start("chmod", "+x " + editor).WaitForExit();
                    app.Menu("Sage Accounts", "menu_editcompanyfile");
                    Assert.Empty(app.Seen);
                    // This editor appends a line, so the file changes and must be uploaded.
                    File.WriteAllText(editor, "#!/bin/sh\necho 'Telephone=01234' >> \"$1\"\n");
                    app.Service.Admin(ClientType.Accounts);
                    app.Menu("Sage Accounts", "menu_editcompanyfile");
                    Assert.StartsWith("Edit Company File\nCompany file successfully saved and uploaded", app.Saw("Edit"));
                    Assert.Equal("[Company]\nName=Bridge Street Bakery\nTelephone=01234\n", File.ReadAllText(remote));
                }
            }
            finally
            {
                // Restored even when the test fails.
                Environment.CurrentDirectory = cwd;
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("EDITOR", null);
                Directory.Delete(work, true);
            }
        }
    }
}
