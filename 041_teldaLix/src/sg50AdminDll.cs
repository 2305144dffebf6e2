/*
 * Declares the plain data types shared with the admin client. Value structs cover memory, call
 * statistics, users, settings, companies, backups and check-data results, and enums cover events,
 * client types, call results, service states, columns, filters and notifications. Several structs
 * have a Write method that dumps their fields to a StreamWriter one value per line between Begin
 * and End marker lines. Many enums add alias names that reuse the number of an existing member, so
 * either spelling converts to and from the same value.
 */
using System;
using System.Linq;
using System.IO;

namespace teldaLix
{
    //======================================================================
    // 
    //  Start of classes used by AdminClient class (main class implementing
    //  the communications with the Data Service)
    //
    //======================================================================
    public struct MemUsage
    {
        public UInt32 m_WorkingSetSize;
        public UInt32 m_PrivateUsage;
        /// <summary>
        /// Writes four lines. Working set 1024 and private usage 2048 give "Begin - MemUsage",
        /// "1024", "2048" and "End - MemUsage".
        /// </summary>
        public void Write(StreamWriter stream)
        {
            stream.WriteLine("Begin - MemUsage");
            stream.WriteLine(m_WorkingSetSize.ToString());
            stream.WriteLine(m_PrivateUsage.ToString());
            stream.WriteLine("End - MemUsage");
        }
    }

    public struct ProxySettings
    {
        public bool UseProxy;
        public string ProxyAddress;
        public string Domain;
        public string UserName;
        public string Password;
    }

    public struct ServiceCallStat
    {
        public UInt32 m_RequestType;
        public Int64 m_CallCount;
        /// <summary>
        /// Same four-line layout as MemUsage: marker, request type, call count, end marker.
        /// </summary>
        public void Write(StreamWriter stream)
        {
            stream.WriteLine("Begin - ServiceCallStat");
            stream.WriteLine(m_RequestType.ToString());
            stream.WriteLine(m_CallCount.ToString());
            stream.WriteLine("End - ServiceCallStat");
        }
    }

    /// <summary>
    /// ControlClient fills Client with the connected IP and sets DataVersion to an empty string.
    /// </summary>
    public struct User
    {
        public UInt32 Id;
        public string UserName;
        public string Client;
        public string LoginTime;
        public string CompanyName;
        public string DataVersion;
    }

    public struct Settings
    {
        public bool DailyBackupEnabled;
        public string DailyBackupTime;
        public bool RegularBackupEnabled;
        public UInt32 RegularBackupIntervalHours;
        public string RegularBackupStartingAt;
        public UInt32 DeleteBackupsOlderThanDays;
        public UInt32 DeleteCheckDataOlderThanDays;
        public char BackupDrive;
        public UInt32 SpaceLimitGB;
        public bool LimitReached;
        public string MainBackupLocation;
        public string BackupLocationSubfolder;
        public bool IsEmailNotificationEnabled; // Read Only
        public OfficeLicenseEntitlement OfficeLicenseEntitlement; // Read Only
    }

    public struct Company
    {
        public UInt32 Id;
        public string Path;
        public bool BackupEnabled;
        public string CompanyName;
        public string DataVersion;
        public bool OverDriveEnabled;
        public bool IsOneDriveBackupEnabled;
        public int PriorityLevel;
    }

    public enum EventScope
    {
        Unknown = 0,
        DataService = 1
    }

    /// <summary>
    /// Unknown is 0, so a default EventType reads as Unknown. The named errors and warnings run
    /// from 1 to 9.
    /// </summary>
    public enum EventType
    {
        Unknown = 0,
        AccessError = 1,
        ConnectionError = 2,
        AccountsLogonError = 3,
        MustStopSyncError = 4,
        GeneralError = 5,
        StatementsAndLettersWarning = 6,
        PrintEmailQuickPrintWarning = 7,
        BankCloudTokenError = 8,
        BankCloudUnauthorised = 9
    }

    public enum EventState
    {
        Unknown = 0,
        Set = 1,
        Reset = 2
    }

    public enum EventZone
    {
        Unknown = 0,
        MsOffice = 1,
        Customer_Ledger = 2,
        Invoice_Ledger = 3,
        Purchase_Ledger = 4,
        BankCloud = 5
    }

