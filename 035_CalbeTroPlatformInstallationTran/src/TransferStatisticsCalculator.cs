using System;
using System.Text;

using CalbeTro.Platform.BITS;

using System.Runtime.InteropServices;


namespace CalbeTro.Platform.Installation.Transfer
{
    /// <summary>
    /// Derives time and rate figures from a job's creation time and byte counters. The rate is an
    /// average over the whole job lifetime, not a momentary one.
    /// </summary>
    public class TransferStatisticsCalculator
    {
        public TransferStatisticsCalculator()
        {
        }

		/// <summary>
		/// This function returns the number of seconds between now and the start of the transfer
		/// </summary>
        /// <param name="dtNow"></param>
        /// <param name="dtStart"></param>
		/// <returns>number of seconds expressed as a double</returns>
		private double CalculateTimeElapsed(DateTime dtNow,DateTime dtStart)
		{
			double dfTimeElapsed = 0;
			//
			// get total number of seconds since transfer began
			//
			dfTimeElapsed = dtNow.Subtract(dtStart).TotalSeconds;
			return dfTimeElapsed;
		}

		/// <summary>
		/// This function is used to calculate the bytes per second download rate
		/// </summary>
        /// <param name="dBytesTransferred"></param>
        /// <param name="dfTimeElapsed"></param>
		/// <returns>bytes per second momentarily transferred</returns>
		private double CalculateDownloadRate(decimal dBytesTransferred,double dfTimeElapsed)
		{
			// There is no guard against zero. Zero elapsed seconds gives infinity, or NaN when
			// zero bytes have been transferred. For example, 1,000,000 bytes over 50 s gives
			// 20,000 B/s.
			double dfDownloadRate = 0;
			// 
			// get byte per second
			//
			dfDownloadRate = Convert.ToDouble(dBytesTransferred) / dfTimeElapsed;
			return dfDownloadRate;
		}

		/// <summary>
		/// This function is used to calculate the number of download seconds needed to transfer
		/// the entire file given the current download rate.
		/// </summary>  
        /// <param name="dBytesTotal"></param>
        /// <param name="dfDownloadRate"></param>
        /// <returns>number of total download seconds expressed as a double</returns>
		private double CalculateTotalTime(decimal dBytesTotal, double dfDownloadRate)
		{
			double TimeTotalSeconds = 0;
			// A rate of zero gives infinity. For example, 5,000,000 bytes at 20,000 B/s gives 250
			// s.
			TimeTotalSeconds = (Convert.ToDouble(dBytesTotal) / dfDownloadRate);
			return TimeTotalSeconds;
		}

		/// <summary>
		/// This function calculates the number of file bytes remaining to be transferred.
		/// </summary>
        /// <param name="dBytesTotal"></param>
        /// <param name="dBytesTransferred"></param>
        /// <returns>total bytes remaining to be transferred expressed as a decimal</returns>
		private decimal CalculateBytesRemaining(decimal dBytesTotal, decimal dBytesTransferred)
		{
			decimal dBytesRemaining = 0;
			// This can go negative or misleading if BytesTotal is not yet known and is reported as
			// an unknown-size marker.
			dBytesRemaining = dBytesTotal - dBytesTransferred;
			return dBytesRemaining;
		}
		
		/// <summary>
		/// This function is used to calculate the number of seconds until the transfer is complete
		/// given the current download rate.
		/// </summary>
        /// <param name="dBytesRemaining"></param>
        /// <param name="dfDownloadRate"></param>
        /// <returns>total number of seconds until transfer is completed expressed as a double</returns>
		private double CalculateTimeRemaining(decimal dBytesRemaining, double dfDownloadRate)
		{
			double dfTimeRemaining = 0;
			// For example, 4,000,000 bytes remaining at 20,000 B/s gives 200 s. A zero rate gives
			// infinity, and a NaN rate gives NaN.
			dfTimeRemaining = Convert.ToDouble(dBytesRemaining) / dfDownloadRate;
			return dfTimeRemaining;
		}

