/*
 * Describes the file side of the app adapter. It builds an AccountsLocalFileQueue keyed by the
 * adapter id and offers that queue's file storage as the only storage. It lists one
 * AccountsDataset for each data source in the adapter's config.
 */
using Sage.Data.Exchange;
using Sage.Data.Exchange.Engine;
using Sage.Data.Exchange.Model;
using System.Collections.Generic;

namespace MelroLor
{
    class FileAppService : Sage.Data.Exchange.Model.FileAppService
    {
        public FileAppService(AppAdapter appAdapter)
        {
            this.AppAdapter = appAdapter;
            this.LocalFileQueue = new AccountsLocalFileQueue(appAdapter.Id);
        }

        protected AppAdapter AppAdapter { get; private set; }
        public ILocalFileQueue LocalFileQueue { get; private set; }

        /// <summary>
        /// Yielded lazily, so the storage is fetched from the queue only when the result is
        /// enumerated.
        /// </summary>
        protected override IEnumerable<IFileStorage> OnGetFileStorage()
        {
            // Local file queue files queue
            yield return this.LocalFileQueue.GetFileStorage();
        }

        protected override IEnumerable<IDataset> OnGetDatasets()
        {
            List<IDataset> datasets = new List<IDataset>();

            // The config is read on each call, so datasets follow the current config; a null
            // config yields an empty list rather than an error.
            Config config = this.AppAdapter.GetConfig();
            if (config != null)
            {
                foreach (var dataSource in config.DataSources)
                {
                    datasets.Add(new AccountsDataset(dataSource, ""));
                }
            }

            return datasets;
        }

        protected override string OnGetId() { return "MelroLor.FileAppService"; }

        protected override string OnGetName() { return "Accounts 50 File App Service"; }

        protected override string OnGetDescription() { return "Sage Data Exchange File Service for Accounts 50"; }
    }
}
