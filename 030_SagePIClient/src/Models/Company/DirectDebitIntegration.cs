/*
 * One integration entry inside a company response, linking an integration id to an external id.
 * The verification status is nullable, so an absent or null value in the JSON leaves it null.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Company
{
    public class DirectDebitIntegration
    {
        [JsonConstructor]
        public DirectDebitIntegration(string integrationId, string externalId, 
                DirectDebitIntegrationVerificationStatus? verificationStatus)
        {
            this.integrationId = integrationId;
            this.externalId = externalId;
            this.verificationStatus = verificationStatus;
        }

        public string integrationId { get; private set; }

        public string externalId { get; private set; }

        public DirectDebitIntegrationVerificationStatus? verificationStatus { get;
            private set; }
    }
}
