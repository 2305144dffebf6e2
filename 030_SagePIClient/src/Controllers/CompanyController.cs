/*
 * Creates and looks up companies, sending every call through the signed send of the shared request
 * wrapper with the same flag values. A company can be fetched either by its identifier in the path
 * or by a Sage company identifier in the query string, and both lookups return the same response
 * type.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Sage.PI.Client.Helpers;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Company;

namespace Sage.PI.Client.Controllers {
    internal class CompanyController : ControllerBase {
        private const string COMPANIES_FORMAT = "api/companies";
        private const string COMPANY_FORMAT = "api/companies/{0}";

        public CompanyController(IRequestWrapper requestWrapper, IJsonSerializationWrapper jsonSerializationWrapper, ILogger logger) : base(requestWrapper, jsonSerializationWrapper, logger) {
        }

        public async Task<CompanyResponse> PostCompany(CompanyRequest company) {
            ArgNotNullPrecondition.ThrowIfNull(company != null, nameof(company));
            var resourcePath = ResolveUri(COMPANIES_FORMAT);

            return await _requestWrapper.SendSignedRequest<CompanyResponse>(HttpMethod.Post, resourcePath, null, _jsonSerializationWrapper.Serialize(company), false, true);
        }

        public async Task<CompanyResponse> GetCompany(string companyId) {
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(companyId), nameof(companyId));
            // string.Format places the identifier into the path, e.g. companyId abc resolves to
            // the path api/companies/abc on the base host.
            var resourcePath = ResolveUri(string.Format(COMPANY_FORMAT, companyId));

            return await _requestWrapper.SendSignedRequest<CompanyResponse>(HttpMethod.Get, resourcePath, null, null, false, true);
        }

        public async Task<CompanyResponse> GetCompanyBySageCompanyId(string sageCompanyId) {
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(sageCompanyId), nameof(sageCompanyId));
            // Uses the same collection path as PostCompany; the GET method and the sageCompanyId
            // query parameter select the lookup.
            var resourcePath = ResolveUri(COMPANIES_FORMAT);

            Dictionary<string, string> queryParams = new Dictionary<string, string>() {
                { "sageCompanyId", sageCompanyId }
            };

            return await _requestWrapper.SendSignedRequest<CompanyResponse>(HttpMethod.Get, resourcePath, queryParams, null, false, true);
        }
    }
}
