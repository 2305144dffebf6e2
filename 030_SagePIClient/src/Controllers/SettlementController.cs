/*
 * Reads direct-debit settlements, either one by id or a filtered collection, each through one
 * awaited signed GET on the shared request wrapper with no body.
 */
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Settlement;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Sage.PI.Client.Helpers;

namespace Sage.PI.Client.Controllers
{
    internal class SettlementController : ControllerBase
    {
        private const string SETTLEMENTS_FORMAT = "api/direct-debit/settlements";
        private const string SETTLEMENT_FORMAT = "api/direct-debit/settlements/{0}";
        public SettlementController(IRequestWrapper requestWrapper, IJsonSerializationWrapper jsonSerializationWrapper, ILogger logger)
            : base(requestWrapper, jsonSerializationWrapper, logger)
        {
        }

        public async Task<SettlementResponse> GetSettlement(String settlementId)
        {
            // Null and empty ids both fail this test, before the id is formatted into the {0} of
            // the settlement path.
            ArgNotNullPrecondition.ThrowIfNull(!String.IsNullOrEmpty(settlementId), "settlementId");

            Uri requestUri = this.ResolveUri(String.Format(SETTLEMENT_FORMAT, settlementId));

            SettlementResponse settlement = await _requestWrapper.SendSignedRequest<SettlementResponse>(HttpMethod.Get, requestUri, null, null, true, true);

            return settlement;
        }

        public async Task<SettlementResponseCollection> QuerySettlements(Dictionary<String, String> queryParams)
        {
            // String.Format is given no arguments here, and the constant holds no placeholder, so
            // the path comes back unchanged.
            Uri requestUri = this.ResolveUri(String.Format(SETTLEMENTS_FORMAT));

            // The caller's dictionary is used as the query just as passed.
            SettlementResponseCollection settlement = await _requestWrapper.SendSignedRequest<SettlementResponseCollection>(HttpMethod.Get, requestUri, queryParams, null, true, true);

            return settlement;
        }
    }
}
