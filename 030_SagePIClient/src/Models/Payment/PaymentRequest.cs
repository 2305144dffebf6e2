/*
 * Payment body for requests. The mandate id and amount are positional, and the rest default to
 * null or false; null ones are left out of the JSON.
 */
using System;

namespace Sage.PI.Client.Models.Payment
{
    public class PaymentRequest : PaymentBase
    {
        public PaymentRequest(string mandateId, PaymentAmountRequest amount, DateTime? chargeDate = null, string description = null, bool automaticRetries = false, string invoiceReference = null)
            : base(mandateId, chargeDate, description, automaticRetries, invoiceReference)
        {
            this.amount = amount;
        }

        public PaymentAmountRequest amount { get; private set; }
    }
}
