// Stand-in for the native accounts application's use of the in-product discovery service (part 009), as
// the desktop program carried it: its Help menu command "In-Product Discovery" hands the application's
// attributes to the service and shows the page ("...refreshed" shows it again, reloaded); the application's
// page controller ("Basket") writes what the page asks of it. Script steps play the user and the page:
// --attribute=<name>=<value> sets an attribute of the native application, --script=<control>,<action> is
// the page's script calling window.external.Process, --navigate=<address> a link followed in the page.
// The desktop hands Mono's WebBrowser control the browser-engine stand-in (stubs/mono-webkit).
using System;
using System.Linq;
using System.Windows.Forms;
using CalbeTro.Platform.InProductDiscovery;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUI;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;

namespace DesktopHost
{
    public partial class Desktop
    {
        public const string DiscoveryCommand = "InProductDiscovery";
        public const string DiscoveryRefreshCommand = "InProductDiscoveryRefresh";

        static Desktop()
        {
            if (Environment.GetEnvironmentVariable("MONO_BROWSER_ENGINE") == null)
                Environment.SetEnvironmentVariable("MONO_BROWSER_ENGINE", "webkit");
        }

        private IInProductDiscoveryService Discovery
        {
            get { return GetService(DALRONO_CLSID.CalbeTroPlatform_InProductDiscovery_Service) as IInProductDiscoveryService; }
        }

        /// <summary>The native application's discovery commands, menu options and page controller.</summary>
        private void RegisterDiscovery()
        {
            if (Discovery == null) return;
            ISBDApplication native = _applications[0];
            ISBDCommand show = new CCommandButtonClass { Name = DiscoveryCommand, Caption = "In-Product &Discovery", Application = native };
            ISBDCommand refresh = new CCommandButtonClass { Name = DiscoveryRefreshCommand, Caption = "In-Product Discovery (refreshed)", Application = native };
            object before = null;
            foreach (ISBDCommand command in new[] { show, refresh })
                UI.Commands.Add(command, ref before);
            ISBDOption menu = HelpMenu();
            menu.Children.Add(show, ref before);
            menu.Children.Add(refresh, ref before);
            Discovery.RegisterController("BasketController", new PageController("Basket"));
            UI.Add(new DiscoveryCommands(this, native));
        }

        /// <summary>The open discovery page's form, if any, among the window manager's windows.</summary>
        private MainForm DiscoveryForm()
        {
            return UI.WindowManager.Windows.Cast<ISBDWindow>().Select(w => w.hWnd == IntPtr.Zero ? null : Control.FromHandle(w.hWnd))
                .OfType<MainForm>().FirstOrDefault();
        }

        private bool DiscoveryStep(string step)
        {
            int equals = step.IndexOf('=');
            if (!step.StartsWith("--") || equals < 0) return false;
            string name = step.Substring(2, equals - 2), value = step.Substring(equals + 1);
            if (name == "attribute" && value.Contains("="))
            {
                object text = value.Substring(value.IndexOf('=') + 1);
                _applications[0].Attributes.Add(value.Substring(0, value.IndexOf('=')), ref text);
                Console.WriteLine("attribute {0}", value);
                return true;
            }
            if (name != "script" && name != "navigate") return false;
            MainForm form = DiscoveryForm();
            WebBrowser browser = form == null ? null : form.Controls.OfType<WebBrowser>().FirstOrDefault();
            if (browser == null)
            {
                Console.WriteLine("{0}: no discovery page open", name);
                return true;
            }
            try
            {
                if (name == "navigate")
                {
                    Console.WriteLine("page link {0}", value);
                    browser.Navigate(value);
                    Console.WriteLine("page shown {0}", browser.Url);
                }
                else
                {
                    string[] call = value.Split(new[] { ',' }, 2);
                    Console.WriteLine("page script window.external.Process({0}, {1})", call[0], call.Length > 1 ? call[1] : "");
                    ((ScriptHandler)browser.ObjectForScripting).Process(call[0], call.Length > 1 ? call[1] : "");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} failed: {1}", name, (e.InnerException ?? e).Message);
            }
            return true;
        }

        /// <summary>The native application acting on its discovery commands.</summary>
        private class DiscoveryCommands : ISBDOperationNotify
        {
            private readonly Desktop _desktop;
            private readonly ISBDApplication _application;

            public DiscoveryCommands(Desktop desktop, ISBDApplication application)
            {
                _desktop = desktop;
                _application = application;
            }

            public void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
            {
                ISBDCommand command = Source as ISBDCommand;
                if (Type != DALRONOOperationType.DALRONOOperationType_InvokeCommand || command == null
                    || (command.Name != DiscoveryCommand && command.Name != DiscoveryRefreshCommand))
                    return;
                _desktop.Discovery.RegisterAttributes((ISBDAttributes2)_application.Attributes);
                _desktop.Discovery.ShowIPDPage(command.Name == DiscoveryRefreshCommand);
                MainForm form = _desktop.DiscoveryForm();
                ISBDWindow active = _desktop.UI.WindowManager.ActiveWindow;
                Console.WriteLine("in-product discovery: {0}, active window {1}", form == null ? "no page" : "page " + form.Controls.OfType<WebBrowser>().First().Url,
                    active == null ? "-" : WindowManagerService.Title(active));
            }
        }

        /// <summary>The native application's page controller: writes each action the page hands it.</summary>
        private class PageController : IWebContentController
        {
            private readonly string _name;
            public PageController(string name) { _name = name; }

            public void Execute(string jsonData, mshtml.IHTMLDocument2 comDocument)
            {
                Console.WriteLine("controller {0}: {1}", _name, jsonData);
            }
        }
    }
}
