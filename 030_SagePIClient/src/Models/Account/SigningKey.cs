using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Models.Account {
    /// <summary>
    /// Represents the Signing Key of a given Account.
    /// </summary>
    public class SigningKey : IErrorContainingResponse {
        /// <summary>
        /// Json.NET fills signingKey through this constructor. errors has a private setter, so it
        /// needs JsonProperty to be set.
        /// </summary>
        [JsonConstructor]
        public SigningKey(string signingKey) {
            this.signingKey = signingKey;
        }
        /// <summary>
        /// For a given Account, is the unique secret with which to Sign your request. This is not included in any request.
        /// </summary>
        public string signingKey { get; private set; }
        [JsonProperty] public PIError[] errors { get; private set; }
    }
}
