using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using PIService;

namespace Enterprise.Tests.P15
{
    // One payments-service stand-in per test on a free 127.0.0.1 port, a temp folder as the
    // accounts program's folder, and AccountsHost.exe run in it with PI_BASE_ENDPOINT pointed at
    // the stand-in. The seed holds an account (key SeedKey), its company, a customer, mandates,
    // payments and settlements the service's provider side would have made.
    public sealed class PaymentsFixture : IDisposable
    {
        public const string SeedKey = "c2VlZC1zaWduaW5nLWtleS0wMDE=";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "p15-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter ServerLog = new StringWriter();
        readonly PIServer _server;

        public PaymentsFixture(bool seeded = true)
        {
            Directory.CreateDirectory(Folder);
            var state = Path.Combine(Folder, "service-state.json");
            if (seeded)
            {
                File.WriteAllText(state, Seed().ToString());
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

        static JObject Seed()
        {
            JObject Mandate(string id, string customer, string status, string requested, string origin) => new JObject
            {
                ["mandateId"] = id, ["mandateProvider"] = "gocardless", ["scheme"] = "bacs", ["status"] = status, ["origin"] = origin,
                ["requestedDate"] = requested, ["updatedDate"] = requested, ["paymentsRequireApproval"] = false,
                ["instructions"] = new JArray(), ["_company"] = "CO1", ["_customer"] = customer
            };
            JObject Payment(string id, string mandate, string status, string created, string settlement, string invoice) => new JObject
            {
                ["paymentId"] = id, ["mandateId"] = mandate, ["amount"] = new JObject { ["requestAmount"] = 1000, ["currency"] = "GBP", ["refundAmount"] = 0 },
                ["status"] = status, ["createdDate"] = created, ["updatedDate"] = created, ["retriesCount"] = 0, ["settlementId"] = settlement,
                ["invoiceReference"] = invoice, ["origin"] = "api", ["_company"] = "CO1"
            };
            JObject Settlement(string id, string created, string origin) => new JObject
            {
                ["settlementId"] = id, ["amount"] = 2000, ["fees"] = 40, ["currency"] = "GBP", ["reference"] = "GC-" + id, ["status"] = "paid",
                ["settlementDate"] = created, ["createdDate"] = created, ["origin"] = origin, ["_company"] = "CO1"
            };
            JObject Customer(string id, string reference, string first) => new JObject
            {
                ["id"] = id, ["customerReference"] = reference, ["firstName"] = first, ["lastName"] = "Smith", ["email"] = first.ToLower() + "@example.test",
                ["address"] = new JObject { ["address1"] = "1 High St", ["city"] = "York", ["postalCode"] = "YO1 1AA" }, ["_company"] = "CO1"
            };
            return new JObject
            {
                ["accounts"] = new JArray(new JObject
                {
                    ["accountId"] = "AC1", ["sageSerialNumber"] = "SN1", ["sageAccountNumber"] = "AN1", ["adminEmail"] = "admin@example.test",
                    ["signingKey"] = SeedKey, ["accountCreationDate"] = "2024-01-01T00:00:00Z"
                }),
                ["companies"] = new JArray(new JObject { ["companyId"] = "CO1", ["sageCompanyName"] = "Seeded Ltd", ["sageCompanyId"] = "S1", ["integrations"] = new JArray(), ["_account"] = "AC1" }),
                ["customers"] = new JArray(Customer("CU1", "REF1", "Ann"), Customer("CU2", "REF2", "Bob")),
                ["mandates"] = new JArray(
                    Mandate("MD1", "CU1", "active", "2024-01-10T09:00:00Z", "api"),
                    Mandate("MD2", "CU2", "active", "2024-03-05T09:00:00Z", "provider"),
                    Mandate("MD3", "CU2", "cancelled", "2024-06-01T09:00:00Z", "api")),
                ["payments"] = new JArray(
                    Payment("PM1", "MD1", "paidOut", "2024-02-01T10:00:00Z", "ST1", "INV-1"),
                    Payment("PM2", "MD1", "failed", "2024-04-01T10:00:00Z", null, "INV-2"),
                    Payment("PM3", "MD2", "paidOut", "2024-05-01T10:00:00Z", "ST1", "INV-3")),
                ["settlements"] = new JArray(Settlement("ST1", "2024-05-10T12:00:00Z", "api"), Settlement("ST2", "2024-07-10T12:00:00Z", "provider")),
            };
        }

        public void Dispose()
        {
            _server.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