    /// <summary>
    /// Values run from 0 to 11 with Unknown at -1, so default(ClientType) is Accounts, not Unknown.
    /// ClientTypeHelper.ToString names 0 to 8 and 10, and returns "Unknown" for 9, 11 and -1.
    /// </summary>
    public enum ClientType
    {
        Accounts = 0,
        DriveNotifications = 1,
        NetDiagTool = 2,        
        SDO = 3,
        BackupManager = 4,
        BackupStandalone = 5,
        RestoreStandalone = 6,
        CheckDataStandalone = 7,
        UnitTests = 8,
        MelroLor = 9,
        BackgroundBO = 10,
        ClientType_Admin = 11,
        /// <summary>
        /// File, below, shares the value 4 with BackupManager. Parsing "File" yields 4, and
        /// Enum.ToString on 4 may print either name.
        /// </summary>
        Unknown = -1,
        // Other spellings used by consumers
        File = BackupManager
    }

    /// <summary>
    /// The enum is used as bits of a UInt32 word. FDS_WinFirewallRuleGood is bit 0, so a flags word
    /// of 5 has it set and a word of 4 does not.
    /// </summary>
    public enum Flags_DataService    // UInt32
    {
        FDS_WinFirewallRuleGood = 1
    }

    public struct DataServiceRegSettings
    {
        public bool m_DataServiceLoggingEnabled;
        public bool m_LogErrors;
        public bool m_LogWarnings;
        public bool m_LogInformation;
        public bool m_LogVerbose;
        public bool m_LogGeneral;
        public bool m_LogCloud;
        public bool m_LogHttpRequest;
        public bool m_LogVerbQueue;
        public bool m_LogBackgroundTasks;
        public bool m_LogFileIO;
        public bool m_DisableLogFileTruncation;
        public bool m_ControlServiceLoggingEnabled;
        public bool m_DisableUdp;
        public bool m_DisableTrafficEncryption;
        public bool m_RequestTimeoutEnabled;
        /// <summary>
        /// Written as a plain integer, for example "RequestTimeoutMs 30000".
        /// </summary>
        public int m_RequestTimeoutMs;
        public bool m_DisableCrashDumps;
        public bool m_DisableClientNotifications;
        public bool m_EnableBackupLogging;
        public bool m_EnableRestoreLogging;
        public bool m_RetainSnapshots;

        /// <summary>
        /// Unlike the other Write methods, each line pairs a name with its value, separated by one
        /// space. Booleans print as True or False, so UDP left enabled writes "DisableUdp False".
        /// </summary>
        public void Write(StreamWriter stream)
        {
            stream.WriteLine("Begin - DataServiceRegSettings");
            stream.WriteLine("DataServiceLoggingEnabled " + m_DataServiceLoggingEnabled.ToString());
            stream.WriteLine("LogErrors " + m_LogErrors.ToString());
            stream.WriteLine("LogWarnings " + m_LogWarnings.ToString());
            stream.WriteLine("LogInformation " + m_LogInformation.ToString());
            stream.WriteLine("LogVerbose " + m_LogVerbose.ToString());
            stream.WriteLine("LogGeneral " + m_LogGeneral.ToString());
            stream.WriteLine("LogCloud " + m_LogCloud.ToString());
            stream.WriteLine("LogHttpRequest " + m_LogHttpRequest.ToString());
            stream.WriteLine("LogVerbQueue " + m_LogVerbQueue.ToString());
            stream.WriteLine("LogBackgroundTasks " + m_LogBackgroundTasks.ToString());
            stream.WriteLine("LogFileIO " + m_LogFileIO.ToString());
            stream.WriteLine("DisableLogFileTruncation " + m_DisableLogFileTruncation.ToString());
            stream.WriteLine("ControlServiceLoggingEnabled " + m_ControlServiceLoggingEnabled.ToString());
            stream.WriteLine("DisableUdp " + m_DisableUdp.ToString());
            stream.WriteLine("DisableTrafficEncryption " + m_DisableTrafficEncryption.ToString());
            stream.WriteLine("RequestTimeoutEnabled " + m_RequestTimeoutEnabled.ToString());
            stream.WriteLine("RequestTimeoutMs " + m_RequestTimeoutMs.ToString());
            stream.WriteLine("DisableCrashDumps " + m_DisableCrashDumps.ToString());
            stream.WriteLine("DisableClientNotifications " + m_DisableClientNotifications.ToString());
            stream.WriteLine("EnableBackupLogging " + m_EnableBackupLogging.ToString());
            stream.WriteLine("EnableRestoreLogging " + m_EnableRestoreLogging.ToString());
            stream.WriteLine("RetainSnapshots " + m_RetainSnapshots.ToString());
            stream.WriteLine("End - DataServiceRegSettings");
        }
    }

