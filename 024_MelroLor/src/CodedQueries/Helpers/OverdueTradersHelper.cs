/*
 * Groups transactions by account reference once, then answers per-trader questions about which
 * transactions of one type fall due inside a period measured from a given date. Each public query
 * walks the trader list, takes that trader's bucket from the map and keeps matching transactions.
 * The results are then split on the split-deleted flag. The top-overdue query ranks traders by
 * their summed outstanding balance and keeps the highest few.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelroLor.CodedQueries.Helpers
{
    /// <summary>
    /// Helper class that provides functionality for querying overdue transactions for traders.
    /// </summary>
    class OverdueTradersHelper
    {
        private readonly IEnumerable<TraderHelper.Trader> _traders;
        private readonly IEnumerable<TransactionHelper.Transaction> _transactions;
        /// <summary>
        /// Key is AccountRef, and each value keeps the transactions in their input order. It is
        /// filled once, in the constructor.
        /// </summary>
        private readonly IDictionary<string, IList<TransactionHelper.Transaction>> _transactionsMap;
        /// <summary>
        /// Compared with the transaction Type using ordinal, case-sensitive string equality.
        /// </summary>
        private readonly string _transactionType;

        /// <summary>
        /// Creates a new instance of the <see cref="OverdueTradersHelper"/> class.
        /// </summary>
        public OverdueTradersHelper(IEnumerable<TraderHelper.Trader> traders,
            IEnumerable<TransactionHelper.Transaction> transactions,
            string transactionType)
        {
            _traders = traders;
            _transactions = transactions;
            _transactionType = transactionType;

            // Must run after _transactions is set. It enumerates the source once, so items added
            // to the source later never reach the map.
            _transactionsMap = CreateTransactionsMap();
        }

        /// <summary>
        /// Gets the top overdue traders for a given time period.
        /// </summary>
        public IEnumerable<Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>>> GetTopOverdueTradersForPeriod(OverduePeriod period, DateTime atDate, int topCount = 5)
        {
            IList<Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>, double>> tupleTypeTraders = new List<Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>, double>>();

            foreach (TraderHelper.Trader trader in _traders)
            {
                // This is a lazy iterator, so Any, Sum and any later enumeration of the stored
                // sequence by the caller each re-run the filter.
                IEnumerable<TransactionHelper.Transaction> transactions = GetInvoicesOverdueForTraderInPeriod(trader, period, atDate);
                if (transactions.Any())
                {
                    // For example, balances of 120.456 and 30 sum to 150.456, which rounds to
                    // 150.46 for ranking. The rounded total is used only for ordering and is not
                    // returned.
                    double totalBalance = Math.Round(transactions.Sum(t => t.OutstandingBalance), 2);
                    tupleTypeTraders.Add(new Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>, double>(trader, transactions, totalBalance));
                }
            }

            // OrderByDescending is stable, so traders with equal totals keep their _traders order.
            // A topCount of zero or less yields an empty result.
            IEnumerable<Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>>> retTuples = 
                tupleTypeTraders.OrderByDescending(tuple => tuple.Item3).Take(topCount)
                .Select(t => new Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>>(t.Item1, t.Item2));
            
            return retTuples;
        }

        /// <summary>
        /// Gets the overdue deleted trader invoices for a given time period.
        /// </summary>
        public IEnumerable<Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>>> GetTradersDeletedTransactions(OverduePeriod period, DateTime atDate)
        {
            // Unlike the top-overdue query, these results are neither ranked nor limited, and they
            // follow _traders order.
            IList<Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>>> deletedTraders = new List<Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>>>();

            foreach (TraderHelper.Trader trader in _traders)
            {
                IEnumerable<TransactionHelper.Transaction> transactions = GetDeletedInvoicesOverdueForTraderInPeriod(trader, period, atDate);
                if (transactions.Any())
                {
                    deletedTraders.Add(new Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>>(trader, transactions));
                }
            }

            return deletedTraders;
        }
        
        /// <summary>
        /// Gets the invoices for a given trader that are overdue in a given time period.
        /// </summary>
        public IEnumerable<TransactionHelper.Transaction> GetInvoicesOverdueForTraderInPeriod(TraderHelper.Trader trader, OverduePeriod period, DateTime atDate)
        {
            return GetAllInvoicesOverdueForTraderInPeriod(trader, period, atDate).Where(t => !t.IsSplitDeleted);
        }

        /// <summary>
        /// Gets the deleted invoices for a given trader that are overdue in a given time period.
        /// </summary>
        public IEnumerable<TransactionHelper.Transaction> GetDeletedInvoicesOverdueForTraderInPeriod(TraderHelper.Trader trader, OverduePeriod period, DateTime atDate)
        {
            return GetAllInvoicesOverdueForTraderInPeriod(trader, period, atDate).Where(t => t.IsSplitDeleted);
        }
  
        private IEnumerable<TransactionHelper.Transaction> GetAllInvoicesOverdueForTraderInPeriod(TraderHelper.Trader trader, OverduePeriod period, DateTime atDate)
        {
            // A trader with no transactions yields an empty sequence instead of throwing
            // KeyNotFoundException.
            if (_transactionsMap.ContainsKey(trader.AccountRef))
            {
                foreach (TransactionHelper.Transaction t in _transactionsMap[trader.AccountRef])
                {
                    if (IsValidTransaction(t, period, atDate))
                    {
                        yield return t;
                    }
                }
            }
        }

        private bool IsValidTransaction(TransactionHelper.Transaction transaction, OverduePeriod period, DateTime atDate)
        {
            if (transaction.Type != _transactionType)
                return false;

            // A transaction without a due date is never treated as overdue.
            if (!transaction.DueDate.HasValue)
                return false;

            // Both bounds are inclusive, so a due date equal to either the period start or the
            // period end passes.
            if (transaction.DueDate.Value < period.GetPeriodStart(atDate))
                return false;

            if (transaction.DueDate.Value > period.GetPeriodEnd(atDate))
                return false;
            
            return true;
        } 

        private IDictionary<string, IList<TransactionHelper.Transaction>> CreateTransactionsMap()
        {
            IDictionary<string, IList<TransactionHelper.Transaction>> map = new Dictionary<string, IList<TransactionHelper.Transaction>>();

            foreach (TransactionHelper.Transaction t in _transactions)
            {
                // For example, transactions with refs A, B and A produce A holding the first and
                // third, and B holding the second.
                if (!map.ContainsKey(t.AccountRef))
                {
                    map[t.AccountRef] = new List<TransactionHelper.Transaction>();
                }
                map[t.AccountRef].Add(t);
            }

            return map;
        }
    }
}
