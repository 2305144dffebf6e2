/*
 * Builds RSS 2.0 documents as strings by appending markup fragments to one StringBuilder that the
 * instance creates lazily and keeps between calls. Each public feed method clears that buffer and
 * then calls the private builders in nesting order: the XML declaration, the opening rss tag, the
 * opening channel with its fixed metadata, the items, and then the closing channel and rss tags.
 * It returns the buffer's text. Calls on one instance must not overlap, since they all write into
 * the same buffer.
 */
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using System;
using System.Collections.Generic;
using System.Text;

namespace CalbeTro.Platform.Installation.SoftwareUpdates
{
    public class RSSBuilder
    {
        #region Private Properties

        /// <summary>
        /// Null until first read through Builder, then reused for every feed this instance builds.
        /// </summary>
        private StringBuilder _oBuilder;

        /// <summary>
        /// The getter creates the buffer on first access, so it never returns null; setting null
        /// makes the next read create a fresh one.
        /// </summary>
        private StringBuilder Builder
        {
            get
            {
                if (_oBuilder == null)
                {
                    _oBuilder = new StringBuilder();
                }
                return _oBuilder;
            }
            set
            {
                _oBuilder = value;
            }
        }

        #endregion

        #region Private Methods

        private void BuildXMLDeclaration()
        {
            Builder.Append("<?xml version=\"1.0\"?>");
        }

        private void BuildRSSStart()
        {
            Builder.Append("<rss version=\"2.0\">");
        }

        private void BuildRSSEnd()
        {
            Builder.Append("</rss>");
        }

        /// <summary>
        /// Opens the channel and writes its header elements, so BuildChannelEnd must follow. The
        /// lastBuildDate is a fixed date in DateTime's default string form, which follows the
        /// current culture.
        /// </summary>
        private void BuildChannelStart()
        {
            DateTime dt = new DateTime(2007, 8, 1);

            Builder.Append("<channel>");

            Builder.Append("<title>Sage Software Updates News</title>");
            Builder.Append(@"<link>www.updates-vendor.example/software updates</link>");
            Builder.Append("<description></description>");
            Builder.Append("<language>en-us</language>");
            Builder.Append("<pubDate></pubDate>");
            Builder.Append("<lastBuildDate>" + dt + "</lastBuildDate>");
            Builder.Append("<docs></docs>");
            Builder.Append("<generator>Sage (UK) Limited</generator>");
            Builder.Append("<managingEditor>editor@updates-vendor.example</managingEditor>");
            Builder.Append("<webMaster>webmaster@updates-vendor.example</webMaster>");
        }

        private void BuildChannelEnd()
        {
            Builder.Append("</channel>");
        }

        /// <summary>
        /// Writes one item for a ticket, using its name, URI, description and ID. Because the
        /// values are joined by string concatenation, a null property yields an empty element.
        /// </summary>
        private void BuildItem(ISoftwareUpdateTicket oSoftwareUpdateTicket)
        {
            Builder.Append("<item>");
            Builder.Append("<title>" + oSoftwareUpdateTicket.FriendlyName + "</title>");
            Builder.Append("<link>" + oSoftwareUpdateTicket.URI + "</link>");
            Builder.Append("<description>" + oSoftwareUpdateTicket.Description + "</description>");
            Builder.Append("<pubDate>" + DateTime.Now + "</pubDate>");
            Builder.Append("<guid>" + oSoftwareUpdateTicket.ID + "</guid>");            
            Builder.Append("</item>");
        }

        /// <summary>
        /// Adds one item for each value in the facade's ticket dictionary, in enumeration order,
        /// and an empty dictionary gives a channel with no items. The method appends to whatever
        /// the buffer already holds.
        /// </summary>
        private void BuildRSSDetailsFeed(ISoftwareUpdateFacade oFacade)
        {
            BuildXMLDeclaration();
            BuildRSSStart();
            BuildChannelStart();         
            foreach (ISoftwareUpdateTicket oRSSItem in oFacade.SoftwareUpdateTickets.Values)
            {
                BuildItem(oRSSItem);
            }
            BuildChannelEnd();
            BuildRSSEnd();
        }

        #endregion

        #region Public Methods

        public string GetInstallsAvailableRSSFeed(ISoftwareUpdateFacade oFacade)
        {
            // The buffer lives as long as the instance, so without this step the result would also
            // contain the previous feed.
            Builder.Remove(0, Builder.Length);
            BuildXMLDeclaration();
            BuildRSSStart();
            BuildChannelStart();

            Builder.Append("<item>");
            Builder.Append("<title>Sage Software Updates</title>");
            Builder.Append("<link></link>");
            Builder.Append("<description>There are new Sage software updates available to install.</description>");
            // Uses the time of the call, so each call returns a different string.
            Builder.Append("<pubDate>" + DateTime.Now + "</pubDate>");
            Builder.Append("<guid></guid>");            
            Builder.Append("</item>");

            BuildChannelEnd();
            BuildRSSEnd();
            return Builder.ToString();
        }

        public string GetDownloadsAvailableRSSFeed(ISoftwareUpdateFacade oFacade)
        {
            // Same clearing step as the install feed; the two methods differ only in the
            // description text.
            Builder.Remove(0, Builder.Length);
            BuildXMLDeclaration();
            BuildRSSStart();
            BuildChannelStart();

            Builder.Append("<item>");
            Builder.Append("<title>Sage Software Updates</title>");
            Builder.Append("<link></link>");
            Builder.Append("<description>There are new Sage software updates available to download.</description>");
            Builder.Append("<pubDate>" + DateTime.Now + "</pubDate>");
            Builder.Append("<guid></guid>");                    
            Builder.Append("</item>");

            BuildChannelEnd();
            BuildRSSEnd();
            return Builder.ToString();
        }

        #endregion
    }
}