    public struct ServerThread
    {
        public UInt32 m_dwThreadId;
        public string m_Description;
        public bool m_wasStarted;
        public UInt32 m_LastShutdownCheckSecs;
        /// <summary>
        /// Six lines: marker, thread id, description, started flag as True or False, last shutdown
        /// check seconds, end marker.
        /// </summary>
        public void Write(StreamWriter stream)
        {
            stream.WriteLine("Begin - ServerThread");
            stream.WriteLine(m_dwThreadId.ToString());
            stream.WriteLine(m_Description);
            stream.WriteLine(m_wasStarted.ToString());
            stream.WriteLine(m_LastShutdownCheckSecs.ToString());
            stream.WriteLine("End - ServerThread");
        }
    }

    public struct DataServiceConnection
    {
        public UInt32 m_Id;
        public string m_Ip;
        public UInt32 m_ConnectedSecs;
        public string m_User;
        public string m_Dataset;
        public string m_Type;
        /// <summary>
        /// A null string field writes an empty line, so the record always spans eight lines.
        /// </summary>
        public void Write(StreamWriter stream)
        {
            stream.WriteLine("Begin - DataServiceConnection");
            stream.WriteLine(m_Id.ToString());
            stream.WriteLine(m_Ip);
            stream.WriteLine(m_ConnectedSecs.ToString());
            stream.WriteLine(m_User);
            stream.WriteLine(m_Dataset);
            stream.WriteLine(m_Type);
            stream.WriteLine("End - DataServiceConnection");
        }
    }

    public struct CompanyEx
    {
        public Int32 m_Id;
        public string m_Path;
        public bool m_fBackupExclusion;
        public string m_Company;
        public Int32 m_DataMode;
        public bool m_fCloudEnabled;
        public string m_CloudClientId;
        public Int32 m_SyncSettings;
        public Int32 m_PriorityLevel;
        public string m_LastCloudActivityTime;
        public string m_DataSyncState;
        public string m_FileSyncState;
        public string m_VerbSyncState;
        public bool m_fInitialCloudTransferComplete;
        public Int32 m_fLockDown;
        public Int32 m_OpInProgress;
        public Int32 m_DataMajorVersion;
        public Int32 m_ChangesetsNotComplete;
        public Int32 m_ChangesetsNotUploaded;
        public Int32 m_ChangesetsNotCommitted;
        public bool m_HasLock;
        public string m_LastClashOwner;
        /// <summary>
        /// Writes 24 lines: the two markers around the 22 fields in declaration order. Booleans
        /// print as True or False.
        /// </summary>
        public void Write(StreamWriter stream)
        {
            stream.WriteLine("Begin - CompanyEx");
            stream.WriteLine(m_Id.ToString());
            stream.WriteLine(m_Path);
            stream.WriteLine(m_fBackupExclusion.ToString());
            stream.WriteLine(m_Company);
            stream.WriteLine(m_DataMode.ToString());
            stream.WriteLine(m_fCloudEnabled.ToString());
            stream.WriteLine(m_CloudClientId);
            stream.WriteLine(m_SyncSettings.ToString());
            stream.WriteLine(m_PriorityLevel.ToString());
            stream.WriteLine(m_LastCloudActivityTime);
            stream.WriteLine(m_DataSyncState);
            stream.WriteLine(m_FileSyncState);
            stream.WriteLine(m_VerbSyncState);
            stream.WriteLine(m_fInitialCloudTransferComplete.ToString());
            stream.WriteLine(m_fLockDown.ToString());
            stream.WriteLine(m_OpInProgress.ToString());
            stream.WriteLine(m_DataMajorVersion.ToString());
            stream.WriteLine(m_ChangesetsNotComplete.ToString());
            stream.WriteLine(m_ChangesetsNotUploaded.ToString());
            stream.WriteLine(m_ChangesetsNotCommitted.ToString());
            stream.WriteLine(m_HasLock.ToString());
            stream.WriteLine(m_LastClashOwner);
            stream.WriteLine("End - CompanyEx");
        }
    }

