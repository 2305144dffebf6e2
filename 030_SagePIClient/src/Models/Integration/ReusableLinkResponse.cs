/*
 * Holds the reusableLink string from the service together with any errors array. The link is null
 * if the JSON lacks the key.
 */
using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Models.Integration
{
    public class ReusableLinkResponse : IErrorContainingResponse
    {
        [JsonConstructor]
        public ReusableLinkResponse(string reusableLink)
        {
            this.reusableLink = reusableLink;
        }

        public string reusableLink { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
