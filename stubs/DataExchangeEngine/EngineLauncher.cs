// Stand-in for the data-exchange engine's front door (Sage.Data.Exchange.Engine.EngineLauncher), through which a
// program (023, MelroLor.Launcher) drives the engine: it runs the engine in the caller's process, over the same
// object store as the engine program (DATAEXCHANGE_STORE, else the user's DataExchange folder) and the adapters
// of the engine's AppAdapters folder (DATAEXCHANGE_ENGINE names the engine's folder, else this assembly's).
// The connectivity adapters (the cloud) are absent: a sync's rows and a backup's files go to
// <store>/<connectivity adapter>/<dataset>/, and the engine keeps each job's last state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataExchangeEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.Engine
{
    public static class EngineLauncher
    {
        private static DataExchangeEngine.Engine _engine;
        private static JsonFileObjectStore _store;
        private static string _storeFolder;
        private static List<AppAdapter> _adapters;

        public static void Initialise()
        {
            if (_engine != null) return;
            _storeFolder = Environment.GetEnvironmentVariable("DATAEXCHANGE_STORE")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DataExchange");
            string home = Environment.GetEnvironmentVariable("DATAEXCHANGE_ENGINE") ?? Path.GetDirectoryName(typeof(EngineLauncher).Assembly.Location);
            _store = new JsonFileObjectStore(_storeFolder);
            _engine = new DataExchangeEngine.Engine(_storeFolder) { AdaptersFolder = Path.Combine(home, "AppAdapters") };
            _adapters = _engine.LoadAdapters();
        }

        private static AppAdapter Adapter(string appAdapter)
        {
            if (_engine == null) throw new InvalidOperationException("The engine is not initialised.");
            return _adapters.FirstOrDefault(a => a.Id == appAdapter)
                ?? throw new InvalidOperationException("No adapter " + appAdapter + " in " + _engine.AdaptersFolder);
        }

        private static T Service<T>(string appAdapter) where T : class
            => Adapter(appAdapter).GetService<T>() ?? throw new InvalidOperationException(appAdapter + " has no " + typeof(T).Name);

        private static IDataset Dataset(IAppService service, string datasetId)
            => service.GetDatasets().FirstOrDefault(d => d.Identifier == datasetId)
                ?? throw new InvalidOperationException("No dataset " + datasetId + " for " + service.Id);

        private static string Folder(string connectivityAdapter, string datasetId) => Path.Combine(_storeFolder, connectivityAdapter, datasetId);

        public static void SetAppAdapterConfig(string appAdapter, object config)
        {
            var adapter = Adapter(appAdapter);
            _engine.ConfigurationProvider(adapter).SetConfig(adapter, JsonConvert.SerializeObject(config));
        }

        public static T GetAppAdapterConfig<T>(string appAdapter)
        {
            var adapter = Adapter(appAdapter);
            return JsonConvert.DeserializeObject<T>(_engine.ConfigurationProvider(adapter).GetConfig(adapter));
        }

        public static void SetConnectivityAdapterConfig(string connectivityAdapter, object config)
            => _store.SetValue(connectivityAdapter, "Config", config);

        public static T GetConnectivityAdapterConfig<T>(string connectivityAdapter)
            => _store.TryGetValue(connectivityAdapter, "Config", out T config) ? config : default(T);

        /// <summary>A full sync of the dataset: every query's rows to the connectivity adapter's folder.</summary>
        public static void RunDataSync(string appAdapter, string connectivityAdapter, string datasetId)
        {
            var service = Service<IDataSyncAppService>(appAdapter);
            var dataset = Dataset(service, datasetId);
            Job(appAdapter, AdapterJobType.DataSync, datasetId, () => _engine.Sync(service, dataset, Folder(connectivityAdapter, datasetId), new string[0]));
        }

        /// <summary>Forgets what was synced: the dataset's synced data and its sync states, so the next sync
        /// starts afresh.</summary>
        public static void ResetDataSync(string appAdapter, string connectivityAdapter, string datasetId)
        {
            Adapter(appAdapter);
            string folder = Folder(connectivityAdapter, datasetId);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            var state = GetState(appAdapter);
            state.JobStatuses.RemoveAll(s => s.Dataset == datasetId && s.JobType == AdapterJobType.DataSync);
            _store.SetValue("Engine", "State." + appAdapter, state);
        }

        public static void LinkDataset(string appAdapter, string connectivityAdapter, string datasetId)
        {
            var dataset = Dataset(Service<IDataSyncAppService>(appAdapter), datasetId);
            _store.SetValue(connectivityAdapter, "Link." + datasetId, new { AppAdapter = appAdapter, Dataset = dataset.Identifier, dataset.Name, Linked = DateTime.Now });
        }

        /// <summary>Runs the adapter's backup of the dataset and keeps the files it gives, with their status,
        /// under the dataset's backup connectivity adapter.</summary>
        public static void RunBackup(string appAdapter, string connectivityAdapter, string datasetId)
        {
            var service = Service<IBackupAppService>(appAdapter);
            var dataset = Dataset(service, datasetId);
            string backupAdapter = service.GetConnectivityAdapter(dataset) ?? connectivityAdapter;
            Job(appAdapter, AdapterJobType.Backup, datasetId, () =>
            {
                var backup = service.GetBackupProcessor().CreateBackup(dataset);
                bool run = backup.Run(new ConsoleProgress(), out string notificationText);
                Console.WriteLine(notificationText);
                if (!run) return;
                var status = new BackupStatus { Dataset = datasetId, Date = DateTime.Now, Succeeded = true, NotificationText = notificationText };
                string folder = Path.Combine(Folder(backupAdapter, datasetId), status.Date.ToString("yyyyMMddHHmmss"));
                Directory.CreateDirectory(folder);
                foreach (string file in backup.FilesList)
                {
                    string copy = Path.Combine(folder, Path.GetFileName(file));
                    File.Copy(file, copy, true);
                    status.Files.Add(copy);
                    if ((backup as IBackupWithOptionalDeletion)?.ShouldDeleteFiles == true) File.Delete(file);
                }
                var backups = ListBackup(appAdapter, connectivityAdapter, datasetId);
                backups.Add(status);
                _store.SetValue(backupAdapter, "Backups." + datasetId, backups);
                Console.WriteLine($"backup {datasetId}: {status.Files.Count} file(s) to {folder}");
            });
        }

        public static IList<BackupStatus> ListBackup(string appAdapter, string connectivityAdapter, string datasetId)
        {
            var service = Service<IBackupAppService>(appAdapter);
            string backupAdapter = service.GetConnectivityAdapter(Dataset(service, datasetId)) ?? connectivityAdapter;
            return _store.TryGetValue(backupAdapter, "Backups." + datasetId, out List<BackupStatus> backups) ? backups : new List<BackupStatus>();
        }

        /// <summary>The kept file of the dataset's backup taken at that time (to the second), or null.</summary>
        public static string GetBackup(string appAdapter, string connectivityAdapter, string datasetId, DateTime backupDate)
            => ListBackup(appAdapter, connectivityAdapter, datasetId)
                .LastOrDefault(b => Math.Abs((b.Date - backupDate).TotalSeconds) < 1)?.Files.FirstOrDefault();

        public static AdapterState GetState(string appAdapter, string datasetId)
        {
            Adapter(appAdapter);
            var state = GetState(appAdapter);
            state.JobStatuses.RemoveAll(s => s.Dataset != datasetId);
            return state;
        }

        /// <summary>Queues the files for upload in the adapter's file storage (the first one unless named);
        /// the queue is kept in the store as the adapter's FileQueue.&lt;dataset&gt; (id, filePath, type, linkType,
        /// linkId each), the list the engine program's upload command takes.</summary>
        public static void SetFileItems(string appAdapter, string datasetId, IEnumerable<FileUploadItem> fileUploadItems, string fileStorageId)
        {
            var storages = Service<IFileAppService>(appAdapter).GetFileStorage();
            var storage = (fileStorageId == null ? storages.FirstOrDefault() : storages.FirstOrDefault(s => s.Id == fileStorageId))
                ?? throw new InvalidOperationException("No file storage " + fileStorageId);
            _store.TryGetValue(appAdapter, "FileQueue." + datasetId, out JArray queue);
            queue = queue ?? new JArray();
            foreach (var item in fileUploadItems)
            {
                storage.Add(item);
                var specification = item.ResourceSpecification as ArtefactResourceSpecification;
                queue.Add(new JObject { ["id"] = item.Id, ["filePath"] = item.FilePath, ["type"] = specification?.Type, ["linkType"] = specification?.LinkType, ["linkId"] = specification?.LinkId });
                Console.WriteLine($"queued: {item.Id} {item.FilePath}");
            }
            _store.SetValue(appAdapter, "FileQueue." + datasetId, queue);
        }

        private static AdapterState GetState(string appAdapter)
            => _store.TryGetValue("Engine", "State." + appAdapter, out AdapterState state) ? state : new AdapterState { AppAdapter = appAdapter };

        /// <summary>Runs a job, keeping its state (running, then succeeded or failed) for the dataset.</summary>
        private static void Job(string appAdapter, AdapterJobType jobType, string datasetId, Action run)
        {
            void Keep(ScheduledTaskStatus status, string message)
            {
                var state = GetState(appAdapter);
                state.JobStatuses.Add(new JobStatus { JobType = jobType, Dataset = datasetId, JobState = new PersistentScheduledTaskState { Status = status, Time = DateTime.Now, Message = message } });
                _store.SetValue("Engine", "State." + appAdapter, state);
            }
            Keep(ScheduledTaskStatus.Running, null);
            try
            {
                run();
            }
            catch (Exception e)
            {
                Keep(ScheduledTaskStatus.Failed, e.Message);
                throw;
            }
            Keep(ScheduledTaskStatus.Succeeded, null);
        }

        private class ConsoleProgress : INotifyProgress
        {
            public void Notify(string message, int percent) => Console.WriteLine($"{percent}% {message}");
        }
    }
}
