
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using CalbeTro.Platform.DotNet;

namespace CalbeTro.Platform.InProductDiscovery
{
	/// <summary>
	/// Service which implements the <see cref="IInProductDiscoveryService"/>
	/// interface and provides methods to show the In-Product Discovery page.
	/// </summary>
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable",
            Justification = "Class implements 'IInProductDiscoveryService' interface.")]
	[ComVisible(true)]
	[Guid("59C2362B-C80A-4BF6-8D67-6E5356221806")]
	[ProgId("SBD.14.Platform.InProductDiscovery.InProductDiscoveryService")]
    public partial class InProductDiscoveryService : IInProductDiscoveryService, CalbeTroPlatformInterfaces.ISBDOperationNotify
	{
		#region - Private Members -

		/// <summary>
		/// Name of the In-Product Discovery service.
		/// </summary>
		private const string SERVICE_NAME = "In-Product Discovery Service";
        /// <summary>
        /// Default UK URI template set if property map contains no URI.
        /// </summary>
        private const string DEFAULT_URI_TEMPLATE_UK = "https://shop.uk.example/inproduct/{0}.aspx";
        /// <summary>
        /// Default IE URI template set if property map contains no URI.
        /// </summary>
        private const string DEFAULT_URI_TEMPLATE_IE = "https://shop.ie.example/inproduct/{0}.aspx";
        /// <summary>
        /// Name of the property which contains the custom URI template.
        /// </summary>
        private const string PROPERTY_CUSTOM_URI = "ipduri";
        /// <summary>
        /// Name of the property which contains the product name.
        /// </summary>
        private const string PROPERTY_PRODUCT = "productname";
        /// <summary>
        /// Name of the property which contains the product version.
        /// </summary>
        private const string PROPERTY_VERSION = "versionid";
        /// <summary>
        /// Name of the property which contains the product locale.
        /// </summary>
        private const string PROPERTY_LOCALE = "locale";
        /// <summary>
        /// Services site provided by the loader framework.
        /// </summary>
        private CalbeTroPlatformInterfaces.ISBDServiceSite _site = null;
        /// <summary>
        /// User interface service.
        /// </summary>
        private CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService _uiService = null;
        /// <summary>
        /// List of ISBDAttributes.
        /// </summary>
        private Dictionary<string, string> _appAttributes = new Dictionary<string, string>();
        /// <summary>
        /// Default list of Controllers.
        /// </summary>
        private Dictionary<string, IWebContentController> _defaultControllers = null;
        /// <summary>
        /// List of Controllers.
        /// </summary>
        private Dictionary<string, IWebContentController> _controllers = null;

        #endregion

        #region IInProductDiscoveryService

        /// <summary>
        /// Initializes a new instance of the <see cref="InProductDiscoveryService"/> class.
        /// </summary>
        public InProductDiscoveryService()
		{
		}

		#endregion

		#region - ISBDService -

		/// <summary>
		/// Gets or sets the SBD services site.
		/// </summary>
		/// <value>The SBD services site.</value>
		public CalbeTroPlatformInterfaces.ISBDServiceSite Site
		{
			get
			{
                return _site;
			}
			set
			{
                if (_site != value)
                {
                    _site = value;
                }
			}
		}

		#endregion

		#region - ISBDComponent -

		/// <summary>
		/// Gets the identifier of the service.
		/// </summary>
		/// <value>The identifier of the service.</value>
        public Guid Identifier
		{
			get
			{
                return MelvoMex.SBD_CLSID.CalbeTroPlatform_InProductDiscovery_Service;
			}
		}

        /// <summary>
        /// Gets the attributes for the service.
        /// </summary>
        public CalbeTroPlatformInterfaces.ISBDAttributes Attributes
		{
			get 
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the name of the service.
		/// </summary>
		/// <value>The name of the service.</value>
        public string Name
		{
			get
			{
				return SERVICE_NAME;
			}
		}

		/// <summary>
		/// Indicates that the loader has finished its startup procedure.
		/// </summary>
        public void Startup()
        {
            // Site must be set by now. The service listens for operations only if the UI service
            // supports that.
            var uiService = GetUIService();
            var operationNotify = uiService as CalbeTroPlatformInterfaces.ISBDSupportsOperationNotify;
            if (operationNotify != null)
            {
                operationNotify.Add(this);
            }

            // Startup must run before controllers are registered, since it creates both
            // dictionaries. _controllers is a copy, so registrations never alter the defaults.
            _defaultControllers = new Dictionary<string, IWebContentController>();
            _controllers = new Dictionary<string, IWebContentController>(_defaultControllers);
        }

		/// <summary>
		/// Indicates that the loader is going down.
		/// </summary>
        public void Shutdown()
        {
            var uiService = GetUIService();
            var operationNotify = uiService as CalbeTroPlatformInterfaces.ISBDSupportsOperationNotify;
            if (operationNotify != null)
            {
                operationNotify.Remove(this);
            }
        }

		#endregion

		#region - ISBDServiceProvider -

		/// <summary>
		/// Retrieves the SBD service identified by the specified CLSID.
		/// </summary>
		/// <param name="indentifier">SBD service identifier (CLSID).</param>
		/// <returns>Returns the requested SBD service.</returns>
        public CalbeTroPlatformInterfaces.ISBDService GetService(Guid indentifier)
		{
            // Site must be set before any lookup.
            return _site.GetService(indentifier);
		}

		#endregion

        #region - ISBDOperationNotify -

        /// <summary>
        /// Operation notifications are received but none is acted on.
        /// </summary>
        public void OnOperationInvoked(CalbeTroPlatformInterfaces.DALRONOOperationType opType, object source, CalbeTroPlatformInterfaces.ISBDAttributes arguments)
        {
        }

        #endregion

        #region - IInProductDiscoveryaService -

        /// <summary>
        /// A null set keeps the earlier attributes; otherwise all are replaced. Keys are
        /// lower-cased to match the lower-case property names, so two keys that differ only in case
        /// make Add throw ArgumentException.
        /// </summary>
        public void RegisterAttributes(CalbeTroPlatformInterfaces.ISBDAttributes2 attributes)
        {
            if (attributes != null)
            {
                // Clear any existing attributes.
                _appAttributes.Clear();

                // Loop through keys in ISBDAttributes.
                foreach (string key in attributes.Keys)
                {
                    object attribute = attributes[key];

                    // Convert attribute value to string and add to attributes member.
                    _appAttributes.Add(key.ToLower(), attribute.ToString());
                }
            }
        }

        /// <summary>
        /// Blank names and null controllers are ignored, and an existing name is overwritten.
        /// Script looks names up with a "Controller" suffix, so "Basket" from the page needs
        /// "BasketController" here. Open forms hold this same dictionary, so changes reach a page
        /// that is already shown.
        /// </summary>
        public void RegisterController(string controllerName, IWebContentController controller)
        {
            if (!string.IsNullOrWhiteSpace(controllerName) && controller != null)
            {
                // Register controller against specified name.
                _controllers[controllerName] = controller;
            }
        }

        /// <summary>
        /// Unregister the controller with the specified name.
        /// </summary>
        /// <param name="controllerName">The name of the controller that will be unregistered.</param>
        public void UnregisterController(string controllerName)
        {
            // A default controller with the same name is put back, but only when a controller was
            // actually removed.
            if (!string.IsNullOrWhiteSpace(controllerName))
            {
                // Remove controller.
                if (_controllers.Remove(controllerName))
                {
                    // Check for default with name.
                    if (_defaultControllers.ContainsKey(controllerName))
                    {
                        // Automatically register default handler.
                        _controllers.Add(controllerName, _defaultControllers[controllerName]);
                    }
                }
            }
        }

        /// <summary>
        /// This method shows the In-Product Discovery page.
        /// </summary>
        public void ShowIPDPage(bool refreshExisting)
        {
            CalbeTroPlatformUIInterfaces.ISBDWindow window;
            CalbeTroPlatformUIInterfaces.ISBDWindowManagerService windowMgr;
            MainForm ipdForm = this.FindIPDWindow(out window, out windowMgr);

			// Nothing is shown when no window manager is available.
			if (windowMgr != null)
			{
				if (ipdForm == null)
				{
                    var url = this.BuildURI();
                    
                    // A null address means BuildURI failed, and no window is created.
                    if (url != null)
                    { 
					    // The form receives the live controller dictionary, not a copy.
					    ipdForm = new MainForm(_controllers, url);
					    
					    window = new CalbeTro.Platform.DotNet.WindowWrapper(windowMgr, ipdForm);
					    object winRefNum = null;        

					    windowMgr.Windows.Add(window, CalbeTroPlatformUIInterfaces.DALRONOWindowType.SBDW_VIEW, ref winRefNum); 
				    }  
				}
				else
				{
                    // Refresh IPD content when required.
                    if (refreshExisting)
                    {
                        ipdForm.Refresh(_controllers);
                    }

					// An open window is brought forward whether or not it was refreshed.
					windowMgr.ActiveWindow = window;
				}
			}
        }

        #endregion

        #region - Private Methods -

        /// <summary>
        /// Builds the URI for the IPD page based on registered attributes (DBKeycodes).
        /// </summary>
        /// <returns>a .NET URI value.</returns>
        private Uri BuildURI()
        {
            // Any exception, such as a malformed custom URI, yields null, and ShowIPDPage then
            // opens nothing.
            Uri uri = null;

            try
            {
                // Check for custom full URI in app attributes.
                string customURI = null;
                // A custom URI is used as given, and locale, product and version are then ignored.
                if (_appAttributes.TryGetValue(PROPERTY_CUSTOM_URI, out customURI))
                {
                    // Use the custom URI.
                    uri = new Uri(customURI);
                }
                else
                {
                    // Check for IE locale first.
                    string uriTemplate = DEFAULT_URI_TEMPLATE_UK;

                    string locale = null;
                    if (_appAttributes.TryGetValue(PROPERTY_LOCALE, out locale))
                    {
                        // The comparison ignores case. Any other or missing locale keeps the UK
                        // template.
                        if (locale.ToUpper() == "EN-IE")
                        {
                            // Use Ireland specific template.
                            uriTemplate = DEFAULT_URI_TEMPLATE_IE;
                        }
                    }

                    // Get product name if found (will be empty string if not present).
                    string productName = null;
                    if (!_appAttributes.TryGetValue(PROPERTY_PRODUCT, out productName))
                    {
                        productName = string.Empty;
                    }

                    System.UriBuilder builder = new System.UriBuilder(string.Format(uriTemplate, productName));

                    // Append version to the query if it exists as an attribute.
                    string version = null;
                    // For example, version "27" gives "?versionid=27", since the default templates
                    // carry no query.
                    if (_appAttributes.TryGetValue(PROPERTY_VERSION, out version))
                    {
                        string query = String.Format("{0}={1}", PROPERTY_VERSION, version);

                        // The Query getter returns a leading '?' and the setter adds one, so
                        // Substring(1) avoids "??". Length > 1 means a real query exists. For
                        // example, "?a=1" becomes "a=1&versionid=27".
                        if (builder.Query != null && builder.Query.Length > 1)
                            builder.Query = String.Format("{0}&{1}", builder.Query.Substring(1), query);
                        else
                            builder.Query = query;
                    }

                    // Build URI.
                    uri = builder.Uri;
                }
            }
            catch (Exception)
            {
                uri = null;
            }

            return uri;
        }

		#endregion

        #region - Helpers -

		/// <summary>
        /// This method returns the user interface service of the SBD platform.
        /// </summary>
        /// <returns>The user interface service of the SBD platform.</returns>
        private CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService GetUIService()
        {
            // The UI service is fetched once and cached. The direct cast throws
            // InvalidCastException if the site returns another type.
            if (this._uiService == null)
            {
                this._uiService = (CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService)this.Site.GetService(
                    MelvoMex.SBD_CLSID.CalbeTroPlatform_UserInterface_Service);
            }
            return this._uiService;
        }

        #endregion
    }
}
