/*
 * Postal address nested in customer requests and responses. Every constructor parameter defaults
 * to null, so callers set only the parts they have, and the serializer's null-ignoring settings
 * leave the rest out of the request body.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Customer
{
    public class CustomerAddress
    {
        [JsonConstructor]
        public CustomerAddress(string address1 = null, string address2 = null, string city = null, string postalCode = null,
            string country = null, string state = null)
        {
            this.address1 = address1;
            this.address2 = address2;
            this.city = city;
            this.postalCode = postalCode;
            this.country = country;
            this.state = state;
        }

        public string address1 { get; private set; }

        public string address2 { get; private set; }

        public string city { get; private set; }

        public string postalCode { get; private set; }

        public string country { get; private set; }

        public string state { get; private set; }
    }
}
