/*
 * One provider's view of a customer, carried in CustomerResponse.externalDetails: the provider
 * name, that provider's own customer id, and the name, email and company it holds. All parameters
 * default to null, so a JSON object lacking any key still deserializes with that field null.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Customer
{
    public class ExternalCustomerDetails
    {
        [JsonConstructor]
        public ExternalCustomerDetails(string provider = null, string customerId = null, string firstName = null, string lastName = null, string email = null, string companyName = null)
        {
            this.provider = provider;
            this.customerId = customerId;
            this.firstName = firstName;
            this.lastName = lastName;
            this.email = email;
            this.companyName = companyName;
        }

        public string provider { get; private set; }

        public string customerId { get; private set; }

        public string firstName { get; private set; }

        public string lastName { get; private set; }

        public string email { get; private set; }

        public string companyName { get; private set; }
    }
}
