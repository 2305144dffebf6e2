using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model.Interfaces;
using CalbeTro.Platform.Installation.SoftwareUpdates.UI;
using Enterprise.Tests.Platform;
using UpdateServer;
using Xunit;

namespace Enterprise.Tests.SoftwareUpdateWindow
{
    // 034, the update window, as the desktop shows it (Help > Check for Updates, run by SBDDesktop.exe with
    // its dialog steps) and as the update service starts its program at shutdown. Each page the window hands
    // its browser is in the log (no browser engine here); the feed is the update server stand-in's example.
    public class SoftwareUpdateWindowTests : IDisposable
    {
        /// <summary>
        /// Each test gets a fresh instance and so its own folder; every path below lives under it
        /// and Dispose removes it.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "softwareupdatewindow-" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, string> _env = new Dictionary<string, string>();
        private readonly FileServer _server;

        public SoftwareUpdateWindowTests()
        {
            // The desktop reads its storage folder from the "Storage" value under this key, in a
            // registry kept in files under MONO_REGISTRY_PATH.
            string key = Path.Combine(_dir, "registry", "LocalMachine", "software", "sage", "dalrono", "persistence");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"Storage\" type=\"string\">" + Store + "</value></values>");
            // Only the Accounts product of the example feed is served, so Accounts is the only
            // product with updates.
            Directory.CreateDirectory(Path.Combine(Feed, "Accounts"));
            foreach (string file in Directory.GetFiles(Path.Combine(Repo.Root, "stubs", "UpdateServer", "example", "Accounts")))
                File.Copy(file, Path.Combine(Feed, "Accounts", Path.GetFileName(file)));
            // The server must exist before Settings, which writes its address into the shared
            // data.
            _server = new FileServer(Feed);
            Directory.CreateDirectory(Store);
            Settings("False", "False");
            _env["MONO_REGISTRY_PATH"] = Path.Combine(_dir, "registry");
            _env["MONO_IOMAP"] = "all";
            _env["DESKTOP_LOG_FILE"] = Path.Combine(_dir, "desktop.log");
            // The installed version is below the feed's 25.1, so 25.1 is offered and 25.0.1 is
            // not.
            _env["DESKTOP_UPDATE_ATTRIBUTES"] = "ProductVersion=25.0.1";
        }

