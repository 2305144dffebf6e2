// Stands in for the types of the vendor's managed BITS wrapper (CalbeTro.Platform.BITS) and the BITS COM
// declarations it exposes: job states, priorities, notification flags, credentials, error objects, events.
using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.BITS
{
    /// <summary>BG_JOB_STATE, in its order.</summary>
    public enum JobState
    {
        Queued, Connecting, Transferring, Suspended, Error, TransientError, Transferred, Acknowledged, Cancelled
    }

    /// <summary>BG_JOB_PRIORITY.</summary>
    public enum JobPriority
    {
        Foreground, High, Normal, Low
    }

    /// <summary>BG_NOTIFY_* flags.</summary>
    [Flags]
    public enum NotificationTypes
    {
        FinishCallback = 1, ErrorCallback = 2, Disable = 4, ModificationCallback = 8
    }

    public enum BG_AUTH_TARGET
    {
        BG_AUTH_TARGET_SERVER = 1, BG_AUTH_TARGET_PROXY
    }

    public enum BG_AUTH_SCHEME
    {
        BG_AUTH_SCHEME_BASIC = 1, BG_AUTH_SCHEME_DIGEST, BG_AUTH_SCHEME_NTLM, BG_AUTH_SCHEME_NEGOTIATE, BG_AUTH_SCHEME_PASSPORT
    }

    public enum BG_ERROR_CONTEXT
    {
        BG_ERROR_CONTEXT_NONE, BG_ERROR_CONTEXT_UNKNOWN, BG_ERROR_CONTEXT_GENERAL_QUEUE_MANAGER,
        BG_ERROR_CONTEXT_QUEUE_MANAGER_NOTIFICATION, BG_ERROR_CONTEXT_LOCAL_FILE, BG_ERROR_CONTEXT_REMOTE_FILE,
        BG_ERROR_CONTEXT_GENERAL_TRANSPORT, BG_ERROR_CONTEXT_REMOTE_APPLICATION
    }

    public struct BG_BASIC_CREDENTIALS
    {
        public string UserName;
        public string Password;
    }

    public struct BG_AUTH_CREDENTIALS_UNION
    {
        public BG_BASIC_CREDENTIALS Basic;
    }

    public struct BG_AUTH_CREDENTIALS
    {
        public BG_AUTH_TARGET Target;
        public BG_AUTH_SCHEME Scheme;
        public BG_AUTH_CREDENTIALS_UNION Credentials;
    }

    [Guid("19C613A0-FCB8-4F28-81AE-897C3D078F81")]
    public interface IBackgroundCopyError
    {
        void GetError(out BG_ERROR_CONTEXT pContext, out int pCode);
    }

    [Guid("37668D37-507E-4160-9316-26306D150B12")]
    public interface IBackgroundCopyJob
    {
        void Resume();
        /// <summary>Gives null when the job has no error.</summary>
        void GetError(out IBackgroundCopyError ppError);
    }

    [Guid("54B50739-686F-45EB-9DFF-D6A9A0FAA9AF")]
    public interface IBackgroundCopyJob2 : IBackgroundCopyJob
    {
        void SetCredentials(ref BG_AUTH_CREDENTIALS credentials);
    }

    /// <summary>The error of a job in the Error or TransientError state.</summary>
    public class BITSError : IBackgroundCopyError
    {
        internal BITSError(int code, BG_ERROR_CONTEXT context, string description)
        {
            ErrorCode = code;
            Context = context;
            Description = description;
        }

        public int ErrorCode { get; private set; }
        public BG_ERROR_CONTEXT Context { get; private set; }
        public string Description { get; private set; }

        public void GetError(out BG_ERROR_CONTEXT pContext, out int pCode)
        {
            pContext = Context;
            pCode = ErrorCode;
        }
    }

    /// <summary>One file of a job: where it goes, where it comes from, how much of it has arrived.</summary>
    public class BITSFile
    {
        internal BITSFile(string localName, string remoteName, string temporaryName)
        {
            LocalName = localName;
            RemoteName = remoteName;
            TemporaryName = temporaryName;
            BytesTotal = Job.BG_SIZE_UNKNOWN;
        }

        public string LocalName { get; private set; }
        public string RemoteName { get; private set; }
        /// <summary>The file is kept under this name until the job is completed.</summary>
        public string TemporaryName { get; private set; }
        public ulong BytesTotal { get; internal set; }
        public ulong BytesTransferred { get; internal set; }
        public bool Completed { get; internal set; }
    }

    /// <summary>BG_JOB_PROGRESS: a snapshot of a job's counters.</summary>
    public class JobProgress
    {
        public ulong BytesTotal { get; internal set; }
        public ulong BytesTransferred { get; internal set; }
        public uint FilesTotal { get; internal set; }
        public uint FilesTransferred { get; internal set; }
    }

    public class JobEventArgs : EventArgs
    {
        public JobEventArgs(Job job) { Job = job; }
        public Job Job { get; private set; }
    }

    public class JobErrorEventArgs : JobEventArgs
    {
        public JobErrorEventArgs(Job job, BITSError error) : base(job) { Error = error; }
        public BITSError Error { get; private set; }
    }

    /// <summary>
    /// The notification sink jobs are added to (IBackgroundCopyCallback). Events come from the job's
    /// worker thread, as BITS calls back on its own threads.
    /// </summary>
    public class JobEvents
    {
        public delegate void JobErrorEventHandler(object sender, JobErrorEventArgs e);
        public delegate void JobTransferredEventHandler(object sender, JobEventArgs e);
        public delegate void JobModificationEventHandler(object sender, JobEventArgs e);

        public event JobErrorEventHandler JobError;
        public event JobTransferredEventHandler JobTransferred;
        public event JobModificationEventHandler JobModification;

        /// <summary>Makes this object the job's notification sink for the given notifications.</summary>
        public void AddJob(Job job, NotificationTypes types)
        {
            job.SetNotification(this, types);
        }

        internal void OnError(Job job, BITSError error) { JobError?.Invoke(this, new JobErrorEventArgs(job, error)); }
        internal void OnTransferred(Job job) { JobTransferred?.Invoke(this, new JobEventArgs(job)); }
        internal void OnModification(Job job) { JobModification?.Invoke(this, new JobEventArgs(job)); }
    }

    /// <summary>The jobs of this process (the BITS service lists the jobs of the user).</summary>
    public class Manager
    {
        private static readonly System.Collections.Generic.List<Job> _jobs = new System.Collections.Generic.List<Job>();

        public Job CreateJob(string displayName)
        {
            Job job = new Job(displayName);
            lock (_jobs) _jobs.Add(job);
            return job;
        }

        /// <summary>Throws BG_E_NOT_FOUND for a job that does not exist (or was completed or cancelled).</summary>
        public Job GetJob(Guid id)
        {
            lock (_jobs)
            {
                Job job = _jobs.Find(j => j.ID == id);
                if (job == null)
                {
                    throw new COMException("The requested job was not found.", unchecked((int)0x80200001));
                }
                return job;
            }
        }

        public System.Collections.Generic.List<Job> GetListofJobs()
        {
            lock (_jobs) return new System.Collections.Generic.List<Job>(_jobs);
        }

        internal static void Remove(Job job)
        {
            lock (_jobs) _jobs.Remove(job);
        }
    }
}
