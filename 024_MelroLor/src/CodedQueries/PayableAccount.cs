/*
 * Configures the shared payable/receivable account query under the name "payableAccount". Its
 * traders come from the helper's supplier list, and its transaction type is "PI".
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using MelroLor.CodedQueries.Helpers;
using Sage.Accounts.SdoInterfaces;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.Odbc;

namespace MelroLor.CodedQueries
{
    class PayableAccount : PayableReceivableAccountQuery
    {
        private const string QueryName = "payableAccount";

        public PayableAccount() : base(QueryName)
        {

        }

        protected override IEnumerable<TraderHelper.Trader> OnGetTraders(TraderHelper _traderHelper)
        {
            // Returns the helper's collection itself rather than a copy.
            return _traderHelper.Suppliers;
        }

        protected override string OnGetTransactionType()
        {
            return "PI";
        }
    }
}
