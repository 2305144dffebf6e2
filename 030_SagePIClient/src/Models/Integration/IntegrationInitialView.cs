namespace Sage.PI.Client.Models.Integration
{
    /// <summary>
    /// The first page the provider's setup shows: sign up for a new provider account or log in to
    /// an existing one.
    /// </summary>
    public enum IntegrationInitialView
    {
        signup,
        login
    }
}
