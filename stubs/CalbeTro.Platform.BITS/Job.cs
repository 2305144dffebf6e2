// Stands in for the BITS job of the vendor's managed BITS wrapper (CalbeTro.Platform.BITS): a worker thread per
// resumed job downloads its files over http/https (ranges to resume) or copies file:// sources, under a
// temporary name until Complete, moving the job through the BITS states and raising its notifications.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace CalbeTro.Platform.BITS
{
    public class Job
    {
        /// <summary>BG_SIZE_UNKNOWN: the size before the server has given it.</summary>
        public const ulong BG_SIZE_UNKNOWN = ulong.MaxValue;

        private const int BG_E_INVALID_STATE = unchecked((int)0x80200003);
        private const int BG_E_NETWORK_DISCONNECTED = unchecked((int)0x80200010);
        private const int BG_E_INSUFFICIENT_RANGE_SUPPORT = unchecked((int)0x80200013);
        private const int BG_E_HTTP_ERROR_BASE = unchecked((int)0x80190000);
        private const int HRESULT_DISK_FULL = unchecked((int)0x80070070);
        private const int HRESULT_FILE_NOT_FOUND = unchecked((int)0x80070002);
        private const int E_INVALIDARG = unchecked((int)0x80070057);

        private readonly object _lock = new object();
        private readonly List<BITSFile> _files = new List<BITSFile>();
        private readonly DateTime _creationTime = DateTime.Now;
        private JobState _state = JobState.Queued;
        private BITSError _error;
        private JobEvents _notify;
        private NotificationTypes _notifyTypes;
        private NetworkCredential _serverCredentials;
        private NetworkCredential _proxyCredentials;
        private Thread _worker;
        private int _generation;
        private WebRequest _request;
        private DateTime _lastProgress;

        internal Job(string displayName)
        {
            ID = Guid.NewGuid();
            DisplayName = displayName;
            Description = string.Empty;
            Priority = JobPriority.Normal;
        }

        public Guid ID { get; private set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public JobPriority Priority { get; set; }

        public JobState State
        {
            get { lock (_lock) return _state; }
        }

        public JobProgress Progress
        {
            get
            {
                lock (_lock)
                {
                    JobProgress progress = new JobProgress { FilesTotal = (uint)_files.Count };
                    foreach (BITSFile file in _files)
                    {
                        progress.BytesTransferred += file.BytesTransferred;
                        progress.BytesTotal = (file.BytesTotal == BG_SIZE_UNKNOWN || progress.BytesTotal == BG_SIZE_UNKNOWN)
                            ? BG_SIZE_UNKNOWN : progress.BytesTotal + file.BytesTotal;
                        if (file.Completed) progress.FilesTransferred++;
                    }
                    return progress;
                }
            }
        }

        public DateTime CreationTime()
        {
            return _creationTime;
        }

        public List<BITSFile> Files()
        {
            lock (_lock) return new List<BITSFile>(_files);
        }

        /// <summary>The job's error, or null when it is in neither error state.</summary>
        public BITSError GetError()
        {
            lock (_lock) return _error;
        }

        public IBackgroundCopyJob GetBackgroundCopyJob()
        {
            return new CopyJob(this);
        }

        /// <summary>Adds a file: remoteUrl is http(s), file:// or a local path.</summary>
        public void AddFile(string localName, string remoteUrl)
        {
            Uri uri;
            if (string.IsNullOrEmpty(localName) || !Uri.TryCreate(remoteUrl, UriKind.Absolute, out uri)
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeFile))
            {
                throw new COMException("The file name or address is not valid.", E_INVALIDARG);
            }
            lock (_lock)
            {
                CheckNotFinished();
                string full = Path.GetFullPath(localName);
                string temporary = Path.Combine(Path.GetDirectoryName(full), "BIT" + ID.ToString("N").Substring(0, 8).ToUpperInvariant() + _files.Count + ".tmp");
                _files.Add(new BITSFile(full, remoteUrl, temporary));
            }
        }

        /// <summary>Starts (or restarts after a suspension or an error) the transfer of the files still missing.</summary>
        public void ResumeJob()
        {
            int generation;
            lock (_lock)
            {
                CheckNotFinished();
                if (_files.Count == 0)
                {
                    throw new COMException("The job has no files.", unchecked((int)0x80200002));
                }
                if (_state == JobState.Connecting || _state == JobState.Transferring || _state == JobState.Transferred)
                {
                    return;
                }
            }
            StopWorker();
            lock (_lock)
            {
                CheckNotFinished();
                _error = null;
                _state = JobState.Queued;
                generation = _generation;
                _worker = new Thread(() => Run(generation)) { IsBackground = true, Name = "BITS job " + ID };
                _worker.Start();
            }
        }

        public void Suspend()
        {
            StopWorker();
            lock (_lock)
            {
                CheckNotFinished();
                _state = JobState.Suspended;
            }
            Notify(NotificationTypes.ModificationCallback, null);
        }

        /// <summary>Stops the job and deletes what it has downloaded.</summary>
        public void Cancel()
        {
            StopWorker();
            lock (_lock)
            {
                CheckNotFinished();
                foreach (BITSFile file in _files)
                {
                    TryDelete(file.TemporaryName);
                }
                _state = JobState.Cancelled;
            }
            Manager.Remove(this);
        }

        /// <summary>Gives the transferred files their local names; files not fully transferred are dropped.</summary>
        public void Complete()
        {
            StopWorker();
            lock (_lock)
            {
                CheckNotFinished();
                foreach (BITSFile file in _files)
                {
                    if (file.Completed)
                    {
                        if (File.Exists(file.LocalName)) File.Delete(file.LocalName);
                        File.Move(file.TemporaryName, file.LocalName);
                    }
                    else
                    {
                        TryDelete(file.TemporaryName);
                    }
                }
                _state = JobState.Acknowledged;
            }
            Manager.Remove(this);
        }

        internal void SetNotification(JobEvents sink, NotificationTypes types)
        {
            lock (_lock)
            {
                _notify = sink;
                _notifyTypes = types;
            }
        }

        private void CheckNotFinished()
        {
            if (_state == JobState.Acknowledged || _state == JobState.Cancelled)
            {
                throw new COMException("The requested action is not allowed in the current job state.", BG_E_INVALID_STATE);
            }
        }

        private static void TryDelete(string path)
        {
            try { File.Delete(path); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        /// <summary>Ends the running transfer, if any, and waits for its worker (unless called from it).</summary>
        private void StopWorker()
        {
            Thread worker;
            lock (_lock)
            {
                _generation++;
                if (_request != null) _request.Abort();
                _request = null;
                worker = _worker;
                _worker = null;
            }
            if (worker != null && worker != Thread.CurrentThread)
            {
                worker.Join(10000);
            }
        }

        /// <summary>Raises a notification the job was added for; a failing handler does not stop the worker.</summary>
        private void Notify(NotificationTypes type, BITSError error)
        {
            JobEvents sink;
            lock (_lock)
            {
                if (_notify == null || (_notifyTypes & type) == 0 || (_notifyTypes & NotificationTypes.Disable) != 0) return;
                sink = _notify;
            }
            try
            {
                if (type == NotificationTypes.ErrorCallback) sink.OnError(this, error);
                else if (type == NotificationTypes.FinishCallback) sink.OnTransferred(this);
                else sink.OnModification(this);
            }
            catch (Exception)
            {
                // A callback's failure is the client's; BITS carries on.
            }
        }

        /// <summary>Moves the job to a state if the transfer that asks is still the current one.</summary>
        private bool SetState(int generation, JobState state)
        {
            lock (_lock)
            {
                if (generation != _generation) return false;
                if (_state == state) return true;
                _state = state;
            }
            Notify(NotificationTypes.ModificationCallback, null);
            return true;
        }

        private void Run(int generation)
        {
            try
            {
                if (!SetState(generation, JobState.Connecting)) return;
                foreach (BITSFile file in Files())
                {
                    if (file.Completed) continue;
                    Uri uri = new Uri(file.RemoteName);
                    bool done = uri.IsFile ? CopyFile(generation, file, uri.LocalPath) : Download(generation, file, uri);
                    if (!done) return;
                    lock (_lock)
                    {
                        if (generation != _generation) return;
                        file.BytesTotal = file.BytesTransferred;
                        file.Completed = true;
                    }
                }
                if (SetState(generation, JobState.Transferred))
                {
                    Notify(NotificationTypes.FinishCallback, null);
                }
            }
            catch (TransferException ex)
            {
                Fail(generation, ex.State, new BITSError(ex.Code, ex.Context, ex.Message));
            }
            catch (Exception ex)
            {
                Fail(generation, JobState.Error, new BITSError(ex.HResult, BG_ERROR_CONTEXT.BG_ERROR_CONTEXT_UNKNOWN, ex.Message));
            }
        }

        private void Fail(int generation, JobState state, BITSError error)
        {
            lock (_lock)
            {
                if (generation != _generation) return;
                _error = error;
                _request = null;
            }
            if (SetState(generation, state))
            {
                Notify(NotificationTypes.ErrorCallback, error);
            }
        }

        /// <summary>HTTP(S): asks for the bytes after those already kept; a job that is not in the foreground needs the server's range support.</summary>
        private bool Download(int generation, BITSFile file, Uri uri)
        {
            long offset = File.Exists(file.TemporaryName) ? new FileInfo(file.TemporaryName).Length : 0;
            bool ranged = offset > 0 || Priority != JobPriority.Foreground;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Proxy = GetProxy(uri);
            if (_serverCredentials != null) request.Credentials = _serverCredentials;
            if (ranged) request.AddRange(offset);
            lock (_lock)
            {
                if (generation != _generation) return false;
                _request = request;
            }

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                if (Stopped(generation)) return false;
                HttpWebResponse failed = ex.Response as HttpWebResponse;
                if (failed != null)
                {
                    int status = (int)failed.StatusCode;
                    failed.Close();
                    throw new TransferException(BG_E_HTTP_ERROR_BASE + status, JobState.Error, BG_ERROR_CONTEXT.BG_ERROR_CONTEXT_REMOTE_FILE,
                        string.Format("HTTP status {0}: {1}", status, failed.StatusDescription));
                }
                throw Disconnected(ex);
            }

            using (response)
            {
                if (ranged && response.StatusCode != HttpStatusCode.PartialContent)
                {
                    if (Priority != JobPriority.Foreground)
                    {
                        throw new TransferException(BG_E_INSUFFICIENT_RANGE_SUPPORT, JobState.Error, BG_ERROR_CONTEXT.BG_ERROR_CONTEXT_REMOTE_FILE,
                            "The server does not support the necessary HTTP protocol (byte ranges).");
                    }
                    offset = 0;
                }
                long length = response.ContentLength;
                Stream input = response.GetResponseStream();
                return Copy(generation, file, input, offset, length < 0 ? BG_SIZE_UNKNOWN : (ulong)(offset + length));
            }
        }

        private bool CopyFile(int generation, BITSFile file, string source)
        {
            if (!File.Exists(source))
            {
                throw new TransferException(HRESULT_FILE_NOT_FOUND, JobState.Error, BG_ERROR_CONTEXT.BG_ERROR_CONTEXT_REMOTE_FILE,
                    "The system cannot find the file specified: " + source);
            }
            long offset = File.Exists(file.TemporaryName) ? new FileInfo(file.TemporaryName).Length : 0;
            using (FileStream input = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (offset > input.Length) offset = 0;
                input.Seek(offset, SeekOrigin.Begin);
                return Copy(generation, file, input, offset, (ulong)input.Length);
            }
        }

        /// <summary>Appends the source to the temporary file from offset, counting the bytes; false when the transfer was stopped.</summary>
        private bool Copy(int generation, BITSFile file, Stream input, long offset, ulong total)
        {
            FileStream output;
            try
            {
                output = new FileStream(file.TemporaryName, offset > 0 ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Read);
            }
            catch (Exception ex)
            {
                throw LocalFailure(ex);
            }
            using (output)
            {
                lock (_lock)
                {
                    if (generation != _generation) return false;
                    file.BytesTransferred = (ulong)offset;
                    file.BytesTotal = total;
                }
                if (!SetState(generation, JobState.Transferring)) return false;
                byte[] buffer = new byte[65536];
                while (true)
                {
                    int read;
                    try
                    {
                        read = input.Read(buffer, 0, buffer.Length);
                    }
                    catch (Exception ex)
                    {
                        if (Stopped(generation)) return false;
                        throw Disconnected(ex);
                    }
                    if (read == 0) break;
                    try
                    {
                        output.Write(buffer, 0, read);
                        output.Flush();
                    }
                    catch (Exception ex)
                    {
                        throw LocalFailure(ex);
                    }
                    bool report;
                    lock (_lock)
                    {
                        if (generation != _generation) return false;
                        file.BytesTransferred += (ulong)read;
                        report = (DateTime.UtcNow - _lastProgress).TotalMilliseconds >= 100;
                        if (report) _lastProgress = DateTime.UtcNow;
                    }
                    if (report) Notify(NotificationTypes.ModificationCallback, null);
                }
                if (total != BG_SIZE_UNKNOWN && file.BytesTransferred < total)
                {
                    if (Stopped(generation)) return false;
                    throw Disconnected(new IOException("The connection was closed before the whole file arrived."));
                }
            }
            return !Stopped(generation);
        }

        private bool Stopped(int generation)
        {
            lock (_lock) return generation != _generation;
        }

        private IWebProxy GetProxy(Uri uri)
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            if (proxy == null || _proxyCredentials == null || proxy.IsBypassed(uri)) return proxy;
            return new WebProxy(proxy.GetProxy(uri)) { Credentials = _proxyCredentials };
        }

        private static TransferException Disconnected(Exception ex)
        {
            return new TransferException(BG_E_NETWORK_DISCONNECTED, JobState.TransientError, BG_ERROR_CONTEXT.BG_ERROR_CONTEXT_GENERAL_TRANSPORT,
                "The connection to the server failed: " + ex.Message);
        }

        /// <summary>A failure of the local file: a full disk (ENOSPC comes as either Windows code) is ERROR_DISK_FULL.</summary>
        private static TransferException LocalFailure(Exception ex)
        {
            int win32 = ex.HResult & 0xFFFF;
            bool full = ex is IOException && (win32 == 112 || win32 == 39);
            return new TransferException(full ? HRESULT_DISK_FULL : ex.HResult, JobState.Error, BG_ERROR_CONTEXT.BG_ERROR_CONTEXT_LOCAL_FILE,
                full ? "There is not enough space on the disk." : ex.Message);
        }

        private class TransferException : Exception
        {
            public TransferException(int code, JobState state, BG_ERROR_CONTEXT context, string message) : base(message)
            {
                Code = code;
                State = state;
                Context = context;
            }

            public int Code { get; private set; }
            public JobState State { get; private set; }
            public BG_ERROR_CONTEXT Context { get; private set; }
        }

        /// <summary>The job as the COM interfaces see it.</summary>
        private class CopyJob : IBackgroundCopyJob2
        {
            private readonly Job _job;

            public CopyJob(Job job) { _job = job; }

            public void Resume() { _job.ResumeJob(); }

            public void GetError(out IBackgroundCopyError ppError) { ppError = _job.GetError(); }

            public void SetCredentials(ref BG_AUTH_CREDENTIALS credentials)
            {
                string user = credentials.Credentials.Basic.UserName ?? string.Empty;
                int slash = user.IndexOf('\\');
                NetworkCredential credential = slash < 0
                    ? new NetworkCredential(user, credentials.Credentials.Basic.Password)
                    : new NetworkCredential(user.Substring(slash + 1), credentials.Credentials.Basic.Password, user.Substring(0, slash));
                lock (_job._lock)
                {
                    if (credentials.Target == BG_AUTH_TARGET.BG_AUTH_TARGET_PROXY) _job._proxyCredentials = credential;
                    else _job._serverCredentials = credential;
                }
            }
        }
    }
}
