/*
 * Payment fields shared by requests and responses: target mandate, charge date, description, retry
 * flag and invoice reference. When a request is serialized, the charge date is written as
 * "yyyy-MM-dd", dropping any time. automaticRetries is always written because a bool is never
 * null.
 */
using System;
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Payment
{
    public class PaymentBase
    {
        [JsonConstructor]
        public PaymentBase(string mandateId, DateTime? chargeDate, string description, bool automaticRetries, string invoiceReference)
        {
            this.mandateId = mandateId;
            this.chargeDate = chargeDate;
            this.description = description;
            this.automaticRetries = automaticRetries;
            this.invoiceReference = invoiceReference;
        }

        public string mandateId { get; protected set; }

        public DateTime? chargeDate { get; protected set; }

        public string description { get; protected set; }

        public bool automaticRetries { get; protected set; }

        public string invoiceReference { get; protected set; }
    }
}
