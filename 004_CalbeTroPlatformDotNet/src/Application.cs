using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalbeTroCommon;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;

namespace CalbeTro.Platform.DotNet
{
    public abstract partial class Application : ISBDApplication, ISBDApplicationUpdateDetailsService
    {
        // attributes
        private string _strMessage;
        /// <summary>
        /// Set by the host; setting it to null forces a full garbage collection so released COM
        /// wrappers are finalized.
        /// </summary>
        private ISBDApplicationSite _oSite;
        private ISBDServiceSite _oServiceSite;
        /// <summary>
        /// Services registered by this application itself; GetService looks here before asking the
        /// site.
        /// </summary>
        private Services _oInternalServices;
        private Attributes _oAttributes;
        private bool _bActive;
        private string _strTitle;

        // constructor
        public Application()
        {
            // create a collection of services
            _oInternalServices = new Services();
            // Created before anything else in the constructor, because LoadSplashScreen stores its
            // image in this collection.
            _oAttributes = new Attributes();

            // set the window title
            WindowTitle = Name;

            // register the user interface service
            RegisterService(new ApplicationUserInterfaceService(this));

            // get the splash screen resource (put into object model)
            if (SplashScreen != null)
            {
                // A missing or non-bitmap splash resource is logged rather than thrown, so
                // construction still completes.
                try
                {
                    LoadSplashScreen(SplashScreen);
                }
                catch (ArgumentOutOfRangeException exception)
                {
                    _strMessage = "CalbeTro.Platform.DotNet.Application: ArgumentOutOfRangeException from LoadSplashScreen, Exception: " + exception.Message;
                    ExceptionLogger.LogError(_strMessage);
                    DALRONOLogger.Log(LogLevel.LogLevel_Error, _strMessage);
                }
            }
        }

        #region ISBDApplication Members

        public ISBDAttributes Attributes
        {
            get { return _oAttributes; }
        }

        public abstract Guid Identifier
        {
            get;
        }

        public abstract string Name
        {
            get;
        }

        public virtual void Shutdown()
        {
        }

        private void Cleanup()
        {
            // Collect, wait for finalizers, then collect again, so objects freed by finalizers are
            // also reclaimed.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
        }

        public virtual void Startup()
        {
        }

        #endregion

        #region ISBDServiceProvider Members

        public ISBDService GetService(Guid Identifier)
        {
            object lIdentifier = Identifier;
            // Local services take priority over the site; a service registered here hides one with
            // the same identifier on the host.
            ISBDService service = _oInternalServices.get_Item(ref lIdentifier);

            if (service != null)
            {
                // Returns null when neither the local collection nor the site has the service, or
                // before the site is set.
                return service;
            }

            // try to get the service if the site is valid
            try
            {
                // check for valid site
                if (_oSite != null)
                {
                    // call GetService on the site
                    service = _oSite.GetService(Identifier);
                }
            }
            catch (ArgumentException exception)
            {
                _strMessage = "CalbeTro.Platform.DotNet.Application.GetService: _oSite.GetService, Exception: " + exception.Message;
                ExceptionLogger.LogError(_strMessage);
                DALRONOLogger.Log(LogLevel.LogLevel_Error, _strMessage);
            }

            // return service
            return service;
        }

        public ISBDApplicationSite Site
        {
            get
            {
                return _oSite;
            }
            set
            {
                // Only a real change runs the code below, so assigning null twice collects only
                // once.
                if (_oSite != value)
                {
                    _oSite = value;

                    if (_oSite == null)
                    {
                        Cleanup();
                    }
                }
            }
        }

        #endregion

        // Register a service
        protected void RegisterService(ISBDService service)
        {
            // The service's Identifier is expected to be the key later used by GetService.
            _oInternalServices.Add(service);
        }

