using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Enterprise.Tests.Platform;
using UpdateServer;
using Common = CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using Xunit;

namespace Enterprise.Tests.SoftwareUpdates
{
    // 033 run as the desktop runs it: SBDDesktop.exe loads the update service, its native application
    // registers for updates (DESKTOP_UPDATE_ATTRIBUTES), and the model reads the example feed served by the
    // update server stand-in on 127.0.0.1. Storage (settings, downloads) lives in a registry of the test's own.
    public class SoftwareUpdateTests : IDisposable
    {
        private const string Window = "PLTEMP/CalbeTro.Platform.Installation.SoftwareUpdates.UI.exe";
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "softwareupdates-" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, string> _env = new Dictionary<string, string>();
        private readonly FileServer _server;

        public SoftwareUpdateTests()
        {
            string key = Path.Combine(_dir, "registry", "LocalMachine", "software", "sage", "dalrono", "persistence");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"Storage\" type=\"string\">" + Store + "</value></values>");
            Copy(Path.Combine(Repo.Root, "stubs", "UpdateServer", "example"), Feed);
            _server = new FileServer(Feed);
            Directory.CreateDirectory(Store);
            File.WriteAllText(Path.Combine(Store, "SharedData.xml"), "<SharedData>"
                + "<Value Key=\"SOFTWAREUPDATEREPOSITORY\" Type=\"System.String\">" + _server.Address + "</Value>"
                + "<Value Key=\"SOFTWAREUPDATEDISPLAYCONFIRMATION\" Type=\"System.Boolean\">False</Value></SharedData>");
            _env["MONO_REGISTRY_PATH"] = Path.Combine(_dir, "registry");
            _env["MONO_IOMAP"] = "all";
            _env["DESKTOP_LOG_FILE"] = Path.Combine(_dir, "desktop.log");
            _env["DESKTOP_UPDATE_ATTRIBUTES"] = "ProductVersion=25.0.1";
        }

        public void Dispose()
        {
            SoftwareUpdateWindow.SoftwareUpdateWindowTests.KillWindows(Store);
            _server.Dispose();
            Directory.Delete(_dir, true);
        }

