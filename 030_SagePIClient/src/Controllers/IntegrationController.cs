/*
 * Wraps the integration endpoints, a provider setup view and a reusable link, as async calls
 * through the shared request wrapper. Each method resolves a fixed relative path with ResolveUri.
 * It then builds either query parameters or a JSON body from the request model, and awaits one
 * signed request whose result comes back as the typed response. The three reusable-link methods
 * share one path and differ only in HTTP verb and in what they send.
 */
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Integration;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Sage.PI.Client.Extensions;
using Sage.PI.Client.Helpers;
using Sage.PI.Client.Models.Generic;

namespace Sage.PI.Client.Controllers
{
    internal class IntegrationController : ControllerBase
    {
        private const string SETUP_FORMAT = "api/integrations/gocardless/setup";
        private const string RESUABLE_LINK_FORMAT = "api/integrations/reusable-link";

        public IntegrationController(IRequestWrapper requestWrapper, IJsonSerializationWrapper jsonSerializationWrapper, ILogger logger)
            : base(requestWrapper, jsonSerializationWrapper, logger)
        {
        }

        public async Task<IntegrationSetupResponse> GetIntegrationSetup(IntegrationSetupRequest integrationSetup)
        {
            // The check is handed the condition that must hold, not the value itself, so a null
            // request stops here before any of its fields are read below.
            ArgNotNullPrecondition.ThrowIfNull(integrationSetup != null, "integrationSetup");

            Uri requestUri = this.ResolveUri(SETUP_FORMAT);
            // initialView is always sent, and email is added only when it is neither null nor
            // empty, so an empty email yields a query holding just initialView.
            Dictionary<string, string> queryParams = new Dictionary<string, string>()
            {
                {"initialView", integrationSetup.initialView.ToString()}
            }.AddIfPredicate("email", integrationSetup.email, x => !String.IsNullOrEmpty(x));

            // No body is sent for a GET. The last two flags are true, as in every call in these
            // three controllers; only the server time call differs, passing false as its fifth.
            IntegrationSetupResponse entity = await _requestWrapper.SendSignedRequest<IntegrationSetupResponse>(HttpMethod.Get, requestUri, queryParams, null, true, true);

            return entity;
        }

        public async Task<ReusableLinkResponse> CreateReusableLink(ReusableLinkRequest reusableLink)
        {
            Uri requestUri = this.ResolveUri(RESUABLE_LINK_FORMAT);
            // The whole request model goes out as the POST body, while the GET and DELETE below
            // send nothing from it but mandateProvider.
            String serializedReusableLink = _jsonSerializationWrapper.Serialize<ReusableLinkRequest>(reusableLink);

            ReusableLinkResponse reusableLinkResponse = await _requestWrapper.SendSignedRequest<ReusableLinkResponse>(HttpMethod.Post, requestUri, null, serializedReusableLink, true, true);

            return reusableLinkResponse;
        }

        public async Task<ReusableLinkResponse> GetReusableLink(ReusableLinkRequest reusableLink)
        {
            Uri requestUri = this.ResolveUri(RESUABLE_LINK_FORMAT);

            // mandateProvider is the only field of the request used here, and its ToString form
            // becomes the query value.
            Dictionary<string, string> queryParams = new Dictionary<string, string>()
            {
                {"mandateProvider", reusableLink.mandateProvider.ToString()}
            };

            ReusableLinkResponse reusableLinkResponse = await _requestWrapper.SendSignedRequest<ReusableLinkResponse>(HttpMethod.Get, requestUri, queryParams, null, true, true);

            return reusableLinkResponse;
        }

        public async Task<EmptyResponse> DeleteReusableLink(ReusableLinkRequest reusableLink)
        {
            Uri requestUri = this.ResolveUri(RESUABLE_LINK_FORMAT);

            Dictionary<string, string> queryParams = new Dictionary<string, string>()
            {
                {"mandateProvider", reusableLink.mandateProvider.ToString()}
            };

            // Same path and query as GetReusableLink; only the DELETE verb differs.
            EmptyResponse entity = await _requestWrapper.SendSignedRequest<EmptyResponse>(HttpMethod.Delete, requestUri, queryParams, null, true, true);

            return entity;
        }
    }
}
