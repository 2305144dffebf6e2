/*
 * Declares the settable snapshot of one transfer that ITransferController returns from its
 * statistics getters: identity, state, timing, byte counts, download rate and error details.
 */
using System;

namespace CalbeTro.Platform.Installation.Transfer
{
    //**********************************************************************
    /// <remarks>
    /// A interface for transfer statistics.
    /// </remarks>
    //**********************************************************************
    public interface ITransferStatistics
    {
        Guid          TransferID       { get; set; }
        string        FriendlyName     { get; set; }
        string        Description      { get; set; }
        /// <summary>
        /// Uses the enum of the same name, which holds BITS job states plus a WinHTTP
        /// TransientError value.
        /// </summary>
        TransferState TransferState    { get; set; }

        DateTime      Now              { get; set; }
        DateTime      StartTime        { get; set; }

        Double        TimeElapsed      { get; set; }
        Double        TimeRemaining    { get; set; }
        Double        TimeTotal        { get; set; }

        /// <summary>
        /// Byte counts are decimal while times and rate are Double, so arithmetic that mixes them
        /// needs explicit casts; nothing here ties the remaining count to the total and transferred
        /// counts.
        /// </summary>
        decimal       BytesTotal       { get; set; }
        decimal       BytesTransferred { get; set; }
        decimal       BytesRemaining   { get; set; }

        Double        DownloadRate     { get; set; }

        UInt32        ErrorCode        { get; set; }
        string        ErrorDescription { get; set; }
    } // ITransferStatistics
} // namespace CalbeTro.Platform.Installation.Transfer
