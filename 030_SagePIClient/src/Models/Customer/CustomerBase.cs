/*
 * Customer fields common to requests and responses, including a nested address. Setters are
 * protected, so only this class and its subclasses can change values after construction. Json.NET
 * fills them through the constructor, matching parameter names to JSON keys.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Customer
{
    public class CustomerBase
    {
        [JsonConstructor]
        public CustomerBase(string customerReference, string firstName, string lastName, string email, string companyName, CustomerAddress address)
        {
            this.customerReference = customerReference;
            this.firstName = firstName;
            this.lastName = lastName;
            this.email = email;
            this.companyName = companyName;
            this.address = address;
        }

        public string customerReference { get; protected set; }

        public string firstName { get; protected set; }

        public string lastName { get; protected set; }

        public string email { get; protected set; }

        public string companyName { get; protected set; }

        public CustomerAddress address { get; protected set; }
    }
}
