using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalbeTro.Platform.Support;
using CalbeTro.Platform.Support.DataProvider.Interfaces;
using CalbeTro.Platform.Support.UI;
using CalbeTroPlatformInterfaces;
using DesktopHost;
using Xunit;

namespace Enterprise.Tests.Support
{
    // 037 against the desktop's own services (its UI service, window manager and native application),
    // with the support window 007 it opens. One class: the service's controller is one per process.
    public class SupportServiceTests
    {
        /// <summary>
        /// Fixed application data. The serial number and company name feed the e-mail subject, and
        /// `Xml` can be replaced per test.
        /// </summary>
        internal class AppData : IDataProvider
        {
            public string Xml = "<application-info><application-name>Payroll</application-name>" +
                "<licence-information><serial-number>0123456789</serial-number><company-name>Acme Ltd</company-name></licence-information>" +
                "<contact-info><telephone>0191 000 0000</telephone><email>help@example.com</email></contact-info>" +
                "<section name=\"Company\"><item name=\"Data folder\" type=\"directory\">C:\\Data</item></section></application-info>";
            public string GetXML() { return Xml; }
        }

        /// <summary>
        /// One object serves as both sites. The UI service is returned directly, and every other
        /// service is asked of it.
        /// </summary>
        private class Site : ISBDServiceSite, ISBDApplicationSite
        {
            public UserInterfaceService UI;
            public ISBDService GetService(Guid Identifier) { return Identifier == UI.Identifier ? UI : UI.GetService(Identifier); }
        }

        /// <summary>
        /// Starts the service once with a real main form. Afterwards it closes any support window
        /// left open and shuts down, so the next test's Startup begins from nothing.
        /// </summary>
        private static void WithService(Action<SupportService, UserInterfaceService> test)
        {
            using (Form main = new Form())
            {
                Site site = new Site { UI = new UserInterfaceService(main) };
                site.UI.ActiveApplication = new NativeApplication { Site = site };
                SupportService service = new SupportService { Site = site };
                service.Startup();
                try
                {
                    test(service, site.UI);
                }
                finally
                {
                    // Copied first, because closing a form removes it from OpenForms during the
                    // loop.
                    foreach (MainForm form in Application.OpenForms.OfType<MainForm>().ToArray())
                        form.Close();
                    service.Shutdown();
                }
            }
        }

        private static MainForm Shown(UserInterfaceService ui)
        {
            return ui.WindowManager.ActiveWindow == null ? null : Control.FromHandle(ui.WindowManager.ActiveWindow.hWnd) as MainForm;
        }

        [Fact]
        public void StartupListensToTheDesktopsOperationsOnceAndShutdownStops()
        {
            WithService((service, ui) =>
            {
                // A second Startup while running keeps one listener. The restart at the end gives
                // WithService's Shutdown something to stop.
                service.Startup();
                Assert.Equal(1, ui.Listeners);
                service.Shutdown();
                Assert.Equal(0, ui.Listeners);
                service.Startup();
            });
        }

        [Fact]
        public void WithoutADataProviderThePageSaysSoAndAProviderWaitsUntilTheWindowCloses()
        {
            WithService((service, ui) =>
            {
                // A null provider is accepted, and the page says the application gave nothing.
                service.AddDataProvider(null);
                service.ShowSupportHomePage();
                MainForm form = Shown(ui);
                Assert.Contains("The application gave no information of its own.", form.ShownPage);
                Assert.Contains("Could not be read", form.ShownPage);

                // A provider added while the window is open waits. Refresh keeps the old page, and
                // showing again does not add a second window.
                service.AddDataProvider(new AppData());
                service.Refresh();
                Assert.Contains("The application gave no information of its own.", form.ShownPage);
                service.ShowSupportHomePage();
                Assert.Equal(1, ui.WindowManager.Windows.Count);

                // Closing the window removes it from the window manager, and the next show uses
                // the added provider.
                form.Close();
                Assert.Equal(0, ui.WindowManager.Windows.Count);
                service.AddDataProvider(new AppData());
                service.ShowSupportHomePage();
                Assert.Contains("<h2>Payroll</h2>", Shown(ui).ShownPage);
            });
        }

        /// <summary>Runs the action, closing each dialog it opens; the dialogs' captions and texts.</summary>
        private static List<string> ClosingDialogs(Action action)
        {
            List<string> dialogs = new List<string>();
            // A Windows Forms timer ticks on the UI thread even while a modal dialog runs its own
            // message loop. Closing the dialog lets the action return.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        // A private field of the message box form. Other dialogs lack it and are
                        // recorded with empty text.
                        FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        dialogs.Add(dialog.Text + ": " + (text == null ? "" : text.GetValue(dialog)));
                        dialog.Close();
                    }
                };
                timer.Start();
                action();
            }
            return dialogs;
        }

        [Fact]
        public void ThePagesScriptCallbacksReachTheForm()
        {
            WithService((service, ui) =>
            {
                service.AddDataProvider(new AppData());
                service.ShowSupportHomePage();
                MainForm form = Shown(ui);
                // The object the page's script calls.
                ScriptManager external = (ScriptManager)form.Controls.OfType<WebBrowser>().Single().ObjectForScripting;

                string folder = Path.Combine(Path.GetTempPath(), "support-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                try
                {
                    string opener = Path.Combine(folder, "open.sh");
                    // The script writes a marker file beside itself, which shows openUrl started
                    // it.
                    File.WriteAllText(opener, "#!/bin/sh\necho opened > \"$(dirname \"$0\")/opened\"\n");
                    // Made executable so it can be started.
                    System.Diagnostics.Process.Start("chmod", "+x \"" + opener + "\"").WaitForExit();
                    external.openUrl(opener);
                    // Polls for up to 100 × 50 ms, which is 5 seconds.
                    for (int i = 0; i < 100 && !File.Exists(Path.Combine(folder, "opened")); i++) System.Threading.Thread.Sleep(50);
                    Assert.True(File.Exists(Path.Combine(folder, "opened")));

                    Assert.Equal(new[] { "System Information: The link or folder could not be opened." }, ClosingDialogs(() => external.showDirectory(Path.Combine(folder, "none"))));
                    Assert.Equal(new[] { "System Information: No e-mail program could be opened to write to this address." }, ClosingDialogs(() => external.composeEmail("help@example.com")));
                    // The save dialog has a caption but no message text.
                    Assert.Equal(new[] { "Save System Information: " }, ClosingDialogs(() => external.saveFile()));
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            });
        }
    }
}
