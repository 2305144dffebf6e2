using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Sage.PI.Client.Exceptions;
using Sage.PI.Client.Extensions;
using Sage.PI.Client.Helpers;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;
using Sage.PI.Client.Models.Generic;

namespace Sage.PI.Client.Controllers
{
    /// <summary>
    /// Sends the controllers' requests with HttpClient. Every request carries the application,
    /// version, machine and user headers; the account and company headers are added when the
    /// caller asks for them and a value was given. A signed request also carries a fresh nonce and
    /// the signature SignatureGenerator makes from the method, URL, query, body, nonce and the key
    /// the signing key provider hands over. A reply outside 2xx becomes a PIServiceException
    /// holding the service's errors, or a PIException when the reply has none.
    /// </summary>
    internal class HttpClientRequestWrapper : IRequestWrapper
    {
        internal const string ApplicationNameHeader = "X-Application-Name";
        internal const string ApplicationVersionHeader = "X-Application-Version";
        internal const string MachineIdHeader = "X-Machine-Id";
        internal const string UserNameHeader = "X-User-Name";
        internal const string AccountIdHeader = "X-Account-Id";
        internal const string CompanyIdHeader = "X-Company-Id";
        internal const string NonceHeader = "X-Nonce";
        internal const string SignatureHeader = "X-Signature";

        private readonly string _accountId;
        private readonly string _companyId;
        private readonly string _baseEndpoint;
        private readonly string _applicationName;
        private readonly string _applicationVersion;
        private readonly string _machineId;
        private readonly string _userName;
        private readonly ISigningKeyProvider _signingKeyProvider;
        private readonly IJsonSerializationWrapper _jsonSerializationWrapper;
        private readonly ILogger _logger;
        private readonly HttpClient _httpClient;

        /// <summary>
        /// Nothing is checked here: APIWrapper checks its arguments once this wrapper is built.
        /// companyContext stands for the company when no companyId is given.
        /// </summary>
        public HttpClientRequestWrapper(
            string accountId,
            string companyId,
            string baseEndpoint,
            string applicationName,
            string applicationVersion,
            string machineId,
            string userName,
            ISigningKeyProvider signingKeyProvider,
            IJsonSerializationWrapper jsonSerializationWrapper,
            ILogger logger,
            string companyContext = null)
        {
            _accountId = accountId;
            // An empty companyId counts as none, so companyContext is used; when both are empty,
            // AddHeader leaves the company header off.
            _companyId = string.IsNullOrEmpty(companyId) ? companyContext : companyId;
            _baseEndpoint = baseEndpoint;
            _applicationName = applicationName;
            _applicationVersion = applicationVersion;
            _machineId = machineId;
            _userName = userName;
            _signingKeyProvider = signingKeyProvider;
            _jsonSerializationWrapper = jsonSerializationWrapper;
            _logger = logger;
            // Held for the wrapper's lifetime, so all its requests share one client and its
            // connections.
            _httpClient = new HttpClient();
        }

        public Uri GetBaseEndpointUri()
        {
            // Throws if the base endpoint is null or not an absolute URI.
            return new Uri(_baseEndpoint);
        }

        public async Task<T> SendSignedRequest<T>(HttpMethod method, Uri resourcePath, Dictionary<string, string> queryParams, string body, bool includeCompanyContext, bool includeAccountId)
        {
            var requestUri = BuildRequestUri(resourcePath, queryParams);
            var request = CreateRequest(method, requestUri, body, includeCompanyContext, includeAccountId);
            // "N" gives 32 hex digits with no hyphens. A fresh one is made per request, and the
            // same value is both sent and signed.
            var nonce = Guid.NewGuid().ToString("N");
            request.Headers.Add(NonceHeader, nonce);
            // requestUri already holds the query string, so the query parameters are signed too.
            // TryAddWithoutValidation keeps HttpClient from rejecting the value over header-format
            // rules. The key is fetched from the provider on every request.
            request.Headers.TryAddWithoutValidation(SignatureHeader, SignatureGenerator.GenerateSignature(method, requestUri, body, _signingKeyProvider.GetSigningKey(), nonce));
            using (var response = await Send(request))
            {
                return await ReadBody<T>(response);
            }
        }

        public async Task<T> SendUnsignedRequest<T>(HttpMethod method, Uri resourcePath, Dictionary<string, string> queryParams, string body, bool includeCompanyContext)
        {
            // Unsigned requests always carry the account header when an account id was given.
            var request = CreateRequest(method, BuildRequestUri(resourcePath, queryParams), body, includeCompanyContext, true);
            using (var response = await Send(request))
            {
                return await ReadBody<T>(response);
            }
        }

