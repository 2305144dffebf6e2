// Stand-in for the data-exchange engine (absent): it finds the adapters ([AppAdapter] classes) in its
// AppAdapters folder, initialises them with its services (an object store of JSON files), and runs their
// jobs from the command line: the adapter's details, its JSON configuration, its datasets and scheduled
// tasks, and a data sync that runs the adapter's queries for a dataset. The upload (the connectivity
// adapter) is absent: each query's rows are written to <out>/<query>.json instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;

namespace DataExchangeEngine
{
    public static class Program
    {
        const string Usage = @"usage: DataExchangeEngine [--store DIR] [--adapter ID] <command>
  info                        the adapter's id, name, description, auto-update products and services
  config-get                  the adapter's configuration (JSON)
  config-set FILE             saves FILE as the adapter's configuration
  datasets                    the data-sync datasets
  tasks                       the persistent scheduled tasks
  run TASK OUT                runs a data-refresh task: syncs its dataset into OUT
  sync DATASET OUT [QUERY..]  runs the dataset's queries (all but sub-queries), one OUT/<query>.json each";

        public static int Main(string[] args)
        {
            var list = args.ToList();
            string store = Option(list, "--store") ?? Environment.GetEnvironmentVariable("DATAEXCHANGE_STORE")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DataExchange");
            string adapterId = Option(list, "--adapter");
            if (list.Count == 0)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            try
            {
                var engine = new Engine(store);
                var adapter = engine.LoadAdapters().FirstOrDefault(a => adapterId == null || a.Id == adapterId)
                    ?? throw new InvalidOperationException("No adapter found in " + engine.AdaptersFolder);
                try
                {
                    return Run(engine, adapter, list);
                }
                finally
                {
                    adapter.Uninitialise();
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return 1;
            }
        }

        static string Option(List<string> args, string name)
        {
            int i = args.IndexOf(name);
            if (i < 0 || i + 1 >= args.Count) return null;
            string value = args[i + 1];
            args.RemoveRange(i, 2);
            return value;
        }

        static int Run(Engine engine, AppAdapter adapter, List<string> args)
        {
            var sync = adapter.GetService<IDataSyncAppService>();
            switch (args[0])
            {
                case "info":
                    Console.WriteLine($"id: {adapter.Id}\nname: {adapter.Name}\ndescription: {adapter.Description}");
                    foreach (var p in adapter.GetAutoUpdateProducts())
                        Console.WriteLine($"auto-update: {p.ProductName} | {p.ProductCode} | {p.KeyFilePath} | {p.Culture}");
                    foreach (var s in adapter.GetAppServices())
                        Console.WriteLine($"service: {s.Id} | {s.Name} | {s.Description}");
                    return 0;
                case "config-get":
                    Console.WriteLine(engine.ConfigurationProvider(adapter).GetConfig(adapter));
                    return 0;
                case "config-set":
                    engine.ConfigurationProvider(adapter).SetConfig(adapter, File.ReadAllText(args[1]));
                    Console.WriteLine("saved");
                    return 0;
                case "datasets":
                    foreach (var d in sync.GetDatasets())
                        Console.WriteLine($"{d.Identifier}\t{d.Name}");
                    return 0;
                case "tasks":
                    foreach (var t in adapter.GetPersistentScheduledTasks())
                        Console.WriteLine($"{t.Id}\t{t.Dataset.Name}\tevery {t.Interval}\tfrom {(t.Start.HasValue ? t.Start.Value.ToString("s") : "now")}\tnext {t.NextRun(DateTime.Now):s}");
                    return 0;
                case "run":
                    var task = adapter.GetPersistentScheduledTasks().FirstOrDefault(t => t.Id == args[1])
                        ?? throw new InvalidOperationException("No task " + args[1]);
                    engine.Sync(sync, task.Dataset, args[2], new string[0]);
                    return 0;
                case "sync":
                    var dataset = sync.GetDatasets().FirstOrDefault(d => d.Identifier == args[1])
                        ?? throw new InvalidOperationException("No dataset " + args[1]);
                    engine.Sync(sync, dataset, args[2], args.Skip(3).ToArray());
                    return 0;
                default:
                    if (Writing.Run(engine, adapter, args, out int code)) return code;
                    Console.Error.WriteLine(Usage + Writing.Usage);
                    return 2;
            }
        }
    }

