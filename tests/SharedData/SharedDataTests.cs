using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Enterprise.Tests.Platform;
using Xunit;

namespace Enterprise.Tests.SharedData
{
    // 014+036 run as the desktop runs them: SBDDesktop.exe loads the shared data service, the steps open
    // Common Options and act on it. The store's folder is registered in a registry of the test's own.
    public class SharedDataTests : IDisposable
    {
        /// <summary>
        /// A folder per test instance holds the registry, store, accounts and service files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "shareddata-" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, string> _env = new Dictionary<string, string>();

        public SharedDataTests()
        {
            // Mono keeps the registry as files under MONO_REGISTRY_PATH. This key's values.xml
            // names the store's folder.
            string key = Path.Combine(_dir, "registry", "LocalMachine", "software", "sage", "dalrono", "persistence");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"Storage\" type=\"string\">" + Path.Combine(_dir, "store") + "</value></values>");
            // The one login the credential check accepts, written as user:password.
            File.WriteAllText(Path.Combine(_dir, "accounts.txt"), "jo@example.com:secret\n");
            _env["MONO_REGISTRY_PATH"] = Path.Combine(_dir, "registry");
            _env["MONO_IOMAP"] = "all";
            _env["BROKER_ACCOUNTS"] = Path.Combine(_dir, "accounts.txt");
        }

        public void Dispose()
        {
            // Only the service tests start the service. It is stopped first so it no longer writes
            // into the folder being deleted.
            if (_service != null) StopService();
            Directory.Delete(_dir, true);
        }

        private Process _service;
        private string SData { get { return Path.Combine(_dir, "sdata"); } }

        /// <summary>
        /// Port 0 lets the system pick a free port. The listener is stopped so the service can bind
        /// to it.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string Endpoint(string type, string contract, string dataSet, string url, bool browsable, string description)
        {
            return "<entry><sdata:payload><sdata:endpoint><sdata:endpointType>" + type + "</sdata:endpointType><sdata:applicationName>accounts50</sdata:applicationName>"
                + "<sdata:contractName>" + contract + "</sdata:contractName><sdata:dataSetName>" + dataSet + "</sdata:dataSetName><sdata:url>" + url + "</sdata:url>"
                + "<sdata:isBrowsable>" + (browsable ? "true" : "false") + "</sdata:isBrowsable><sdata:description>" + description + "</sdata:description></sdata:endpoint></sdata:payload></entry>";
        }

        /// <summary>The SData service stand-in on a free port with one application, its contract and a data set;
        /// the SData add-in finds its configuration assembly where the installer puts it.</summary>
        private int StartService()
        {
            int port = FreePort();
            string bin = Path.GetDirectoryName(DesktopHostTests.HostExe);
            Directory.CreateDirectory(SData);
            // With Ssl off, plain http reaches the service.
            File.WriteAllText(Path.Combine(SData, "ServiceConfig.xml"), "<Settings><ServicePort>" + port + "</ServicePort><Ssl>False</Ssl></Settings>");
            string url = "http://127.0.0.1:" + port + "/sdata/accounts50";
            // An application entry that is not browsable, a contract below it and a data set below
            // that, with nested URLs.
            File.WriteAllText(Path.Combine(SData, "Endpoints.xml"), "<feed xmlns=\"http://www.w3.org/2005/Atom\" xmlns:sdata=\"http://schemas.sage.com/sdata/2008/1\">"
                + Endpoint("application", "", "", url, false, "Accounts 50") + Endpoint("contract", "GCRM", "", url + "/GCRM", true, "CRM")
                + Endpoint("dataSet", "GCRM", "Demo", url + "/GCRM/Demo", true, "Demo data") + "</feed>");
            string assemblies = Path.Combine(_dir, "pf", "Sage", "Assemblies", "SData");
            Directory.CreateDirectory(assemblies);
            File.Copy(Path.Combine(bin, "Sage.SData.Service.Config.dll"), Path.Combine(assemblies, "Sage.SData.Service.Config.dll"));
            _env["SDATA_SERVICE_CONFIG"] = Path.Combine(SData, "ServiceConfig.xml");
            // ProgramFiles(x86) points into the test folder, so the copy above is the one the
            // add-in finds.
            _env["ProgramFiles(x86)"] = Path.Combine(_dir, "pf");
            // The service gets only its configuration variable.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "SDataService.exe") + "\"") { UseShellExecute = false };
            info.EnvironmentVariables["SDATA_SERVICE_CONFIG"] = _env["SDATA_SERVICE_CONFIG"];
            _service = Process.Start(info);
            // The wait is at most 100 × 100 ms = 10 s. The port is returned even if the service
            // never answered, so a later assertion fails instead.
            for (int i = 0; i < 100 && !Answers(port); i++) System.Threading.Thread.Sleep(100);
            return port;
        }

