/*
 * Reads the financial year start month and the year number from the query named
 * financialYearHelper and caches both. Whichever getter runs first loads both values with one
 * query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Common;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    public class FinancialYearHelper
    {
        private IDataSyncAppService _adapter;
        private DataContext _context;
        private int? _startMonth;
        private int? _financialYear;

        public int StartMonth
        {
            get
            {
                // One query fills both fields, so reading StartMonth first means a later
                // FinancialYear read does not query again.
                if (_startMonth == null)
                {
                    QueryFinancialYearData();
                }

                return _startMonth.Value;
            }
        }

        public int FinancialYear
        {
            get
            {
                if (_financialYear == null)
                {
                    QueryFinancialYearData();
                }

                return _financialYear.Value;
            }
        }

        public FinancialYearHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
        }

        private void QueryFinancialYearData()
        {
            IDataQuery dataQuery = _adapter.GetExtractor().GetQueries().First(q => q.Name == "financialYearHelper");
            IDataReader dataReader = new CalculatingDataQuery("Calculate Financial Year Data", dataQuery, new Dictionary<string, object>()).Run(_context);
            ObjectSchema schema = dataReader.GetSchema();
            SchemaPropertyIndexHelper indexHelper = new SchemaPropertyIndexHelper(schema);
            // Each row overwrites both fields, so the last row wins; with no rows both stay null
            // and the getters throw InvalidOperationException on Value.
            while (dataReader.Read())
            {
                object[] values = dataReader.GetValues();
                _startMonth = Convert.ToInt32(values[indexHelper.GetIndex("startMonth")]);
                _financialYear = Convert.ToInt32(values[indexHelper.GetIndex("financialYear")]);
            }
        }
    }
}
