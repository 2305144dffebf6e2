using CalbeTroPlatformInterfaces;
using System;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{

    #region ISoftwareUpdateTransferDetails
    /// <summary>
    /// Numbering starts at 0 with Downloaded; values are stored or serialized as ints, so
    /// reordering or inserting members changes what saved data means.
    /// </summary>
    [Serializable]
    public enum SoftwareUpdateInstallationState : int
    {
        Downloaded = 0,
        Installing,
        Installed,
        Failed
    };

    /// <summary>
    /// Flags that determine the state of the download of a particular dataset.
    /// </summary>
    [Serializable]
    public enum SoftwareUpdateTransferState : int
    {
        /// <summary>
        /// Waiting is 0, which is also the default value of an unset field of this type.
        /// </summary>
        Waiting = 0,
        Downloading,
        Downloaded,
        Failed
    };
    #endregion

    /// <summary>
    /// No explicit values are given, so Startup is 0 and is also the default; appending members
    /// keeps existing numbers, but inserting them does not.
    /// </summary>
    [Serializable]
    public enum ApplicationCheckpoint : int
    {
        Startup,
        Shutdown,
        WhenAvailable
    };

    /// <summary>
    /// Software Update check type
    /// </summary>
    public enum CheckForUpdatesType : int
    {
        /// <summary>
        /// Downloading software updates
        /// </summary>
        CheckUpdates,
        /// <summary>
        /// Sending stastics 
        /// </summary>
        PingVersion,
        /// <summary>
        /// Updating cached feed
        /// </summary>
        PingInfo,
        // The names the update service and its window use for the same checks.
        SoftwareUpdates = CheckUpdates,
        CheckForUpdatesType_Download = CheckUpdates,
        SoftwareAndProductInfoUpdates = PingVersion,
        ProductFeeds = PingInfo
    };
}
