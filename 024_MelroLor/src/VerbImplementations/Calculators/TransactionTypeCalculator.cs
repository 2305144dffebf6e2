using System.Collections.Generic;
using MelroLor.Sdo.JSonSdoVerbType;
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;

namespace MelroLor.VerbImplementations.Calculators
{
    /// <summary>The accounts' two-letter code of a transaction type named as the transaction query names it.</summary>
    public class TransactionTypeCalculator : VerbPropertyCalculator
    {
        /// <summary>
        /// Names match exactly, case included, because the default string comparer is ordinal.
        /// </summary>
        private static readonly Dictionary<string, string> _codes = new Dictionary<string, string>
        {
            { "SalesReceipt", "SR" }, { "SalesReceiptOnAccount", "SA" }, { "SalesPayment", "SP" }, { "SalesDiscount", "SD" },
            { "SalesInvoice", "SI" }, { "SalesCredit", "SC" }, { "PurchasePayment", "PP" }, { "PurchasePaymentOnAccount", "PA" },
            { "PurchaseReceipt", "PR" }, { "PurchaseInvoice", "PI" }, { "PurchaseCredit", "PC" }, { "PurchaseDiscount", "PD" },
            { "BankReceipt", "BR" }, { "BankPayment", "BP" }, { "CashPayment", "CP" }, { "CashReceipt", "CR" },
            { "JournalDebit", "JD" }, { "JournalCredit", "JC" }, { "CreditCardPayment", "VP" }, { "CreditCardReceipt", "VR" },
        };

        public override object GetCalculatedValue(JObject json, JSonVerbPropertyDetails property)
        {
            string type = json.Value<string>(property.PropertyName);
            // A missing property yields null, which is replaced so that TryGetValue does not throw
            // on a null key; the type is then reported as unknown below.
            if (!_codes.TryGetValue(type ?? "", out string code))
            {
                throw new VerbExecutionException(new NotificationMessage($"Unknown transaction type \"{type}\"", ""), false, null);
            }
            return code;
        }
    }
}
