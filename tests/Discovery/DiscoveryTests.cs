using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Enterprise.Tests.Platform;
using Xunit;

namespace Enterprise.Tests.Discovery
{
    // 009 as the desktop loads it: SBDDesktop.exe (stubs/DesktopHost) starts the service, and the native
    // application's Help command "In-Product Discovery" registers its attributes and shows the page.
    public class DiscoveryTests
    {
        /// <summary>
        /// The UK shop page, built from ProductName and VersionId.
        /// </summary>
        private const string Shop = "https://shop.uk.example/inproduct/accounts.aspx?versionid=27";

        [Fact]
        public void StartsWithTheDesktopAndShowsThePageBuiltFromTheApplicationsAttributes()
        {
            // --close shuts the desktop down, so the run ends and its output lines can be checked.
            var lines = DesktopHostTests.Run("--attribute=ProductName=accounts", "--attribute=VersionId=27", "InProductDiscovery", "--close");
            DesktopHostTests.InOrder(lines,
                "listener added InProductDiscoveryService",
                "service started In-Product Discovery Service {59c2362b-c80a-4bf6-8d67-6e5356221806}",
                "menu Help > In-Product Discovery",
                "browser page " + Shop,
                "window added In Product Discovery (hosted)",
                "in-product discovery: page " + Shop + ", active window In Product Discovery",
                "listener removed InProductDiscoveryService",
                "desktop closed");
        }

        [Fact]
        public void TheIrishLocaleUsesTheIrishShopAndNoVersionLeavesNoQuery()
        {
            // Attribute names are matched regardless of case. Without a VersionId the address has
            // no query.
            var lines = DesktopHostTests.Run("--attribute=productname=payroll", "--attribute=LOCALE=en-ie", "InProductDiscovery", "--close");
            Assert.Contains("browser page https://shop.ie.example/inproduct/payroll.aspx", lines);
        }

        [Fact]
        public void ACustomAddressIsUsedAsGivenAndABadOneShowsNothing()
        {
            // ipduri replaces the shop address and is used unchanged.
            var custom = DesktopHostTests.Run("--attribute=ipduri=http://127.0.0.1/ipd?a=1", "--attribute=VersionId=27", "InProductDiscovery", "--close");
            Assert.Contains("browser page http://127.0.0.1/ipd?a=1", custom);

            // An ipduri that cannot be parsed gives no page and opens no window.
            var bad = DesktopHostTests.Run("--attribute=ipduri=http://[bad", "InProductDiscovery", "--close");
            Assert.Contains("in-product discovery: no page, active window -", bad);
            Assert.DoesNotContain(bad, l => l.StartsWith("window added In Product Discovery"));
        }

        [Fact]
        public void ASecondShowActivatesTheSameWindowAndReloadsOnlyWhenAsked()
        {
            // The second InProductDiscovery comes after another window was shown, so it has to
            // bring the existing window back.
            var lines = DesktopHostTests.Run("--attribute=ProductName=accounts", "--attribute=VersionId=27",
                "InProductDiscovery", "ExampleWindow", "InProductDiscovery", "InProductDiscoveryRefresh", "--close");
            DesktopHostTests.InOrder(lines,
                "window added Example window (hosted)",
                "notify InvokeCommand command InProductDiscovery",
                "in-product discovery: page " + Shop + ", active window In Product Discovery",
                "notify InvokeCommand command InProductDiscoveryRefresh",
                "browser reload " + Shop,
                "in-product discovery: page " + Shop + ", active window In Product Discovery");
            // Showing the page again never adds a second window.
            Assert.Single(lines, l => l.StartsWith("window added In Product Discovery"));
            // Only the Refresh command reloads.
            Assert.Single(lines, l => l.StartsWith("browser reload"));
        }

        [Fact]
        public void PageScriptReachesTheRegisteredControllerAndUnknownNamesAreIgnored()
        {
            // Wishlist has no registered controller, so its call is dropped without a script
            // failure.
            var lines = DesktopHostTests.Run("InProductDiscovery", "--script=Wishlist,add", "--script=Basket,add", "--close");
            DesktopHostTests.InOrder(lines,
                "page script window.external.Process(Wishlist, add)",
                "page script window.external.Process(Basket, add)",
                "controller Basket: add");
            Assert.Single(lines, l => l.StartsWith("controller "));
            Assert.DoesNotContain(lines, l => l.StartsWith("script failed"));
        }

        [Fact]
        public void ExternalLinksAreNotLoadedButHandedToTheSystemBrowserAsHttpOrHttps()
        {
            // the system's URL opener, xdg-open, replaced by one that prints what it is handed
            string bin = Path.Combine(Path.GetTempPath(), "discovery-" + Guid.NewGuid().ToString("N"));
            // The stub xdg-open records each address instead of opening a browser.
            Directory.CreateDirectory(bin);
            try
            {
                File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"system browser $1\"\n");
                Process.Start("chmod", "+x '" + Path.Combine(bin, "xdg-open") + "'").WaitForExit();
                // Putting the stub's folder first in PATH makes it the xdg-open that gets found.
                var path = new Dictionary<string, string> { { "PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH") } };
                // ssbsexternal links go to the system browser as https, ssbexternal links as http.
                // The page stays where it was; with no ProductName that page's name is empty.
                var lines = DesktopHostTests.Run(path, "InProductDiscovery", "--navigate=ssbsexternal://shop.uk.example/buy?item=1",
                    "--navigate=ssbexternal://shop.uk.example/help", "--navigate=https://shop.uk.example/other", "--close");
                DesktopHostTests.InOrder(lines,
                    "page link ssbsexternal://shop.uk.example/buy?item=1",
                    "page shown https://shop.uk.example/inproduct/.aspx",
                    "page link ssbexternal://shop.uk.example/help",
                    "page shown https://shop.uk.example/inproduct/.aspx",
                    "page link https://shop.uk.example/other",
                    "browser page https://shop.uk.example/other",
                    "page shown https://shop.uk.example/other");
                Assert.Contains("system browser https://shop.uk.example/buy?item=1", lines);
                Assert.Contains("system browser http://shop.uk.example/help", lines);
                // A plain https link is loaded in the page, not handed on.
                Assert.Equal(2, lines.Count(l => l.StartsWith("system browser")));
            }
            finally
            {
                // Runs even when an assertion fails, so the stub folder is always removed.
                Directory.Delete(bin, true);
            }
        }
    }
}
