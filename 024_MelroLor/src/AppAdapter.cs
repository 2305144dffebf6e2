using Sage.Data.Exchange.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelroLor
{
    /// <summary>
    /// Represents the Accounts adapter.
    /// </summary>
    [AppAdapterAttribute]
    public class AppAdapter : Sage.Data.Exchange.Model.AppAdapter
    {
        private DataSyncAppService _dataSyncAppService;
        private IObjectStore _objectStore;
        private CloudBackupAppService _cloudBackupAppService;
        private FileAppService _fileAppService;

        /// <summary>
        /// The store domain includes the major version, so each major version keeps its own stored
        /// settings.
        /// </summary>
        private string Domain => $"Accounts50.V{Version.MajorVersion}";
        private string KeyConfig => "Config";

        /// <summary>
        /// Initializes a new instance of the <see cref="AppAdapter"/> class.
        /// </summary>
        public AppAdapter()
        {
            _dataSyncAppService = new DataSyncAppService(this);
            _cloudBackupAppService = new CloudBackupAppService(this);
            _fileAppService = new FileAppService(this);
        }

        /// <summary>
        /// Gets the <see cref="Config"/>.
        /// </summary>
        /// 
        /// <returns>
        /// The <see cref="Config"/>.
        /// </returns>
        public Config GetConfig()
        {
            Config config;
            // When no settings are stored yet, defaults are returned without being saved: a
            // 24-hour refresh and an empty data source list.
            if (!_objectStore.TryGetValue<Config>(Domain, KeyConfig, out config))
            {
                config = new Config();

                config.DataRefreshInterval = TimeSpan.FromHours(24);
                // An empty array rather than null, so the default passes ValidateConfig and
                // callers can enumerate it.
                config.DataSources = new DataSource[0];
            }

            return config;
        }

        /// <summary>
        /// Saves the <see cref="Config"/>.
        /// </summary>
        /// 
        /// <param name="config">
        /// The <see cref="Config"/>.
        /// </param>
        public void SaveConfig(Config config)
        {
            // Validate config.
            ValidateConfig(config);

            // The timestamp is local time and is set only after validation passes.
            config.LastModified = DateTime.Now;

            // _objectStore is assigned in OnInitialise, so GetConfig and SaveConfig must not be
            // called before initialisation.
            _objectStore.SetValue<Config>(Domain, KeyConfig, config);
        }


        /// <summary>
        /// When overridden in a derived class, gets the service of <paramref name="serviceType"/>.
        /// </summary>
        /// 
        /// <param name="serviceType">
        /// Type of service to get.
        /// </param>
        /// 
        /// <returns>
        /// The service instance if available; otherwise <c>null</c>.
        /// </returns>
        protected override TService OnGetService<TService>()
        {
            // The checks run in order and the first matching service type wins; this adapter
            // itself serves the auto-update provider.
            if (typeof(IDataSyncAppService).IsAssignableFrom(typeof(TService)))
            {
                return _dataSyncAppService as TService;
            }

            if (typeof(IBackupAppService).IsAssignableFrom(typeof(TService)))
            {
                return _cloudBackupAppService as TService;
            }

            if (typeof(IAutoUpdateProductProvider).IsAssignableFrom(typeof(TService)))
            {
                return this as TService;
            }

            if (typeof(IFileAppService).IsAssignableFrom(typeof(TService)))
            {
                return _fileAppService as TService;
            }

            // Any other service type falls back to the base adapter.
            return base.OnGetService<TService>();
        }

        /// <summary>
        /// When overridden in a derived class, performs initialisation.
        /// </summary>
        protected override void OnInitialise()
        {
            // The base initialises first, so GetService can return the object store before the
            // child services start.
            base.OnInitialise();

            // Get the object store.
            _objectStore = GetService<IObjectStore>();

            _dataSyncAppService.Initialise(this);
            _cloudBackupAppService.Initialise(this);
            _fileAppService.Initialise(this);
        }

        /// <summary>
        /// When overridden in a derived class, performs uninitialisation.
        /// </summary>
        protected override void OnUninitialise()
        {
            base.OnUninitialise();

            // Child services are uninitialised after the base, the reverse of the order used in
            // OnInitialise.
            _dataSyncAppService.Uninitialise();
            _cloudBackupAppService.Uninitialise();
            _fileAppService.Uninitialise();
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
            return $"Sage Data Exchange Adapter for Accounts 50 UKI ({Version.MajorVersion})";
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// 
        /// <returns>
        /// The identifier.
        /// </returns>
        protected override string OnGetId()
        {
            return $"MelroLor.AppAdapter.V{Version.MajorVersion}";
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
            return $"Accounts 50 {Version.MajorVersion}";
        }

        /// <summary>
        /// Gets the information for products for automatic update.
        /// </summary>
        /// 
        /// <returns>
        /// An enumerable set of <see cref="IAutoUpdateProductDetails"/> for the products.
        /// </returns>
        protected override IEnumerable<IAutoUpdateProductDetails> OnGetAutoUpdateProducts()
        {
            // KeyFilePath is this assembly's location, so the update check is tied to the
            // installed adapter file.
            var details = new IAutoUpdateProductDetails[]
            {
                new AutoUpdateProductDetails {
                    ProductName = "Sage 50 Accounts UKI",
                    ProductCode = "Sage.UKI.Accounts50.OverDrive.DataAdapter",
                    KeyFilePath = System.Reflection.Assembly.GetExecutingAssembly().Location,
                    Culture = "en-GB",
                },
            };

            return details;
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
            // Adds one data refresh task per dataset from the data sync service to the base tasks.
            tasks.AddRange(_dataSyncAppService.GetPersistentScheduledTasks());
            return tasks;
        }

        /// <summary>
        /// When overridden in a derived class.
        /// gets the <see cref="IAppService"/> supported by the adapter.
        /// </summary>
        /// 
        /// <returns>
        /// The services.
        /// </returns>
        protected override IEnumerable<IAppService> OnGetAppServices()
        {
            // Union drops duplicates, so a service the base already lists is not reported twice;
            // the file service is not included here.
            return base.OnGetAppServices().Union(new IAppService[] { _dataSyncAppService, _cloudBackupAppService });
        }

        /// <summary>
        /// Only a null DataSources is rejected; an empty array is valid.
        /// </summary>
        private void ValidateConfig(Config config)
        {
            // Validate config.
            if (config.DataSources == null)
            {
                throw new InvalidOperationException("Data sources not specified");
            }
        }
    }
}
