using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    /// <summary>
    /// The update feed under the repository (an http(s) URL, a file: URL or a folder):
    /// <c>{repository}/{product id}/updates.xml</c> holds the product's check information and updates,
    /// <c>&lt;updates&gt;&lt;checkinformation&gt;&lt;AutomatedCheckFrequency&gt;daily&lt;/AutomatedCheckFrequency&gt;&lt;/checkinformation&gt;
    /// &lt;update&gt;&lt;UpdateID/&gt;&lt;FriendlyName/&gt;&lt;Description/&gt;&lt;VersionNumber/&gt;&lt;URI/&gt;&lt;Filename/&gt;&lt;Filesize/&gt;
    /// &lt;SoftwareUpdateSignature/&gt;&lt;SoftwareUpdateSignatureType/&gt;&lt;/update&gt;&lt;/updates&gt;</c> (a relative URI is
    /// relative to the feed); <c>{repository}/feeds.xml</c> holds the product feeds,
    /// <c>&lt;feeds&gt;&lt;feed key="" date=""&gt;text&lt;/feed&gt;&lt;/feeds&gt;</c>.
    /// </summary>
    public class SoftwareUpdateFeed
    {
        private readonly Uri _oRepository;
        private readonly IWebProxy _oProxy;

        public SoftwareUpdateFeed(string strRepository, IWebProxy oProxy)
        {
            // A null or empty repository means the current folder.
            string strBase = string.IsNullOrEmpty(strRepository) ? "." : strRepository;
            if (!strBase.EndsWith("/") && !strBase.EndsWith("\\")) strBase += "/";
            Uri oUri;
            // Only text containing "://" is tried as an absolute URI. Anything else is a folder,
            // resolved against the current directory and turned into a file: URI ending in exactly
            // one slash.
            _oRepository = strBase.Contains("://") && Uri.TryCreate(strBase, UriKind.Absolute, out oUri)
                ? oUri
                : new Uri("file://" + Path.GetFullPath(strBase).Replace('\\', '/').TrimEnd('/') + "/");
            _oProxy = oProxy;
        }

        /// <summary>The product's updates; its check information goes into oCheckInformation.</summary>
        public List<SoftwareUpdateTicket> GetUpdates(string strProductID, Attributes oCheckInformation)
        {
            // Escaping keeps the product id a single path segment, so "a b" becomes "a%20b" and a
            // "/" in the id cannot step into another folder.
            Uri oFeed = new Uri(_oRepository, Uri.EscapeDataString(strProductID) + "/updates.xml");
            XElement oRoot = Load(oFeed);
            XElement oInformation = oRoot.Element("checkinformation");
            if (oInformation != null)
            {
                foreach (XElement oItem in oInformation.Elements())
                {
                    ((Dictionary<string, string>)oCheckInformation)[oItem.Name.LocalName] = oItem.Value.Trim();
                }
            }
            List<SoftwareUpdateTicket> oTickets = new List<SoftwareUpdateTicket>();
            foreach (XElement oUpdate in oRoot.Elements("update"))
            {
                SoftwareUpdateTicket oTicket = new SoftwareUpdateTicket();
                oTicket.ProductID = strProductID;
                oTicket.UpdateID = Text(oUpdate, "UpdateID");
                oTicket.FriendlyName = Text(oUpdate, "FriendlyName");
                oTicket.Description = Text(oUpdate, "Description");
                oTicket.VersionNumber = Text(oUpdate, "VersionNumber");
                // A relative URI is resolved against the feed's own URI. An empty URI element
                // therefore gives the feed's URI itself.
                oTicket.URI = new Uri(oFeed, Text(oUpdate, "URI")).AbsoluteUri;
                oTicket.Filename = Text(oUpdate, "Filename");
                if (string.IsNullOrEmpty(oTicket.Filename))
                {
                    // Without a Filename, the last unescaped segment of the URI is used, so
                    // ".../files/patch%201.exe" gives "patch 1.exe".
                    oTicket.Filename = Path.GetFileName(new Uri(oTicket.URI).LocalPath);
                }
                long lSize;
                // A missing or non-numeric size becomes 0.
                oTicket.Filesize = long.TryParse(Text(oUpdate, "Filesize"), out lSize) ? lSize : 0;
                oTicket.SoftwareUpdateSignature = Text(oUpdate, "SoftwareUpdateSignature");
                oTicket.SoftwareUpdateSignatureType = Text(oUpdate, "SoftwareUpdateSignatureType");
                // Every ticket from the feed starts in the Transfer state.
                oTicket.State = SoftwareUpdateTicketState.Transfer;
                oTickets.Add(oTicket);
            }
            return oTickets;
        }

        /// <summary>The product feeds dated after dtFrom.</summary>
        public List<KeyValuePair<string, string>> GetFeeds(DateTime dtFrom)
        {
            List<KeyValuePair<string, string>> oFeeds = new List<KeyValuePair<string, string>>();
            foreach (XElement oFeed in Load(new Uri(_oRepository, "feeds.xml")).Elements("feed"))
            {
                // A feed without a date counts as 0001-01-01, which is never after dtFrom, so
                // undated feeds are never returned. Dates are converted to local time before the
                // comparison.
                DateTime dtDate = XmlConvert.ToDateTime((string)oFeed.Attribute("date") ?? "0001-01-01", XmlDateTimeSerializationMode.Local);
                if (dtDate > dtFrom)
                {
                    // The key is null when the feed has no key attribute.
                    oFeeds.Add(new KeyValuePair<string, string>((string)oFeed.Attribute("key"), oFeed.Value.Trim()));
                }
            }
            return oFeeds;
        }

        private static string Text(XElement oParent, string strName)
        {
            XElement oElement = oParent.Element(strName);
            // A missing element gives an empty string, never null.
            return oElement == null ? string.Empty : oElement.Value.Trim();
        }

        /// <summary>
        /// A feed that is absent or not a feed: TICKET_NOT_FOUND; a server that cannot be reached:
        /// TICKET_SERVICE_UNREACHABLE.
        /// </summary>
        private XElement Load(Uri oUri)
        {
            try
            {
                WebRequest oRequest = WebRequest.Create(oUri);
                // The proxy and timeout apply only to HTTP(S) requests. File requests ignore both.
                if (oRequest is HttpWebRequest)
                {
                    oRequest.Proxy = _oProxy;
                    // The timeout is in milliseconds: 30000 is 30 seconds.
                    oRequest.Timeout = 30000;
                }
                using (WebResponse oResponse = oRequest.GetResponse())
                using (Stream oStream = oResponse.GetResponseStream())
                {
                    return XDocument.Load(oStream).Root;
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse oResponse = ex.Response as HttpWebResponse;
                // The order matters. A 404, an I/O failure, or any failure on a file: URI counts
                // as "not found". Any other HTTP status is UNKNOWN_ERROR. A failure with no
                // response at all (name lookup, connect, timeout) means the server is unreachable.
                if ((oResponse != null && oResponse.StatusCode == HttpStatusCode.NotFound) || ex.InnerException is IOException || oUri.IsFile)
                {
                    throw new SoftwareUpdateException(SoftwareUpdateErrorMessage.TICKET_NOT_FOUND, "Update feed not found: " + oUri, ex);
                }
                if (oResponse != null)
                {
                    throw new SoftwareUpdateException(SoftwareUpdateErrorMessage.UNKNOWN_ERROR, "Update feed " + oUri + ": " + ex.Message, ex);
                }
                throw new SoftwareUpdateException(SoftwareUpdateErrorMessage.TICKET_SERVICE_UNREACHABLE, "Update service unreachable: " + oUri + " (" + ex.Message + ")", ex);
            }
            catch (IOException ex)
            {
                throw new SoftwareUpdateException(SoftwareUpdateErrorMessage.TICKET_NOT_FOUND, "Update feed not found: " + oUri, ex);
            }
            catch (XmlException ex)
            {
                // Text that is not well-formed XML is reported as a missing feed, not as a
                // separate error.
                throw new SoftwareUpdateException(SoftwareUpdateErrorMessage.TICKET_NOT_FOUND, "Update feed " + oUri + " is not a feed: " + ex.Message, ex);
            }
        }
    }
}