        public async Task<T> SendUnsignedRequestRequiringHeadersInfoOnly<T>(HttpMethod method, Uri resourcePath, Dictionary<string, string> queryParams, string body, bool includeCompanyContext) where T : IResponseRequiringHeadersInfo, new()
        {
            var request = CreateRequest(method, BuildRequestUri(resourcePath, queryParams), body, includeCompanyContext, true);
            using (var response = await Send(request))
            {
                // The status is checked before any header is read; the body is read only to build
                // the exception.
                if (!response.IsSuccessStatusCode)
                {
                    throw CreateException(response, await ReadContent(response));
                }
                var result = new T();
                foreach (var header in result.requiredHeaders)
                {
                    IEnumerable<string> values;
                    // Response headers are searched first, then content headers, where
                    // Content-Type and similar headers live. Only the first value of a repeated
                    // header is kept, and a header found in neither is left unset.
                    if (response.Headers.TryGetValues(header, out values) || (response.Content != null && response.Content.Headers.TryGetValues(header, out values)))
                    {
                        result.SetRequiredHeaderValue(header, values.FirstOrDefault());
                    }
                }
                return result;
            }
        }

        private static Uri BuildRequestUri(Uri resourcePath, Dictionary<string, string> queryParams)
        {
            // Setting Query replaces any query resourcePath already carried.
            return new UriBuilder(resourcePath) { Query = queryParams.BuildQueryString() }.Uri;
        }

        private HttpRequestMessage CreateRequest(HttpMethod method, Uri requestUri, string body, bool includeCompanyContext, bool includeAccountId)
        {
            var request = new HttpRequestMessage(method, requestUri);
            AddHeader(request, ApplicationNameHeader, _applicationName);
            AddHeader(request, ApplicationVersionHeader, _applicationVersion);
            AddHeader(request, MachineIdHeader, _machineId);
            AddHeader(request, UserNameHeader, _userName);
            if (includeAccountId)
            {
                AddHeader(request, AccountIdHeader, _accountId);
            }
            if (includeCompanyContext)
            {
                AddHeader(request, CompanyIdHeader, _companyId);
            }
            // A null body sends no content at all; an empty string still sends empty
            // application/json content.
            if (body != null)
            {
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            }
            return request;
        }

        private static void AddHeader(HttpRequestMessage request, string name, string value)
        {
            // An empty value leaves the header out rather than sending it blank.
            if (!string.IsNullOrEmpty(value))
            {
                request.Headers.TryAddWithoutValidation(name, value);
            }
        }

        private async Task<HttpResponseMessage> Send(HttpRequestMessage request)
        {
            // Only the method and URI are logged, never the headers that carry the signature. A
            // null logger is allowed.
            _logger?.Info(request.Method + " " + request.RequestUri);
            return await _httpClient.SendAsync(request);
        }

        private static async Task<string> ReadContent(HttpResponseMessage response)
        {
            return response.Content == null ? null : await response.Content.ReadAsStringAsync();
        }

        private async Task<T> ReadBody<T>(HttpResponseMessage response)
        {
            var content = await ReadContent(response);
            if (!response.IsSuccessStatusCode)
            {
                throw CreateException(response, content);
            }
            // A reply with no body (a DELETE) still gives an object to return.
            return _jsonSerializationWrapper.Deserialize<T>(string.IsNullOrWhiteSpace(content) ? "{}" : content);
        }

        private Exception CreateException(HttpResponseMessage response, string content)
        {
            // Example: "404 Not Found". With two errors it becomes "404 Not Found: a; b", where a
            // and b are their descriptions.
            var message = (int)response.StatusCode + " " + response.ReasonPhrase;
            PIError[] errors = null;
            if (!string.IsNullOrWhiteSpace(content))
            {
                try
                {
                    // A null result leaves errors null. Exceptions from the wrapper other than
                    // JsonException propagate.
                    errors = _jsonSerializationWrapper.Deserialize<EmptyResponse>(content)?.errors;
                }
                catch (JsonException)
                {
                    // Not the service's error body (e.g. a proxy's page): reported by status only.
                }
            }
            if (errors != null && errors.Length > 0)
            {
                message += ": " + string.Join("; ", errors.Select(e => e.description));
                _logger?.Error(message);
                return new PIServiceException(message, response.StatusCode, errors);
            }
            _logger?.Error(message);
            return new PIException(message, response.StatusCode);
        }
    }

    /// <summary>
    /// The request wrapper APIWrapperTest builds for the service's test environments; it sends as
    /// the wrapper above does, to the base endpoint it is given.
    /// </summary>
    internal class HttpClientRequestWrapperTest : HttpClientRequestWrapper
    {
        public HttpClientRequestWrapperTest(
            string accountId,
            string companyId,
            string baseEndpoint,
            string applicationName,
            string applicationVersion,
            string machineId,
            string userName,
            ISigningKeyProvider signingKeyProvider,
            IJsonSerializationWrapper jsonSerializationWrapper,
            ILogger logger,
            string companyContext = null)
            : base(accountId, companyId, baseEndpoint, applicationName, applicationVersion, machineId, userName, signingKeyProvider, jsonSerializationWrapper, logger, companyContext)
        {
        }
    }
}
