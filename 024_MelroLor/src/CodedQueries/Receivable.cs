/*
 * Receivable variant of the overdue-amount query, which sums "SI" invoices and counts only SR, SC,
 * SA and SD transactions as payments.
 */
namespace MelroLor.CodedQueries
{
	class Receivable : PayableReceivableQuery
    {
		const string QueryName = "receivable";

        public Receivable() :
            base(QueryName)
        {
        }

		protected override string OnGetTransactionType()
		{
			return "SI";
		}

		protected override bool OnTypeCanPayInvoice(string transactionType)
		{
			switch (transactionType)
			{
				case "SR":
				case "SC":
				case "SA":
				case "SD":
					return true;
			}

			return false;
		}
	}
}
