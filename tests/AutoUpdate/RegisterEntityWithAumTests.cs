using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Enterprise.Tests.AutoUpdate
{
    // 011: the installer helper run as the installer does (mono AccountsServiceAutoUpdate.exe /i|/x INSTALLDIR),
    // its registrations kept by the auto-update manager stand-in in a file of this test's own temp folder.
    public class RegisterEntityWithAumTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own folder and store.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "autoupdate-" + Guid.NewGuid().ToString("N"));
        private string Store => Path.Combine(_dir, "Registrations.xml");
        private string Install => Path.Combine(_dir, "inst");

        public void Dispose()
        {
            // The folder may never have been made, as when the helper wrote nothing.
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
        }

        private string Run(params string[] args)
        {
            // Every argument is wrapped in double quotes, so a path with spaces stays one
            // argument.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AccountsServiceAutoUpdate.exe") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            // Points the helper at this test's store instead of a shared one.
            start.EnvironmentVariables["AUM_REGISTRATIONS"] = Store;
            using (var process = Process.Start(start))
            {
                // Output is read to the end before waiting, so a full pipe cannot stall the child.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Even the usage case must exit with 0.
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        private XElement[] Entities() => XDocument.Load(Store).Root.Elements("Entity").ToArray();

        [Fact]
        public void InstallRegistersTheDataService()
        {
            Run("/i", Install);
            var entity = Assert.Single(Entities());
            Assert.Equal("Sage.UK.SBD.Accounts.DataService", (string)entity.Attribute("ProductId"));
            Assert.Equal("24.00.00.00", (string)entity.Attribute("Version"));
            Assert.Equal(Path.Combine(Install, "sg50svc_v24.exe"), (string)entity.Attribute("KeyFile"));
            // The period is 2 days 12 hours.
            Assert.Equal(new TimeSpan(2, 12, 0, 0), (TimeSpan)entity.Attribute("AutoUpdatePeriod"));
        }

        [Fact]
        public void InstallAgainLeavesTheRegistrationAsItWas()
        {
            Run("/i", Install);
            string first = File.ReadAllText(Store);
            Run("/i", Install);
            // Identical text means a second install neither duplicates nor rewrites the entity.
            Assert.Equal(first, File.ReadAllText(Store));
        }

        [Fact]
        public void UninstallRemovesTheRegistration()
        {
            Run("/i", Install);
            Run("/x", Install);
            Assert.Empty(Entities());
        }

        [Fact]
        public void UninstallWhenNotRegisteredWritesNothing()
        {
            Run("/x", Install);
            // Uninstalling with nothing registered creates no store file at all.
            Assert.False(File.Exists(Store));
        }

        [Fact]
        public void TooFewArgumentsPrintTheUsage()
        {
            // A single argument is too few: usage is printed and nothing is written.
            Assert.Equal("Usage: /[i][x] INSTALLDIR" + Environment.NewLine + "Usage: /i Register, /x Unregister" + Environment.NewLine, Run("/i"));
            Assert.False(File.Exists(Store));
        }
    }
}