    public struct FileSession
    {
        public Int32 m_ConnectionId;
        public string m_Host;
        public string m_File;
        public bool m_fWritable;
        public void Write(StreamWriter stream)
        {
            // Six lines: marker, connection id, host, file, writable flag, end marker.
            stream.WriteLine("Begin - FileSession");
            stream.WriteLine(m_ConnectionId.ToString());
            stream.WriteLine(m_Host);
            stream.WriteLine(m_File);
            stream.WriteLine(m_fWritable.ToString());
            stream.WriteLine("End - FileSession");
        }
    }

    public struct Backup
    {
        public UInt32 Id;
        public UInt32 CompanyId;
        public string CompanyName;
        public string Time;
        public string BackupPath;
        public BackupState BackupStatus;
        public Int64 SizeBytes;
        public string DataVersion;
        public OneDriveBackupStatus OneDriveBackupStatus;
    }

    public struct CheckDataResult
    {
        public UInt32 Id;
        public UInt32 CompanyId;
        public string CompanyName;
        public string Time;
        public UInt32 Errors;
        public UInt32 Warnings;
        public UInt32 Comments;
        public string DataVersion;
        public UInt32 SplitCount;
    }

    public enum AuthScheme {
        AuthScheme_None = 0,
        AuthScheme_ManagerUserRequired = 1,     // Windows login which is member of Manager User group
        AuthScheme_WinLogonRequired = 2         // Windows login which is member of local of domain user group
    }
    //======================================================================
    // 
    //  End of classes used by AdminClient class
    //
    //======================================================================


    public enum ServiceCallResult
    {
        /// <summary>
        /// Unsupported is 0, so a default ServiceCallResult is not a success. Success is 1, the
        /// number ControlClient compares its native results with. NoError, RESULT_SUCCESS and
        /// SCR_Success below all equal 1, so each compares equal to Success.
        /// </summary>
        Unsupported = 0,
        Success = 1,
        ConnectionError = 2,
        AccessDenied = 3,
        DatabaseError = 4,
        NotConnected = 5,
        NotFound = 6,
        SettingsError = 7,
        ServiceError = 8,
        /// <summary>
        /// ControlClient's starting result for every call. It is returned when no library matches
        /// the stored version.
        /// </summary>
        UnknownVersion = 9,
        DriveError = 10,
        SCR_SageDriveDeleteFailure = 11,
        SCR_SageDriveConnectionError = 12,
        SCR_WCFError = 13,
        SCR_NotSupportedError = 14,
        SCR_EDtwCloseError = 15,
        SCR_SqlScriptsFailure = 16,
        SCR_SageDriveCloudClientDeleteFailure = 17,
        // Other spellings used by consumers
        NoError = Success,
        RESULT_SUCCESS = Success,
        SCR_Success = Success
    };

    public enum ServiceStatus
    {
        /// <summary>
        /// GetDataServiceStatus casts the native uint straight to this enum, and yields 0, Unknown,
        /// when no library was called.
        /// </summary>
        Unknown = 0,
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    };

    public enum BackupState
    {
        NoCheckDataResult = 0,
        CheckDataNotRun = 1,
        RunWithErrors = 2,
        RunWithWarnings = 3,
        RunWithComments = 4,
        RunNoErrorsWarningsOrcomments = 5,
        CorruptDataIntegrityCheckFailed = 6
    };

    public enum ColumnName
    {
        /// <summary>
        /// Numbers 0 to 24 run in sequence across the groups below. The three aliases at the end
        /// reuse 2, 13 and 19.
        /// </summary>
        Id = 0,
        CompanyName = 1,
        DateAndTime = 2,
        BackupPath = 3,
        Size = 4,
        Errors = 5,
        Warnings = 6,
        Comments = 7,

        // Users
        User = 8,
        PcName = 9,
        LoginTime = 10,

        // Company
        BackupEnabled = 11,
        Path = 12,
        CompanyId = 13,
        DataMode = 14,

        // Snapshot
        SnapshotId = 15,

        // Connections
        ConnectionType = 16,

        // Company,CheckDataResult,Backup
        DataVersion = 17,

        // CheckDataResult
        SplitCount = 18,

        // Backups
        OneDriveBackupStatus = 19,

