/*
 * Runs the "debtorsCreditorsAccountsHelper" query through the adapter's extractor, with no
 * parameters, against the stored context. It then reads the nominal debtors and creditors account
 * values from the first result row. Columns are found by name through SchemaPropertyIndexHelper,
 * not by fixed position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    /// <summary>
    /// A helper class to get Debtors and Creditors accounts.
    /// </summary>
    public class DebtorsCreditorsAccountHelper
    {
        private IDataSyncAppService _adapter;
        private DataContext _context;

        /// <summary>
        /// Get the Debtors and Creditors accounts.
        /// </summary>
        public void GetDebtorsAndCreditorsAccounts(out string debtors, out string creditors)
        {
            // Out parameters must be assigned on every path, so callers get empty strings when the
            // query returns no rows.
            debtors = string.Empty;
            creditors = string.Empty;

            // First throws InvalidOperationException if the extractor has no query with this exact
            // name.
            IDataQuery query = _adapter.GetExtractor().GetQueries().First(q => q.Name == "debtorsCreditorsAccountsHelper");
            IDataReader reader = new CalculatingDataQuery("Calculate Debtors, Creditors accounts", query, new Dictionary<string, object>()).Run(_context);

            SchemaPropertyIndexHelper schemaHelper = new SchemaPropertyIndexHelper(reader.GetSchema());
            // Only the first row is read, and any further rows are ignored.
            if (reader.Read())
            {
                object[] values = reader.GetValues();

                // GetIndex throws KeyNotFoundException if the schema lacks the column.
                // Convert.ToString turns a null or DBNull value into an empty string.
                debtors = Convert.ToString(values[schemaHelper.GetIndex("nomDebtors")]);
                creditors = Convert.ToString(values[schemaHelper.GetIndex("nomCreditors")]);
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="DebtorsCreditorsAccountHelper"/> class.
        /// </summary>
        public DebtorsCreditorsAccountHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
        }
    }
}
