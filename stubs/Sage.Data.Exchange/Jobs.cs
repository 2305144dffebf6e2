// Stand-in for the data-exchange framework's job model (Sage.Data.Exchange.Model): the kinds of job the engine
// runs for an adapter, the state a job is left in, the engine's record of them per adapter, and a backup kept
// by the backup connectivity adapter. Written from what 023 (MelroLor.Launcher) and 022 call.
using System;
using System.Collections.Generic;

namespace Sage.Data.Exchange.Model
{
    public enum AdapterJobType { DataSync, Backup, FileUpload }

    public enum ScheduledTaskStatus { Running, Succeeded, Failed }

    /// <summary>How a job's last run went: running, or ended at a time (with the error when it failed).</summary>
    public class PersistentScheduledTaskState
    {
        public ScheduledTaskStatus Status { get; set; }
        public DateTime Time { get; set; }
        public string Message { get; set; }
    }

    /// <summary>The last run of one kind of job for one dataset.</summary>
    public class JobStatus
    {
        public AdapterJobType JobType { get; set; }
        public string Dataset { get; set; }
        public PersistentScheduledTaskState JobState { get; set; }
    }

    /// <summary>What the engine keeps about an adapter's jobs, in the order they ran.</summary>
    public class AdapterState
    {
        public string AppAdapter { get; set; }
        public List<JobStatus> JobStatuses { get; set; } = new List<JobStatus>();
    }

    /// <summary>One backup of a dataset, as the backup connectivity adapter holds it.</summary>
    public class BackupStatus
    {
        public string Dataset { get; set; }
        public DateTime Date { get; set; }
        public bool Succeeded { get; set; }
        public List<string> Files { get; set; } = new List<string>();
        public string NotificationText { get; set; }
    }
}
