using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Enterprise.Tests.Reporting
{
    // 027: the expression library registered with the engine stand-in and its functions evaluated by it, through
    // the accounts-program stand-in's verbs (registerexpressions, evaluate), with a registry file of the test's own.
    public class ExpressionFunctionTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a folder and registry file
        /// of its own.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "reporting-" + Guid.NewGuid().ToString("N"));
        private string Registry => Path.Combine(_dir, "Libraries.txt");
        /// <summary>
        /// The host finds the registry only through this variable. A new dictionary is built on
        /// every read, so nothing added to it carries over.
        /// </summary>
        private Dictionary<string, string> Env => new Dictionary<string, string> { ["SAGE_EXPRESSION_REGISTRY"] = Registry };
        private static readonly string Library = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sage.Expressions.Line50.dll");

        /// <summary>
        /// Only the registration test creates the folder itself. The others leave it to the host,
        /// so the folder may not exist here.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
        }

        private string[] Evaluate(params string[] args)
        {
            // Registration runs before every evaluate so the library is listed. The first test
            // shows that registering twice still leaves one entry, so repeating it costs nothing.
            Run.Program("AccountsHost.exe", Env, "registerexpressions");
            // Each expression after the verb yields at most one line, in the order given.
            // Run.Lines drops blank lines.
            return Run.Lines(Run.Program("AccountsHost.exe", Env, new[] { "evaluate" }.Concat(args).ToArray()));
        }

        [Fact]
        public void RegisterAddsThisLibraryOnceAndDropsOtherCopies()
        {
            Directory.CreateDirectory(_dir);
            // One copy of this library at another path and one unrelated library.
            File.WriteAllLines(Registry, new[] { "/old/place/Sage.Expressions.Line50.dll", "/other/Other.dll" });
            Run.Program("AccountsHost.exe", Env, "registerexpressions");
            // The second run's output is the one checked: it must still name the library and its
            // namespace.
            string output = Run.Program("AccountsHost.exe", Env, "registerexpressions");
            // The other copy is gone and the unrelated entry keeps its place. This library is
            // appended once at the end despite two runs.
            Assert.Equal(new[] { "/other/Other.dll", Library }, File.ReadAllLines(Registry));
            Assert.Contains(Library + " Sage.Expressions.Line50.", output);
        }

        [Fact]
        public void ForeignCurrencyConvertsWithTheRateAndIgnoresANoughtRate()
        {
            // 1.5 × 100 = 150 and 100 / 2 = 50. A rate of 0.0000001 counts as nought and leaves
            // 100 as it is.
            Assert.Equal(new[] { "BaseToForeign(1.5, 100) = 150", "ForeignToBase(2, 100) = 50", "ForeignToBase(0.0000001, 100) = 100" },
                Evaluate("BaseToForeign(1.5, 100)", "ForeignToBase(2, 100)", "ForeignToBase(0.0000001, 100)"));
        }

        /// <summary>
        /// The second CreateRounder argument picks up (0), nearest (1) or down (2) to a multiple of
        /// 0.05, and -0.01 is then added. 1.22 gives 1.25 - 0.01 = 1.24 up and 1.20 - 0.01 = 1.19
        /// nearest or down. 1.24 gives 1.24 both up and nearest. A multiple of 0 leaves 1.22.
        /// </summary>
        [Fact]
        public void RounderRoundsUpNearestOrDownToAMultipleThenAdjusts()
        {
            // A standard price (method 1) of 1.22 goes through the rounder as it is.
            Assert.Equal(new[] { "1.24", "1.19", "1.19", "1.24", "1.24", "1.22" }, Evaluate(
                "CalculatePrice(1, 0, 1, 0, 1.22, false, 0, 2, CreateRounder(1, 0, 0.05, -0.01))",
                "CalculatePrice(1, 0, 1, 0, 1.22, false, 0, 2, CreateRounder(1, 1, 0.05, -0.01))",
                "CalculatePrice(1, 0, 1, 0, 1.22, false, 0, 2, CreateRounder(1, 2, 0.05, -0.01))",
                "CalculatePrice(1, 0, 1, 0, 1.24, false, 0, 2, CreateRounder(1, 1, 0.05, -0.01))",
                "CalculatePrice(1, 0, 1, 0, 1.24, false, 0, 2, CreateRounder(1, 0, 0.05, -0.01))",
                "CalculatePrice(1, 0, 1, 0, 1.22, false, 0, 2, CreateRounder(1, 0, 0, 0))").Select(l => l.Split('=')[1].Trim()));
        }

        [Fact]
        public void PricesFollowEachPricingMethod()
        {
            const string none = "CreateRounder(0, 0, 0, 0)";
            // Cost is 80 and sales 50 throughout. 80 × 1.25 = 100, 80 × 2 + 5 = 165 and 50 × 1.1 =
            // 55. The last call turns 50 at rate 2 into 100, not 200.
            Assert.Equal(new[] { "12.35", "50", "45", "0", "100", "165", "55", "7.5", "100" }, Evaluate(
                "CalculatePrice(0, 12.346, 1, 80, 50, false, 0, 2, " + none + ")",   // fixed, rounded to the places
                "CalculatePrice(1, 0, 1, 80, 50, false, 0, 2, " + none + ")",        // standard: the sales price
                "CalculatePrice(2, 10, 1, 80, 50, false, 0, 2, " + none + ")",       // 10% off sales
                "CalculatePrice(3, 60, 1, 80, 50, false, 0, 2, " + none + ")",       // 60 off sales, not below nought
                "CalculatePrice(4, 25, 1, 80, 50, false, 0, 2, " + none + ")",       // cost + 25%
                "CalculatePrice(5, 5, 2, 80, 50, false, 0, 2, " + none + ")",        // cost at rate 2, + 5
                "CalculatePrice(6, 10, 1, 80, 50, false, 0, 2, " + none + ")",       // sales + 10%
                "CalculatePrice(4, 25, 1, 80, 50, true, 7.5, 2, " + none + ")",      // a static price wins
                "CalculateCustomerListPrice(1, 0, 2, 80, 50, false, 0, 2, true, " + none + ")") // converted once
                .Select(l => l.Split('=')[1].Trim()));
        }

        [Fact]
        public void PeriodGivesDatesAggregatesAndValues()
        {
            // Month n holds n; brought forward 100, future 1000.
            string[] lines = Evaluate(Enumerable.Range(1, 12).Select(n => "NOMINAL_LEDGER.BALANCE_MTH" + n + "=" + n).Concat(new[] {
                "COMPANY.FINANCIAL_YEAR=2023", "COMPANY.START_MONTH=4", "NOMINAL_LEDGER.BALANCE_BF=100", "NOMINAL_LEDGER.BALANCE_FUTURE=1000",
                "NOMINAL_LEDGER.BUDGET_MTH1=10", "NOMINAL_LEDGER.BUDGET_MTH2=20",
                "DateFromPeriod(12)", "DateFromPeriod(11, 2024, true)", "DateFromPeriod(0, 2024)", "DateFromPeriod(13, 2024, true)", "DateFromPeriod(13)",
                "PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 0, 2)", "PeriodAggregate(\"NOMINAL_LEDGER.BALANCE_MTH\", 2, 13)",
                "PeriodAggregate(\"NOMINAL_LEDGER.BUDGET_MTH\", 0, 2)", "PeriodValue(\"NOMINAL_LEDGER.BALANCE_MTH\", 2)" }).ToArray());
            // The field settings print no lines, so the first line belongs to the first call.
            Assert.Equal("DateFromPeriod(12) = 2024-03-01", lines[0]);
            // With true the period's month ends the range, so the day is its last rather than its
            // first.
            Assert.Equal("DateFromPeriod(11, 2024, true) = 2025-02-28", lines[1]);
            // Period 0 gives a fixed earliest date instead of failing.
            Assert.Equal("DateFromPeriod(0, 2024) = 1980-01-01", lines[2]);
            // Period 13 with true gives a fixed latest date.
            Assert.Equal("DateFromPeriod(13, 2024, true) = 2099-12-31", lines[3]);
            // Without true, 13 is out of range. That line reports the exception, and the lines
            // after it still run.
            Assert.StartsWith("DateFromPeriod(13) : ArgumentOutOfRangeException", lines[4]);
            // Period 0 of the balances is the brought-forward value: 100 + 1 + 2 = 103. Periods 2
            // to 13 give 2 + … + 12 = 77, plus 1000 future = 1077. The budget has no
            // brought-forward value: 10 + 20 = 30.
            Assert.Equal(new[] { "103", "1077", "30", "2" }, lines.Skip(5).Select(l => l.Split('=')[1].Trim()));
        }

        [Fact]
        public void CategoryHelperKeepsRunningBucketsAndTotals()
        {
            const string add = "Sage.Expressions.Line50.CategoryHelper.Add";
            // The last Add on category 4 gives it a year-to-date value of 70 and a brought-forward
            // value of 5.
            string[] lines = Evaluate(
                add + "(false, 1, 500, 0)", add + "(false, 2, 200, 0)",
                add + "(false, 1, 999, 0)",                     // back to a lower category: not added
                add + "(false, 3, 50, 0)", add + "(false, 4, 30, 0)", add + "(true, 4, 70, 5)",
                add + "(false, 2, 7, 0, \"other\")",            // another key has buckets of its own
                "CategoryValue(1)", "CategoryValueYTD(4)", "CategoryValueBF(4)", "PL_CALC_MTH(3)", "PL_CALC_MTH(9)",
                "SUM_PL_MTH(9)", "SUM_PL_YTD(9)", "PREV_YEAR_ADJ(9)", "CategoryValue(2, \"other\")",
                add + "(false, 9, 1, 0)", add + "(false, 1, 11, 0)", "CategoryValue(1)"); // past 9 category 1 starts a new block
            // Add prints the value it was given even when it is not kept, as the 999 shows. After
            // category 9, category 1 starts again at 11 rather than adding to 500.
            Assert.Equal(new[] { "500", "200", "999", "50", "30", "70", "7", "500", "70", "5", "250", "220", "-780", "-65", "-5", "7", "1", "11", "11" },
                lines.Select(l => l.Split('=')[1].Trim()));
        }

        [Fact]
        public void AccumulatorRunsATotalWhoseStateTheEngineCanPutBack()
        {
            // @save and @restore print nothing. The restore takes the total back to 15, from
            // before Add(100). Reset prints an empty value, hence the TrimEnd on both sides.
            Assert.Equal(new[] { "Add(10) = 10", "Add(5) = 15", "Add(100) = 115", "Value() = 15", "Sage.Expressions.Line50.Accumulator.Reset() = ", "Value() = 0" }
                .Select(l => l.TrimEnd()),
                Evaluate("Add(10)", "Add(5)", "@save", "Add(100)", "@restore", "Value()", "Sage.Expressions.Line50.Accumulator.Reset()", "Value()").Select(l => l.TrimEnd()));
        }

        [Fact]
        public void PayNowButtonsPointAtThePaymentPagesAsFarAsTheKeyAllows()
        {
            const string id = "3f2504e0-4f89-11d3-9a0c-0305e82c3301";
            string[] lines = Evaluate("CreateSagePaymentInvoiceButton(\"" + id + "\")", "CreateSagePaymentInvoiceButton(\"INV42\")",
                "CreateSagePayButton(\"V1\", \"CUST01\", 42, 99.5, \"2024-01-31\", \"GBP\", \"invoice\", \"C1\")");
            // An id in GUID form gives a link that ends in that id.
            Assert.Equal("CreateSagePaymentInvoiceButton(\"" + id + "\") = http://127.0.0.1/paymentinvoices/" + id, lines[0]);
            // An id not in GUID form gives an empty value.
            Assert.Equal("CreateSagePaymentInvoiceButton(\"INV42\") =", lines[1].TrimEnd());
            // The code's cipher key is a placeholder, so the button stops where the key is set.
            Assert.EndsWith("FormatException: The cipher key is not a hex string", lines[2]);
        }
    }
}
