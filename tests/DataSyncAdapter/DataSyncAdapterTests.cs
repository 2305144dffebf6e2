using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests.DataSyncAdapter
{
    // 024: the data-sync adapter as the data-exchange engine (stand-in, stubs/DataExchangeEngine) loads and
    // runs it, over the stand-in accounts database (stubs/AccountsData).
    public class Company : IDisposable
    {
        /// <summary>
        /// Shared by every fixture: the folder holding make-db.sh and the driver-level ODBC
        /// settings that every engine run uses.
        /// </summary>
        static readonly string Data = Path.Combine(Repo.Root, "stubs/AccountsData");
        /// <summary>
        /// A fresh folder per instance, so fixtures and the per-test Company instances in
        /// AdapterTests never share a database or store.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "datasync-" + Guid.NewGuid().ToString("N"));
        string _synced;

        public Company()
        {
            Directory.CreateDirectory(Dir);
            // The wait matters: the database and the settings it writes into Dir must exist before
            // any engine or sqlite3 run reads them.
            Process.Start(new ProcessStartInfo("sh", "'" + Path.Combine(Data, "make-db.sh") + "' '" + Dir + "'") { UseShellExecute = false }).WaitForExit();
        }

        public void Sql(string sql)
        {
            // The SQL is wrapped in double quotes and the path in single quotes, so neither may
            // contain its own quote character.
            Process.Start(new ProcessStartInfo("sqlite3", "'" + Path.Combine(Dir, "accounts.db") + "' \"" + sql + "\"") { UseShellExecute = false }).WaitForExit();
        }

        // Runs the engine as a user does; returns its exit code and what it printed.
        public (int code, string output) TryEngine(string arguments) => RunEngine(Dir, Dir, arguments);

        // The engine with its store in dir, over the stand-in database whose odbc.ini is in data.
        public static (int code, string output) RunEngine(string dir, string data, string arguments)
        {
            // The engine keeps its configuration and state under dir/store, so runs that share dir
            // share that state.
            var start = new ProcessStartInfo("mono", "'" + Path.Combine(Repo.Root, "stubs/DataExchangeEngine/bin/Debug/net48/DataExchangeEngine.exe") + "' --store '" + Path.Combine(dir, "store") + "' " + arguments)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // ODBCSYSINI always points at the shared folder, while ODBCINI follows data, so each
            // run's DSN resolves to that run's own database.
            start.EnvironmentVariables["ODBCSYSINI"] = Data;
            start.EnvironmentVariables["ODBCINI"] = Path.Combine(data, "odbc.ini");
            using (var process = Process.Start(start))
            {
                // Standard error is read in the background while standard output is read here.
                // Reading both one after the other can block for good if the child fills the
                // unread pipe.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Error text is appended after all of the output rather than interleaved with it,
                // so assertions should look for text with Contains, not rely on position.
                return (process.ExitCode, output + error.Result);
            }
        }

        public string Engine(string arguments)
        {
            var (code, output) = TryEngine(arguments);
            // The engine's combined output is the failure message, so a failing run shows why it
            // failed.
            Assert.True(code == 0, output);
            return output;
        }

        public string WriteFile(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// One data source, C1, with a two-hour refresh from a fixed start. The tasks test expects
        /// these exact values back.
        /// </summary>
        public const string Config = "{ \"dataSources\": [ { \"identifier\": \"C1\", \"dsn\": \"SageLine50v24\", \"path\": \"/srv/company\" } ], \"dataRefreshInterval\": \"02:00:00\", \"dataRefreshStart\": \"2024-01-01T06:00:00\" }";

        public void Configure() => Engine("config-set '" + WriteFile("config.json", Config) + "'");

        // The whole sync of the configured company, run once for the tests that read its output.
        public string Synced()
        {
            // Syncs at most once per instance. Because xUnit shares the class fixture and runs a
            // class's tests one after another, every test reads the same output folder.
            if (_synced == null)
            {
                Configure();
                _synced = Path.Combine(Dir, "out");
                Engine("sync C1 '" + _synced + "'");
            }
            return _synced;
        }

        /// <summary>
        /// Each query writes &lt;query&gt;.json holding a "rows" array. A null folder means the
        /// shared full sync, which runs on first use.
        /// </summary>
        public JArray Rows(string query, string folder = null) => (JArray)JObject.Parse(File.ReadAllText(Path.Combine(folder ?? Synced(), query + ".json")))["rows"];

        /// <summary>
        /// Ids in the output are the Base64 of the plain id's ASCII bytes, e.g. "1" gives "MQ==".
        /// </summary>
        public static string Id(string plain) => Convert.ToBase64String(Encoding.ASCII.GetBytes(plain));

        /// <summary>
        /// Single throws on no match and on a duplicate, so both fail the calling test.
        /// </summary>
        public static JObject Row(JArray rows, string plainId) => (JObject)rows.Single(r => (string)r["id"] == Id(plainId));

        public void Dispose() => Directory.Delete(Dir, true);
    }

    /// <summary>
    /// One Company serves every test in this class, so none of these tests may change its database
    /// or configuration.
    /// </summary>
    public class DataSyncAdapterTests : IClassFixture<Company>
    {
        readonly Company _company;

        public DataSyncAdapterTests(Company company)
        {
            _company = company;
        }

        [Fact]
        public void EveryEntityQueryRunsAndNoRawQueryIsSent()
        {
            // Sorted so that directory order does not matter. The exact list also fails if the
            // sync writes an extra file.
            var files = Directory.GetFiles(_company.Synced()).Select(Path.GetFileNameWithoutExtension).OrderBy(f => f).ToArray();
            Assert.Equal(new[] { "accountGroup", "accountStatus", "actual", "bank", "budget", "communication", "company", "contact", "customer", "expense",
                "note", "payable", "payableAccount", "payableTransaction", "period", "profitLoss", "receivable", "receivableAccount",
                "receivableTransaction", "revenue", "setting", "supplier", "transaction" }, files);
        }

        [Fact]
        public void ContactsAreTheCustomerAndSupplierContactsWithBadValuesBlanked()
        {
            var rows = _company.Rows("contact");
            Assert.Equal(7, rows.Count);
            var bronze = Company.Row(rows, "Customer-BRO001");
            Assert.Equal("customer", (string)bronze["linkType"]);
            Assert.Equal("Standard", (string)bronze["type"]);
            Assert.Equal(Company.Id("BRO001"), (string)bronze["linkId"]);
            Assert.Equal("07700 900222", (string)bronze["otherTelephone"]);
            var holt = Company.Row(rows, "Customer-HOL001");
            Assert.Equal("", (string)holt["email"]);
            Assert.Equal("", (string)holt["telephone"]);
            Assert.Equal("", (string)Company.Row(rows, "Customer-CAR001")["address.postCode"]);
            Assert.Equal("supplier", (string)Company.Row(rows, "Supplier-SUP001")["linkType"]);
        }

        [Fact]
        public void TransactionsCarryTypeLinkStatusAndTaxAmounts()
        {
            var rows = _company.Rows("transaction");
            var invoice = Company.Row(rows, "1");
            Assert.Equal("SalesInvoice", (string)invoice["type"]);
            Assert.Equal("customer", (string)invoice["linkType"]);
            Assert.Equal("NotPaid", (string)invoice["status"]);
            Assert.Equal("[{\"taxId\":\"" + Company.Id("1") + "\",\"amount\":200.0}]", (string)invoice["taxAmounts"]);
            Assert.Equal(Company.Id("4000"), (string)invoice["accountId"]);
            Assert.Equal(Company.Id("2"), (string)invoice["costId"]);
            var receipt = Company.Row(rows, "2");
            Assert.Equal(500.0, (double)receipt["netAmount"]);
            Assert.Equal("Paid", (string)receipt["status"]);
            Assert.Equal("", (string)receipt["projectId"]);
            Assert.Equal("bank", (string)Company.Row(rows, "6")["linkType"]);
            Assert.Equal("JournalDebit", (string)Company.Row(rows, "7")["type"]);
            // Source column names such as paidFlag must not pass through into the output.
            Assert.Null(invoice["paidFlag"]);
        }

        [Fact]
        public void CommunicationsAreLinkedToTheirLedger()
        {
            var rows = _company.Rows("communication");
            Assert.Equal("customer", (string)Company.Row(rows, "1")["linkType"]);
            Assert.Equal("supplier", (string)Company.Row(rows, "2")["linkType"]);
            Assert.Null(rows[0]["salPur"]);
        }

        [Fact]
        public void CustomersAndSuppliersHaveStatusAnalysisAndSocialAddresses()
        {
            var customers = _company.Rows("customer");
            var bronze = Company.Row(customers, "BRO001");
            Assert.True((bool)bronze["status.active"]);
            Assert.False((bool)Company.Row(customers, "ABS001")["status.active"]);
            Assert.Equal("{\"x-analysis\":[\"North\",\"Retail\",\"BR\"]}", (string)bronze["extensionProperties"]);
            Assert.Equal("https://twitter.com/bronzeltd", (string)bronze["social.twitter"]);
            Assert.Equal("https://www.linkedin.com/in/bronze-ltd", (string)bronze["social.linkedIn"]);
            Assert.Equal("https://www.facebook.com/bronzeltd", (string)bronze["social.facebook"]);
            Assert.Equal("https://www.bronze.example", (string)bronze["social.website"]);
            Assert.Equal(Company.Id("2"), (string)Company.Row(customers, "ABS001")["status.accountStatusId"]);
            Assert.Null(bronze["analysis1"]);
            Assert.False((bool)Company.Row(_company.Rows("supplier"), "SUP001")["status.active"]);
        }

        [Fact]
        public void PeriodsAreFiveFinancialYearsAndTheBroughtForwardPeriod()
        {
            var rows = _company.Rows("period");
            // Five years of 12 months plus a whole-year row (13 each), plus one brought-forward
            // row: 5 × 13 + 1 = 66.
            Assert.Equal(5 * 13 + 1, rows.Count);
            // Period ids are "(year,period)". Period 1 is April, 13 is the whole financial year,
            // and 0 is brought forward, ending the day before the year starts.
            var april = Company.Row(rows, "(2024,1)");
            Assert.Equal("April 2024", (string)april["name"]);
            Assert.Equal(new DateTime(2024, 4, 1), (DateTime)april["start"]);
            Assert.Equal(new DateTime(2025, 3, 31), (DateTime)Company.Row(rows, "(2024,12)")["end"]);
            var year = Company.Row(rows, "(2020,13)");
            Assert.Equal("Financial Year 2020", (string)year["name"]);
            Assert.Equal(new DateTime(2020, 4, 1), (DateTime)year["start"]);
            var broughtForward = Company.Row(rows, "(2024,0)");
            Assert.Equal("Brought Forward 2024", (string)broughtForward["name"]);
            Assert.Equal(new DateTime(2024, 3, 31), (DateTime)broughtForward["end"]);
        }

        [Fact]
        public void ActualsGiveThisAndPriorYearPeriodValues()
        {
            var rows = _company.Rows("actual");
            // Two years (this one and the prior one) of 16 nominals each: 32 rows.
            Assert.Equal(2 * 16, rows.Count);
            var debtors = Company.Row(rows, "(2024,1100)");
            Assert.Equal("account", (string)debtors["linkType"]);
            Assert.Equal(Company.Id("(2024,13)"), (string)debtors["periodId"]);
            var values = JArray.Parse((string)debtors["periodValues"]);
            Assert.Equal(13, values.Count);
            Assert.Equal(Company.Id("(2024,0)"), (string)values[0]["periodId"]);
            Assert.Equal(500.0, (double)values[0]["value"]);
            Assert.Equal(1200.0, (double)values[1]["value"]);
            // Prior-year values of sales accounts are turned positive; others are not.
            var priorSales = JArray.Parse((string)Company.Row(rows, "(2023,4000)")["periodValues"]);
            Assert.Equal(12, priorSales.Count);
            Assert.Equal(800.0, (double)priorSales[0]["value"]);
            Assert.Equal(200.0, (double)JArray.Parse((string)Company.Row(rows, "(2023,5010)")["periodValues"])[0]["value"]);
        }

        [Fact]
        public void AccountGroupsAreTheCategoriesWithTheirRangesAndAccounts()
        {
            var rows = _company.Rows("accountGroup");
            // 8 top-level categories plus 11 child ranges: 19 groups.
            Assert.Equal(8 + 11, rows.Count);
            var sales = Company.Row(rows, "(Parent,1,1)");
            Assert.Equal("Sales", (string)sales["name"]);
            Assert.Equal("", (string)sales["parentAccountGroupId"]);
            Assert.Equal(new[] { "(Child,1,1)", "(Child,1,2)", "(Child,1,3)", "(Child,1,4)" }.Select(Company.Id),
                JArray.Parse((string)sales["items"]).Select(i => (string)i["id"]));
            var product = Company.Row(rows, "(Child,1,1)");
            Assert.Equal("Product Sales", (string)product["name"]);
            Assert.Equal(Company.Id("(Parent,1,1)"), (string)product["parentAccountGroupId"]);
            Assert.Equal("[{\"id\":\"" + Company.Id("4000") + "\",\"type\":\"account\"},{\"id\":\"" + Company.Id("4009") + "\",\"type\":\"account\"}]", (string)product["items"]);
            Assert.Null(product["firstAccount"]);
        }

        [Fact]
        public void BudgetsGiveTwelveMonthsPerNominal()
        {
            var budget = Company.Row(_company.Rows("budget"), "(2024,4000)");
            var values = JArray.Parse((string)budget["periodValues"]);
            Assert.Equal(12, values.Count);
            Assert.Equal(Company.Id("(2024,1)"), (string)values[0]["periodId"]);
            Assert.Equal(1200.0, (double)values[2]["value"]);
            Assert.Equal(0.0, (double)values[3]["value"]);
        }

        [Fact]
        public void BanksHaveTheirTypeAndLatestChange()
        {
            var rows = _company.Rows("bank");
            Assert.Equal("Cheque", (string)Company.Row(rows, "1200")["type"]);
            Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0), (DateTime)Company.Row(rows, "1200")["lastModified"]);
            Assert.Equal("Cash", (string)Company.Row(rows, "1210")["type"]);
            Assert.Equal(new DateTime(2024, 6, 1, 9, 0, 0), (DateTime)Company.Row(rows, "1210")["lastModified"]);
            Assert.Equal("CreditCard", (string)Company.Row(rows, "1240")["type"]);
            Assert.Equal(new DateTime(2024, 4, 1, 9, 0, 0), (DateTime)Company.Row(rows, "1240")["lastModified"]);
            Assert.Null(rows[0]["bankModifyDate"]);
        }

        [Fact]
        public void TheCompanyHasItsNameSecondAndItsAnalysisLabelsAndVatScheme()
        {
            var company = (JObject)_company.Rows("company").Single();
            // The property order is checked as well as the value: name must be the second
            // property.
            Assert.Equal("name", company.Properties().ElementAt(1).Name);
            Assert.Equal("Stand-in Trading Ltd", (string)company["name"]);
            Assert.Equal("{\"x-customerAnalysis\":[\"Region\",\"Sector\",\"Rep\"],\"x-supplierAnalysis\":[\"Region\",\"Category\",\"\"],\"x-VATScheme\":\"FlatRate\"}",
                (string)company["extensionProperties"]);
        }

        [Fact]
        public void AccountStatusesSettingAndNotes()
        {
            var statuses = _company.Rows("accountStatus");
            // Statuses come out in code order 0, 1, 2.
            Assert.Equal(new[] { 0, 1, 2 }, statuses.Select(s => (int)s["code"]));
            Assert.Equal("Open", (string)Company.Row(statuses, "0")["name"]);
            var setting = (JObject)_company.Rows("setting").Single();
            Assert.Equal(Company.Id("0"), (string)setting["id"]);
            Assert.Equal("{\"default\":\"sage-50-gb-accounts\"}", (string)setting["value"]);
            Assert.Empty(_company.Rows("note"));
        }

        [Fact]
        public void ReceivablesAndPayablesAreTheAmountsOverdueByBand()
        {
            var receivable = _company.Rows("receivable");
            // Four bands, Over0 to Over3, times 12 months back from today (ids "months:band"): 12
            // × 4 = 48.
            Assert.Equal(48, receivable.Count);
            // Today: the invoice 10 days overdue, the part-paid one 40 days overdue, the export one 100 days overdue.
            Assert.Equal(new[] { 120.0, 700.0, 0.0, 360.0 }, new[] { "Over0", "Over1", "Over2", "Over3" }.Select(p => (double)Company.Row(receivable, "0:" + p)["overdue"]));
            // Month 0 is the current month, so the expected value comes from today's date rather
            // than a fixed string.
            Assert.Equal(DateTime.Today.ToString("yyyy-MM"), (string)Company.Row(receivable, "0:Over0")["month"]);
            // A month ago: everything due by its end, less what was paid by then.
            Assert.Equal(1060.0, (double)Company.Row(receivable, "1:Over0")["overdue"]);
            Assert.Equal(0.0, (double)Company.Row(receivable, "1:Over1")["overdue"]);
            Assert.Equal(300.0, (double)Company.Row(_company.Rows("payable"), "0:Over0")["overdue"]);
        }

        [Fact]
        public void ReceivableAccountsAreTheTopOverdueTradersPerBand()
        {
            var rows = _company.Rows("receivableAccount");
            // Positions 0 to 5 per band across four bands give 24 rows. Position 5 is the "Other"
            // row.
            Assert.Equal(24, rows.Count);
            var first = Company.Row(rows, "0:Over1");
            Assert.Equal("BRO001", (string)first["code"]);
            Assert.Equal(700.0, (double)first["overdue"]);
            Assert.Equal(5000.0, (double)first["creditLimit"]);
            Assert.Equal("Other", (string)Company.Row(rows, "5:Over0")["code"]);
            Assert.Equal("SUP001", (string)Company.Row(_company.Rows("payableAccount"), "0:Over0")["code"]);
        }

        [Fact]
        public void ReceivableAndPayableTransactionsAreTheOverdueInvoices()
        {
            var rows = _company.Rows("receivableTransaction");
            // Ids are "transaction:band", and the rows come out in band order.
            Assert.Equal(new[] { "3:Over0", "1:Over1", "4:Over3" }.Select(Company.Id), rows.Select(r => (string)r["id"]));
            var partPaid = Company.Row(rows, "1:Over1");
            Assert.Equal("INV001", (string)partPaid["reference"]);
            Assert.Equal(700.0, (double)partPaid["outstandingBalance"]);
            // overdueDays is written as a string, not a number.
            Assert.Equal("40", (string)partPaid["overdueDays"]);
            Assert.Equal("P-778", (string)_company.Rows("payableTransaction").Single()["reference"]);
        }

        [Fact]
        public void RevenueAndExpenseArePerCategoryAndMonthWithTheBudget()
        {
            var revenue = _company.Rows("revenue");
            // The first five rows are the four categories and then Budget. 60 is twelve times
            // those five.
            Assert.Equal(60, revenue.Count);
            Assert.Equal(new[] { 1000.0, 200.0, 0.0, 0.0, 1300.0 }, revenue.Take(5).Select(r => (double)r["amount"]));
            Assert.Equal(new[] { "Product Sales", "Export Sales", "Sales Discounts", "Other", "Budget" }, revenue.Take(5).Select(r => (string)r["description"]));
            Assert.Equal(50.0, (double)Company.Row(revenue, "5:ChartOfAccountsRest")["amount"]);
            Assert.Equal("2024-05", (string)Company.Row(revenue, "5:ChartOfAccountsRest")["month"]);
            var expense = _company.Rows("expense");
            Assert.Equal(new[] { 300.0, 100.0, 250.0, 0.0, 300.0 }, expense.Take(5).Select(r => (double)r["amount"]));
            Assert.Equal(75.0, (double)Company.Row(expense, "6:ChartOfAccounts4")["amount"]);
        }

        [Fact]
        public void ProfitLossIsIncomeLessExpenditureWithDebtorsAndCreditors()
        {
            var rows = _company.Rows("profitLoss");
            Assert.Equal(60, rows.Count);
            // Month 4: income 1200 less expenditure 650 gives 550.
            Assert.Equal(new[] { 1200.0, 650.0, 550.0, 1700.0, 700.0 }, new[] { "Income", "Expenditure", "ProfitLoss", "Debtors", "Creditors" }.Select(c => (double)Company.Row(rows, "4:" + c)["amount"]));
            Assert.Equal(1400.0, (double)Company.Row(rows, "5:Debtors")["amount"]);
            // ProfitLoss goes negative when expenditure exceeds income.
            Assert.Equal(-75.0, (double)Company.Row(rows, "6:ProfitLoss")["amount"]);
        }

        [Fact]
        public void IdsAreBase64AndTextIsCleaned()
        {
            var rows = _company.Rows("communication");
            // The check relies on output order: rows[1] is the second communication.
            Assert.Equal(Company.Id("2"), (string)rows[1]["id"]);
            Assert.Equal(Company.Id("SUP001"), (string)rows[1]["linkId"]);
            // The seeded note and a customer analysis label (inside the company's JSON) hold control characters.
            Assert.Equal("Timber delivered late", (string)rows[1]["notes"]);
            Assert.Contains("\"x-customerAnalysis\":[\"Region\",\"Sector\",\"Rep\"]", (string)_company.Rows("company")[0]["extensionProperties"]);
        }
    }

    public class AdapterTests
    {
        [Fact]
        public void TheEngineFindsTheAdapterWithItsDetailsAndServices()
        {
            using (var company = new Company())
            {
                string output = company.Engine("info");
                // Lines of the info output are separated by "\n" only.
                Assert.Contains("id: MelroLor.AppAdapter.V24\nname: Accounts 50 24\ndescription: Sage Data Exchange Adapter for Accounts 50 UKI (24)\n", output);
                Assert.Contains("auto-update: Sage 50 Accounts UKI | Sage.UKI.Accounts50.OverDrive.DataAdapter | ", output);
                Assert.Contains("AppAdapters/MelroLor/MelroLor.dll | en-GB", output);
                Assert.Contains("service: MelroLor.DataSyncAppService | Accounts 50 |", output);
                Assert.Contains("service: MelroLor.CloudBackupAppService |", output);
                // Only the data-sync and cloud-backup services may be listed.
                Assert.DoesNotContain("FileAppService", output);
            }
        }

        [Fact]
        public void TheConfigurationIsSavedStampedAndAStaleOneRefused()
        {
            using (var company = new Company())
            {
                // A fresh store answers with defaults: no sources, a one-day interval, and a null
                // lastModified.
                var defaults = JObject.Parse(company.Engine("config-get"));
                Assert.Empty((JArray)defaults["dataSources"]);
                Assert.Equal("1.00:00:00", (string)defaults["dataRefreshInterval"]);
                Assert.Equal(JTokenType.Null, defaults["lastModified"].Type);

                company.Configure();
                var saved = JObject.Parse(company.Engine("config-get"));
                Assert.Equal("02:00:00", (string)saved["dataRefreshInterval"]);
                Assert.NotEqual(JTokenType.Null, saved["lastModified"].Type);
                // The saved configuration lives in the adapter's folder under the store.
                Assert.True(File.Exists(Path.Combine(company.Dir, "store/Accounts50.V24/Config.json")));

                // Saved from what was read: accepted, and stamped again.
                company.Engine("config-set '" + company.WriteFile("current.json", saved.ToString()) + "'");
                // Still carrying the first stamp: refused.
                var (code, output) = company.TryEngine("config-set '" + company.WriteFile("stale.json", saved.ToString()) + "'");
                // The refusal is exit code 1 with the reason in the output.
                Assert.Equal(1, code);
                Assert.Contains("ConfigModifiedSinceRead", output);
                // No data sources at all: refused.
                (code, output) = company.TryEngine("config-set '" + company.WriteFile("none.json", "{}") + "'");
                Assert.Equal(1, code);
                Assert.Contains("Data sources not specified", output);
            }
        }

        [Fact]
        public void ADatasetWithoutANameIsNamedFromTheCompanyAndSaved()
        {
            using (var company = new Company())
            {
                company.Configure();
                // datasets prints "id<TAB>name". The missing name is taken from the company
                // record, and the next line checks that it is written back into the configuration.
                Assert.Equal("C1\tStand-in Trading Ltd\n", company.Engine("datasets"));
                var config = JObject.Parse(company.Engine("config-get"));
                Assert.Equal("Stand-in Trading Ltd", (string)config["dataSources"][0]["name"]);
            }
        }

        [Fact]
        public void EachDatasetHasADataRefreshTaskThatSyncsIt()
        {
            using (var company = new Company())
            {
                company.Configure();
                string tasks = company.Engine("tasks");
                Assert.StartsWith("MelroLor.DataSyncAppService.DataRefresh.C1\tStand-in Trading Ltd\tevery 02:00:00\tfrom 2024-01-01T06:00:00\tnext ", tasks);
                // Exactly one task per configured dataset.
                Assert.Single(tasks.Trim().Split('\n'));
                string folder = Path.Combine(company.Dir, "task");
                Assert.Contains("company: 1 rows", company.Engine("run MelroLor.DataSyncAppService.DataRefresh.C1 '" + folder + "'"));
                Assert.True(File.Exists(Path.Combine(folder, "transaction.json")));
            }
        }

        [Fact]
        public void DepartmentBudgetsAreSplitEvenlyOverTheCategoryNominals()
        {
            using (var company = new Company())
            {
                // Budgeting method 2: the overheads category's budget (600) is shared by its nominals with a
                // budget line (7100 and the inactive 7900).
                company.Sql("UPDATE COMPANY SET BUDGETING_METHOD = 2");
                company.Configure();
                string folder = Path.Combine(company.Dir, "out");
                // Naming a query limits the sync to that query's file.
                company.Engine("sync C1 '" + folder + "' expense");
                Assert.Equal(600.0, (double)Company.Row(company.Rows("expense", folder), "4:Budget")["amount"]);
                // Method 1: the nominal budgets of the advanced budgets.
                company.Sql("UPDATE COMPANY SET BUDGETING_METHOD = 1");
                // The same folder is synced again, so the second read sees the rewritten
                // expense.json.
                company.Engine("sync C1 '" + folder + "' expense");
                Assert.Equal(250.0, (double)Company.Row(company.Rows("expense", folder), "4:Budget")["amount"]);
            }
        }
    }
}
