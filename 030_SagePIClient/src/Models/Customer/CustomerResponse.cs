/*
 * Customer as returned by the service, adding its id, the details held by external providers, and
 * any errors.
 */
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Customer
{
    public class CustomerResponse : CustomerBase, IErrorContainingResponse
    {
        [JsonConstructor]
        public CustomerResponse(string customerReference, string firstName, string lastName, string email, string companyName, CustomerAddress address, string id, ExternalCustomerDetails[] externalDetails) 
            : base(customerReference, firstName, lastName, email, companyName, address)
        {
            customerId = id;
            this.externalDetails = externalDetails;
        }

        /// <summary>
        /// The JSON key is "id" while the property is customerId. The constructor parameter is also
        /// named id so that Json.NET can match it.
        /// </summary>
        [JsonProperty("id")]
        public string customerId { get; private set; }

        public ExternalCustomerDetails[] externalDetails { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
