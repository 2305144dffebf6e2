namespace Sage.PI.Client.Models.Mandate
{
    /// <summary>
    /// Implicit values 0 to 4 follow this order; reordering renumbers them.
    /// </summary>
    public enum MandateScheme
    {
        bacs,
        sepaCore,
        autogiro,
        becs,
        pad
    }
}
