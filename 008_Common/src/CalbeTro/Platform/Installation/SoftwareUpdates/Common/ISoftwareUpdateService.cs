using CalbeTro.Platform.Common;
using CalbeTroPlatformInterfaces;
using System;
using System.Runtime.InteropServices;

/// \defgroup ISoftwareUpdateService ISoftwareUpdateService
/// \ingroup SBD_Enterprise_SDKReference_Platform_API_ComponentsServices
/// 
/// The Software Update Service is used to determine if there are any software updates 
/// available through a Software Update repository.The ISoftwareUpdateService interface is the starting point for the SBD software update process. 
/// The service provides functionality to retrieve a reported update, as well as the ability to download, install, and verify the updates.
/// \{
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    /// <summary>
    /// Provides methods to support the installation and updating of SBD Client Software
    /// </summary>
    #region ISoftwareUpdateService
    [ComVisible(true)]
    [Guid("4131E457-045B-491E-8B38-546C5EF367E3")]
    public interface ISoftwareUpdateService : ISBDService, ISBDComponent, ISBDServiceProvider
    {
        /// <summary>
        /// Get the SoftwareUpdateFacade
        /// </summary>
        ISoftwareUpdateFacade Facade
        {
            // Exposes the facade to COM through the service; the facade interface itself is not
            // COM-visible.
            get;
            set;
        }

        /// <summary>
        /// Checks the repository for software updates and displays a dialog if software updates are found.
        /// </summary>
        /// <param name="oApplication">The ISBDApplication invoking this method.</param>
        void ShowCheckForUpdates(ISBDApplication oApplication);

        /// <summary>
        /// Validate if the update should be installed
        /// </summary>
        /// <param name="strDataPath">data path of the application</param>
        /// <param name="strCurrentVersion">application version to be installed</param>
        /// <returns>validation successful (true)= false</returns>
        bool IsVersionValid(string strDataPath, string strCurrentVersion);

        /// <summary>
        /// Register attributes
        /// </summary>
        /// <param name="oApplication">the ISBDApplication invoking this method</param>
        /// <param name="oAttributes">a list of key value pairs that contain the registration details/></param>
        void RegisterAttributes(ISBDApplication oApplication, ISBDAttributes2 oAttributes);

        /// <summary>
        /// Close Desktop application
        /// </summary>
        /// <param name="oApplication">ISBDApplication invoking this method</param>
        void CloseDesktop(ISBDApplication oApplication);

    }
    #endregion
}
/// \}
