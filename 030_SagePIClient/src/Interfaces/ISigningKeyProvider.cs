namespace Sage.PI.Client.Interfaces
{
    /// <summary>
    /// Supplied by the application: hands over the account's current signing key (as read with
    /// GetAccount or GetSigningKey and kept by the application) each time a request is signed.
    /// </summary>
    public interface ISigningKeyProvider
    {
        string GetSigningKey();
    }
}
