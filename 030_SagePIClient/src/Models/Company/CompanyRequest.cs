/*
 * Company body sent to the service, with only the base fields.
 */
namespace Sage.PI.Client.Models.Company
{
    public class CompanyRequest : CompanyBase
    {
        public CompanyRequest(string sageCompanyName, string sageCompanyId) : base(sageCompanyName, sageCompanyId)
        {
        }
    }
}
