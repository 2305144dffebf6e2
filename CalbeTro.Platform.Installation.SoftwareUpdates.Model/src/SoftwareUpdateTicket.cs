using System;
using System.Collections.Generic;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    /// <summary>One update offered by the feed for a registered product, and where it stands.</summary>
    [Serializable]
    public class SoftwareUpdateTicket : ISoftwareUpdateTicket
    {
        /// <summary>
        /// Each new ticket gets a fresh ID. Use the Guid constructor to keep an existing ticket's
        /// identity.
        /// </summary>
        public SoftwareUpdateTicket() : this(Guid.NewGuid()) { }

        public SoftwareUpdateTicket(Guid oID)
        {
            ID = oID;
            // Attributes starts as an empty list, not null.
            Attributes = new List<CalbeTro.Platform.Common.Attribute>();
        }

        public Guid ID { get; private set; }
        public Guid TransferID { get; set; }
        public string UpdateID { get; set; }
        public string FriendlyName { get; set; }
        public string Description { get; set; }
        public string ProductID { get; set; }
        public string VersionNumber { get; set; }
        public string URI { get; set; }
        public string Filename { get; set; }
        public long Filesize { get; set; }
        public string SoftwareUpdateSignature { get; set; }
        public string SoftwareUpdateSignatureType { get; set; }
        public List<CalbeTro.Platform.Common.Attribute> Attributes { get; set; }
        public bool ForegroundDownload { get; set; }
        public SoftwareUpdateTicketState State { get; set; }

        public override string ToString()
        {
            // For example: "Tool 2.1 (U7, Transfer)".
            return string.Format("{0} {1} ({2}, {3})", FriendlyName, VersionNumber, UpdateID, State);
        }
    }
}
