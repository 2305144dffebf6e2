using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enterprise.Tests.P02;
using Xunit;

namespace Enterprise.Tests.P04
{
    // 014+036 run as the desktop runs them: SBDDesktop.exe loads the shared data service, the steps open
    // Common Options and act on it. The store's folder is registered in a registry of the test's own.
    public class SharedDataTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "p04-" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, string> _env = new Dictionary<string, string>();

        public SharedDataTests()
        {
            string key = Path.Combine(_dir, "registry", "LocalMachine", "software", "sage", "dalrono", "persistence");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"Storage\" type=\"string\">" + Path.Combine(_dir, "store") + "</value></values>");
            File.WriteAllText(Path.Combine(_dir, "accounts.txt"), "jo@example.com:secret\n");
            _env["MONO_REGISTRY_PATH"] = Path.Combine(_dir, "registry");
            _env["MONO_IOMAP"] = "all";
            _env["BROKER_ACCOUNTS"] = Path.Combine(_dir, "accounts.txt");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string Store { get { return Path.Combine(_dir, "store", "SharedData.xml"); } }

        [Fact]
        public void RegistersToolsCommonOptionsOnceHowEverOftenApplicationsActivate()
        {
            var lines = DesktopHostTests.Run(_env, "--activate=Accounts", "--activate=Example", "--close");
            Assert.Single(lines, "command registered CommonOptions");
            Assert.Single(lines, "menu Tools > Common Options");
        }

        [Fact]
        public void SavesVerifiedAccountAndProxySettingsAndReadsThemBackAfterARestart()
        {
            DesktopHostTests.Run(_env, "CommonOptions", "--show", "--set=oSageAccountUsernameTextBox=jo@example.com",
                "--set=oSageAccountPasswordTextBox=secret", "--tab=Network Settings", "--click=oProxySettingsRadioButton",
                "--set=oProxyAddressTextBox=http://127.0.0.1:3128", "--click=OK", "--show", "--close");
            string store = File.ReadAllText(Store);
            Assert.Contains("Key=\"SAGEUSERNAME\" Type=\"System.String\">jo@example.com<", store);
            Assert.Contains("Key=\"USEADVANCEDPROXY\" Type=\"System.Boolean\">True<", store);
            Assert.Contains("Key=\"AUTOCHECK\" Type=\"System.Boolean\">True<", store);

            var lines = DesktopHostTests.Run(_env, "__SBD_ShowCredentials", "--show=oSageAccountUsernameTextBox",
                "--tab=Network Settings", "--show=oProxyAddressTextBox", "--show=oProxySettingsRadioButton", "--click=Cancel", "--close");
            Assert.Contains("dialog Common Options: oSageAccountUsernameTextBox = jo@example.com", lines);
            Assert.Contains("dialog Common Options: oProxyAddressTextBox = http://127.0.0.1:3128", lines);
            Assert.Contains("dialog Common Options: oProxySettingsRadioButton = Use these proxy settings (checked)", lines);
        }

        [Fact]
        public void InvalidOrUncheckableCredentialsKeepTheDialogOpenAndSaveNothing()
        {
            var lines = DesktopHostTests.Run(_env, "CommonOptions", "--set=oSageAccountUsernameTextBox=jo@example.com",
                "--set=oSageAccountPasswordTextBox=wrong", "--click=OK", "--show", "--click=OK", "--show", "--click=Cancel", "--close");
            Assert.Contains("dialog Invalid Sage Login credentials: tabs ", lines);
            Assert.Contains("dialog Common Options: tabs Sage Account, Network Settings", lines);
            Assert.False(File.Exists(Store));

            _env["BROKER_ACCOUNTS"] = Path.Combine(_dir, "none.txt");
            lines = DesktopHostTests.Run(_env, "CommonOptions", "--set=oSageAccountUsernameTextBox=jo@example.com",
                "--set=oSageAccountPasswordTextBox=secret", "--click=OK", "--show", "--click=OK", "--click=Cancel", "--close");
            Assert.Contains("dialog Connection Error: tabs ", lines);
            Assert.False(File.Exists(Store));
        }
    }
}
