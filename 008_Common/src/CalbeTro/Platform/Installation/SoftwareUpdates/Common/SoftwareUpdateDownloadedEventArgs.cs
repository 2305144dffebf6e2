using System;
using System.Collections.Generic;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    /// <summary>
    ///   Class used for passsing information on the downloaded SoftwareUpdates.
    /// </summary>
    public class SoftwareUpdateDownloadedEventArgs : EventArgs
    {
        #region Member variables
        /// <summary>
        /// Left null until first read so that an instance nobody reads never allocates a list.
        /// </summary>
        private List<ISoftwareUpdateTicket> _oList = null;
        #endregion

        #region Constructors
        /// <summary>
        ///   Default constructor.
        /// </summary>
        public SoftwareUpdateDownloadedEventArgs()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the software update tickets. 
        /// </summary>
        public List<ISoftwareUpdateTicket> SoftwareUpdateTickets
        {
            // Lazily creates the list on first read, so a caller can Add to it without checking
            // for null, and repeated reads return the same list.
            get
            {
                if (this._oList == null)
                {
                    this._oList = new List<ISoftwareUpdateTicket>();
                }

                return this._oList;
            }
            // Assigning null is allowed; the next get then replaces it with a new empty list, so
            // the getter never returns null.
            set
            {
                this._oList = value;
            }
        }
        #endregion
    }
}
