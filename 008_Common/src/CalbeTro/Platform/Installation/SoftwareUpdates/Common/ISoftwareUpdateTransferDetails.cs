/*
 * Holds the progress of one update transfer: percentage, times, byte counts, rate and state.
 * ISoftwareUpdateFacade.GetSoftwareUpdateTransferDetails returns it for a transfer Guid.
 */
namespace CalbeTro.Platform.Installation.SoftwareUpdates.Common
{
    #region ISoftwareUpdateTransferDetails
    public interface ISoftwareUpdateTransferDetails
    {
        string FriendlyName { get; set; }
        int PercentageComplete { get; set; }
        double TimeTotal { get; set; }
        double TimeRemaining { get; set; }
        SoftwareUpdateTransferState State { get; set; }
        /// <summary>
        /// ErrorCode and ErrorDescription pair up the same way as the matching properties on
        /// SoftwareUpdateTransferErrorEventArgs.
        /// </summary>
        uint ErrorCode { get; set; }
        string ErrorDescription { get; set; }
        decimal BytesTransferred { get; set; }
        decimal BytesRemaining { get; set; }
        decimal BytesTotal { get; set; }
        double DownloadRate { get; set; }
    }
    #endregion
}