        /// <summary>
        /// returns the ITransferStatistics object for the corresponding BITS job object
        /// </summary>
        /// <param name="oJob"></param>
        /// <returns></returns>
        public ITransferStatistics GetTransferStatistics(Job oJob)
        {
            ITransferStatistics oTransferStatistics = new TransferStatistics();
            
            Guid oJobID = oJob.ID;
            string FileName = oJob.DisplayName;
            BITS.JobState eJobState = oJob.State;
            // Elapsed time is measured from job creation, so time spent queued or suspended lowers
            // the computed rate.
            DateTime dtStart = oJob.CreationTime();
            // Local time is used for both ends, on the assumption that CreationTime is also local.
            // A mismatch would skew elapsed time by the UTC offset.
            DateTime dtNow = DateTime.Now;
            double dfTimeElapsed = CalculateTimeElapsed(dtNow, dtStart);
            decimal dBytesTransferred = oJob.Progress.BytesTransferred;

            double dfDownloadRate = CalculateDownloadRate(dBytesTransferred, dfTimeElapsed);
            decimal dBytesTotal = oJob.Progress.BytesTotal;
            double dfTotalTime = CalculateTotalTime(dBytesTotal, dfDownloadRate);
            decimal dBytesRemaining = CalculateBytesRemaining(dBytesTotal, dBytesTransferred);

			double dfTimeRemaining = CalculateTimeRemaining(dBytesRemaining, dfDownloadRate);

            uint uiErrorCode;
            string strErrorDescription;

            // The error code and description stay 0 and empty unless the job is currently in an
            // error state.
            GetErrorInformation(oJob, out uiErrorCode, out strErrorDescription);

            //
            // populate the ITransferStatistics object
            //
            oTransferStatistics.TransferID = oJobID;
            oTransferStatistics.FriendlyName = FileName;
            oTransferStatistics.Description = oJob.Description;
            oTransferStatistics.ErrorCode = uiErrorCode;
            oTransferStatistics.ErrorDescription = strErrorDescription;
            oTransferStatistics.TransferState = JobStateAdapter.Convert(eJobState);
            oTransferStatistics.StartTime = dtStart;
            oTransferStatistics.Now = dtNow;
            oTransferStatistics.TimeElapsed = dfTimeElapsed;
            oTransferStatistics.TimeRemaining = dfTimeRemaining;
            oTransferStatistics.TimeTotal = dfTotalTime;
            oTransferStatistics.BytesTransferred = dBytesTransferred;
            oTransferStatistics.BytesTotal = dBytesTotal;
            oTransferStatistics.BytesRemaining = dBytesRemaining;
            oTransferStatistics.DownloadRate = dfDownloadRate;
            return oTransferStatistics;
        }

        /// <summary>
        /// This function resolves the error code and description from the job error if there is one
        /// </summary>
        /// <param name="oJob"></param>
        /// <param name="uiErrorCode"></param>
        /// <param name="strErrorDescription"></param>
        public void GetErrorInformation(Job oJob, out uint uiErrorCode, out string strErrorDescription)
        {
            uiErrorCode = 0;
            strErrorDescription = string.Empty;

            // BITS supplies an error object only in these two states, so other states skip the COM
            // calls.
            if (oJob.State == BITS.JobState.TransientError || oJob.State == BITS.JobState.Error)
            {
                IBackgroundCopyError BGError;
                IBackgroundCopyJob copyJob = oJob.GetBackgroundCopyJob();
                if (copyJob != null)
                {
	                copyJob.GetError(out BGError);
	                if (BGError != null)
	                {
	                    BG_ERROR_CONTEXT context;
	                    int errorCode;
	                    BGError.GetError(out context, out errorCode);
	                    // The HRESULT is reinterpreted as unsigned so it can be compared with
	                    // constants such as 0x80200013.
	                    uiErrorCode = (uint)errorCode;
	                }
	                BITSError error = oJob.GetError();
	                if (error != null)
	                {
	                    strErrorDescription = error.Description;
	                }
	            }
            }
        }
    }
}
