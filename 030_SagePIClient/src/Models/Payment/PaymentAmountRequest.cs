/*
 * Amount sent with a payment request; only the base fields.
 */
namespace Sage.PI.Client.Models.Payment
{
    public class PaymentAmountRequest : PaymentAmountBase
    {
        public PaymentAmountRequest(int requestedAmount, string currency)
            : base(requestedAmount, currency)
        {
        }
    }
}
