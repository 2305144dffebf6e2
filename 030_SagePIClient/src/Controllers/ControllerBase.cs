/*
 * Holds the request wrapper, JSON serializer and logger shared by every controller, and turns a
 * relative resource path into an absolute URI on the wrapper's base endpoint.
 */
using System;
using Sage.PI.Client.Helpers;
using Sage.PI.Client.Interfaces;

namespace Sage.PI.Client.Controllers {
    internal class ControllerBase {
        protected readonly IRequestWrapper _requestWrapper;
        protected readonly ILogger _logger;
        protected readonly IJsonSerializationWrapper _jsonSerializationWrapper;

        public ControllerBase(IRequestWrapper requestWrapper, IJsonSerializationWrapper jsonSerializationWrapper, ILogger logger) {
            ArgNotNullPrecondition.ThrowIfNull(requestWrapper != null, nameof(requestWrapper));
            ArgNotNullPrecondition.ThrowIfNull(jsonSerializationWrapper != null, nameof(jsonSerializationWrapper));

            _requestWrapper = requestWrapper;
            _jsonSerializationWrapper = jsonSerializationWrapper;
            // The logger is stored without a null check, unlike the other two dependencies.
            _logger = logger;
        }

        /// <summary>
        /// Setting Path replaces whatever path the base endpoint had and keeps its scheme, host and
        /// port: a base with path /x/ and api/accounts yields the path /api/accounts.
        /// </summary>
        protected Uri ResolveUri(string resourcePath) {
            var uriBuilder = new UriBuilder(_requestWrapper.GetBaseEndpointUri()) { Path = resourcePath };
            return uriBuilder.Uri;
        }
    }
}
