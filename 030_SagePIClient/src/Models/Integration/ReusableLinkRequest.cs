/*
 * Asks for a reusable link for the given mandate provider.
 */
namespace Sage.PI.Client.Models.Integration
{
    public class ReusableLinkRequest
    {
        public ReusableLinkRequest(string mandateProvider)
        {
            this.mandateProvider = mandateProvider;
        }

        public string mandateProvider { get; private set; }
    }
}
