/*
 * Builds a year of overdue-amount rows for one invoice type, with one row for each of 12 month
 * offsets and each overdue period. OnGetRowObjects first creates the transaction and usage helpers
 * from Adapter and the context, and then calls CalculateRow for every month and period pair.
 * CalculateRow takes invoices from the cached Invoices list, keeps those whose due date fits via
 * IsValidInvoice, and sums what is still outstanding on each. The outstanding amount is the
 * invoice gross less the usages paid by transaction types that the subclass accepts through
 * OnTypeCanPayInvoice.
 */
using System;
using System.Collections.Generic;
using MelroLor.CodedQueries.Helpers;
using Sage.Data.Exchange;
using System.Linq;

namespace MelroLor.CodedQueries
{
	/// <summary>
	/// Subclasses supply the invoice type code and decide which transaction types count as payments
	/// against it.
	/// </summary>
	abstract class PayableReceivableQuery : FixedValueQuery
	{
		private readonly string _queryName;
		private TransactionHelper _transactionHelper;
		private UsageHelper _usageHelper;
		/// <summary>
		/// Cache of the filtered invoices, filled on first access to Invoices and then kept.
		/// </summary>
		private IEnumerable<TransactionHelper.Transaction> _invoices;

		protected abstract string OnGetTransactionType();
		protected abstract bool OnTypeCanPayInvoice(string transactionType);

		private IEnumerable<TransactionHelper.Transaction> Invoices
		{
			get
			{
				// Reads _transactionHelper, so this must first run after OnGetRowObjects has
				// assigned that helper.
				if (_invoices == null)
				{
					// Dropping invoices with no due date means the DueDate.Value reads in
					// IsValidInvoice always find a value.
					_invoices = _transactionHelper.Transactions
						.Where(t => t.Type == OnGetTransactionType()
							&& t.DueDate.HasValue
						)
						.ToList();
				}

				return _invoices;
			}
		}

		public PayableReceivableQuery(string queryName)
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
			// Both helpers must exist before any row is calculated, because Invoices and the
			// payment lookups read them.
			_transactionHelper = new TransactionHelper(Adapter, context);
			_usageHelper = new UsageHelper(Adapter, context);

			IList<object> rows = new List<object>();

			// Offset 0 is the current month and 11 is eleven months back; with, for example, four
			// periods this gives 48 rows.
			foreach (int monthOffset in Enumerable.Range(0, 12))
			{
				foreach (OverduePeriod period in OverduePeriod.GetPeriods())
				{
					rows.Add(CalculateRow(monthOffset, period));
				}
			}

			return rows;
		}

		protected override Type OnGetRowType()
		{
			return typeof(PayableReceivableRow);
		}

		private PayableReceivableRow CalculateRow(int monthOffset, OverduePeriod period)
		{
			bool isCurrent = monthOffset == 0;

			double amountOverdue = 0;

			// For the current month each period is filled separately, using invoices due within
			// that period's bounds as measured from today.
			if (isCurrent)
			{
				DateTime atDate = DateTime.Today;

				foreach (TransactionHelper.Transaction invoice in Invoices.Where(t => IsValidInvoice(t, period, atDate)))
				{
					amountOverdue += GetAmountOutstandingOnInvoiceAtDate(invoice, atDate);
				}
			}
			else if (period.WriteAllToThisPeriod)
			{
				// Past months fill only periods flagged WriteAllToThisPeriod, and all other
				// periods stay at 0. With no period passed, every invoice due on or before the
				// month end counts, valued at that date.
				DateTime atDate = GetLastDayInMonth(monthOffset);

				foreach (TransactionHelper.Transaction invoice in Invoices.Where(t => IsValidInvoice(t, null, atDate)))
				{
					amountOverdue += GetAmountOutstandingOnInvoiceAtDate(invoice, atDate);
				}
			}
			
			// The Id joins offset and period, such as "2:" followed by PeriodId, so each row in
			// the 12-month grid is unique.
			return new PayableReceivableRow()
			{
				Id = $"{monthOffset}:{period.PeriodId}",
				Month = DashboardDateHelper.GetMonthString(DateTime.Today.AddMonths(-monthOffset)),
				Period = period.PeriodId,
				Description = period.Description,
				Overdue = Math.Round(amountOverdue, 2),
			};
		}

		/// <summary>
		/// With a period, the due date must lie within the period start and end, both ends
		/// included. With a null period, the due date only has to fall on or before atDate.
		/// </summary>
		private bool IsValidInvoice(TransactionHelper.Transaction transaction, OverduePeriod period, DateTime atDate)
		{
			if (period != null)
			{
				if (transaction.DueDate.Value < period.GetPeriodStart(atDate))
				{
					return false;
				}

				if (transaction.DueDate.Value > period.GetPeriodEnd(atDate))
				{
					return false;
				}
			}
			else
			{
				if (transaction.DueDate.Value > atDate)
				{
					return false;
				}
			}

			return true;
		}

		private double GetAmountOutstandingOnInvoiceAtDate(TransactionHelper.Transaction invoice, DateTime atDate)
		{
			// Gross is taken as an absolute value so that signed invoices compare with positive
			// payments; for example, a gross of -500 with 200 paid gives 300.
			return Math.Abs(invoice.Gross) - GetAmountPaidOnInvoiceAtDate(invoice, atDate);
		}

		/// <summary>
		/// Follows each usage recorded against the invoice split to its cross-referenced
		/// transaction. The usage amount counts only when that transaction's type is accepted and
		/// its date is on or before atDate. A missing usage or transaction key adds nothing.
		/// </summary>
		private double GetAmountPaidOnInvoiceAtDate(TransactionHelper.Transaction invoice, DateTime atDate)
		{
			double amountPaidAtDate = 0.0;

			if (_usageHelper.UsagesMap.ContainsKey(invoice.SplitNumber))
			{
				IEnumerable<UsageHelper.Usage> usages = _usageHelper.UsagesMap[invoice.SplitNumber];
				foreach (UsageHelper.Usage usage in usages)
				{
					if (_transactionHelper.TransactionsMap.ContainsKey(usage.SplitCrossRef))
					{
						TransactionHelper.Transaction payment = _transactionHelper.TransactionsMap[usage.SplitCrossRef];

						if (OnTypeCanPayInvoice(payment.Type))
						{
							if (payment.Date.Value <= atDate)
							{
								amountPaidAtDate += Math.Abs(usage.Amount);
							}
						}
					}
				}
			}

			return amountPaidAtDate;
		}

		/// <summary>
		/// Example: if today is 15 March and the offset is 1, this gives 28 or 29 February, with
		/// the year taken from the shifted date.
		/// </summary>
		private DateTime GetLastDayInMonth(int monthOffset)
		{
			DateTime date = DateTime.Today.AddMonths(-monthOffset);
			int month = date.Month;
			date = DateTime.Today.AddMonths(-monthOffset);
			int daysInMonth = DateTime.DaysInMonth(date.Year, month);
			date = DateTime.Today.AddMonths(-monthOffset);
			return new DateTime(date.Year, month, daysInMonth);
		}

		/// <summary>
		/// The row shape reported by OnGetRowType; Id is the property named in OnGetIdPropertyName.
		/// </summary>
		private class PayableReceivableRow
		{
			public string Id { get; set; }
			public string Month { get; set; }
			public string Period { get; set; }
			public string Description { get; set; }
			public double Overdue { get; set; }
		}
	}
}
