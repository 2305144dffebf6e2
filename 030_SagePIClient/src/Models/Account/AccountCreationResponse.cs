/*
 * Result of account creation, whose only data is the value of the Location header rather than a
 * body field, plus any errors from the body.
 */
using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Models.Account
{
    public class AccountCreationResponse : IResponseRequiringHeadersInfo, IErrorContainingResponse
    {
        private readonly string[] _requiredHeaders;

        public AccountCreationResponse()
        {
            _requiredHeaders = new[] { "Location" };
        }

        public string location { get; private set; }

        string[] IResponseRequiringHeadersInfo.requiredHeaders => _requiredHeaders;

        /// <summary>
        /// Only a key equal to "Location", compared case-sensitively, sets location; other keys are
        /// ignored.
        /// </summary>
        void IResponseRequiringHeadersInfo.SetRequiredHeaderValue(string headerKey, string headerValue)
        {
            if (headerKey == _requiredHeaders[0])
            {
                location = headerValue;
            }
        }

        /// <summary>
        /// [JsonProperty] lets Json.NET fill the private setter from the body's "errors" array.
        /// </summary>
        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
