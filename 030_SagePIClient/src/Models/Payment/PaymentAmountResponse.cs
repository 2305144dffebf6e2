/*
 * Payment amount returned by the service, adding the refunded amount, which is read from the
 * "refundAmount" key into refundAmountInSmallestCurrencyUnit.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Payment
{
    public class PaymentAmountResponse : PaymentAmountBase
    {
        [JsonConstructor]
        public PaymentAmountResponse(int requestedAmount, string currency, int refundAmount) 
            : base(requestedAmount, currency)
        {
            refundAmountInSmallestCurrencyUnit = refundAmount;
        }

        [JsonProperty("refundAmount")]
        public int refundAmountInSmallestCurrencyUnit { get; private set; }
    }
}
