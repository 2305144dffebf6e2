using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Models.Account {
    /// <summary>
    /// Represents a Response which will occur when attempting to Reset an accounts signing key.
    /// </summary>
    /// <see cref="IResponseRequiringHeadersInfo"/>
    public class ManualKeyResetInstructionResponse : IResponseRequiringHeadersInfo, IErrorContainingResponse {
        /// <summary>
        /// Location is the only header asked for, and its value becomes location.
        /// </summary>
        public ManualKeyResetInstructionResponse() {
            _requiredHeaders = new[] { "Location" };
        }

        /// <summary>
        /// The URI corresponding with this Manual Key Reset Instruction. Useful for logging.
        /// </summary>
        public string location { get; private set; }
        private readonly string[] _requiredHeaders;

        string[] IResponseRequiringHeadersInfo.requiredHeaders => _requiredHeaders;

        /// <summary>
        /// Only an exact, case-sensitive match on "Location" is stored; any other header key is
        /// ignored.
        /// </summary>
        void IResponseRequiringHeadersInfo.SetRequiredHeaderValue(string headerKey, string headerValue) {
            if (headerKey == _requiredHeaders[0]) {
                location = headerValue;
            }
        }
        /// <summary>
        /// JsonProperty lets Json.NET fill the private setter.
        /// </summary>
        [JsonProperty] public PIError[] errors { get; private set; }
    }
}
