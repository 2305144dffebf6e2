// Stand-in for the data-exchange framework's adapter and service model (Sage.Data.Exchange.Model): the
// adapter and app-service bases the engine loads, the object store, datasets, scheduled tasks and backups.
// Written from what the adapters (024, 023) call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Sage.Data.Exchange.Model
{
    [Flags]
    public enum AdapterCapabilities { None = 0, SupportsDeletions = 1 }

    /// <summary>Marks the adapter class the engine loads.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AppAdapterAttribute : Attribute { }

    /// <summary>Names the adapter a JSON configuration provider configures.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class JsonConfiguresAdapterAttribute : Attribute
    {
        public JsonConfiguresAdapterAttribute(Type adapterType)
        {
            AdapterType = adapterType;
        }

        public Type AdapterType { get; private set; }
    }

    public interface IServiceLocator
    {
        T GetService<T>() where T : class;
    }

    public interface IAdapter : IServiceLocator
    {
        string Id { get; }
        string Name { get; }
        string Description { get; }
    }

    public interface IJsonAdapterConfigurationProvider
    {
        string GetConfig(IAdapter adapter);
        void SetConfig(IAdapter adapter, string configJson);
    }

    public static class JsonSerializerHelper
    {
        public static string Serialize(object value) => JsonConvert.SerializeObject(value, Formatting.Indented);

        public static T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    /// <summary>Values kept by the engine for an adapter, by domain and key.</summary>
    public interface IObjectStore
    {
        bool TryGetValue<T>(string domain, string key, out T value);
        void SetValue<T>(string domain, string key, T value);
    }

    /// <summary>An object store of JSON files: folder/domain/key.json.</summary>
    public class JsonFileObjectStore : IObjectStore
    {
        private readonly string _folder;

        public JsonFileObjectStore(string folder)
        {
            _folder = folder;
        }

        public string PathOf(string domain, string key) => Path.Combine(_folder, domain, key + ".json");

        public bool TryGetValue<T>(string domain, string key, out T value)
        {
            string path = PathOf(domain, key);
            value = default(T);
            if (!File.Exists(path)) return false;
            value = JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
            return true;
        }

        public void SetValue<T>(string domain, string key, T value)
        {
            string path = PathOf(domain, key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(value, Formatting.Indented));
        }
    }

    public interface IDataset
    {
        string Identifier { get; }
        string Name { get; }
        string Description { get; }
    }

    public interface IAutoUpdateProductDetails
    {
        string ProductName { get; }
        string ProductCode { get; }
        string KeyFilePath { get; }
        string Culture { get; }
    }

    public class AutoUpdateProductDetails : IAutoUpdateProductDetails
    {
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string KeyFilePath { get; set; }
        public string Culture { get; set; }
    }

    public interface IAutoUpdateProductProvider
    {
        IEnumerable<IAutoUpdateProductDetails> GetAutoUpdateProducts();
    }

    /// <summary>A task the engine runs on a schedule, kept beyond the adapter's lifetime.</summary>
    public interface IPersistentScheduledTask
    {
        string Id { get; }
        string AppServiceId { get; }
        IDataset Dataset { get; }
        TimeSpan Interval { get; }
        DateTime? Start { get; }
        DateTime NextRun(DateTime now);
    }

    /// <summary>Refreshes (reads and uploads) a dataset's data every interval from the start time.</summary>
    public class DataRefreshTask : IPersistentScheduledTask
    {
        public DataRefreshTask(string appServiceId, IDataset dataset, TimeSpan interval, DateTime? start)
        {
            AppServiceId = appServiceId;
            Dataset = dataset;
            Interval = interval;
            Start = start;
        }

        public string Id => $"{AppServiceId}.DataRefresh.{Dataset.Identifier}";
        public string AppServiceId { get; private set; }
        public IDataset Dataset { get; private set; }
        public TimeSpan Interval { get; private set; }
        public DateTime? Start { get; private set; }

        public DateTime NextRun(DateTime now)
        {
            DateTime start = Start ?? now;
            if (start >= now || Interval <= TimeSpan.Zero) return start;
            long periods = (now - start).Ticks / Interval.Ticks + 1;
            return start + TimeSpan.FromTicks(Interval.Ticks * periods);
        }
    }

    /// <summary>The adapter's version, from its assembly.</summary>
    public class AdapterVersion
    {
        public AdapterVersion(System.Version version)
        {
            MajorVersion = version.Major;
            MinorVersion = version.Minor;
        }

        public int MajorVersion { get; private set; }
        public int MinorVersion { get; private set; }
    }

    public abstract class AppAdapter : IAdapter, IAutoUpdateProductProvider
    {
        private IServiceLocator _engineServices;

        public string Id => OnGetId();
        public string Name => OnGetName();
        public string Description => OnGetDescription();
        public AdapterVersion Version => new AdapterVersion(GetType().Assembly.GetName().Version);

        /// <summary>Called by the engine with the services it offers (the object store, ...).</summary>
        public void Initialise(IServiceLocator engineServices)
        {
            _engineServices = engineServices;
            OnInitialise();
        }

        public void Uninitialise() => OnUninitialise();

        public T GetService<T>() where T : class => OnGetService<T>();
        public IEnumerable<IAutoUpdateProductDetails> GetAutoUpdateProducts() => OnGetAutoUpdateProducts();
        public IEnumerable<IPersistentScheduledTask> GetPersistentScheduledTasks() => OnGetPersistentScheduledTasks();
        public IEnumerable<IAppService> GetAppServices() => OnGetAppServices();

        protected virtual T OnGetService<T>() where T : class => _engineServices?.GetService<T>();
        protected virtual void OnInitialise() { }
        protected virtual void OnUninitialise() { }
        protected abstract string OnGetId();
        protected abstract string OnGetName();
        protected virtual string OnGetDescription() => string.Empty;
        protected virtual IEnumerable<IAutoUpdateProductDetails> OnGetAutoUpdateProducts() => Enumerable.Empty<IAutoUpdateProductDetails>();
        protected virtual IEnumerable<IPersistentScheduledTask> OnGetPersistentScheduledTasks() => Enumerable.Empty<IPersistentScheduledTask>();
        protected virtual IEnumerable<IAppService> OnGetAppServices() => Enumerable.Empty<IAppService>();
    }

    public interface IAppService : IServiceLocator
    {
        string Id { get; }
        string Name { get; }
        string Description { get; }
        AppAdapter AppAdapter { get; }
        IEnumerable<IDataset> GetDatasets();
        string GetConnectivityAdapter(IDataset dataset);
    }

    /// <summary>The base of an adapter's services.</summary>
    public abstract class AppService : IAppService
    {
        protected AppService() { }

        protected AppService(AppAdapter appAdapter)
        {
            AppAdapter = appAdapter;
        }

        public AppAdapter AppAdapter { get; protected set; }
        public string Id => OnGetId();
        public string Name => OnGetName();
        public string Description => OnGetDescription();

        public void Initialise(AppAdapter appAdapter)
        {
            AppAdapter = appAdapter;
            OnInitialise();
        }

        public void Uninitialise() => OnUninitialise();
        public IEnumerable<IDataset> GetDatasets() => OnGetDatasets();
        public IEnumerable<IPersistentScheduledTask> GetPersistentScheduledTasks() => OnGetPersistentScheduledTasks();
        public string GetConnectivityAdapter(IDataset dataset) => OnGetConnectivityAdapter(dataset);
        public T GetService<T>() where T : class => this as T ?? AppAdapter?.GetService<T>();

        protected IPersistentScheduledTask GetDataRefreshTask(IDataset dataset, TimeSpan interval, DateTime? start)
            => new DataRefreshTask(Id, dataset, interval, start);

        protected virtual void OnInitialise() { }
        protected virtual void OnUninitialise() { }
        protected abstract string OnGetId();
        protected abstract string OnGetName();
        protected virtual string OnGetDescription() => string.Empty;
        protected virtual IEnumerable<IDataset> OnGetDatasets() => Enumerable.Empty<IDataset>();
        protected virtual string OnGetConnectivityAdapter(IDataset dataset) => null;
        protected virtual IEnumerable<IPersistentScheduledTask> OnGetPersistentScheduledTasks() => Enumerable.Empty<IPersistentScheduledTask>();
    }

    public interface IDataSyncExtractor
    {
        IEnumerable<IDataQuery> GetQueries();
    }

    public interface IDataSyncVerbWriter
    {
        IEnumerable<IVerbType> GetVerbTypes();
    }

    public interface IDataSyncAppService : IAppService
    {
        IDataSyncExtractor GetExtractor();
        IDataSyncVerbWriter GetVerbWriter();
        AdapterCapabilities Capabilities { get; }
    }

    public interface IDataSyncFileExtractor
    {
        IEnumerable<IFileQuery> GetFileQueries();
    }

    public interface IDataSyncAppServiceWithFileSync : IDataSyncAppService
    {
        IDataSyncFileExtractor GetFileExtractor();
    }

    public interface INotifyProgress
    {
        void Notify(string message, int percent);
    }

    public interface IBackup
    {
        List<string> FilesList { get; }
        bool Run(INotifyProgress progress, out string notificationText);
    }

    public interface IBackupWithOptionalDeletion : IBackup
    {
        bool ShouldDeleteFiles { get; }
    }

    public abstract class Backup : IBackup
    {
        public List<string> FilesList { get; } = new List<string>();

        public bool Run(INotifyProgress progress, out string notificationText) => OnRun(progress, out notificationText);

        protected abstract bool OnRun(INotifyProgress progress, out string notificationText);
    }

    public interface IBackupProcessor
    {
        IBackup CreateBackup(IDataset dataset);
    }

    public abstract class BackupProcessor : IBackupProcessor
    {
        protected BackupProcessor(IBackupAppService appService)
        {
            AppService = appService;
        }

        public IBackupAppService AppService { get; private set; }

        public abstract IBackup CreateBackup(IDataset dataset);
    }

    public interface IBackupAppService : IAppService
    {
        IBackupProcessor GetBackupProcessor();
        List<string> ToNotificationAddresses(IDataset dataset);
        List<string> CcNotificationAddresses(IDataset dataset);
    }

    public abstract class BackupAppService : AppService, IBackupAppService
    {
        protected BackupAppService(AppAdapter appAdapter) : base(appAdapter) { }

        public IBackupProcessor GetBackupProcessor() => OnGetBackupProcessor();
        public List<string> ToNotificationAddresses(IDataset dataset) => OnToNotificationAddresses(dataset);
        public List<string> CcNotificationAddresses(IDataset dataset) => OnCcNotificationAddresses(dataset);

        protected abstract IBackupProcessor OnGetBackupProcessor();
        protected virtual List<string> OnToNotificationAddresses(IDataset dataset) => new List<string>();
        protected virtual List<string> OnCcNotificationAddresses(IDataset dataset) => new List<string>();
    }
}

namespace Sage.Data.Exchange
{
    using Sage.Data.Exchange.Model;

    /// <summary>The base of a data-sync service: its extractor (queries) and verb writer.</summary>
    public abstract class DataSyncAppService : AppService, IDataSyncAppService
    {
        protected DataSyncAppService(AppAdapter appAdapter) : base(appAdapter) { }

        public AdapterCapabilities Capabilities => OnGetCapabilities();
        public IDataSyncExtractor GetExtractor() => OnGetExtractor();
        public IDataSyncVerbWriter GetVerbWriter() => OnGetVerbWriter();

        protected abstract IDataSyncExtractor OnGetExtractor();
        protected virtual IDataSyncVerbWriter OnGetVerbWriter() => null;
        protected virtual AdapterCapabilities OnGetCapabilities() => AdapterCapabilities.None;
    }
}
