/*
 * Account data returned by the service, extending the base fields with the account id, signing key
 * and creation date.
 */
using Sage.PI.Client.Interfaces;
using System;
using Newtonsoft.Json;
using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Models.Account
{
    public class AccountResponse : AccountBase, IErrorContainingResponse
    {
        /// <summary>
        /// There is no errors parameter; errors is filled after construction through its
        /// [JsonProperty] private setter.
        /// </summary>
        [JsonConstructor]
        public AccountResponse(string sageSerialNumber, string sageAccountNumber, string adminEmail, 
            string accountId, string signingKey, DateTime? accountCreationDate) 
            : base(sageSerialNumber, sageAccountNumber, adminEmail)
        {
            this.accountId = accountId;
            this.signingKey = signingKey;
            this.accountCreationDate = accountCreationDate;
        }

        public string accountId { get; private set; }

        public string signingKey { get; private set; }

        /// <summary>
        /// Nullable, so a missing or null date stays null instead of becoming DateTime.MinValue.
        /// </summary>
        public DateTime? accountCreationDate { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
