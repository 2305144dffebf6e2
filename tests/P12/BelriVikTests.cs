using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Enterprise.Tests.P10;
using teldaLix;
using Xunit;

namespace Enterprise.Tests.P12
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
            public readonly string Desktop = Path.Combine(Path.GetTempPath(), "p12-" + Guid.NewGuid().ToString("N"));
            readonly HashSet<Form> _open = new HashSet<Form>();
            readonly Thread _thread;
            Form _main;

            public App()
            {
                Directory.CreateDirectory(Desktop);
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Desktop);
                var shown = new ManualResetEvent(false);
                _thread = new Thread(() =>
                {
                    _main = new belriVik.Main();
                    var timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => Sweep();
                    timer.Start();
                    _main.Shown += (s, e) => shown.Set();
                    Application.Run(_main);
                });
                _thread.SetApartmentState(ApartmentState.STA);
                _thread.Start();
                Assert.True(shown.WaitOne(20000));
            }

            T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            public ListView List => Field<ListView>(_main, "lv");
            public CheckBox Hide => Field<CheckBox>(_main, "cbHide");

            public void ClickColumn(int column) => Do(() => typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(List, new object[] { new ColumnClickEventArgs(column) }));

            public void Do(Action action) => _main.Invoke(action);

            // Refreshes the node list until the rows are there, as a user presses Refresh.
            public List<string> Nodes(Func<List<string>, bool> ready)
            {
                List<string> rows = null;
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
                Seen.Clear();
                Nodes(rows => rows.Any(r => r.Split('|')[2] == app));
                Do(() =>
                {
                    List.Items.Cast<ListViewItem>().First(i => i.SubItems[2].Text == app).Focused = true;
                    Field<ToolStripMenuItem>(_main, item).PerformClick();
                });
            }

            static List<string> Rows(ListView lv) =>
                lv.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToList();

            static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

            void Sweep()
            {
                _open.RemoveWhere(f => !f.Visible);
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f == _main || !f.Visible || f.InvokeRequired || !_open.Add(f))
                        continue;
                    var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    var parts = new List<string> { f.Text };
                    if (text != null) parts.Add((string)text.GetValue(f));
                    parts.AddRange(All(f).OfType<Label>().Select(l => l.Text));
                    parts.AddRange(All(f).OfType<ListView>().SelectMany(Rows));
                    Seen.Add(string.Join("\n", parts));
                    if (Answer != null && Answer(f))
                        continue;
                    Button yes = All(f).OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Yes || b.DialogResult == DialogResult.OK);
                    if (text != null && yes != null) yes.PerformClick();
                    else if (!(f is belriVik.ClearDownDriveProgressBar)) f.Close();
                }
            }

            public string Saw(string start) => Seen.FirstOrDefault(s => s.StartsWith(start)) ?? string.Join("\n----\n", Seen);

            public void Dispose()
            {
                Do(() => _main.Close());
                _thread.Join(10000);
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
                var rows = app.Nodes(r => r.Count == 2);
                string host = Dns.GetHostName();
                Assert.Contains(rows, r => r.StartsWith(host + "|127.0.0.1|Data Service|24.0.1|0 Hr 0 Min|n/a|No|3"));
                Assert.Contains(rows, r => r.StartsWith(host + "|127.0.0.1|Sage Accounts|24.0.1|0 Hr 0 Min|Local Machine|No|n/a"));
                app.ClickColumn(2);
                Assert.Equal("Data Service", app.List.Items[0].SubItems[2].Text);
                app.ClickColumn(2);
                Assert.Equal("Sage Accounts", app.List.Items[0].SubItems[2].Text);

                EditState(app.Service, l => !l.StartsWith("company\t"));
                app.Do(() => app.Hide.Checked = true);
                rows = app.Nodes(r => r.Count == 1);
                Assert.Equal("Sage Accounts", rows.Single().Split('|')[2]);
            }
        }
    }
}
