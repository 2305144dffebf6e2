/*
 * Loads standard budgets from the query named standardBudgetHelper as one
 * BudgetHelper.NominalAccount per row, holding the accountRef code and the twelve budgetMth
 * columns, and caches the list on first access. BudgetHelper returns these for budgeting method 0
 * and takes its nominal code list from them for method 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Common;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    public class StandardBudgetsHelper
    {
        private IDataSyncAppService _adapter;
        private DataContext _context;
        private IEnumerable<BudgetHelper.NominalAccount> _standardBudgets;

        public IEnumerable<BudgetHelper.NominalAccount> StandardBudgets
        {
            get
            {
                if (_standardBudgets == null)
                {
                    // QueryStandardBudgets returns a list, so the query runs once and later reads
                    // reuse it.
                    _standardBudgets = QueryStandardBudgets();
                }

                return _standardBudgets;
            }
        }

        public StandardBudgetsHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
        }

        private IEnumerable<BudgetHelper.NominalAccount> QueryStandardBudgets()
        {
            IDataQuery dataQuery = _adapter.GetExtractor().GetQueries().First(q => q.Name == "standardBudgetHelper");
            IDataReader dataReader = new CalculatingDataQuery("Calculate Standard Budgets", dataQuery, new Dictionary<string, object>()).Run(_context);
            ObjectSchema schema = dataReader.GetSchema();
            SchemaPropertyIndexHelper indexHelper = new SchemaPropertyIndexHelper(schema);
            IList<BudgetHelper.NominalAccount> nominalAccounts = new List<BudgetHelper.NominalAccount>();
            while (dataReader.Read())
            {
                object[] values = dataReader.GetValues();
                string nominalCode = Convert.ToString(values[indexHelper.GetIndex("accountRef")]);
                // Bucket index 0 comes from budgetMth1 and index 11 from budgetMth12, matching the
                // order of GetCurrentYearBudgetBucketNames.
                double[] currentYearBudgetBuckets = GetCurrentYearBudgetBucketNames().Select(name => Convert.ToDouble(values[indexHelper.GetIndex(name)])).ToArray();
                nominalAccounts.Add(new BudgetHelper.NominalAccount(nominalCode, currentYearBudgetBuckets));
            }

            return nominalAccounts;
        }

        private IEnumerable<string> GetCurrentYearBudgetBucketNames()
        {
            // Yields budgetMth1 through budgetMth12 in order; the array positions depend on this
            // order.
            for (int month = 1; month < 13; month++)
            {
                yield return $"budgetMth{month}";
            }
        }
    }
}
