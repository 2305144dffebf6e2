/*
 * Builds the transaction query in two stages. CalculateTransactions reads the raw transactionRaw
 * query from the adapter's extractor and adds or replaces fields through per-field calculators,
 * and ProjectTransactions then removes raw inputs from that result. Each Calculator names its
 * input fields and output type in its base constructor, and OnDoCalculation receives the input
 * values in that same order. Adapter is copied from this query onto both stages inside OnRun, so
 * it has to be set before Run is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using System.Collections;
using MelroLor.CodedQueries.Sanitizers;


namespace MelroLor.CodedQueries
{
    public class TransactionsCoded : CodedQuery
    {
        /// <summary>
        /// Four id field names; projectId and costId among them are also reworked by
        /// OneBasedIndexIdCalculator below.
        /// </summary>
        public static readonly IEnumerable<string> IdProperties = new List<string> {"accountId", "divisionId", "projectId", "costId" };
        private const string QueryName = "transaction";
        private const string SourceName = "transactionRaw";

        public TransactionsCoded() : base(QueryName) { }

        protected override IDataReader OnRun(DataContext context, QueryDeltaState stateBefore)
        {
            // The calculating stage is built first because the projecting stage wraps it as its
            // source, and the delta state is handed only to the outer projecting query's Run.
            var calcTrans = new CalculateTransactions(QueryName) { Adapter = Adapter };
            DataQuery reader = new ProjectTransactions(Name, calcTrans) { Adapter = Adapter };
            return reader.Run(context, stateBefore);
        }

        protected override DataFormatting OnGetFormatting()
        {
            return DataFormatting.Squeaky;
        }

        protected override DataQueryCapabilities OnGetCapabilities()
        {
            // Read is the only capability declared for this query.
            return DataQueryCapabilities.Read;
        }
        
        public class CalculateTransactions : CalculatingDataQuery
        {
            public CalculateTransactions(string queryName) : base(queryName, null, null) { }
            
            protected override IDataQuery GetSource()
            {
                // First throws if the extractor has no query named transactionRaw, so the run
                // fails instead of reading some other source.
                return Adapter.GetExtractor().GetQueries().First(q => q.Name == SourceName);
            }
            
            protected override IDictionary<string, object> GetCalculatedValues()
            {
                // Keys name the output fields; netAmount, projectId and costId reuse their own
                // input names, so the calculated value is published under the raw field's name,
                // while taxAmounts is computed from taxId and taxAmount.
                var calculatedValues = new Dictionary<string, object>
                {
                    { "linkType", new LinkTypeCalculator() },
                    { "taxAmounts", new TaxAmountsCalculator() },
                    { "type", new TypeCalculator() },
                    { "status", new StatusCalculator() },
                    { "netAmount", new NetAmountCalculator() },
                    { "projectId", new OneBasedIndexIdCalculator("projectId") },
                    { "costId", new OneBasedIndexIdCalculator("costId") }

                };

                return calculatedValues;
            }
            public class LinkTypeCalculator : Calculator
            {
                public LinkTypeCalculator() : base(new string[] { "type" }, typeof(string)) { }
                
                protected override object OnDoCalculation(object[] inputValues)
                {
                    string typeCode = inputValues[0] as string;

                    // Groups the two-letter transaction code by its counterparty kind; a null code
                    // or one not listed, such as CC, falls to the default and gives unknown.
                    switch (typeCode)
                    {
                        case "SR":
                        case "SA":
                        case "SP":
                        case "SD":
                        case "SI":
                        case "SC":
                            return "customer";
                        case "PP":
                        case "PA":
                        case "PR":
                        case "PI":
                        case "PC":
                        case "PD":
                            return "supplier";
                        case "BR":
                        case "BP":
                        case "CP":
                        case "CR":
                        case "VP":
                        case "VR":
                            return "bank";
                        case "JD":
                        case "JC":
                            return "account";
                        default:
                            return "unknown";
                    }
                }
            }

            public class TypeCalculator : Calculator
            {
                private static Dictionary<string, string> _typeMap = new Dictionary<string, string>() {
                        { "SR", "SalesReceipt" },
                        { "SA", "SalesReceiptOnAccount" },
                        { "SP", "SalesPayment" },
                        { "SD", "SalesDiscount" },
                        { "SI", "SalesInvoice" },
                        { "SC", "SalesCredit" },
                        { "PP", "PurchasePayment" },
                        { "PA", "PurchasePaymentOnAccount" },
                        { "PR", "PurchaseReceipt" },
                        { "PI", "PurchaseInvoice" },
                        { "PC", "PurchaseCredit" },
                        { "PD", "PurchaseDiscount" },
                        { "BR", "BankReceipt" },
                        { "BP", "BankPayment" },
                        { "CP", "CashPayment" },
                        { "CR", "CashReceipt" },
                        { "JD", "JournalDebit" },
                        { "JC", "JournalCredit" },
                        { "VP", "CreditCardPayment" },
                        { "VR", "CreditCardReceipt" },
                        { "CC", "unknown" },
                        { "CD", "unknown" },
                        { "AI", "unknown" },
                        { "AO", "unknown" },
                        { "CO", "unknown" }
                    };
                
                public TypeCalculator() : base(new string[] { "type" }, typeof(string)) { }
                
                protected override object OnDoCalculation(object[] inputValues)
                {
                    string typeCode = inputValues[0] as string;
                    // Plain lookup: SI gives SalesInvoice, and the codes mapped to unknown still
                    // return the text unknown.
                    return _typeMap[typeCode];
                }
            }
            public class TaxAmountsCalculator : Calculator
            {
                /// <summary>
                /// Reads taxId and taxAmount, and marks its string output with
                /// SecurityCategory.Sensitive.
                /// </summary>
                public TaxAmountsCalculator() : base(new string[] { "taxId", "taxAmount" }, typeof(string), SecurityCategory.Sensitive) { }
                
                protected override object OnDoCalculation(object[] inputValues)
                {
                    // An IdSanitizer without property names works here because SanitizeProperty is
                    // called directly and does not consult the name filter.
                    var idSanitizer = new IdSanitizer();
                    var amounts = new TaxAmountItem[] { new TaxAmountItem(idSanitizer.SanitizeProperty(inputValues[0]), inputValues[1]) };

                    // Serializes a one-item JSON array; a taxId of 1 and a taxAmount of -2.5 give
                    // [{"taxId":"MQ==","amount":2.5}], with the id Base64-encoded by IdSanitizer
                    // and the amount made positive.
                    return Newtonsoft.Json.JsonConvert.SerializeObject(amounts);
                }

                private class TaxAmountItem
                {
                    public TaxAmountItem(object tax_id, object tax_amount)
                    {
                        this.taxId = tax_id.ToString();
                        // The value is unboxed as double, narrowed to float and made non-negative,
                        // so -2.5 is stored as 2.5.
                        this.amount = Math.Abs(Convert.ToSingle((double)tax_amount));
                    }

                    public string taxId { get; set; }
                        public float amount { get; set; }
                }
            }

            public class StatusCalculator : Calculator
            {
                public StatusCalculator() : base(new string[] { "paidFlag" }, typeof(string)){}

                protected override object OnDoCalculation(object[] inputValues)
                {
                    string paidFlag = inputValues[0] as string;
                    // Only an exact uppercase Y counts as paid; y, N, an empty string or null all
                    // give NotPaid.
                    if (paidFlag == "Y")
                    {
                        return "Paid";
                    }
                    else
                    {
                        return "NotPaid";
                    }
                }
            }

            public class NetAmountCalculator : Calculator
            {
                public NetAmountCalculator() : base(new string[] { "netAmount" }, typeof(double))
                {
                }

                protected override object OnDoCalculation(object[] inputValues)
                {
                    var value = Math.Abs(Convert.ToDouble(inputValues[0]));
                    return value;
                }
            }

            public class OneBasedIndexIdCalculator : Calculator
            {
                public OneBasedIndexIdCalculator(string fieldName) : base(new string[] { fieldName }, typeof(string))
                {
                }
                
                protected override object OnDoCalculation(object[] inputValues)
                {
                    string id = inputValues[0].ToString();
                    // Treats an empty id and the id 0 alike, both giving an empty string, and
                    // passes every other id through as text, so 7 stays 7.
                    if (id.Length == 0)
                    {
                        return "";
                    }
					else if( id == "0")
					{
						return "";
					}
                    else
                    {
                        return id;
                    }
                }
            }
        }

        private class ProjectTransactions : ProjectingDataQuery
        {
            public ProjectTransactions(string queryName, IDataQuery sourceQuery) : base(queryName, sourceQuery) { }
            
            /// <summary>
            /// These raw fields are removed from the calculated output; taxId and taxAmount feed
            /// taxAmounts, and paidFlag feeds status.
            /// </summary>
            protected override List<string> GetBlacklist()
            {
                List<string> fieldNames = new List<string>() { "amountPaid", "taxAmount", "taxId", "paidFlag" };
                return fieldNames;
            }
        }
    }
}
