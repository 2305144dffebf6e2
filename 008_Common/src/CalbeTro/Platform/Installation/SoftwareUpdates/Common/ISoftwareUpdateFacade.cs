using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using CalbeTro.Platform.Common;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    #region Delegate
    /// <summary>
    /// Delegate for a SoftwareUpdate.
    /// </summary>
    /// <param name="oSender">Object raising the event.</param>
    /// <param name="oArgs">Event arguments.</param>
    public delegate void SoftwareUpdateDownloadedHandler(object oSender, SoftwareUpdateDownloadedEventArgs oArgs);

    /// <summary>
    /// Delegate for a SoftwareUpdate transfer error.
    /// </summary>
    /// <param name="oSender">Object raising the event.</param>
    /// <param name="oArgs">Event arguments.</param>
    public delegate void SoftwareUpdateTransferErrorHandler(object oSender, SoftwareUpdateTransferErrorEventArgs oArgs);
    #endregion

    /// <summary>
    /// ISoftwareUpdateFacade provides the base set functionality for checking, transfering and installing software updates
    /// </summary>
    #region ISoftwareUpdateFacade
    public interface ISoftwareUpdateFacade
    {
        #region Events
        /// <summary>
        /// Event raised when a software updates are transferred successfully.
        /// </summary>
        event SoftwareUpdateDownloadedHandler SoftwareUpdatesTransferred;

        /// <summary>
        /// Event raised when a software update fails during transfer.
        /// </summary>
        event SoftwareUpdateTransferErrorHandler SoftwareUpdatesTransferError;
        #endregion

        #region Properties
        /// <summary>
        ///  Get or sets the Software Update Service Settings instance.
        /// </summary>
        ISoftwareUpdateServiceSettings Settings { get; set; }

        /// <summary>
        /// Returns the list of software updates that have been transfered during the last check.
        /// </summary>
        Dictionary<Guid, ISoftwareUpdateTicket> SoftwareUpdateTickets
        {
            // Keyed by ticket ID, so one ticket occupies one entry and a duplicate ID replaces the
            // earlier one.
            get;
            set;
        }

        /// <summary>
        /// Returns the list of software updates that are to be downloaded/installed during the most recent software update transfer.
        /// </summary>
        List<Guid> SoftwareUpdatesToDownload
        {
            // Holds ticket IDs that are expected to match keys in SoftwareUpdateTickets.
            get;
            set;
        }

        /// <summary>
        /// Returns the list of software updates that are to be downloaded/installed during the most recent software update transfer.
        /// </summary>
        List<Guid> SoftwareUpdatesToInstall
        {
            // Holds ticket IDs like SoftwareUpdatesToDownload, and may differ from it once
            // downloads fail or validation rejects an update.
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Returns the Web Proxy used for communications with the repository.
        /// </summary>
        IWebProxy GetWebProxy();
        /// <summary>
        /// Checks the repository for reported software updates.
        /// </summary>
        /// <param name="bForegroundDownload">Flag defining whether or not the transfer should be done as a foreground or background operation.</param>
        /// <param name="type">Type of check:
        /// - CheckUpdates
        /// - PingVersion
        /// - PingInfo
        /// </param>
        /// <returns>List of software updates transfered.</returns>
        List<ISoftwareUpdateTicket> CheckForSoftwareUpdates(bool bForegroundDownload, CheckForUpdatesType type = CheckForUpdatesType.CheckUpdates);
        /// <summary>
        /// Determines whether there are any software updates that require a transfer to take place.
        /// This is used to determine whether the TransferSoftwareUpdates func should be invoked.
        /// </summary>
        /// <returns>True if there are updates to be downloaded.</returns>
        bool CanTransferSoftwareUpdates();
        /// <summary>
        /// Determines whether this service is currently transferring software updates or not.
        /// </summary>
        /// <returns>True if currently transferring software updates, false otherwise.</returns>
        bool IsTransferingSoftwareUpdates();
        /// <summary>
        /// Transfer the previously reported software updates from a repository.
        /// Note: this method should be used from the Shell!
        /// </summary>
        void StartTransferringSoftwareUpdates();
        /// <summary>
        /// Transfer the previously reported software updates from a repository.
        /// Note: this method should NOT be used from the Shell!
        /// 
        /// The parameters passed in here are not used. This function
        /// signature is used to make it compatible with the backgroundWorker.DoWork
        /// events.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        /// <returns>List of software updates that have been transferred.</returns>
        List<ISoftwareUpdateTicket> TransferSoftwareUpdates(object sender, DoWorkEventArgs e);
        /// <summary>
        /// Review software downloads that are 'after notification'.
        /// </summary>
        /// <returns>True if not auto-installing and if there are software updates to be reviewed.</returns>
        bool ReviewSoftwareUpdates();
        /// <summary>
        /// Cancels software update transfers if software updates are being transfered.
        /// </summary>
        void CancelSoftwareUpdateTransers();
        /// <summary>
        /// Determines whether there are any software updates that require validting.
        /// This is used to determine whether the ValidateSoftwareUpdates func should be invoked.
        /// </summary>
        /// <returns>True if there are updates to be validated.</returns>
        bool CanValidateSoftwareUpdates();
        /// <summary>
        /// Validates all trasnfered software updates.
        /// </summary>
        /// <returns>True if successfull, false otherwise.</returns>
        /// <param name="oFailedSoftwareUpdateTicket">Place holder for the software update ticket that failed verification.</param>
        bool ValidateSoftwareUpdates(out ISoftwareUpdateTicket oFailedSoftwareUpdateTicket);
        /// <summary>
        /// Validates the specified Software Update
        /// </summary>
        /// <param name="oSoftwareUpdateTicket"></param>
        /// <returns>True if available otherwise false</returns>
        bool ValidateSoftwareUpdate(ISoftwareUpdateTicket oSoftwareUpdateTicket);
        /// <summary>
        /// Determines whether there are any software updates that are to be installed.
        /// This is used to determine whether the InstallSoftwareUpdates func should be invoked.
        /// </summary>
        /// <returns>True if there are updates to be installed.</returns>
        bool CanInstallSoftwareUpdates();
        /// <summary>
        /// Install all reported software updates.
        /// Do not call this method directly!
        /// It should only be called by a backgroundworker's DoWork event.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        int InstallSoftwareUpdates(object sender, DoWorkEventArgs e);
        /// <summary>
        /// Gets the detailed information on a download based on its ID.
        /// </summary>
        /// <param name="oTransferID">ID of the transfer to query.</param>
        /// <returns>ISoftwareUpdateTransferDetails that represent the transfers current state.</returns>
        ISoftwareUpdateTransferDetails GetSoftwareUpdateTransferDetails(Guid oTransferID);
        /// <summary>
        /// Clean any outstanding SoftwareUpdate tickets.
        /// </summary>
        void CleanUpSoftwareUpdateTickets();
        /// <summary>
        /// Determines whether or not the current process needs to be exited.
        /// </summary>
        bool RestartRequired
        {
            // When an implementation sets this to true, the host process is expected to exit so
            // the installed update can take effect.
            get;
            set;
        }
        /// <summary>
        /// Pairs with ClearSDKLogMsg: the text collects until it is cleared.
        /// </summary>
        string GetSDKLogMsg();
        void ClearSDKLogMsg();
        /// <summary>
        /// Only feeds from dtFrom onward are asked for; the results are read back through
        /// GetCachedFeeds.
        /// </summary>
        void CheckForFeeds(DateTime dtFrom);
        /// <summary>
        /// A list of pairs rather than a dictionary, so it can hold repeated keys.
        /// </summary>
        List<KeyValuePair<string, string>> GetCachedFeeds();
        string GetCurrentProductVersion(string strProductID);
        string GetReportedProductVersion(string strProductID);
        /// <summary>
        /// Takes only the product ID, so the version recorded is worked out by the implementation,
        /// not passed in.
        /// </summary>
        void SetReportedProductVersion(string strProductID);
        void SetUpdateFrequencyOverride(string strProductID);
        /// <summary>
        /// Goes with SetUpdateFrequencyOverride and SetReportedProductVersion in deciding whether a
        /// ping for this product is due now.
        /// </summary>
        bool CanPingNow(string strProductID);
    }
    #endregion
}
