/*
 * Wraps an Application so the host can reach it as its application user interface service;
 * Application's constructor creates it and registers it in its own service list. Activation,
 * deactivation, message pretranslation, startup, shutdown, command invocation, name and attributes
 * all forward to the wrapped application. GetService goes to the service site instead, so the host
 * must assign Site before anything resolves services through this object. OnIdle does nothing.
 */
using CalbeTroCommon;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;

namespace CalbeTro.Platform.DotNet
{
    internal class ApplicationUserInterfaceService : ISBDApplicationUserInterfaceService
    {
        private string _strMessage;
        Application _oApplication;
        ISBDServiceSite _oSite;

        internal ApplicationUserInterfaceService(Application application)
        {
            // if no application, log the error
            if (application == null)
            {
                // A null application is only logged as a fatal error; it is still stored, so every
                // forwarding member would then throw a NullReferenceException on first use.
                _strMessage = "application NULL in CalbeTro.Platform.DotNet.ApplicationUserInterfaceService(Application application)";
                DALRONOLogger.Log(LogLevel.LogLevel_FatalError, _strMessage);
            }

            _oApplication = application;
        }

        #region ISBDApplicationUserInterfaceService Members

        public void OnActivate(ISBDApplication Previous)
        {
            // activate the application
            _oApplication.OnActivate(Previous);
        }

        public bool PreTranslateMessage(ref tagSBDMSG message)
        {
            return _oApplication.PreTranslateMessage(ref message); 
        }

        public void OnIdle()
        {
            
        }

        #endregion

        #region ISBDService Members

        // Property Identifier
        public System.Guid Identifier
        {
            get 
            { 
                // Fixed identifier; Command.InvokeCommand asks the application for this identifier
                // to reach InvokeCommand here.
                return DALRONO_CLSID.CalbeTroPlatform_ApplicationUserInterface_Service;
            }
        }

        // Shutdown the service
        public void Shutdown()
        {
            _oApplication.Shutdown();
        }
       
        // Property Attributes
        public ISBDAttributes Attributes
        {
            get 
            { 
                return _oApplication.Attributes;
            }
        }

        // Property Name
        public string Name
        {
            get 
            {
                return _oApplication.Name;
            }
        }

        // Startup the service
        public void Startup()
        {
            _oApplication.Startup();
        }

        public object InvokeCommand(ISBDCommand Command, ISBDAttributes Attributes)
        {
            return _oApplication.InvokeCommand(Command, Attributes);
        }
        #endregion

        #region ISBDServiceProvider Members

        public ISBDService GetService(System.Guid Identifier)
        {
            // No local lookup: resolution goes straight to the host's site, which is null until
            // Site is set, so calling this earlier throws.
            return _oSite.GetService(Identifier);
        }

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

        #endregion

        #region ISBDApplicationUserInterfaceService Members

        public void OnDeactivate(ISBDApplication Next)
        {
            _oApplication.OnDeactivate(Next);
        }

        #endregion
    }
}
