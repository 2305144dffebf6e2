/*
 * COM service that stores shared key/value data and drives the common options dialog. Startup
 * loads the shared data cache and subscribes to operation notifications on the UI service.
 * Activating an application then registers a Tools menu with a Common Options entry, and invoking
 * that command or the credentials command opens the dialog. The dialog gets one tab per enabled
 * configuration add-in from the registration list, the mobile add-in for supporting applications,
 * and each window registered through AddPropertiesWindow. SetValue writes each change through
 * SharedDataHelper straight away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Security.Permissions;
using CalbeTro.Platform.DotNet.COM;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.Persistence;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.SharedData.Mobile;
using CalbeTro.Platform.SharedData.Properties;
using CalbeTroPlatform;
using CalbeTroCommon;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;
				
namespace CalbeTro.Platform.SharedData
{
    [GuidAttribute("8CF50364-EB6A-4E99-AC9C-7D2EB52BC000")]
	[ProgId("SBD.14.Platform.SharedData.SharedDataService")]
	[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ISBDSharedDataService))]
	public class SharedDataService : ISBDSharedDataService2, ISBDOperationNotify
	{
        /// <summary>
        /// The ProgID registered for a class under HKEY_CLASSES_ROOT\CLSID\{clsid}\ProgID, read as
        /// ole32's ProgIDFromCLSID reads it (there is no ole32 here); empty when none is registered.
        /// </summary>
        private static string ProgIDFromCLSID([In] ref Guid clsid)
        {
            // Guid.ToString() gives the hyphenated form without braces, so braces are added around
            // it. For example, this class's GUID becomes
            // CLSID\{8CF50364-EB6A-4E99-AC9C-7D2EB52BC000}\ProgID, and the key's default value,
            // read with the empty name, is the ProgID.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"CLSID\{" + clsid.ToString().ToUpper() + @"}\ProgID"))
            {
                return key == null ? string.Empty : (key.GetValue("") as string ?? string.Empty);
            }
        }

        #region Constants 

        private const string NAME       = "Shared Data Service";
        public const string TOOLS        = "Tools";
        /// <summary>
        /// Key that SetValue intercepts to switch the dialog layout instead of storing it in the
        /// shared data.
        /// </summary>
        private const string sUseIAUXLayout = "UseIAUXLayout";
        public const string SHOW_CREDENTIALS = "__SBD_ShowCredentials";
        public const string COMMON_OPTIONS = "CommonOptions";
        /// <summary>
        /// Names of optional application attributes that ShowCommonOptionsForm reads to adjust the
        /// dialog; each is applied only when present.
        /// </summary>
        private const string ATTRIB_SHOW_HINTS = "__SBD__ShowHints";
        private const string ATTRIB_ALT_LABEL_REF = "__SBD__AltLabelRef";
        private const string ATTRIB_ALT_ABOUT_TEXT = "__SBD__AltAboutText";
        private const string ATTRIB_SHOW_ACCOUNT_TAB = "__SBD__ShowAccountTab";
        #endregion

        #region Private Variables
        /// <summary>
        /// Static, so every instance shares this scratch buffer for log text.
        /// </summary>
        private static string _strMessage;
        bool _bUseIAUXLayout = false;
        private ISBDServiceSite     _oSite       = null;
		/// <summary>
		/// In-memory copy of the persisted shared data. It is null until Startup deserialises it or
		/// SetValue refreshes it, and GetKeys and GetEnumerator need it set.
		/// </summary>
		private Dictionary<string,object>   _oSharedData = null;
		/// <summary>
		/// Maps a window's Text to its int handle; created on first access through WindowHandles.
		/// </summary>
		Hashtable htWindowHandles;
		
		// The custom tabs registered with the Shared Data Service.
		List<ISBDConfigAddIn> lAddIns;
        #endregion

        #region Properties

        /// <summary>
        /// Null until the options dialog has been shown once; each showing replaces it with a new
        /// list.
        /// </summary>
        public List<ISBDConfigAddIn> AddIns 
        { 
            get 
            {
                return lAddIns; 
            } 
        }

        public Hashtable WindowHandles
        {
            get
            {
                if(htWindowHandles == null)
                {
                    htWindowHandles = new Hashtable();
                }
                return htWindowHandles;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers a window of this process to appear as an extra tab on every later options
        /// dialog. Control.FromHandle gives null for a handle with no WinForms control here, which
        /// is reported as a COMException. A second window with the same Text makes Hashtable.Add
        /// throw ArgumentException.
        /// </summary>
        public void AddPropertiesWindow(int windowHandle)
    {
        Control control =  Control.FromHandle((IntPtr) windowHandle);
        if (control != null)
			{
				WindowHandles.Add(control.Text, windowHandle);
			}
			else
			{
				throw new COMException("Unattachable Window");
			}
		}

        /// <summary>
        /// Opens the dialog with the account tab already selected.
        /// </summary>
        public void ShowOptionsDialog(ISBDApplication oApplication)
        {
            ShowCommonOptionsForm(oApplication, true);
        }

        #region ISBDSharedDataService Members
		
		/// <summary>
		/// Reads through a fresh SharedDataHelper rather than through the _oSharedData cache.
		/// </summary>
		public object GetValue(string strKey)
		{
			SharedDataHelper oSharedData = new SharedDataHelper();

			object oValue = oSharedData.GetValue(strKey);

			return oValue;
		}

		/// <summary>
		/// The layout key expects a boxed bool (otherwise InvalidCastException) and is kept only in
		/// this instance for the next dialog, never persisted. Any other key is written via a
		/// helper whose dictionary then becomes the cache, and Serialise writes that cache out
		/// again. A null key throws on Equals.
		/// </summary>
		public void SetValue(string strKey, ref object oValue)
		{
            if (strKey.Equals(sUseIAUXLayout))
            {
                _bUseIAUXLayout = (bool)oValue;
            }
            else
            {
                SharedDataHelper oSharedData = new SharedDataHelper();

                oSharedData.SetValue(strKey, oValue);

                _oSharedData = oSharedData.SharedData;

                Serialise();
            }
        }

        public string[] GetKeys()
        {
            // Returns a snapshot of the keys, so later SetValue calls do not change the array.
            string[] arrKeys = new string[_oSharedData.Keys.Count];

            _oSharedData.Keys.CopyTo(arrKeys, 0);

            return arrKeys;
        }

        public ISBDAttributes Attributes
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region ISBDService Members

        /// <summary>
        /// Forwards to the site; returns null when no site has been assigned.
        /// </summary>
        public ISBDService GetService(Guid Indentifier)
        {
            ISBDService oService = null;

            if (_oSite != null)
            {
                oService = _oSite.GetService(Indentifier);
            }

            return oService;
        }

        public Guid Identifier
        {
            get
            {
                return SBD_CLSID.CalbeTroPlatform_SharedData_Service;
            }
        }

        public string Name
        {
            get
            {
                return NAME;
            }
        }

        public ISBDServiceSite Site
        {
            get
            {
                return _oSite;
            }
            set
            {
                if (_oSite != value)
                {
                    _oSite = value;
                }
            }
        }

        #endregion

        #region ISBDOperationNotify Members

        /// <summary>
        /// Acts on only two operation types; any other is just bracketed by the nested log begun
        /// here and closed at the end.
        /// </summary>
        public void OnOperationInvoked(SBDOperationType Type, object Source, ISBDAttributes Arguments)
        {
            _strMessage = "CalbeTro.Platform.SharedData.OnOperationInvoked";
            SBDLogger.BeginNestedLogForDeveloper(_strMessage);

            switch (Type)
            {
                case SBDOperationType._sbd_op_InvokeCommand:
                    {
                        ISBDCommand oCommand = Source as ISBDCommand;

                        // Both the common options and the credentials commands open the same
                        // dialog, with the account tab not forced.
                        if (oCommand != null &&
                            (oCommand.Name == COMMON_OPTIONS ||
                            oCommand.Name == SHOW_CREDENTIALS))
                        {
                            _strMessage = "Type == SBDOperationType._sbd_op_InvokeCommand: Common_Options Or Show_Credentials: Call to ShowCommonOptionsForm";
                            SBDLogger.Log(LogLevel.LOG_INFORM, _strMessage);
                            ISBDApplication oApplication = oCommand.Application;
                            this.ShowCommonOptionsForm(oApplication);
                            
                        }
                        
                        break;
                    }

                // Fires each time an application is activated, so RegisterMenuOptions runs
                // repeatedly and must avoid duplicate registration.
                case SBDOperationType._sbd_op_ActivatedApplication:
                    {
                        if (Source is ISBDApplication)
                        {
                            _strMessage = "Type == SBDOperationType._sbd_op_ActivatedApplication: Call to RegisterMenuOptions(oApplication); TOOLS and COMMON_OPTIONS";
                            SBDLogger.Log(LogLevel.LOG_INFORM, _strMessage);

                            ISBDApplication oApplication = Source as ISBDApplication;
                            _strMessage = "Call to RegisterMenuOptions(oApplication); Tools and CommonOptions commands";
                            SBDLogger.Log(LogLevel.LOG_DEVELOPER, _strMessage);
                            this.RegisterMenuOptions(oApplication);
                        }
                        break;
                    }
            }

            _strMessage = "CalbeTro.Platform.SharedData.OnOperationInvoked";
            SBDLogger.EndNestedLogForDeveloper(_strMessage);
        }

		/// <summary>
		/// Each command and option is looked up first and registered only when missing, so repeated
		/// activations leave one Tools entry and one Common Options entry. Commands come before
		/// options because each option is bound to its command. The Common Options option goes
		/// under the Tools option's children, which needs oOptionTools resolved first.
		/// </summary>
		private void RegisterMenuOptions(ISBDApplication oApplication)
		{
			ISBDUserInterfaceService oUI = (ISBDUserInterfaceService) oApplication.GetService(SBD_CLSID.CalbeTroPlatform_UserInterface_Service);
			
			if(oUI != null)
			{
                DesktopUIHelper helper = new DesktopUIHelper();
				ISBDCommand oCmdTools = helper.GetCommand(oUI, SharedDataService.TOOLS);
				
				if(oCmdTools == null)
				{
                    CommandDescriptor desc = new CommandDescriptor(SharedDataService.TOOLS, Resources.ToolsCaption);
					oCmdTools = helper.RegisterCommand(oUI, desc);
				}

				ISBDCommand oCmdCommonOptions = helper.GetCommand(oUI, SharedDataService.COMMON_OPTIONS);
				
				if(oCmdCommonOptions == null)
				{
					CommandDescriptor desc = new CommandDescriptor(SharedDataService.COMMON_OPTIONS, Resources.CommonOptionsTitle);
					oCmdCommonOptions = helper.RegisterCommand(oUI, desc);
				}

                ISBDMenuService oMenuService = (ISBDMenuService)oUI.GetService(SBD_CLSID.CalbeTroPlatform_Menu_Service);
				
				if(oMenuService != null)
				{
                    ISBDOption oOptionTools = helper.GetMenuOption(oUI, SharedDataService.TOOLS);
					if(oOptionTools == null)
					{
						OptionDescriptor desc = new OptionDescriptor(SharedDataService.TOOLS);
						oOptionTools = helper.RegisterOption(oMenuService.Options, oCmdTools, desc);
					}

                    ISBDOption oOptionCommonOptions= helper.GetMenuOption(oUI, SharedDataService.COMMON_OPTIONS);
					if(oOptionCommonOptions == null)
					{
						OptionDescriptor desc = new OptionDescriptor(SharedDataService.COMMON_OPTIONS);
						oOptionCommonOptions = helper.RegisterOption(oOptionTools.Children, oCmdCommonOptions, desc);
					}
				}
			}
		}

		/// <summary>
		/// Subscribes this instance to operation notifications from the UI service. Site must be
		/// set beforehand, or Site.GetService throws NullReferenceException.
		/// </summary>
		public void AddNotify()
		{
            _strMessage = "Add notifications for SharedDataService";
            SBDLogger.Log(LogLevel.LOG_INFORM, _strMessage);
			ISBDUserInterfaceService oUI = (ISBDUserInterfaceService) Site.GetService(SBD_CLSID.CalbeTroPlatform_UserInterface_Service);

			if(oUI != null)
			{
				ISBDSupportsOperationNotify oOperationNotify = oUI as ISBDSupportsOperationNotify;

				if( oOperationNotify != null)
				{
					oOperationNotify.Add(this);
				}
			}

		}

        public void ShowCommonOptionsForm(ISBDApplication oApplication)
        {
            ShowCommonOptionsForm(oApplication, false);
        }

		/// <summary>
		/// Builds and shows the modal options dialog; the form is disposed at the end of the using
		/// block. Tabs come from three sources in this order: registered configuration add-ins, the
		/// mobile add-in, then windows from AddPropertiesWindow.
		/// </summary>
		public void ShowCommonOptionsForm(ISBDApplication oApplication, bool bSetAccountActive)
		{
			_strMessage = "CalbeTro.SharedData.SharedDataService.ShowCommonOptionsForm";
			SBDLogger.BeginNestedLog(_strMessage);

			using (CommonOptionsForm frmCommonOptions = new CommonOptionsForm(this))
			{
                if (_bUseIAUXLayout)
                {
                    frmCommonOptions.SetupIAUXLayout();
                }

                // Becomes true only when every lookup down to the update facade succeeds and the
                // application's Name is among its registered applications.
                bool showSoftwareUpdatesTab = false;

                ISBDService oUIService = oApplication.GetService(SBD_CLSID.CalbeTroPlatform_UserInterface_Service);
                if (oUIService != null)
                {
                    ISBDService oSoftwareUpdateService = oUIService.GetService(SBD_CLSID.CalbeTroPlatform_SoftwareUpdate_Service);
                    if (oSoftwareUpdateService != null)
                    {
                        CalbeTro.Platform.Installation.SoftwareUpdates.Common.ISoftwareUpdateService sftUpdSvc =
                            oSoftwareUpdateService as
                            CalbeTro.Platform.Installation.SoftwareUpdates.Common.ISoftwareUpdateService;
                        if (sftUpdSvc != null)
                        {
                            CalbeTro.Platform.Installation.SoftwareUpdates.Common.ISoftwareUpdateFacade facade = sftUpdSvc.Facade;
                            if (facade != null)
                            {
                                showSoftwareUpdatesTab = facade.Settings.RegisteredApplications.ContainsKey(oApplication.Name);
                            }
                        }
                    }

                }



                frmCommonOptions.StartPosition = FormStartPosition.CenterParent;

                frmCommonOptions.ShowSoftwareUpdatesTab = showSoftwareUpdatesTab;

                // Hides the account tab for the en-IE culture. A supplied ATTRIB_SHOW_ACCOUNT_TAB
                // attribute is applied later and overrides this either way.
                if (Thread.CurrentThread.CurrentCulture.Name == "en-IE")
                {
                    frmCommonOptions.ShowSageAccountTab = false;
                }

                //Load all the software plugins
                CConfigurationAddInRegistration oAddIns =
                Loader.CreateObjectFromProgID<
                  CConfigurationAddInRegistration>("SBD.14.Platform.ConfigurationAddInRegistration");

                // Rebuilt each time so only add-ins loaded for this dialog are listed. An add-in
                // is added to lAddIns together with its tab, keeping the two in step.
                lAddIns = new List<ISBDConfigAddIn>();

                // iterate through the Add-ins
                for (int itrCount = 0; itrCount < oAddIns.Count; itrCount++)
                {
                    // Create objects from all add-ins
                    CConfigurationAddIn oAddIn = oAddIns[itrCount];

                    if (oAddIn != null)
                    {
                        // get the ProgID for the add in 
                        string sProgID = oAddIn.ProgID;
                        // if the ProgID is empty we cannot create this class
                        if (sProgID != String.Empty)
                        {

                            // An unregistered ProgID throws inside the try and the failure is only
                            // logged.
                            Type objType = null;
                            try
                            {
                                // create the class form the ProgID
                                object oConfigObject = Loader.CreateObjectFromProgID<object>(sProgID);
                                // Taken before the checks so the catch block can log the type if a
                                // later step throws.
                                objType = oConfigObject.GetType();

                                // if the instance of the object was created from the ProgID 
                                // then add it to the list of add-ins
                                if (oConfigObject != null)
                                {
                                    // cast this to an add-in
                                    if (oConfigObject is ISBDConfigAddIn)
                                    {
                                        ISBDConfigAddIn oConfigAddIn = (ISBDConfigAddIn)oConfigObject;
                                        // An add-in gets a tab only when it is enabled and its
                                        // Handle maps to a WinForms control in this process;
                                        // otherwise it is left out of lAddIns as well.
                                        if (oConfigAddIn != null && oConfigAddIn.Enabled)
                                        {
                                            // Get a handle to the addin control

                                            Control addInControl = Control.FromHandle((IntPtr)oConfigAddIn.Handle);
                                            if (addInControl != null)
                                            {
                                                lAddIns.Add(oConfigAddIn);
                                                AddTabPage(frmCommonOptions, addInControl);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // A failing add-in is logged and skipped; the loop continues with
                                // the rest.
                                SBDLogger.Log(LogLevel.LOG_CRITICAL, "Exception during SharedDataService Addin creation!");
                                //Try to do better than handing the exception to the user - we are a black box at this point
                                SBDLogger.Log(LogLevel.LOG_CRITICAL, "Addin = " + sProgID);
                                if (objType != null)
                                {
                                    SBDLogger.Log(LogLevel.LOG_CRITICAL, "Creating Addin Type " + objType.ToString());
                                }
                                SBDLogger.Log(LogLevel.LOG_CRITICAL, e.Message);
                            }
                        }
                    }
                }

                // The form saves every add-in in the list, the Mobile add-in added below too.
                frmCommonOptions.AddIns = lAddIns;

                // Only applications whose registered ProgID matches are offered the mobile tab.
                if (DoesApplicationSupportMobile(oApplication))
                {
                    // Any failure here is logged and the dialog still opens. This includes
                    // MobileConfigAddInTypeException when neither assembly provides the add-in.
                    try
                    {
                        ISBDConfigAddIn mobileConfigInstance = MobileConfigAddInLoader.Load();

                        if (mobileConfigInstance.Enabled)
                        {
                            Control addInControl = Control.FromHandle((IntPtr)mobileConfigInstance.Handle);
                            if (addInControl != null)
                            {
                                lAddIns.Add(mobileConfigInstance);
                                AddTabPage(frmCommonOptions, addInControl);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        SBDLogger.Log(LogLevel.LOG_CRITICAL, "Problem loading Mobile Config Add In:" + ex.ToString());
                    }

                }


                // Addin Dynamic windows are registered via AddPropertiesWindow
                List<Control> hostedWindows = new List<Control>();
                // The stored value is unboxed as int, as AddPropertiesWindow stored it. An
                // exception is shown to the user and ends the loop, so the remaining windows are
                // skipped.
                try
                {
                    foreach (DictionaryEntry de in WindowHandles)
                    {
                        Control control = Control.FromHandle(new IntPtr((int)de.Value));
                        if (control != null)
                        {
                            AddTabPage(frmCommonOptions, control);
                            hostedWindows.Add(control);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

                // Attributes are applied after the defaults above, so they take precedence. The
                // two bool attributes must be boxed bools, or the cast throws out of this method.
                ISBDAttributes oArguments = oApplication.Attributes;

                _strMessage = "Form Attributes taken from the Collection of Application attributes (if specified)";
                SBDLogger.Log(LogLevel.LOG_INFORM, _strMessage);

                // Assign the CommonOptions form the application attributes
                if (oArguments != null)
                {

                    // only assign if the attribute has been supplied
                    object attribShowHints = oArguments[ATTRIB_SHOW_HINTS];
                    if (attribShowHints != null)
                    {
                        frmCommonOptions.ShowSageAccountTabHyperlinks = (bool)attribShowHints;
                    }

                    object attribAltAccountText = oArguments[ATTRIB_ALT_ABOUT_TEXT];
                    if (attribAltAccountText != null)
                    {
                        frmCommonOptions.SetAlternativeAboutSageAccountTest = attribAltAccountText.ToString();
                    }

                    object attribAltLabelRef = oArguments[ATTRIB_ALT_LABEL_REF];
                    if (attribAltLabelRef != null)
                    {
                        frmCommonOptions.SetAlternativeAccountReferenceLabel = attribAltLabelRef.ToString();
                    }
                    object attribShowAccounTab = oArguments[ATTRIB_SHOW_ACCOUNT_TAB];
                    if (attribShowAccounTab != null)
                    {
                        frmCommonOptions.ShowSageAccountTab = (bool)attribShowAccounTab;
                    }
                }

                frmCommonOptions.HelpFilePath = HelpFileHelper.GetHelpFilePath(oApplication);

                if (bSetAccountActive)
                {
                    frmCommonOptions.ActivateAccountTab();
                }

                // Blocks until the user closes the dialog.
                frmCommonOptions.ShowDialog();

                // Detach registered windows so disposing the form does not destroy them.
                foreach (Control hosted in hostedWindows)
                {
                    hosted.Parent = null;
                }

            }
			
			_strMessage = "CalbeTro.SharedData.SharedDataService.ShowCommonOptionsForm";
			SBDLogger.EndNestedLog(_strMessage);
		}

        /// <summary>
        /// A null application throws ArgumentException. The application's Identifier is looked up
        /// as a CLSID in the registry, and its ProgID is matched with case-sensitive ordinal
        /// Contains. A ProgID containing ".Line50." gives true, while an unregistered CLSID yields
        /// an empty string and false.
        /// </summary>
        private bool DoesApplicationSupportMobile(ISBDApplication application)
        {
            if(application == null)
            {
                throw new ArgumentException();
            }

            bool doesIt = false;
            Guid applicationId = application.Identifier;
            if (ProgIDFromCLSID(ref applicationId).Contains(".Line50.") ||
                ProgIDFromCLSID(ref applicationId).Contains(".TestApp.App.1"))
            {
                doesIt = true;
            }

            return doesIt;

        }

		/// <summary>
		/// A TabPage control is added as it is. Any other control is wrapped in a new page
		/// captioned with its Text and placed at the page's top-left corner.
		/// </summary>
		protected void AddTabPage(CommonOptionsForm form, Control control)
		{
			TabPage oTabPage = control as TabPage;

			if(oTabPage == null)
			{
				oTabPage = new TabPage();
				oTabPage.Controls.Add(control);
				oTabPage.Text = control.Text;
				control.Top = 0;
				control.Left = 0;
				
				//If the control is a form we need to reset it to the top level
				Form oForm = control as Form;
				if(oForm != null)
				{		
					oForm.TopLevel = false;
					oForm.Show();	
				}
			}
			form.AddTabPage(oTabPage);
		}

        /// <summary>
        /// Counterpart of AddNotify. A missing UI service makes the as-cast null, so nothing is
        /// removed, but a null Site throws.
        /// </summary>
        public void RemoveNotify()
        {
            ISBDUserInterfaceService oUI = (ISBDUserInterfaceService)Site.GetService(SBD_CLSID.CalbeTroPlatform_UserInterface_Service);

            ISBDSupportsOperationNotify oOperationNotify = oUI as ISBDSupportsOperationNotify;

            if (oOperationNotify != null)
            {
                oOperationNotify.Remove(this);
            }
        }

		/// <summary>
		/// Deserialise fills the cache that GetKeys and GetEnumerator read, before notifications
		/// are subscribed.
		/// </summary>
		public void Startup()
		{
			Deserialise();
			
			AddNotify();
		}

		/// <summary>
		/// Only unsubscribes; shared data is not written here because SetValue already persists
		/// each change.
		/// </summary>
		public void Shutdown()
		{
			RemoveNotify();
		}

		/// <summary>
		/// Replaces the cache with the dictionary a fresh SharedDataHelper exposes.
		/// </summary>
		private void Deserialise()
		{
			SharedDataHelper oSharedData = new SharedDataHelper();

			_oSharedData = oSharedData.SharedData;
		}

		/// <summary>
		/// Hands the cache to a new helper and writes it out; called after each SetValue.
		/// </summary>
		private void Serialise()
		{
			SharedDataHelper oSharedData = new SharedDataHelper();

			oSharedData.SharedData = _oSharedData;

			oSharedData.Serialise();
		}

		/// <summary>
		/// Enumerates the cached dictionary's key/value pairs; throws if the cache is still null.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _oSharedData.GetEnumerator();
		}
        #endregion
        #endregion
    }
}
