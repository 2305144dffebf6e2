using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Time;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Sage.PI.Client.Controllers
{
    /// <summary>
    /// Fetches the server's current time from api/now.
    /// </summary>
    internal class TimeController : ControllerBase
    {
        private const string NOW_FORMAT = "api/now";
        public TimeController(IRequestWrapper requestWrapper, IJsonSerializationWrapper jsonSerializationWrapper, ILogger logger)
            : base(requestWrapper, jsonSerializationWrapper, logger)
        {
        }

        public async Task<ServerTime> GetServerTimeNow()
        {
            Uri requestUri = this.ResolveUri(NOW_FORMAT);

            // The fifth argument is false, as in the company calls: the time is not read within a
            // company, so no company header is sent. Keep it that way when changing this call.
            ServerTime timestampResponse = await _requestWrapper.SendSignedRequest<ServerTime>(HttpMethod.Get, requestUri, null, null, false, true);

            return timestampResponse;
        }
    }
}
