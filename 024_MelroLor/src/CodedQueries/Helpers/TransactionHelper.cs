using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;

namespace MelroLor.CodedQueries.Helpers
{
    /// <summary>
    /// A helper class for getting "TransactionHelper" query results.
    /// </summary>
    class TransactionHelper
    {
        #region Transaction class

        /// <summary>
        /// A class for holding the Transaction Helper query results data.
        /// </summary>
        public class Transaction
        {
            /// <summary>
            /// Split number of the transaction.
            /// </summary>
            public int SplitNumber { get; private set; }

            /// <summary>
            /// Type of the transaction.
            /// </summary>
            public string Type { get; private set; }

            /// <summary>
            /// Key used to group splits per trader; it must equal TraderHelper.Trader.AccountRef.
            /// </summary>
            public string AccountRef { get; private set; }

            /// <summary>
            /// Net amount for the split.
            /// </summary>
            public double Net { get; private set; }
            
            /// <summary>
            /// Tax amount for the split.
            /// </summary>
            public double Tax { get; private set; }

            /// <summary>
            /// Gross amount for the split.
            /// </summary>
            public double Gross { get { return Net + Tax; } }

            /// <summary>
            /// Split paid flag.
            /// </summary>
            public bool IsPaid { get; private set; }
            
            /// <summary>
            /// Split outstanding balance.
            /// </summary>
            public double OutstandingBalance { get; private set; }
            
            /// <summary>
            /// Split date.
            /// </summary>
            public DateTime? Date { get; private set; }

            /// <summary>
            /// Split due date.
            /// </summary>
            public DateTime? DueDate { get; private set; }
            
            /// <summary>
            /// Split reference.
            /// </summary>
            public string Reference { get; private set; }

            /// <summary>
            /// Split description.
            /// </summary>
            public string Description { get; private set; }

            /// <summary>
            /// Header net amount. For the currency set at system level.
            /// </summary>
            public double HeaderNet { get; }

            /// <summary>
            /// Header tax amount. For the currency set at system level.
            /// </summary>
            public double HeaderTax { get; }
            
            /// <summary>
            /// Header outstanding balance. For the currency set at system level.
            /// </summary>
            public double HeaderOutstanding { get; }

            /// <summary>
            /// Currency code.
            /// </summary>
            public string CurrencyCode { get; }

            /// <summary>
            /// Transaction number.
            /// </summary>
            public int HeaderNumber { get; }

            /// <summary>
            /// Indicates whether the split is deleted.
            /// </summary>
            public bool IsSplitDeleted { get; }

            /// <summary>
            /// Header paid flag.
            /// </summary>
            public bool IsHeaderPaid { get; }

            /// <summary>
            /// Creates a new instance of the <see cref="Transaction"/> class.
            /// </summary>
            public Transaction(int splitNumber, string type, string accountRef, double net, double tax, bool isPaid, double outstandingBalance, DateTime? date, DateTime? dueDate, string reference, string description, double headerNet, double headerTax, double headerOutstanding, string currencyCode, int headerNumber, bool isSplitDeleted, bool isHeaderPaid)
            {
                SplitNumber = splitNumber;
                Type = type;
                AccountRef = accountRef;
                Net = net;
                Tax = tax;
                IsPaid = isPaid;
                OutstandingBalance = outstandingBalance;
                Date = date;
                DueDate = dueDate;
                Reference = reference;
                Description = description;
                HeaderNet = headerNet;
                HeaderTax = headerTax;
                HeaderOutstanding = headerOutstanding;
                CurrencyCode = currencyCode;
                HeaderNumber = headerNumber;
                IsSplitDeleted = isSplitDeleted;
                IsHeaderPaid = isHeaderPaid;
            }
        }

        #endregion

        private IDataSyncAppService _adapter;
        private DataContext _context;
        /// <summary>
        /// Null until first read; cached afterwards, so later ledger changes are not seen by this
        /// instance.
        /// </summary>
        private IEnumerable<Transaction> _allTransactions;
        /// <summary>
        /// Built from non-deleted splits only; deleted splits are absent from the map.
        /// </summary>
        private Dictionary<int, Transaction> _transactionsMap;

        /// <summary>
        /// Gets the TransactionHelper query results.
        /// </summary>
        public IEnumerable<Transaction> AllTransactions
        {
            get
            {
                // No locking: concurrent first reads may query twice.
                if (_allTransactions == null)
                {
                    _allTransactions = QueryTransactions();
                }
                return _allTransactions;
            }
        }

