using System;
using System.Management;
using System.Xml.Serialization;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Common;
using Sage.Data.Exchange.Common.FileLocking;
using Sage.Data.Exchange.DataProvider;
using Sage.Data.Exchange.Engine;
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.Serialization;
using Sage.Data.Exchange.Worker;

namespace MelroLor
{
    internal class AccountsLocalFileQueueQueryResult : LocalFileQueueQueryResult
    {

        public AccountsLocalFileQueueQueryResult(ILocalFileQueue localFileQueue, DataContext context, FileUploadItem fileUploadItem) : base(localFileQueue, context, fileUploadItem)
        {

        }

        public override void OnUploadComplete()
        {
            // The link is written before the base handling runs.
            try
            {
                this.WriteURLToData(this.FileUploadItem);
            }
            catch (Exception e)
            {
                // we want to be fairly forgiving here if it fails... probably nothing to worry about
            }

            // Runs whether the link write succeeded or threw, because the catch above takes every
            // exception; a failed link never blocks the normal upload-complete handling.
            base.OnUploadComplete();
        }

        /// <summary>
        /// Call a method to extract a URL to navigate to product's part of the cloud
        /// and then write that URL to the data
        /// </summary>
        public void WriteURLToData(IFileUploadItem fileUploadItem)
        {
            FileURLGenerator urlGenerator = new FileURLGenerator();
            string URL = urlGenerator.GenerateURL(Context, fileUploadItem);

            // With an empty URL there is nothing to store, so the writer is never created.
            if (URL == String.Empty)
                return;

            FileURLWriter urlWriter = new FileURLWriter(null);
            urlWriter.ConnectionManager = Sdo.SdoConnectionManager.Instance;
            urlWriter.WriteURL(Context, fileUploadItem, URL);
        }

    }
}
