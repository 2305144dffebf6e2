using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    /// <summary>
    /// Keeps the facade's tickets, download and install lists and restart flag in SoftwareUpdates.xml
    /// of the updates folder, so the update window started on its own (and the next session) go on
    /// from them.
    /// </summary>
    public class SoftwareUpdateFacadeHelper
    {
        /// <summary>
        /// Static, so every helper instance in the process shares one lock around the file; it does
        /// not guard against other processes.
        /// </summary>
        private static readonly object _oFileLock = new object();

        public static string FileName { get { return Path.Combine(SoftwareUpdateFacade.UpdatesFolder, "SoftwareUpdates.xml"); } }

        public void SetSoftwareUpdateFacade(ISoftwareUpdateFacade oFacade)
        {
            XElement oRoot = new XElement("SoftwareUpdates", new XAttribute("RestartRequired", oFacade.RestartRequired));
            // Runs over a copy of the ticket values, so tickets added to the dictionary during the
            // loop don't affect it.
            foreach (ISoftwareUpdateTicket oTicket in oFacade.SoftwareUpdateTickets.Values.ToList())
            {
                oRoot.Add(new XElement("Ticket",
                    new XAttribute("ID", oTicket.ID), new XAttribute("TransferID", oTicket.TransferID),
                    new XAttribute("State", oTicket.State.ToString()), new XAttribute("ForegroundDownload", oTicket.ForegroundDownload),
                    new XElement("UpdateID", oTicket.UpdateID), new XElement("FriendlyName", oTicket.FriendlyName),
                    new XElement("Description", oTicket.Description), new XElement("ProductID", oTicket.ProductID),
                    new XElement("VersionNumber", oTicket.VersionNumber), new XElement("URI", oTicket.URI),
                    new XElement("Filename", oTicket.Filename), new XElement("Filesize", oTicket.Filesize),
                    new XElement("SoftwareUpdateSignature", oTicket.SoftwareUpdateSignature),
                    new XElement("SoftwareUpdateSignatureType", oTicket.SoftwareUpdateSignatureType),
                    new XElement("Attributes", (oTicket.Attributes ?? new List<CalbeTro.Platform.Common.Attribute>())
                        .Select(a => new XElement("Attribute", new XAttribute("Key", a.Key ?? string.Empty), a.Value ?? string.Empty)))));
            }
            oRoot.Add(new XElement("ToDownload", oFacade.SoftwareUpdatesToDownload.Select(id => new XElement("ID", id))));
            oRoot.Add(new XElement("ToInstall", oFacade.SoftwareUpdatesToInstall.Select(id => new XElement("ID", id))));
            // The XML is built outside the lock; only creating the folder and overwriting the
            // whole file are serialized.
            lock (_oFileLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                oRoot.Save(FileName);
            }
        }

        /// <summary>Puts the kept state into the facade (nothing when none is kept).</summary>
        public void GetSoftwareUpdateFacade(ISoftwareUpdateFacade oFacade)
        {
            XElement oRoot;
            lock (_oFileLock)
            {
                // With no saved file the facade is left as it was.
                if (!File.Exists(FileName)) return;
                oRoot = XDocument.Load(FileName).Root;
            }
            // A missing RestartRequired attribute reads as false.
            oFacade.RestartRequired = (bool?)oRoot.Attribute("RestartRequired") ?? false;
            foreach (XElement oElement in oRoot.Elements("Ticket"))
            {
                // A missing ID, TransferID, State, ForegroundDownload or Filesize throws, and so
                // does an unknown State name; missing string elements come back null.
                SoftwareUpdateTicket oTicket = new SoftwareUpdateTicket((Guid)oElement.Attribute("ID"));
                oTicket.TransferID = (Guid)oElement.Attribute("TransferID");
                oTicket.State = (SoftwareUpdateTicketState)Enum.Parse(typeof(SoftwareUpdateTicketState), (string)oElement.Attribute("State"));
                oTicket.ForegroundDownload = (bool)oElement.Attribute("ForegroundDownload");
                oTicket.UpdateID = (string)oElement.Element("UpdateID");
                oTicket.FriendlyName = (string)oElement.Element("FriendlyName");
                oTicket.Description = (string)oElement.Element("Description");
                oTicket.ProductID = (string)oElement.Element("ProductID");
                oTicket.VersionNumber = (string)oElement.Element("VersionNumber");
                oTicket.URI = (string)oElement.Element("URI");
                oTicket.Filename = (string)oElement.Element("Filename");
                oTicket.Filesize = (long)oElement.Element("Filesize");
                oTicket.SoftwareUpdateSignature = (string)oElement.Element("SoftwareUpdateSignature");
                oTicket.SoftwareUpdateSignatureType = (string)oElement.Element("SoftwareUpdateSignatureType");
                foreach (XElement oAttribute in oElement.Element("Attributes").Elements("Attribute"))
                {
                    oTicket.Attributes.Add(new CalbeTro.Platform.Common.Attribute((string)oAttribute.Attribute("Key"), oAttribute.Value));
                }
                // A ticket with an ID already in the dictionary replaces that entry.
                oFacade.SoftwareUpdateTickets[oTicket.ID] = oTicket;
            }
            // Appends to what the lists already hold, so loading into the same facade twice
            // repeats the IDs.
            oFacade.SoftwareUpdatesToDownload.AddRange(oRoot.Element("ToDownload").Elements("ID").Select(e => (Guid)e));
            oFacade.SoftwareUpdatesToInstall.AddRange(oRoot.Element("ToInstall").Elements("ID").Select(e => (Guid)e));
        }
    }

    /// <summary>Makes the facade with the persisted settings and state.</summary>
    public class SoftwareUpdateFactory
    {
        private static readonly SoftwareUpdateFactory _oInstance = new SoftwareUpdateFactory();

        public static SoftwareUpdateFactory Instance { get { return _oInstance; } }

        public ISoftwareUpdateFacade CreateSoftwareUpdateFacade()
        {
            SoftwareUpdateFacade oFacade = new SoftwareUpdateFacade();
            oFacade.Settings = new SoftwareUpdateServiceSettingsHelper().GetSoftwareUpdateServiceSettings();
            new SoftwareUpdateFacadeHelper().GetSoftwareUpdateFacade(oFacade);
            return oFacade;
        }
    }
}
