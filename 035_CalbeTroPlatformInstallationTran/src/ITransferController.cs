using System;
using System.Collections.Generic;
using System.Net;

using CalbeTro.Platform.Installation.SoftwareUpdates.Common;

namespace CalbeTro.Platform.Installation.Transfer
{
    //**********************************************************************
    /// <remarks>
    /// Required events for a ITransferController client to subscribe to.
    /// </remarks>
    //**********************************************************************
    public delegate void TransferCompletedHandler(object oSender, TransferCompletedEventArgs oArgs);
    public delegate void TransferErrorHandler(object oSender, TransferErrorEventArgs oArgs);
    public delegate void TransferProgressHandler(object oSender, TransferProgressEventArgs oArgs);

    //**********************************************************************
    /// <remarks>
    /// A enumeration of the possible transfer states.
    /// </remarks>
    //**********************************************************************
    public enum TransferState
    {
        // (Below is a list of raw BITS and WinHTTP transfer state).
        // BITS 
        Acknowledged, // BG_JOB_STATE_ACKNOWLEDGED (transfer completed and acknowledged by the client).
        /// <summary>
        /// Members are in alphabetical order, so Acknowledged is 0 and Cancelled is 1. These
        /// numbers do not match the BITS job state values, so convert by name; reordering members
        /// changes every number.
        /// </summary>
        Cancelled,    // BG_JOB_STATE_CANCELLED    (transfer aborted by the client or a fatal error).
        Connecting,   // BG_JOB_STATE_CONNECTING   (transfer is trying to connect to remote source).
        Errors,       // BG_JOB_STATE_ERROR        (transient or severe error list in operational log).
        Queued,       // BG_JOB_STATE_QUEUED       (transfer is waiting to start downloading).
        Suspended,    // BG_JOB_STATE_SUSPENDED    (transfer stopped by user, try resume).
        /// <summary>
        /// In BITS the client still has to complete the job before the files are usable, and
        /// completing moves it to Acknowledged.
        /// </summary>
        Transferred,  // BG_JOB_STATE_TRANSFERRED  (transferred completed successfully).
        Transferring, // BG_JOB_STATE_TRANSFERRING (transferrer is downloading).

        // WinHTTP
        TransientError // BG_JOB_STATE_TRANSIENT_ERROR (WinHTTP return transient error).
    };
    

    //**********************************************************************
    /// <remarks>
    /// A interface for transfer controllers.
    /// </remarks>
    //**********************************************************************
    public interface ITransferController
    {
        /// <summary>
        /// Clients subscribe here for completion, error and progress of any transfer.
        /// </summary>
        event TransferCompletedHandler TransferCompleted;
        event TransferErrorHandler     TransferError;
        event TransferProgressHandler  TransferProgress;

        string           TransferRepository    { get; set; }
        string           CompletedRepository   { get; set; }
        /// <summary>
        /// Holds the IDs handed out by CreateTransfer; every per-transfer member takes one of them.
        /// </summary>
        List<Guid>       Transfers             { get; }
        IWebProxy        WebProxy              { get; set; }
        /// <summary>
        /// These act on every transfer listed in Transfers.
        /// </summary>
        void             SuspendAll         ();
        void             ResumeAll          ();
        void             CancelAll          ();
        void             CompleteAll        ();
        bool             CanSuspendTransfer ( Guid oTransferID );
        bool             CanResumeTransfer  ( Guid oTransferID );
        bool             CanCancelTransfer  ( Guid oTransferID );
        bool             CanDeleteTransfer  ( Guid oTransferID );
        bool             CanCompleteTransfer( Guid oTransferID );
        bool             HasResumedTransfer ( Guid oTransferID );
        /// <summary>
        /// The returned Guid is the key for every other per-transfer call and for statistics.
        /// </summary>
        Guid             CreateTransfer     ( ISoftwareUpdateTicket oSoftwareUpdateTicket );
        void             SuspendTransfer    ( Guid oTransferID );
        void             ResumeTransfer     ( Guid oTransferID );
        void             CancelTransfer     ( Guid oTransferID );
        void             CompleteTransfer   ( Guid oTransferID );
        
        /// <summary>
        /// One entry per transfer; GetTransferStatistics gives a single one by ID.
        /// </summary>
        List<ITransferStatistics> GetAllTransferStatistics();
        ITransferStatistics       GetTransferStatistics( Guid oTransferID );
    } // ITransferController
} // namespace CalbeTro.Platform.Installation.Transfer
