using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using CalbeTro.Platform.BITS;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Installation.Transfer;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;

namespace CalbeTro.Platform.Installation.Transfer
{
	/// <summary>
	/// Drives background transfers through the BITS wrapper. Each transfer is one job whose job ID
	/// is the transfer ID handed back to callers, and finished files are moved from
	/// TransferRepository to CompletedRepository.
	/// </summary>
	public class BITSTransferController : ITransferController
	{
        #region const fields

		// this errorcode is returned from the Job Error event when the web server does not support resume
		private const uint BG_E_INSUFFICIENT_RANGE_SUPPORT = 0x80200013;

        #endregion

        #region fields

		private string _strMessage;
		private Manager _oManager;
		private TransferStatisticsCalculator _oCalculator;
		private JobEvents _oJobEvents;
        private IWebProxy _oWebProxy;

        #endregion

        #region properties

		private string _strTransferRepository = string.Empty;
		public string TransferRepository
		{
			get
			{
				// An empty repository path falls back to the application's startup folder on first
				// read, and the fallback is then cached in the field.
				if (_strTransferRepository == string.Empty)
				{
					_strTransferRepository = System.Windows.Forms.Application.StartupPath;
				}
				return _strTransferRepository;
			}
			set
			{
				_strTransferRepository = value;
			}
		}
		private string _strCompletedRepository = string.Empty;
		public string CompletedRepository
		{
			get
			{
				// Same fallback as TransferRepository, so both folders can end up pointing at the
				// same startup directory.
				if (_strCompletedRepository == string.Empty)
				{
					_strCompletedRepository = System.Windows.Forms.Application.StartupPath;
				}
				return _strCompletedRepository;
			}
			set
			{
				_strCompletedRepository = value;
			}
		}
		/// <summary>
		/// Builds a new list on each read from the manager's current jobs, so the result is a
		/// snapshot and does not track jobs added later.
		/// </summary>
		public List<Guid> Transfers
		{
			get
			{
				List<Guid> oTransfers = new List<Guid>();
				foreach (Job oJob in _oManager.GetListofJobs())
				{
					oTransfers.Add(oJob.ID);
				}
				return oTransfers;
			}
		}
        public IWebProxy WebProxy
        {
            get
            {
                return _oWebProxy;
            }
            set
            {
                _oWebProxy = value;
            }
        }

        #endregion

        #region events

		public event TransferCompletedHandler TransferCompleted;
		public event TransferErrorHandler TransferError;
		public event TransferProgressHandler TransferProgress;
        
        #endregion

        #region constructor\destructor

		public BITSTransferController ()
		{
			Initialise();
		}

        #endregion

        #region methods

        #region infrastructure

		/// <summary>
		/// The job events object is created once here. Each job is attached to it in
		/// CreateTransfer, so jobs created elsewhere raise no events through this controller.
		/// </summary>
		private void Initialise()
		{
			//
			// instantiate member objects
			//
			_oManager = new Manager();
			_oCalculator = new TransferStatisticsCalculator();
		
			//
			// setup job event subscription
			//
			_oJobEvents = new JobEvents();
			_oJobEvents.JobError += new JobEvents.JobErrorEventHandler(_oJobEvents_JobError);
			_oJobEvents.JobTransferred += new JobEvents.JobTransferredEventHandler(_oJobEvents_JobTransferred);
			_oJobEvents.JobModification += new JobEvents.JobModificationEventHandler(_oJobEvents_JobModification);
	    }

        #endregion

        #region job information properties

        /// <param name="oTransferID"></param>
        /// <returns></returns>
		private Job GetJob(Guid oTransferID)
		{
            Job oJob = null;
            try
            {
	            // Any failure looking up the job is logged and turned into null, so callers treat
	            // an unknown or unreadable ID the same as a missing job.
	            oJob = _oManager.GetJob(oTransferID);					
            }
            catch (Exception ex)
            {
                _strMessage = "CalbeTro.Platform.Installation.Transfer.BITSTransferController.GetJob: Exception:" + ex.Message;
                ExceptionLogger.LogError(_strMessage);
                DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, _strMessage);
                oJob = null;
            }
            return oJob;
        }

        #endregion

        #region job state relevance methods