        /// <summary>
        /// Gets only the query results where IsSplitDeleted == false.
        /// </summary>
        public IEnumerable<Transaction> Transactions => AllTransactions.Where(x => !x.IsSplitDeleted);

        /// <summary>
        /// Gets the deleted TransactionHelper query results only (IsSplitDeleted == true).
        /// </summary>
        public IEnumerable<Transaction> DeletedTransactions => AllTransactions.Where(x => x.IsSplitDeleted);

        /// <summary>
        /// Gets the query results dictionary, in the form splitNumber (key), Transaction (value).
        /// </summary>
        public IDictionary<int, Transaction> TransactionsMap
        {
            get
            {
                if (_transactionsMap == null)
                {
                    // ToDictionary throws ArgumentException if two live splits share a
                    // SplitNumber, so split numbers must be unique among them.
                    _transactionsMap = Transactions.ToDictionary(tran => tran.SplitNumber);
                }
                return _transactionsMap;
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TransactionHelper"/> class.
        /// </summary>
        public TransactionHelper(IDataSyncAppService adapter, DataContext context)
        {
            _adapter = adapter;
            _context = context;
        }

        /// <summary>
        /// Materialized into a list so the Transactions, DeletedTransactions and map views all read
        /// the same snapshot.
        /// </summary>
        private IEnumerable<Transaction> QueryTransactions()
        {
            // First throws when no query of this name is registered.
            IDataQuery query = _adapter.GetExtractor().GetQueries().First(q => q.Name == "transactionHelper");
            IDataReader reader = new CalculatingDataQuery("Calculate Transactions", query, new Dictionary<string, object>()).Run(_context);

            SchemaPropertyIndexHelper schemaHelper = new SchemaPropertyIndexHelper(reader.GetSchema());
            IList<Transaction> transactions = new List<Transaction>();

            while (reader.Read())
            {
                object[] values = reader.GetValues();

                int splitNumber = Convert.ToInt32(values[schemaHelper.GetIndex("splitNumber")]);
                string type = Convert.ToString(values[schemaHelper.GetIndex("type")]);
                string accountRef = Convert.ToString(values[schemaHelper.GetIndex("accountRef")]);
                double net = Convert.ToDouble(values[schemaHelper.GetIndex("netAmount")]);
                double tax = Convert.ToDouble(values[schemaHelper.GetIndex("taxAmount")]);
                // Only an exact uppercase "Y" counts as paid; "y", null or any other value reads
                // as unpaid.
                bool isPaid = Convert.ToString(values[schemaHelper.GetIndex("paidFlag")]) == "Y";
                double outstandingBalance = Convert.ToDouble(values[schemaHelper.GetIndex("outstandingBalance")]);
                // Dates go through GetDateTime so DBNull becomes null instead of throwing.
                DateTime? date = GetDateTime(values[schemaHelper.GetIndex("date")]);
                DateTime? dueDate = GetDateTime(values[schemaHelper.GetIndex("dueDate")]);
                string reference = Convert.ToString(values[schemaHelper.GetIndex("reference")]);
                string description = Convert.ToString(values[schemaHelper.GetIndex("description")]);
                double headerNet = Convert.ToDouble(values[schemaHelper.GetIndex("headerNet")]);
                double headerTax = Convert.ToDouble(values[schemaHelper.GetIndex("headerTax")]);
                double headerOutstanding = Convert.ToDouble(values[schemaHelper.GetIndex("headerOutstanding")]);
                string currencyCode = Convert.ToString(values[schemaHelper.GetIndex("currencyCode")]);
                int headerNumber = Convert.ToInt32(values[schemaHelper.GetIndex("headerNumber")]);
                // Only 1 marks a deleted split; any other number reads as live. DBNull throws in
                // Convert.ToInt32.
                bool isSplitDeleted = Convert.ToInt32(values[schemaHelper.GetIndex("splitDeleted")]) == 1;
                bool isHeaderPaid = Convert.ToString(values[schemaHelper.GetIndex("headerPaid")]) == "Y";

                transactions.Add(new Transaction(splitNumber, type, accountRef, net, tax, isPaid, outstandingBalance, date, dueDate, reference, description, headerNet, headerTax, headerOutstanding, currencyCode, headerNumber, isSplitDeleted, isHeaderPaid));
            }

            return transactions;
        }

        /// <summary>
        /// Maps both null and DBNull to null; any other value must be convertible or
        /// Convert.ToDateTime throws.
        /// </summary>
        private DateTime? GetDateTime(object dateTime)
        {
            if (dateTime == null)
                return null;

            if (dateTime.GetType() == typeof(DBNull))
                return null;

            return Convert.ToDateTime(dateTime);
        }
    }
}
