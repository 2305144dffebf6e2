/*
 * Base command that holds a name, a type, visibility, enabled state, a hotkey, a help context and
 * its own attribute bag, raising a property-change notification through NotifyObject on each
 * setter. InvokeCommand runs in two stages. It first tells the user interface service that a
 * command is about to run, and the extended interface may cancel it by returning false; any
 * failure in this stage is logged and ignored. It then hands the command to the application user
 * interface service, which passes it on to Application.InvokeCommand, and that runs the handler
 * method stored under COMMAND_METHOD.
 */
using CalbeTroCommon;
using MelvoMex;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using System;

namespace CalbeTro.Platform.DotNet
{
    public class Command : NotifyObject, ISBDCommand
    {
        // command method string
        internal const string COMMAND_METHOD = "{AB3042BE-2AEE-437e-B5A6-8501861BE1ED}";

        // attributes
        private string _strMessage;
        /// <summary>
        /// The application used to resolve both services in InvokeCommand.
        /// </summary>
        private ISBDApplication _oApplication;
        private string _strName;
        /// <summary>
        /// Application.RegisterCommands stores the reflected handler method here under
        /// COMMAND_METHOD, so assigning a new bag through the setter drops that handler.
        /// </summary>
        private ISBDAttributes _oAttributes;
        private bool _bVisible;
        private string _strHotKey;
        private bool _bEnabled;
        /// <summary>
        /// Not a constructor parameter, so it starts at 0 until set.
        /// </summary>
        private int _iHelpContext;
        /// <summary>
        /// Fixed at construction; there is no setter.
        /// </summary>
        private DALRONOCommandType _eType;

        // Internal Constructor
        internal Command(ISBDApplication application, string name, bool visible, bool enabled, string hotkey, DALRONOCommandType type)
        {
            // verify application
            if (application == null)
            {
                // A null application is logged but not rejected; the constructor still finishes.
                _strMessage = "CalbeTro.Platform.DotNet.application NULL in Command(ISBDApplication application, string name, bool visible, bool enabled, string hotkey, DALRONOCommandType type)";
                DALRONOLogger.Log(LogLevel.LogLevel_FatalError, _strMessage);
            }

            // store the parameters
            _oApplication = application;
            // Each command gets a bag of its own, so handler entries are never shared between
            // commands.
            _oAttributes = new Attributes();
            _strName = name;
            _bVisible = visible;
            _bEnabled = enabled;
            _strHotKey = hotkey;
            _eType = type;
        }

        #region ISBDCommand Members

        // Application
        public ISBDApplication Application
        {
            get { return _oApplication; }
            set { 
                _oApplication = value;
                // The name passed must match the interface property name exactly, because
                // NotifyObject uses it to look up the DispId.
                this.OnPropertyChanged("Application", value);
            }
        }

        // Name
        public string Name
        {
            get { return _strName; }
        }

        // Attributes
        public ISBDAttributes Attributes
        {
            get
            {
                return _oAttributes;
            }
            set
            {
                _oAttributes = value;
                this.OnPropertyChanged("Attributes", value);
            }
        }

        // Visible
        public bool Visible
        {
            get
            {
                return _bVisible;
            }
            set
            {
                _bVisible = value;
                this.OnPropertyChanged("Visible", value);
            }
        }

        // HotKey
        public string HotKey
        {
            get
            {
                return _strHotKey;
            }
            set
            {
                _strHotKey = value;
                this.OnPropertyChanged("HotKey", value);
            }
        }

        // Enabled
        public bool Enabled
        {
            get
            {
                return _bEnabled;
            }
            set
            {
                _bEnabled = value;
                this.OnPropertyChanged("Enabled", value);
            }
        }

        // Help Context
        public int HelpContext
        {
            get
            {
                return _iHelpContext;
            }
            set
            {
                _iHelpContext = value;
                this.OnPropertyChanged("HelpContext", value);
            }
        }

        // Command Type
        public DALRONOCommandType Type
        {
            get { return _eType; }
        }

        // Invoke the command
        public object InvokeCommand(ISBDAttributes Attributes)
        {
            // get the UI service
            try
            {
                ISBDService  service = _oApplication.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
                // A hard cast: if the service does not implement the interface, the
                // InvalidCastException is caught below and only the notify step is skipped, while
                // a null service simply leaves operationNotify null.
                ISBDOperationNotify operationNotify = (ISBDOperationNotify)service;
                // Optional extended interface; only this form can cancel the invocation.
                ISBDOperationNotify2 operationNotify2 = service as ISBDOperationNotify2;

                // When OnOperationInvokedEx returns false the method returns null, and the command
                // is never dispatched.
                if (operationNotify != null)
                {
                    // create the attributes
                    ISBDAttributes notifyAttributes = new Attributes();

                    // Boxed into object locals because Attributes.Add takes its value by ref
                    // object.
                    object lCommand = this;
                    object lAttributes = Attributes;

                    // The handler reads the command and the caller's attributes under these two
                    // keys.
                    notifyAttributes.Add("Command", ref lCommand);
                    notifyAttributes.Add("Attributes", ref lAttributes);

                    // check for ext support
                    if (operationNotify2 != null)
                    {
                        // invoke the handler
                        if (operationNotify2.OnOperationInvokedEx(DALRONOOperationType.DALRONOOperationType_InvokeCommand, lCommand, notifyAttributes) == false)
                        {
                            // the operation notify handler has cancelled the command invocation
                            return null;
                        }
                    }
                    else
                    {
                        // notify the service that we are about to invoke an operation so that it can attempt to shim
                        operationNotify.OnOperationInvoked(DALRONOOperationType.DALRONOOperationType_InvokeCommand, lCommand, notifyAttributes);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception raised during notification goes to both loggers and is then
                // swallowed, so the command is still dispatched below.
                _strMessage = "CalbeTro.Platform.DotNet.Command.InvokeCommand: Exception: " + ex.Message;
                ExceptionLogger.LogError( _strMessage);
                DALRONOLogger.Log(LogLevel.LogLevel_Error, _strMessage);
            }

        	// get the command invocation service
            ISBDApplicationUserInterfaceService application = (ISBDApplicationUserInterfaceService)_oApplication.GetService(DALRONO_CLSID.CalbeTroPlatform_ApplicationUserInterface_Service);
            
            // If no application user interface service is found, the invocation produces null.
            if (application != null)
            {
                // pump message into the service
                return application.InvokeCommand(this, Attributes);
            }

            // return null
            return null;
        }
        #endregion
    }
}