        // Register commands
        protected void RegisterCommands(CommandDescriptor[] commands)
        {
            // Each descriptor becomes one COM command object; descriptors are processed in array
            // order.
            ISBDCommand oCommand;

            // iterate through the command descriptors and register commands for each
            foreach (CommandDescriptor oDescriptor in commands)
            {
                // create the command
                switch (oDescriptor.Type)
                {
                    case DALRONOCommandType.DALRONOCommandType_Button:
                        oCommand = (ISBDCommand)new CalbeTroPlatformUI.CCommandButtonClass();
                        break;

                    case DALRONOCommandType.DALRONOCommandType_ButtonPopup:
                        oCommand = (ISBDCommand)new CalbeTroPlatformUI.CCommandButtonPopupClass();
                        break;

                    case DALRONOCommandType.DALRONOCommandType_Label:
                        oCommand = (ISBDCommand)new CalbeTroPlatformUI.CCommandLabelClass();
                        break;

                    case DALRONOCommandType.DALRONOCommandType_CommandImage:
                        oCommand = (ISBDCommand)new CalbeTroPlatformUI.CCommandImageClass();
                        break;

                    case DALRONOCommandType.DALRONOCommandType_ProgressBar:
                        oCommand = (ISBDCommand)new CalbeTroPlatformUI.CCommandProgressBarClass();
                        break;

                    case DALRONOCommandType.DALRONOCommandType_WebLink_Url:
                    case DALRONOCommandType.DALRONOCommandType_WebCtrlLink_Url:
                        oCommand = (ISBDCommand)new CalbeTroPlatformUI.CCommandWebLinkUrlClass();
                        break;

                    case DALRONOCommandType.DALRONOCommandType_WebLink_Download:
                        oCommand = (ISBDCommand)new CalbeTroPlatformUI.CCommandWebLinkDownloadClass();
                        break;

                    case DALRONOCommandType.DALRONOCommandType_WebLink_Url_File:
                    case DALRONOCommandType.DALRONOCommandType_WebCtrlLink_Url_File:
                        oCommand = (ISBDCommand)new CalbeTroPlatformUI.CCommandWebLinkUrlFileClass();
                        break;

                    case DALRONOCommandType.DALRONOCommandType_CustomControl:
                        oCommand = (ISBDCommand)new CalbeTroPlatformUI.CCommandCustomControlClass();
                        break;

                    default:
                        // An unknown type stops the whole loop, so later descriptors in the array
                        // are not registered.
                        return;
                }

                // configure the command
                ((ISBDCommand2)oCommand).Name = oDescriptor.Name;
                // Application is set so the command can reach this object's services when it is
                // invoked.
                oCommand.Application = this;
                oCommand.Visible = oDescriptor.Visible;
                oCommand.Enabled = oDescriptor.Enabled;
                oCommand.HotKey = oDescriptor.HotKey;
                oCommand.HelpContext = oDescriptor.HelpContext;

                // configure the command type-specific values
                if (oCommand is ISBDCommandButton)
                {
                    // configure a button command
                    ((ISBDCommandButton)oCommand).Caption = oDescriptor.Caption;
                    ((ISBDCommandButton)oCommand).ToolTip = oDescriptor.ToolTip;
                }

                // Label colors are fixed here rather than taken from the descriptor: black text on
                // a transparent background.
                if (oCommand is ISBDCommandLabel)
                {
                    // configure a label command
                    ((ISBDCommandLabel)oCommand).Caption = oDescriptor.Caption;
                    ((ISBDCommandLabel)oCommand).ForeColor = 0; // black
                    ((ISBDCommandLabel)oCommand).BackColor = (uint)Color.Transparent.ToArgb();
                    ((ISBDCommandLabel)oCommand).Alignment = DALRONOLabelAlignment.DALRONOLabelAlignment_Left;
                }

                if (oCommand is ISBDCommandProgressBar)
                {
                    // configure a progress bar command
                    ((ISBDCommandProgressBar)oCommand).Max = oDescriptor.Max;
                    ((ISBDCommandProgressBar)oCommand).Current = 0;

                    // get the cancel command, if specified
                    ISBDUserInterfaceService oUIService = (ISBDUserInterfaceService)GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
                    // The cancel command is looked up by name, so it must appear earlier in the
                    // array to be found.
                    string strCancel = oDescriptor.CancelCommand;
                    ((ISBDCommandProgressBar)oCommand).CancelCommand = GetCommand(strCancel);
                }

                if (oCommand is ISBDCommandWebLink)
                {
                    // configure a web link command
                    ((ISBDCommandWebLink)oCommand).Target = oDescriptor.Target;
                }

                if (oCommand is ISBDCommandWebLinkUrl)
                {
                    // configure a url link command
                    ((ISBDCommandWebLinkUrl)oCommand).Style = oDescriptor.Style;
                }

                if (oCommand is ISBDCommandWebLinkDownload)
                {
                    // configure a DOWNLOAD link command
                    ((ISBDCommandWebLinkDownload)oCommand).Destination = oDescriptor.Destination;
                }

                // A null factory is skipped so the command keeps whatever factory it already has.
                if (oCommand is ISBDCommandCustomControl)
                {
                    // check for valid factory
                    if (oDescriptor.CustomControlFactory != null)
                    {
                        // set the Factory
                        ((ISBDCommandCustomControl)oCommand).Factory = oDescriptor.CustomControlFactory;
                    }
                }

                // add the method to the attributes for the command
                if (oDescriptor.Method != null)
                {
                    // get the method
                    System.Reflection.MethodInfo oMethod = GetType().GetMethod(oDescriptor.Method, new Type[] { typeof(ISBDCommand), typeof(ISBDAttributes) });

                    // The method must be public and take exactly (ISBDCommand, ISBDAttributes);
                    // otherwise nothing is stored and InvokeCommand returns null for this command.
                    if (oMethod != null)
                    {
                        // store the method
                        object lMethod = oMethod;
                        oCommand.Attributes.Add(Command.COMMAND_METHOD, ref lMethod);
                    }
                }

                // register the command with the UI service
                object lInsertAfter = null;
                // A null insert-after position adds the command to the host's command collection.
                UIService.Commands.Add(oCommand, ref lInsertAfter);
            }
        }

