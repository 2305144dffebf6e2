using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.DotNet;
using MelvoMex;
using CalbeTro.Platform.Support.DataProvider.Interfaces;
using CalbeTro.Platform.Support.Model;
using CalbeTro.Platform.Support.Model.Interfaces;
using CalbeTro.Platform.Support.UI;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace CalbeTro.Platform.Support
{
    [ComVisible(true)]
    [Guid("25D19579-BF5D-406F-BD32-3DE70762FBA5")]
    [ProgId("DALRONO.14.Platform.Support.SupportService")]
    public class SupportService : ISupportService, ISBDOperationNotify
    {
        private const string SERVICE_NAME = "Support Service";

        private ISBDUserInterfaceService oUIService;
        private ISBDServiceSite _oSite;
        private bool _registeredForNotifications;

        public SupportService()
        {
        }
        

        #region ISBDComponent Members
        public Guid Identifier
        {
            get { return DALRONO_CLSID.CalbeTroPlatform_Support_Service; }
        }

        public ISBDAttributes Attributes
        {
            // This service has no attributes of its own.
            get { return null; }
        }

        public string Name
        {
            get { return SERVICE_NAME; }
        }

        #endregion

        #region ISBDService Members

        public void Startup()
        {
            RegisterForNotifications();
        }

        public void Shutdown()
        {
            UnregisterForNotifications();
        }

        private ISBDUserInterfaceService GetUIService()
        {
            // Get the UserInterfaceService
            if (oUIService == null)
            {
                // Looked up once on first use and cached; Site must already be set by the host, or
                // this throws.
                oUIService = (ISBDUserInterfaceService) Site.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            }

            return oUIService;
        }
        
        private void RegisterForNotifications()
        {
            // The flag keeps the service from being added twice when Startup runs more than once;
            // it is set only if the UI service supports operation notifications.
            if (!_registeredForNotifications)
            {
                ISBDUserInterfaceService oUIService = GetUIService();
                ISBDSupportsOperationNotify notify = oUIService as ISBDSupportsOperationNotify;
                if (notify != null)
                {
                    notify.Add(this);
                    _registeredForNotifications = true;
                }
            }
        }

        private void UnregisterForNotifications()
        {
            // Only removes itself if an earlier Add succeeded, so Shutdown without a successful
            // Startup does nothing.
            if (_registeredForNotifications)
            {
                ISBDUserInterfaceService oUIService = GetUIService();
                ISBDSupportsOperationNotify notify = oUIService as ISBDSupportsOperationNotify;
                if (notify != null)
                {
                    notify.Remove(this);
                    _registeredForNotifications = false;
                }
            }
        }

        #endregion

        #region ISBDServiceProvider Members

        public ISBDService GetService(Guid Indentifier)
        {
            // Passes the request on to the host site; throws if Site has not been set.
            return _oSite.GetService(Indentifier);
        }

        #endregion

        #region ISBDSite Members

        public ISBDServiceSite Site
        {
            get
            {
                return _oSite;
            }
            set
            {
                // Assigns only when the site changes; the cached UI service from the earlier site
                // is kept either way.
                if (_oSite != value)
                {
                    _oSite = value;
                }
            }
        }

        #endregion

        #region ISBDOperationNotify Members

        public void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
        {
            switch (Type)
            {
                case DALRONOOperationType.DALRONOOperationTypeActivate:
                    break;
                case DALRONOOperationType.DALRONOOperationTypeExit:
                    break;
                // Only HideWindow is handled; Activate and Exit are received but leave the window
                // as it is.
                case DALRONOOperationType.DALRONOOperationTypeHideWindow:
                    SupportServiceController.Instance.HideMainWindow(Site);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region ISupportService Members

        public void ShowSupportHomePage()
        {
             SupportServiceController.Instance.ShowMainWindow(Site);
        }

        public void AddDataProvider(IDataProvider dataProvider)
        {
            SupportServiceController.Instance.SetDataProvider(dataProvider);
        }

        public void Refresh()
        {
            SupportServiceController.Instance.Refresh(Site);
        }

        #endregion
    }

    /// <summary>
    /// The controller for SupportUI, the object is used by the
    /// single instance of SupportService, respond to the requests
    /// from the SupportService
    /// </summary>
    partial class SupportServiceController
    {
        private ISupportModel _supportModel;
        private bool _isWindowShown;

        private SupportServiceController()
        {
            _supportModel = new SupportModel();
            _isWindowShown = false;
        }

        private ISupportModel SupportModel
        {
            get
            {
                return _supportModel;
            }
        }

        /// <summary>
        /// Returns the Singleton instance of SupportServiceController
        /// </summary>
        public static SupportServiceController Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Sets the data provider associated with SupportModel
        /// </summary>
        /// <param name="dataProvider">The data provider retrieved from the application's support attributes</param>
        public void SetDataProvider(IDataProvider dataProvider)
        {
            // While the window is open a new provider is ignored, so the open form keeps the
            // provider it was built with until CleanUpHandler clears the flag.
            if (!_isWindowShown)
            {
                SupportModel.ApplicationDataProvider = dataProvider;
            }
        }

        /// <summary>
        /// A cleanup handler used to notify the SupportService,
        /// after the MainForm is closed
        /// </summary>
        public void CleanUpHandler(object sender, EventArgs e)
        {
            _isWindowShown = false;
        }

        private void ParseHelpInformation(ISBDApplication application)
        {
            HelpFile helpFile = HelpFileHelper.GetHelpFile(application.Attributes);
            SupportModel.HelpFilePath = helpFile.HelpFileLocation;
            SupportModel.HelpFileId = helpFile.ID;
        }

        /// <summary>
        /// Shows the MainWindow associated with the site
        /// </summary>
        /// <param name="site">The site associated with SupportService</param>
        public MainForm ShowMainWindow(ISBDServiceSite site)
        {
            // Help file, id and application name are read from the active application on every
            // show, so the model follows whichever application is active at the time.
            ISBDUserInterfaceService oUIService = (ISBDUserInterfaceService)site.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            ISBDApplication oApp = oUIService.ActiveApplication;

            ParseHelpInformation(oApp);
            SupportModel.ActiveApplicationName = oApp.Name;

            // Reads ActiveApplication again rather than reusing oApp; both calls go to the same UI
            // service.
            return ShowMainWindow(oUIService.ActiveApplication);
        }

        /// <summary>
        /// Hides the MainWindow associated with the site
        /// </summary>
        /// <param name="site">The site associated with SupportService</param>
        public void HideMainWindow(ISBDServiceSite site)
        {
            ISBDUserInterfaceService oUIService = (ISBDUserInterfaceService)site.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);

            HideMainWindow(oUIService.ActiveApplication);
        }

        private  MainForm FindMainWindow(ISBDApplication app)
        {
            ISBDWindow currentWindow;
            return FindMainWindow(app, out currentWindow);
        }

        private  MainForm ShowMainWindow(ISBDApplication app)
        {
            ISBDUserInterfaceService oUIService = (ISBDUserInterfaceService)app.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            ISBDWindowManagerService oWindowManagerService = (ISBDWindowManagerService)oUIService.GetService(DALRONO_CLSID.CalbeTroPlatform_WindowManager_Service);
            ISBDWindow windowDALRONOSupport;
            // Looks for an existing support form for this application; when one is found,
            // windowDALRONOSupport is filled in and used to reactivate it.
            MainForm mainForm = FindMainWindow(app, out windowDALRONOSupport);

            //if there is NO MainForm for this application instance...
            if (mainForm == null)
            {
                // Set before the form is built so SetDataProvider stops replacing the provider
                // from here on; CleanUpHandler clears it again through the model's CleanUpEvent.
                _isWindowShown = true;
                // register cleanup handler
                SupportModel.CleanUpEvent += CleanUpHandler;
                //...create a new one
                mainForm = new MainForm(SupportModel);

                // The form is wrapped so the window manager can host it, and the wrapper carries
                // the form's help context.
                WindowWrapper windowWrapper = new WindowWrapper(oWindowManagerService, mainForm);
                windowWrapper.SetHelp(mainForm.GetHelpContext());
                windowDALRONOSupport = windowWrapper;

                object oWindow = null;
                // The window manager fills oWindow through the ref argument; the value is not used
                // here.
                oWindowManagerService.Windows.Add(windowDALRONOSupport, DALRONOWindowType.DALRONOWindowTypeNormal, ref oWindow);
            }
            else
            {
            //if there is a MainForm for the application instance...
                //set it to be the active window and shows it
                oWindowManagerService.ActiveWindow = windowDALRONOSupport;
            }

            return mainForm;
        }

        /// <summary>
        /// Hides the MainWindow associated with the ISBDApplication app
        /// </summary>
        /// <param name="app">The ISBDApplication instance</param>
        private void HideMainWindow(ISBDApplication app)
        {
            // Does nothing when no support form is open for the application.
            MainForm mainForm = FindMainWindow(app);
            if (mainForm != null)
            {
                mainForm.Close();
            }
        }

        /// <summary>
        /// Refresh the MainWindow associated with the ISBDApplication app
        /// </summary>
        /// <param name="site">The site associated with SupportService</param>
        public void Refresh(ISBDServiceSite site)
        {
            // Without a shown window there is nothing to refresh, so no services are looked up.
            if (_isWindowShown)
            {
                ISBDUserInterfaceService oUIService = (ISBDUserInterfaceService)site.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
                if (oUIService != null)
                {
                    // Only the form of the currently active application is refreshed.
                    MainForm mainForm = FindMainWindow(oUIService.ActiveApplication);
                    if (mainForm != null)
                    {
                        mainForm.RefreshPage();
                    }
                }
            }
        }

        /// <summary>
        /// Built by the static initializer, so every SupportService instance shares this one
        /// controller and its model.
        /// </summary>
        static readonly SupportServiceController _instance = new SupportServiceController();
    }

    /// <summary>
    /// Defines the interface for Sage Support Service package.
    /// </summary>
    [ComVisible(true)]
    [Guid("1E8C0DCE-B0A5-4EF6-84B8-EA0D64B0CA49")]
    public interface ISupportService : ISBDService
    {
        /// <summary>
        /// Copies the specified data provider to a set of reserved fields in SupportSerivce
        /// The data provider content will not be copied into SupportService, just the reference
        /// Null is accepted as delete the previous data providers
        /// </summary>
        /// <param name="dataProvider">The data provider contains all information requested to support the application</param>
        void AddDataProvider(IDataProvider dataProvider);

        /// <summary>
        /// Brings the Support Center page into view corresponding to location in the IDataProvider
        /// </summary>
        void ShowSupportHomePage();

        /// <summary>
        /// Refreshes the support page
        /// It needs to be called by the data provider when the content provided changes after the support page is shown
        /// </summary>
        void Refresh();
    }
}
