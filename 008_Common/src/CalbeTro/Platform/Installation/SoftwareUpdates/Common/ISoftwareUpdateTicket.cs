using CalbeTro.Platform.Common;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    #region Enum
    /// <summary>
    /// Flags that determine the state of the download of a particular software update.
    /// </summary>
    public enum SoftwareUpdateTicketState : int
    {
        /// <summary>
        /// Awaiting download.
        /// </summary>
        AwaitingDownload = 0,
        /// <summary>
        /// Currently downloading.
        /// </summary>
        Downloading,
        /// <summary>
        /// Download complete.
        /// </summary>
        Downloaded,
        /// <summary>
        /// Validataion in progress.
        /// </summary>
        Validating,
        /// <summary>
        /// Validation succeeded.
        /// </summary>
        Validated,
        /// <summary>
        /// Valdiation failed.
        /// </summary>
        Invalid,
        /// <summary>
        /// Installation in progress.
        /// </summary>
        Installing,
        /// <summary>
        /// Installation successfully completed.
        /// </summary>
        Installed,
        /// <summary>
        /// Installation or Validation or Download or Bad Signature or Bad checksum or Bad MD5
        /// </summary>
        Failed,
        /// <summary>
        /// Download failed with no transfer error code to explain it, or what arrived is not valid.
        /// </summary>
        TransferFailed,
        /// <summary>
        /// Installation failed.
        /// </summary>
        InstallFailed,
        // The names the update window uses for the states above.
        Transfer = AwaitingDownload,
        ReadyToInstall = Downloaded,
        SoftwareUpdateTicketState_ReadyToInstall = Downloaded,
        Installation = Validated,
        Error = Failed,
        // What the window looks for after a step: a download that failed with its transfer error (it cannot
        // be validated), a download that validation found bad (it cannot be installed).
        SoftwareUpdateTicketState_ValidateFailed = Failed,
        SoftwareUpdateTicketState_InstallFailed = TransferFailed,
    }
    #endregion

    /// <summary>
    /// Interface for the ISoftwareUpdateTicket.
    /// </summary>
    #region ISoftwareUpdateTicket
    public interface ISoftwareUpdateTicket
    {
        /// <summary>
        /// Gets the id of the software update ticket.
        /// </summary>
        Guid ID
        {
            // Read-only, so a ticket's identity cannot change after it is created; it is the key
            // in ISoftwareUpdateFacade.SoftwareUpdateTickets.
            get;
        }

        /// <summary>
        /// Gets or sets the transfer id of the software update ticket.
        /// </summary>
        Guid TransferID
        {
            // Separate from ID, and is the value to pass to GetSoftwareUpdateTransferDetails.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the update id. 
        /// </summary>
        string UpdateID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the friendly name. 
        /// </summary>
        string FriendlyName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description. 
        /// </summary>
        string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the product id. 
        /// </summary>
        string ProductID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the version number. 
        /// </summary>
        string VersionNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the uri. 
        /// </summary>
        string URI
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the filename. 
        /// </summary>
        string Filename
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the filesize. 
        /// </summary>
        long Filesize
        {
            // Stored as a long, while the transfer byte counts are decimal.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the signature. 
        /// </summary>
        string SoftwareUpdateSignature
        {
            // Read together with SoftwareUpdateSignatureType when the update is validated.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the signature type. 
        /// </summary>
        string SoftwareUpdateSignatureType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the list of attributes. 
        /// </summary>
        List<CalbeTro.Platform.Common.Attribute> Attributes
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the foreground download flag. 
        /// </summary>
        bool ForegroundDownload
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the state flag. 
        /// </summary>
        SoftwareUpdateTicketState State
        {
            // Expected to advance from AwaitingDownload through Validated and Installed; Invalid
            // and Failed are end states.
            get;
            set;
        }

        /// <summary>
        /// The new keyword hides object.ToString for callers holding this interface type; the
        /// implementing class still needs its own override for calls through object.
        /// </summary>
        new string ToString();

        #endregion
    }
}
