/*
 * Builds twelve monthly budget figures per nominal code, choosing the source from the budgeting
 * method that BudgetingMethodHelper reports. Method 0 passes the standard budgets through
 * unchanged. Methods 1 and 3 group advanced budget records that carry a nominal code and no
 * category. Method 2 spreads each category-level advanced budget evenly across the standard-budget
 * nominal codes inside that category's range. Every advanced path ends in
 * DoCalculateAdvancedBudgetsByNominalCodes, which sums records per month and negates figures for
 * sales nominals. All helpers share the constructor's adapter and context, and the result is built
 * once, on the first read of NominalAccounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelroLor.CodedQueries.Calculators;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Common;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    public class BudgetHelper
    {
        /// <summary>
        /// One nominal code with its twelve budget figures; in the advanced paths index 0 holds
        /// month 1 of the financial year, and in the standard path index 0 holds the budgetMth1
        /// column.
        /// </summary>
        public class NominalAccount
        {
            public NominalAccount(string nominalCode, double[] currentYearBudgetBuckets)
            {
                NominalCode = nominalCode;
                CurrentYearBudgetBuckets = currentYearBudgetBuckets;
            }

            public string NominalCode { get; private set; }
            public double[] CurrentYearBudgetBuckets { get; private set; }
        }

        private IDataSyncAppService _adapter;
        private DataContext _context;
        private IEnumerable<NominalAccount> _nominalAccounts;
        /// <summary>
        /// Holds a deferred Where query over AdvancedBudgets rather than a list, so the year filter
        /// is applied again on each enumeration.
        /// </summary>
        private IEnumerable<AdvancedBudgetsHelper.AdvancedBudgetRecord> _advancedBudgetsCurrentYear;
        private BudgetingMethodHelper _budgetingMethodHelper;
        private StandardBudgetsHelper _standardBudgetsHelper;
        private AdvancedBudgetsHelper _advancedBudgetsHelper;
        private FinancialYearHelper _financialYearHelper;
        private CategoriesHelper _categoriesHelper;

        public IEnumerable<NominalAccount> NominalAccounts
        {
            get
            {
                // Cached as a list because the advanced paths are built by an iterator; without
                // ToList every enumeration would rebuild the buckets and hand out new
                // NominalAccount objects.
                if (_nominalAccounts == null)
                {
                    _nominalAccounts = QueryBudgets().ToList();
                }

                return _nominalAccounts;
            }
        }

        private IEnumerable<AdvancedBudgetsHelper.AdvancedBudgetRecord> AdvancedBudgetsCurrentYear
        {
            get
            {
                if (_advancedBudgetsCurrentYear == null)
                {
                    int financialYear = _financialYearHelper.FinancialYear;
                    // When the year does not start in January, advanced records are matched
                    // against the next year number: FinancialYear N with StartMonth 4 keeps
                    // records whose FinancialYear is N + 1, while StartMonth 1 keeps N.
                    if (_financialYearHelper.StartMonth != 1)
                    {
                        financialYear++;
                    }

                    _advancedBudgetsCurrentYear = _advancedBudgetsHelper.AdvancedBudgets.Where(b => b.FinancialYear == financialYear);
                }

                return _advancedBudgetsCurrentYear;
            }
        }

        public BudgetHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
            _budgetingMethodHelper = new BudgetingMethodHelper(adapter, context);
            _standardBudgetsHelper = new StandardBudgetsHelper(adapter, context);
            _advancedBudgetsHelper = new AdvancedBudgetsHelper(adapter, context);
            _financialYearHelper = new FinancialYearHelper(adapter, context);
            _categoriesHelper = new CategoriesHelper(adapter, context);
        }

        private IEnumerable<NominalAccount> QueryBudgets()
        {
            // A method value outside 0 to 3 yields no accounts rather than an error.
            switch (_budgetingMethodHelper.BudgetingMethod)
            {
                case 0:
                    return CalculateStandardBudgets();
                case 1:
                    return CalculateAdvancedNominalCodeBudgets();
                case 2:
                    return CalculateAdvancedDepartmentOverviewBudgets();
                case 3:
                    return CalculateAdvancedDepartmentInDepthBudgets();
                default:
                    return Enumerable.Empty<NominalAccount>();
            }
        }

        /// <summary>
        /// Standard budgets come back as read from the query, with no sales sign flip, unlike the
        /// advanced paths.
        /// </summary>
        private IEnumerable<NominalAccount> CalculateStandardBudgets()
        {
            return _standardBudgetsHelper.StandardBudgets;
        }

        private IEnumerable<NominalAccount> CalculateAdvancedNominalCodeBudgets()
        {
            // Keeps only records tied directly to a nominal code with Category 0; category-level
            // records are handled by method 2.
            IEnumerable<AdvancedBudgetsHelper.AdvancedBudgetRecord> advancedBudgetsWithNominalCode =
                AdvancedBudgetsCurrentYear.Where(b => !string.IsNullOrEmpty(b.NominalCode) && b.Category == 0);

            IDictionary<string, IList<AdvancedBudgetsHelper.AdvancedBudgetRecord>> advancedBudgetsByNominalCode = GetAdvancedBudgetsByNominalCode(advancedBudgetsWithNominalCode);

            return DoCalculateAdvancedBudgetsByNominalCodes(advancedBudgetsByNominalCode);
        }

        private IEnumerable<NominalAccount> CalculateAdvancedDepartmentOverviewBudgets()
        {
            IEnumerable<AdvancedBudgetsHelper.AdvancedBudgetRecord> advancedBudgetsForCategories =
                AdvancedBudgetsCurrentYear.Where(b => string.IsNullOrEmpty(b.NominalCode) && b.Category != 0);

            //Obtain all Nominal codes we currently have Budgeting enabled for
            IEnumerable<string> standardBudgetNominalCodes = CalculateStandardBudgets().Select(b => b.NominalCode);
            // Divisor for the even split: how many budget-enabled nominal codes fall inside each
            // category's range. Example: a category whose range holds 3 such codes and a month
            // budget of 300 gives each code 100 for that month. The count and the category lookup
            // below both use the first category row for an id, so the key is present whenever a
            // nominal matches.
            IDictionary<int, int> nominalCountForCategories = GetNominalCountForCategories(standardBudgetNominalCodes);

            //Loop all the Nominals with budgeting enabled, checking against all the advanced budgets for categories to see if it belongs
            //in that same category
            IList<AdvancedBudgetsHelper.AdvancedBudgetRecord> advancedBudgetsGeneratedFromCategories = new List<AdvancedBudgetsHelper.AdvancedBudgetRecord>();
            // A nominal can match several category records and gets one generated record per
            // match. Grouping later is by nominal code only and Department is not used, so their
            // amounts are summed per month.
            foreach (string nominal in standardBudgetNominalCodes)
            {
                foreach (var advancedBudgetForCategory in advancedBudgetsForCategories)
                {
                    // Records whose category id has no category row are skipped, so their budget
                    // is not spread to any nominal.
                    CategoriesHelper.Category category = _categoriesHelper.Categories.FirstOrDefault(cat => cat.CategoryId == advancedBudgetForCategory.Category);
                    if (category == null)
                    {
                        continue;
                    }

                    if (NominalRangeHelper.IsInRange(nominal, category.Low, category.High))
                    {
                        //This Nominal belongs to this category, so copy the category record budgeting information to this Nominal Account instead
                        double increment = (advancedBudgetForCategory.Budget / nominalCountForCategories[category.CategoryId]);
                        // The generated record carries the nominal code, so the nominal-code path
                        // below processes it like a directly entered record.
                        AdvancedBudgetsHelper.AdvancedBudgetRecord advancedBudgetRecord = new AdvancedBudgetsHelper.AdvancedBudgetRecord(
                            nominal,
                            advancedBudgetForCategory.Department,
                            advancedBudgetForCategory.FinancialYear,
                            increment,
                            advancedBudgetForCategory.MonthInFinancialYear,
                            advancedBudgetForCategory.Category);

                        advancedBudgetsGeneratedFromCategories.Add(advancedBudgetRecord);
                    }
                }
            }

            //The new advanced budgets were generated from the categories - and not contain all the Nominals that actually make
            //those Categories. So process the new Advanced Budgets, but since it has the Nominal code, it will treat it appropriately
            IDictionary<string, IList<AdvancedBudgetsHelper.AdvancedBudgetRecord>> advancedBudgetsByNominalCode = GetAdvancedBudgetsByNominalCode(advancedBudgetsGeneratedFromCategories);

            return DoCalculateAdvancedBudgetsByNominalCodes(advancedBudgetsByNominalCode);
        }

        /// <summary>
        /// Uses the same filter and steps as method 1, so both methods give the same figures from
        /// the same records.
        /// </summary>
        private IEnumerable<NominalAccount> CalculateAdvancedDepartmentInDepthBudgets()
        {
            IEnumerable<AdvancedBudgetsHelper.AdvancedBudgetRecord> advancedBudgetsWithNominalCode =
                AdvancedBudgetsCurrentYear.Where(b => !string.IsNullOrEmpty(b.NominalCode) && b.Category == 0);

            IDictionary<string, IList<AdvancedBudgetsHelper.AdvancedBudgetRecord>> advancedBudgetsByNominalCode = GetAdvancedBudgetsByNominalCode(advancedBudgetsWithNominalCode);

            return DoCalculateAdvancedBudgetsByNominalCodes(advancedBudgetsByNominalCode);
        }

        /// <summary>
        /// Groups records by NominalCode, creating each list on first sight; records keep their
        /// input order within a list.
        /// </summary>
        private IDictionary<string, IList<AdvancedBudgetsHelper.AdvancedBudgetRecord>> GetAdvancedBudgetsByNominalCode(IEnumerable<AdvancedBudgetsHelper.AdvancedBudgetRecord> advancedBudgets)
        {
            IDictionary<string, IList<AdvancedBudgetsHelper.AdvancedBudgetRecord>> advancedBudgetsByNominalCode = new Dictionary<string, IList<AdvancedBudgetsHelper.AdvancedBudgetRecord>>();

            foreach (AdvancedBudgetsHelper.AdvancedBudgetRecord advancedBudget in advancedBudgets)
            {
                if (!advancedBudgetsByNominalCode.ContainsKey(advancedBudget.NominalCode))
                {
                    advancedBudgetsByNominalCode.Add(advancedBudget.NominalCode, new List<AdvancedBudgetsHelper.AdvancedBudgetRecord>());
                }

                advancedBudgetsByNominalCode[advancedBudget.NominalCode].Add(advancedBudget);
            }

            return advancedBudgetsByNominalCode;
        }

        /// <summary>
        /// Categories are deduplicated by CategoryId keeping the first row, so repeated rows for
        /// one id don't double the count; categories that match no nominal get no entry.
        /// </summary>
        private IDictionary<int, int> GetNominalCountForCategories(IEnumerable<string> nominalCodes)
        {
            IDictionary<int, int> nominalCountForCategories = new Dictionary<int, int>();

            var categories = _categoriesHelper.Categories.GroupBy(cat => cat.CategoryId).Select(cats => cats.First());
            foreach (CategoriesHelper.Category category in categories)
            {
                foreach (string nominal in nominalCodes)
                {
                    if (NominalRangeHelper.IsInRange(nominal, category.Low, category.High))
                    {
                        if (!nominalCountForCategories.ContainsKey(category.CategoryId))
                        {
                            nominalCountForCategories[category.CategoryId] = 0;
                        }

                        nominalCountForCategories[category.CategoryId]++;
                    }
                }
            }

            return nominalCountForCategories;
        }

        /// <summary>
        /// Lazily yields one account per nominal code. Each bucket index is month minus 1 and holds
        /// the sum of that nominal's records whose MonthInFinancialYear equals the month; months
        /// with no records give 0, and month values outside 1 to 12 are never summed. Example:
        /// month 2 records of 50 and 25 give bucket 1 = 75, or -75 for a sales nominal.
        /// </summary>
        private IEnumerable<NominalAccount> DoCalculateAdvancedBudgetsByNominalCodes(IDictionary<string, IList<AdvancedBudgetsHelper.AdvancedBudgetRecord>> advancedBudgetsByNominalCode)
        {
            foreach (KeyValuePair<string, IList<AdvancedBudgetsHelper.AdvancedBudgetRecord>> budgetsForNominal in advancedBudgetsByNominalCode)
            {
                double[] currentYearBudgetBuckets = new double[12];
                foreach (int month in Enumerable.Range(1, 12))
                {
                    int bucket = month - 1;
                    double budget = budgetsForNominal.Value.Where(b => b.MonthInFinancialYear == month).Sum(b => b.Budget);

                    if (IsSalesNominal(budgetsForNominal.Key))
                    {
                        budget *= -1;
                    }

                    currentYearBudgetBuckets[bucket] = budget;
                }

                yield return new NominalAccount(budgetsForNominal.Key, currentYearBudgetBuckets);
            }
        }

        /// <summary>
        /// Only the first category whose Low to High range contains the code decides; the code
        /// counts as sales only when that category's id is 1, and a code in no range is not sales.
        /// </summary>
        private bool IsSalesNominal(string nominalCode)
        {
            CategoriesHelper.Category matchingCategory = _categoriesHelper.Categories.FirstOrDefault(cat => NominalRangeHelper.IsInRange(nominalCode, cat.Low, cat.High));
            return matchingCategory != null && matchingCategory.CategoryId == 1;
        }
    }
}
