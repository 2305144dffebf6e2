namespace Sage.PI.Client.Models.Payment
{
    /// <summary>
    /// Implicit values 0 to 7 follow this order; inserting renumbers later ones.
    /// </summary>
    public enum PaymentStatus
    {
        pendingCustomerApproval,
        pendingSubmission,
        submitted,
        confirmed,
        paidOut,
        cancelled,
        failed,
        chargedBack
    }
}
