/*
 * Builds a fixed-value query of twelve months of per-category amounts plus one budget row per
 * month, with subclasses choosing the categories. OnGetRowObjects first creates the category,
 * nominal bucket, financial year and budget helpers from the adapter and context and stores them
 * in fields. The row-building methods read those fields, so they rely on OnGetRowObjects having
 * run first. Category amounts sum current-year monthly buckets of nominal accounts whose codes
 * fall in a matching category's range. Budget amounts sum budget buckets over the combined ranges
 * of all listed categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sage.Data.Exchange;

namespace MelroLor.CodedQueries
{
    using CodedQueries.Helpers;

    internal abstract class RevenueExpenseQuery : FixedValueQuery
    {
        private readonly string _queryName;
        /// <summary>
        /// Null until OnGetRowObjects assigns them; they are recreated on every call so each run
        /// uses the current context.
        /// </summary>
        private CategoriesHelper _categoriesHelper;
        private NominalBucketsHelper _nominalBucketHelper;
        private FinancialYearHelper _financialYearHelper;
        private BudgetHelper _budgetHelper;

        protected CategoriesHelper CategoriesHelper => _categoriesHelper;

        protected RevenueExpenseQuery(string queryName)
        {
            this._queryName = queryName;
        }

        protected override string OnGetIdPropertyName()
        {
            return "Id";
        }

        protected override string OnGetName()
        {
            return this._queryName;
        }

        protected override IList<object> OnGetRowObjects(DataContext context)
        {
            _categoriesHelper = new CategoriesHelper(Adapter, context);
            _nominalBucketHelper = new NominalBucketsHelper(Adapter, context);
            _financialYearHelper = new FinancialYearHelper(Adapter, context);
            _budgetHelper = new BudgetHelper(Adapter, context);

            IList<object> rows = new List<object>();

            // Month values 0 to 11 are offsets into the financial year, used directly as indexes
            // into the bucket arrays.
            foreach (var month in Enumerable.Range(0, 12))
            {
                foreach (var dashCat in GetCategories())
                {
                    rows.Add(CalculateRowForCategory(month, dashCat));
                }

                // Each month yields its category rows followed by one budget row, so three
                // categories give 12 × 4 = 48 rows.
                rows.Add(CalculateRowForBudget(month, GetCategories()));
            }
            return rows;
        }

        protected abstract IEnumerable<Helpers.DashboardCategory> GetCategories();

        protected override Type OnGetRowType()
        {
            return typeof(Row);
        }

        /// <summary>
        /// Visible to subclasses; the result depends on the helpers set up in OnGetRowObjects.
        /// </summary>
        protected double CalculateTotalAmountForMonthAndCategory(int monthInFinancialYearZeroBased, Helpers.DashboardCategory dashboardCategory)
        {
            double total = 0.0d;

            foreach (var category in _categoriesHelper.Categories.Where(cat => cat.CategoryId == dashboardCategory.CategoryId))
            {
                // A null sub-category list accepts every sub-category of the category; otherwise
                // only the listed sub-category ids count.
                bool idOkay = (dashboardCategory.SubCategoryIds == null || dashboardCategory.SubCategoryIds.Any(id => id == category.SubCategoryId));

                if (!idOkay)
                {
                    continue;
                }

                // An account whose code lies in two accepted ranges is added once for each range.
                foreach (var nom in _nominalBucketHelper.GetNominalAccounts().Where(nom => Calculators.NominalRangeHelper.IsInRange(nom.NominalCode, category.Low, category.High)))
                {
                    total += nom.CurrentYearBuckets[monthInFinancialYearZeroBased];
                }
            }

            // Category id 1 is treated as sales and its sum is negated, so a bucket total of -500
            // is reported as 500.
            if (IsSalesAccount(dashboardCategory.CategoryId))
            {
                total *= -1;
            }

            return total;
        }

        private Row CalculateRowForCategory(int monthInFinancialYearZeroBased, Helpers.DashboardCategory dashboardCategory)
        {
            var amount = CalculateTotalAmountForMonthAndCategory(monthInFinancialYearZeroBased, dashboardCategory);

            // The override title wins; otherwise the first helper category with the same id
            // supplies it, or null if none matches.
            string title = dashboardCategory.CategoryTitleOverride != null ? dashboardCategory.CategoryTitleOverride : _categoriesHelper.Categories.FirstOrDefault(cat => cat.CategoryId == dashboardCategory.CategoryId)?.CategoryTitle;

            // Id joins calendar month number and code, so calendar month 4 with code "X" gives
            // "4:X", unique per month and category.
            return new Row
            {
                Id = string.Format("{0}:{1}", GetCalendarMonth(monthInFinancialYearZeroBased).Month, dashboardCategory.Code),
                Code = dashboardCategory.Code,
                Description = title,
                Amount = amount,
                Month = DashboardDateHelper.GetMonthString(GetCalendarMonth(monthInFinancialYearZeroBased))
            };
        }

        private Row CalculateRowForBudget(int monthInFinancialYearZeroBased, IEnumerable<Helpers.DashboardCategory> dashboardCategories)
        {
            // Only category ids are matched here; the sub-category filter used for category rows
            // is not applied to the budget.
            var categories = dashboardCategories.SelectMany(dashCat => _categoriesHelper.Categories.Where(cat => dashCat.CategoryId == cat.CategoryId)).Where(cat => cat != null).Distinct();

            double total = 0.0d;

            // Any() counts each budget account once even when its code falls in several ranges,
            // unlike the category totals.
            foreach (var nom in _budgetHelper.NominalAccounts.Where(nom => categories.Any(cat => Calculators.NominalRangeHelper.IsInRange(nom.NominalCode, cat.Low, cat.High))))
            {
                total += nom.CurrentYearBudgetBuckets[monthInFinancialYearZeroBased];
            }


            return new Row
            {
                Id = string.Format("{0}:{1}", GetCalendarMonth(monthInFinancialYearZeroBased).Month, "Budget"),
                Code = "Budget",
                Description = "Budget",
                Amount = total,
                Month = DashboardDateHelper.GetMonthString(GetCalendarMonth(monthInFinancialYearZeroBased))
            };
        }

        /// <summary>
        /// Converts a financial-year offset into a calendar date using the financial year and its
        /// start month.
        /// </summary>
        private DateTime GetCalendarMonth(int monthInFinancialYearZeroBased)
        {
            return DashboardDateHelper.GetCalendarMonth(_financialYearHelper.FinancialYear, _financialYearHelper.StartMonth, monthInFinancialYearZeroBased);
        }

        private bool IsSalesAccount(int categoryId)
        {
            return categoryId == 1;
        }

        /// <summary>
        /// Row shape reported through OnGetRowType; Id is the property named by
        /// OnGetIdPropertyName.
        /// </summary>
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
