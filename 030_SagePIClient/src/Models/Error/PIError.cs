/*
 * One entry of a response's errors array: a description, an optional code and the property it
 * concerns.
 */
using Newtonsoft.Json;
using Sage.PI.Client.Extensions;

namespace Sage.PI.Client.Models.Error
{
    public class PIError
    {
        [JsonConstructor]
        public PIError(string description, PIErrorCode? code, string property)
        {
            this.description = description;
            this.code = code;
            this.property = property;
        }

        public string description { get; private set; }

        public PIErrorCode? code { get; private set; }

        public string property { get; private set; }

        /// <summary>
        /// Both helpers use the null-conditional operator, so they return null instead of throwing
        /// when the response carried no code.
        /// </summary>
        public string CodeToString => code?.ToString();

        public string CodeDescription => code?.GetDescription();
    }
}
