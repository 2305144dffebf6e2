namespace Sage.PI.Client.Interfaces
{
    /// <summary>
    /// A reply read from response headers only: the wrapper hands over each header named in
    /// requiredHeaders.
    /// </summary>
    public interface IResponseRequiringHeadersInfo
    {
        string[] requiredHeaders { get; }

        void SetRequiredHeaderValue(string headerKey, string headerValue);
    }
}
