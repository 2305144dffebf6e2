/*
 * Configures the shared payable/receivable query for the "payable" name, using "PI" as its
 * transaction type. It also lists which four transaction codes count as able to pay an invoice.
 */
using Newtonsoft.Json.Linq;
using MelroLor.CodedQueries.Helpers;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.Odbc;

namespace MelroLor.CodedQueries
{
    class Payable : PayableReceivableQuery
    {
        private const string QueryName = "payable";

        public Payable() : base(QueryName)
        {

        }

        protected override string OnGetTransactionType()
        {
            return "PI";
        }

        protected override bool OnTypeCanPayInvoice(string transactionType)
        {
            // Matching is exact and case-sensitive. Any other code, including null, returns false.
            if (transactionType == "PP" || transactionType == "PA" || transactionType == "PC" || transactionType == "PD")
            {
                return true;
            }
            return false;
        }
    }
}
