namespace Sage.PI.Client.Models.Settlement
{
    /// <summary>
    /// pending is 0 and paid is 1; reordering swaps these values.
    /// </summary>
    public enum SettlementStatus
    {
        pending,
        paid
    }
}
