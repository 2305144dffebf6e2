/*
 * Drives a software-update dialog that takes the user through checking for updates, downloading,
 * validating and installing them, showing each step as an HTML page in an embedded browser. The
 * work runs on four BackgroundWorkers, created on first use, for the ticket check, transfer,
 * validation and install. Each worker's completion handler either picks the next page or starts
 * the next worker, while ticket state and the user's selections live in the Facade. Checkbox
 * values are read back from the page to fill the facade's download and install lists. The form
 * also acts as the browser's UI handler, which strips borders, suppresses the context menu and
 * blocks some Ctrl shortcuts.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MsHtmHstInterop;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using CalbeTro.Platform.Installation.SoftwareUpdates.UI.Properties;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model.Interfaces;
using Sage.Common.Controls;
using CalbeTroPlatformInterfaces;
using CalbeTroCommon;
using MelvoMex;
using CalbeTro.Platform.Common;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    public partial class MainForm : ThemedForm, IDocHostUIHandler
    {
        /// <summary>
        /// Command values that DoCommand dispatches on when the form loads. Any value without a
        /// case, including showservicenotcontactable, falls through to the default path that
        /// resumes a transfer or starts a check.
        /// </summary>
        public const string COMMAND_SHOWCHECKINGFORUPDATES = "showcheckingforupdates";
        public const string COMMAND_SHOWERROR = "showerror";
        public const string COMMAND_SHOWSERVICENOTCONTACTABLE = "showservicenotcontactable";
        public const string COMMAND_SHOWINSTALL = "showinstall";
        public const string COMMAND_SHOWDOWNLOAD = "download";
        public const string COMMAND_SHOWINSTALLAFTERSHUTDOWN = "showinstallaftershutdown";
        public const string COMMAND_INSTALL = "install";
        /// <summary>
        /// Values left in Action by the Install now and Install later buttons before the form
        /// closes. The Close and Install buttons reset Action to empty instead.
        /// </summary>
        public const string ACTION_INSTALL_NOW = "installnow";
        public const string ACTION_INSTALL_LATER = "installlater";
        public const string PARAM_HELP = "/help:";
        public const string RESOURCES = "Resources";

        /// <summary>
        /// Window class style that disables Close on the window menu and the title-bar close
        /// button. CreateParams applies it, so the user can leave the dialog only through the page
        /// buttons.
        /// </summary>
        private const int CS_NOCLOSE = 0x0200;

        /// <summary>
        /// Holds the text of the last logged exception. Each catch block overwrites it.
        /// </summary>
        private string _strMessage;
        private ISoftwareUpdateFacade _oSoftwareUpdateFacade;
        private SoftwareUpdateError _oSoftwareUpdateError;
        private PageBuilder _oPageBuilder;
        /// <summary>
        /// Backing fields for the worker properties. Each worker is built and wired once, on first
        /// access, and the same instance is reused for later runs.
        /// </summary>
        private BackgroundWorker _oTicketWorker;
        private BackgroundWorker _oTransferWorker;
        private BackgroundWorker _oValidationWorker;
        private BackgroundWorker _oInstallWorker;
        private ISBDServiceSite _oSite;
        /// <summary>
        /// Signatures used to re-dispatch worker events onto the UI thread through Invoke.
        /// </summary>
        delegate void ProgressChangedDel(object sender, ProgressChangedEventArgs e);
        delegate void RunWorkerCompletedDel(object sender, RunWorkerCompletedEventArgs e);

        /// <summary>
        /// Win32 key-state query. A negative result means the high bit is set, so the key is down
        /// at the moment of the call. TranslateAccelerator uses it to test for Ctrl.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern short GetAsyncKeyState(int vKey);

        /// <summary>
        /// Help file opened by ShowHelp. It starts as the default path, can be overridden through
        /// HelpFilePath, and is replaced per ticket while updates install.
        /// </summary>
        string _helpFilePath = HelpFileHelper.GetHelpFilePath();

        public MainForm()
        {
            // The icon is assigned after InitializeComponent, so it overrides any icon applied
            // from the designer resources.
            InitializeComponent();
            Icon = global::CalbeTro.Platform.Installation.SoftwareUpdates.UI.Properties.Resources.Shield16Icon;
        }

        /// <summary>
        /// Only stores the command. Nothing runs until Load calls DoCommand.
        /// </summary>
        public MainForm(string strCommand)
            : this()
        {
            _strCommand = strCommand;
        }

        /// <summary>
        /// The empty default matches no case, so DoCommand takes its default path.
        /// </summary>
        string _strCommand = string.Empty;
        public string Command
        {
            get
            {
                return _strCommand;
            }
            set
            {
                _strCommand = value;
            }
        }

        string _strAction = string.Empty;
        public string Action
        {
            get
            {
                return _strAction;
            }
            set
            {
                _strAction = value;
            }
        }

        /// <summary>
        /// Created on first access with progress and cancellation turned off. Its completion
        /// handler chooses between the transfer, install and no-updates pages.
        /// </summary>
        public BackgroundWorker TicketWorker
        {
            get
            {
                if (_oTicketWorker == null)
                {
                    _oTicketWorker = new BackgroundWorker();
                    _oTicketWorker.WorkerReportsProgress = false;
                    _oTicketWorker.WorkerSupportsCancellation = false;
                    _oTicketWorker.DoWork += new DoWorkEventHandler(this.TicketServiceWorker_DoWork);
                    _oTicketWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.TicketServiceWorker_RunWorkerCompleted);
                }
                return _oTicketWorker;
            }
        }

        /// <summary>
        /// The only worker that supports cancellation, which the Cancel download button uses. Its
        /// progress reports drive the in-place update of the transferring page.
        /// </summary>
        public BackgroundWorker TransferWorker
        {
            get
            {
                if (_oTransferWorker == null)
                {
                    _oTransferWorker = new BackgroundWorker();
                    _oTransferWorker.WorkerReportsProgress = true;
                    _oTransferWorker.WorkerSupportsCancellation = true;
                    _oTransferWorker.DoWork += new DoWorkEventHandler(this.TransferWorker_DoWork);
                    _oTransferWorker.ProgressChanged += new ProgressChangedEventHandler(this.TransferWorker_ProgressChanged);
                    _oTransferWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.TransferWorker_RunWorkerCompleted);
                }
                return _oTransferWorker;
            }
        }

        /// <summary>
        /// Receives the transferred ticket list as its argument and returns the same list as its
        /// result.
        /// </summary>
        public BackgroundWorker ValidationWorker
        {
            get
            {
                if (_oValidationWorker == null)
                {
                    _oValidationWorker = new BackgroundWorker();
                    _oValidationWorker.WorkerReportsProgress = false;
                    _oValidationWorker.WorkerSupportsCancellation = false;
                    _oValidationWorker.DoWork += new DoWorkEventHandler(this.ValidationWorker_DoWork);
                    _oValidationWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ValidationWorker_RunWorkerCompleted);
                }
                return _oValidationWorker;
            }
        }

        /// <summary>
        /// Reports progress with the current ticket as UserState. It cannot be cancelled once
        /// started.
        /// </summary>
        public BackgroundWorker InstallWorker
        {
            get
            {
                if (_oInstallWorker == null)
                {
                    _oInstallWorker = new BackgroundWorker();
                    _oInstallWorker.WorkerReportsProgress = true;
                    _oInstallWorker.WorkerSupportsCancellation = false;
                    _oInstallWorker.DoWork += new DoWorkEventHandler(this.InstallServiceWorker_DoWork);
                    _oInstallWorker.ProgressChanged += new ProgressChangedEventHandler(this.InstallServiceWorker_ProgressChanged);
                    _oInstallWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.InstallServiceWorker_RunWorkerCompleted);
                }
                return _oInstallWorker;
            }
        }

        /// <summary>
        /// Created from the factory on first read. A value assigned through the setter replaces it,
        /// and assigning null makes the next read create a new facade.
        /// </summary>
        public ISoftwareUpdateFacade Facade
        {
            get
            {
                if (_oSoftwareUpdateFacade == null)
                {
                    _oSoftwareUpdateFacade = SoftwareUpdateFactory.Instance.CreateSoftwareUpdateFacade();
                }
                return _oSoftwareUpdateFacade;
            }
            set
            {
                _oSoftwareUpdateFacade = value;
            }
        }

        /// <summary>
        /// DoCommand reads this only for the showerror command, so it must be set before the form
        /// loads.
        /// </summary>
        public SoftwareUpdateError Error
        {
            get
            {
                return _oSoftwareUpdateError;
            }
            set
            {
                _oSoftwareUpdateError = value;
            }
        }

        /// <summary>
        /// Built on first use and bound to oWebBrowser at that point. A value given to the setter
        /// is kept as it is.
        /// </summary>
        private PageBuilder PageBuilder
        {
            get
            {
                if (_oPageBuilder == null)
                {
                    _oPageBuilder = new PageBuilder();
                    _oPageBuilder.WebBrowser = oWebBrowser;
                }
                return _oPageBuilder;
            }
            set
            {
                _oPageBuilder = value;
            }
        }

        /// <summary>
        /// Service site that the Close button uses to reach the shared-data service. Dispose clears
        /// it.
        /// </summary>
        public ISBDServiceSite Site
        {
            get
            {
                return _oSite;
            }
            set
            {
                _oSite = value;
            }
        }

        /// <summary>
        /// Write-only override of the help path. A later install progress report can still replace
        /// it.
        /// </summary>
        public string HelpFilePath
        {
            set
            {
                _helpFilePath = value;
            }
        }

        /// <summary>
        /// Adds CS_NOCLOSE to the base class style. The other style bits are kept as the base class
        /// set them.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ClassStyle = (createParams.ClassStyle | CS_NOCLOSE);
                return createParams;
            }
        }

        /// <summary>
        /// Runs once, from Load. Commands that show a page or start installing return at once.
        /// Showcheckingforupdates, unknown values and null fall through to the code after the
        /// switch.
        /// </summary>
        private void DoCommand()
        {
            if (Command != null)
            {
                switch (Command)
                {
                    case COMMAND_SHOWCHECKINGFORUPDATES:
                    {
                        break;
                    }
                    case COMMAND_SHOWERROR:
                    {
                        ShowServiceErrorPage(Error);
                        return;
                    }
                    case COMMAND_SHOWINSTALL:
                    {
                        ShowFoundUpdatesToInstallPage(false);
                        return;
                    }
                    case COMMAND_SHOWINSTALLAFTERSHUTDOWN:
                    {
                        ShowFoundUpdatesToInstallAfterShutdownPage();
                        return;
                    }
                    case COMMAND_INSTALL:
                        {
                            InstallSoftwareUpdates();
                            return;
                        }
                    case COMMAND_SHOWDOWNLOAD:
                        {
                            ShowFoundUpdatesToTransferPage(false);
                            return;
                        }
                    default:
                    {
                        break;
                    }
                    }
            }
            // With no page-specific command, a transfer already under way or tickets ready for
            // validation bring back the download view, and otherwise a fresh check starts.
            // Example: the command is empty and the facade is transferring, so the transferring
            // page is shown with index 0 and the worker starts unless it is already busy.
            if (Facade.IsTransferingSoftwareUpdates() || Facade.CanValidateSoftwareUpdates())
            {
                ShowTransferringUpdatesPage(null, 0, Facade.SoftwareUpdatesToDownload.Count);
                if (!TransferWorker.IsBusy)
                {
                    TransferWorker.RunWorkerAsync();
                }
            }
            else
            {
                CheckForSoftwareUpdates();
            }
        }

        private void CheckForSoftwareUpdates()
        {
            // The IsBusy guard keeps a second call from throwing, since RunWorkerAsync on a
            // running worker raises InvalidOperationException. While the worker is busy the
            // current page is left as it is.
            if (!TicketWorker.IsBusy)
            {
                ShowCheckingForUpdatesPage();
                TicketWorker.RunWorkerAsync();
            }
        }
        
        private void TransferSoftwareUpdates()
        {
            if (!TransferWorker.IsBusy)
            {
                // The progress page is shown with index 0 before the worker starts. Later progress
                // reports therefore find it in place and take the update branch of
                // ShowTransferringUpdatesPage once the document carries the TransferringUpdates
                // title.
                ShowTransferringUpdatesPage(null, 0, Facade.SoftwareUpdatesToDownload.Count);
                TransferWorker.RunWorkerAsync();
            }
        }

        private void ValidateSoftwareUpdates(List<ISoftwareUpdateTicket> oTransferredSoftwareUpdateTickets)
        {
            if (!ValidationWorker.IsBusy)
            {
                ShowValidatingUpdatesPage();
                // The list from the transfer result is handed to the validation worker as its
                // argument.
                ValidationWorker.RunWorkerAsync(oTransferredSoftwareUpdateTickets);
            }
        }

        private void InstallSoftwareUpdates()
        {
            if (!InstallWorker.IsBusy)
            {
                // The page total comes from SoftwareUpdatesToInstall, so that list must be filled
                // before this runs.
                ShowInstallingUpdatesPage(null, 0, Facade.SoftwareUpdatesToInstall.Count);
                InstallWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Rebuilds the download list from the page. Each ticket's checkbox, looked up by the
        /// ticket ID as text, is parsed with Convert.ToBoolean. A null value converts to false.
        /// Text other than true or false throws, is logged, and skips only that ticket.
        /// </summary>
        private void SetSoftwareUpdatesToDownload()
        {
            Facade.SoftwareUpdatesToDownload.Clear();
            foreach (ISoftwareUpdateTicket oSoftwareUpdateTicket in Facade.SoftwareUpdateTickets.Values)
            {
                bool bDownload = false;
                try
                {
                    bDownload = Convert.ToBoolean(GetCheckedAttribute(oSoftwareUpdateTicket.ID.ToString()));
                    if (bDownload)
                    {
                        Facade.SoftwareUpdatesToDownload.Add(oSoftwareUpdateTicket.ID);
                    }
                }
                catch (Exception oException)
                {
                    _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.MainForm.SetSoftwareUpdatesToDownload: Exception: " + oException.Message;
                    ExceptionLogger.LogError(_strMessage);
                    DALRONOLogger.Log(LogLevel.LOGLEVEL_FATAL, _strMessage);
                    bDownload = false;
                }
            }
            // The helper receives the facade once the list is complete.
            SoftwareUpdateFacadeHelper oSoftwareUpdateFacadeHelper = new SoftwareUpdateFacadeHelper();
            oSoftwareUpdateFacadeHelper.SetSoftwareUpdateFacade(Facade);
        }

        /// <summary>
        /// Collects the checked tickets, then orders them by ascending version before filling
        /// SoftwareUpdatesToInstall, so the install list holds lower versions first.
        /// </summary>
        private void SetSoftwareUpdatesToInstall()
        {
            Facade.SoftwareUpdatesToInstall.Clear();
            List<ISoftwareUpdateTicket> oInstallIDs = new List<ISoftwareUpdateTicket>();
            List<ISoftwareUpdateTicket> oSortedInstallIDs = new List<ISoftwareUpdateTicket>();

            foreach (SoftwareUpdateTicket softwareUpdateTicket in Facade.SoftwareUpdateTickets.Values)
            {
                bool bInstall = false;
                string strChecked = GetCheckedAttribute(softwareUpdateTicket.ID.ToString());
                // A null attribute leaves the ticket out without logging. Only parse failures are
                // caught and logged.
                if (strChecked != null)
                {
                    try
                    {
                        bInstall = Convert.ToBoolean(strChecked);
                        if (bInstall)
                        {
                            oInstallIDs.Add(softwareUpdateTicket);
                        }
                    }
                    catch (Exception oException)
                    {
                        _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.MainForm.SetSoftwareUpdatesToInstall: Exception: " + oException.Message;
                        ExceptionLogger.LogError(_strMessage);
                        DALRONOLogger.Log(LogLevel.LOGLEVEL_FATAL, _strMessage);
                        bInstall = false;
                    }
                }
            }

            // Insertion sort: each ticket goes before the first sorted entry with a strictly
            // higher version, or at the end if there is none, so equal versions keep their input
            // order. Example: 2.1, 1.5, 2.0 gives [2.1], then [1.5, 2.1]; 2.0 then stops at 2.1,
            // giving [1.5, 2.0, 2.1].
            foreach (ISoftwareUpdateTicket oTicket in oInstallIDs)
            {
                bool bInserted = false;
                for (int i = 0; i < oSortedInstallIDs.Count; i++)
                {
                    ISoftwareUpdateTicket oSortedTicket = oSortedInstallIDs[i];
                    // These parses sit outside any try block, so a VersionNumber that Version
                    // cannot parse throws out of the method.
                    Version oTicketVersion = new Version(oTicket.VersionNumber);
                    Version oSortedTicketVersion = new Version(oSortedTicket.VersionNumber);
                    if (oTicketVersion < oSortedTicketVersion)
                    {
                        oSortedInstallIDs.Insert(i, oTicket);
                        bInserted = true;
                        break;
                    }
                }
                if (!bInserted)
                {
                    oSortedInstallIDs.Add(oTicket);
                }
            }

            foreach (ISoftwareUpdateTicket oTicket in oSortedInstallIDs)
            {
                Facade.SoftwareUpdatesToInstall.Add(oTicket.ID);
            }

            SoftwareUpdateFacadeHelper oSoftwareUpdateFacadeHelper = new SoftwareUpdateFacadeHelper();
            oSoftwareUpdateFacadeHelper.SetSoftwareUpdateFacade(Facade);
        }

        /// <summary>
        /// Visibility and enabled state always change together, so a hidden button is also
        /// disabled.
        /// </summary>
        private void ShowButton(Control oControl, bool bShow)
        {
            oControl.Visible = bShow;
            oControl.Enabled = bShow;
        }

        /// <summary>
        /// Once a document exists it is reused: OpenNew clears it and the HTML is written into it.
        /// DocumentText is used only before the first document exists.
        /// </summary>
        private void ShowPage(string strPage)
        {
            try
            {
                if (oWebBrowser.Document != null)
                {
                    oWebBrowser.Document.OpenNew(true);
                    oWebBrowser.Document.Write(strPage);
                }
                else
                {
                    oWebBrowser.DocumentText = strPage;
                }
                _strPage = strPage;
                // Without a browser engine no document is made: the page handed over is logged.
                if (oWebBrowser.Document == null)
                {
                    DALRONOLogger.Log(LogLevel.Info, "MainForm.ShowPage: " + strPage);
                    return;
                }
                // Registers this form as the document's UI handler so the IDocHostUIHandler
                // members below take effect. This runs after every write, so the handler is
                // attached to the document just produced.
                ICustomDoc oCustomDoc = (ICustomDoc)oWebBrowser.Document.DomDocument;
                oCustomDoc.SetUIHandler(this);
            }
            catch (Exception oException)
            {
                _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.MainForm.ShowPage: Exception: " + oException.Message;
                ExceptionLogger.LogError(_strMessage);
                DALRONOLogger.Log(LogLevel.LOGLEVEL_FATAL, _strMessage);
                Trace.WriteLine(oException.Message);
            }
        }

        /// <summary>
        /// Hides every button, including Close, while the ticket worker runs. The completion
        /// handler chooses the next page.
        /// </summary>
        private void ShowCheckingForUpdatesPage()
        {
            string strPage = PageBuilder.BuildCheckingForUpdatesPage();
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, false);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Only Close remains, and it keeps whatever text an earlier page gave it.
        /// </summary>
        private void ShowFoundNoUpdatesPage()
        {
            string strPage = PageBuilder.BuildFoundNoUpdatesPage(Facade);
            ShowPage(strPage);
            oWebBrowser.TabStop = true;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// bShowError asks the builder for the variant shown when Download was pressed with nothing
        /// checked. Close is relabelled as Cancel here.
        /// </summary>
        private void ShowFoundUpdatesToTransferPage(bool bShowError)
        {
            string strPage = PageBuilder.BuildFoundUpdatesToTransfer(Facade, bShowError);
            ShowPage(strPage);
            oWebBrowser.TabStop = true;
            oCloseButton.Text = Resources.CancelButtonText;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, true);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Opens the details dialog modally for a ticket linked from the page. Unknown IDs and null
        /// entries are ignored.
        /// </summary>
        private void ShowDetailsPage(Guid oID)
        {
            if (Facade.SoftwareUpdateTickets.ContainsKey(oID))
            {
                ISoftwareUpdateTicket oSoftwareUpdateTicket = Facade.SoftwareUpdateTickets[oID];
                if (oSoftwareUpdateTicket != null)
                {
                    DetailsForm oDetailsForm = new DetailsForm(oSoftwareUpdateTicket);
                    oDetailsForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Works in two modes keyed on the document title. The first call builds the page and sets
        /// the buttons. Later calls only patch the text, image, percentage and time elements by id,
        /// so the page is not rebuilt on each progress report. The update branch dereferences the
        /// details argument, which progress reports supply.
        /// </summary>
        private void ShowTransferringUpdatesPage(ISoftwareUpdateTransferDetails oSoftwareUpdateTransferDetails, int iTransferIndex, int iTransferTotal)
        {
            if (oWebBrowser.DocumentTitle != "TransferringUpdates")
            {
                string strPage = PageBuilder.BuildTransferringUpdatesPage(Facade, oSoftwareUpdateTransferDetails, iTransferIndex, iTransferTotal);
                ShowPage(strPage);
                oWebBrowser.TabStop = false;
                ShowButton(oHelpButton, false);
                ShowButton(oDownloadButton, false);
                ShowButton(oInstallButton, false);
                ShowButton(oInstallLaterButton, false);
                ShowButton(oInstallNowButton, false);
                ShowButton(oCloseButton, false);
                ShowButton(oCancelDownloadButton, true);
                ShowButton(oResumeAutomatedDownloadButton, false);
                ShowButton(oCancelAutomatedDownloadButton, false);
                ShowButton(oErrorDetailsButton, false);
            }
            else
            {
                string strTimeString = PageBuilder.CalculateTimeString(oSoftwareUpdateTransferDetails.TimeTotal);
                string strMessage = Resources.DownloadingSoftwareUpdate + " " + oSoftwareUpdateTransferDetails.FriendlyName;
                HtmlElement oDownloadText = oWebBrowser.Document.GetElementById("downloadtext");
                if (oDownloadText != null)
                {
                    oDownloadText.InnerText = strMessage;
                }

                SoftwareUpdateServiceSettingsHelper oSoftwareUpdateServiceSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
                string strResourcesPath = oSoftwareUpdateServiceSettingsHelper.GetResourcesPath();
                // The progress image name is derived from the percentage and joined to the
                // resources folder taken from the service settings.
                string strImageName = PageBuilder.CalculateImageName(oSoftwareUpdateTransferDetails.PercentageComplete);
                string strImagePathName = Path.Combine(strResourcesPath, strImageName);
                HtmlElement oDownloadImage = oWebBrowser.Document.GetElementById("downloadimage");
                if (oDownloadImage != null)
                {
                    oDownloadImage.SetAttribute("src", strImagePathName);
                }

                HtmlElement oDownloadPercentage = oWebBrowser.Document.GetElementById("downloadpercentage");
                if (oDownloadPercentage != null)
                {
                    oDownloadPercentage.InnerText = oSoftwareUpdateTransferDetails.PercentageComplete + "%";
                }

                string strTimeRemaining;
                // The format receives the transfer index, the total and the time text. When called
                // from ProgressChanged, the index is the worker's ProgressPercentage value.
                strTimeRemaining = String.Format(Resources.UpdateDownloadProgressFormat, iTransferIndex, iTransferTotal, strTimeString);
                HtmlElement oTimeRemaining = oWebBrowser.Document.GetElementById("downloadtimeremaining");
                if (oTimeRemaining != null)
                {
                    oTimeRemaining.InnerText = strTimeRemaining;
                }
            }
        }

        /// <summary>
        /// A null ticket is passed when a worker itself failed. The Details button then reveals the
        /// page's errordetails element.
        /// </summary>
        private void ShowErrorPage(ISoftwareUpdateTicket oTicket)
        {
            string strPage = PageBuilder.BuildErrorPage(Facade, oTicket);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            oCloseButton.Text = global::CalbeTro.Platform.Installation.SoftwareUpdates.UI.Properties.Resources.CloseButtonText;
            ShowButton(oHelpButton, true);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, true);
        }

        /// <summary>
        /// Shows a failure from the ticket check, or the SoftwareUpdateError passed to ShowError,
        /// with Help and Details available.
        /// </summary>
        private void ShowServiceErrorPage(SoftwareUpdateError oError)
        {
            string page = PageBuilder.BuildServiceErrorPage(oError);
            ShowPage(page);
            oWebBrowser.TabStop = false;
            oCloseButton.Text = Resources.CloseButtonText;
            ShowButton(oHelpButton, true);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, true);
        }

        /// <summary>
        /// Offered after a manual cancel. Resume only closes the form, while the automated-cancel
        /// button cancels transfers in the facade.
        /// </summary>
        private void ShowTransferCancelledPage()
        {
            string strPage = PageBuilder.BuildTransferCancelledPage(Facade);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, false);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, true);
            ShowButton(oCancelAutomatedDownloadButton, true);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Both the Close and Cancel labels are set here, since earlier pages relabel them.
        /// </summary>
        private void ShowAutomatedTransferCancelledPage()
        {
            string strPage = PageBuilder.BuildAutomatedTransferCancelledPage(Facade);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            oCloseButton.Text = Resources.CloseButtonText;
            oCancelDownloadButton.Text = Resources.CancelButtonText;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// No buttons are shown while validation runs.
        /// </summary>
        private void ShowValidatingUpdatesPage()
        {
            string page = PageBuilder.BuildValidatingUpdatesPage();
            ShowPage(page);
            oWebBrowser.TabStop = false;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, false);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// bShowError is true when Install now was pressed with nothing checked. Close is hidden,
        /// so the page can be left only through Install now or Install later.
        /// </summary>
        private void ShowFoundUpdatesToInstallPage(bool bShowError)
        {
            string page = PageBuilder.BuildFoundUpdatesToInstallPage(Facade, bShowError);
            ShowPage(page);
            oWebBrowser.TabStop = true;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, true);
            ShowButton(oInstallNowButton, true);
            ShowButton(oCloseButton, false);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Offers Install, which installs within this form, with Close relabelled as Cancel.
        /// </summary>
        private void ShowFoundUpdatesToInstallAfterShutdownPage()
        {
            string strPage = PageBuilder.BuildFoundUpdatesToInstallAfterShutdownPage(Facade);
            ShowPage(strPage);
            oWebBrowser.TabStop = true;
            oCloseButton.Text = Resources.CancelButtonText;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, true);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Rebuilt in full on every progress report, unlike the transferring page.
        /// </summary>
        private void ShowInstallingUpdatesPage(ISoftwareUpdateTicket oSoftwareUpdateTicket, int iCurrentInstall, int iInstallCount)
        {
            string strPage = PageBuilder.BuildInstallingUpdatesPage(oSoftwareUpdateTicket, iCurrentInstall, iInstallCount);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, false);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Close gets its Close label back. A pending restart is handled when it is clicked.
        /// </summary>
        private void ShowInstallationCompletePage()
        {
            string strPage = PageBuilder.BuildInstallationCompletePage(Facade);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            oCloseButton.Text = Resources.CloseButtonText;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Opens a fixed topic in whichever help file _helpFilePath names at the moment of the
        /// call.
        /// </summary>
        private void ShowHelp()
        {
            Help.ShowHelp(this, _helpFilePath, HelpNavigator.Topic, "Software_updates/Sage_software_updates.htm");
        }

        /// <summary>
        /// The icon is set again before DoCommand runs, so the Command and Error values must
        /// already be in place by now.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Icon = global::CalbeTro.Platform.Installation.SoftwareUpdates.UI.Properties.Resources.Shield16Icon;
            DoCommand();
        }

        /// <summary>
        /// Runs off the UI thread and checks for downloadable updates. The completion handler reads
        /// facade state rather than this result.
        /// </summary>
        private void TicketServiceWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<ISoftwareUpdateTicket> oSoftwareUpdateTickets = Facade.CheckForSoftwareUpdates(true, CheckForUpdatesType.CheckForUpdatesType_Download);
            if (oSoftwareUpdateTickets != null)
            {
                ISoftwareUpdateTicket[] oArray = oSoftwareUpdateTickets.ToArray();
                e.Result = oArray;
            }
            else
            {
                e.Result = null;
            }
        }

        /// <summary>
        /// The error path maps a SoftwareUpdateException to its own code and description, and any
        /// other exception to code 99 with its message. On success the order is transfer, then
        /// install, then none, so the install page is not offered while anything can still be
        /// transferred.
        /// </summary>
        private void TicketServiceWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (InvokeRequired)
            {
                RunWorkerCompletedDel oDelegate = new RunWorkerCompletedDel(this.TicketServiceWorker_RunWorkerCompleted);
                this.Invoke(oDelegate, new object[] { sender, e });
            }
            else
            {
                if (e.Error != null)
                {
                    SoftwareUpdateError oSoftwareUpdateError = new SoftwareUpdateError();
                    if (e.Error is SoftwareUpdateException)
                    {
                        SoftwareUpdateException oSoftwareUpdateException = e.Error as SoftwareUpdateException;
                        oSoftwareUpdateError.ErrorCode = oSoftwareUpdateException.ErrorCode;
                        oSoftwareUpdateError.ErrorDescription = oSoftwareUpdateException.ErrorDescription;
                    }
                    else
                    {
                        oSoftwareUpdateError.ErrorCode = 99;
                        oSoftwareUpdateError.ErrorDescription = e.Error.Message;
                    }
                    ShowServiceErrorPage(oSoftwareUpdateError);
                }
                else
                {
                    if (Facade.CanTransferSoftwareUpdates())
                    {
                        ShowFoundUpdatesToTransferPage(false);
                    }
                    else
                    {
                        if (Facade.CanInstallSoftwareUpdates())
                        {
                            ShowFoundUpdatesToInstallPage(false);
                        }
                        else
                        {
                            ShowFoundNoUpdatesPage();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancellation is tested only once here. After that, the worker and its DoWork arguments
        /// are handed to the facade's transfer call.
        /// </summary>
        private void TransferWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker oBackgroundWorker = sender as BackgroundWorker;
            if (oBackgroundWorker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                List<ISoftwareUpdateTicket> oSoftwareUpdateTickets = Facade.TransferSoftwareUpdates(sender, e);
                e.Result = oSoftwareUpdateTickets;
            }
        }

        /// <summary>
        /// Only reports that carry transfer details update the page. Other reports are ignored.
        /// </summary>
        private void TransferWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                ProgressChangedDel oDelegate = new ProgressChangedDel(this.TransferWorker_ProgressChanged);
                this.Invoke(oDelegate, new object[] { sender, e });
            }
            else
            {
                if (e.UserState is ISoftwareUpdateTransferDetails)
                {
                    ISoftwareUpdateTransferDetails oSoftwareUpdateTransferDetails = e.UserState as ISoftwareUpdateTransferDetails;
                    ShowTransferringUpdatesPage(oSoftwareUpdateTransferDetails, e.ProgressPercentage, Facade.SoftwareUpdatesToDownload.Count);
                }
            }
        }

        /// <summary>
        /// A cancel takes priority over an error, and a worker exception shows the generic error
        /// page. On success the first ticket in ValidateFailed state is reported, and if there is
        /// none the whole list goes on to validation. A result that is not a ticket list leaves the
        /// page unchanged.
        /// </summary>
        private void TransferWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (InvokeRequired)
            {
                RunWorkerCompletedDel oDelegate = new RunWorkerCompletedDel(this.TransferWorker_RunWorkerCompleted);
                this.Invoke(oDelegate, new object[] { sender, e });
            }
            else
            {
                if (e.Cancelled)
                {
                    ShowTransferCancelledPage();
                }
                else
                {
                    if (e.Error != null)
                    {
                        ShowErrorPage(null);
                    }
                    else
                    {
                        if (e.Result is List<ISoftwareUpdateTicket>)
                        {
                            ISoftwareUpdateTicket oSoftwareUpdateTicket = null;
                            List<ISoftwareUpdateTicket> oSoftwareUpdateTickets = e.Result as List<ISoftwareUpdateTicket>;
                            foreach (ISoftwareUpdateTicket softwareUpdateTicket in oSoftwareUpdateTickets)
                            {
                                if (softwareUpdateTicket.State == SoftwareUpdateTicketState.SoftwareUpdateTicketState_ValidateFailed)
                                {
                                    oSoftwareUpdateTicket = softwareUpdateTicket;
                                    break;
                                }
                            }
                            if (oSoftwareUpdateTicket == null)
                            {
                                ValidateSoftwareUpdates(oSoftwareUpdateTickets);
                            }
                            else
                            {
                                ShowErrorPage(oSoftwareUpdateTicket);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the facade's SDK log, then validates the ReadyToInstall tickets in list order. It
        /// stops at the first ticket the facade rejects, leaving later tickets unvalidated. The
        /// list is returned unchanged so that completion can inspect the ticket states.
        /// </summary>
        private void ValidationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // A null argument makes the loop throw. The exception reaches completion as e.Error
            // and shows the generic error page.
            List<ISoftwareUpdateTicket> oSoftwareUpdateTickets = e.Argument as List<ISoftwareUpdateTicket>;
            Facade.ClearSDKLogMsg();

            foreach (ISoftwareUpdateTicket oSoftwareUpdateTicket in oSoftwareUpdateTickets)
            {
                if (oSoftwareUpdateTicket.State == SoftwareUpdateTicketState.SoftwareUpdateTicketState_ReadyToInstall)
                {
                    if (!Facade.ValidateSoftwareUpdate(oSoftwareUpdateTicket))
                    {
                        break;
                    }
                }
            }
            e.Result = oSoftwareUpdateTickets;
        }

        /// <summary>
        /// Shows the error for the first ticket in InstallFailed state after validation. Otherwise
        /// the install page appears only if the facade can install, and the page stays as it is if
        /// it cannot.
        /// </summary>
        private void ValidationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (InvokeRequired)
            {
                RunWorkerCompletedDel oDelegate = new RunWorkerCompletedDel(this.ValidationWorker_RunWorkerCompleted);
                this.Invoke(oDelegate, new object[] { sender, e });
            }
            else
            {
                if (e.Error != null)
                {
                    ShowErrorPage(null);
                }
                else
                {
                    if (e.Result is List<ISoftwareUpdateTicket>)
                    {
                        ISoftwareUpdateTicket oSoftwareUpdateTicket = null;
                        List<ISoftwareUpdateTicket> oSoftwareUpdateTickets = e.Result as List<ISoftwareUpdateTicket>;
                        foreach (ISoftwareUpdateTicket softwareUpdateTicket in oSoftwareUpdateTickets)
                        {
                            if (softwareUpdateTicket.State == SoftwareUpdateTicketState.SoftwareUpdateTicketState_InstallFailed)
                            {
                                oSoftwareUpdateTicket = softwareUpdateTicket;
                                break;
                            }
                        }
                        if (oSoftwareUpdateTicket == null)
                        {
                            if (Facade.CanInstallSoftwareUpdates())
                            {
                                ShowFoundUpdatesToInstallPage(false);
                            }
                        }
                        else
                        {
                            ShowErrorPage(oSoftwareUpdateTicket);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores whatever the facade's install call returns. Completion does not read it.
        /// </summary>
        private void InstallServiceWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = Facade.InstallSoftwareUpdates(sender, e);
        }

        /// <summary>
        /// Each report names the ticket being installed. The help path switches to that ticket's
        /// help file before the page is rebuilt.
        /// </summary>
        private void InstallServiceWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                ProgressChangedDel oDelegate = new ProgressChangedDel(this.InstallServiceWorker_ProgressChanged);
                this.Invoke(oDelegate, new object[] { sender, e });
            }
            else
            {

                if (e.UserState is ISoftwareUpdateTicket)
                {
                    ISoftwareUpdateTicket softwareUpdateTicket = e.UserState as ISoftwareUpdateTicket;
                    _helpFilePath = HelpFileHelper.GetHelpFilePath(softwareUpdateTicket.Attributes);
                    ShowInstallingUpdatesPage(softwareUpdateTicket, e.ProgressPercentage, Facade.SoftwareUpdatesToInstall.Count);
                }
            }
        }

        /// <summary>
        /// On success the completion page is shown first, then the tickets are cleaned up and the
        /// install list is emptied. A failure keeps both and shows the generic error page.
        /// </summary>
        private void InstallServiceWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (InvokeRequired)
            {
                RunWorkerCompletedDel oDelegate = new RunWorkerCompletedDel(this.InstallServiceWorker_RunWorkerCompleted);
                this.Invoke(oDelegate, new object[] { sender, e });
            }
            else
            {
                if (e.Error != null)
                {
                    ShowErrorPage(null);
                    return;
                }
                ShowInstallationCompletePage();
                Facade.CleanUpSoftwareUpdateTickets();
                Facade.SoftwareUpdatesToInstall.Clear();
            }
        }

        /// <summary>
        /// Links with the sut: scheme act as in-page commands. Navigation is cancelled and the URI
        /// path, parsed as a GUID, opens that ticket's details. A path that is not a GUID makes the
        /// Guid constructor throw. Other URLs navigate normally.
        /// </summary>
        private void oWebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.AbsoluteUri.StartsWith("sut:"))
            {
                e.Cancel = true;
                ShowDetailsPage(new Guid(e.Url.AbsolutePath));
            }
        }

        /// <summary>
        /// If the page's resetsettings box is checked, auto-check is turned on and auto-download
        /// and auto-install are turned off, both in the facade settings and in the shared-data
        /// service reached through Site. A pending restart is then offered before the form closes
        /// with an empty Action.
        /// </summary>
        private void oCloseButton_Click(object sender, EventArgs e)
        {
            string checkedStatus = GetCheckedAttribute("resetsettings");
            if (checkedStatus != null)
            {
                bool bResetSettings = System.Convert.ToBoolean(checkedStatus);
                if (bResetSettings)
                {
                    Facade.Settings.AutoCheck = true;
                    Facade.Settings.AutoDownload = false;
                    Facade.Settings.AutoInstall = false;
                    // The three values are boxed into object locals because SetValue takes them by
                    // ref.
                    ISBDSharedDataService oISBDSharedDataService = (ISBDSharedDataService)Site.GetService(DALRONO_CLSID.CalbeTroPlatform_SharedData_Service);
                    if (oISBDSharedDataService != null)
                    {
                        Object o1 = true;
                        Object o2 = false;
                        Object o3 = false;
                        oISBDSharedDataService.SetValue("AUTOCHECK", ref o1);
                        oISBDSharedDataService.SetValue("AUTODOWNLOAD", ref o2);
                        oISBDSharedDataService.SetValue("AUTOINSTALL", ref o3);
                    }
                }
            }
            if (Facade.RestartRequired)
            {
                SystemRestart oSystemRestart = new SystemRestart(new DefaultOperatingSystem());
                // Run receives a callback that asks the user through SystemRestartForm, with this
                // form as owner.
                oSystemRestart.Run(() => SystemRestartForm.GetUserResponse(this));
            }
            Action = String.Empty;
            Close();
        }

        /// <summary>
        /// Installs within this form: it clears Action, fills the install list from the checkboxes,
        /// then starts the install worker.
        /// </summary>
        private void oInstallButton_Click(object sender, EventArgs e)
        {
            Action = String.Empty;
            oInstallTimer.Start();
            SetSoftwareUpdatesToInstall();
            InstallSoftwareUpdates();
        }

        /// <summary>
        /// With nothing checked, the same page is rebuilt in its error variant instead of starting
        /// a transfer.
        /// </summary>
        private void oDownloadButton_Click(object sender, EventArgs e)
        {
            SetSoftwareUpdatesToDownload();
            if (Facade.SoftwareUpdatesToDownload.Count > 0)
            {
                TransferSoftwareUpdates();
            }
            else
            {
                ShowFoundUpdatesToTransferPage(true);
            }
        }

        /// <summary>
        /// Closes with Action set to installnow only when at least one update is checked. Otherwise
        /// the page is redrawn in its error variant.
        /// </summary>
        private void oInstallNowButton_Click(object sender, EventArgs e)
        {
            SetSoftwareUpdatesToInstall();
            if (Facade.SoftwareUpdatesToInstall.Count > 0)
            {
                Action = ACTION_INSTALL_NOW;
                Close();
            }
            else
            {
                ShowFoundUpdatesToInstallPage(true);
            }
        }

        /// <summary>
        /// Unlike Install now, this closes with installlater even when nothing is checked, after
        /// recording the selection in the facade.
        /// </summary>
        private void oInstallLaterButton_Click(object sender, EventArgs e)
        {
            Action = ACTION_INSTALL_LATER;
            SetSoftwareUpdatesToInstall();
            Close();
        }

        /// <summary>
        /// CancelAsync only raises CancellationPending. The button is disabled so it cannot be
        /// pressed twice. The cancelled page is shown at once, and completion shows it again if the
        /// worker ends cancelled.
        /// </summary>
        private void oCancelDownloadButton_Click(object sender, EventArgs e)
        {
            TransferWorker.CancelAsync();
            oCancelDownloadButton.Enabled = false;
            ShowTransferCancelledPage();
        }

        /// <summary>
        /// Only closes the form. No facade call is made here.
        /// </summary>
        private void oResumeAutomatedDownloadButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Cancels transfers in the facade, then shows a page with just a Close button.
        /// </summary>
        private void oCancelAutomatedDownloadButton_Click(object sender, EventArgs e)
        {
            Facade.CancelSoftwareUpdateTransers();
            ShowAutomatedTransferCancelledPage();
        }

        /// <summary>
        /// Reveals the errordetails element through its style. Nothing happens when there is no
        /// document or no such element.
        /// </summary>
        private void oErrorDetailsButton_Click(object sender, EventArgs e)
        {
            HtmlElement oErrorDetails = oWebBrowser.Document?.GetElementById("errordetails");
            if (oErrorDetails != null)
            {
                oErrorDetails.Style = "visibility:visible";
            }
        }

        /// <summary>
        /// The Help button, the help key and the title-bar help button all go through ShowHelp.
        /// </summary>
        private void oHelpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        private void MainForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Opens a modal error dialog for a SoftwareUpdateError passed as object; any other type
        /// throws InvalidCastException. Error and Command are set before ShowDialog so that Load
        /// shows the service error page, and themes are turned off for this form.
        /// </summary>
        [STAThread]
        public static void ShowError(object oData)
        {
            SoftwareUpdateError oSoftwareUpdateError = (SoftwareUpdateError)oData;
            MainForm oMainForm = new MainForm();
            oMainForm.Error = oSoftwareUpdateError;
            oMainForm.StartPosition = FormStartPosition.CenterParent;
            oMainForm.Command = MainForm.COMMAND_SHOWERROR;
            oMainForm.UseThemes = false;
            oMainForm.ShowDialog();
        }

        #region IDocHostUIHandler Members

        /// <summary>
        /// The empty handlers here and below accept the browser's notification and change nothing.
        /// </summary>
        void IDocHostUIHandler.EnableModeless(int fEnable)
        {

        }

        /// <summary>
        /// A null key leaves the browser on its default option settings.
        /// </summary>
        void IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw)
        {
            pchKey = null;
        }

        /// <summary>
        /// Throwing a COMException sets the HRESULT returned to the browser. S_FALSE lets the
        /// browser handle the key, while S_OK marks it as handled so it is dropped. Messages other
        /// than key-down always pass through.
        /// </summary>
        void IDocHostUIHandler.TranslateAccelerator(ref tagMSG lpMsg, ref Guid pguidCmdGroup, uint nCmdID)
        {
            if (lpMsg.message != 0x0100/*WM_KEYDOWN*/)
            {
                throw new COMException("", 1/*S_FALSE*/);
            }
            // Keeps only the low byte of wParam, the virtual-key code.
            lpMsg.wParam = lpMsg.wParam & 0xFF;
            // && binds tighter than ||, so the test is N, or F, or any letter A–Z when the UI
            // language is not English. Example: Ctrl+P with a German UI is blocked, Ctrl+P with an
            // English UI is passed on, and Ctrl+F is blocked in any language.
            if (lpMsg.wParam == 0x4E/*N*/ || lpMsg.wParam == 0x46/*F*/ || String.Compare(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, "en", true) != 0
                           && lpMsg.wParam >= 0x41/*A*/ && lpMsg.wParam <= 0x5A/*Z*/)
            {
                // Keys are blocked only while Ctrl is down. The same letters without Ctrl fall
                // through to S_FALSE.
                if (GetAsyncKeyState(0x11/*VK_CONTROL*/) < 0)
                {
                    throw new COMException("", 0/*S_OK*/);
                }
            }
            throw new COMException("", 1/*S_FALSE*/);
        }

        /// <summary>
        /// Null supplies no replacement data object.
        /// </summary>
        void IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet)
        {
            ppDORet = null;
        }

        void IDocHostUIHandler.OnFrameWindowActivate(int fActivate)
        {

        }

        void IDocHostUIHandler.UpdateUI()
        {

        }

        /// <summary>
        /// Returning S_OK through the exception tells the browser the menu was handled, so no
        /// context menu appears.
        /// </summary>
        void IDocHostUIHandler.ShowContextMenu(uint dwID, ref tagPOINT ppt, object pcmdtReserved, object pdispReserved)
        {
            throw new COMException("", 0/*S_OK*/);
        }

        void IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut)
        {

        }

        void IDocHostUIHandler.ShowUI(uint dwID, IOleInPlaceActiveObject pActiveObject, IOleCommandTarget pCommandTarget, IOleInPlaceFrame pFrame, IOleInPlaceUIWindow pDoc)
        {

        }

        void IDocHostUIHandler.ResizeBorder(ref tagRECT prcBorder, IOleInPlaceUIWindow pUIWindow, int fRameWindow)
        {

        }

        /// <summary>
        /// Null supplies no replacement drop target.
        /// </summary>
        void IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget)
        {
            ppDropTarget = null;
        }

        /// <summary>
        /// The flags ask for no inner or outer 3D border, no scroll bars and themed controls. The
        /// other fields of the structure are left as passed in.
        /// </summary>
        void IDocHostUIHandler.GetHostInfo(ref _DOCHOSTUIINFO pInfo)
        {
            pInfo.dwFlags = (uint)(DOCHOSTUIFLAG.DOCHOSTUIFLAG_NO3DBORDER | DOCHOSTUIFLAG.DOCHOSTUIFLAG_SCROLL_NO | DOCHOSTUIFLAG.DOCHOSTUIFLAG_THEME | DOCHOSTUIFLAG.DOCHOSTUIFLAG_NO3DOUTERBORDER);
        }

        void IDocHostUIHandler.HideUI()
        {

        }

        void IDocHostUIHandler.OnDocWindowActivate(int fActivate)
        {
        }

        #endregion

        /// <summary>
        /// Drops the service site reference and forces a collection before disposing the designer
        /// container, which owns the two timers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            _oSite = null;
            GC.Collect();

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
