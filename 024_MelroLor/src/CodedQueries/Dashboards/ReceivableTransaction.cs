using System.Collections.Generic;
using MelroLor.CodedQueries.Helpers;

namespace MelroLor.CodedQueries.Dashboards
{
    /// <summary>
    /// Customer sales invoices of type "SI".
    /// </summary>
    class ReceivableTransaction : PayableReceivableTransactionQuery
    {
        const string QueryName = "receivableTransaction";

        public ReceivableTransaction() :
            base(QueryName)
        {
        }

        protected override IEnumerable<TraderHelper.Trader> OnGetTraders(TraderHelper _traderHelper)
        {
            return _traderHelper.Customers;
        }

        /// <summary>
        /// "SI" is the same code TransactionTypeCalculator gives for "SalesInvoice".
        /// </summary>
        protected override string OnGetTransactionType()
        {
            return "SI";
        }
    }
}
