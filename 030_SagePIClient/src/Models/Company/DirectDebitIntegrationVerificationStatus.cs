namespace Sage.PI.Client.Models.Company
{
    /// <summary>
    /// Values run 0 to 2 in this order; reordering renumbers them.
    /// </summary>
    public enum DirectDebitIntegrationVerificationStatus
    {
        actionRequired,
        inReview,
        successful
    }
}
