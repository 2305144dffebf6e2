/*
 * Company name and Sage company id shared by the company request and response; Json.NET constructs
 * it through the constructor.
 */
using Newtonsoft.Json;

namespace Sage.PI.Client.Models.Company
{
    public class CompanyBase
    {
        [JsonConstructor]
        public CompanyBase(string sageCompanyName, string sageCompanyId)
        {
            this.sageCompanyName = sageCompanyName;
            this.sageCompanyId = sageCompanyId;
        }

        public string sageCompanyName { get; protected set; }

        public string sageCompanyId { get; protected set; }
    }
}
