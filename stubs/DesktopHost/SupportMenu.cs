// Stand-in for the native accounts application's support menu and data (absent native program): its
// Help menu shows the support page (AddDataProvider with the application's facts, then
// ShowSupportHomePage) and refreshes it, as the native application called the support service; the
// desktop's Window menu asks its windows to hide (the HideWindow operation). Each prints the page the
// support window was handed.
using System;
using System.Configuration;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CalbeTro.Platform.Support;
using CalbeTro.Platform.Support.DataProvider.Interfaces;
using CalbeTro.Platform.Support.UI;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUI;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;

namespace DesktopHost
{
    public class SupportMenu : ISBDOperationNotify
    {
        public const string ShowCommand = "AccountsSupportInformation";
        public const string RefreshCommand = "AccountsSupportRefresh";
        public const string HideCommand = "DesktopHideWindows";

        private readonly Desktop _desktop;
        private readonly ISBDApplication _application;

        private SupportMenu(Desktop desktop, ISBDApplication application)
        {
            _desktop = desktop;
            _application = application;
        }

        /// <summary>Adds the application's entries to the Help menu, and the desktop's Window menu.</summary>
        public static void Register(Desktop desktop, ISBDApplication application)
        {
            Menu(desktop, application, desktop.HelpMenu(), ShowCommand, "Support information", RefreshCommand, "Refresh support information");
            object before = null;
            CCommandButtonPopupClass window = new CCommandButtonPopupClass { Name = "DesktopWindow", Caption = "&Window" };
            desktop.UI.Commands.Add(window, ref before);
            Menu(desktop, null, desktop.UI.Menu.Options.Add(window, ref before), HideCommand, "Hide windows");
            desktop.UI.Add(new SupportMenu(desktop, application));
        }

        private static void Menu(Desktop desktop, ISBDApplication application, ISBDOption option, params string[] items)
        {
            object before = null;
            for (int i = 0; i < items.Length; i += 2)
            {
                CCommandButtonClass command = new CCommandButtonClass { Name = items[i], Caption = items[i + 1], Application = application };
                desktop.UI.Commands.Add(command, ref before);
                option.Children.Add(command, ref before);
            }
        }

        public void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
        {
            ISBDCommand command = Source as ISBDCommand;
            if (Type != DALRONOOperationType.DALRONOOperationType_InvokeCommand || command == null) return;
            ISupportService support = _desktop.GetService(DALRONO_CLSID.CalbeTroPlatform_Support_Service) as ISupportService;
            switch (command.Name)
            {
                case ShowCommand:
                    support.AddDataProvider(new AccountsDataProvider(_application));
                    support.ShowSupportHomePage();
                    PrintPage();
                    break;
                case RefreshCommand:
                    support.Refresh();
                    PrintPage();
                    break;
                case HideCommand:
                    _desktop.UI.OnOperationInvoked(DALRONOOperationType.DALRONOOperationTypeHideWindow, null, null);
                    break;
            }
        }

        /// <summary>The page the active support window handed its browser: its categories, the application's serial number and
        /// company, and the facts that could not be read.</summary>
        private void PrintPage()
        {
            ISBDWindow window = _desktop.UI.WindowManager.ActiveWindow;
            MainForm form = window == null ? null : Control.FromHandle(window.hWnd) as MainForm;
            if (form == null) return;
            string page = form.ShownPage;
            Console.WriteLine("support page {0}: {1}", form.Text,
                string.Join(" | ", Regex.Matches(page, "<h2>(.*?)</h2>").Cast<Match>().Select(m => m.Groups[1].Value)));
            foreach (Match fact in Regex.Matches(page, "<td class=\"label\">(Serial number|Company)</td><td class=\"data\">([^<]*)</td>"))
                Console.WriteLine("support page {0}: {1}", fact.Groups[1].Value, System.Net.WebUtility.HtmlDecode(fact.Groups[2].Value));
            foreach (Match fact in Regex.Matches(page, "<td class=\"label\">([^<]*)</td><td class=\"data\"><span class=\"error\"[^>]*>([^<]*)</span>"))
                Console.WriteLine("support page unread {0}: {1}", fact.Groups[1].Value, System.Net.WebUtility.HtmlDecode(fact.Groups[2].Value));
        }
    }

    /// <summary>The accounts application's facts for the support page, from the desktop's settings.</summary>
    public class AccountsDataProvider : IDataProvider
    {
        private readonly ISBDApplication _application;

        public AccountsDataProvider(ISBDApplication application)
        {
            _application = application;
        }

        public string GetXML()
        {
            Func<string, string> setting = key => SecurityElement.Escape(ConfigurationManager.AppSettings[key] ?? string.Empty);
            string[] contact = (ConfigurationManager.AppSettings["SupportContact"] ?? "||").Split('|');
            return string.Format(
                "<application-info><application-name>{0}</application-name>" +
                "<licence-information><serial-number>{1}</serial-number><company-name>{2}</company-name></licence-information>" +
                "<contact-info><telephone>{3}</telephone><email>{4}</email><website>{5}</website></contact-info>" +
                "<section name=\"Installation\"><item name=\"User\">{6}</item><item name=\"Program folder\" type=\"directory\">{7}</item></section>" +
                "</application-info>",
                SecurityElement.Escape(_application.Name), setting("SerialNumber"), setting("CompanyName"),
                SecurityElement.Escape(contact[0]), SecurityElement.Escape(contact[1]), SecurityElement.Escape(contact[2]),
                SecurityElement.Escape(((ISBDApplicationUserContext)_application).UserName),
                SecurityElement.Escape(AppDomain.CurrentDomain.BaseDirectory));
        }
    }
}
