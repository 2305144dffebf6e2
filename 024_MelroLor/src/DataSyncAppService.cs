using Sage.Data.Exchange.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace MelroLor
{
    /// <summary>
    /// Represents a service for managing data synchronization.
    /// </summary>
    public class DataSyncAppService : Data.Exchange.DataSyncAppService, IDataSyncAppServiceWithFileSync
    {
        private AppAdapter _appAdapter;
        private DataSyncExtractor _extractor;
        private DataSyncVerbWriter _verbWriter;
        private DataSyncFileExtractor _fileExtractor;
        private IDataQuery _companyQuery;
        private IObjectStore _objectStore;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSyncAppService"/> class.
        /// </summary>
        /// 
        /// <param name="appAdapter">
        /// The <see cref="AppAdapter"/>.
        /// </param>
        public DataSyncAppService(AppAdapter appAdapter)
            : base(appAdapter)
        {
            _appAdapter = appAdapter;

            _extractor = new DataSyncExtractor(this);
            _verbWriter = new DataSyncVerbWriter(this);
            _fileExtractor = new DataSyncFileExtractor(this);
        }

        #region IDataSyncAppServiceWithFileSync

        public IDataSyncFileExtractor GetFileExtractor()
        {
            return _fileExtractor;
        }

        #endregion

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// 
        /// <returns>
        /// The identifier.
        /// </returns>
        protected override string OnGetId()
        {
            return "MelroLor.DataSyncAppService";
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// 
        /// <returns>
        /// The name.
        /// </returns>
        protected override string OnGetName()
        {
            return "Accounts 50";
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// 
        /// <returns>
        /// The description.
        /// </returns>
        protected override string OnGetDescription()
        {
            return @"Sage Data Exchange Data Sync Service for Accounts 50";
        }

        /// <summary>
        /// Gets the extractor.
        /// </summary>
        /// 
        /// <returns>
        /// The <see cref="IDataSyncExtractor"/>.
        /// </returns>
        protected override IDataSyncExtractor OnGetExtractor()
        {
            return _extractor;
        }

        /// <summary>
        /// Gets the verb writer.
        /// </summary>
        /// 
        /// <returns>
        /// The <see cref="IDataSyncVerbWriter"/>.
        /// </returns>
        protected override IDataSyncVerbWriter OnGetVerbWriter()
        {
            return _verbWriter;
        }

        /// <summary>
        /// Gets the capabilities flags.
        /// </summary>
        /// 
        /// <returns>
        /// The <see cref="AdapterCapabilities"/> flags.
        /// </returns>
        protected override AdapterCapabilities OnGetCapabilities()
        {
            return AdapterCapabilities.SupportsDeletions;
        }

        /// <summary>
        /// Gets the connectivity adapter for the specified dataset.
        /// </summary>
        /// 
        /// <param name="dataset">
        /// The dataset.
        /// </param>
        /// 
        /// <returns>
        /// The connectivity adapter identifier.
        /// </returns>
        protected override string OnGetConnectivityAdapter(IDataset dataset)
        {
            return GetConfig().DataSources
                .First(ds => ds.Identifier == dataset.Identifier)
                .DataSyncConnectivityAdapter;
        }

        private Config GetConfig()
        {
            return _appAdapter.GetConfig();
        }

        /// <summary>
        /// When overridden in a derived class,
        /// gets the <see cref="IDataset"/> objects used by the adapter.
        /// </summary>
        /// 
        /// <returns>
        /// The datasets.
        /// </returns>
        protected override IEnumerable<IDataset> OnGetDatasets()
        {
            List<IDataset> datasets = new List<IDataset>();

            Config config = GetConfig();
            bool configUpdated = false;
            if (config != null)
            {
                foreach (var dataSource in config.DataSources)
                {
                    // The company query runs only for sources that have no name yet; a source
                    // whose name is still empty afterwards is left out.
                    if (String.IsNullOrEmpty(dataSource.Name) && LoadDataSourceDetails(dataSource))
                    {
                        configUpdated = true;
                    }

                    if (!String.IsNullOrEmpty(dataSource.Name))
                    {
                        var dataset = new AccountsDataset(dataSource);

                        datasets.Add(dataset);
                    }
                }

                // Settings are saved only when a name was filled in, which also sets LastModified.
                if (configUpdated)
                {
                    _appAdapter.SaveConfig(config);
                }
            }

            return datasets;
        }

        private bool LoadDataSourceDetails(DataSource dataSource)
        {
            AccountsDataset odbcDataset = new AccountsDataset(dataSource);
            var query = GetCompanyQuery();
            DataContext context = new DataContext(this, null, odbcDataset, query);
            try
            {
                using (var reader = query.Run(context))
                {
                    if (reader.Read())
                    {
                        var values = reader.GetValues();
                        // Takes the company name from the second column of the company query's
                        // first row.
                        dataSource.Name = values[1].ToString();
                    }
                    else
                    {
                        Trace.TraceError("Failed to retrieve company identifier and name for {0}", dataSource.DSN);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("Exception retrieving company identifier and name for {0}: {1}", dataSource.DSN, ex.Message);
                // Rethrown after tracing, so a source that fails stops the whole dataset listing.
                throw;
            }

            // The result depends on the identifier, not on whether a name was actually read.
            return !String.IsNullOrEmpty(dataSource.Identifier);
        }

        private IDataQuery GetCompanyQuery()
        {
            // The company query is looked up once and cached; an error is thrown if the extractor
            // has no query named "company".
            if (_companyQuery == null)
            {
                foreach (var query in _extractor.GetQueries())
                {
                    if (query.Name == "company")
                    {
                        _companyQuery = query;
                        break;
                    }
                }
            }

            if (_companyQuery == null)
            {
                throw new InvalidOperationException("Unable to locate company query");
            }

            return _companyQuery;
        }

        /// <summary>
        /// When overridden in a derived class, performs initialisation.
        /// </summary>
        protected override void OnInitialise()
        {
            base.OnInitialise();

            // Get the object store.
            _objectStore = GetService<IObjectStore>();

            _extractor.Initialise();
            _verbWriter.Initialise();
        }

        /// <summary>
        /// Gets the collection of persistent scheduled tasks. These tasks are managed as a user configurable set, beyond the adapter lifetime.
        /// Any additions to the IScheduler using the service registry are managed separately, and not persisted between sessions.
        /// </summary>
        /// <returns>Persistent scheduled tasks</returns>
        protected override IEnumerable<IPersistentScheduledTask> OnGetPersistentScheduledTasks()
        {
            List<IPersistentScheduledTask> tasks = new List<IPersistentScheduledTask>();

            tasks.AddRange(base.OnGetPersistentScheduledTasks());
            // create default tasks for all datasets
            Config config = GetConfig();
            // GetDatasets may run the company query and save settings as a side effect.
            foreach (var dataset in GetDatasets())
            {
                tasks.Add(GetDataRefreshTask(dataset, config.DataRefreshInterval, config.DataRefreshStart));
            }

            return tasks;
        }
    }
}
