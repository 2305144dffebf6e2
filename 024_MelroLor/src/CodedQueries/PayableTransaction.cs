/*
 * Supplier variant of the transaction list, which ranks suppliers and uses "PI" invoices under the
 * query name payableTransaction.
 */
using System.Collections.Generic;
using MelroLor.CodedQueries.Helpers;

namespace MelroLor.CodedQueries
{
	class PayableTransaction : PayableReceivableTransactionQuery
	{
		const string QueryName = "payableTransaction";

		public PayableTransaction() :
			base(QueryName)
		{
		}

		protected override IEnumerable<TraderHelper.Trader> OnGetTraders(TraderHelper _traderHelper)
		{
			return _traderHelper.Suppliers;
		}

		protected override string OnGetTransactionType()
		{
			return "PI";
		}
	}
}