        public void Dispose()
        {
            // The windows run from this store's PLTEMP and wait for Close, so they are ended
            // before the folder is deleted.
            KillWindows(Store);
            _server.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Runs the desktop to its close. The update window it starts at shutdown inherits its output, so the
        /// output is read up to the desktop's last line, not to its end.
        /// </summary>
        internal static List<string> Desktop(IDictionary<string, string> environment, params string[] steps)
        {
            return Desktop(DesktopHostTests.Start(environment, steps));
        }

        private static List<string> Desktop(Process process)
        {
            var lines = new List<string>();
            // Set either on the desktop's last line or at the end of its output.
            var closed = new ManualResetEvent(false);
            // Both outputs are drained until the window lets them go, so that neither program waits on a full pipe.
            new Thread(() =>
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null)
                {
                    lock (lines) lines.Add(line);
                    // The update window inherits this pipe and may keep it open, so end of stream
                    // can come long after the desktop is gone; the marker ends the wait instead.
                    if (line == "desktop closed") closed.Set();
                }
                // A desktop that dies without its last line still releases the wait here.
                closed.Set();
            }) { IsBackground = true }.Start();
            // The error output is read and thrown away only to keep its pipe from filling.
            new Thread(() => process.StandardError.ReadToEnd()) { IsBackground = true }.Start();
            // 90 s at most; a desktop still running then is killed and fails the assertion below
            // with the lines read so far.
            bool exited = process.WaitForExit(90000);
            if (!exited) process.Kill();
            // Gives the reader up to 5 s to catch up after the exit; the result is not checked, so
            // the lines may be incomplete.
            closed.WaitOne(5000);
            lock (lines)
            {
                Assert.True(exited, "the desktop did not close: " + string.Join("\n", lines));
                // A copy, because the reader thread may still add lines after this returns.
                return lines.ToList();
            }
        }

        /// <summary>Ends the update windows the update service started over this store (they wait for Close).</summary>
        internal static void KillWindows(string store)
        {
            // Linux only: every numeric folder under /proc is a running process.
            foreach (string proc in Directory.GetDirectories("/proc").Where(d => Regex.IsMatch(Path.GetFileName(d), "^[0-9]+$")))
            {
                string command;
                // A process may exit or be unreadable between the listing and the read; it is
                // skipped.
                try { command = File.ReadAllText(Path.Combine(proc, "cmdline")); } catch (IOException) { continue; } catch (UnauthorizedAccessException) { continue; }
                // Matching on this store's path leaves windows started by other tests alone, since
                // each test has its own folder.
                if (!command.Contains(Path.Combine(store, "PLTEMP", "CalbeTro.Platform.Installation.SoftwareUpdates.UI.exe"))) continue;
                // The process may already be gone: lookup then throws ArgumentException and Kill
                // throws InvalidOperationException.
                try { Process.GetProcessById(int.Parse(Path.GetFileName(proc))).Kill(); } catch (ArgumentException) { } catch (InvalidOperationException) { }
            }
        }

        private string Store { get { return Path.Combine(_dir, "store"); } }
        private string Feed { get { return Path.Combine(_dir, "feed"); } }
        /// <summary>
        /// Empty until the desktop has written its log.
        /// </summary>
        private string Log { get { return File.Exists(_env["DESKTOP_LOG_FILE"]) ? File.ReadAllText(_env["DESKTOP_LOG_FILE"]) : ""; } }
        private string Installed { get { return Path.Combine(Store, "SoftwareUpdates", "Installed"); } }

        private void Settings(string autoCheck, string displayConfirmation)
        {
            File.WriteAllText(Path.Combine(Store, "SharedData.xml"), "<SharedData>"
                + "<Value Key=\"SOFTWAREUPDATEREPOSITORY\" Type=\"System.String\">" + _server.Address + "</Value>"
                + "<Value Key=\"AUTOCHECK\" Type=\"System.Boolean\">" + autoCheck + "</Value>"
                + "<Value Key=\"SOFTWAREUPDATEDISPLAYCONFIRMATION\" Type=\"System.Boolean\">" + displayConfirmation + "</Value></SharedData>");
        }

        /// <summary>The pages the window handed its browser, in order.</summary>
        private List<string> Pages { get { return Regex.Matches(Log, "MainForm.ShowPage: (.*)").Cast<Match>().Select(m => m.Groups[1].Value).ToList(); } }

        /// <summary>
        /// A page without a title gives an empty string, which keeps Titles aligned with Pages.
        /// </summary>
        private List<string> Titles { get { return Pages.Select(p => Regex.Match(p, "<title>(.*?)</title>").Groups[1].Value).ToList(); } }

        private static string Text(string page)
        {
            // The head, and with it the title, is dropped first; tags then become spaces so that
            // words on either side stay apart.
            return Regex.Replace(Regex.Replace(page, "<head>.*</head>", ""), "<[^>]+>", " ");
        }

        /// <summary>Help > Check for Updates, Download on the list, then the given steps on the install page.</summary>
        private List<string> CheckAndDownload(params string[] then)
        {
            // The waits give the check, then the download and validation, time to reach their
            // pages before the next step.
            return Desktop(_env, new[] { "--activate=Accounts", "CheckForUpdates", "--wait=3000", "--click=oDownloadButton", "--wait=4000" }.Concat(then).ToArray());
        }

        private void WaitFor(Func<bool> condition)
        {
            // Polls every 100 ms for up to 30 s; the log becomes the failure message.
            for (int i = 0; i < 300 && !condition(); i++) Thread.Sleep(100);
            Assert.True(condition(), Log);
        }

        private void AddUpdate(string version, string body)
        {
            string script = Path.Combine(Feed, "Accounts", "accounts-" + version + ".sh");
            File.WriteAllText(script, body);
            // Lowercase hex of SHA-256, 64 characters, the form the feed's signatures use.
            string hash = string.Concat(System.Security.Cryptography.SHA256.Create().ComputeHash(File.ReadAllBytes(script)).Select(b => b.ToString("x2")));
            string feed = Path.Combine(Feed, "Accounts", "updates.xml");
            // Inserted before the closing tag, so the new update follows the ones already in the
            // feed.
            File.WriteAllText(feed, File.ReadAllText(feed).Replace("</updates>", "<update><UpdateID>ACC-" + version + "</UpdateID><FriendlyName>Accounts "
                + version + "</FriendlyName><Description>Accounts update " + version + ".</Description><VersionNumber>" + version + "</VersionNumber><URI>accounts-"
                + version + ".sh</URI><SoftwareUpdateSignatureType>SHA256</SoftwareUpdateSignatureType><SoftwareUpdateSignature>" + hash + "</SoftwareUpdateSignature></update></updates>"));
        }

        /// <summary>The update windows shown on the X server, bottom to top (this process's own forms may linger there).</summary>
        private static List<string> Windows()
        {
            // Needs an X server and xdotool; the name is anchored, so only windows titled exactly
            // "Software Updates" match.
            var search = Process.Start(new ProcessStartInfo("xdotool", "search --onlyvisible --name \"^Software Updates$\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string found = search.StandardOutput.ReadToEnd();
            search.WaitForExit();
            return found.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        [Fact]
        public void CheckListsTheUpdatesDownloadsAndValidatesThemAndInstallLaterStartsTheWindowAfterShutdown()
        {
            // Windows already shown are noted so that the one started at shutdown can be told
            // apart.
            List<string> before = Windows();
            var lines = CheckAndDownload("--click=oInstallLaterButton", "--close");
            Assert.Contains("desktop closed", lines);
            Assert.Equal(new[] { "CheckingForUpdates", "FoundUpdatesToTransfer", "TransferringUpdates" }, Titles.Take(3));
            string list = Pages[1];
            // Updates on the list start ticked; each is keyed by a 36-character GUID.
            Assert.Matches("<input id=\"[0-9a-f-]{36}\" type=\"checkbox\"checked=\"checked\"", list);
            Assert.Contains("Accounts 25.1", Text(list));
            // The installed version must not be offered.
            Assert.DoesNotContain("25.0.1", Text(list));
            Assert.Matches("href=\"sut:[0-9a-f-]{36}\"", list);
            Assert.Contains("%", Text(Pages[Titles.LastIndexOf("TransferringUpdates")]));
            Assert.Equal(new[] { "ValidatingUpdates", "FoundUpdatesToInstall" }, Titles.Skip(Titles.LastIndexOf("TransferringUpdates") + 1).Take(2));
            Assert.True(File.Exists(Path.Combine(Store, "SoftwareUpdates", "Pending", "accounts-25.1.sh")));
            // Install later: at shutdown the service starts the window's program, which offers the install.
            Assert.Contains("CalbeTro.Platform.Installation.SoftwareUpdates.UI.exe showinstallaftershutdown /help:\"", Log);
            WaitFor(() => Titles.Contains("FoundUpdatesToInstallAfterShutdown"));
            // Nothing is installed before the window's Install is pressed.
            Assert.False(Directory.Exists(Installed) && Directory.GetFiles(Installed, "*.sh").Any());
            // Its Install button (a program of its own: pressed through the X server) installs them.
            string window = null;
            // The last new window is the topmost one.
            WaitFor(() => (window = Windows().Except(before).LastOrDefault()) != null);
            // The point is relative to the window and lands on Install only while the window keeps
            // its layout.
            Process.Start("xdotool", "mousemove --window " + window + " 417 394 click 1").WaitForExit();
            WaitFor(() => Titles.Contains("InstallationComplete"));
            Assert.True(File.Exists(Path.Combine(Installed, "accounts-25.1.sh")));
        }

        [Fact]
        public void InstallNowClosesTheDesktopAndTheWindowsProgramInstallsInVersionOrder()
        {
            // 25.0.5 follows 25.1 in the feed, so installing 25.0.5 first shows the order comes
            // from versions, not from the feed.
            AddUpdate("25.0.5", "#!/bin/sh\nexit 0\n");
            var lines = CheckAndDownload("--click=oInstallNowButton");
            Assert.Contains("desktop closed", lines);
            Assert.Contains("CalbeTro.Platform.Installation.SoftwareUpdates.UI.exe install /help:\"", Log);
            WaitFor(() => Titles.Contains("InstallationComplete"));
            // the window's first page, before an update starts, then one page per update being installed
            Assert.Equal(new[] { "Installing update 0 of 2", "Installing update 1 of 2", "Installing update 2 of 2" },
                Pages.Where(page => page.Contains("<title>InstallingUpdates</title>")).Select(page => Regex.Match(Text(page), "Installing update \\d+ of \\d+").Value));
            string log = File.ReadAllText(Path.Combine(Installed, "installedsoftwareupdates.log"));
            // The second condition keeps a missing 25.0.5 (index -1) from passing as "before".
            Assert.True(log.IndexOf("accounts-25.0.5.sh") < log.IndexOf("accounts-25.1.sh") && log.IndexOf("accounts-25.0.5.sh") >= 0, log);
            string complete = Text(Pages[Titles.LastIndexOf("InstallationComplete")]);
            Assert.Contains("ACC-25.1", complete);
            Assert.Contains("ACC-25.0.5", complete);
        }

        [Fact]
        public void AnUpdateThatFailsToInstallIsReportedAsNotInstalled()
        {
            File.Delete(Path.Combine(Feed, "Accounts", "accounts-25.1.sh"));
            string feed = Path.Combine(Feed, "Accounts", "updates.xml");
            // Singleline lets the lazy match cross lines and stop at the first closing tag, so
            // only the 25.1 entry goes and the failing update is the only one.
            File.WriteAllText(feed, Regex.Replace(File.ReadAllText(feed), "<update>\\s*<UpdateID>ACC-25.1<.*?</update>", "", RegexOptions.Singleline));
            AddUpdate("25.2", "#!/bin/sh\nexit 3\n");
            Assert.Contains("desktop closed", CheckAndDownload("--click=oInstallNowButton"));
            WaitFor(() => Titles.Contains("InstallationComplete"));
            Assert.Contains("No updates were installed.", Text(Pages.Last()));
            Assert.False(File.Exists(Path.Combine(Installed, "accounts-25.2.sh")));
            Assert.Contains("Process returned code 3", File.ReadAllText(Path.Combine(Installed, "installedsoftwareupdates.log")));
        }

        /// <summary>
        /// A download that fails shows the error page of its transfer error's code; one that arrives but fails
        /// validation shows the failed download with the validation's log.
        /// </summary>
        [Theory]
        [InlineData("missing", "AUSE002", "The update could not be found.")]
        [InlineData("disconnected", "AUSE003", "Detailed error code = 2149580816")]
        [InlineData("diskfull", "AUSE005", "There is not enough free disk space to download the update.")]
        [InlineData("badhash", "AUSE004", "bad checksum")]
        public void AFailedDownloadShowsTheErrorPageOfItsCause(string fault, string code, string text)
        {
            string feed = Path.Combine(Feed, "Accounts", "updates.xml");
            string[] steps = { "--activate=Accounts", "CheckForUpdates", "--wait=3000", "--click=oDownloadButton", "--wait=4000", "--click=oCloseButton", "--close" };
            // Each fault is set up before the desktop starts; the check reads the feed as left
            // here.
            if (fault == "missing") File.Delete(Path.Combine(Feed, "Accounts", "accounts-25.1.sh"));
            // Every 64-hex-digit string in the feed, that is each signature, becomes zeros.
            if (fault == "badhash") File.WriteAllText(feed, Regex.Replace(File.ReadAllText(feed), "[0-9a-f]{64}", new string('0', 64)));
            if (fault == "disconnected")
            {
                var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                probe.Start();
                int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
                // The free port is released, so nothing listens there and the download's
                // connection fails.
                probe.Stop();
                File.WriteAllText(feed, File.ReadAllText(feed).Replace("<URI>accounts-25.1.sh", "<URI>http://127.0.0.1:" + port + "/accounts-25.1.sh"));
            }
            List<string> lines;
            if (fault == "diskfull")
            {
                // The downloads' folder is a 64 KB file system of the desktop's own (a private mount namespace).
                AddUpdate("25.2", "#!/bin/sh\n#" + new string('x', 200000) + "\n");
                string transfers = Path.Combine(Store, "SoftwareUpdates", "Transfers");
                Directory.CreateDirectory(transfers);
                // A user and mount namespace of its own lets the desktop mount the small file
                // system over Transfers without touching the host; $0 is that folder and $@ the
                // host and its steps.
                var info = new ProcessStartInfo("unshare", "-rm sh -c 'mount -t tmpfs -o size=64k tmpfs \"$0\" && exec mono \"$@\"' \"" + transfers
                    + "\" \"" + DesktopHostTests.HostExe + "\" " + string.Join(" ", steps)) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                // The host is started here rather than through DesktopHostTests.Start, so the
                // environment has to be copied.
                foreach (var pair in _env) info.EnvironmentVariables[pair.Key] = pair.Value;
                lines = Desktop(Process.Start(info));
            }
            else lines = Desktop(_env, steps);
            Assert.Contains("desktop closed", lines);
            Assert.Equal("Error", Titles.Last());
            Assert.Contains("Error code = " + code, Text(Pages.Last()));
            Assert.True(Text(Pages.Last()).Contains(text), Text(Pages.Last()));
        }

        /// <summary>The desktop's shared data service, as the window reaches it through its site.</summary>
        private class SharedData : DesktopHost.HostService, CalbeTroPlatformInterfaces.ISBDSharedDataService, CalbeTroPlatformInterfaces.ISBDServiceSite
        {
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
            public SharedData() : base(MelvoMex.DALRONO_CLSID.CalbeTroPlatform_SharedData_Service, "Shared Data Service") { }
            public object GetValue(string key) { return Values[key]; }
            public void SetValue(string key, ref object value) { Values[key] = value; }
            public string[] GetKeys() { return Values.Keys.ToArray(); }
            /// <summary>
            /// Only its own identifier resolves; any other service is null.
            /// </summary>
            public override CalbeTroPlatformInterfaces.ISBDService GetService(Guid id) { return id == Identifier ? this : null; }
        }

        private const System.Reflection.BindingFlags Hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

        private static void Press(Control form, string button)
        {
            ((Button)form.Controls.Find(button, true).Single()).PerformClick();
        }

        /// <summary>Once the dialog about to open is up, presses its button; the dialog is handed to seen first.</summary>
        private static void PressSoon(string button, Action<Form> seen = null)
        {
            // A Forms timer ticks on the UI thread, which the modal dialog's loop keeps pumping.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // Stopped first so the dialog is pressed only once.
                timer.Stop();
                // The dialog is the last form opened.
                Form dialog = Application.OpenForms.Cast<Form>().Last();
                seen?.Invoke(dialog);
                Press(dialog, button);
            };
            timer.Start();
        }

        /// <summary>
        /// With automatic checking off, the page that finds no updates offers the box to turn it back on; ticked,
        /// Close resets the settings in the facade and the shared data. There is no browser engine to tick the box
        /// in: the test ticks it in the page the window holds.
        /// </summary>
        [Fact]
        public void ClosingWithTheResetBoxTickedResetsTheAutomaticSettings()
        {
            var settings = new SoftwareUpdateServiceSettings { AutoCheck = false, AutoDownload = true, AutoInstall = true };
            var shared = new SharedData();
            using (MainForm form = new MainForm(MainForm.COMMAND_SHOWINSTALL) { Facade = new SoftwareUpdateFacade { Settings = settings }, Site = shared })
            {
                form.Show();
                // No check runs here, so the private page method is called directly.
                typeof(MainForm).GetMethod("ShowFoundNoUpdatesPage", Hidden).Invoke(form, null);
                System.Reflection.FieldInfo page = typeof(MainForm).GetField("_strPage", Hidden);
                string box = "<input id=\"resetsettings\" type=\"checkbox\" />";
                Assert.Contains(box, (string)page.GetValue(form));
                // The box is ticked by rewriting the page the window will read on Close.
                page.SetValue(form, ((string)page.GetValue(form)).Replace(box, box.Replace(" />", " checked=\"checked\" />")));
                Press(form, "oCloseButton");
                Assert.False(form.Visible);
            }
            Assert.Equal(new object[] { true, false, false }, new[] { "AUTOCHECK", "AUTODOWNLOAD", "AUTOINSTALL" }.Select(k => shared.Values[k]));
            Assert.True(settings.AutoCheck && !settings.AutoDownload && !settings.AutoInstall);
        }

        /// <summary>A details link (sut:ticket) on the list opens the update's details dialog instead of navigating.</summary>
        [Fact]
        public void TheDetailsLinkOpensTheUpdatesDetailsDialog()
        {
            var ticket = new SoftwareUpdateTicket { FriendlyName = "Accounts 25.1", Description = "Accounts update 25.1." };
            var facade = new SoftwareUpdateFacade { Settings = new SoftwareUpdateServiceSettings() };
            // Registered under its ID so the sut: link can find it.
            facade.SoftwareUpdateTickets[ticket.ID] = ticket;
            Form opened = null;
            using (MainForm form = new MainForm(MainForm.COMMAND_SHOWINSTALL) { Facade = facade })
            {
                form.Show();
                // Armed before navigating, because the dialog is modal and the call below returns
                // only once it closes.
                PressSoon("oCloseButton", dialog => opened = dialog);
                var navigating = new WebBrowserNavigatingEventArgs(new Uri("sut:" + ticket.ID), "");
                // No browser engine raises Navigating, so the protected handler is called by
                // reflection.
                typeof(WebBrowser).GetMethod("OnNavigating", Hidden).Invoke(form.Controls.Find("oWebBrowser", true).Single(), new object[] { navigating });
                Assert.True(navigating.Cancel);
            }
            Assert.IsType<DetailsForm>(opened);
            Assert.True(opened.IsDisposed || !opened.Visible);
        }

        /// <summary>After an installer asked for a restart, closing the window asks first; No restarts nothing.</summary>
        [Fact]
        public void TheRestartPromptAnsweredNoRestartsNothing()
        {
            Form prompt = null;
            var facade = new SoftwareUpdateFacade { Settings = new SoftwareUpdateServiceSettings(), RestartRequired = true };
            using (MainForm form = new MainForm(MainForm.COMMAND_SHOWINSTALLAFTERSHUTDOWN) { Facade = facade })
            {
                form.Show();
                // Armed before Close, since the restart prompt is modal.
                PressSoon("_noButton", dialog => prompt = dialog);
                Press(form, "oCloseButton");
                Assert.False(form.Visible);
            }
            Assert.Equal(UserResponse.No, Assert.IsType<SystemRestartForm>(prompt).Response);
        }
    }
}
