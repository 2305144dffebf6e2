/*
 * Amount and currency shared by the payment amount request and response. The amount is an int and
 * goes over the wire under the key "requestAmount".
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Payment
{
    public class PaymentAmountBase
    {
        [JsonConstructor]
        public PaymentAmountBase(int requestedAmount, string currency)
        {
            requestedAmountInSmallestCurrencyUnit = requestedAmount;
            this.currency = currency;
        }

        [JsonProperty("requestAmount")]
        public int requestedAmountInSmallestCurrencyUnit { get; private set; }

        public string currency { get; private set; }
    }
}
