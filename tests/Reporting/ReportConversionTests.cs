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

        private static string Example(string name) => Path.Combine(Repo.Root, "016_SageReportingConversionLine50", "examples", name);

        private XElement Convert(string source)
        {
            string output = Path.Combine(_dir, "converted.report");
            string log = Run.Program("AccountsHost.exe", new Dictionary<string, string>(), "convertreport", source, output);
            Assert.True(File.Exists(output), log);
            return XDocument.Load(output).Root;
        }

        private static XElement Element(XElement report, string name) =>
            report.Descendants().First(e => (string)e.Attribute("Name") == name);

        [Fact]
        public void ExpandsVirtualFieldsAndReferencesAndAddsThePeriodCriterion()
        {
            XElement report = Convert(Example("vat.report"));
            const string box5 = "(((( AUDIT_VAT.VAT_BOX == 1) ? AUDIT_VAT.AMOUNT : 0.0) + (( AUDIT_VAT.VAT_BOX == 2) ? AUDIT_VAT.AMOUNT : 0.0)) - (( AUDIT_VAT.VAT_BOX == 4) ? AUDIT_VAT.AMOUNT : 0.0))";
            Assert.Equal(box5, (string)Element(report, "VAT5").Attribute("Expression"));
            // The reference is inlined in brackets and the characters around it stay.
            Assert.Equal("1+(" + box5 + ")", (string)Element(report, "GROSS").Attribute("Expression"));
            Assert.Equal("(" + box5 + ")>0", (string)report.Attribute("Filter"));
            Assert.StartsWith("FormatString(\"Month {0}, {1}\",CRITERIA.TRAN_PERIOD_FROM", (string)Element(report, "FROM_LABEL").Attribute("Expression"));
            var criteria = report.Elements("Criterion").ToList();
            Assert.Equal("SELECT ACCOUNT_REF, NAME FROM SALES_LEDGER ORDER BY ACCOUNT_REF", (string)criteria[0].Attribute("Query"));
            Assert.Equal(new[] { "IntegerBetween", "TRAN_PERIOD", "1", "12" },
                new[] { "Kind", "Name", "Low", "High" }.Select(a => (string)criteria[1].Attribute(a)));
        }

        [Fact]
        public void SalesJournalGetsACategoryGroupAroundTheHiddenDetail()
        {
            XElement report = Convert(Example("salesjournal.report"));
            var sections = report.Element("Page").Elements("Section").ToList();
            Assert.Equal(new[] { "PageHeaderSection", "GroupHeaderSection", "DetailSection", "GroupFooterSection", "ReportFooterSection" },
                sections.Select(s => (string)s.Attribute("Type")));
            Assert.Equal(new[] { "false", "CATEGORY.NAME" }, new[] { "Visible", "Group" }.Select(a => (string)sections[1].Attribute(a)));
            Assert.Equal("false", (string)sections[2].Attribute("Visible"));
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
            XElement report = Convert(Example("pricelist.report"));
            Assert.Equal("(STOCK.STOCK_CODE <> \"\") AND PRICE.TYPE=PRICE_LIST.TYPE", (string)report.Attribute("Filter"));
            string group = (string)Element(report, "GRP").Attribute("Expression");
            string call = group.Substring(group.IndexOf("CalculateCustomerListPrice(") + "CalculateCustomerListPrice(".Length);
            int depth = 0, args = 1;
            foreach (char c in call.TakeWhile(c => (depth += c == '(' ? 1 : c == ')' ? -1 : 0) >= 0))
                if (c == ',' && depth == 0) args++;
            int parameters = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sage.Expressions.Line50.dll"))
                .GetType("Sage.Expressions.Line50.Prices").GetMethod("CalculateCustomerListPrice").GetParameters().Length;
            Assert.Equal(parameters, args);
            string customer = (string)Element(report, "CUST").Attribute("Expression");
            Assert.Equal(customer.Count(c => c == '('), customer.Count(c => c == ')'));
            Assert.Contains("CalculatePrice (", (string)Element(report, "SELL").Attribute("Expression"));
        }

        [Fact]
        public void AnUntypedReportsMonthlyFiguresFollowTheirYearToDateFormsAndAFilterMayNameAVariable()
        {
            string source = Path.Combine(_dir, "untyped.report");
            File.WriteAllText(source, "<Report DataSource=\"SageLine50v23\" Filter=\"TOTAL\"><Page>"
                + "<Section Type=\"PageHeaderSection\"><Field Name=\"TO_LABEL\" Expression=\"CRITERIA.TRAN_PERIOD_TO\" /></Section><Section Type=\"DetailSection\">"
                + "<Field Name=\"ACT_M\" Expression=\"CATEGORY.ACTUAL_MTH\" /><Field Name=\"ACT_Y\" Expression=\"CATEGORY.ACTUAL_YTD\" />"
                + "<Field Name=\"SALES_M\" Expression=\"CATEGORY.SUM_SALES_MTH\" /><Field Name=\"SALES_Y\" Expression=\"CATEGORY.SUM_SALES_YTD\" />"
                + "<Variable Name=\"PRIOR_Y\" Expression=\"CATEGORY.PRIOR_YEAR_CALC_YTD\" Function=\"Sum\" />"
                + "<Field Name=\"STAFF\" Expression=\"PROJECT_RESOURCE.REFERENCE &lt;&gt; &quot;&quot;\" />"
                + "<Variable Name=\"TOTAL\" Expression=\"1\" Function=\"Sum\" /></Section></Page></Report>");
            XElement report = Convert(source);
            Assert.Equal("(1)", (string)report.Attribute("Filter"));
            // The month's figures take the same debit or credit side and balances as the year to date.
            string Month(string name) => ((string)Element(report, name + "_Y").Attribute("Expression")).Replace(", 1, ", ", CRITERIA.TRAN_PERIOD_FROM, ");
            Assert.Equal(Month("ACT"), (string)Element(report, "ACT_M").Attribute("Expression"));
            Assert.Equal(Month("SALES"), (string)Element(report, "SALES_M").Attribute("Expression"));
            Assert.Contains("(\"NOMINAL_LEDGER.PRIOR_YR_MTH\", 1, CRITERIA.TRAN_PERIOD_TO)", (string)Element(report, "PRIOR_Y").Attribute("Expression"));
            // A period that wraps into the next calendar year ends on that month's last day.
            Assert.Contains("CreateDateTime( COMPANY.FINANCIAL_YEAR + 1, (COMPANY.START_MONTH + CRITERIA.TRAN_PERIOD_TO - 1) % 12 , DaysInMonth(COMPANY.FINANCIAL_YEAR + 1, (COMPANY.START_MONTH + CRITERIA.TRAN_PERIOD_TO - 1) % 12))",
                (string)Element(report, "TO_LABEL").Attribute("Expression"));
            Assert.Equal("(PROJECT_RESOURCE.REFERENCE <>  \"\" and PROJECT_RESOURCE.REFERENCE <> null)", (string)Element(report, "STAFF").Attribute("Expression"));
        }
    }
}