        // Add options to a menu, toolbar or ribbon
        protected void AddOptions(ISBDOptions collection, OptionDescriptor[] options)
        {
            // iterate through the options 
            foreach (OptionDescriptor oDescriptor in options)
            {
                // get the command
                ISBDCommand oCommand = GetCommand(oDescriptor.Command);

                // Descriptors whose command name is not registered are skipped silently, together
                // with their children.
                if (oCommand != null)
                {
                    // add the command to the collection
                    object lInsertAfter = null;
                    ISBDOption newOption = collection.Add(oCommand, ref lInsertAfter);

                    // configure the option
                    if (oDescriptor.BeginGroup == true)
                    {
                        newOption.BeginGroup = true;
                    }

                    // if specified, configure the width
                    if (oDescriptor.Width != -1)
                    {
                        // set width
                        newOption.Width = oDescriptor.Width;
                    }
                    
                    // if specified, configure the height
                    if (oDescriptor.Height != -1)
                    {
                        // set height
                        newOption.Height = oDescriptor.Height;
                    }

                    // if children descriptors are specified add them
                    if (oDescriptor.Children != null)
                    {
                        // recurse
                        AddOptions(newOption.Children, oDescriptor.Children);
                    }
                }
            }
        }

        // Show the window
        protected void ShowWindow(System.Windows.Forms.IWin32Window form, bool hosted)
        {
            // get the window manager service
            ISBDWindowManagerService windowManager = (ISBDWindowManagerService)UIService.GetService(DALRONO_CLSID.CalbeTroPlatform_WindowManager_Service);

            // create the window wrapper
            WindowWrapper window = new WindowWrapper(windowManager, form);

            // add the window to the window manager and show it
            object lInsertAfter = null;
            // hosted selects a hosted window; otherwise the window is added as modal.
            windowManager.Windows.Add(window, hosted ? DALRONOWindowType.DALRONOWindowType_Hosted : DALRONOWindowType.DALRONOWindowType_Modal, ref lInsertAfter);
        }

        // Fully qualified name of the embedded splash screen bitmap resource, or null for none
        protected virtual string SplashScreen
        {
            get { return null; }
        }

        /// <summary>
        /// Stores the bitmap in Attributes under "SplashScreen"; throws ArgumentOutOfRangeException
        /// if the resource is missing or is not a bitmap.
        /// </summary>
        private void LoadSplashScreen(string resource)
        {
            // load the resource
            Stream oStream = this.GetType().Assembly.GetManifestResourceStream(resource);

            if (oStream == null)
            {
                throw new ArgumentOutOfRangeException("resource", "Resource name must be fully qualified name of an embedded resource, e.g. \"CalbeTro.ApplicationName.ResourceName.bmp\", in the assembly " + this.GetType().Assembly.Location);
            }

            try
            {
                // load the bitmap
                System.Drawing.Image oImage = System.Drawing.Image.FromStream(oStream);
                System.Drawing.Bitmap oBmp = oImage as System.Drawing.Bitmap;

                if (oBmp == null)
                {
                    throw new ArgumentOutOfRangeException("resource", "Resource must contain a valid bitmap image");
                }

                // create wrapper a put into collection
                object lWrapper = new ImageWrapper(oBmp);
                // Attributes.Add ignores duplicate keys, so a second splash screen would not
                // replace the first.
                this.Attributes.Add("SplashScreen", ref lWrapper);
            }
            finally
            {
                // close stream
                oStream.Close();
            }
        }

        // Register the images
        protected void RegisterImages(string filename, string[] commands, DALRONOImageState state)
        {
            // open the file
            using (FileStream oStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // register the images
                RegisterImages(oStream, commands, state);
            }
        }

        // Register the images
        protected void RegisterResourceImages(string resource, string[] commands, DALRONOImageState state)
        {
            // open the file
            Stream oStream = this.GetType().Assembly.GetManifestResourceStream(resource);

            // GetManifestResourceStream returns null for an unknown name; it does not throw.
            if (oStream == null)
            {
                throw new ArgumentOutOfRangeException("resource", "Resource name must be fully qualified name of resource, e.g. CalbeTro.ApplicationName.ResourceName.bmp");
            }

            try
            {
                // register the images
                RegisterImages(oStream, commands, state);
            }
            finally
            {
                //close stream
                oStream.Close();
            }
        }

