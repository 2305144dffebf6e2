using System;
using System.Collections.Generic;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    #region Error codes
    /// <summary>
    /// Defines software update error codes, used as return codes from methods.
    /// </summary>
    public static class SoftwareUpdateErrorCodes
    {
        /// <summary>
        /// Error code for a network issue or website unavailability issue.
        /// </summary>
        public const int CONNECTION_ERROR = 1;
        /// <summary>
        /// Error code for an erroneous xml handshake or bad filename.
        /// </summary>
        public const int UPDATE_NOT_FOUND = 2;
        /// <summary>
        /// Error code for BITS transfer failures.
        /// </summary>
        public const int DOWNLOAD_FAILED = 3;
        /// <summary>
        /// Error code for validation failures.
        /// </summary>
        public const int VALIDATION_FAILED = 4;
        /// <summary>
        /// Error code for insufficient disk space.
        /// </summary>
        public const int DISK_FULL = 5;
        /// <summary>
        /// Default error code for 'unknown' erroneous conditions.
        /// </summary>
        public const int UNKNOWN = 99;
    }
    #endregion
    /// <summary>
    ///   Class used for passing information on SoftwareUpdate transfer errors.
    /// </summary>
    public class SoftwareUpdateTransferErrorEventArgs : EventArgs
    {
        #region Member variables
        /// <summary>
        /// Left null until first read; the getter creates it on demand.
        /// </summary>
        private List<ISoftwareUpdateTicket> _oList = null;
        /// <summary>
        /// Zero means no error was set, because every SoftwareUpdateErrorCodes value is 1 or more.
        /// </summary>
        private uint _uiErrorCode = 0;
        private string _strErrorDescription = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        ///   Default constructor.
        /// </summary>
        public SoftwareUpdateTransferErrorEventArgs()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the software update tickets. 
        /// </summary>
        public List<ISoftwareUpdateTicket> SoftwareUpdateTickets
        {
            // Never returns null: a null list, whether from the start or set later, is replaced by
            // a new empty list here.
            get
            {
                if (this._oList == null)
                {
                    this._oList = new List<ISoftwareUpdateTicket>();
                }

                return this._oList;
            }
            set
            {
                this._oList = value;
            }
        }

        /// <summary>
        /// Gets or sets the error code. 
        /// </summary>
        public uint ErrorCode
        {
            get
            {
                return this._uiErrorCode;
            }
            // Takes a uint while SoftwareUpdateErrorCodes holds int constants, so callers must
            // cast, for example (uint)SoftwareUpdateErrorCodes.DISK_FULL, which gives 5.
            set
            {
                this._uiErrorCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the error description. 
        /// </summary>
        public string ErrorDescription
        {
            get
            {
                return this._strErrorDescription;
            }
            set
            {
                this._strErrorDescription = value;
            }
        }
        #endregion
    }
}
