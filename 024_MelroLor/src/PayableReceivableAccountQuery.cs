/*
 * Builds fixed-value rows listing the top overdue traders in each overdue period. Subclasses
 * choose the traders and the transaction type. For every period from OverduePeriod.GetPeriods, it
 * writes TradersCount trader rows, padding with placeholder rows, then one "Other" row that totals
 * the remaining traders. Afterwards each trader row's Balance becomes that trader's overdue total
 * summed over all periods. Row ids take the form "index:periodId".
 */
using MelroLor.CodedQueries.Helpers;
using Sage.Data.Exchange;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelroLor
{
    internal abstract class PayableReceivableAccountQuery : FixedValueQuery
    {
        #region Protected

        /// <summary>
        /// Names Row's Id as the key. FixedValueQuery compares camel-cased names, so it matches the
        /// "id" column.
        /// </summary>
        protected override string OnGetIdPropertyName()
        {
            return "Id";
        }

        protected PayableReceivableAccountQuery(string queryName) {
            _queryName = queryName;
        }

        protected override string OnGetName()
        {
            return _queryName;
        }

        protected override IList<object> OnGetRowObjects(DataContext context)
        {
            // The helpers are rebuilt on every run. The "Other" calculation later reads
            // _overdueTradersHelper, so these assignments must come first.
            _traderHelper = new TraderHelper(Adapter, context);
            _transactionHelper = new TransactionHelper(Adapter, context);

            _overdueTradersHelper = new OverdueTradersHelper(OnGetTraders(_traderHelper),
                                                             _transactionHelper.Transactions,
                                                             OnGetTransactionType());

            var rows = new List<Row>();

            var accountOverdueUp = new Dictionary<string, double>();

            foreach (var period in OverduePeriod.GetPeriods())
            {
                var overdueTradersForPeriod = _overdueTradersHelper.GetTopOverdueTradersForPeriod(period, DateTime.Today, TradersCount);

                int overdueTraderIndex = 0;

                foreach (var overdueTrader in overdueTradersForPeriod)
                {
                    // Sums the trader's invoice balances for this period, rounded to two places.
                    var totalOutstandingAmount = Math.Round(overdueTrader.Item2.Sum(invoice => invoice.OutstandingBalance), 2);

                    double accountOverdue = 0.0;
                      
                    // Running total per AccountRef across periods. For example, 100.00 in one
                    // period plus 50.25 in another stores 150.25. A missing key yields 0.
                    accountOverdueUp.TryGetValue(overdueTrader.Item1.AccountRef, out accountOverdue);                    
                    accountOverdueUp[overdueTrader.Item1.AccountRef] = accountOverdue + totalOutstandingAmount ; 

                    rows.Add(CalculateRowForTrader(overdueTrader.Item1, totalOutstandingAmount, overdueTraderIndex++, period));
                }

                // Pads up to TradersCount. If three traders come back, indices 3 and 4 get
                // placeholders with null Code, zero Overdue and IsDeleted 1.
                for (; overdueTraderIndex < TradersCount; ++overdueTraderIndex)
                {
                    // Use Zeros for row
                    rows.Add(CalculateRowForTrader(null, 0, overdueTraderIndex, period));
                }

                // The "Other" row leaves out only the traders listed for this period.
                var otherTradersRow = CalculateRowForOtherTraders(overdueTradersForPeriod.Select(t => t.Item1), OtherTradersIndex, period, DateTime.Today);
                rows.Add(otherTradersRow);
            }

            // Placeholder rows have a null Code and are skipped. The "Other" row usually finds no
            // entry, so its Balance becomes 0.
            foreach (var accountRow in rows.Where(r => r.Code != null))
            {
                double accountOverdue = 0.0;

                accountOverdueUp.TryGetValue(accountRow.Code, out accountOverdue);
                accountRow.Balance = Math.Round(accountOverdue, 2);
            }
            
            List<object> rowObjects = new List<object>();
            rowObjects.AddRange(rows);
            return rowObjects;
        }

        protected override System.Type OnGetRowType()
        {
            return typeof(Row);
        }

        #endregion

        #region Private

        private const int TradersCount = 5;
        /// <summary>
        /// Puts the "Other" row at index 5, right after trader indices 0 to 4.
        /// </summary>
        private const int OtherTradersIndex = TradersCount;
        
        private readonly string _queryName;
        private TraderHelper _traderHelper;
        private TransactionHelper _transactionHelper;
        private OverdueTradersHelper _overdueTradersHelper;

        private double GetOutstandingAmountForTraderInPeriod(
            TraderHelper.Trader trader,
            OverduePeriod period,
            DateTime atDate)
        {
            return _overdueTradersHelper.GetInvoicesOverdueForTraderInPeriod(trader, period, atDate)
                                        .Sum(i => i.OutstandingBalance);
        }

        private double GetOutstandingAmountForOtherTradersInPeriod(
            IEnumerable<TraderHelper.Trader> tradersToIgnore,
            OverduePeriod period,
            DateTime atDate)
        {
            double total = 0.0;
            // Excludes traders by matching AccountRef against every listed trader.
            foreach (var trader in OnGetTraders(_traderHelper).Where(t => !tradersToIgnore.Any(toIgnore => toIgnore.AccountRef == t.AccountRef)))
            {
                total += GetOutstandingAmountForTraderInPeriod(trader, period, atDate);
            }

            return Math.Round(total, 2);
        }

        private Row CalculateRowForTrader(
            TraderHelper.Trader trader,
            double overdueAmount,
            int traderIndex,
            OverduePeriod period)
        {
            // Balance starts at 0 and is filled in after all periods are processed. A null trader
            // yields an empty, deleted row.
            var row = new Row
            {
                Id = string.Format("{0}:{1}", traderIndex, period.PeriodId),
                Code = trader?.AccountRef,
                Description = trader?.Name,
                Currency = trader?.Currency,
                Balance = 0,
                Period = period.PeriodId,
                OverdueDescription = period.Description,
                CreditLimit = trader != null ? trader.CreditLimit : 0,
                Overdue = overdueAmount,
                IsDeleted = trader == null ? 1 : 0
            };
            
            return row;
        }

        private Row CalculateRowForOtherTraders(
            IEnumerable<TraderHelper.Trader> tradersToIgnore,
            int traderIndex,
            OverduePeriod period,
            DateTime atDate)
        {
            const string transactionCode = "Other";
            var totalOutstandingAmount = GetOutstandingAmountForOtherTradersInPeriod(tradersToIgnore, period, atDate);

            // The row is marked deleted when the rounded total is exactly zero.
            var row = new Row
            {
                Id = string.Format("{0}:{1}", traderIndex, period.PeriodId),
                Code = transactionCode,
                Description = transactionCode,
                Balance = 0,
                Period = period.PeriodId,
                OverdueDescription = period.Description,
                CreditLimit = 0,
                Overdue = totalOutstandingAmount,
                IsDeleted = totalOutstandingAmount == 0 ? 1 : 0
            };

            return row;
        }

        /// <summary>
        /// Subclasses supply the trader set and the transaction type passed to
        /// OverdueTradersHelper.
        /// </summary>
        protected abstract IEnumerable<TraderHelper.Trader> OnGetTraders(TraderHelper traderHelper);
        protected abstract string OnGetTransactionType();
        
        #endregion

        /// <summary>
        /// Its public instance properties become the query columns, with names camel-cased by
        /// FixedValueQuery.
        /// </summary>
        class Row
        {
            public string Id { get; set; }
            public string Code { get; set; }
            public string Description { get; set; }
            public string Currency { get; set; }
            public double Balance { get; set; }
            public string Period { get; set; }
            public string OverdueDescription { get; set; }
            public double CreditLimit { get; set; }
            public double Overdue { get; set; }
            public int IsDeleted { get; set; }
        }
    }
}
