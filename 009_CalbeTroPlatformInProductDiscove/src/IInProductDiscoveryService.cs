/*
 * Declares the COM-visible service contract: callers register app attributes and named page
 * controllers, then show the discovery page, whose address the implementation builds from those
 * attributes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
namespace CalbeTro.Platform.InProductDiscovery
{
	/// <summary>
	/// In-Product Discovery facility Interface.
	/// </summary>
	[ComVisible(true)]
	[Guid("AEF99591-1B59-423D-A0F7-AE7C2A883DC1")]
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable", Justification = "COM methods")]
    public interface IInProductDiscoveryService : CalbeTroPlatformInterfaces.ISBDService, CalbeTroPlatformInterfaces.ISBDComponent, CalbeTroPlatformInterfaces.ISBDServiceProvider
	{
        void RegisterAttributes(CalbeTroPlatformInterfaces.ISBDAttributes2 attributes);
        void RegisterController(string controllerName, IWebContentController controller);
        void UnregisterController(string controllerName);
        /// <summary>
        /// If the page window already exists, true reloads it before activating it; a newly created
        /// window ignores the flag.
        /// </summary>
        void ShowIPDPage(bool refreshExisting);
	}
}
