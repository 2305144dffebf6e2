namespace Sage.PI.Client.Models.Mandate
{
    /// <summary>
    /// Implicit values 0 to 6 follow this order; inserting renumbers later ones.
    /// </summary>
    public enum MandateStatus
    {
        pendingCustomerApproval,
        pendingSubmission,
        submitted,
        active,
        failed,
        cancelled,
        expired
    }
}
