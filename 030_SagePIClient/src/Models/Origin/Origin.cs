namespace Sage.PI.Client.Models.Origin
{
    /// <summary>
    /// Where a mandate, payment or settlement was created: through this API or directly at the
    /// provider.
    /// </summary>
    public enum Origin
    {
        api,
        provider
    }
}