    /// <summary>The engine's part: its services, the adapters it loads, and the sync it runs.</summary>
    public partial class Engine : IServiceLocator
    {
        private readonly IObjectStore _store;
        private readonly List<Assembly> _assemblies = new List<Assembly>();

        public Engine(string storeFolder)
        {
            _store = new JsonFileObjectStore(storeFolder);
        }

        public string AdaptersFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppAdapters");

        public T GetService<T>() where T : class => _store as T ?? this as T;

        /// <summary>Every [AppAdapter] class in the dlls of AppAdapters/*/, made and initialised.</summary>
        public List<AppAdapter> LoadAdapters()
        {
            var adapters = new List<AppAdapter>();
            if (!Directory.Exists(AdaptersFolder)) return adapters;
            foreach (string file in Directory.GetDirectories(AdaptersFolder).SelectMany(d => Directory.GetFiles(d, "*.dll")).OrderBy(f => f))
            {
                Assembly assembly = Assembly.LoadFrom(file);
                _assemblies.Add(assembly);
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types.Where(t => typeof(AppAdapter).IsAssignableFrom(t) && t.GetCustomAttribute<AppAdapterAttribute>() != null))
                {
                    var adapter = (AppAdapter)Activator.CreateInstance(type);
                    adapter.Initialise(this);
                    adapters.Add(adapter);
                }
            }
            return adapters;
        }

        /// <summary>The [JsonConfiguresAdapter] class of the adapter's assembly.</summary>
        public IJsonAdapterConfigurationProvider ConfigurationProvider(AppAdapter adapter)
        {
            var type = adapter.GetType().Assembly.GetTypes().FirstOrDefault(t =>
                t.GetCustomAttribute<JsonConfiguresAdapterAttribute>()?.AdapterType == adapter.GetType())
                ?? throw new InvalidOperationException("The adapter has no JSON configuration provider.");
            return (IJsonAdapterConfigurationProvider)Activator.CreateInstance(type);
        }

        /// <summary>Runs the dataset's queries (the named ones, or all that are not sub-queries) and writes
        /// each one's schema and rows to folder/<query>.json, as the upload would have sent them.</summary>
        public void Sync(IDataSyncAppService service, IDataset dataset, string folder, string[] names)
        {
            Directory.CreateDirectory(folder);
            string connectivityAdapter = service.GetConnectivityAdapter(dataset);
            foreach (var query in service.GetExtractor().GetQueries())
            {
                if (names.Length > 0 ? !names.Contains(query.Name) : query.IsSubQueryOnly) continue;
                var result = new JObject();
                int count = 0;
                using (var reader = query.Run(new DataContext(service, connectivityAdapter, dataset, query)))
                {
                    var schema = reader.GetSchema();
                    result["name"] = query.Name;
                    result["key"] = schema.Key?.Name;
                    result["formatting"] = query.Formatting.ToString();
                    result["schema"] = new JArray(schema.Properties.Select(p => new JObject { ["name"] = p.Name, ["type"] = p.Type?.Name }));
                    var rows = new JArray();
                    while (reader.Read())
                    {
                        var values = reader.GetValues();
                        var row = new JObject();
                        for (int i = 0; i < schema.Properties.Length; i++)
                            row[schema.Properties[i].Name] = values[i] == null ? JValue.CreateNull() : JToken.FromObject(values[i]);
                        rows.Add(row);
                        count++;
                    }
                    result["rows"] = rows;
                }
                File.WriteAllText(Path.Combine(folder, query.Name + ".json"), result.ToString(Formatting.Indented));
                Console.WriteLine($"{query.Name}: {count} rows");
            }
        }
    }
}