        // Register the images
        protected void RegisterImages(Stream stream, string[] commands, DALRONOImageState state)
        {
            // remember the position of the stream
            long position = stream.Position;

            // The stream is decoded once only to measure the strip; the raw bytes are sent
            // afterwards, so it must be seekable.
            using (Image image = Image.FromStream(stream))
            {
                // reset the stream position
                stream.Position = position;

                // enter the data into a data stream
                long length = stream.Length - stream.Position;
                byte[] data = new byte[length];
                long read = 0;

                // Read may return fewer bytes than asked for, so loop until the full length is
                // copied.
                while (read < length)
                {
                    read += stream.Read(data, (int)read, (int)(length - read));
                }

                // create the byte stream
                CSimpleByteStream oData = new CSimpleByteStreamClass();
                oData.Data = data;

                // register the images for the specified commands
                ISBDImageService oService = (ISBDImageService)UIService.GetService(DALRONO_CLSID.CalbeTroPlatform_Image_Service);
                // Height is passed as both width and height: each image is taken to be square,
                // with a side equal to the strip height. A 16-pixel-high strip gives 16x16 images.
                oService.LoadFromStream((IStream)oData, commands, image.Height, image.Height, state);
            }
        }

        // Window title
        public string WindowTitle
        {
            // The stored title is always updated; the host window text changes only while the
            // application is active.
            set
            {
                // store the title
                _strTitle = value;

                // if the app is active, update the title
                if (Active == true)
                {
                    // set the title in the API
                    Interop.SetWindowText(UIService.hWnd, value);
                }
            }
            get
            {
                return _strTitle;
            }
        }

        // Active state
        public bool Active
        {
            get { return _bActive; }
        }

        protected ISBDUserInterfaceService UIService
        {
            get
            {
                return (ISBDUserInterfaceService)this.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            }
        }

        #region ISBDApplication Members

        // Notify when the application is activated
        public virtual void OnActivate(ISBDApplication Previous)
        {
            // update internal state
            _bActive = true;

            // update the title
            WindowTitle = WindowTitle;
        }

        /// <summary>
        /// Gives WinForms message filters first chance, then the control that owns the target
        /// window; true means the host should not dispatch the message.
        /// </summary>
        public virtual bool PreTranslateMessage(ref tagSBDMSG message)
        {
            // copy the message
            Message oMessage = Message.Create(message.hWnd, (Int32)message.message, new IntPtr((int)message.wParam), new IntPtr(message.lParam));
            // Message.Create copies the message, so the result must be copied back into the by-ref
            // struct.
            if (System.Windows.Forms.Application.FilterMessage(ref oMessage) == true)
            {
                // copy the result back
                message.lResult = oMessage.Result.ToInt32();

                // message has been pre-processed
                return true;
            }

            // let the control try to handle the message
            Control oControl = System.Windows.Forms.Control.FromChildHandle(message.hWnd);

            if ((oControl != null) && (oControl.PreProcessMessage(ref oMessage) == true))
            {
                // copy the result back
                message.lResult = oMessage.Result.ToInt32();

                // message has been pre-processed
                return true;
            }

            // not handled
            return false;
        }

        // Invoke a command
        public virtual object InvokeCommand(ISBDCommand Command, ISBDAttributes Attributes)
        {
            // attempt to get the invocation method
            object method = Command.Attributes[DotNet.Command.COMMAND_METHOD];

            // if the method was defined, invoke it
            if ((System.Reflection.MethodInfo)method != null)
            {
                // get the method
                System.Reflection.MethodInfo methodInfo = (System.Reflection.MethodInfo)method;

                // invoke it
                return methodInfo.Invoke(this, new object[] { Command, Attributes });
            }
            // Commands with no stored method yield null.
            return null;
        }

        // Notify when the application is deactivated
        public virtual void OnDeactivate(ISBDApplication Next)
        {
            // update internal state
            _bActive = false;
        }

        #endregion

        #region ISBDApplicationUpdateDetailsService Members

        // Allow the application to indicate if there is an update
        protected virtual void OnGetUpdateDetails(ISBDAttributes Attributes)
        {
        }

        /// <summary>
        /// Explicit implementation forwards to the protected virtual hook so derived classes can
        /// override it.
        /// </summary>
        void ISBDApplicationUpdateDetailsService.GetUpdateDetails(ISBDAttributes Attributes)
        {
            OnGetUpdateDetails(Attributes);
        }

        ISBDServiceSite ISBDApplicationUpdateDetailsService.Site
        {
            get
            {
                return _oServiceSite;
            }
            set
            {
                _oServiceSite = value;
            }
        }
        #endregion

        #region ISBDService Members

        ISBDServiceSite ISBDService.Site
        {
            get
            {
                return _oServiceSite;
            }
            set
            {
                _oServiceSite = value;
            }
        }

        #endregion
    }
}
