/*
 * Exposes file queries for sync. The constructor builds an AccountsLocalFileQueue keyed by the app
 * adapter id, and GetFileQueries lazily yields that queue's single file query.
 */
using System.Collections.Generic;

using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.Engine;

namespace MelroLor
{
    public class DataSyncFileExtractor : IDataSyncFileExtractor
    {
        public DataSyncFileExtractor(DataSyncAppService appService)
        {
            this.LocalFileQueue = new AccountsLocalFileQueue(appService.AppAdapter.Id);
        }

        public ILocalFileQueue LocalFileQueue { get; private set; }

        public IEnumerable<IFileQuery> GetFileQueries()
        {
            // Local file queue files queue
            yield return this.LocalFileQueue.GetFileQuery();
        }
    }
}
