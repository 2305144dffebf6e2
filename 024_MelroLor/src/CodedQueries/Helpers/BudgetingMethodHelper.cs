/*
 * Reads the budgeting method number from the query named budgetingMethodHelper on first access and
 * caches it for later reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Common;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    internal class BudgetingMethodHelper
    {
        private IDataSyncAppService _adapter;
        private DataContext _context;
        private int? _budgetingMethod;

        public int BudgetingMethod
        {
            get
            {
                // If the query returns no rows the field stays null, so Value throws
                // InvalidOperationException and every later read runs the query again.
                if (_budgetingMethod == null)
                {
                    QueryBudgetingData();
                }

                return _budgetingMethod.Value;
            }
        }

        public BudgetingMethodHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
        }

        private void QueryBudgetingData()
        {
            // First throws InvalidOperationException if the extractor has no query with this name.
            IDataQuery dataQuery = _adapter.GetExtractor().GetQueries().First(q => q.Name == "budgetingMethodHelper");
            IDataReader dataReader = new CalculatingDataQuery("Calculate Financial Year Data", dataQuery, new Dictionary<string, object>()).Run(_context);
            ObjectSchema schema = dataReader.GetSchema();
            SchemaPropertyIndexHelper indexHelper = new SchemaPropertyIndexHelper(schema);
            // With several rows, the last row read wins.
            while (dataReader.Read())
            {
                object[] values = dataReader.GetValues();
                _budgetingMethod = Convert.ToInt32(values[indexHelper.GetIndex("budgetingMethod")]);
            }
        }
    }
}
