using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    /// <summary>
    /// A helper class for getting "TraderHelper" query results.
    /// </summary>
    public class TraderHelper
    {
        #region Trader class

        /// <summary>
        /// A class to hold the TraderHelper query results.
        /// </summary>
        public class Trader
        {
            /// <summary>
            /// Trader's account reference.
            /// </summary>
            public string AccountRef { get; private set; }

            /// <summary>
            /// Trader's name.
            /// </summary>
            public string Name { get; private set; }

            /// <summary>
            /// Trader's currency.
            /// </summary>
            public string Currency { get; private set; }

            /// <summary>
            /// Trader's balance.
            /// </summary>
            public double Balance { get; private set; }

            /// <summary>
            /// Trader's credit limit.
            /// </summary>
            public double CreditLimit { get; private set; }

            /// <summary>
            /// Creates a new instance of the <see cref="Trader"/> class.
            /// </summary>
            public Trader(string accountRef, string name, string currency, double balance, double creditLimit)
            {
                AccountRef = accountRef;
                Name = name;
                Currency = currency;
                Balance = balance;
                CreditLimit = creditLimit;
            }
        }
        #endregion

        private const string CustomerQuery = "customerHelper";
        private const string SupplierQuery = "supplierHelper";
        /// <summary>
        /// Null until first accessed; each list is then queried once and cached for the helper's
        /// lifetime.
        /// </summary>
        private IEnumerable<Trader> _customers;
        private IEnumerable<Trader> _suppliers;
        private IDataSyncAppService _adapter;
        private DataContext _context;

        /// <summary>
        /// Gets TraderHelper results for customers.
        /// </summary>
        public IEnumerable<Trader> Customers
        {
            get
            {
                // No locking: concurrent first reads can run the query twice, the last result
                // winning.
                if (_customers == null)
                {
                    _customers = QueryTraders(CustomerQuery);
                }
                return _customers;
            }
        }

        /// <summary>
        /// Gets TraderHelper results for suppliers.
        /// </summary>
        public IEnumerable<Trader> Suppliers
        {
            get
            {
                if (_suppliers == null)
                {
                    _suppliers = QueryTraders(SupplierQuery);
                }
                return _suppliers;
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TraderHelper"/> class.
        /// </summary>
        public TraderHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
        }

        /// <summary>
        /// Reads every row into a list so repeated enumeration does not re-run the query.
        /// </summary>
        private IEnumerable<Trader> QueryTraders(string queryName)
        {
            // First throws InvalidOperationException when no query of this name exists.
            IDataQuery query = _adapter.GetExtractor().GetQueries().First(q => q.Name == queryName);
            IDataReader reader = new CalculatingDataQuery("Calculate Trader Data", query, new Dictionary<string, object>()).Run(_context);

            // Columns are looked up by name, so the query's column order can change freely.
            SchemaPropertyIndexHelper schemaHelper = new SchemaPropertyIndexHelper(reader.GetSchema());
            IList<Trader> traders = new List<Trader>();

            while (reader.Read())
            {
                object[] values = reader.GetValues();

                string accountRef = Convert.ToString(values[schemaHelper.GetIndex("accountRef")]);
                string name = Convert.ToString(values[schemaHelper.GetIndex("name")]);
                string currency = Convert.ToString(values[schemaHelper.GetIndex("currency")]);
                // The balance comes from the foreignBalance column, not a base-currency balance.
                double balance = Convert.ToDouble(values[schemaHelper.GetIndex("foreignBalance")]);
                double creditLimit = Convert.ToDouble(values[schemaHelper.GetIndex("creditLimit")]);

                traders.Add(new Trader(accountRef, name, currency, balance, creditLimit));
            }

            return traders;
        }
    }
}
