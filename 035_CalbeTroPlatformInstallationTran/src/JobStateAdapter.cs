/*
 * Translates a BITS job state into the transfer layer's TransferState, which
 * TransferStatisticsCalculator uses to fill each statistics object's TransferState. Each listed
 * state maps to its same-named counterpart, except Error, which becomes Errors.
 */
using System;
using CalbeTro.Platform.Installation.Transfer;
using CalbeTro.Platform.BITS;

namespace CalbeTro.Platform.Installation.Transfer
{
    public class JobStateAdapter
    {
		/// <param name="eJobState">BITS JobState</param>
		/// <returns>TransferSate</returns>
		public static TransferState Convert(JobState eJobState)
		{
			TransferState eTransferState;
			switch (eJobState)
			{
				case JobState.Acknowledged:
				{
					eTransferState = TransferState.Acknowledged;
					break;
				}
				case JobState.Cancelled:
				{
					eTransferState = TransferState.Cancelled;
					break;
				}
				case JobState.Connecting:
				{
					eTransferState = TransferState.Connecting;
					break;
				}
				case JobState.Error:
				{
					eTransferState = TransferState.Errors;
					break;
				}
				case JobState.Suspended:
				{
					eTransferState = TransferState.Suspended;
					break;
				}
				case JobState.Transferred:
				{
					eTransferState = TransferState.Transferred;
					break;
				}
				case JobState.Transferring:
				{
					eTransferState = TransferState.Transferring;
					break;
				}
				case JobState.TransientError:
				{
					eTransferState = TransferState.TransientError;
					break;
				}
				// Queued shares the default branch, so any value not named above also reports as
				// Queued, and every path assigns eTransferState before it is returned.
				case JobState.Queued:
				default:
				{
					eTransferState = TransferState.Queued;
					break;
				}

			}
			return eTransferState;
		}
    }
}
