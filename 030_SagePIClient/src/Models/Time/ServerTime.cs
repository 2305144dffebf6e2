/*
 * Wraps the server time returned by the service. It is nullable, so an absent value stays null,
 * and errors is set through [JsonProperty].
 */
using Newtonsoft.Json;
using System;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Models.Time
{
    public class ServerTime : IErrorContainingResponse
    {
        [JsonConstructor]
        public ServerTime(DateTime? serverTime)
        {
            this.serverTime = serverTime;
        }

        public DateTime? serverTime { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
