/*
 * Request to start integration setup, giving the initial view to show and an email address.
 */
namespace Sage.PI.Client.Models.Integration
{
    public class IntegrationSetupRequest
    {
        public IntegrationSetupRequest(IntegrationInitialView initialView, string email)
        {
            this.initialView = initialView;
            this.email = email;
        }

        public IntegrationInitialView initialView { get; private set; }
        public string email { get; private set; }
    }
}
