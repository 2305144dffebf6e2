using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace Enterprise.Tests.Reporting
{
    // 016: the shipped legacy reports converted by the engine stand-in with the SageLine50v23 converter, through
    // the accounts-program stand-in's convertreport verb; the rewritten report file is read back.
    public class ReportConversionTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "reporting-" + Guid.NewGuid().ToString("N"));

        public ReportConversionTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        /// <summary>
        /// Examples are read from the repository, not from the build output.
        /// </summary>
        private static string Example(string name) => Path.Combine(Repo.Root, "016_SageReportingConversionLine50", "examples", name);

        private XElement Convert(string example)
        {
            string output = Path.Combine(_dir, example);
            // The host's output is the failure message, so a conversion that writes no file shows
            // why.
            string log = Run.Program("AccountsHost.exe", new Dictionary<string, string>(), "convertreport", Example(example), output);
            Assert.True(File.Exists(output), log);
            return XDocument.Load(output).Root;
        }

        /// <summary>
        /// The first element at any depth with that Name. It throws if there is none.
        /// </summary>
        private static XElement Element(XElement report, string name) =>
            report.Descendants().First(e => (string)e.Attribute("Name") == name);

        [Fact]
        public void ExpandsVirtualFieldsAndReferencesAndAddsThePeriodCriterion()
        {
            XElement report = Convert("vat.report");
            // Boxes 1 and 2 added, box 4 taken off, each field written out in full.
            const string box5 = "(((( AUDIT_VAT.VAT_BOX == 1) ? AUDIT_VAT.AMOUNT : 0.0) + (( AUDIT_VAT.VAT_BOX == 2) ? AUDIT_VAT.AMOUNT : 0.0)) - (( AUDIT_VAT.VAT_BOX == 4) ? AUDIT_VAT.AMOUNT : 0.0))";
            Assert.Equal(box5, (string)Element(report, "VAT5").Attribute("Expression"));
            // The reference is inlined in brackets and the characters around it stay.
            Assert.Equal("1+(" + box5 + ")", (string)Element(report, "GROSS").Attribute("Expression"));
            // A reference in the report filter is inlined in brackets too.
            Assert.Equal("(" + box5 + ")>0", (string)report.Attribute("Filter"));
            Assert.StartsWith("FormatString(\"Month {0}, {1}\",CRITERIA.TRAN_PERIOD_FROM", (string)Element(report, "FROM_LABEL").Attribute("Expression"));
            var criteria = report.Elements("Criterion").ToList();
            // The report's own query criterion stays first, and the period criterion for 1 to 12
            // follows it.
            Assert.Equal("SELECT ACCOUNT_REF, NAME FROM SALES_LEDGER ORDER BY ACCOUNT_REF", (string)criteria[0].Attribute("Query"));
            Assert.Equal(new[] { "IntegerBetween", "TRAN_PERIOD", "1", "12" },
                new[] { "Kind", "Name", "Low", "High" }.Select(a => (string)criteria[1].Attribute(a)));
        }

        [Fact]
        public void SalesJournalGetsACategoryGroupAroundTheHiddenDetail()
        {
            XElement report = Convert("salesjournal.report");
            var sections = report.Element("Page").Elements("Section").ToList();
            Assert.Equal(new[] { "PageHeaderSection", "GroupHeaderSection", "DetailSection", "GroupFooterSection", "ReportFooterSection" },
                sections.Select(s => (string)s.Attribute("Type")));
            Assert.Equal(new[] { "false", "CATEGORY.NAME" }, new[] { "Visible", "Group" }.Select(a => (string)sections[1].Attribute(a)));
            Assert.Equal("false", (string)sections[2].Attribute("Visible"));
            // The hidden detail carries no filter; the amount filter sits on the group footer.
            Assert.Null(sections[2].Attribute("Filter"));
            Assert.Equal("AUDIT_JOURNAL.AMOUNT <> 0", (string)sections[3].Attribute("Filter"));
            Assert.Equal("14", (string)sections[3].Attribute("Height"));
            XElement month = sections[3].Element("Variable");
            Assert.Equal("CATEGORY.DISP_MTH", (string)month.Attribute("Name"));
            Assert.StartsWith("Sage.Expressions.Line50.CategoryHelper.Add(false, CATEGORY.CATEGORY, (AUDIT_JOURNAL.DATE = null", (string)month.Attribute("Expression"));
            Assert.Equal(new[] { "Last", "3", "2" }, new[] { "Function", "Reset", "DecimalPlaces" }.Select(a => (string)month.Attribute(a)));
            Assert.All(sections[4].Elements("Variable"), v => Assert.Equal("3", (string)v.Attribute("Evaluate")));
        }

        [Fact]
        public void PriceListPricesCallTheExpressionLibraryAsItIsWritten()
        {
            XElement report = Convert("pricelist.report");
            Assert.Equal("(STOCK.STOCK_CODE <> \"\") AND PRICE.TYPE=PRICE_LIST.TYPE", (string)report.Attribute("Filter"));
            string group = (string)Element(report, "GRP").Attribute("Expression");
            // Only the text after the opening bracket of the call is scanned.
            string call = group.Substring(group.IndexOf("CalculateCustomerListPrice(") + "CalculateCustomerListPrice(".Length);
            // args starts at 1 because n commas separate n + 1 arguments.
            int depth = 0, args = 1;
            // TakeWhile stops at the bracket that closes the call, where depth drops below 0.
            // Commas inside nested calls are at depth above 0 and are not counted.
            foreach (char c in call.TakeWhile(c => (depth += c == '(' ? 1 : c == ')' ? -1 : 0) >= 0))
                if (c == ',' && depth == 0) args++;
            // The count is checked against the library in the build output, the one the reports
            // call.
            int parameters = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sage.Expressions.Line50.dll"))
                .GetType("Sage.Expressions.Line50.Prices").GetMethod("CalculateCustomerListPrice").GetParameters().Length;
            Assert.Equal(parameters, args);
            string customer = (string)Element(report, "CUST").Attribute("Expression");
            // Only the balance of brackets is checked here.
            Assert.Equal(customer.Count(c => c == '('), customer.Count(c => c == ')'));
            // The space before the bracket is kept as the report wrote it.
            Assert.Contains("CalculatePrice (", (string)Element(report, "SELL").Attribute("Expression"));
        }
    }
}
