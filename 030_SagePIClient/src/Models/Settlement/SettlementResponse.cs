/*
 * Settlement as returned by the service, alone or inside SettlementResponseCollection. It holds
 * its id, its amount and fees as ints with their currency, and a bank statement reference. It also
 * holds dates, a status, an origin and any errors.
 */
using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;
using Sage.PI.Client.Models.Origin;
using System;

namespace Sage.PI.Client.Models.Settlement
{
    public class SettlementResponse : IErrorContainingResponse
    {
        /// <summary>
        /// Parameters are named after the JSON keys (amount, fees, reference) so Json.NET binds
        /// them. The properties carry longer names, which the [JsonProperty] attributes map back to
        /// those keys.
        /// </summary>
        [JsonConstructor]
        public SettlementResponse(string settlementId, int amount, int fees, string currency, string reference, DateTime? settlementDate, DateTime? createdDate, SettlementStatus? status, Origin.Origin? origin)
        {
            this.settlementId = settlementId;
            amountInSmallestCurrencyUnit = amount;
            // fees is kept as a separate int and is not subtracted from amount here.
            feesInSmallestCurrencyUnit = fees;
            this.currency = currency;
            bankStatementReference = reference;
            this.settlementDate = settlementDate;
            this.createdDate = createdDate;
            this.status = status;
            this.origin = origin;
        }

        public string settlementId { get; private set; }

        [JsonProperty("amount")]
        public int amountInSmallestCurrencyUnit { get; private set; }

        [JsonProperty("fees")]
        public int feesInSmallestCurrencyUnit { get; private set; }

        public string currency { get; private set; }

        [JsonProperty("reference")]
        public string bankStatementReference { get; private set; }

        public DateTime? settlementDate { get; private set; }

        public DateTime? createdDate { get; private set; }

        public SettlementStatus? status { get; private set; }

        public Origin.Origin? origin { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