        private static bool Answers(int port)
        {
            try
            {
                using (TcpClient client = new TcpClient()) client.Connect(IPAddress.Loopback, port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>Stops the service on the port its configuration names now (a restart may have moved it).</summary>
        private void StopService()
        {
            string config = File.ReadAllText(Path.Combine(SData, "ServiceConfig.xml"));
            // 13 is the length of "<ServicePort>". The port runs up to the next '<'.
            string port = config.Substring(config.IndexOf("<ServicePort>") + 13).Split('<')[0];
            try
            {
                WebRequest request = WebRequest.Create("http://127.0.0.1:" + port + "/sdata/$service/stop");
                request.Method = "POST";
                request.ContentLength = 0;
                request.GetResponse().Close();
            }
            catch (WebException)
            {
            }
            // 5 s to exit after the stop request, then it is killed.
            if (!_service.WaitForExit(5000)) _service.Kill();
            _service.Dispose();
        }

        private string Store { get { return Path.Combine(_dir, "store", "SharedData.xml"); } }

        [Fact]
        public void RegistersToolsCommonOptionsOnceHowEverOftenApplicationsActivate()
        {
            // Two activations, yet the command and the menu entry appear once each.
            var lines = DesktopHostTests.Run(_env, "--activate=Accounts", "--activate=Example", "--close");
            Assert.Single(lines, "command registered CommonOptions");
            Assert.Single(lines, "menu Tools > Common Options");
        }

        [Fact]
        public void SavesVerifiedAccountAndProxySettingsAndReadsThemBackAfterARestart()
        {
            DesktopHostTests.Run(_env, "CommonOptions", "--show", "--set=oSageAccountUsernameTextBox=jo@example.com",
                "--set=oSageAccountPasswordTextBox=secret", "\"--tab=Network Settings\"", "--click=oProxySettingsRadioButton",
                "--set=oProxyAddressTextBox=http://127.0.0.1:3128", "--click=OK", "--show", "--close");
            string store = File.ReadAllText(Store);
            Assert.Contains("Key=\"SAGEUSERNAME\" Type=\"System.String\">jo@example.com<", store);
            Assert.Contains("Key=\"USEADVANCEDPROXY\" Type=\"System.Boolean\">True<", store);
            // AUTOCHECK was not touched in the dialog but is saved as True with the rest.
            Assert.Contains("Key=\"AUTOCHECK\" Type=\"System.Boolean\">True<", store);

            // A new process reads the settings back from the store file alone.
            var lines = DesktopHostTests.Run(_env, "__SBD_ShowCredentials", "--show=oSageAccountUsernameTextBox",
                "\"--tab=Network Settings\"", "--show=oProxyAddressTextBox", "--show=oProxySettingsRadioButton", "--click=Cancel", "--close");
            Assert.Contains("dialog Common Options: oSageAccountUsernameTextBox = jo@example.com", lines);
            Assert.Contains("dialog Common Options: oProxyAddressTextBox = http://127.0.0.1:3128", lines);
            Assert.Contains("dialog Common Options: oProxySettingsRadioButton = Use these proxy settings (checked)", lines);
        }

        /// <summary>The desktop's native application registers with the update service (033), which asks no first-start question.</summary>
        private void RegisterForUpdates()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Store));
            File.WriteAllText(Store, "<SharedData><Value Key=\"SOFTWAREUPDATEDISPLAYCONFIRMATION\" Type=\"System.Boolean\">False</Value></SharedData>");
            _env["DESKTOP_UPDATE_ATTRIBUTES"] = "ProductVersion=25.0.1";
        }

        [Fact]
        public void ShowsTheSoftwareUpdatesTabOnlyForAnApplicationRegisteredForUpdates()
        {
            RegisterForUpdates();
            var lines = DesktopHostTests.Run(_env, "--activate=Accounts", "CommonOptions", "--show", "--click=Cancel",
                "--activate=Example", "CommonOptions", "--show", "--click=Cancel", "--close");
            // Only the application registered for updates gets the Software Updates tab, and it
            // comes first.
            Assert.Equal(new[] { "dialog Common Options: tabs Software Updates, Sage Account, Network Settings", "dialog Common Options: tabs Sage Account, Network Settings" },
                lines.Where(l => l.StartsWith("dialog Common Options: tabs")));
        }

