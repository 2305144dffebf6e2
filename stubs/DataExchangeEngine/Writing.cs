// Stand-in for the data-exchange engine's writing side (absent): it applies the verbs the cloud sends to an
// adapter's verb types, queues files for upload and uploads them (here: copies them into a folder, whose
// address is the artefact's URL), and runs an adapter's backup. The accounts program's SDO COM server is
// registered for the adapter as COM would have made it: the SDO stand-in, through the adapter's SetEngine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange.Model;

namespace DataExchangeEngine
{
    public static class Writing
    {
        public const string Usage = @"
  apply DATASET FILE          applies the verbs of FILE (JSON: [{""verb"": NAME, ""payload"": {...}}, ...]) in order
  upload DATASET FILE OUT     queues the files of FILE (JSON: [{""id"", ""filePath"", ""type"", ""linkType"", ""linkId""}, ...])
                              and uploads the queue into OUT
  backup DATASET              runs the dataset's cloud backup: the backups to upload and the notification";

        public static bool Run(Engine engine, AppAdapter adapter, List<string> args, out int code)
        {
            code = 0;
            switch (args[0])
            {
                case "apply":
                    RegisterSdo(adapter);
                    code = Apply(adapter.GetService<IDataSyncAppService>(), args[1], JToken.Parse(File.ReadAllText(args[2])));
                    return true;
                case "upload":
                    RegisterSdo(adapter);
                    engine.UploadFolder = Path.GetFullPath(args[3]);
                    Upload(engine, adapter, args[1], JArray.Parse(File.ReadAllText(args[2])));
                    return true;
                case "backup":
                    var service = adapter.GetService<IBackupAppService>();
                    var dataset = service.GetDatasets().FirstOrDefault(d => d.Identifier == args[1])
                        ?? throw new InvalidOperationException("No backup dataset " + args[1]);
                    var backup = service.GetBackupProcessor().CreateBackup(dataset);
                    bool any = backup.Run(new Progress(), out string text);
                    Console.WriteLine(any ? "backups to upload:" : "no backups to upload");
                    backup.FilesList.ForEach(f => Console.WriteLine("  " + f));
                    Console.WriteLine("to: " + string.Join(", ", service.ToNotificationAddresses(dataset)) + "\ncc: " + string.Join(", ", service.CcNotificationAddresses(dataset)));
                    Console.WriteLine(text);
                    return true;
            }
            return false;
        }

        /// <summary>Hands the SDO stand-in to every SetEngine(version, ISDOEngine) of the adapter's assembly.</summary>
        static void RegisterSdo(AppAdapter adapter)
        {
            var engine = new SdoEngine();
            foreach (var method in adapter.GetType().Assembly.GetTypes().Select(t => t.GetMethod("SetEngine", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string), typeof(ISDOEngine) }, null)).Where(m => m != null))
                method.Invoke(null, new object[] { "24", engine });
        }

        static int Apply(IDataSyncAppService sync, string datasetId, JToken file)
        {
            var dataset = sync.GetDatasets().FirstOrDefault(d => d.Identifier == datasetId)
                ?? throw new InvalidOperationException("No dataset " + datasetId);
            var verbTypes = sync.GetVerbWriter().GetVerbTypes().ToList();
            int failed = 0;
            foreach (JObject item in file is JArray array ? array.Children<JObject>().ToArray() : new[] { (JObject)file })
            {
                string name = (string)item["verb"];
                var verbType = verbTypes.FirstOrDefault(v => v.Name == name);
                if (verbType == null)
                {
                    Console.WriteLine($"{name}: no such verb (verbs: {string.Join(", ", verbTypes.Select(v => v.Name))})");
                    failed++;
                    continue;
                }
                var context = new VerbDataContext(verbType, dataset);
                try
                {
                    verbType.ApplyVerb(context, item["payload"].ToString());
                    Console.WriteLine($"{name}: applied" + (context.LastCreatedId != null ? ", id " + context.LastCreatedId : ""));
                }
                catch (VerbExecutionException e)
                {
                    Console.WriteLine($"{name}: refused: " + string.Join(" | ", e.NotificationMessages.Select(m => m.Message.Trim())));
                    failed++;
                }
            }
            return failed == 0 ? 0 : 1;
        }

        static void Upload(Engine engine, AppAdapter adapter, string datasetId, JArray items)
        {
            var files = adapter.GetService<IFileAppService>();
            var dataset = files.GetDatasets().FirstOrDefault(d => d.Identifier == datasetId)
                ?? throw new InvalidOperationException("No dataset " + datasetId);
            var storage = files.GetFileStorage().First();
            foreach (JObject item in items)
                storage.Add(new FileUploadItem
                {
                    Id = (string)item["id"],
                    FilePath = (string)item["filePath"],
                    ResourceSpecification = new ArtefactResourceSpecification { Type = (string)item["type"], LinkType = (string)item["linkType"], LinkId = (string)item["linkId"] }
                });
            var sync = (IDataSyncAppServiceWithFileSync)adapter.GetService<IDataSyncAppService>();
            var context = new DataContext(sync, sync.GetConnectivityAdapter(dataset), dataset, null);
            foreach (var query in sync.GetFileExtractor().GetFileQueries())
                foreach (var result in query.Run(context))
                {
                    var item = result.FileUploadItem;
                    string url = engine.BuildArtefactUrl(dataset, (ArtefactResourceSpecification)item.ResourceSpecification);
                    string folder = new Uri(url).LocalPath;
                    Directory.CreateDirectory(folder);
                    File.Copy(item.FilePath, Path.Combine(folder, Path.GetFileName(item.FilePath)), true);
                    result.OnUploadComplete();
                    Console.WriteLine($"uploaded {item.FilePath} -> {url}");
                }
        }

        class Progress : INotifyProgress
        {
            public void Notify(string message, int percent) => Console.WriteLine($"{percent}% {message}");
        }
    }

    /// <summary>The engine's file resource service: where an uploaded artefact is found (a folder here).</summary>
    public partial class Engine : IFileResourceService
    {
        public string UploadFolder { get; set; }

        public string BuildArtefactUrl(IDataset dataset, ArtefactResourceSpecification specification)
            => new Uri(Path.Combine(UploadFolder, dataset.Identifier, specification.Type, specification.LinkId ?? "") + "/").AbsoluteUri;
    }
}
