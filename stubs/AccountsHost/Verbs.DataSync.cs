// Verbs that do what the accounts program did with the data-sync launcher (part 023, MelroLor.Launcher) through
// its mixed-mode bridge (part 022, OfficeAdapterLib): the bridge's managed half turns the program's native
// records into 023's objects. The bridge's own native half is absent: the verbs call 023 as it did, and lay
// the native records the managed half reads out below 2 GB (as the 32-bit program's were; see Low).
// The engine runs in this process (EngineLauncher): DATAEXCHANGE_STORE is its store, DATAEXCHANGE_ENGINE its
// folder (with AppAdapters/).
extern alias OfficeAdapterDll;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using MelroLor.Launcher;
using Newtonsoft.Json;
using Sage.Data.Exchange.Model;
using Bridge = OfficeAdapterDll::Module1;
using GraphConfig = Sage.Core.Microsoft.Graph.Entities.Config;

namespace AccountsHost
{
    public static partial class Verbs
    {
        static Launcher StartLauncher()
        {
            var launcher = new Launcher();
            launcher.Initialise();
            return launcher;
        }

        // The native program makes the bridge's application-data parser first, which hooks up where the
        // data-exchange assemblies are found.
        static unsafe ApplicationDataParser MakeParser()
        {
            OfficeAdapterDll::OfficeAdapterLib.ApplicationDataParser native;
            Bridge.ConstructApplicationDataParser(&native);
            return new ApplicationDataParser();
        }

        // launcherconfigset FILE: the adapter settings (JSON, as the program's application data) saved.
        public static int LauncherConfigSet(string[] args)
        {
            var config = MakeParser().Parse<MelroLor.Config>(File.ReadAllText(args[0]));
            if (config == null)
            {
                Console.Error.WriteLine("not adapter settings: " + args[0]);
                return 1;
            }
            StartLauncher().SetAppAdapterConfig(config);
            Console.WriteLine("saved");
            return 0;
        }

        // launcherconfigget: the adapter settings (JSON).
        public static int LauncherConfigGet(string[] args)
        {
            Console.WriteLine(JsonConvert.SerializeObject(StartLauncher().GetAppAdapterConfig(), Formatting.Indented));
            return 0;
        }

        // launchergraphset TENANT TOKENCACHE: the Graph (Excel) settings, from the program's native
        // GraphExcelAPIAdapterConfig through the bridge.
        public static unsafe int LauncherGraphSet(string[] args)
        {
            byte* native = Low.Alloc(72);
            Low.String(native + 24, args[0]);
            Low.String(native + 48, args[1]);
            var config = Bridge.ToManagedConfig((OfficeAdapterDll::OfficeAdapterLib.ConnectivityAdapters.GraphExcelAPIAdapterConfig*)native);
            StartLauncher().SetConnectivityAdapterConfig(config);
            Console.WriteLine("saved");
            return 0;
        }

        // launchergraphget: the Graph settings: tenant, token cache.
        public static int LauncherGraphGet(string[] args)
        {
            var config = StartLauncher().GetConnectivityAdapterConfig();
            Console.WriteLine(config == null ? "none" : "tenant: " + config.TenantName + "\ntokencache: " + config.TokenCache);
            return 0;
        }

        // launchersignin: signs in to Microsoft (the account is asked for on the console) and keeps the tenant
        // and token cache as the Graph settings.
        public static int LauncherSignIn(string[] args)
        {
            var result = new Auth().GetAuthResult();
            Console.WriteLine();
            Console.WriteLine("tenant: " + result.TenantId);
            StartLauncher().SetConnectivityAdapterConfig(new GraphConfig { TenantName = result.TenantId, TokenCache = result.TokenCache });
            return 0;
        }

        // launchersync DATASET: a full sync of the dataset (each query's rows kept by the engine).
        public static int LauncherSync(string[] args)
        {
            StartLauncher().RunSync(args[0]);
            return 0;
        }

        // launcherreset DATASET: forgets the dataset's sync.
        public static int LauncherReset(string[] args)
        {
            StartLauncher().ResetSync(args[0]);
            Console.WriteLine("reset");
            return 0;
        }

        // launcherlink DATASET: links the dataset in the cloud (kept by the connectivity adapter).
        public static int LauncherLink(string[] args)
        {
            StartLauncher().LinkDataset(args[0]);
            Console.WriteLine("linked");
            return 0;
        }

        // launcherbackup DATASET: runs the dataset's cloud backup.
        public static int LauncherBackup(string[] args)
        {
            StartLauncher().RunBackup(args[0]);
            return 0;
        }

        // launcherbackups DATASET: the dataset's backups: time, files.
        public static int LauncherBackups(string[] args)
        {
            foreach (var backup in StartLauncher().ListBackup(args[0]))
                Console.WriteLine(backup.Date.ToString("yyyy-MM-ddTHH:mm:ss") + "\t" + string.Join(";", backup.Files));
            return 0;
        }

        // launchergetbackup DATASET yyyy-MM-ddTHH:mm:ss: fetches the backup taken then (its file).
        public static int LauncherGetBackup(string[] args)
        {
            string file = StartLauncher().GetBackup(args[0], DateTime.Parse(args[1], CultureInfo.InvariantCulture));
            Console.WriteLine(file ?? "no backup at " + args[1]);
            return file == null ? 1 : 0;
        }

        // launcherjobstatus DATASET DataSync|Backup|FileUpload: how the dataset's last job of that type went.
        public static int LauncherJobStatus(string[] args)
        {
            var state = StartLauncher().GetJobStatusState(args[0], (AdapterJobType)Enum.Parse(typeof(AdapterJobType), args[1], true));
            Console.WriteLine(state == null ? "none" : state.Status + "\t" + state.Time.ToString("s") + (state.Message == null ? "" : "\t" + state.Message));
            return 0;
        }

        // launcherqueue DATASET FILE TYPE NUMBER LINKTYPE LINKID [FILE TYPE NUMBER LINKTYPE LINKID ...]: adds the
        // documents to the upload queue, from the program's native vector of FileUploadItem through the bridge;
        // each item's id is the adapter's artefact id of the document's type and number.
        public static unsafe int LauncherQueue(string[] args)
        {
            int count = (args.Length - 1) / 5;
            byte* items = Low.Alloc(172 * count);
            for (int i = 0; i < count; i++)
            {
                byte* item = items + 172 * i;
                string[] a = args.Skip(1 + 5 * i).Take(5).ToArray();
                Low.String(item, a[1]);
                Low.String(item + 24, a[3]);
                Low.String(item + 48, a[4]);
                Low.String(item + 72, "");
                Low.String(item + 96, MelroLor.ArtefactIdHelper.CreateNewId(a[1], int.Parse(a[2], CultureInfo.InvariantCulture)));
                Low.String(item + 120, Path.GetFullPath(a[0]));
                Low.String(item + 144, "");
            }
            byte* vector = Low.Alloc(12);
            Low.Vector(vector, items, count, 172);
            StartLauncher().AddFilesToQueue(args[0], Bridge.ToManagedFileUploadItems((OfficeAdapterDll::std.ay*)vector));
            return 0;
        }

        // officeadapterresolve NAME: loads the assembly as the bridge does once its parser is made: found by
        // name in the data-exchange folders of the Common Files (x86) folder (on Mono that folder is "", so
        // they are taken from the current folder).
        public static int OfficeAdapterResolve(string[] args)
        {
            MakeParser();
            var assembly = Assembly.Load(args[0]);
            Console.WriteLine(assembly.FullName + "\n" + assembly.Location);
            return 0;
        }
    }
}
