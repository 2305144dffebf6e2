/*
 * Response type for calls whose body carries nothing but a possible errors array.
 */
using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Models.Generic
{
    public class EmptyResponse : IErrorContainingResponse
    {
        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
