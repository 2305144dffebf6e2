/*
 * Lists the individual overdue invoices of one type for each overdue period. For each period it
 * takes the five traders picked by OverdueTradersHelper, plus the traders it reports with deleted
 * transactions. OnGetRowObjects builds the trader and transaction helpers first, because
 * OverdueTradersHelper is created from the subclass's traders and all transactions.
 * CalculateRowsForTrader then reduces each trader's transactions to one per header and formats
 * each as a row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelroLor.CodedQueries.Helpers;
using Sage.Data.Exchange;

namespace MelroLor.CodedQueries
{
	abstract class PayableReceivableTransactionQuery : FixedValueQuery 
	{
		private readonly string _queryName;
		private TraderHelper _traderHelper;
		private TransactionHelper _transactionHelper;
		private OverdueTradersHelper _overdueTradersHelper;

		/// <summary>
		/// Subclasses choose which traders to rank, such as suppliers or customers, from the helper
		/// passed in.
		/// </summary>
		protected abstract IEnumerable<TraderHelper.Trader> OnGetTraders(TraderHelper _traderHelper);
		protected abstract string OnGetTransactionType();

		protected PayableReceivableTransactionQuery(string queryName)
		{
			_queryName = queryName;
		}

		protected override string OnGetIdPropertyName()
		{
			return "Id";
		}

		protected override string OnGetName()
		{
			return _queryName;
		}

		protected override IList<object> OnGetRowObjects(DataContext context)
		{
			_traderHelper = new TraderHelper(Adapter, context);
			_transactionHelper = new TransactionHelper(Adapter, context);
			// Needs both helpers above, and so must come after them.
			_overdueTradersHelper = new OverdueTradersHelper(OnGetTraders(_traderHelper), _transactionHelper.AllTransactions, OnGetTransactionType());

			List<object> rows = new List<object>();

			// Midnight today, which marks the end of yesterday, is the cut-off passed to the
			// overdue helper.
			DateTime eodYesterday = DateTime.Today;

			foreach (OverduePeriod period in OverduePeriod.GetPeriods())
			{
				// At most five traders per period are returned here.
				foreach (var traderWithOverdueInvoices in _overdueTradersHelper.GetTopOverdueTradersForPeriod(period, eodYesterday, 5))
				{
					rows.AddRange(CalculateRowsForTrader(traderWithOverdueInvoices, period));
				}

				foreach (var traderWithOverdueInvoices in _overdueTradersHelper.GetTradersDeletedTransactions(period, eodYesterday))
				{
					rows.AddRange(CalculateRowsForTrader(traderWithOverdueInvoices, period));
				}
			}

			return rows;
		}

		protected override Type OnGetRowType()
		{
			return typeof(Row);
		}

		private IList<object> CalculateRowsForTrader(Tuple<TraderHelper.Trader, IEnumerable<TransactionHelper.Transaction>> traderWithOverdueInvoices, OverduePeriod period)
		{
			// Item1 supplies the trader's AccountRef as Code. The lookup below keeps the lowest
			// SplitNumber per HeaderNumber, so splits 12 and 13 of one header yield a single row
			// built from split 12.
			var trader = traderWithOverdueInvoices.Item1;

			// Filter out the headers so we get unique transactions in both standard and advanced scenarios.

			var uniqueTransactions =
				traderWithOverdueInvoices.Item2
				.ToLookup(x => x.HeaderNumber)
				.Select(x =>
					x.OrderBy(x2 => x2.SplitNumber).First()
				);

			IList<object> rows = new List<object>();

			// The trailing Z is copied literally and no conversion to UTC happens.
			string dateFormat = "yyyy-MM-dd HH:mm:ssZ";

			foreach (var transaction in uniqueTransactions)
			{
				// Net and tax amounts are made positive but OutstandingBalance keeps its sign.
				// IsDeleted is 1 when the transaction is paid or its split is deleted.
				var row = new Row()
				{
					// Add the period Id so we can distinguish the same transactions in different periods.

					Id = $"{transaction.HeaderNumber}:{period.PeriodId}",

					LinkId = "",
					LinkType = "",
					AccountId = "",
					Reference = transaction.Reference,
					Date = transaction.Date.Value.ToString(dateFormat, CultureInfo.InvariantCulture),
					Currency = transaction.CurrencyCode,
					Type = "",
					DueDate = transaction.DueDate.Value.ToString(dateFormat, CultureInfo.InvariantCulture),
					NetAmount = Math.Abs(transaction.HeaderNet),
					TaxAmounts = Math.Abs(transaction.HeaderTax),
					Description = transaction.Description,
					OutstandingBalance = transaction.HeaderOutstanding,
					OverdueDays = GetOverdueDays(transaction.DueDate.Value).ToString(),
					Code = trader.AccountRef,
					IsDeleted = (transaction.IsPaid || transaction.IsSplitDeleted) ? 1 : 0,
				};

				rows.Add(row);
			}

			return rows;
		}

		/// <summary>
		/// Whole days only; for example, due on the 10th with today the 15th gives 5, and a future
		/// due date gives a negative number.
		/// </summary>
		private int GetOverdueDays(DateTime dueDate)
		{
			return (DateTime.Today - dueDate).Days;
		}

		private class Row
		{
			public string Id { get; set; }
			public string LinkId { get; set; }
			public string LinkType { get; set; }
			public string AccountId { get; set; }
			public string Reference { get; set; }
			public string Date { get; set; }
			public string Currency { get; set; }
			public string Type { get; set; }
			public string DueDate { get; set; }
			public double NetAmount { get; set; }
			public double TaxAmounts { get; set; }
			public string Description { get; set; }
			public double OutstandingBalance { get; set; }
			public string OverdueDays { get; set; }
			public string Code { get; set; }
			public int IsDeleted { get; set; }
		}
	}
}