        // Offsite Licenses
        BackupSource = 20,
        EmailAddress = 21,

        // Users, Company, Backups
        ClientType = 22,
        DataPriorityLevel = 23,
        Backup_SourcePath = 24,

        // Other spellings used by consumers
        Date = DateAndTime,
        CN_CompanyId = CompanyId,
        BackupItem_ExtraInfo = OneDriveBackupStatus
    };

    public enum FilterOperator
    {
        /// <summary>
        /// FO_Equal, NotEqualTo, Minor and GreaterEqual alias 0, 1, 3 and 4, so Minor means
        /// LessThan.
        /// </summary>
        Equal = 0,
        NotEqual = 1,
        GreaterThan = 2,
        LessThan = 3,
        GreaterOrEqualThan = 4,
        LessOrEqualTo = 5,
        Contains = 6,
        MachesAnySmallest = 7,

        // Other spellings used by consumers
        FO_Equal = Equal,
        NotEqualTo = NotEqual,
        Minor = LessThan,
        GreaterEqual = GreaterOrEqualThan
    };

    public struct FilterCriterion
    {
        public ColumnName Column;
        public FilterOperator Operator;
        /// <summary>
        /// A string whatever the column's type, so numbers and dates travel as text.
        /// </summary>
        public string Value;
    };

    public struct SortCriterion
    {
        public ColumnName Column;
        public bool Descending;
    };

    public enum DataServiceDiagResult    // sg50SettingsNS::DataServiceDiagResult in c++
    {
        /// <summary>
        /// Success is 0 here but 1 in ServiceCallResult, so raw numbers from the two enums cannot
        /// be compared with each other.
        /// </summary>
        Success = 0,
        UnableToConnect = 1
    };

    public enum UdpClass
    {
        /// <summary>
        /// DiscoveryMessage.param is typed as this enum. The SERVER and SPAWNER aliases below equal
        /// 1 and 2.
        /// </summary>
        Udp_App_DataService = 1,
        Udp_App_Accounts = 2,
        // Other spellings used by consumers
        UDP_CLASS_SERVER = Udp_App_DataService,
        UDP_CLASS_SPAWNER = Udp_App_Accounts
    }

    public enum UdpMessage
    {
        /// <summary>
        /// The only named value for DiscoveryMessage.messageType. Any other number stays an unnamed
        /// UdpMessage value.
        /// </summary>
        Udp_Announce = 1
    }

    public struct BackupFileTypes
    {
        /// <summary>
        /// Eight independent switches, all false in a default instance.
        /// </summary>
        public bool AccountsDataEnabled;
        public bool ReportsEnabled;
        public bool LayoutsEnabled;
        public bool AttachmentsEnabled;
        public bool ImagesEnabled;
        public bool ArchivesEnabled;
        public bool TmailDatabaseEnabled;
        public bool HmrcSubmissionsEnabled;
    }

    public struct EmailNotification
    {
        public UInt32 Id;
        public string Email;
    }

    public enum BackupRestoreNotification
    {
        BeginRestoreNotification = 0,
        BeginBackupNotification = 1,
        EndRestoreNotification = 2,
        EndBackupNotification = 3,
        RegisterBackupRestoreNotifications = 4,
        UnRegisterBackupRestoreNotifications = 5,
        PreBackupNotification = 6,          // Issued when calling start backup but before any actual work has started
                                            // In BackupManager this is called when Run has been clicked AND BEFORE the 
                                            // auto update check is done. So this allowes the partner to close AOP safely before this
        PostRestoreNotification = 7,         // Issued when call end restore but before any actual work has started. This gives the partner
                                             // a change to restart AAA when restore chosen from AAA backup and restore tab
        JobTimedOut = 8
    }

    public enum OfficeLicenseEntitlement
    {
        /// <summary>
        /// Perpetual is 0, so it is what a default Settings.OfficeLicenseEntitlement holds.
        /// </summary>
        Perpetual = 0,
        Subscription = 1,
        SubscriptionWithOffice = 2
    }

    public enum OneDriveBackupStatus
    {
        /// <summary>
        /// NotApplicable is 0, so it is what a default Backup.OneDriveBackupStatus holds.
        /// </summary>
        NotApplicable = 0,
        Pending = 1,
        Uploaded = 2,
        FailedUpload = 3
    }
}
