using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Enterprise.Tests.Platform
{
    // 004/021/031 run as the desktop runs them: SBDDesktop.exe (stubs/DesktopHost) started with the
    // steps to run, loading the README's example application.
    public class DesktopHostTests
    {
        internal static string HostExe
        {
            get
            {
                // The test assembly's folder sits under its build configuration, e.g.
                // bin/Debug/net48 gives "Debug". The host built in that same configuration is the
                // one started.
                string bin = Path.GetDirectoryName(new Uri(typeof(DesktopHostTests).Assembly.CodeBase).LocalPath);
                string config = Path.GetFileName(Path.GetDirectoryName(bin));
                return Path.Combine(Repo.Root, "stubs", "DesktopHost", "bin", config, "net48", "SBDDesktop.exe");
            }
        }

        internal static Process Start(IDictionary<string, string> environment, params string[] steps)
        {
            return StartFrom(HostExe, environment, steps);
        }

        internal static Process StartFrom(string exe, IDictionary<string, string> environment, params string[] steps)
        {
            // Started through mono. The exe path is quoted, but steps are joined with plain
            // spaces, so a step must not contain a space.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", steps))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // These entries are added to the inherited environment, replacing any variable of the
            // same name.
            if (environment != null)
                foreach (var pair in environment) info.EnvironmentVariables[pair.Key] = pair.Value;
            return Process.Start(info);
        }

        internal static List<string> Run(params string[] steps)
        {
            return Run(null, steps);
        }

        internal static List<string> Run(IDictionary<string, string> environment, params string[] steps)
        {
            return RunFrom(HostExe, environment, steps);
        }

        internal static List<string> RunFrom(string exe, IDictionary<string, string> environment, params string[] steps)
        {
            using (Process process = StartFrom(exe, environment, steps))
            {
                // Standard error is drained asynchronously while standard output is read to the
                // end, so neither pipe can fill up and stall the host.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "the desktop did not close");
                // On a non-zero exit both outputs go into the failure message.
                Assert.True(process.ExitCode == 0, output + error.Result);
                // Trailing CRs are trimmed so lines compare the same whichever line ending the
                // host writes.
                return output.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
            }
        }

        /// <summary>
        /// Each expected line must appear after the previous match; other lines may come between.
        /// Two equal expected lines need two separate occurrences.
        /// </summary>
        internal static void InOrder(List<string> lines, params string[] expected)
        {
            int at = -1;
            foreach (string line in expected)
            {
                int next = lines.IndexOf(line, at + 1);
                Assert.True(next > at, "missing \"" + line + "\" after line " + at + " in:\n" + string.Join("\n", lines));
                at = next;
            }
        }

        [Fact]
        public void RegistersTheApplicationsCommandsOptionsAndImagesAndInvokesAChosenCommand()
        {
            // An unregistered command is only reported; the run still ends with exit code 0.
            var lines = Run("ExampleHello", "NoSuchCommand", "--close");
            InOrder(lines,
                "command registered ExampleHello",
                "images 2 of 16x16 (DALRONOImageState_Normal) for ExampleHello, ExampleWindow",
                "desktop title Example",
                "notify ActivatedApplication application Example",
                "notify InvokeCommand command __DALRONO_DesktopLoaded",
                "menu Example",
                "menu Example > Say hello (image)",
                "menu Example > Open window (group) (image)",
                "notify InvokeCommand command ExampleHello",
                "command ExampleHello: Hello from Example",
                "command NoSuchCommand: not registered",
                "notify Exited application Example",
                "desktop closed");
        }

        [Fact]
        public void ShowsTheApplicationsWindowAndRemovesItWhenAPreTranslatedKeyClosesIt()
        {
            var lines = Run("ExampleWindow", "--key=Return", "--close");
            InOrder(lines,
                "window added Example window (hosted)",
                "command ExampleWindow: window shown",
                "example window OK: typed text",
                "window removed Example window",
                "pre-translated by application Example",
                "key Enter: pre-translated");
        }

        [Fact]
        public void HandsKeysToTheMessageHandlerWhileANativeApplicationIsActive()
        {
            var lines = Run("--activate=Accounts", "ExampleWindow", "--key=Return", "--close");
            InOrder(lines,
                "notify DeactivatedApplication application Example",
                "notify ActivatedApplication application Accounts",
                "window added Example window (hosted)",
                "example window OK: typed text",
                "pre-translated by message handler");
            // With a native application active, the hosted application does not pre-translate the
            // key.
            Assert.DoesNotContain("pre-translated by application Example", lines);
        }

        [Fact]
        public void FindsServicesOwnFirstThenThroughTheSiteAndReportsAttributes()
        {
            var lines = Run("ExampleServices", "--close");
            InOrder(lines,
                "application started Accounts (attributes: __SBD__DesktopHelpFileName)",
                "application started Example (attributes: __SBD__DesktopHelpFileName)",
                "command ExampleServices: own: Example; through its site: Example; desktop: User Interface Service");
        }
    }
}
