/*
 * Backup app service that reads its settings for each dataset from the adapter's Config. Datasets
 * come from data sources marked UseBackup. Notification addresses and the connectivity adapter are
 * found by matching the dataset Identifier against DataSources. A single CloudBackupProcessor,
 * created in the constructor, is returned on every request.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelroLor
{
    using Data.Exchange;
    using Data.Exchange.Model;

    /// <summary>
    /// Represents a service for managing backups in the cloud.
    /// </summary>
    public class CloudBackupAppService : BackupAppService
    {
        /// <summary>
        /// Created once in the constructor and shared by all backup runs.
        /// </summary>
        private CloudBackupProcessor BackupProcesor { get;  set; }
        public CloudBackupAppService(AppAdapter appAdapter)
            : base(appAdapter)
        {
            BackupProcesor = new CloudBackupProcessor(this);
        }

        /// <summary>
        /// The cast holds because the constructor takes only this namespace's AppAdapter and passes
        /// it to the base.
        /// </summary>
        protected AppAdapter MyAppAdapter
        {
            get { return (AppAdapter)AppAdapter; }
        }

        protected override IBackupProcessor OnGetBackupProcessor()
        {
            return BackupProcesor;
        }

        protected override List<string> OnToNotificationAddresses(IDataset dataset)
        {
            // First throws InvalidOperationException when no data source has the dataset's
            // Identifier. A null list is replaced by an empty one.
            List<string> toAddresses = GetConfig().DataSources.First(ds => ds.Identifier == dataset.Identifier).ToNotificationAddresses;

            if (toAddresses == null)
            {
                return new List<string>();
            }

            return toAddresses;
        }

        protected override List<string> OnCcNotificationAddresses(IDataset dataset)
        {
            // Same lookup as the To addresses, with the same throw on no match and the same null
            // handling.
            List<string> ccAddresses = GetConfig().DataSources.First(ds => ds.Identifier == dataset.Identifier).CcNotificationAddresses;

            if (ccAddresses == null)
            {
                return new List<string>();
            }

            return ccAddresses;
        }

        /// <summary>
        /// Only data sources with UseBackup set become datasets. Unlike the data sync service,
        /// names are not loaded here.
        /// </summary>
        protected override IEnumerable<IDataset> OnGetDatasets()
        {
            var datasets = new List<IDataset>();
            var config = GetConfig();

            if (config != null)
            {
                foreach (var dataSource in config.DataSources)
                {
                    if (dataSource.UseBackup)
                    {
                        datasets.Add(new AccountsDataset(dataSource));
                    }
                }
            }

            return datasets;
        }

        protected override string OnGetDescription()
        {
            return "Sage Data Backup Adapter for Accounts 50";
        }

        protected override string OnGetId()
        {
            return "MelroLor.CloudBackupAppService";
        }

        protected override string OnGetName()
        {
            return "Accounts 50 Backup Adapter";
        }

        protected override string OnGetConnectivityAdapter(IDataset dataset)
        {
            // Throws through First when no data source matches the dataset Identifier.
            return GetConfig().DataSources.First(ds => ds.Identifier == dataset.Identifier).BackupConnectivityAdapter;
        }

        /// <summary>
        /// Reads through the adapter each time, so changes saved to the object store are seen on
        /// the next call.
        /// </summary>
        public Config GetConfig()
        {
            return MyAppAdapter.GetConfig();
        }
    }
}
