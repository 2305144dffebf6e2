using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    /// <summary>
    /// Reads advanced budget rows from the extractor query "advancedBudgetsHelper" into typed
    /// records.
    /// </summary>
    internal class AdvancedBudgetsHelper
    {
        private IDataSyncAppService _adapter;
        private DataContext _context;
        private IEnumerable<AdvancedBudgetRecord> _advancedBudgets;

        /// <summary>
        /// Advanced budget records, queried on first access.
        /// </summary>
        public IEnumerable<AdvancedBudgetRecord> AdvancedBudgets
        {
            get
            {
                // The first access runs the query and later accesses reuse the list; a failed
                // query is retried next time because nothing is cached.
                if (_advancedBudgets == null)
                {
                    _advancedBudgets = QueryAdvancedBudgets();
                }
                return _advancedBudgets;
            }
        }

        /// <summary>
        /// Initializes the AdvancedBudgetsHelper based on the given Adapter and DataContext.
        /// </summary>
        /// <param name="adapter"></param>
        /// <param name="context"></param>
        public AdvancedBudgetsHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
        }

        public IEnumerable<AdvancedBudgetRecord> QueryAdvancedBudgets()
        {
            // First throws when no query has that name.
            IDataQuery query = _adapter.GetExtractor().GetQueries().First(q => q.Name == "advancedBudgetsHelper");

            // An empty calculation map passes rows through unchanged; a null delta state reads
            // every row.
            IDataReader reader = new CalculatingDataQuery("Calculate Advanced Budgets", query, new Dictionary<string, object>()).Run(_context, null);

            // Columns are looked up by name, so schema column order does not matter.
            var schemaHelper = new SchemaPropertyIndexHelper(reader.GetSchema());

            IList<AdvancedBudgetRecord> budgets = new List<AdvancedBudgetRecord>();
            
            while (reader.Read())
            {
                object[] values = reader.GetValues();

                var nominalCode = Convert.ToString(values[schemaHelper.GetIndex("accountRef")]);
                // The Convert calls turn null into 0 and throw on non-numeric text.
                var department = Convert.ToInt32(values[schemaHelper.GetIndex("analysisId")]);
                var financialYear = Convert.ToInt32(values[schemaHelper.GetIndex("year")]);
                var budget = Convert.ToDouble(values[schemaHelper.GetIndex("budget")]);
                var monthInFinancialYear = Convert.ToInt32(values[schemaHelper.GetIndex("period")]);
                var category = Convert.ToInt32(values[schemaHelper.GetIndex("category")]);

                budgets.Add(new AdvancedBudgetRecord(nominalCode, department, financialYear, budget, monthInFinancialYear, category));

            }

            return budgets;
        }

        /// <summary>
        /// A structure for a single budget record
        /// </summary>
        public class AdvancedBudgetRecord
        {

            /// <summary>
            /// The ODBC nominal (aka Accnt) Code. This is an arbitrary simply sortable string which relates the budget to a nominal account
            /// </summary>
            public string NominalCode { get; private set; }

            /// <summary>
            /// The department number.
            /// </summary>
            public int Department { get; private set; }

            /// <summary>
            /// The financial year as read from the "year" column.
            /// </summary>
            public int FinancialYear { get; private set; }

            /// <summary>
            /// The value of the budget itself
            /// </summary>
            public double Budget { get; private set; }

            /// <summary>
            /// Relative month in financial year
            /// </summary>
            public int MonthInFinancialYear { get; private set; }

            /// <summary>
            /// The category of the budget.
            /// </summary>
            public int Category { get; private set; }

            /// <summary>
            /// Basic constructor for an advanced budget record
            /// </summary>
            public AdvancedBudgetRecord(string nominalCode, int department, int financialYear, double budget, int monthInFinancialYear, int category)
            {
                this.NominalCode = nominalCode;
                this.Department = department;
                this.FinancialYear = financialYear;
                this.Budget = budget;
                this.MonthInFinancialYear = monthInFinancialYear;
                this.Category = category;
            }

        }

    }
}
