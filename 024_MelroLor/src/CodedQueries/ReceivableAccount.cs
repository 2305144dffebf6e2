/*
 * Supplies the customer list and the "SI" transaction type to PayableReceivableAccountQuery under
 * the query name receivableAccount.
 */
using System.Collections.Generic;
using MelroLor.CodedQueries.Helpers;

namespace MelroLor.CodedQueries
{
	class ReceivableAccount : PayableReceivableAccountQuery
    {
        const string QueryName = "receivableAccount";

        public ReceivableAccount() :
			base(QueryName)
		{
        }

		protected override IEnumerable<TraderHelper.Trader> OnGetTraders(TraderHelper _traderHelper)
		{
			return _traderHelper.Customers;
		}

		protected override string OnGetTransactionType()
		{
			return "SI";
		}
	}
}
