using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using PIService;

namespace Enterprise.Tests.Payments
{
    // One payments-service stand-in per test on a free 127.0.0.1 port, a temp folder as the
    // accounts program's folder, and AccountsHost.exe run in it with PI_BASE_ENDPOINT pointed at
    // the stand-in. The seed is the stand-in's example state: account AC1 (key SeedKey, serial SN1,
    // account number AN1), company CO1, customers CU1/CU2, mandates MD1-3, payments PM1-3 (PM2
    // failed) and settlements ST1/ST2.
    public sealed class PaymentsFixture : IDisposable
    {
        public const string SeedKey = "c2VlZC1zaWduaW5nLWtleS0wMDE=";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "payments-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter ServerLog = new StringWriter();
        readonly PIServer _server;

        public PaymentsFixture(bool seeded = true)
        {
            Directory.CreateDirectory(Folder);
            var state = Path.Combine(Folder, "service-state.json");
            if (seeded)
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example-state.json"), state);
                UseAccount(SeedKey);
            }
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new PIServer(port, state) { Log = TextWriter.Synchronized(ServerLog) };
            _server.Start();
            Endpoint = _server.BaseAddress;
        }

        public string Endpoint { get; set; }

        // What the accounts program keeps after reading its account and creating its company.
        public void UseAccount(string key, string companyId = "CO1") =>
            File.WriteAllText(Path.Combine(Folder, "pi-account.json"), new JObject { ["accountId"] = "AC1", ["companyId"] = companyId, ["signingKey"] = key }.ToString());

        public JObject Stored => JObject.Parse(File.ReadAllText(Path.Combine(Folder, "pi-account.json")));

        public (int Code, string Out, string Err) Run(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AccountsHost.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            info.EnvironmentVariables["PI_BASE_ENDPOINT"] = Endpoint;
            using (var process = Process.Start(info))
            {
                var err = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output, err.Result);
            }
        }

        // Runs a verb that must succeed and returns the JSON it printed.
        public JObject Json(params string[] args)
        {
            var (code, output, err) = Run(args);
            if (code != 0) throw new Exception(string.Join(" ", args) + " failed: " + err);
            return JObject.Parse(output);
        }

        public void Dispose()
        {
            _server.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
