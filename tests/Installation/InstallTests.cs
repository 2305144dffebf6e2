using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CalbeTro.Platform.Installation.Install;
using CalbeTro.Platform.Installation.Install.Interfaces;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using Xunit;

namespace Enterprise.Tests.Installation
{
    // 032's InstallController running downloaded packages (shell scripts) from the pending folder.
    public class InstallTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "install-" + Guid.NewGuid().ToString("N"));
        private readonly string _pending;
        private readonly string _installed;

        public InstallTests()
        {
            _pending = Directory.CreateDirectory(Path.Combine(_root, "pending")).FullName;
            _installed = Directory.CreateDirectory(Path.Combine(_root, "installed")).FullName;
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private void Package(string name, int exitCode)
        {
            string path = Path.Combine(_pending, name);
            File.WriteAllText(path, "#!/bin/sh\nexit " + exitCode + "\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
        }

        private string[] Log()
        {
            return File.ReadAllLines(Path.Combine(_installed, "installedsoftwareupdates.log"));
        }

        [Fact]
        public void APackageThatSucceedsIsMovedToTheInstalledFolderAndLogged()
        {
            Package("update.sh", 0);
            InstallResult result = new InstallController(_pending, _installed).Install(new SoftwareUpdateTicket { Filename = "update.sh" });

            Assert.True(result.Success);
            Assert.False(result.RestartRequired);
            Assert.False(File.Exists(Path.Combine(_pending, "update.sh")));
            Assert.True(File.Exists(Path.Combine(_installed, "update.sh")));
            Assert.Equal(2, Log().Count(l => l.Contains("|I: ")));
            Assert.Contains(Log(), l => l.EndsWith("|I: Process returned code 0"));
        }

        [Fact]
        public void APackageThatFailsStaysPendingAndIsLogged()
        {
            Package("update.sh", 5);
            InstallResult result = new InstallController(_pending, _installed).Install(new SoftwareUpdateTicket { Filename = "update.sh" });

            Assert.False(result.Success);
            Assert.True(File.Exists(Path.Combine(_pending, "update.sh")));
            Assert.False(File.Exists(Path.Combine(_installed, "update.sh")));
            Assert.Contains(Log(), l => l.EndsWith("|I: Process returned code 5"));
        }

        [Fact]
        public void AFileNameOutsideThePendingFolderOrMissingIsNotRun()
        {
            File.WriteAllText(Path.Combine(_root, "outside.sh"), "#!/bin/sh\nexit 0\n");
            InstallController controller = new InstallController(_pending, _installed);

            Assert.False(controller.Install(new SoftwareUpdateTicket { Filename = "../outside.sh" }).Success);
            Assert.False(controller.Install(new SoftwareUpdateTicket { Filename = Path.Combine(_root, "outside.sh") }).Success);
            Assert.False(controller.Install(new SoftwareUpdateTicket { Filename = "absent.sh" }).Success);
            Assert.Equal(2, Log().Count(l => l.Contains("is not located in")));
            Assert.Contains(Log(), l => l.Contains("does not exist"));
            Assert.DoesNotContain(Log(), l => l.Contains("Launching"));
        }
    }
}
