/*
 * Payment as returned by the service, alone or inside PaymentResponseCollection. It extends the
 * base fields with the payment id, the amount with its refund, timestamps, status, retry count,
 * settlement id and origin.
 */
using System;
using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;
using Sage.PI.Client.Models.Origin;

namespace Sage.PI.Client.Models.Payment
{
    public class PaymentResponse : PaymentBase, IErrorContainingResponse
    {
        [JsonConstructor]
        public PaymentResponse(
            string mandateId, 
            DateTime? chargeDate, 
            string description, 
            bool automaticRetries, 
            string invoiceReference, 
            string paymentId, 
            PaymentAmountResponse amount, 
            DateTime? createdDate, 
            DateTime? updatedDate, 
            PaymentStatus? status, 
            string reference, 
            int retriesCount, 
            string settlementId,
            Origin.Origin? origin)
            :base(mandateId, chargeDate, description, automaticRetries, invoiceReference)
        {
            this.paymentId = paymentId;
            this.amount = amount;
            this.createdDate = createdDate;
            this.updatedDate = updatedDate;
            this.status = status;
            // The JSON key is "reference". The constructor parameter keeps that name so Json.NET
            // binds it, and the property exposes the value as bankStatementReference.
            bankStatementReference  = reference;
            // Non-nullable int, so a missing key gives 0.
            this.retriesCount = retriesCount;
            this.settlementId = settlementId;
            this.origin = origin;
        }

        public string paymentId { get; private set; }

        /// <summary>
        /// The amount holds both the requested and the refunded amount; see PaymentAmountResponse.
        /// </summary>
        public PaymentAmountResponse amount { get; private set; }

        public DateTime? createdDate { get; private set; }

        public DateTime? updatedDate { get; private set; }

        public PaymentStatus? status { get; private set; }

        [JsonProperty("reference")]
        public string bankStatementReference { get; private set; }

        public int retriesCount { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }

        public string settlementId { get; private set; }

        /// <summary>
        /// Origin.Origin is written qualified because a plain Origin would name the imported
        /// namespace.
        /// </summary>
        public Origin.Origin? origin { get; private set; }
    }
}
