using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using MelroLor;
using Newtonsoft.Json.Linq;
using teldaLix;
using Xunit;
using StandIn = Enterprise.Tests.DataServiceClients.StandIn;

namespace Enterprise.Tests.DataSyncWriting
{
    // 024's writing jobs as the data-exchange engine stand-in runs them: verbs applied through the SDO stand-in,
    // uploads whose URL is written back, the cloud backup. Each test has its own company: the stand-in database
    // in <dir>/ACCDATA, where the SDO opens the company's data and the DSN points.
    public sealed class Books : IDisposable
    {
        static readonly string Data = Path.Combine(Repo.Root, "stubs/AccountsData");
        /// <summary>
        /// Each instance gets a fresh folder, so no two tests share company data, uploads or verb
        /// files.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "datasyncwriting-" + Guid.NewGuid().ToString("N"));
        string Db => Path.Combine(Dir, "ACCDATA", "accounts.db");

        public Books(string config = null)
        {
            // ACCDATA must exist before make-db.sh writes the database into it.
            Directory.CreateDirectory(Path.Combine(Dir, "ACCDATA"));
            // The wait matters: the database must be complete before the engine is configured
            // against it.
            Process.Start(new ProcessStartInfo("sh", "'" + Path.Combine(Data, "make-db.sh") + "' '" + Path.Combine(Dir, "ACCDATA") + "'") { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
            // By default there is one data source, C1, whose path is this test's folder. A config
            // passed in replaces it entirely.
            Engine("config-set '" + Write("config.json", config ?? "{ \"dataSources\": [ { \"identifier\": \"C1\", \"dsn\": \"SageLine50v24\", \"path\": \"" + Dir + "\" } ] }") + "'");
        }

        public string Write(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Returns the exit code instead of asserting it, for tests that expect a refusal.
        /// </summary>
        public (int code, string output) TryEngine(string arguments) => DataSyncAdapter.Company.RunEngine(Dir, Path.Combine(Dir, "ACCDATA"), arguments);

        public string Engine(string arguments)
        {
            var (code, output) = TryEngine(arguments);
            // The engine's output is the failure message, so a failed run shows why.
            Assert.True(code == 0, output);
            return output;
        }

        // Applies the verbs [verb, payload, verb, payload, ...] from one file, in one engine run.
        public (int code, string output) Apply(params object[] verbs)
        {
            var file = new JArray();
            // The arguments are taken in pairs. An odd count throws IndexOutOfRangeException when
            // reading the last verb's missing payload.
            for (int i = 0; i < verbs.Length; i += 2)
                file.Add(new JObject { ["verb"] = (string)verbs[i], ["payload"] = JObject.FromObject(verbs[i + 1]) });
            // Each run gets its own verbs file, so later Apply calls in a test cannot overwrite an
            // earlier one's.
            return TryEngine("apply C1 '" + Write("verbs-" + Guid.NewGuid().ToString("N") + ".json", file.ToString()) + "'");
        }

        public JArray Rows(string query)
        {
            // A new folder per sync means rows from an earlier sync are never read back.
            string folder = Path.Combine(Dir, "out-" + Guid.NewGuid().ToString("N"));
            Engine("sync C1 '" + folder + "' " + query);
            // The engine writes one <query>.json per synced query, with its rows under "rows".
            return (JArray)JObject.Parse(File.ReadAllText(Path.Combine(folder, query + ".json")))["rows"];
        }

        public string Sql(string sql) => Sql(Db, sql);

        public static string Sql(string db, string sql)
        {
            var start = new ProcessStartInfo("sqlite3", "'" + db + "' \"" + sql + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                // Reading to the end before WaitForExit keeps a large result from filling the pipe
                // and blocking sqlite3. sqlite3's default output is one line per row with columns
                // joined by '|'. Trim drops the final newline, so a single value compares as a
                // plain string.
                string output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                return output;
            }
        }

        public static string Id(string plain) => DataSyncAdapter.Company.Id(plain);

        public static JObject Row(JArray rows, string plainId) => DataSyncAdapter.Company.Row(rows, plainId);

        /// <summary>
        /// Removes the database, uploads and every file the test wrote.
        /// </summary>
        public void Dispose() => Directory.Delete(Dir, true);
    }

    public class VerbTests
    {
        [Fact]
        public void CustomersAndSuppliersArePostedAndPatched()
        {
            using (var books = new Books())
            {
                var (code, output) = books.Apply(
                    "postCustomer", new { id = "cloud-c1", code = "NEW001", name = "New Customer Ltd", creditLimit = 2500 },
                    "patchCustomer", new { id = Books.Id("BRO001"), name = "Bronze Holdings", creditLimit = 9000 },
                    "postSupplier", new { id = "cloud-s1", code = "NSUP01", name = "New Supplier", telephone = "0113 999 0000" },
                    "patchSupplier", new { id = Books.Id("SUP001"), name = "Supplies Direct Ltd" });
                Assert.True(code == 0, output);
                // A post reports the id it was sent, not a new one.
                Assert.Contains("postCustomer: applied, id cloud-c1", output);
                var customers = books.Rows("customer");
                Assert.Equal("New Customer Ltd", (string)Books.Row(customers, "NEW001")["name"]);
                Assert.Equal(2500.0, (double)Books.Row(customers, "NEW001")["creditLimit"]);
                Assert.Equal("Bronze Holdings", (string)Books.Row(customers, "BRO001")["name"]);
                Assert.Equal(9000.0, (double)Books.Row(customers, "BRO001")["creditLimit"]);
                var suppliers = books.Rows("supplier");
                Assert.Equal("New Supplier", (string)Books.Row(suppliers, "NSUP01")["name"]);
                Assert.Equal("Supplies Direct Ltd", (string)Books.Row(suppliers, "SUP001")["name"]);
            }
        }

        [Fact]
        public void PatchingAMissingCustomerIsRefused()
        {
            using (var books = new Books())
            {
                var (code, output) = books.Apply("patchCustomer", new { id = Books.Id("NOPE01"), name = "x" });
                // Exit code 1 means at least one verb in the run was refused.
                Assert.Equal(1, code);
                Assert.Contains("patchCustomer: refused: Failed to find record", output);
            }
        }

        [Fact]
        public void ContactPostReturnsTheSyncsIdAndPatchByAnIdTheSyncSentChangesThatContact()
        {
            using (var books = new Books())
            {
                var (code, output) = books.Apply(
                    "postContact", new { linkType = "customer", linkId = Books.Id("BRO001"), name = "Bob Second", telephone = "0191 333 3333" },
                    // a customer posted in the same run: its contact is its registered (first) address
                    "postCustomer", new { id = "cloud-c1", code = "NEW001", name = "New Customer Ltd" },
                    "postContact", new { linkType = "customer", linkId = "cloud-c1", name = "Nina New", email = "nina@new.example" });
                Assert.True(code == 0, output);
                // A second contact for BRO001 is numbered -2. The new customer's contact is its
                // registered address and has no suffix.
                Assert.Contains("postContact: applied, id " + Books.Id("Customer-BRO001-2"), output);
                Assert.Contains("postContact: applied, id " + Books.Id("Customer-NEW001"), output);
                // The patches below address contacts by the ids the sync reported.
                var contacts = books.Rows("contact");
                (code, output) = books.Apply(
                    "patchContact", new { id = (string)Books.Row(contacts, "Customer-BRO001-2")["id"], linkType = "customer", linkId = Books.Id("BRO001"), name = "Bob Changed" },
                    "patchContact", new { id = (string)Books.Row(contacts, "Customer-BRO001")["id"], linkType = "customer", linkId = Books.Id("BRO001"), name = "Beth Changed" });
                Assert.True(code == 0, output);
                contacts = books.Rows("contact");
                var second = Books.Row(contacts, "Customer-BRO001-2");
                Assert.Equal("Bob Changed", (string)second["name"]);
                // Fields left out of a patch keep their values.
                Assert.Equal("0191 333 3333", (string)second["telephone"]);
                Assert.Equal("Beth Changed", (string)Books.Row(contacts, "Customer-BRO001")["name"]);
                Assert.Equal("nina@new.example", (string)Books.Row(contacts, "Customer-NEW001")["email"]);
                // Only the second contact is stored as a CUSTOMER_ADDRESS row. The other contacts
                // add no row here.
                Assert.Equal("Contact Address 2|Bronze Ltd", books.Sql("SELECT DESCRIPTION, NAME FROM CUSTOMER_ADDRESS"));
            }
        }

        static object Invoice(string id, string account, double net, object extra = null)
        {
            // Tax is a fifth of the net amount: a net of 100 has 20 tax and a gross of 120. The
            // extra values are merged over these, so they can replace type or add originator
            // fields.
            var payload = JObject.FromObject(new { id, type = "SalesInvoice", linkType = "customer", linkId = Books.Id(account), accountId = Books.Id("4000"), date = "2026-12-01", reference = "WEB-" + id, netAmount = net, taxAmount = net / 5, taxId = Books.Id("1") });
            if (extra != null) payload.Merge(JObject.FromObject(extra));
            return payload;
        }

        [Fact]
        public void TransactionIsPostedWithItsSplitAndDocumentLink()
        {
            using (var books = new Books())
            {
                var (code, output) = books.Apply("postTransaction", Invoice("t1", "ABS001", 100, new { attachment = "https://docs.example/t1.pdf" }));
                Assert.True(code == 0, output);
                var row = Books.Row(books.Rows("transaction"), "8");
                Assert.Equal("SalesInvoice", (string)row["type"]);
                Assert.Equal(Books.Id("ABS001"), (string)row["linkId"]);
                Assert.Equal(Books.Id("4000"), (string)row["accountId"]);
                Assert.Equal(100.0, (double)row["netAmount"]);
                Assert.Equal("NotPaid", (string)row["status"]);
                // Header 8 has one split, also number 8. NEXT_SPLIT 0 ends the chain, and the
                // gross is 100 + 20 = 120.0.
                Assert.Equal("8|8|0|120.0", books.Sql("SELECT h.HEADER_NUMBER, h.FIRST_SPLIT, s.NEXT_SPLIT, h.FOREIGN_GROSS FROM AUDIT_HEADER h JOIN AUDIT_SPLIT s ON s.HEADER_NUMBER = h.HEADER_NUMBER WHERE h.HEADER_NUMBER = 8"));
                // The attachment URL is stored against the header number.
                Assert.Equal("8|https://docs.example/t1.pdf", books.Sql("SELECT * FROM DOCUMENT_LINK"));
            }
        }

        [Fact]
        public void TransactionsTheLedgersRefuseAreNotPosted()
        {
            using (var books = new Books())
            {
                // The unknown account is refused by the ledgers, and the unknown type before
                // posting.
                var (code, output) = books.Apply("postTransaction", Invoice("t1", "NOPE01", 100), "postTransaction", Invoice("t2", "ABS001", 100, new { type = "Barter" }));
                Assert.Equal(1, code);
                Assert.Contains("postTransaction: refused: Failed to update transaction, an unknown error occurred", output);
                Assert.Contains("postTransaction: refused: Unknown transaction type \"Barter\"", output);
                // Still 7 headers, so neither transaction was posted.
                Assert.Equal("7", books.Sql("SELECT COUNT(*) FROM AUDIT_HEADER"));
            }
        }

        [Fact]
        public void LinkedPairIsHeldUntilBothArriveThenPostedAndAllocated()
        {
            using (var books = new Books())
            {
                // Each half of the pair names the other by originatorId.
                var first = Invoice("inv-9", "ABS001", 50, new { originatorType = "first", originatorId = "rec-9" });
                var second = new { id = "rec-9", type = "SalesReceipt", linkType = "customer", linkId = Books.Id("ABS001"), accountId = Books.Id("1200"), date = "2026-12-03", netAmount = 60, originatorType = "second", originatorId = "inv-9" };
                Assert.Equal(0, books.Apply("postTransaction", first).code);
                // The first half alone exits 0 but is held: the header count is unchanged.
                Assert.Equal("7", books.Sql("SELECT COUNT(*) FROM AUDIT_HEADER"));
                var (code, output) = books.Apply("postTransaction", second);
                Assert.Equal(1, code);
                // A first half held in an earlier run is not found, so the second alone is
                // refused.
                Assert.Contains("originatorId [inv-9] for transaction [inv-9] cannot be found", output);

                (code, output) = books.Apply("postTransaction", first, "postTransaction", second);
                // Sent in one run, both halves are posted as headers 8 and 9.
                Assert.True(code == 0, output);
                Assert.Equal("8|9|60.0\n9|8|-60.0", books.Sql("SELECT SPLIT_NUMBER, SPLIT_CROSSREF, AMOUNT FROM AUDIT_USAGE WHERE USAGE_NUMBER > 2"));
                var rows = books.Rows("transaction");
                // Both halves are Paid because the allocation covers each in full.
                Assert.Equal("Paid", (string)Books.Row(rows, "8")["status"]);
                Assert.Equal("SalesReceipt", (string)Books.Row(rows, "9")["type"]);
                Assert.Equal("Paid", (string)Books.Row(rows, "9")["status"]);
            }
        }

        [Fact]
        public void LinkedPairOfDifferentAccountsIsRefused()
        {
            using (var books = new Books())
            {
                var (code, output) = books.Apply(
                    "postTransaction", Invoice("inv-9", "ABS001", 50, new { originatorType = "first", originatorId = "rec-9" }),
                    "postTransaction", Invoice("rec-9", "BRO001", 50, new { type = "SalesReceipt", originatorType = "second", originatorId = "inv-9" }));
                Assert.Equal(1, code);
                // The pair is refused as a whole, and neither half is posted.
                Assert.Contains("linkIds do not match", output);
                Assert.Equal("7", books.Sql("SELECT COUNT(*) FROM AUDIT_HEADER"));
            }
        }

        [Fact]
        public void AVerbMissingRequiredValuesIsRefusedNamingThemAll()
        {
            using (var books = new Books())
            {
                var (code, output) = books.Apply("postTransaction", new { id = "t1", netAmount = 5 });
                Assert.Equal(1, code);
                // Every missing value is named in the one refusal, not just the first.
                foreach (var name in new[] { "type", "linkType", "linkId", "accountId", "date" })
                    Assert.Contains($"Can't find required property \"{name}\"", output);
                // netAmount was given, so it is not reported.
                Assert.DoesNotContain("\"netAmount\"", output);
                // A required value sent as null is missing too.
                (code, output) = books.Apply("postTransaction", new { id = "t2", netAmount = 5, date = (string)null });
                Assert.Contains("Can't find required property \"date\"", output);
                // Neither run posted anything.
                Assert.Equal("7", books.Sql("SELECT COUNT(*) FROM AUDIT_HEADER"));
            }
        }
    }

    public class UploadTests
    {
        /// <summary>
        /// Upload item ids are the Base64 of the UTF-8 plain id.
        /// </summary>
        static string ArtefactId(string plain) => Convert.ToBase64String(Encoding.UTF8.GetBytes(plain));

        [Fact]
        public void UploadedFilesHaveTheirUrlWrittenBack()
        {
            using (var books = new Books())
            {
                var items = new JArray();
                // Uploads name their account by plain code, not by a sync id.
                foreach (var (id, type, linkType, linkId) in new[] { ("SalesInvoice-1-a", "SalesInvoice", "Customer", "BRO001"),
                    ("PurchaseOrder-12-a", "PurchaseOrder", "Supplier", "SUP001"), ("Letter-2-a", "Letter", "Supplier", "SUP001") })
                    items.Add(new JObject { ["id"] = ArtefactId(id), ["filePath"] = books.Write(type + ".pdf", type), ["type"] = type, ["linkType"] = linkType, ["linkId"] = linkId });
                string output = books.Engine("upload C1 '" + books.Write("items.json", items.ToString()) + "' '" + Path.Combine(books.Dir, "up") + "'");
                // Files land in up/<source>/<type>/<account>/. The URL written back is that
                // folder's file URI, ending in '/'.
                string Url(string type, string link) => new Uri(Path.Combine(books.Dir, "up", "C1", type, link) + "/").AbsoluteUri;
                Assert.Contains("-> " + Url("SalesInvoice", "BRO001"), output);
                // The uploaded file keeps its own name inside the folder.
                Assert.True(File.Exists(Path.Combine(books.Dir, "up/C1/Letter/SUP001/Letter.pdf")));
                // the invoice, its link, and each split of the audit header it was posted as
                Assert.Equal("1", books.Sql("SELECT HAS_EXTERNAL_LINK FROM INVOICE WHERE INVOICE_NUMBER = 1"));
                Assert.Equal("1", books.Sql("SELECT HAS_EXTERNAL_LINK FROM AUDIT_SPLIT WHERE HEADER_NUMBER = 1"));
                Assert.Equal("1|" + Url("SalesInvoice", "BRO001"), books.Sql("SELECT * FROM DOCUMENT_LINK"));
                Assert.Equal("1|261|" + Url("SalesInvoice", "BRO001") + "\n12|268|" + Url("PurchaseOrder", "SUP001"), books.Sql("SELECT * FROM INVOICE_ORDER_LINK ORDER BY NUMBER"));
                Assert.Equal("1", books.Sql("SELECT HAS_EXTERNAL_LINK FROM POP_ORDER WHERE ORDER_NUMBER = 12"));
                // The letter is linked to SUP001's contact history under its number, 2.
                Assert.Equal("2|S|SUP001|" + Url("Letter", "SUP001"), books.Sql("SELECT * FROM CONTACT_HISTORY_LINK"));
                Assert.Equal("2", books.Sql("SELECT UNIQUE_ID FROM CONTACT_HISTORY WHERE HAS_EXTERNAL_LINK = 1"));
            }
        }

        [Fact]
        public void AnUnpostedInvoiceIsFlaggedButItsSplitsAreNotAndAFailedWriteStillUploads()
        {
            using (var books = new Books())
            {
                var items = new JArray(
                    new JObject { ["id"] = ArtefactId("SalesInvoice-5-a"), ["filePath"] = books.Write("5.pdf", "5"), ["type"] = "SalesInvoice", ["linkType"] = "Customer", ["linkId"] = "ABS001" },
                    new JObject { ["id"] = ArtefactId("Statement-1-a"), ["filePath"] = books.Write("s.pdf", "s"), ["type"] = "Statement", ["linkType"] = "Customer", ["linkId"] = "NOPE01" });
                string output = books.Engine("upload C1 '" + books.Write("items.json", items.ToString()) + "' '" + Path.Combine(books.Dir, "up") + "'");
                // The statement is still uploaded although its account is unknown. Engine asserts
                // exit 0, so a failed write-back does not fail the run.
                Assert.Contains("s.pdf ->", output);
                Assert.Equal("1", books.Sql("SELECT HAS_EXTERNAL_LINK FROM INVOICE WHERE INVOICE_NUMBER = 5"));
                // Invoice 5 has no posted audit header, so no split gets the flag.
                Assert.Equal("0", books.Sql("SELECT COUNT(*) FROM AUDIT_SPLIT WHERE HAS_EXTERNAL_LINK = 1"));
                Assert.Equal("0", books.Sql("SELECT COUNT(*) FROM CONTACT_HISTORY_LINK"));
            }
        }

        [Fact]
        public void ArtefactIdsAreMadeAndParsed()
        {
            // A '-' in the type is read back as '_'.
            string id = ArtefactIdHelper.CreateNewId("Sales-Invoice", 42);
            Assert.True(ArtefactIdHelper.ParseId(id, out string type, out int number));
            Assert.Equal(("Sales_Invoice", 42), (type, number));
            // Each call makes a different id for the same type and number.
            Assert.NotEqual(id, ArtefactIdHelper.CreateNewId("Sales-Invoice", 42));
            Assert.False(ArtefactIdHelper.ParseId(ArtefactId("Letter-x-1"), out type, out number));
            Assert.False(ArtefactIdHelper.ParseId("not base64!", out type, out number));
            // A failed parse leaves the outputs at null and 0.
            Assert.Equal((null, 0), (type, number));
        }
    }

    [Collection("sg50 stand-in")]
    public class DataServiceTests
    {
        [Fact]
        public void CloudBackupListsTheBackupsToUploadAndWarnsOfCorruptOnes()
        {
            // With useBackup set, the backup verb lists backups and addresses them to
            // toNotificationAddress.
            using (var service = new StandIn())
            using (var books = new Books("{ \"dataSources\": [ { \"identifier\": \"B1\", \"name\": \"Bakery\", \"dsn\": \"SageLine50v24\", \"path\": \"C:\\\\ProgramData\\\\Accounts\\\\COMPANY.000\", \"useBackup\": true, \"toNotificationAddress\": [\"owner@bakery.example\"] } ] }"))
            {
                // two backups of the company not yet uploaded (oneDrive status Pending), the first failed its check
                File.AppendAllText(Path.Combine(service.Dir, "state.txt"),
                    "backup\t6\t1\t2026-12-12 23:00:00\tD:\\Backups\\Accounts\\COMPANY.000_20261212.001\t6\t100\t24\t1\n" +
                    "backup\t7\t1\t2026-12-13 23:00:00\tD:\\Backups\\Accounts\\COMPANY.000_20261213.001\t1\t100\t24\t1\n" +
                    "backup\t8\t2\t2026-12-13 23:00:00\tD:\\Backups\\Accounts\\COMPANY.001_20261213.001\t1\t100\t24\t1\n");
                string output = books.Engine("backup B1");
                Assert.Contains("backups to upload:\n  D:\\Backups\\Accounts\\COMPANY.000_20261212.001\n  D:\\Backups\\Accounts\\COMPANY.000_20261213.001\nto: owner@bakery.example", output);
                // COMPANY.001's backup belongs to another company and is not listed.
                Assert.DoesNotContain("COMPANY.001", output);
                Assert.DoesNotContain("20261201", output);
                // Only the backup that failed its check is warned of. The company name shown is
                // not the config's "Bakery".
                Assert.Contains("IMPORTANT - When the scheduled backup for Bridge Street Bakery was taken on 12/12/2026 at 23:00:00, errors were detected", output);
                Assert.DoesNotContain("on 13/12/2026", output);
            }
        }

        [Fact]
        public void RaiseEventReachesTheDataServiceAndIsFalseWhenItIsDown()
        {
            var link = new DataServiceLink();
            using (var service = new StandIn())
            {
                Assert.True(link.RaiseEvent(EventScope.DataService, EventZone.MsOffice, EventType.ConnectionError, EventState.Set, @"C:\Data\ACCDATA", "event-raised"));
                Assert.Contains(File.ReadAllLines(Path.Combine(service.Dir, "state.txt")), l => l.StartsWith("event\t") && l.Contains("\t1\t1\t2\t1\tC:\\Data\\ACCDATA\tevent-raised\t"));
                // Raising an event writes no conn record.
                Assert.DoesNotContain(File.ReadAllLines(Path.Combine(service.Dir, "state.txt")), l => l.StartsWith("conn\t"));
                service.Control.ShutdownDataService(StandIn.Host);
                // With the data service down, RaiseEvent returns false and nothing is recorded.
                Assert.False(link.RaiseEvent(EventScope.DataService, EventZone.MsOffice, EventType.ConnectionError, EventState.Reset, @"C:\Data\ACCDATA", "event-while-down"));
                Assert.DoesNotContain(File.ReadAllLines(Path.Combine(service.Dir, "state.txt")), l => l.Contains("event-while-down"));
            }
        }
    }
}
