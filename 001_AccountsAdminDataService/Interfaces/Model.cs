using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using teldaLix;

namespace AccountsAdminDataService.Model
{
    /// <summary>
    /// A service call's outcome as the admin program shows it. The first values mirror
    /// teldaLix.ServiceCallResult, because results are converted by number.
    /// </summary>
    public enum ServiceResultMessageEnum
    {
        /// <summary>
        /// Renumbering any value below 100 breaks the conversion by number from ServiceCallResult.
        /// </summary>
        [Description("The data service does not support this request.")] Unsupported = 0,
        [Description("Done.")] ResultSuccess = 1,
        [Description("Could not connect to the data service.")] ConnectionError = 2,
        [Description("Access denied: you need administrator rights on the data service.")] AccessDenied = 3,
        [Description("The data service reported a database error.")] DatabaseError = 4,
        [Description("Not connected to the data service.")] NotConnected = 5,
        [Description("The item was not found.")] NotFound = 6,
        [Description("The data service could not read or save its settings.")] SettingsError = 7,
        [Description("The data service reported an error.")] ServiceError = 8,
        [Description("The data service version is not known.")] UnknownVersion = 9,
        [Description("The data service reported a drive error.")] DriveError = 10,
        /// <summary>
        /// Values from 100 up have no counterpart in ServiceCallResult.
        /// </summary>
        [Description("The data service did not answer in time.")] OperationTimeout = 100,
        [Description("The data service client library was not found.")] SecurityDllNotFound = 101,
        [Description("The data service reported an unexpected error.")] OtherDataServiceError = 102,
        [Description("Done, with information.")] SuccessWithInformation = 103,
        [Description("The request failed.")] Error = 104
    }

    /// <summary>The data service's Windows-service state; mirrors teldaLix.ServiceStatus by number.</summary>
    public enum ServiceStatusEnum
    {
        /// <summary>
        /// Renumbering breaks the conversion by number from teldaLix.ServiceStatus.
        /// </summary>
        Unknown = 0,
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public enum StatusEnum
    {
        CheckOk,
        Disabled,
        Information,
        UserAction,
        Warning
    }

    /// <summary>
    /// This class keeps the default Equals, so change tracking compares it by reference.
    /// </summary>
    public class StatusInfo
    {
        public StatusEnum Status { get; set; }
        public string Tooltip { get; set; }
    }

    /// <summary>Change tracking of a model item: CleanAll marks its current values as unchanged.</summary>
    public abstract class ModelItemBase
    {
        private object[] _clean;

        /// <summary>
        /// IsDirty itself reads Values, so including it would recurse without end. Indexers are
        /// left out because GetValue needs index arguments for them.
        /// </summary>
        private IEnumerable<PropertyInfo> Values =>
            GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.Name != nameof(IsDirty));

        public void CleanAll()
        {
            // Boxed values and strings later compare by value through Equals. Lists and StatusInfo
            // compare by reference, so changing one in place leaves IsDirty false; only assigning
            // another instance marks the item dirty.
            _clean = Values.Select(p => p.GetValue(this)).ToArray();
        }

        /// <summary>True when a value differs from the one CleanAll saw (always true before CleanAll).</summary>
        public bool IsDirty =>
            _clean == null || !Values.Select(p => p.GetValue(this)).SequenceEqual(_clean);
    }

    public class Settings : ModelItemBase
    {
        public bool IsRegularBackupEnabled { get; set; }
        public bool IsDailyBackupEnabled { get; set; }
        public string DailyBackupAt { get; set; }
        public int BackupInterval { get; set; }
        public uint DeleteBackupsOlderThanDays { get; set; }
        public uint DeleteCheckDataOlderThanDays { get; set; }
        public string RegularBackupStartingAt { get; set; }
        public uint DiskSpaceLimit { get; set; }
        public string BackupDrive { get; set; }
        public bool IsUnderDiskSpaceLimit { get; set; }
        public string MainBackupLocation { get; set; }
        public string BackupLocationSubfolder { get; set; }
        public bool IsEmailNotificationsEnabled { get; set; }
        public OfficeLicenseEntitlement OfficeLicenseEntitlementEnum { get; set; }
        public bool AccountsDataEnabled { get; set; }
        public bool ReportsEnabled { get; set; }
        public bool LayoutsEnabled { get; set; }
        public bool AttachmentsEnabled { get; set; }
        public bool ImagesEnabled { get; set; }
        public bool ArchivesEnabled { get; set; }
        public bool TmailDatabaseEnabled { get; set; }
        public bool HmrcSubmissionsEnabled { get; set; }
        /// <summary>
        /// Adding to or removing from this list in place does not make the settings dirty; only
        /// assigning a new list does.
        /// </summary>
        public List<string> AvailableBackupLocations { get; set; }
    }

    public class ProxySettings : ModelItemBase
    {
        public bool UseProxy { get; set; }
        public string Address { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
    }

    public class CompanyItem : ModelItemBase
    {
        public uint Id { get; set; }
        public string Path { get; set; }
        public bool IsSelected { get; set; }
        public string CompanyName { get; set; }
        public string DataVersion { get; set; }
        public bool OverdriveEnabled { get; set; }
        public bool IsBackupToOneDrive { get; set; }
    }

    public class BackupItem : ModelItemBase
    {
        public uint Id { get; set; }
        public string CompanyName { get; set; }
        public string BackupPath { get; set; }
        public long FileSize { get; set; }
        /// <summary>
        /// Changing Tooltip or Status inside this object does not make the item dirty; only a
        /// different StatusInfo instance does.
        /// </summary>
        public StatusInfo Status { get; set; }
        public string DataVersion { get; set; }
        public OneDriveBackupStatus OneDrivebackupStatus { get; set; }
        public DateTime Time { get; set; }
    }

    public class CheckDataItem : ModelItemBase
    {
        public uint Id { get; set; }
        public int Comments { get; set; }
        public int Errors { get; set; }
        public int Warnings { get; set; }
        public int SplitCount { get; set; }
        public string CompanyName { get; set; }
        public string DataVersion { get; set; }
        public DateTime Time { get; set; }
        public StatusInfo Status { get; set; }
    }

    public class UserItem : ModelItemBase
    {
        public uint Id { get; set; }
        public string UserName { get; set; }
        public string Client { get; set; }
        public string CompanyName { get; set; }
        public string DataVersion { get; set; }
        public DateTime LoginTime { get; set; }
    }

    public class EmailNotificationItem : ModelItemBase
    {
        public uint Id { get; set; }
        public string EmailAddress { get; set; }
    }

    /// <summary>One status row of a company's overview.</summary>
    public class OverviewItem
    {
        public string Title { get; set; }
        public StatusEnum Status { get; set; }
        public string Info { get; set; }
    }

    public class CompanyOverviewItem
    {
        public string Title { get; set; }
        public IEnumerable<OverviewItem> Items { get; set; }
    }

    public static class HelperUtils
    {
        /// <summary>Joins a server (Windows) path and a subfolder with one backslash; no subfolder gives the path.</summary>
        public static string CombinePaths(string path, string subfolder)
        {
            // A null or empty subfolder returns path unchanged, even when path is null.
            if (string.IsNullOrEmpty(subfolder)) return path;
            // All trailing backslashes on path and all leading ones on subfolder are dropped. For
            // example, "D:\Backups\\" and "\Co1" give "D:\Backups\Co1", and a null path with "Co1"
            // gives "\Co1".
            return (path ?? string.Empty).TrimEnd('\\') + "\\" + subfolder.TrimStart('\\');
        }
    }
}