        /// <summary>
		/// this function identifies which jobs can be suspended
		/// based on the possible job states.
        /// </summary>
        /// <param name="oJob"></param>
        /// <returns></returns>
		private bool CanSuspend(Job oJob)
		{
			bool bCanSuspend = false;
			JobState eJobState = oJob.State;
			// Only jobs that are actively connecting or transferring are suspended. Queued or
			// errored jobs are left as they are.
			if (eJobState == JobState.Connecting ||
				eJobState == JobState.Transferring)
			{
				bCanSuspend = true;
			}
			return bCanSuspend;
		}

		/// <summary>
        /// This function identifies whether a job has been resumed.
        /// this is relevant in the situation where we're still waiting
        /// for the transfer to resume and we therefore are checking if it has
        /// resumed so we can then try to find the file and mark it as completed.
		/// </summary>
		/// <param name="oJob"></param>
		/// <returns></returns>
		private bool HasResumed(Job oJob)
		{
			bool bHasResumed = false;
			JobState eJobState = oJob.State;
			// Only Transferring counts as resumed. Connecting does not count, so callers keep
			// waiting until data is actually moving.
			if (eJobState == JobState.Transferring)
			{
				bHasResumed = true;
			}
			return bHasResumed;
		}

		/// <summary>
        /// This function identifies which jobs can be resumed
        /// 
		/// based on the possible job states.
		/// Resumes are most relevant in the event of an error which suggests that a resume is possible\meaningful.
		/// such as is the case with a TransientError.
		/// </summary>
		/// <param name="oJob"></param>
		/// <returns></returns>
		private bool CanResume(Job oJob)
		{
			bool bCanResume = false;
			JobState eJobState = oJob.State;
			// Queued, Suspended and TransientError share one case through fall-through. Every
			// other state, including Error and Transferred, cannot be resumed.
			switch (eJobState)
			{
				// allow job to be resumed if its state is queued
				case JobState.Queued:
				// allow job to be resumed if its state is suspended
				case JobState.Suspended:
				// allow job to be resumed if its state is transient error
				case JobState.TransientError:
				{
					bCanResume = true;
					break;
				}
				default:
				{
					break;
				}
			}
			return bCanResume;
		}
		
		/// <param name="oJob"></param>
		/// <returns></returns>
		private bool CanDelete(Job oJob)
		{
			bool bCanDelete = false;
			JobState eJobState = oJob.State;
			// Only a job in the permanent Error state counts as deletable.
			if (eJobState == JobState.Error)
			{
				bCanDelete = true;
			}
			return bCanDelete;
		}
		
		/// <summary>
		/// This function identifies which jobs can be cancelled
		/// based on the possible job states.
		/// We want to be able to cancel jobs that have errored and allow the transfer to be removed.
		/// </summary>
		/// <param name="oJob"></param>
		/// <returns></returns>
		private bool CanCancel(Job oJob)
		{
			bool bCanCancel = false;
			JobState eJobState = oJob.State;
			// Every listed state except Acknowledged and Cancelled allows cancelling, so a
			// finished or already cancelled job is never cancelled twice.
			if (eJobState == JobState.Queued ||
				eJobState == JobState.Connecting ||
				eJobState == JobState.Transferring ||
				eJobState == JobState.Transferred ||
				eJobState == JobState.Suspended ||
				eJobState == JobState.Error ||
				eJobState == JobState.TransientError)
			{
				bCanCancel = true;
			}
			return bCanCancel;
		}
		
		/// <summary>
		/// This function identifies which jobs can be completed
        /// based on the possible job states.
		/// </summary>
		/// <param name="oJob"></param>
		/// <returns></returns>
		private bool CanComplete(Job oJob)
		{
			bool bCanComplete = false;
			JobState eJobState = oJob.State;
			if (eJobState == JobState.Transferred)
			{
				bCanComplete = true;
			}
			return bCanComplete;
		}

        #endregion

        #region ITransferController Members

