/*
 * Reads and partially updates a single customer addressed by its identifier in the path. Both
 * calls use the signed send of the shared request wrapper, return the same response type and
 * reject a null or empty identifier before any URI is built.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Sage.PI.Client.Helpers;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Customer;

namespace Sage.PI.Client.Controllers {
    internal class CustomerController : ControllerBase {
        private const string CUSTOMER_FORMAT = "api/customers/{0}";

        public CustomerController(IRequestWrapper requestWrapper, IJsonSerializationWrapper jsonSerializationWrapper, ILogger logger) : base(requestWrapper, jsonSerializationWrapper, logger) {
        }

        public async Task<CustomerResponse> GetCustomer(string customerId) {
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(customerId), nameof(customerId));
            var resourcePath = ResolveUri(string.Format(CUSTOMER_FORMAT, customerId));

            // Both customer calls pass true for both trailing flags, unlike the company calls,
            // which pass false then true.
            var result = await _requestWrapper.SendSignedRequest<CustomerResponse>(HttpMethod.Get, resourcePath, null, null, true, true);
            return result;
        }

        public async Task<CustomerResponse> PatchCustomer(string customerId, CustomerRequest customerRequest) {
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(customerId), nameof(customerId));
            ArgNotNullPrecondition.ThrowIfNull(customerRequest != null, nameof(customerRequest));
            var resourcePath = ResolveUri(string.Format(CUSTOMER_FORMAT, customerId));
            // The PATCH method is built from its name, and the serialized customerRequest becomes
            // the body.
            var result = await _requestWrapper.SendSignedRequest<CustomerResponse>(new HttpMethod("PATCH"), resourcePath, null, _jsonSerializationWrapper.Serialize(customerRequest), true, true);
            return result;
        }
    }
}
