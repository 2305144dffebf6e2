/*
 * Holds the account fields shared by account requests and responses.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Account
{
    public class AccountBase
    {
        /// <summary>
        /// Json.NET builds instances through this constructor, matching parameter names to JSON
        /// keys, since the setters are not public.
        /// </summary>
        [JsonConstructor]
        public AccountBase(string sageSerialNumber, string sageAccountNumber, string adminEmail)
        {
            this.sageSerialNumber = sageSerialNumber;
            this.sageAccountNumber = sageAccountNumber;
            this.adminEmail = adminEmail;
        }

        public string sageSerialNumber { get; protected set; }

        public string sageAccountNumber { get; protected set; }

        public string adminEmail { get; protected set; }
    }
}