		public void SuspendAll()
		{
			try
			{
				// A COM or other failure on any job stops the loop at that job. Later jobs are not
				// suspended, and the error is logged but not rethrown.
				foreach (Job oJob in _oManager.GetListofJobs())
				{
					if (CanSuspend(oJob))
					{
						oJob.Suspend();
					}
				}
			}
			catch (COMException ex)
			{
				_strMessage = "CalbeTro.Platform.Installation.Transfer.BITSTransferController.SuspendAll: Exception: " + ex.Message;
				ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error,_strMessage);
			}
			catch (Exception ex)
			{
				_strMessage = "CalbeTro.Platform.Installation.Transfer.BITSTransferController.SuspendAll: Exception: " + ex.Message;
				ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error,_strMessage);
			}
		}
		
        public void ResumeAll()
		{
			try
			{
				// As in SuspendAll, the first failure stops the remaining resumes and is only
				// logged.
				foreach (Job oJob in _oManager.GetListofJobs())
				{
					if (CanResume(oJob))
					{
						oJob.ResumeJob();
					}
				}
			}
			catch (COMException ex)
			{
				_strMessage = "CalbeTro.Platform.Installation.Transfer.BITSTransferController.ResumeAll: Exception: " + ex.Message;
				ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error,_strMessage);
			}
			catch (Exception ex)
			{
				_strMessage = "CalbeTro.Platform.Installation.Transfer.BITSTransferController.ResumeAll: Exception: " + ex.Message;
				ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error,_strMessage);
			}
		}
		
        public void CancelAll()
		{
			try
			{
				// Unlike suspend and resume, a failure here is logged and then rethrown, and jobs
				// after the failing one are not cancelled.
				foreach (Job oJob in _oManager.GetListofJobs())
				{
					if (CanCancel(oJob))
					{
						oJob.Cancel();
					}
				}
			}
			catch (Exception ex)
			{
				_strMessage = "CalbeTro.Platform.Installation.Transfer.BITSTransferController.CancelAll: Exception:" + ex.Message;
				ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error,_strMessage);
				throw ex;
			}
		}

        public void CompleteAll()
		{
			try
			{
				foreach (Job oJob in _oManager.GetListofJobs())
				{
					if (CanComplete(oJob))
					{
						// Complete is called before the move because BITS makes the local file
						// available only after the job is completed.
						oJob.Complete();
                        foreach (BITSFile oBITSFile in oJob.Files())
                        {
                            // Only the file name is kept, so each file lands flat in
                            // CompletedRepository. An existing target file is left in place and the
                            // source stays where it is, so the remaining jobs are still processed.
                            string destinationFile = Path.Combine(CompletedRepository, Path.GetFileName(oBITSFile.LocalName));
                            if (File.Exists(destinationFile) == false)
                            {
                                File.Move(oBITSFile.LocalName, destinationFile);
                            }
                        }
					}
				}
			}
			catch (Exception ex)
			{
				_strMessage = "CalbeTro.Platform.Installation.Transfer.BITSTransferController.CompleteAll: Exception: " + ex.Message;
				ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error,_strMessage);
				throw ex;
			}
		}

		public  bool HasResumedTransfer(Guid oTransferID)
		{
			bool bHasResumed = false;
			Job oJob = GetJob(oTransferID);
			if (oJob != null)
			{
				bHasResumed = HasResumed(oJob);
			}				
			return bHasResumed;
		}
		
		/// <summary>
		/// this function identifies which jobs can be resumed
		/// based on the possible job states.
		/// </summary>
        /// <param name="oTransferID"></param>
        /// <returns></returns>
		public bool CanResumeTransfer(Guid oTransferID)
		{
			bool bCanResume = false;
            Job oJob = GetJob(oTransferID);
            if (oJob != null)
            {
                bCanResume = CanResume(oJob);
            }				
 			return bCanResume;
		}

		public  bool CanSuspendTransfer(Guid oTransferID)
		{
			bool bCanSuspend = false;
			Job oJob = GetJob(oTransferID);
			if (oJob != null)
			{
				bCanSuspend = CanSuspend(oJob);
			}				
			return bCanSuspend;
		}

		
		/// <summary>
		/// this function identifies which jobs can be completed
		/// based on the possible job states.
		/// </summary>
        /// <param name="oTransferID"></param>
        /// <returns></returns>
		public bool CanCompleteTransfer(Guid oTransferID)
		{
			bool bCanComplete = false;
            try
            {
                Job oJob = GetJob(oTransferID);
                if (oJob != null)
                {
                    bCanComplete = CanComplete(oJob);
                }				
            }
            catch (Exception ex)
            {
                _strMessage = "CalbeTro.Platform.Installation.Transfer.BITSTransferController.CanCompleteTransfer: Exception: " + ex.Message;
 				ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error,_strMessage);
            }
			return bCanComplete;
		}

		/// <summary>
		/// this function identifies which jobs can be cancelled
		/// based on the possible job states.
		/// </summary>
        /// <param name="oTransferID"></param>
        /// <returns></returns>
		public bool CanCancelTransfer(Guid oTransferID)
		{
			bool bCanCancel = false;
			Job oJob = GetJob(oTransferID);
			if (oJob != null)
			{
				bCanCancel = CanCancel(oJob);
			}				
			return bCanCancel;
		}

		/// <summary>
		/// this function identifies which jobs can be deleted
		/// based on the possible job states.
		/// </summary>
        /// <param name="oTransferID"></param>
        /// <returns></returns>
		public bool CanDeleteTransfer(Guid oTransferID)
		{
			bool bCanDelete = false;
			Job oJob = GetJob(oTransferID);
			if (oJob != null)
			{
				bCanDelete = CanDelete(oJob);
			}				
			return bCanDelete;
		}

		/// <summary>
		/// This function create a BITS job
		/// </summary>
		/// <returns></returns>
		public Guid CreateTransfer(ISoftwareUpdateTicket oSoftwareUpdateTicket)
		{
			string strDestination = string.Empty;
			Guid oJobID = Guid.Empty;
			System.Net.NetworkCredential oCscCredential;
			BG_AUTH_CREDENTIALS	credentials;
			IBackgroundCopyJob2 idJob2;
			try
			{
				strDestination = Path.Combine(TransferRepository,oSoftwareUpdateTicket.Filename);
				// The ticket ID string is passed to CreateJob, while the returned job ID comes
				// from the job itself.
				Job oJob = _oManager.CreateJob(oSoftwareUpdateTicket.ID.ToString());
				oJob.Priority = JobPriority.Foreground;
				oJob.DisplayName = oSoftwareUpdateTicket.FriendlyName;
				oJob.AddFile(strDestination, oSoftwareUpdateTicket.URI);
				// Error, modification and finish callbacks are registered before the job is
				// resumed, so no early state change can be missed.
				_oJobEvents.AddJob(oJob, NotificationTypes.ErrorCallback | NotificationTypes.ModificationCallback | NotificationTypes.FinishCallback);
                //always set web proxy after add file
                if (WebProxy != null && WebProxy.Credentials is System.Net.NetworkCredential)
                {
                    oCscCredential = WebProxy.Credentials as System.Net.NetworkCredential;
                    // Explicit proxy credentials are set only when they are not the process
                    // default credentials. With defaults, the job is simply resumed below.
                    if (oCscCredential != null && oCscCredential != System.Net.CredentialCache.DefaultNetworkCredentials)
                    {
                        credentials = new BG_AUTH_CREDENTIALS();

                        credentials.Scheme = BG_AUTH_SCHEME.BG_AUTH_SCHEME_NEGOTIATE;
                        credentials.Target = BG_AUTH_TARGET.BG_AUTH_TARGET_PROXY;
                        if (oCscCredential.Domain != string.Empty)
                        {
                            credentials.Credentials.Basic.UserName = oCscCredential.Domain + "\\" + oCscCredential.UserName;
                        }
                        else
                        {
                            credentials.Credentials.Basic.UserName = oCscCredential.UserName;
                        }
                        credentials.Credentials.Basic.Password = oCscCredential.Password;
                        // Credentials need the IBackgroundCopyJob2 interface of the underlying COM
                        // job, which the Job wrapper does not expose directly.
                        idJob2 = (IBackgroundCopyJob2)oJob.GetBackgroundCopyJob();

                        idJob2.SetCredentials(ref credentials);
                        // This branch resumes through the COM interface and returns early. The
                        // ResumeJob call below runs only on the path without credentials.
                        idJob2.Resume();
                        oJobID = oJob.ID;
                        return oJobID;
                    }
                }
                oJob.ResumeJob();
                oJobID = oJob.ID;
			}
			catch (Exception ex)
			{
				_strMessage = "CalbeTro.Platform.Installation.Transfer.BITSTransferController.CreateTransfer: Exception: " + ex.Message;
				ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error,_strMessage);
				throw ex;
			}
			return oJobID;
		}

		
		public void SuspendTransfer(Guid oTransferID)
		{
			Job oJob = GetJob(oTransferID);
			if (oJob != null && CanSuspend(oJob))
			{
				oJob.Suspend();
			}
		}

		/// <summary>
		/// Unlike SuspendTransfer, this method and the two after it call the manager directly, so a
		/// lookup failure propagates to the caller instead of coming back as null.
		/// </summary>
		public void ResumeTransfer(Guid oTransferID)
		{
			Job oJob = _oManager.GetJob(oTransferID);
			if (oJob != null && CanResume(oJob))
			{
				oJob.ResumeJob();
			}
		}

		public void CancelTransfer(Guid oTransferID)
		{
			Job oJob = _oManager.GetJob(oTransferID);
			if (oJob != null && CanCancel(oJob))
			{
				oJob.Cancel();
			}
		}

		public void CompleteTransfer(Guid oTransferID)
		{
			Job oJob = _oManager.GetJob(oTransferID);
			if (oJob != null && CanComplete(oJob))
			{
				oJob.Complete();
			}
			else
			{
				return;
			}
			// This loop runs only for a job that was just completed, so its files are available.
			foreach (BITSFile oBITSFile in oJob.Files())
			{
				string destinationFile = Path.Combine(CompletedRepository, Path.GetFileName(oBITSFile.LocalName));
                // An existing target file is left in place and the source stays where it is, so
                // repeated calls do not throw on the move.
                if (File.Exists(destinationFile) == false)
                {
				    File.Move(oBITSFile.LocalName, destinationFile);
                } 
			}
		}

        public List<ITransferStatistics> GetAllTransferStatistics()
		{
			List<ITransferStatistics> listTransferStatistics = new List<ITransferStatistics>();
			ITransferStatistics oTransferStatistics;
			foreach (Job oJob in _oManager.GetListofJobs())
			{
				oTransferStatistics = _oCalculator.GetTransferStatistics(oJob);

				listTransferStatistics.Add(oTransferStatistics);
			}
			return listTransferStatistics;
		}
		
		/// <summary>
		/// the GetTransferStatistics method is used to find the information relating to a particular file transfer
		/// This method provides:
		///     TransferID,FriendlyName,Description,TransferState,StartTime,Now,TimeElapsed,TimeRemaining,TimeTotal,BytesTransferred,BytesTotal,BytesRemaining,DownloadRate,
		/// </summary>
		/// <returns>ITransferStatistics</returns>
		public  ITransferStatistics GetTransferStatistics(Guid oTransferID)
		{
			// Returns null after logging if the lookup or the calculation fails.
			ITransferStatistics oTransferStatistics = null;
			try 
			{
				Job oJob = _oManager.GetJob(oTransferID);

				oTransferStatistics = _oCalculator.GetTransferStatistics(oJob);
			}
			catch (Exception ex)
			{
				_strMessage ="CalbeTro.Platform.Installation.Transfer.BITSTransferController.GetTransferStatistics: Exception: " + ex.Message;
				ExceptionLogger.LogError(_strMessage);
				DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error,_strMessage);
			}
			return oTransferStatistics;
		}

		#region progress event handlers

		private void _oJobEvents_JobModification(object sender, JobEventArgs e)
		{
			// Statistics are computed only when someone is subscribed, which avoids the COM
			// queries otherwise.
			if (TransferProgress != null)
			{
				ITransferStatistics oTransferStatistics = _oCalculator.GetTransferStatistics(e.Job);

				TransferProgressEventArgs oTransferProgressEventArgs = new TransferProgressEventArgs(oTransferStatistics);

				TransferProgress(this, oTransferProgressEventArgs);
			}       
		}
		
		#endregion
		
		#region transfer completed event handlers

		private void _oJobEvents_JobTransferred(object sender, JobEventArgs e)
		{
			if (TransferCompleted != null)
			{
				ITransferStatistics oTransferStatistics = _oCalculator.GetTransferStatistics(e.Job);

				TransferCompletedEventArgs oTransferCompletedEventArgs = new TransferCompletedEventArgs(oTransferStatistics);

				TransferCompleted(this,oTransferCompletedEventArgs);
			}
		}

        #endregion
        
        #region transfer error event handlers

		private void _oJobEvents_JobError(object sender, JobErrorEventArgs e)
		{
			// Statistics are taken first because the error code used in the test below comes from
			// them.
			ITransferStatistics oTransferStatistics = _oCalculator.GetTransferStatistics(e.Job);
			
			//
			// test here to see if we've got an insufficient range exception
			// which means that the webserver does not support resume in this case we're going to have to restart the job
			if ( oTransferStatistics.ErrorCode == BG_E_INSUFFICIENT_RANGE_SUPPORT && e.Job.Priority != JobPriority.Foreground)
			{
                e.Job.Priority = JobPriority.Foreground;
                e.Job.ResumeJob();
				
				return;
			}

			if (TransferError != null)
			{
				TransferErrorEventArgs oTransferErrorEventArgs = new TransferErrorEventArgs(oTransferStatistics);
				
				TransferError(this,oTransferErrorEventArgs);
			}	
	
		}

        #endregion
        
        #region newfile event handlers

		#endregion
		
        #endregion

        #endregion
    }
}
