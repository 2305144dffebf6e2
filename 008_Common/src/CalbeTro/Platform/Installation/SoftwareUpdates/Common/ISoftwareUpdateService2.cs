using CalbeTroPlatformInterfaces;
using System;
using System.Runtime.InteropServices;

/// \defgroup ISoftwareUpdateService2 ISoftwareUpdateService2
/// \ingroup SBD_Enterprise_SDKReference_Platform_API_ComponentsServices
/// 
/// \{
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    #region ISoftwareUpdateService2
    /// <summary>
    /// Derives from ISoftwareUpdateService, so the members declared here come after the base
    /// members in the COM layout; reordering them breaks clients that were built earlier.
    /// </summary>
    [ComVisible(true)]
    [Guid("5FBDC09C-8349-4462-8C25-A14195BE301C")]
    public interface ISoftwareUpdateService2 : ISoftwareUpdateService
    {
        /// <summary>
        /// Get software update schedule 
        /// </summary>
        int Count { get; }
        /// <summary>
        /// Get/Set software update schedule 
        /// </summary>
        int Period { get; set; }
        /// <summary>
        /// Set software update schedule 
        /// </summary>
        DateTime From { set; }
        /// <summary>
        /// Update cached feed for all products
        /// </summary>
        void ManualUpdateFeeds();
       /// <summary>
       /// Whether or not to allow the update task to run automatically.
       /// Defaults to 'true'
       /// </summary>
        bool AllowUpdate { get; set; }

        /// <summary>
        /// Returns one cached product feed as a key and value pair, for COM clients that cannot use
        /// a generic list.
        /// </summary>
        IProductFeedPair GetAtIndex(int index);
    }
    #endregion
}
/// \}
