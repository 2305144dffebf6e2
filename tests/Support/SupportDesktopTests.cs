using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Enterprise.Tests.Platform;
using Xunit;

namespace Enterprise.Tests.Support
{
    // The support service (037) as the desktop runs it: SBDDesktop.exe loads it beside the others, and the
    // accounts application's Help menu adds its data provider and shows or refreshes the support page.
    public class SupportDesktopTests
    {
        /// <summary>
        /// The page's summary line. Each test looks for it after the step that must build the page,
        /// so finding it there shows a page was built at that point.
        /// </summary>
        private const string Categories = "support page System Information: Contact Us | Accounts | Installation | program details | licence information | system details";

        /// <summary>
        /// Looks only past `after` and matches by prefix. A miss gives -1, which is never greater
        /// than `after` (at least -1), so the assert fails and prints the whole output.
        /// </summary>
        private static int Find(List<string> lines, string line, int after = -1)
        {
            int at = lines.FindIndex(after + 1, l => l.StartsWith(line));
            Assert.True(at > after, "missing \"" + line + "\" after line " + after + " in:\n" + string.Join("\n", lines));
            return at;
        }

        [Fact]
        public void TheActiveApplicationsCommandShowsThePageOfPlatformFactsAndApplicationData()
        {
            // The desktop activates the accounts application, runs the Help command, then closes.
            var lines = DesktopHostTests.Run("--activate=Accounts", "AccountsSupportInformation", "--close");
            // Each search starts after the previous hit, so the service must start before the
            // menu, command, window and page lines appear.
            int at = Find(lines, "service started Support Service {25d19579-bf5d-406f-bd32-3de70762fba5}");
            at = Find(lines, "menu Help > Support information", at);
            at = Find(lines, "notify InvokeCommand command AccountsSupportInformation", at);
            at = Find(lines, "window added System Information", at);
            at = Find(lines, Categories, at);
            // WMI is not there on Mono: the facts read through it show their retrieval error
            Find(lines, "support page unread windows variant: Could not be read: Could not retrieve OS Management Object from WMI", at);
        }

        [Fact]
        public void ThePageShowsTheSerialNumberSetInTheDesktopsSettings()
        {
            // a copy of the desktop's folder whose settings file has its serial number changed, as a user changes it
            string dir = Path.Combine(Path.GetTempPath(), "support-" + Guid.NewGuid().ToString("N"));
            try
            {
                // The whole folder is copied so the copied executable reads its own settings file.
                // The test waits for the copy to finish before editing.
                Process.Start(new ProcessStartInfo("cp", "-r '" + Path.GetDirectoryName(DesktopHostTests.HostExe) + "' '" + dir + "'") { UseShellExecute = false }).WaitForExit();
                string config = Path.Combine(dir, "SBDDesktop.exe.config");
                // Replaces only the first match. Group 1 keeps the attribute text up to the
                // opening quote, and `[^"]*` stops before the closing quote, so the quote stays.
                File.WriteAllText(config, new Regex("(key=\"SerialNumber\" value=\")[^\"]*").Replace(File.ReadAllText(config), "${1}SN77AA4521", 1));
                var lines = DesktopHostTests.RunFrom(Path.Combine(dir, "SBDDesktop.exe"), null, "--activate=Accounts", "AccountsSupportInformation", "--close");
                // The serial number line must come after the page's summary line.
                Find(lines, "support page Serial number: SN77AA4521", Find(lines, Categories));
            }
            finally
            {
                // Runs even when an assert fails, so no copy of the desktop is left behind.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RefreshRebuildsTheShownPageOnly()
        {
            // The first refresh comes before any page is shown, the second after one is.
            var lines = DesktopHostTests.Run("--activate=Accounts", "AccountsSupportRefresh", "AccountsSupportInformation", "AccountsSupportRefresh", "--close");
            int at = Find(lines, "notify InvokeCommand command AccountsSupportRefresh");
            int shown = Find(lines, "notify InvokeCommand command AccountsSupportInformation", at);
            // Between the first refresh and the show command there is no page output, so a refresh
            // with no window builds nothing.
            Assert.DoesNotContain(lines.Skip(at).Take(shown - at), l => l.StartsWith("support page"));
            at = Find(lines, "notify InvokeCommand command AccountsSupportRefresh", shown);
            Find(lines, Categories, at);
        }

        [Fact]
        public void TheHostsHideWindowClosesTheWindowAndANewOneCanBeShown()
        {
            // Hiding the host's windows closes the support window. A later show must then add a
            // new window and build a new page.
            var lines = DesktopHostTests.Run("--activate=Accounts", "AccountsSupportInformation", "DesktopHideWindows", "AccountsSupportInformation", "--close");
            int at = Find(lines, "window added System Information");
            at = Find(lines, "notify HideWindow", at);
            at = Find(lines, "window removed System Information", at);
            at = Find(lines, "window added System Information", at);
            Find(lines, Categories, at);
        }
    }
}
