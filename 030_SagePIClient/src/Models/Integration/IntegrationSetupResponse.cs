/*
 * Carries the setupUri returned for an integration setup request, plus any errors array.
 */
using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Models.Integration
{
    public class IntegrationSetupResponse : IErrorContainingResponse
    {
        [JsonConstructor]
        public IntegrationSetupResponse(string setupUri)
        {
            this.setupUri = setupUri;
        }

        public string setupUri { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
