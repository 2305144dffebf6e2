using System;
using System.Collections.Generic;
using System.Linq;
using MelroLor.CodedQueries.Calculators;
using MelroLor.CodedQueries.Helpers;

namespace MelroLor.CodedQueries.Dashboards
{
    /// <summary>
    /// The profit-and-loss dashboard: for each month of the financial year, the income (sales
    /// category, shown positive), the expenditure (the expense dashboard's categories), the profit
    /// (income less expenditure), and the month-end balances of the debtors and creditors control
    /// accounts (brought-forward balance plus the months so far; creditors shown positive).
    /// </summary>
    internal class ProfitLoss : FixedValueQuery
    {
        private const string QueryName = "profitLoss";
        private const int SalesCategoryId = 1;
        private static readonly int[] ExpenseCategoryIds = { 2, 3, 4, 10 };

        protected override string OnGetName()
        {
            return QueryName;
        }

        protected override string OnGetIdPropertyName()
        {
            return "id";
        }

        protected override Type OnGetRowType()
        {
            return typeof(Row);
        }

        protected override IList<object> OnGetRowObjects(DataContext context)
        {
            var categoriesHelper = new CategoriesHelper(Adapter, context);
            var nominals = new NominalBucketsHelper(Adapter, context).GetNominalAccounts().ToList();
            var financialYearHelper = new FinancialYearHelper(Adapter, context);
            new DebtorsCreditorsAccountHelper(Adapter, context).GetDebtorsAndCreditorsAccounts(out string debtors, out string creditors);

            var salesNominals = NominalsIn(categoriesHelper, nominals, new[] { SalesCategoryId });
            var expenseNominals = NominalsIn(categoriesHelper, nominals, ExpenseCategoryIds);
            // Null when the control account's code is not among the nominals; Balance then gives
            // 0, so the row is still produced.
            var debtorsAccount = nominals.FirstOrDefault(n => n.NominalCode == debtors);
            var creditorsAccount = nominals.FirstOrDefault(n => n.NominalCode == creditors);

            var rows = new List<object>();
            // 0 to 11 index months of the financial year, not of the calendar; GetCalendarMonth
            // maps each to its calendar month.
            foreach (var month in Enumerable.Range(0, 12))
            {
                DateTime calendarMonth = DashboardDateHelper.GetCalendarMonth(financialYearHelper.FinancialYear, financialYearHelper.StartMonth, month);
                // Sales buckets hold credits as negatives: buckets of -500 and -250 give income
                // 750.
                double income = -salesNominals.Sum(n => n.CurrentYearBuckets[month]);
                double expenditure = expenseNominals.Sum(n => n.CurrentYearBuckets[month]);

                rows.Add(NewRow(calendarMonth, "Income", "Income", income));
                rows.Add(NewRow(calendarMonth, "Expenditure", "Expenditure", expenditure));
                // Profit uses the unrounded amounts, so it can differ by 0.01 from the difference
                // of the rounded rows: 0.006 less 0.004 rounds to 0.00, while the rows show 0.01
                // and 0.00.
                rows.Add(NewRow(calendarMonth, "ProfitLoss", "Profit/Loss", income - expenditure));
                rows.Add(NewRow(calendarMonth, "Debtors", "Debtors", Balance(debtorsAccount, month)));
                // Negated like income, so a credit balance on the creditors account shows as
                // positive.
                rows.Add(NewRow(calendarMonth, "Creditors", "Creditors", -Balance(creditorsAccount, month)));
            }
            return rows;
        }

        private static List<NominalBucketsHelper.NominalAccount> NominalsIn(CategoriesHelper categoriesHelper,
            IEnumerable<NominalBucketsHelper.NominalAccount> nominals, int[] categoryIds)
        {
            var ranges = categoriesHelper.Categories.Where(cat => categoryIds.Contains(cat.CategoryId)).ToList();
            // The filter runs over nominals, so a code inside two selected ranges is still counted
            // once.
            return nominals.Where(n => ranges.Any(cat => NominalRangeHelper.IsInRange(n.NominalCode, cat.Low, cat.High))).ToList();
        }

        private static double Balance(NominalBucketsHelper.NominalAccount account, int monthInFinancialYearZeroBased)
        {
            if (account == null)
            {
                return 0.0d;
            }
            // A running balance to the end of the month: for month 2, a brought-forward of 100
            // with buckets 10, 20 and 30 gives 160.
            return account.BroughtForwardBalance + account.CurrentYearBuckets.Take(monthInFinancialYearZeroBased + 1).Sum();
        }

        private static Row NewRow(DateTime calendarMonth, string code, string description, double amount)
        {
            return new Row
            {
                Id = string.Format("{0}:{1}", calendarMonth.Month, code),
                Code = code,
                Description = description,
                Amount = Math.Round(amount, 2),
                Month = DashboardDateHelper.GetMonthString(calendarMonth)
            };
        }

        private class Row
        {
            public string Id { get; set; }
            public string Code { get; set; }
            public string Description { get; set; }
            public double Amount { get; set; }
            public string Month { get; set; }
        }
    }
}