        [Fact]
        public void SavesTheManualUpdateModeAndTheUpdateServiceKeepsIt()
        {
            RegisterForUpdates();
            DesktopHostTests.Run(_env, "--activate=Accounts", "CommonOptions", "\"--tab=Software Updates\"", "--click=oManualRadioButton", "--click=OK", "--close");
            // The manual mode is saved as AUTOCHECK False.
            Assert.Contains("Key=\"AUTOCHECK\" Type=\"System.Boolean\">False<", File.ReadAllText(Store));

            var lines = DesktopHostTests.Run(_env, "--activate=Accounts", "CommonOptions", "\"--tab=Software Updates\"", "--show=oManualRadioButton", "--click=Cancel", "--close");
            Assert.Contains("dialog Common Options: oManualRadioButton = Manual (checked)", lines);
        }

        [Fact]
        public void InvalidOrUncheckableCredentialsKeepTheDialogOpenAndSaveNothing()
        {
            var lines = DesktopHostTests.Run(_env, "CommonOptions", "--set=oSageAccountUsernameTextBox=jo@example.com",
                "--set=oSageAccountPasswordTextBox=wrong", "--click=OK", "--show", "--click=OK", "--show", "--click=Cancel", "--close");
            Assert.Contains("dialog Invalid Sage Login credentials: tabs ", lines);
            Assert.Contains("dialog Common Options: tabs Sage Account, Network Settings", lines);
            Assert.False(File.Exists(Store));

            // The accounts list now names no existing file, so the login cannot be checked at all.
            _env["BROKER_ACCOUNTS"] = Path.Combine(_dir, "none.txt");
            lines = DesktopHostTests.Run(_env, "CommonOptions", "--set=oSageAccountUsernameTextBox=jo@example.com",
                "--set=oSageAccountPasswordTextBox=secret", "--click=OK", "--show", "--click=OK", "--click=Cancel", "--close");
            Assert.Contains("dialog Connection Error: tabs ", lines);
            Assert.False(File.Exists(Store));
        }
    
        [Fact]
        public void ListsTheSDataApplicationsSwitchesOneOnAndOffOnTheServiceAndShowsItsDataSets()
        {
            int port = StartService();
            var lines = DesktopHostTests.Run(_env, "CommonOptions", "--show", "\"--tab=SData Settings\"", "--wait=1500", "--show=tbStatus",
                "--click=On", "--wait=300", "--click=On", "--wait=300", "--click=On", "--wait=300", "--click=Details", "--show", "--click=OK", "--click=Cancel", "--close");
            Assert.Contains("dialog Common Options: tabs Sage Account, Network Settings, SData Settings", lines);
            Assert.Contains("dialog Common Options: tbStatus = On", lines);
            Assert.Contains("dialog Accounts 50 - SData Details: tabs GCRM", lines);
            Assert.Contains("dialog Accounts 50 - SData Details: GCRM: row Demo | http://127.0.0.1:" + port + "/sdata/accounts50/GCRM/Demo", lines);
            Assert.Equal(new[] { "accounts50 on", "accounts50 off", "accounts50 on" },
                File.ReadAllLines(Path.Combine(SData, "SDataService.log")).Where(l => l.StartsWith("accounts50")));
            Assert.Contains("<sdata:isBrowsable>true</sdata:isBrowsable>", File.ReadAllText(Path.Combine(SData, "Endpoints.xml")));
        }

        [Fact]
        public void TheSDataServiceTabRejectsAPortOutside128To65535AndApplyRestartsTheServiceOnTheNewPort()
        {
            int port = StartService();
            int newPort = FreePort();
            var lines = DesktopHostTests.Run(_env, "CommonOptions", "\"--tab=SData Settings\"", "--wait=1000", "--click=Advanced",
                // a click on Apply leaves the port field: its check refuses 70000 and resets it, and Apply is not clicked
                "--set=tbPortNumber=70000", "--click=Apply", "--show", "--click=OK", "--show=tbPortNumber",
                "--set=tbPortNumber=" + newPort, "--click=Apply", "--show=tbStatus", "--click=OK", "--click=Cancel", "--close");
            Assert.Contains("dialog SData Settings: message The port number must be between 128 and 65535.", lines);
            // After the refusal the field is back at the old port.
            Assert.Contains("dialog SData Settings: tbPortNumber = " + port, lines);
            Assert.Contains("dialog SData Settings: tbStatus = On", lines);
            Assert.Contains("<ServicePort>" + newPort + "</ServicePort>", File.ReadAllText(Path.Combine(SData, "ServiceConfig.xml")));
            // After Apply the service answers on the new port only. StopService reads that port
            // from the configuration.
            Assert.True(Answers(newPort));
            Assert.False(Answers(port));
        }
    }
}