        private string Store { get { return Path.Combine(_dir, "store"); } }
        private string Feed { get { return Path.Combine(_dir, "feed"); } }
        private string Pending { get { return Path.Combine(Store, "SoftwareUpdates", "Pending", "accounts-25.1.sh"); } }
        private string Log { get { return File.Exists(_env["DESKTOP_LOG_FILE"]) ? File.ReadAllText(_env["DESKTOP_LOG_FILE"]) : ""; } }
        private string State { get { return File.ReadAllText(Path.Combine(Store, "SoftwareUpdates", "SoftwareUpdates.xml")); } }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(from)) Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
        }

        private List<string> Desktop(params string[] steps)
        {
            return SoftwareUpdateWindow.SoftwareUpdateWindowTests.Desktop(_env, steps);
        }

        private static List<string> After(List<string> lines, string marker, int occurrence)
        {
            int at = -1;
            for (int i = 0; i <= occurrence; i++) at = lines.IndexOf(marker, at + 1);
            return lines.Skip(at + 1).TakeWhile(l => l != marker && !l.StartsWith("notify")).ToList();
        }

        [Fact]
        public void StartsWithTheDesktopAndKeepsItsMenuOnlyWhileARegisteredApplicationIsActive()
        {
            var lines = Desktop("--activate=Accounts", "--menu", "--activate=Example", "--menu", "--close");
            Assert.Contains("service started Software Update Service {db8a52a8-82fa-4d2b-8bb3-44fea4b0b2b2}", lines);
            Assert.Contains("registered for updates Accounts (ProductVersion, __SBD__DesktopHelpFileName)", lines);
            Assert.Contains("menu Help > Check for Updates (image)", After(lines, "menu:", 0));
            Assert.DoesNotContain(After(lines, "menu:", 1), l => l.StartsWith("menu Help"));

            _env.Remove("DESKTOP_UPDATE_ATTRIBUTES");
            lines = Desktop("--activate=Accounts", "--menu", "--close");
            Assert.DoesNotContain("command registered CheckForUpdates", lines);
        }

        [Fact]
        public void DesktopLoadedCheckFindsTheNewerUpdateDownloadsItAndValidatesItsHash()
        {
            var lines = Desktop("--wait=5000", "--close");
            Assert.Contains("notify InvokeCommand command UpdatesFound", lines);
            Assert.Contains("Update found: Accounts 25.1 25.1.0 (ACC-25.1", Log);
            Assert.DoesNotContain("ACC-25.0.1", Log);
            Assert.Matches("Validation of Accounts 25.1 25.1.0 \\(ACC-25.1, [A-Za-z_]+\\): hash matches", Log);
            Assert.Equal(File.ReadAllBytes(Path.Combine(Feed, "Accounts", "accounts-25.1.sh")), File.ReadAllBytes(Pending));
            // At shutdown (automatic install) the update window is started with install and the product's help file.
            Assert.Contains(Path.Combine(Store, Window) + " install /help:\"", Log);
            Assert.Contains("Accounts_help.chm\"", Log);
        }

        [Fact]
        public void NoNewerUpdateFindsNoneAndAStoppedServerIsUnreachable()
        {
            _env["DESKTOP_UPDATE_ATTRIBUTES"] = "ProductVersion=25.1.0";
            var lines = Desktop("--wait=5000", "--close");
            Assert.Contains("notify InvokeCommand command UpdatesFound", lines);
            Assert.Contains("No new software updates found.", Log);
            Assert.False(File.Exists(Pending));
            Assert.DoesNotContain(Window, Log);

            _server.Dispose();
            File.Delete(_env["DESKTOP_LOG_FILE"]);
            File.Delete(Path.Combine(Store, "SharedData.xml"));
            File.WriteAllText(Path.Combine(Store, "SharedData.xml"), "<SharedData><Value Key=\"SOFTWAREUPDATEREPOSITORY\" Type=\"System.String\">"
                + _server.Address + "</Value><Value Key=\"SOFTWAREUPDATEDISPLAYCONFIRMATION\" Type=\"System.Boolean\">False</Value></SharedData>");
            lines = Desktop("--wait=5000", "--close");
            Assert.Contains("Check for software updates failed: Update service unreachable: " + _server.Address + "Accounts/updates.xml", Log);
            // The failed check is handled as an error (the retry timer is started), not as updates found.
            Assert.Contains("TicketServceWorker_RunWorkerCompleted: Exception: Update service unreachable", Log);
            Assert.DoesNotContain("notify InvokeCommand command UpdatesFound", lines);
        }

        [Fact]
        public void TheAutomaticCheckRunsAgainOnlyWhenTheProductsFrequencyIsDue()
        {
            Assert.Contains("notify InvokeCommand command UpdatesFound", Desktop("--wait=5000", "--close"));
            Assert.Contains("Key=\"SOFTWAREUPDATECHECKINFORMATION\"", File.ReadAllText(Path.Combine(Store, "SharedData.xml")));
            // The feed asks for a daily check: the next start does not check again.
            Assert.DoesNotContain("notify InvokeCommand command UpdatesFound", Desktop("--wait=1000", "--close"));
        }

        [Fact]
        public void ABadHashFailsTheValidationAndNothingIsInstalled()
        {
            string feed = Path.Combine(Feed, "Accounts", "updates.xml");
            File.WriteAllText(feed, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(feed), "[0-9a-f]{64}", new string('0', 64)));
            Desktop("--wait=5000", "--close");
            Assert.Matches("Validation of Accounts 25.1 25.1.0 \\(ACC-25.1, [A-Za-z_]+\\): bad checksum", Log);
            Assert.Contains("State=\"" + Common.SoftwareUpdateTicketState.TransferFailed + "\"", State);
            Assert.DoesNotContain(Window, Log);
        }

        [Fact]
        public void AMissingPackageIsATransferErrorAndNothingIsDownloaded()
        {
            File.Delete(Path.Combine(Feed, "Accounts", "accounts-25.1.sh"));
            Assert.Contains("desktop closed", Desktop("--wait=5000", "--close"));
            Assert.Contains("failed: 0x80190194 HTTP status 404", Log);
            Assert.Contains("State=\"" + Common.SoftwareUpdateTicketState.Error + "\"", State);
            Assert.False(File.Exists(Pending));
        }

        [Fact]
        public void InstallsTheValidatedUpdateThroughTheInstallerAndRecordsIt()
        {
            Desktop("--wait=5000", "--close");
            Assert.True(Log.Contains("hash matches"), string.Join("\n", Log.Split('\n').Where(l => l.Contains("Facade") || l.Contains("xception") || l.Contains("UPDATESFOUND"))));
            // At shutdown the service starts the update window with "install": it installs the kept updates.
            string installed = Path.Combine(Store, "SoftwareUpdates", "Installed");
            for (int i = 0; i < 300 && !(File.Exists(Path.Combine(installed, "installedsoftwareupdates.log")) && Log.Contains("Installed) succeeded")); i++) System.Threading.Thread.Sleep(100);
            Assert.True(File.Exists(Path.Combine(installed, "accounts-25.1.sh")));
            Assert.False(File.Exists(Pending));
            Assert.Contains("|I: Process returned code 0", File.ReadAllText(Path.Combine(installed, "installedsoftwareupdates.log")));
            Assert.Contains("Install of Accounts 25.1 25.1.0 (ACC-25.1, Installed) succeeded", Log);
        }

        [Fact]
        public void ProductFeedsFoundInvokeProductFeedFoundAndAreReadByIndex()
        {
            var lines = Desktop("--feeds", "--wait=3000", "--feeds", "--wait=3000", "--close");
            Assert.Single(lines, "notify InvokeCommand command ProductFeedFound");
            Assert.Equal(new[] { "product feed Accounts: Year-end guide for Accounts 25 is available.", "product feed Accounts: Accounts 25.1 brings the new VAT rates." },
                lines.Where(l => l.StartsWith("product feed")));
        }
    }
}
