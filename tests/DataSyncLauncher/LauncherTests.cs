using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.DataSyncLauncher
{
    // 023 (the data-sync launcher) and 022 (its bridge's managed half) as the accounts program drives them: the
    // AccountsHost launcher verbs, with the engine (EngineLauncher) in that process over a store in a temp
    // folder, the adapter (024) of the engine stand-in's AppAdapters, and the stand-in accounts database.
    public sealed class Accounts : IDisposable
    {
        static readonly string Bin = Path.Combine(Repo.Root, "stubs/AccountsHost/bin/Debug/net48");
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// "0" until StartDataService picks a real port.
        /// </summary>
        public string UdpPort = "0";
        Process _service;

        public Accounts()
        {
            Directory.CreateDirectory(Dir);
            Process.Start(new ProcessStartInfo("sh", "'" + Path.Combine(Repo.Root, "stubs/AccountsData/make-db.sh") + "' '" + Dir + "'") { UseShellExecute = false }).WaitForExit();
        }

        public string Store(string relative) => Path.Combine(Dir, "store", relative);

        public (int code, string output) TryHost(string arguments, string input = null, string workingDirectory = null)
        {
            var start = new ProcessStartInfo("mono", "'" + Path.Combine(Bin, "AccountsHost.exe") + "' " + arguments)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true, WorkingDirectory = workingDirectory ?? Dir };
            start.EnvironmentVariables["ODBCSYSINI"] = Path.Combine(Repo.Root, "stubs/AccountsData");
            start.EnvironmentVariables["ODBCINI"] = Path.Combine(Dir, "odbc.ini");
            // The host finds the store, engine, data-service state and port through these
            // variables, so every run of one Accounts shares them.
            start.EnvironmentVariables["DATAEXCHANGE_STORE"] = Path.Combine(Dir, "store");
            start.EnvironmentVariables["DATAEXCHANGE_ENGINE"] = Path.Combine(Repo.Root, "stubs/DataExchangeEngine/bin/Debug/net48");
            start.EnvironmentVariables["SG50_STANDIN_DIR"] = Path.Combine(Dir, "ds");
            start.EnvironmentVariables["SG50_UDP_PORT"] = UdpPort;
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(input ?? "");
                // Standard input is closed after the given text, so a prompt reading it sees end
                // of input instead of waiting forever.
                process.StandardInput.Close();
                // Standard error is drained in the background so that neither pipe can fill and
                // stall the host.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output + error.Result);
            }
        }

        public string Host(string arguments, string input = null)
        {
            var (code, output) = TryHost(arguments, input);
            Assert.True(code == 0, output);
            return output;
        }

        public string WriteFile(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        public void Configure(string path = "/srv/company")
            => Host("launcherconfigset '" + WriteFile("config.json", "{ \"dataSources\": [ { \"identifier\": \"C1\", \"dsn\": \"SageLine50v24\", \"path\": " +
                new JValue(path).ToString(Newtonsoft.Json.Formatting.None) + ", \"useBackup\": true, \"backupConnectivityAdapter\": \"Backups\" } ], \"dataRefreshInterval\": \"02:00:00\" }") + "'");

        // The data service stand-in, from its seed state plus the rows given, on a free UDP port.
        public void StartDataService(params string[] rows)
        {
            string state = Path.Combine(Dir, "ds");
            // File.Copy throws on an existing file, so this may run only once per Accounts.
            foreach (string file in Directory.GetFiles(Path.Combine(Bin, "sg50data"), "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(state, file.Substring(Path.Combine(Bin, "sg50data").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // Extra state rows are appended after the seed state.
            File.AppendAllLines(Path.Combine(state, "state.txt"), rows);
            // Binding port 0 lets the OS choose a free port. The socket is closed again so the
            // service can bind that same port.
            using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                UdpPort = ((IPEndPoint)u.Client.LocalEndPoint).Port.ToString();
            var start = new ProcessStartInfo(Path.Combine(Bin, "sg50svc")) { UseShellExecute = false, WorkingDirectory = Bin };
            start.EnvironmentVariables["SG50_STANDIN_DIR"] = state;
            start.EnvironmentVariables["SG50_UDP_PORT"] = UdpPort;
            _service = Process.Start(start);
            // Waits up to 100 × 50 ms = 5 s for service.pid, then carries on whether or not it
            // appeared.
            for (int i = 0; i < 100 && !File.Exists(Path.Combine(state, "service.pid")); i++) Thread.Sleep(50);
        }

        public void Dispose()
        {
            // The service is stopped before the folder is deleted, while its files may still be
            // open.
            if (_service != null && !_service.HasExited)
            {
                _service.Kill();
                _service.WaitForExit();
            }
            Directory.Delete(Dir, true);
        }
    }

    public class LauncherTests
    {
        [Fact]
        public void AdapterSettingsAreSavedAndReadBackAndOtherTextRefused()
        {
            using (var accounts = new Accounts())
            {
                accounts.Configure();
                var config = JObject.Parse(accounts.Host("launcherconfigget"));
                Assert.Equal("SageLine50v24", (string)config["dataSources"][0]["dsn"]);
                Assert.Equal("02:00:00", (string)config["dataRefreshInterval"]);
                Assert.NotEqual(JTokenType.Null, config["lastModified"].Type);
                var (code, output) = accounts.TryHost("launcherconfigset '" + accounts.WriteFile("bad.json", "not json") + "'");
                Assert.Equal(1, code);
                Assert.Contains("not adapter settings", output);
            }
        }

        [Fact]
        public void GraphSettingsPassTheBridgeAndAreReadBack()
        {
            using (var accounts = new Accounts())
            {
                Assert.Equal("none\n", accounts.Host("launchergraphget"));
                // A short tenant sits inside the native string, a long token cache behind its pointer.
                accounts.Host("launchergraphset contoso 'a token cache longer than fifteen bytes'");
                Assert.Equal("tenant: contoso\ntokencache: a token cache longer than fifteen bytes\n", accounts.Host("launchergraphget"));
            }
        }

        [Fact]
        public void SignInKeepsTheAccountsTenantAndNoAccountCancels()
        {
            using (var accounts = new Accounts())
            {
                // The tenant is the part of the typed account after "@".
                Assert.EndsWith("tenant: fabrikam.example\n", accounts.Host("launchersignin", "me@fabrikam.example\n"));
                string graph = accounts.Host("launchergraphget");
                Assert.StartsWith("tenant: fabrikam.example\ntokencache: {\"account\":\"me@fabrikam.example\"", graph);
                // The token cache keeps the account but no token.
                Assert.DoesNotContain("token\":", graph);
                // An empty line means no account, and the sign-in is cancelled with exit code 1.
                var (code, output) = accounts.TryHost("launchersignin", "\n");
                Assert.Equal(1, code);
                Assert.Contains("Sign-in cancelled", output);
            }
        }

        [Fact]
        public void ASyncKeepsEachQuerysRowsAndItsStateAndAResetForgetsBoth()
        {
            using (var accounts = new Accounts())
            {
                accounts.Configure();
                Assert.Equal("none\n", accounts.Host("launcherjobstatus C1 DataSync"));
                Assert.Contains("company: 1 rows\n", accounts.Host("launchersync C1"));
                // The host keeps each query's rows in this per-dataset folder, and the reset below
                // must remove it.
                string folder = accounts.Store("Sage.Data.Exchange.GraphExcelAPI/C1");
                Assert.Equal("Stand-in Trading Ltd", (string)JObject.Parse(File.ReadAllText(Path.Combine(folder, "company.json")))["rows"][0]["name"]);
                Assert.StartsWith("Succeeded\t", accounts.Host("launcherjobstatus C1 DataSync"));
                Assert.Equal("none\n", accounts.Host("launcherjobstatus C1 Backup"));
                accounts.Host("launcherreset C1");
                Assert.False(Directory.Exists(folder));
                Assert.Equal("none\n", accounts.Host("launcherjobstatus C1 DataSync"));
            }
        }

        [Fact]
        public void ALinkedDatasetIsKeptByTheConnectivityAdapter()
        {
            using (var accounts = new Accounts())
            {
                accounts.Configure();
                accounts.Host("launcherlink C1");
                var link = JObject.Parse(File.ReadAllText(accounts.Store("Sage.Data.Exchange.GraphExcelAPI/Link.C1.json")));
                Assert.Equal("Stand-in Trading Ltd", (string)link["Name"]);
                // An unknown dataset id makes the command fail with 1.
                Assert.Equal(1, accounts.TryHost("launcherlink C9").code);
            }
        }

        [Fact]
        public void AFailedSyncIsTheLastStateKept()
        {
            using (var accounts = new Accounts())
            {
                accounts.Configure();
                accounts.Host("launchersync C1");
                // Without its database the next sync fails. That failure then becomes the last
                // recorded state.
                File.Delete(Path.Combine(accounts.Dir, "accounts.db"));
                Assert.Equal(1, accounts.TryHost("launchersync C1").code);
                Assert.StartsWith("Failed\t", accounts.Host("launcherjobstatus C1 DataSync"));
                Assert.Equal(1, accounts.TryHost("launchersync C9").code);
            }
        }

        [Fact]
        public void ABackupWaitingForUploadIsKeptListedAndFetched()
        {
            using (var accounts = new Accounts())
            {
                string file = accounts.WriteFile("COMPANY.001_20261210.001", "backup");
                accounts.StartDataService("backup\t6\t2\t2026-12-10 23:05:30\t" + file + "\t2\t6\t24\t1");
                accounts.Configure(@"C:\ProgramData\Accounts\COMPANY.001\ACCDATA");
                // Nothing is listed until a backup has been taken.
                Assert.Equal("", accounts.Host("launcherbackups C1"));
                Assert.Contains("backup C1: 1 file(s) to ", accounts.Host("launcherbackup C1"));
                Assert.StartsWith("Succeeded\t", accounts.Host("launcherjobstatus C1 Backup"));
                // Each listing line is "id<TAB>path".
                string[] backup = accounts.Host("launcherbackups C1").TrimEnd('\n').Split('\t');
                Assert.StartsWith(accounts.Store("Backups/C1/"), backup[1]);
                Assert.Equal(backup[1] + "\n", accounts.Host("launchergetbackup C1 " + backup[0]));
                Assert.Equal("backup", File.ReadAllText(backup[1]));
                // An id with no matching backup makes the command fail with 1.
                Assert.Equal(1, accounts.TryHost("launchergetbackup C1 2020-01-01T00:00:00").code);
            }
        }

        [Fact]
        public void QueuedDocumentsPassTheBridgeIntoTheAdaptersQueueAndTheEnginesUploadWritesTheirLinksBack()
        {
            using (var accounts = new Accounts())
            {
                // the SDO opens the company at <path>/ACCDATA
                string db = Path.Combine(accounts.Dir, "ACCDATA", "accounts.db");
                Directory.CreateDirectory(Path.GetDirectoryName(db));
                File.Copy(Path.Combine(accounts.Dir, "accounts.db"), db);
                // The path given is the folder that holds ACCDATA.
                accounts.Configure(accounts.Dir);
                string invoice = accounts.WriteFile("invoice.pdf", "pdf"), letter = accounts.WriteFile("a letter with a long name.pdf", "pdf");
                // Documents are given in groups of five: file, type, number, link type and link
                // id.
                string output = accounts.Host("launcherqueue C1 '" + invoice + "' SalesInvoice 1 Customer BRO001 '" + letter + "' Letter 2 Supplier SUP001");
                Assert.Equal(2, output.Split('\n').Count(l => l.StartsWith("queued: ")));
                string queueFile = accounts.Store("MelroLor.AppAdapter.V24/FileQueue.C1.json");
                var queue = JArray.Parse(File.ReadAllText(queueFile));
                // The queue keeps the order in which the documents were given.
                Assert.Equal(new[] { invoice, letter }, queue.Select(i => (string)i["filePath"]));
                Assert.Equal("SalesInvoice", (string)queue[0]["type"]);
                Assert.Equal("Supplier", (string)queue[1]["linkType"]);
                Assert.Equal("SUP001", (string)queue[1]["linkId"]);
                Assert.Contains("queued: " + (string)queue[0]["id"] + " " + invoice, output);

                // The engine runs over the host's own store, so it reads the queue file the host
                // wrote.
                var (code, upload) = DataSyncAdapter.Company.RunEngine(accounts.Dir, accounts.Dir, "upload C1 '" + queueFile + "' '" + Path.Combine(accounts.Dir, "up") + "'");
                Assert.True(code == 0, upload);
                // The links are file URIs of upload/C1/<type>/<link id>/ with a trailing slash, as
                // AbsoluteUri escapes them.
                string Url(string type, string link) => new Uri(Path.Combine(accounts.Dir, "up", "C1", type, link) + "/").AbsoluteUri;
                // sqlite3 prints a row's columns separated by "|".
                Assert.Equal("1|" + Url("SalesInvoice", "BRO001"), DataSyncWriting.Books.Sql(db, "SELECT * FROM DOCUMENT_LINK"));
                Assert.Equal("2|S|SUP001|" + Url("Letter", "SUP001"), DataSyncWriting.Books.Sql(db, "SELECT * FROM CONTACT_HISTORY_LINK"));
            }
        }

        [Fact]
        public void TheResolverLoadsFromItsFoldersInOrder()
        {
            using (var accounts = new Accounts())
            {
                // On Mono the Common Files (x86) folder is "", so the folders are under the current one.
                string first = Probe(accounts.Dir, "Sage Data Exchange/ConnectivityAdapters/GraphExcelAPI");
                Probe(accounts.Dir, "Sage/Central/AutoUpdateClient");
                // Both folders hold a ResolverProbe.dll. The one in the first folder must be the
                // one loaded.
                Assert.EndsWith(first + "\n", accounts.Host("officeadapterresolve ResolverProbe"));
                Assert.NotEqual(0, accounts.TryHost("officeadapterresolve NoSuchAssembly").code);
            }
        }

        static string Probe(string root, string folder)
        {
            string dir = Path.Combine(root, folder);
            Directory.CreateDirectory(dir);
            // With AssemblyBuilderAccess.Save, the assembly is written into dir under a fixed
            // name, so each call puts an identically named file in a different folder.
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ResolverProbe"), AssemblyBuilderAccess.Save, dir);
            assembly.DefineDynamicModule("ResolverProbe", "ResolverProbe.dll");
            assembly.Save("ResolverProbe.dll");
            return Path.Combine(dir, "ResolverProbe.dll");
        }
    }
}
