/*
 * Wraps a native administration library, declared here against four DLL files, in one managed
 * class that turns each native integer result into a ServiceCallResult. A connect call records a
 * major version in _majorVersion. Connection checks, disconnect, proxy and licence calls dispatch
 * on that version, while the query, settings, backup, file and diagnostic calls go straight to the
 * v24 imports. Data comes back through callbacks: a getter clears a member buffer, passes a
 * function pointer for a delegate held in a field, lets the native call invoke it once per row,
 * then hands the buffer or field to the caller. Sort, filter, id and email lists are built through
 * native calls around each request, and _lock serialises every wrapper that builds one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace teldaLix
{
    /// <summary>
    /// The native entry points are static and take no instance handle; only the connection id
    /// passed to SelectConnection tells calls apart. Dispose does nothing, so callers must call
    /// Disconnect and UnregisterBackupRestoreNotifications themselves.
    /// </summary>
    public class AdminClient : IDisposable
    {
        #region DLL Functions
        /// <summary>
        /// Imports for version 21. Only the proxy, connect-raw, disconnect, select, unload and
        /// is-connected entries are declared for this DLL, so a wrapper that does not dispatch on
        /// _majorVersion has no version 21 path. P/Invoke loads each DLL the first time one of its
        /// imports is called, so a missing file fails only when a wrapper reaches that file's
        /// entry.
        /// </summary>
        [DllImport("sg50AdminDll.dll", EntryPoint = "ADMSetProxy")]
        private static extern int ADMSetProxy_v21(
            bool fUseProxy,
            IntPtr proxyAddress,
            IntPtr domain,
            IntPtr username,
            IntPtr password);

        /// <summary>
        /// Takes a raw function pointer to GetProxySettingsDelegate. GetProxySettings passes the
        /// same pointer to whichever version's import matches _majorVersion.
        /// </summary>
        [DllImport("sg50AdminDll.dll", EntryPoint = "AdminGetProxySettings")]
        private static extern int AdminGetProxySettings_v21(IntPtr callback);

        /// <summary>
        /// Version 21 and 22 connect-raw entries take the host and an application name as ANSI
        /// pointers, which Connect_Raw allocates and frees around the call.
        /// </summary>
        [DllImport("sg50AdminDll.dll", EntryPoint = "AdminConnect_Raw")]
        private static extern int AdminConnect_Raw_v21(
            IntPtr host,
            IntPtr appName);

        [DllImport("sg50AdminDll.dll", EntryPoint = "AdminDisconnect")]
        private static extern void AdminDisconnect_v21();

        /// <summary>
        /// Receives _dataServiceConnectionId from SelectConnection, which calls it before the
        /// dispatching wrappers make their own native call.
        /// </summary>
        [DllImport("sg50AdminDll.dll", EntryPoint = "SelectConnection")]
        private static extern void SelectConnection_v21(int id);

        [DllImport("sg50AdminDll.dll", EntryPoint = "UnloadConnection")]
        private static extern void UnloadConnection_v21(int id);

        [DllImport("sg50AdminDll.dll", EntryPoint = "AdminIsConnected")]
        private static extern bool AdminIsConnected_v21();

        /// <summary>
        /// Imports for version 22. Only IsConnected, Disconnect, Connect_Raw, SelectConnection and
        /// the two proxy wrappers reach this DLL, because every other wrapper calls v24 directly.
        /// </summary>
        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminIsConnected")]
        private static extern bool AdminIsConnected_v22();

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminSilenceUi")]
        private static extern void AdminSilenceUi_v22();

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminConnect")]
        private static extern int AdminConnect_v22(
            IntPtr host,
            IntPtr appName);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminConnect_Raw")]
        private static extern int AdminConnect_Raw_v22(
            IntPtr host,
            IntPtr appName);
     
        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminDisconnect")]
        private static extern void AdminDisconnect_v22();

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminQueryData")]
        private static extern int AdminQueryData_v22(
            IntPtr callback,
            IntPtr type,
            UInt32 startId,
            UInt32 count,
            ref UInt32 totalCount);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminClearSortCriteria")]
        private static extern int AdminClearSortCriteria_v22();

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminClearFilterCriteria")]
        private static extern int AdminClearFilterCriteria_v22();

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminAddSortCriterion")]
        private static extern int AdminAddSortCriterion_v22(UInt32 column, bool descending);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminAddFilterCriterion")]
        private static extern int AdminAddFilterCriterion_v22(UInt32 column, UInt32 op, IntPtr value);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminFlushBackupEnabled")]
        private static extern int AdminFlushBackupEnabled_v22();

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminGetSettings")]
        private static extern int AdminGetSettings_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminSetSettings")]
        private static extern int AdminSetSettings_v22(
            bool dailyBackupEnabled,
            IntPtr dailyBackupTime,
            bool regularBackupEnabled,
            int regularBackupIntervalHours,
            IntPtr dailyBackupStartingAt,
            int deleteBackupsOlderThanDays,
            int deleteCheckDataOlderThanDays,
            char backupDrive,
            int spaceLimitGB);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminSetConnectionClosedCallback")]
        private static extern void AdminSetConnectionClosedCallback_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminDeleteDataFlush")]
        private static extern int AdminDeleteDataFlush_v22(IntPtr type, bool idsSelected);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminAddId")]
        private static extern void AdminAddId_v22(UInt32 id, bool flag);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminClearIds")]
        private static extern void AdminClearIds_v22();

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminGetCount")]
        private static extern int AdminGetCount_v22(IntPtr type, ref UInt32 count);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminGetBackupTypeSettings")]
        private static extern int AdminGetBackupTypeSettings_v22(
            ref bool accountsDataEnabled,
            ref bool reportsEnabled,
            ref bool layoutsEnabled,
            ref bool attachmentsEnabled,
            ref bool imaginesEnabled,
            ref bool archivesEnabled,
            ref bool tmailDatabaseEnabled,
            ref bool hmrcSubmissionsEnabled);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminSetBackupTypeSettings")]
        private static extern int AdminSetBackupTypeSettings_v22(
            bool accountsDataEnabled,
            bool reportsEnabled,
            bool layoutsEnabled,
            bool attachmentsEnabled,
            bool imaginesEnabled,
            bool archivesEnabled,
            bool tmailDatabaseEnabled,
            bool hmrcSubmissionsEnabled);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminGetTotalBackupBytes")]
        private static extern int AdminGetTotalBackupBytes_v22(ref long bytes);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminGetServerDrives")]
        private static extern int AdminGetServerDrives_v22(
            IntPtr driveBuffer,
            Int32 length);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminRegisterBackupRestoreNotifications")]
        private static extern int AdminRegisterBackupRestoreNotifications_v22(
            IntPtr pCallback,
            ref UInt32 observerId);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminUnregisterBackupRestoreNotifications")]
        private static extern int AdminUnregisterBackupRestoreNotifications_v22(
            UInt32 observerId);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "ADMSetProxy")]
        private static extern int ADMSetProxy_v22(
            bool fUseProxy,
            IntPtr proxyAddress,
            IntPtr domain,
            IntPtr username,
            IntPtr password);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AdminGetProxySettings")]
        private static extern int AdminGetProxySettings_v22(IntPtr callback);

        /// <summary>
        /// Public, unlike most imports, so code outside the class can call it directly without
        /// going through the version switch in SelectConnection.
        /// </summary>
        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "SelectConnection")]
        public static extern void SelectConnection_v22(int id);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "UnloadConnection")]
        private static extern void UnloadConnection_v22(int id);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "GetDataServiceRegSettings")]
        private static extern int GetDataServiceRegSettings_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "SetDataServiceRegSettings")]
        private static extern int SetDataServiceRegSettings_v22(
            bool dataServiceLoggingEnabled,
            bool logErrors,
            bool logWarnings,
            bool logInformation,
            bool logVerbose,
            bool logGeneral,
            bool logCloud,
            bool logHttpRequest,
            bool logVerbQueue,
            bool logBackgroundTasks,
            bool logFileIO,
            bool disableLogFileTruncation,
            bool controlServiceLoggingEnabled,
            bool disableUdp,
            bool disableTrafficEncryption,
            bool requestTimeoutEnabled,
            int requestTimeoutMs,
            bool disableCrashDumps,
            bool disableClientNotifications,
            bool enableBackupLogging,
            bool enableRestoreLogging,
            bool retainSnapshots);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "DownloadServerFile")]
        private static extern int DownloadServerFile_v22(
            IntPtr pServerPath,
            IntPtr pLocalPath);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "UploadServerFile")]
        private static extern int UploadServerFile_v22(
            IntPtr pLocalPath,
            IntPtr pServerPath);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "GetServerThreadStatus")]
        private static extern int GetServerThreadStatus_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "GetDataServiceConnections")]
        private static extern int GetDataServiceConnections_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "GetCompaniesExList")]
        private static extern int GetCompaniesExList_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "QueryFileSessions")]
        private static extern int QueryFileSessions_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "GetMemoryUsage")]
        private static extern int GetMemoryUsage_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "GetServiceCallCount")]
        private static extern int GetServiceCallCount_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "GetRequestName")]
        private static extern bool GetRequestName_v22(
            IntPtr callback,
            UInt32 requestType);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "FlushDns")]
        public static extern bool FlushDns_v22();

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "QueryDataServiceInfo")]
        private static extern bool QueryDataServiceInfo_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "AuthenticateCredentials")]
        private static extern int AuthenticateCredentials_v22(
            int authScheme,
            IntPtr user,
            IntPtr password,
            IntPtr domain);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "QueryCrashDumps")]
        private static extern int QueryCrashDumps_v22(IntPtr callback);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "SetAppType")]
        public static extern void SetAppType_v22(int connectionType);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "GetCloudDatasetId")]
        private static extern int GetCloudDatasetId_v22(
            IntPtr callback,
            IntPtr dataPath,
            bool checkConfig);

        /// <summary>
        /// The version 22 delete entries take an extra knownHost pointer that the version 23 and 24
        /// forms do not have.
        /// </summary>
        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "DeleteDatasetFromSageDrive")]
        private static extern int DeleteDatasetFromSageDrive_v22_Q2(
            IntPtr dataPath,
            IntPtr knownHost);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "DeleteCollaborateFolder")]
        private static extern int DeleteCollaborateFolder_v22_Q2(
            IntPtr dataPath,
            bool checkConfig,
            IntPtr knownHost);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "DeleteDatasetFromSageDriveFolder")]
        private static extern int DeleteDatasetFromSageDriveFolder_V22_Q2(
            IntPtr dataPath,
            IntPtr cloudDataset,
            IntPtr knownHost);

        /// <summary>
        /// Imports for version 23. The version switch reaches is-connected, the data-service and
        /// control-service checks, connect-raw, disconnect, select and proxy entries here.
        /// </summary>
        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminIsConnected")]
        private static extern bool AdminIsConnected_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminIsConnectedToDataService")]
        private static extern bool AdminIsConnectedToDataService_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminIsConnectedToControlService")]
        private static extern bool AdminIsConnectedToControlService_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminSilenceUi")]
        private static extern void AdminSilenceUi_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminConnect")]
        private static extern int AdminConnect_v23(
            IntPtr host,
            int clientType);

        /// <summary>
        /// From version 23 on, connect-raw takes the client type as an int in place of the
        /// application name. Connect_Raw passes (int)clientType for versions 23 and 24.
        /// </summary>
        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminConnect_Raw")]
        private static extern int AdminConnect_Raw_v23(
            IntPtr host,
            int clientType);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminDisconnect")]
        private static extern void AdminDisconnect_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminQueryData")]
        private static extern int AdminQueryData_v23(
            IntPtr callback,
            IntPtr type,
            UInt32 startId,
            UInt32 count,
            ref UInt32 totalCount);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminClearSortCriteria")]
        private static extern int AdminClearSortCriteria_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminClearFilterCriteria")]
        private static extern int AdminClearFilterCriteria_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminAddSortCriterion")]
        private static extern int AdminAddSortCriterion_v23(UInt32 column, bool descending);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminAddFilterCriterion")]
        private static extern int AdminAddFilterCriterion_v23(UInt32 column, UInt32 op, IntPtr value);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminFlushBackupEnabled")]
        private static extern int AdminFlushBackupEnabled_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminFlushOneDriveBackupEnabled")]
        private static extern int AdminFlushOneDriveBackupEnabled_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminGetSettings")]
        private static extern int AdminGetSettings_v23(IntPtr callback);

        /// <summary>
        /// The version 23 signature adds three trailing parameters to the version 22 form: a main
        /// backup location, a subfolder and an email flag.
        /// </summary>
        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminSetSettings")]
        private static extern int AdminSetSettings_v23(
            bool dailyBackupEnabled,
            IntPtr dailyBackupTime,
            bool regularBackupEnabled,
            int regularBackupIntervalHours,
            IntPtr dailyBackupStartingAt,
            int deleteBackupsOlderThanDays,
            int deleteCheckDataOlderThanDays,
            char backupDrive,
            int spaceLimitGB,
            IntPtr mainBackupLocation,
            IntPtr backupLocationSubfolder,
            bool isEmailNotificationsEnabled);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminSetConnectionClosedCallback")]
        private static extern void AdminSetConnectionClosedCallback_v23(IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminDeleteDataFlush")]
        private static extern int AdminDeleteDataFlush_v23(IntPtr type, bool idsSelected);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminAddId")]
        private static extern void AdminAddId_v23(UInt32 id, bool flag);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminClearIds")]
        private static extern void AdminClearIds_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminGetCount")]
        private static extern int AdminGetCount_v23(IntPtr type, ref UInt32 count);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminGetBackupTypeSettings")]
        private static extern int AdminGetBackupTypeSettings_v23(
            ref bool accountsDataEnabled,
            ref bool reportsEnabled,
            ref bool layoutsEnabled,
            ref bool attachmentsEnabled,
            ref bool imaginesEnabled,
            ref bool archivesEnabled,
            ref bool tmailDatabaseEnabled,
            ref bool hmrcSubmissionsEnabled);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminSetBackupTypeSettings")]
        private static extern int AdminSetBackupTypeSettings_v23(
            bool accountsDataEnabled,
            bool reportsEnabled,
            bool layoutsEnabled,
            bool attachmentsEnabled,
            bool imaginesEnabled,
            bool archivesEnabled,
            bool tmailDatabaseEnabled,
            bool hmrcSubmissionsEnabled);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminGetTotalBackupBytes")]
        private static extern int AdminGetTotalBackupBytes_v23(ref long bytes);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminGetServerDrives")]
        private static extern int AdminGetServerDrives_v23(
            IntPtr driveBuffer,
            Int32 length);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminRegisterBackupRestoreNotifications")]
        private static extern int AdminRegisterBackupRestoreNotifications_v23(
            IntPtr pCallback,
            ref UInt32 observerId);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminUnregisterBackupRestoreNotifications")]
        private static extern int AdminUnregisterBackupRestoreNotifications_v23(
            UInt32 observerId);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "ADMSetProxy")]
        private static extern int ADMSetProxy_v23(
            bool fUseProxy,
            IntPtr proxyAddress,
            IntPtr domain,
            IntPtr username,
            IntPtr password);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminGetProxySettings")]
        private static extern int AdminGetProxySettings_v23(IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "SelectConnection")]
        public static extern void SelectConnection_v23(int id);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "UnloadConnection")]
        private static extern void UnloadConnection_v23(int id);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "GetDataServiceRegSettings")]
        private static extern int GetDataServiceRegSettings_v23(IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "SetDataServiceRegSettings")]
        private static extern int SetDataServiceRegSettings_v23(
            bool dataServiceLoggingEnabled,
            bool logErrors,
            bool logWarnings,
            bool logInformation,
            bool logVerbose,
            bool logGeneral,
            bool logCloud,
            bool logHttpRequest,
            bool logVerbQueue,
            bool logBackgroundTasks,
            bool logFileIO,
            bool disableLogFileTruncation,
            bool controlServiceLoggingEnabled,
            bool disableUdp,
            bool disableTrafficEncryption,
            bool requestTimeoutEnabled,
            int requestTimeoutMs,
            bool disableCrashDumps,
            bool disableClientNotifications,
            bool enableBackupLogging,
            bool enableRestoreLogging,
            bool retainSnapshots);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "DownloadServerFile")]
        private static extern int DownloadServerFile_v23(
            IntPtr pServerPath,
            IntPtr pLocalPath);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "UploadServerFile")]
        private static extern int UploadServerFile_v23(
            IntPtr pLocalPath,
            IntPtr pServerPath);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "GetServerThreadStatus")]
        private static extern int GetServerThreadStatus_v23(IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "GetDataServiceConnections")]
        private static extern int GetDataServiceConnections_v23(IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "GetCompaniesExList")]
        private static extern int GetCompaniesExList_v23(IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "QueryFileSessions")]
        private static extern int QueryFileSessions_v23(IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "GetMemoryUsage")]
        private static extern int GetMemoryUsage_v23(IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "GetServiceCallCount")]
        private static extern int GetServiceCallCount_v23(IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "GetRequestName")]
        private static extern bool GetRequestName_v23(
            IntPtr callback,
            UInt32 requestType);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "FlushDns")]
        public static extern bool FlushDns_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "QueryDataServiceInfo")]
        private static extern bool QueryDataServiceInfo_v23(IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AuthenticateCredentials")]
        private static extern int AuthenticateCredentials_v23(
            int authScheme,
            IntPtr user,
            IntPtr password,
            IntPtr domain);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "QueryCrashDumps")]
        private static extern int QueryCrashDumps_v23(IntPtr callback);

        /// <summary>
        /// The managed name differs from the SetAppType entry point it binds to. The EntryPoint
        /// string, not the method name, decides which export is called.
        /// </summary>
        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "SetAppType")]
        public static extern void AdminSetClientType_v23(int clientType);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "GetCloudDatasetId")]
        private static extern int GetCloudDatasetId_v23(
            IntPtr callback,
            IntPtr dataPath,
            bool checkConfig);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "DeleteDatasetFromSageDrive")]
        private static extern int DeleteDatasetFromSageDrive_v23(
            IntPtr dataPath);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "DeleteCollaborateFolder")]
        private static extern int DeleteCollaborateFolder_v23(
            IntPtr dataPath,
            bool checkConfig);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "DeleteDatasetFromSageDriveFolder")]
        private static extern int DeleteDatasetFromSageDriveFolder_V23(
            IntPtr cloudDataset);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminCreateBackupLocation")]
        private static extern int CreateBackupLocation_V23(
            IntPtr backupLocation);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminGetAvailableBackupLocations")]
        private static extern int GetAvailableBackupLocations_v23(
            IntPtr callback);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "BecomeMainSite")]
        private static extern bool BecomeMainSite_v23(
            IntPtr dataPath,
            int priorityLevel);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "FireEvent")]
        private static extern int FireEvent_v23(
            int eventScope,
            int eventZone,
            int eventType,
            int eventState,
            IntPtr pDataPath,
            IntPtr pParam);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminAddEmailNotification")]
        private static extern void AdminAddEmailNotification_v23(
            UInt32 id,
            IntPtr emailNotification);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminClearEmailNotifications")]
        private static extern void AdminClearEmailNotifications_v23();

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "AdminFlushEmailNotifications")]
        private static extern int AdminFlushEmailNotifications_v23(
            bool configOnly);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "ClearBankCloudToken")]
        private static extern bool ClearBankCloudToken_V23();

        /// <summary>
        /// Imports for version 24, the default target. Connect sets _majorVersion to 24
        /// unconditionally, and most wrappers call these entries whatever _majorVersion holds.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "ClearSagePISigningKey")]
        private static extern bool ClearSagePISigningKey_V24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminIsConnected")]
        private static extern bool AdminIsConnected_v24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminIsConnectedToDataService")]
        private static extern bool AdminIsConnectedToDataService_v24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminIsConnectedToControlService")]
        private static extern bool AdminIsConnectedToControlService_v24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminSilenceUi")]
        private static extern void AdminSilenceUi_v24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminConnect")]
        private static extern int AdminConnect_v24(
            IntPtr host,
            int clientType);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminConnect_Raw")]
        private static extern int AdminConnect_Raw_v24(
            IntPtr host,
            int clientType);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminDisconnect")]
        private static extern void AdminDisconnect_v24();

        /// <summary>
        /// The callback is passed as a raw function pointer. Wrappers read their row buffers as
        /// soon as this returns. startId and count come straight from the caller, and totalCount is
        /// written back by reference. QueryData and GetToNotificationEmailAddress set the sort and
        /// filter criteria just before this call and clear them right after it.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminQueryData")]
        private static extern int AdminQueryData_v24(
            IntPtr callback,
            IntPtr type,
            UInt32 startId,
            UInt32 count,
            ref UInt32 totalCount);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminClearSortCriteria")]
        private static extern int AdminClearSortCriteria_v24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminClearFilterCriteria")]
        private static extern int AdminClearFilterCriteria_v24();

        /// <summary>
        /// Each call adds one criterion. SetSortsAndFilters empties both lists with the clear
        /// entries before it adds any.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminAddSortCriterion")]
        private static extern int AdminAddSortCriterion_v24(UInt32 column, bool descending);

        /// <summary>
        /// The value arrives as an ANSI pointer that SetSortsAndFilters frees as soon as this call
        /// returns.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminAddFilterCriterion")]
        private static extern int AdminAddFilterCriterion_v24(UInt32 column, UInt32 op, IntPtr value);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminFlushBackupEnabled")]
        private static extern int AdminFlushBackupEnabled_v24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminFlushOneDriveBackupEnabled")]
        private static extern int AdminFlushOneDriveBackupEnabled_v24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminGetSettings")]
        private static extern int AdminGetSettings_v24(IntPtr callback);

        /// <summary>
        /// All arguments are positional. SetSettings must supply the twelve values in exactly this
        /// order, and the char, int and bool declarations fix how each one is marshalled.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminSetSettings")]
        private static extern int AdminSetSettings_v24(
            bool dailyBackupEnabled,
            IntPtr dailyBackupTime,
            bool regularBackupEnabled,
            int regularBackupIntervalHours,
            IntPtr dailyBackupStartingAt,
            int deleteBackupsOlderThanDays,
            int deleteCheckDataOlderThanDays,
            char backupDrive,
            int spaceLimitGB,
            IntPtr mainBackupLocation,
            IntPtr backupLocationSubfolder,
            bool isEmailNotificationsEnabled);

        /// <summary>
        /// The pointer passed here always comes from _ConnectionClosedDelegate. Because that is a
        /// field, the delegate behind the pointer stays referenced for the life of the instance.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminSetConnectionClosedCallback")]
        private static extern void AdminSetConnectionClosedCallback_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminDeleteDataFlush")]
        private static extern int AdminDeleteDataFlush_v24(IntPtr type, bool idsSelected);

        /// <summary>
        /// Adds one id and a flag to a pending list. DeleteData passes false, SetBackupEnabled
        /// passes each company's BackupEnabled, and the other set-enabled wrapper passes its own
        /// per-company flag.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminAddId")]
        private static extern void AdminAddId_v24(UInt32 id, bool flag);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminClearIds")]
        private static extern void AdminClearIds_v24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminGetCount")]
        private static extern int AdminGetCount_v24(IntPtr type, ref UInt32 count);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminGetBackupTypeSettings")]
        private static extern int AdminGetBackupTypeSettings_v24(
            ref bool accountsDataEnabled,
            ref bool reportsEnabled,
            ref bool layoutsEnabled,
            ref bool attachmentsEnabled,
            ref bool imaginesEnabled,
            ref bool archivesEnabled,
            ref bool tmailDatabaseEnabled,
            ref bool hmrcSubmissionsEnabled);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminSetBackupTypeSettings")]
        private static extern int AdminSetBackupTypeSettings_v24(
            bool accountsDataEnabled,
            bool reportsEnabled,
            bool layoutsEnabled,
            bool attachmentsEnabled,
            bool imaginesEnabled,
            bool archivesEnabled,
            bool tmailDatabaseEnabled,
            bool hmrcSubmissionsEnabled);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminGetTotalBackupBytes")]
        private static extern int AdminGetTotalBackupBytes_v24(ref long bytes);

        /// <summary>
        /// GetServerFixedDrives passes a 26-byte unmanaged buffer and its length, then reads the
        /// same buffer back.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminGetServerDrives")]
        private static extern int AdminGetServerDrives_v24(
            IntPtr driveBuffer,
            Int32 length);

        /// <summary>
        /// observerId is written back by reference. The caller needs that value later to
        /// unregister.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminRegisterBackupRestoreNotifications")]
        private static extern int AdminRegisterBackupRestoreNotifications_v24(
            IntPtr pCallback,
            ref UInt32 observerId);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminUnregisterBackupRestoreNotifications")]
        private static extern int AdminUnregisterBackupRestoreNotifications_v24(
            UInt32 observerId);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "ADMSetProxy")]
        private static extern int ADMSetProxy_v24(
            bool fUseProxy,
            IntPtr proxyAddress,
            IntPtr domain,
            IntPtr username,
            IntPtr password);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminGetProxySettings")]
        private static extern int AdminGetProxySettings_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "SelectConnection")]
        public static extern void SelectConnection_v24(int id);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "UnloadConnection")]
        private static extern void UnloadConnection_v24(int id);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "GetDataServiceRegSettings")]
        private static extern int GetDataServiceRegSettings_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "SetDataServiceRegSettings")]
        private static extern int SetDataServiceRegSettings_v24(
            bool dataServiceLoggingEnabled,
            bool logErrors,
            bool logWarnings,
            bool logInformation,
            bool logVerbose,
            bool logGeneral,
            bool logCloud,
            bool logHttpRequest,
            bool logVerbQueue,
            bool logBackgroundTasks,
            bool logFileIO,
            bool disableLogFileTruncation,
            bool controlServiceLoggingEnabled,
            bool disableUdp,
            bool disableTrafficEncryption,
            bool requestTimeoutEnabled,
            int requestTimeoutMs,
            bool disableCrashDumps,
            bool disableClientNotifications,
            bool enableBackupLogging,
            bool enableRestoreLogging,
            bool retainSnapshots);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "DownloadServerFile")]
        private static extern int DownloadServerFile_v24(
            IntPtr pServerPath,
            IntPtr pLocalPath);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "UploadServerFile")]
        private static extern int UploadServerFile_v24(
            IntPtr pLocalPath,
            IntPtr pServerPath);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "GetServerThreadStatus")]
        private static extern int GetServerThreadStatus_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "GetDataServiceConnections")]
        private static extern int GetDataServiceConnections_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "GetCompaniesExList")]
        private static extern int GetCompaniesExList_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "QueryFileSessions")]
        private static extern int QueryFileSessions_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "GetMemoryUsage")]
        private static extern int GetMemoryUsage_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "GetServiceCallCount")]
        private static extern int GetServiceCallCount_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "GetRequestName")]
        private static extern bool GetRequestName_v24(
            IntPtr callback,
            UInt32 requestType);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "FlushDns")]
        public static extern bool FlushDns_v24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "QueryDataServiceInfo")]
        private static extern bool QueryDataServiceInfo_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AuthenticateCredentials")]
        private static extern int AuthenticateCredentials_v24(
            int authScheme,
            IntPtr user,
            IntPtr password,
            IntPtr domain);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "QueryCrashDumps")]
        private static extern int QueryCrashDumps_v24(IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "SetAppType")]
        public static extern void AdminSetClientType_v24(int clientType);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "GetCloudDatasetId")]
        private static extern int GetCloudDatasetId_v24(
            IntPtr callback,
            IntPtr dataPath,
            bool checkConfig);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "DeleteDatasetFromSageDrive")]
        private static extern int DeleteDatasetFromSageDrive_v24(
            IntPtr dataPath);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "DeleteCollaborateFolder")]
        private static extern int DeleteCollaborateFolder_v24(
            IntPtr dataPath,
            bool checkConfig);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "DeleteDatasetFromSageDriveFolder")]
        private static extern int DeleteDatasetFromSageDriveFolder_V24(
            IntPtr cloudDataset);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminCreateBackupLocation")]
        private static extern int CreateBackupLocation_V24(
            IntPtr backupLocation);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminGetAvailableBackupLocations")]
        private static extern int GetAvailableBackupLocations_v24(
            IntPtr callback);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "BecomeMainSite")]
        private static extern bool BecomeMainSite_v24(
            IntPtr dataPath,
            int priorityLevel);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "FireEvent")]
        private static extern int FireEvent_v24(
            int eventScope,
            int eventZone,
            int eventType,
            int eventState,
            IntPtr pDataPath,
            IntPtr pParam);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminAddEmailNotification")]
        private static extern void AdminAddEmailNotification_v24(
            UInt32 id,
            IntPtr emailNotification);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminClearEmailNotifications")]
        private static extern void AdminClearEmailNotifications_v24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AdminFlushEmailNotifications")]
        private static extern int AdminFlushEmailNotifications_v24(
            bool configOnly);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "ClearBankCloudToken")]
        private static extern bool ClearBankCloudToken_V24();

        /// <summary>
        /// Reached only through SupportsLicenceCaching, and only when _majorVersion is 24 or more.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "SupportsLicenceCaching")]
        private static extern bool SupportsLicenceCaching_V24();

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "ClearLicence")]
        private static extern bool ClearLicence_V24();

        /// <summary>
        /// The answer is written into the ref bool. StoresALicence returns that value and not this
        /// bool result.
        /// </summary>
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "StoresALicence")]
        private static extern bool StoresALicence_V24(
            ref bool allowsLicenceToBeStored);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AllowsLicenceToBeStored")]
        private static extern bool AllowsLicenceToBeStored_V24(
            ref bool allowsLicenceToBeStored);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "AllowLicenceToBeStored")]
        private static extern bool AllowLicenceToBeStored_V24(
            bool allowLicenceToBeStored);
        #endregion //DLL Functions

        #region DelegateTypes
        /// <summary>
        /// Callers supply an instance of this type. RegisterBackupRestoreNotifications converts it
        /// to a raw pointer with Marshal.GetFunctionPointerForDelegate, which does not keep the
        /// delegate alive, so the caller must keep a reference to it until it unregisters.
        /// </summary>
        public delegate void BackupRestoreNotificationDelegate(string dataPath, BackupRestoreNotification notification);
        /// <summary>
        /// The connection id arrives by reference. ConnectionClosedCallback passes that same
        /// reference on to the caller's handler.
        /// </summary>
        public delegate void ConnectionClosedDelegate(ref Int64 connectionId);
        #endregion //DelegateTypes

        #region Members  
        /// <summary>
        /// Each field holds the delegate whose function pointer is given to native code. Keeping
        /// the delegate in a field stops the garbage collector from reclaiming it while native code
        /// may still call through the pointer.
        /// </summary>
        AdminClient.QueryCallbackDelegate     _QueryCallbackDelegate;
        AdminClient.GetSettingsDelegate       _GetSettingsDelegate;
        AdminClient.ConnectionClosedDelegate  _ConnectionClosedDelegate;
        /// <summary>
        /// The caller's handler. SetConnectionClosedCallback assigns it, and
        /// ConnectionClosedCallback invokes it.
        /// </summary>
        AdminClient.ConnectionClosedDelegate  _UserconnectionClosedDelegate;
        AdminClient.GetProxySettingsDelegate  _GetProxySettingsDelegate;
        AdminClient.GetRegSettingsDelegate    _GetRegSettingsDelegate;

        /// <summary>
        /// Held across each multi-step sequence (set criteria, query, clear) so two threads on this
        /// instance cannot mix their criteria, id lists or row buffers.
        /// </summary>
        Object            _lock = new Object();
        /// <summary>
        /// Filled field by field by GetSettingsCallback. Between calls it keeps the values from the
        /// last callback.
        /// </summary>
        Settings          _settings;
        ProxySettings     _proxySettings;
        DataServiceRegSettings _dataServiceRegSettings;
        /// <summary>
        /// A 26-byte buffer shared with AdminGetServerDrives_v24. It is never zeroed, so a call
        /// starts from whatever bytes the previous call left in it.
        /// </summary>
        byte[]            _driveArray = new byte[26]; 
        /// <summary>
        /// QueryCallback fills these four buffers by type name. QueryData clears all four before
        /// each query, so they hold rows from the latest query only.
        /// </summary>
        List<User>        _users = new List<User>();
        List<Company>     _companies = new List<Company>();
        List<Backup>      _backups = new List<Backup>();
        List<CheckDataResult>  _checkDataResults = new List<CheckDataResult>();
        /// <summary>
        /// Filled by GetToNotificationEmailAddressCallback and cleared at the start of each
        /// GetToNotificationEmailAddress call.
        /// </summary>
        List<EmailNotification> _emailNotifications = new List<EmailNotification>();

        AdminClient.GetServerThreadStatusDelegate _GetServerThreadStatusDelegate;
        /// <summary>
        /// This list and the similar lists below are handed to callers by reference after a
        /// successful call. The next call of the same getter therefore clears and refills the
        /// object the caller holds.
        /// </summary>
        List<ServerThread> _serverThreads = new List<ServerThread>();

        AdminClient.GetDataServiceConnectionsDelegate _GetDataServiceConnectionsDelegate;
        List<DataServiceConnection> _dataServiceConnections = new List<DataServiceConnection>();

        AdminClient.GetCompaniesExDelegate _GetCompaniesExDelegate;
        List<CompanyEx> _companiesEx = new List<CompanyEx>();

        AdminClient.QueryFileSessionsDelegate _QueryFileSessionsDelegate;
        List<FileSession> _fileSessions = new List<FileSession>();

        AdminClient.GetMemoryUsageDelegate _GetMemoryUsageDelegate;
        List<MemUsage> _memUsage = new List<MemUsage>();

        AdminClient.GetServiceCallCountDelegate _GetServiceCallCountDelegate;
        List<ServiceCallStat> _ServiceCallStats = new List<ServiceCallStat>();

        /// <summary>
        /// The last name stored by OnGetServiceCallNameCallback. It starts as an empty string, and
        /// the data-service info and cloud dataset id fields below work the same way.
        /// </summary>
        string _serviceCallName = "";
        AdminClient.GetServiceCallNameDelegate _GetServiceCallNameDelegate;

        string _dataServiceInfo = "";
        AdminClient.GetDataServiceInfoDelegate _GetDataServiceInfoDelegate;

        List<string> _crashDumps = new List<string>();
        AdminClient.QueryCrashDumpsDelegate _QueryCrashDumpsDelegate;

        /// <summary>
        /// Overwritten by OnGetCloudDatasetIdCallback and never reset, so it keeps the last id
        /// received.
        /// </summary>
        string _cloudDatasetId = "";
        AdminClient.GetCloudDatasetIdDelegate _GetCloudDatasetIdDelegate;

        List<string> _backupLocations = new List<string>();
        AdminClient.GetAvailableBackupLocationsDelegate _GetAvailableBackupLocationsDelegate;

        /// <summary>
        /// The connection id passed to every SelectConnection import. It starts at 1, and no method
        /// in the class assigns it again.
        /// </summary>
        int _dataServiceConnectionId = 1;

        AdminClient.GetToNotificationEmailAddressDelegate _GetToNotificationEmailAddressDelegate;
        #endregion //Members  

        #region Construction
        /// <summary>
        /// Binds each callback delegate to its instance method once. Every native call then
        /// receives a pointer to the same long-lived delegate. No native call happens here, and
        /// _majorVersion stays 0 until Connect or Connect_Raw runs.
        /// </summary>
        public AdminClient()
        {
            _QueryCallbackDelegate = new AdminClient.QueryCallbackDelegate(QueryCallback);
            _GetSettingsDelegate = new AdminClient.GetSettingsDelegate(GetSettingsCallback);
            _GetProxySettingsDelegate = new AdminClient.GetProxySettingsDelegate(GetProxySettingsCallback);
            _ConnectionClosedDelegate = new AdminClient.ConnectionClosedDelegate(ConnectionClosedCallback);
            _GetRegSettingsDelegate = new AdminClient.GetRegSettingsDelegate(OnGetRegSettings);

            _GetServerThreadStatusDelegate = new AdminClient.GetServerThreadStatusDelegate(OnGetServerThreadStatusCallback);
            _GetDataServiceConnectionsDelegate = new AdminClient.GetDataServiceConnectionsDelegate(OnGetDataServiceConnectionsCallback);
            _GetCompaniesExDelegate = new AdminClient.GetCompaniesExDelegate(OnGetCompaniesExCallback);
            _QueryFileSessionsDelegate = new AdminClient.QueryFileSessionsDelegate(OnQueryFileSessionsCallback);
            _GetMemoryUsageDelegate = new AdminClient.GetMemoryUsageDelegate(OnGetMemoryUsageCallback);
            _GetServiceCallCountDelegate = new AdminClient.GetServiceCallCountDelegate(OnGetServiceCallCountCallback);
            _GetServiceCallNameDelegate = new AdminClient.GetServiceCallNameDelegate(OnGetServiceCallNameCallback);
            _GetDataServiceInfoDelegate = new AdminClient.GetDataServiceInfoDelegate(OnGetDataServiceInfoCallback);
            _QueryCrashDumpsDelegate = new AdminClient.QueryCrashDumpsDelegate(OnQueryCrashDumpsCallback);
            _GetCloudDatasetIdDelegate = new AdminClient.GetCloudDatasetIdDelegate(OnGetCloudDatasetIdCallback);
            _GetAvailableBackupLocationsDelegate = new AdminClient.GetAvailableBackupLocationsDelegate(OnGetAvailableBackupLocationsCallback);
            _GetToNotificationEmailAddressDelegate = new AdminClient.GetToNotificationEmailAddressDelegate(GetToNotificationEmailAddressCallback);
        }

        /// <summary>
        /// Empty: it neither disconnects nor clears the registered callbacks.
        /// </summary>
        void IDisposable.Dispose()
        {
        }
        #endregion //Construction


        #region Methods        
        /// <summary>
        /// 0 means no version. Connect sets 24, and Connect_Raw sets its argument but resets to 0
        /// when the native result is not 1. With a value outside 21 to 24, SelectConnection and
        /// Disconnect do nothing, IsConnected returns false, and the proxy wrappers return
        /// UnknownVersion. The licence checks differ: they treat any value of 24 or more as 24.
        /// </summary>
        private int _majorVersion = 0;

        /// <summary>
        /// Passes _dataServiceConnectionId to the SelectConnection export of the DLL that matches
        /// _majorVersion. With no matching case the switch falls through and nothing is selected.
        /// </summary>
        private void SelectConnection()
        {
            switch (_majorVersion)
            {
                case 21:
                    SelectConnection_v21(_dataServiceConnectionId);
                    break;
                case 22:
                    SelectConnection_v22(_dataServiceConnectionId);
                    break;
                case 23:
                    SelectConnection_v23(_dataServiceConnectionId);
                    break;
                case 24:
                    SelectConnection_v24(_dataServiceConnectionId);
                    break;
            }
        }


        /// <summary>
        /// Selects the connection, then asks the matching DLL. When _majorVersion is 0 (before any
        /// connect, or after a failed Connect_Raw) it returns false without calling native code.
        /// </summary>
        public bool IsConnected()
        {
            SelectConnection();

            if (_majorVersion == 21)
            {
                return AdminIsConnected_v21();
            }
            else if (_majorVersion == 22)
            {
                return AdminIsConnected_v22();
            }
            else if (_majorVersion == 23)
            {
                return AdminIsConnected_v23();
            }
            else if (_majorVersion == 24)
            {
                return AdminIsConnected_v24();
            }

            return false;
        }

        /// <summary>
        /// Versions 23 and 24 have a separate data-service check and call it without selecting the
        /// connection first. Versions 21 and 22, and no version, fall back to IsConnected, which
        /// does select it, so with version 0 the answer is false.
        /// </summary>
        public bool IsConnectedToDataService()
        {
            if (_majorVersion == 23)
            {
                return AdminIsConnectedToDataService_v23();
            }
            else if (_majorVersion == 24)
            {
                return AdminIsConnectedToDataService_v24();
            }
            else
            {
                return IsConnected();
            }
        }

        /// <summary>
        /// The same split as IsConnectedToDataService, but for the control service. Versions 23 and
        /// 24 query directly, and every other value goes through IsConnected.
        /// </summary>
        public bool IsConnectedToControlService()
        {
            if (_majorVersion == 23)
            {
                return AdminIsConnectedToControlService_v23();
            }
            else if (_majorVersion == 24)
            {
                return AdminIsConnectedToControlService_v24();
            }
            else
            {
                return IsConnected();
            }
        }

        /// <summary>
        /// Always calls the version 24 entry, even after Connect_Raw chose an earlier version, so
        /// the v24 DLL must be loadable here.
        /// </summary>
        public void SilenceUi()
        {
            AdminSilenceUi_v24();
        }

        /// <summary>
        /// Fixes _majorVersion at 24, selects connection _dataServiceConnectionId, then connects
        /// with the host and the client type as an int. Unlike Connect_Raw, it leaves _majorVersion
        /// at 24 whatever the result.
        /// </summary>
        public ServiceCallResult Connect(string host, string appName, ClientType clientType)
        {
            IntPtr pHost = Marshal.StringToHGlobalAnsi(host);
            _majorVersion = 24;
            SelectConnection_v24(_dataServiceConnectionId);
            int result = AdminConnect_v24(pHost, (int)clientType);
            // The ANSI copy is freed before the result is converted. A null host would be sent as
            // a null pointer, because StringToHGlobalAnsi returns IntPtr.Zero for null.
            Marshal.FreeHGlobal(pHost);
            return ToServiceCallResult(result);
        }

        /// <summary>
        /// Connects through a caller-chosen version's DLL and records that version for every
        /// dispatching method that follows.
        /// </summary>
        public ServiceCallResult Connect_Raw(
            string host,
            int majorVersion,
            string appName,
            ClientType clientType)
        {
            // The version is stored and selected before the connect, so the select and the connect
            // go to the same DLL.
            _majorVersion = majorVersion;
            SelectConnection();
            IntPtr pHost = Marshal.StringToHGlobalAnsi(host);
            IntPtr pAppName = Marshal.StringToHGlobalAnsi(appName);
            // Preset to the code that ToServiceCallResult maps to UnknownVersion. For example,
            // majorVersion 20 matches no branch, makes no native call, returns UnknownVersion and
            // leaves _majorVersion at 0.
            int result = 9;
            // Versions 21 and 22 receive the application name, while 23 and 24 receive the client
            // type instead. The branches are separate ifs, but at most one can match.
            if (majorVersion == 21)
            {
                result = AdminConnect_Raw_v21(pHost, pAppName);
            }
            if (majorVersion == 22)
            {
                result = AdminConnect_Raw_v22(pHost, pAppName);
            }
            if (majorVersion == 23)
            {
                result = AdminConnect_Raw_v23(pHost, (int)clientType);
            }
            if (majorVersion == 24)
            {
                result = AdminConnect_Raw_v24(pHost, (int)clientType);
            }
            // Both buffers are freed on every path, before the result is examined.
            Marshal.FreeHGlobal(pHost);
            Marshal.FreeHGlobal(pAppName);
            // Any result other than 1, which means Success, puts the client back in the no-version
            // state. IsConnected then returns false without a native call.
            if (result != 1)
            {
                _majorVersion = 0;
            }
  
            return ToServiceCallResult(result);
        }

        /// <summary>
        /// Selects the connection, then disconnects on the current version's DLL. _majorVersion is
        /// not changed, so later dispatching calls still target the same DLL.
        /// </summary>
        public void Disconnect()
        {
            SelectConnection();

            if (_majorVersion == 21)
            {
                AdminDisconnect_v21();
            }
            if (_majorVersion == 22)
            {
                AdminDisconnect_v22();
            }
            if (_majorVersion == 23)
            {
                AdminDisconnect_v23();
            }
            if (_majorVersion == 24)
            {
                AdminDisconnect_v24();
            }
        }


        /// <summary>
        /// Passes a pointer to the caller's own delegate rather than a field of this class, so the
        /// caller owns its lifetime. The observerId written back here is what
        /// UnregisterBackupRestoreNotifications needs. Neither method takes _lock.
        /// </summary>
        public ServiceCallResult RegisterBackupRestoreNotifications
            (BackupRestoreNotificationDelegate backupRestoreNotificationDelegate, ref UInt32 observerId)
        {
            return ToServiceCallResult(AdminRegisterBackupRestoreNotifications_v24(Marshal.GetFunctionPointerForDelegate<BackupRestoreNotificationDelegate>(backupRestoreNotificationDelegate), ref observerId));
        }

        public ServiceCallResult UnregisterBackupRestoreNotifications(UInt32 observerId)
        {
            return ToServiceCallResult(AdminUnregisterBackupRestoreNotifications_v24(observerId));
        }

        /// <summary>
        /// Pages email-notification rows through AdminQueryData_v24 using the fixed type name
        /// "EmailNotification" and its own row callback. Unlike QueryData, it appends to items
        /// without clearing it first, so reusing one list across pages gathers all of them. items
        /// must be non-null, and on failure it is left untouched.
        /// </summary>
        public ServiceCallResult GetToNotificationEmailAddress(
    UInt32 startId,
    UInt32 count,
    ref List<EmailNotification> items,
    ref UInt32 totalCount,
    List<SortCriterion> sortCriteria,
    List<FilterCriterion> filterCriteria)
        {
            lock (_lock)
            {
                // Emptied first so that rows from an earlier call do not reach this caller.
                _emailNotifications.Clear();

                // Set inside the lock, so no other wrapper on this instance can change the native
                // criteria between here and the query.
                SetSortsAndFilters(sortCriteria, filterCriteria);

                IntPtr pType = Marshal.StringToHGlobalAnsi("EmailNotification");

                int result = AdminQueryData_v24(
                    Marshal.GetFunctionPointerForDelegate<GetToNotificationEmailAddressDelegate>(_GetToNotificationEmailAddressDelegate),
                    pType,
                    startId,
                    count,
                    ref totalCount);

                Marshal.FreeHGlobal(pType);

                // The result is converted before the criteria are cleared, so the cleanup below
                // runs on failure as well as on success.
                ServiceCallResult scResult = ToServiceCallResult(result);

                // Clear any sorts and filters
                AdminClearSortCriteria_v24();
                AdminClearFilterCriteria_v24();

                // On failure, any rows that arrived stay in _emailNotifications and are not copied
                // to items.
                if (scResult != ServiceCallResult.Success)
                {
                    return scResult;
                }

                // Copies the buffered rows into items, leaving the member buffer for the next call
                // to clear.
                foreach (var item in _emailNotifications)
                {
                    items.Add(item);
                }

                return scResult;
            }
        }

        /// <summary>
        /// Generic query keyed on T's simple type name. typeof(T).Name is sent as the native query
        /// type and is also compared with Backup, CheckDataResult, User and Company to choose which
        /// buffer to copy. For any other T the native call still runs but nothing is copied, so
        /// items ends empty. Example: QueryData&lt;User&gt;(0, 50, ...) sends "User", QueryCallback
        /// fills _users, and each user is copied into items.
        /// </summary>
        public ServiceCallResult QueryData<T>(
            UInt32 startId, UInt32 count,
            ref List<T> items, ref UInt32 totalCount,
            List<SortCriterion> sortCriteria, List<FilterCriterion> filterCriteria)
        {
            lock (_lock)
            {
                _users.Clear();
                _companies.Clear();
                _backups.Clear();
                _checkDataResults.Clear();
                // items is cleared as well, so each call replaces the caller's contents. It must
                // be non-null.
                items.Clear();

                SetSortsAndFilters(sortCriteria, filterCriteria);

                IntPtr pType = Marshal.StringToHGlobalAnsi(typeof(T).Name);

                int result = AdminQueryData_v24(
                    Marshal.GetFunctionPointerForDelegate<QueryCallbackDelegate>(_QueryCallbackDelegate),
                    pType,
                    startId,
                    count,
                    ref totalCount);

                Marshal.FreeHGlobal(pType);

                // As in GetToNotificationEmailAddress, the criteria are cleared after the result
                // is taken and before any early return.
                ServiceCallResult scResult = ToServiceCallResult(result);
 
                // Clear any sorts and filters
                AdminClearSortCriteria_v24();
                AdminClearFilterCriteria_v24();

                // On failure, items stays empty because it was cleared above.
                if (scResult != ServiceCallResult.Success)
                {
                    return scResult;
                }

                // Each match is boxed and passed through Convert.ChangeType with T as the target.
                // When T is the buffer's element type, this yields an object of type T and the
                // cast succeeds.
                if (typeof(T).Name == typeof(Backup).Name)
                {
                   foreach (var item in _backups)
                   {
                       items.Add((T)Convert.ChangeType(item, typeof(T)));
                   }
                }

                if (typeof(T).Name == typeof(CheckDataResult).Name)
                {
                    foreach (var item in _checkDataResults)
                    {
                        items.Add((T)Convert.ChangeType(item, typeof(T)));
                    }
                }

                if (typeof(T).Name == typeof(User).Name)
                {
                    foreach (var item in _users)
                    {
                        items.Add((T)Convert.ChangeType(item, typeof(T)));
                    }
                }

                if (typeof(T).Name == typeof(Company).Name)
                {
                    foreach (var item in _companies)
                    {
                        items.Add((T)Convert.ChangeType(item, typeof(T)));
                    }
                }


                return scResult;
            }
        }

        /// <summary>
        /// Builds the native id list, then flushes a delete for T's type name, passing idsSelected
        /// through unchanged. An empty ids list still triggers the flush, with nothing added.
        /// </summary>
        public ServiceCallResult DeleteData<T>(List<UInt32> ids, bool idsSelected)
        {
            lock (_lock)
            {
                // Cleared first so that ids left by another id-based call, such as
                // SetBackupEnabled, are not included.
                AdminClearIds_v24();
                foreach (UInt32 id in ids)
                {
                    // Every id goes in with the flag false. The flag only matters to the
                    // set-enabled flushes.
                    AdminAddId_v24(id, false);
                }

                int result;
                IntPtr type = Marshal.StringToHGlobalAnsi(typeof(T).Name);

                result = AdminDeleteDataFlush_v24(type, idsSelected);

                Marshal.FreeHGlobal(type);
                // Cleared again after the flush, so the next id-based call starts from an empty
                // list either way.
                AdminClearIds_v24();

                return ToServiceCallResult(result);
            }
        }

        /// <summary>
        /// Counts rows of T's type name under the given filters. count is written by reference and
        /// keeps its incoming value if the native call leaves it alone.
        /// </summary>
        public ServiceCallResult GetCount<T>(List<FilterCriterion> filterCriteria, ref UInt32 count)
        {
            lock (_lock)
            {
                // null for the sorts makes SetSortsAndFilters add none, so only the filters are
                // active.
                SetSortsAndFilters(null, filterCriteria);

                IntPtr pType = Marshal.StringToHGlobalAnsi(typeof(T).Name);
                ServiceCallResult result = ToServiceCallResult(AdminGetCount_v24(pType, ref count));
                Marshal.FreeHGlobal(pType);

                // Clear any sorts and filters
                AdminClearSortCriteria_v24();
                AdminClearFilterCriteria_v24();

                return result;
            }
        }

        /// <summary>
        /// The native call reports its values through GetSettingsCallback into _settings. The
        /// caller's settings is replaced only on Success and otherwise stays as passed.
        /// </summary>
        public ServiceCallResult GetSettings(ref Settings settings)
        {
            lock (_lock)
            {
                ServiceCallResult result = ToServiceCallResult(AdminGetSettings_v24(Marshal.GetFunctionPointerForDelegate<GetSettingsDelegate>(_GetSettingsDelegate)));
 
                // If a successful call never invoked the callback, _settings would still hold the
                // previous call's values, and those would be returned.
                if (result == ServiceCallResult.Success)
                {
                    settings = _settings;
                }

                return result;
            }
        }

        /// <summary>
        /// Marshals the four string fields to ANSI buffers, sends them with the scalar fields in
        /// native parameter order, then frees all four. In the default unchecked context the UInt32
        /// fields are cast to int by wrapping. For example, a SpaceLimitGB of 3000000000 arrives as
        /// -1294967296, while values up to int.MaxValue pass unchanged.
        /// </summary>
        public ServiceCallResult SetSettings(Settings settings)
        {
            lock (_lock)
            {
                IntPtr pDailyBackupTime = Marshal.StringToHGlobalAnsi(settings.DailyBackupTime);
                // RegularBackupStartingAt fills the native parameter named dailyBackupStartingAt.
                // Only position counts in the call.
                IntPtr pDailyBackupStartingAt = Marshal.StringToHGlobalAnsi(settings.RegularBackupStartingAt);
                IntPtr pMainBackupLocation = Marshal.StringToHGlobalAnsi(settings.MainBackupLocation);
                IntPtr pBackupLocationSubfolder = Marshal.StringToHGlobalAnsi(settings.BackupLocationSubfolder);

                // Always goes to the twelve-parameter version 24 form. The version 22 form takes
                // only the first nine values.
                ServiceCallResult result = ToServiceCallResult(AdminSetSettings_v24(
                    settings.DailyBackupEnabled,
                    pDailyBackupTime,
                    settings.RegularBackupEnabled,
                    (int)settings.RegularBackupIntervalHours,
                    pDailyBackupStartingAt,
                    (int)settings.DeleteBackupsOlderThanDays,
                    (int)settings.DeleteCheckDataOlderThanDays,
                    settings.BackupDrive,
                    (int)settings.SpaceLimitGB,
                    pMainBackupLocation,
                    pBackupLocationSubfolder,
                    settings.IsEmailNotificationEnabled));

                Marshal.FreeHGlobal(pDailyBackupTime);
                Marshal.FreeHGlobal(pDailyBackupStartingAt);
                Marshal.FreeHGlobal(pMainBackupLocation);
                Marshal.FreeHGlobal(pBackupLocationSubfolder);

                return result;
            }
        }

        /// <summary>
        /// Sends one (Id, BackupEnabled) pair per company through the native id list, then flushes
        /// it. The list is cleared first, but unlike DeleteData it is not cleared after the flush.
        /// </summary>
        public ServiceCallResult SetBackupEnabled(List<Company> companies)
        {
            lock (_lock)
            {
                AdminClearIds_v24();
                foreach (var item in companies)
                {
                    AdminAddId_v24(item.Id, item.BackupEnabled);
                }

                // An empty companies list still flushes, with an empty id list.
                return ToServiceCallResult(AdminFlushBackupEnabled_v24());
            }
        }

        /// <summary>
        /// The same clear, add and flush sequence as SetBackupEnabled. It carries the other
        /// per-company flag and uses its own flush entry.
        /// </summary>
        public ServiceCallResult SetOneDriveBackupEnabled(List<Company> companies)
        {
            lock (_lock)
            {
                AdminClearIds_v24();
                foreach (var item in companies)
                {
                    AdminAddId_v24(item.Id, item.IsOneDriveBackupEnabled);
                }

                return ToServiceCallResult(AdminFlushOneDriveBackupEnabled_v24());
            }
        }

        /// <summary>
        /// Rebuilds the native email list from scratch: clear it, add each (Id, Email) pair, then
        /// flush with configOnly passed through.
        /// </summary>
        public ServiceCallResult SetEmailNotifications(List<EmailNotification> emailNotifications, bool configOnly)
        {
            lock (_lock)
            {
                AdminClearEmailNotifications_v24();
                foreach (var item in emailNotifications)
                {
                    // One buffer is allocated and freed per item, so at most one address buffer
                    // exists at a time.
                    IntPtr pNotificationAaddress = Marshal.StringToHGlobalAnsi(item.Email);
                    AdminAddEmailNotification_v24(item.Id, pNotificationAaddress);
                    Marshal.FreeHGlobal(pNotificationAaddress);
                }

                return ToServiceCallResult(AdminFlushEmailNotifications_v24(configOnly));
            }
        }

        /// <summary>
        /// Passes references to the eight fields of the caller's value, so the native call writes
        /// them in place. A field the call does not write keeps its incoming value. ImagesEnabled
        /// goes to the native parameter named imaginesEnabled.
        /// </summary>
        public ServiceCallResult GetBackupTypeSettings(
            ref BackupFileTypes backupFileTypes)
        {
            lock (_lock)
            {
                return ToServiceCallResult(AdminGetBackupTypeSettings_v24(
                    ref backupFileTypes.AccountsDataEnabled,
                    ref backupFileTypes.ReportsEnabled,
                    ref backupFileTypes.LayoutsEnabled,
                    ref backupFileTypes.AttachmentsEnabled,
                    ref backupFileTypes.ImagesEnabled,
                    ref backupFileTypes.ArchivesEnabled,
                    ref backupFileTypes.TmailDatabaseEnabled,
                    ref backupFileTypes.HmrcSubmissionsEnabled));
            }
        }

        /// <summary>
        /// The mirror of GetBackupTypeSettings: the same eight fields, in the same order, by value.
        /// </summary>
        public ServiceCallResult SetBackupTypeSettings(
            BackupFileTypes backupFileTypes)
        {
            lock (_lock)
            {
                return ToServiceCallResult(AdminSetBackupTypeSettings_v24(
                    backupFileTypes.AccountsDataEnabled,
                    backupFileTypes.ReportsEnabled,
                    backupFileTypes.LayoutsEnabled,
                    backupFileTypes.AttachmentsEnabled,
                    backupFileTypes.ImagesEnabled,
                    backupFileTypes.ArchivesEnabled,
                    backupFileTypes.TmailDatabaseEnabled,
                    backupFileTypes.HmrcSubmissionsEnabled));
            }
        }

        /// <summary>
        /// The total arrives as a 64-bit value through the ref parameter.
        /// </summary>
        public ServiceCallResult GetTotalBackupBytes(ref long bytes)
        {
            lock (_lock)
            {
                return ToServiceCallResult(AdminGetTotalBackupBytes_v24(ref bytes));
            }
        }

        /// <summary>
        /// Resets both native criteria lists, then adds each sort and then each filter in list
        /// order. A null list adds nothing, so passing null for both simply clears. Every caller in
        /// this class holds _lock and clears both lists again after its query.
        /// </summary>
        protected void
        SetSortsAndFilters(
            List<SortCriterion> sortCriteria,
            List<FilterCriterion> filterCriteria)
        {
            // Clear any sorts and filters
            AdminClearSortCriteria_v24();
            AdminClearFilterCriteria_v24();

            // Column is cast to UInt32, so the native side receives the enum's numeric value.
            // Descending passes as a bool.
            if (sortCriteria != null)
            {
                foreach (SortCriterion sortCriterion in sortCriteria)
                {
                    AdminAddSortCriterion_v24((UInt32)sortCriterion.Column, sortCriterion.Descending);
                }
            }

            if (filterCriteria != null)
            {
                foreach (FilterCriterion filterCriterion in filterCriteria)
                {
                    // A null Value goes as a null pointer, because StringToHGlobalAnsi returns
                    // IntPtr.Zero for null. The buffer is freed as soon as the add returns.
                    IntPtr valuePtr = Marshal.StringToHGlobalAnsi(filterCriterion.Value);

                    AdminAddFilterCriterion_v24(
                        (UInt32)filterCriterion.Column,
                        (UInt32)filterCriterion.Operator,
                        valuePtr);

                    Marshal.FreeHGlobal(valuePtr);
                }
            }
        }

        /// <summary>
        /// Maps native result codes to ServiceCallResult. For example, 1 gives Success and 9 gives
        /// UnknownVersion. Any value outside 1 to 17, including 0, gives Unsupported.
        /// </summary>
        public static ServiceCallResult ToServiceCallResult(int result)
        {
            // Connect_Raw and GetProxySettings preset their result to 9, so a version they do not
            // handle comes out as UnknownVersion here.
            switch (result)
            {
                case 1:
                    return ServiceCallResult.Success;
                case 2:
                    return ServiceCallResult.ConnectionError;
                case 3:
                    return ServiceCallResult.AccessDenied;
                case 4:
                    return ServiceCallResult.DatabaseError;
                case 5:
                    return ServiceCallResult.NotConnected;
                case 6:
                    return ServiceCallResult.NotFound;
                case 7:
                    return ServiceCallResult.SettingsError;
                case 8:
                    return ServiceCallResult.ServiceError;
                case 9:
                    return ServiceCallResult.UnknownVersion;
                case 10:
                    return ServiceCallResult.DriveError;
                case 11:
                    return ServiceCallResult.SCR_SageDriveDeleteFailure;
                case 12:
                    return ServiceCallResult.SCR_SageDriveConnectionError;
                case 13:
                    return ServiceCallResult.SCR_WCFError;
                case 14:
                    return ServiceCallResult.SCR_NotSupportedError;
                case 15:
                    return ServiceCallResult.SCR_EDtwCloseError;
                case 16:
                    return ServiceCallResult.SCR_SqlScriptsFailure;
                case 17:
                    return ServiceCallResult.SCR_SageDriveCloudClientDeleteFailure;
                default:
                    return ServiceCallResult.Unsupported;
            }
        }

        /// <summary>
        /// Registers this class's forwarding delegate with the native library and stores the
        /// caller's handler for it to call. Calling again replaces the handler, and the native side
        /// is given the same forwarder pointer each time.
        /// </summary>
        public void SetConnectionClosedCallback(AdminClient.ConnectionClosedDelegate connectionClosedDelegate)
        {
            // Assigned before the native registration below, so the forwarder already has a
            // handler by the time the native side holds its pointer.
            _UserconnectionClosedDelegate = connectionClosedDelegate;

            lock (_lock)
            {
                AdminSetConnectionClosedCallback_v24(Marshal.GetFunctionPointerForDelegate<ConnectionClosedDelegate>(_ConnectionClosedDelegate));
            }
        }

        /// <summary>
        /// Copies the member array into an unmanaged buffer, lets the native call fill it, copies
        /// it back, and turns each non-zero byte into a drive string. Example: bytes 67 and 68 with
        /// the rest zero give "C:" and "D:". drives must be non-null, is cleared first, and is
        /// filled whatever the result. This method does not take _lock.
        /// </summary>
        public ServiceCallResult GetServerFixedDrives(ref List<string> drives)
        {
            drives.Clear();

            // Marshal.SizeOf of a byte is 1, so this allocates 1 × 26 = 26 bytes.
            IntPtr pArray = Marshal.AllocHGlobal(Marshal.SizeOf(_driveArray[0]) * _driveArray.Length);
            // The native call starts from the array's current contents, including bytes from an
            // earlier call.
            Marshal.Copy(_driveArray, 0, pArray, _driveArray.Length);

            int result = AdminGetServerDrives_v24(pArray, _driveArray.Length);

            // The buffer is copied back before it is freed, so the array holds the native output
            // even when the call fails.
            Marshal.Copy(pArray, _driveArray, 0, _driveArray.Length);
            Marshal.FreeHGlobal(pArray);

            foreach (byte b in _driveArray)
            {
                // Zero marks an empty slot. Any other byte is cast to a char and given a colon,
                // without checking that it is a letter.
                if (b > 0)
                {
                    var c = (char)b;
                    drives.Add(c + ":");
                }
            }

            return ToServiceCallResult(result);
        }

        /// <summary>
        /// The forwarder the native library calls. It passes the connection id reference straight
        /// to the handler stored by SetConnectionClosedCallback.
        /// </summary>
        private void ConnectionClosedCallback(ref Int64 connectionId)
        {
            _UserconnectionClosedDelegate(ref connectionId);
        }

        /// <summary>
        /// Runs once per row while AdminQueryData_v24 executes inside
        /// GetToNotificationEmailAddress, appending one entry per call. The local is built without
        /// new, which compiles only because EmailNotification is a struct whose fields are all
        /// assigned here.
        /// </summary>
        private void GetToNotificationEmailAddressCallback(UInt32 id, string toNotificationAddress)
        {
            EmailNotification emailNotification;
            emailNotification.Id = id;
            emailNotification.Email = toNotificationAddress;

            _emailNotifications.Add(emailNotification);
        }

        /// <summary>
        /// The single row callback for every QueryData type. Each call carries the full column set,
        /// and query names the row type. The method copies only the columns that type uses into the
        /// matching buffer and drops a row whose query matches none of the four names. Example:
        /// query "User" adds a User built from id, username, machinename, time and company, with
        /// DataVersion set to an empty string.
        /// </summary>
        private void QueryCallback(
                    string query,
                    UInt32 id,
                    UInt32 companyId,
                    string username,
                    string machinename,
                    string time,
                    string company,
                    bool backupEnabled,
                    string filename,
                    string path,
                    UInt32 backupStatus,
                    Int64 sizeBytes,
                    UInt32 errors,
                    UInt32 warnings,
                    UInt32 comments,
                    string version,
                    UInt32 splitCount,
                    bool OverdriveEnabled,
                    bool isBackupToOneDrive,
                    UInt32 oneDriveBackupStatus,
                    int priorityLevel)
        {
            // A backup row takes filename as BackupPath and casts both status codes to their
            // enums. The path column is not used here.
            if (query == typeof(Backup).Name)
            {
                Backup backup;

                backup.Id = id;
                backup.CompanyId = companyId;
                backup.CompanyName = company;
                backup.BackupPath = filename;
                backup.Time = time;
                backup.BackupStatus = (BackupState)backupStatus;
                backup.SizeBytes = sizeBytes;
                backup.DataVersion = version;
                backup.OneDriveBackupStatus = (OneDriveBackupStatus)oneDriveBackupStatus;

                _backups.Add(backup);
            }

            // A check-data row keeps the errors, warnings and comments counts along with
            // splitCount and version.
            if (query == typeof(CheckDataResult).Name)
            {
                CheckDataResult checkDataResult;

                checkDataResult.Id = id;
                checkDataResult.CompanyId = companyId;
                checkDataResult.CompanyName = company;
                checkDataResult.Time = time;
                checkDataResult.Errors = errors;
                checkDataResult.Warnings = warnings;
                checkDataResult.Comments = comments;
                checkDataResult.DataVersion = version;
                checkDataResult.SplitCount = splitCount;

                _checkDataResults.Add(checkDataResult);
            }

            // DataVersion is set to an empty string because the version column is not copied for
            // user rows.
            if (query == typeof(User).Name)
            {
                User user;

                user.Id = id;
                user.UserName = username;
                user.Client = machinename;
                user.LoginTime = time;
                user.CompanyName = company;
                user.DataVersion = "";

                _users.Add(user);
            }

            // A company row is the only kind that uses path, the backup flags and priorityLevel.
            if (query == typeof(Company).Name)
            {
                Company comp;

                comp.Id = id;
                comp.Path = path;
                comp.BackupEnabled = backupEnabled;
                comp.CompanyName = company;
                comp.DataVersion = version;
                comp.OverDriveEnabled = OverdriveEnabled;
                comp.IsOneDriveBackupEnabled = isBackupToOneDrive;
                comp.PriorityLevel = priorityLevel;

                _companies.Add(comp);
            }
        }

        /// <summary>
        /// Copies each native value into _settings for GetSettings to return. The fifth value,
        /// named lastBackupTime in the delegate type, is stored as RegularBackupStartingAt.
        /// </summary>
        private void GetSettingsCallback(
            bool dailyBackupEnabled,
            string dailyBackupTime,
            bool regularBackupEnabled,
            int regularBackupIntervalHours,
            string regularBackupStartingAt,
            int deleteBackupsOlderThanDays,
            int deleteCheckDataOlderThanDays,
            char backupDrive,
            int spaceLimitGB,
            bool limitReached,
            string mainBackupLocation,
            string backupLocationSubfolder,
            bool isEmailedNotificationsEnabled,
            UInt32 officeLicenseEntitlement)
        {
            _settings.DailyBackupEnabled = dailyBackupEnabled;
            _settings.DailyBackupTime = dailyBackupTime;
            _settings.RegularBackupEnabled = regularBackupEnabled;
            // In the default unchecked context these int-to-UInt32 casts wrap, so a native -1
            // reads as 4294967295.
            _settings.RegularBackupIntervalHours = (UInt32)regularBackupIntervalHours;
            _settings.RegularBackupStartingAt = regularBackupStartingAt;
            _settings.DeleteBackupsOlderThanDays = (UInt32)deleteBackupsOlderThanDays;
            _settings.DeleteCheckDataOlderThanDays = (UInt32)deleteCheckDataOlderThanDays;
            _settings.BackupDrive = backupDrive;
            _settings.SpaceLimitGB = (UInt32)spaceLimitGB;
            _settings.LimitReached = limitReached;
            _settings.MainBackupLocation = mainBackupLocation;
            _settings.BackupLocationSubfolder = backupLocationSubfolder;
            _settings.IsEmailNotificationEnabled = isEmailedNotificationsEnabled;
            // The last value is cast straight to the entitlement enum, so a number without a named
            // member is kept as is.
            _settings.OfficeLicenseEntitlement = (OfficeLicenseEntitlement)officeLicenseEntitlement;
        }


        /// <summary>
        /// Stores the values the native call reports. GetProxySettings copies them to the caller
        /// only after Success.
        /// </summary>
        private void GetProxySettingsCallback(
            bool useProxy,
            string proxyAddress,
            string proxyUser,
            string proxyPassword,
            string proxyDomain)
        {
            _proxySettings.UseProxy = useProxy;
            _proxySettings.ProxyAddress = proxyAddress;
            _proxySettings.UserName = proxyUser;
            _proxySettings.Password = proxyPassword;
            _proxySettings.Domain = proxyDomain;
        }

        /// <summary>
        /// Dispatches on _majorVersion because each of the four DLLs has a proxy import. The four
        /// strings are marshalled before the switch and freed after it on every path. The native
        /// order is address, domain, username, password, which differs from the order the proxy
        /// callback uses.
        /// </summary>
        public ServiceCallResult SetProxySettings(ProxySettings settings)
        {
            lock (_lock)
            {
                IntPtr pAddress = Marshal.StringToHGlobalAnsi(settings.ProxyAddress);
                IntPtr pDomain = Marshal.StringToHGlobalAnsi(settings.Domain);
                IntPtr pUsername = Marshal.StringToHGlobalAnsi(settings.UserName);
                IntPtr pPassword = Marshal.StringToHGlobalAnsi(settings.Password);

                // With no matching version no native call is made, and this UnknownVersion is
                // returned.
                ServiceCallResult result = ServiceCallResult.UnknownVersion;
                SelectConnection();
                if (_majorVersion == 21)
                {
                    result = ToServiceCallResult(ADMSetProxy_v21(
                        settings.UseProxy,
                      pAddress,
                      pDomain,
                      pUsername,
                      pPassword));
                }

                if (_majorVersion == 22)
                {

                    result = ToServiceCallResult(ADMSetProxy_v22(
                        settings.UseProxy,
                      pAddress,
                      pDomain,
                      pUsername,
                      pPassword));
                }

                if (_majorVersion == 23)
                {
                    result = ToServiceCallResult(ADMSetProxy_v23(
                        settings.UseProxy,
                      pAddress,
                      pDomain,
                      pUsername,
                      pPassword));
                }

                if (_majorVersion == 24)
                {
                    result = ToServiceCallResult(ADMSetProxy_v24(
                        settings.UseProxy,
                      pAddress,
                      pDomain,
                      pUsername,
                      pPassword));
                }

                // Freed whether or not any branch ran, since the buffers were allocated before the
                // switch.
                Marshal.FreeHGlobal(pAddress);
                Marshal.FreeHGlobal(pDomain);
                Marshal.FreeHGlobal(pUsername);
                Marshal.FreeHGlobal(pPassword);

                return result;
            }
        }

        /// <summary>
        /// Takes the callback pointer once and hands it to whichever version matches.
        /// GetProxySettingsCallback fills _proxySettings during the call.
        /// </summary>
        public ServiceCallResult GetProxySettings(ref ProxySettings settings)
        {
            lock (_lock)
            {
                IntPtr cb = Marshal.GetFunctionPointerForDelegate<AdminClient.GetProxySettingsDelegate>(_GetProxySettingsDelegate);
                // The preset 9 maps to UnknownVersion, so an unmatched version returns that and
                // leaves settings unchanged.
                int result = 9;
                SelectConnection();
                if (_majorVersion == 21)
                {
                    result = AdminGetProxySettings_v21(cb);
                }
                if (_majorVersion == 22)
                {
                    result = AdminGetProxySettings_v22(cb);
                }
                if (_majorVersion == 23)
                {
                    result = AdminGetProxySettings_v23(cb);
                }
                if (_majorVersion == 24)
                {
                    result = AdminGetProxySettings_v24(cb);
                }

                // settings is replaced only on Success, so on failure the caller's value stays as
                // passed.
                ServiceCallResult scResult = ToServiceCallResult(result);
                if (scResult == ServiceCallResult.Success)
                {
                    settings = _proxySettings;
                }
                return scResult;
            }
        }

        /// <summary>
        /// Always calls the version 24 entry. OnGetRegSettings fills _dataServiceRegSettings during
        /// the call, and the caller receives it only on Success.
        /// </summary>
        public ServiceCallResult GetDataServiceRegSettings(ref DataServiceRegSettings dataServiceRegSettings)
        {
            lock (_lock)
            {
                ServiceCallResult result = ToServiceCallResult(GetDataServiceRegSettings_v24(Marshal.GetFunctionPointerForDelegate<GetRegSettingsDelegate>(_GetRegSettingsDelegate)));

                if (result == ServiceCallResult.Success)
                {
                    dataServiceRegSettings = _dataServiceRegSettings;
                }

                return result;
            }
        }

        /// <summary>
        /// Sends the 22 values positionally, in the same order OnGetRegSettings receives them, so
        /// reading and then writing the settings returns each field to the same slot.
        /// </summary>
        public ServiceCallResult SetDataServiceRegSettings(DataServiceRegSettings dataServiceRegSettings)
        {
            lock (_lock)
            {
                return ToServiceCallResult(SetDataServiceRegSettings_v24(
                    dataServiceRegSettings.m_DataServiceLoggingEnabled,
                    dataServiceRegSettings.m_LogErrors,
                    dataServiceRegSettings.m_LogWarnings,
                    dataServiceRegSettings.m_LogInformation,
                    dataServiceRegSettings.m_LogVerbose,
                    dataServiceRegSettings.m_LogGeneral,
                    dataServiceRegSettings.m_LogCloud,
                    dataServiceRegSettings.m_LogHttpRequest,
                    dataServiceRegSettings.m_LogVerbQueue,
                    dataServiceRegSettings.m_LogBackgroundTasks,
                    dataServiceRegSettings.m_LogFileIO,
                    dataServiceRegSettings.m_DisableLogFileTruncation,
                    dataServiceRegSettings.m_ControlServiceLoggingEnabled,
                    dataServiceRegSettings.m_DisableUdp,
                    dataServiceRegSettings.m_DisableTrafficEncryption,
                    dataServiceRegSettings.m_RequestTimeoutEnabled,
                    dataServiceRegSettings.m_RequestTimeoutMs,
                    dataServiceRegSettings.m_DisableCrashDumps,
                    dataServiceRegSettings.m_DisableClientNotifications,
                    dataServiceRegSettings.m_EnableBackupLogging,
                    dataServiceRegSettings.m_EnableRestoreLogging,
                    dataServiceRegSettings.m_RetainSnapshots));
            }
        }

        /// <summary>
        /// Copies each native value into the field of the same name. GetDataServiceRegSettings
        /// reads the result after the call returns.
        /// </summary>
        private void OnGetRegSettings(
            bool dataServiceLoggingEnabled,
            bool logErrors,
            bool logWarnings,
            bool logInformation,
            bool logVerbose,
            bool logGeneral,
            bool logCloud,
            bool logHttpRequest,
            bool logVerbQueue,
            bool logBackgroundTasks,
            bool logFileIO,
            bool disableLogFileTruncation,
            bool controlServiceLoggingEnabled,
            bool disableUdp,
            bool disableTrafficEncryption,
            bool requestTimeoutEnabled,
            int requestTimeoutMs,
            bool disableCrashDumps,
            bool disableClientNotifications,
            bool enableBackupLogging,
            bool enableRestoreLogging,
            bool retainSnapshots)
        {
            _dataServiceRegSettings.m_DataServiceLoggingEnabled = dataServiceLoggingEnabled;
            _dataServiceRegSettings.m_LogErrors = logErrors;
            _dataServiceRegSettings.m_LogWarnings = logWarnings;
            _dataServiceRegSettings.m_LogInformation = logInformation;
            _dataServiceRegSettings.m_LogVerbose = logVerbose;
            _dataServiceRegSettings.m_LogGeneral = logGeneral;
            _dataServiceRegSettings.m_LogCloud = logCloud;
            _dataServiceRegSettings.m_LogHttpRequest = logHttpRequest;
            _dataServiceRegSettings.m_LogVerbQueue = logVerbQueue;
            _dataServiceRegSettings.m_LogBackgroundTasks = logBackgroundTasks;
            _dataServiceRegSettings.m_LogFileIO = logFileIO;
            _dataServiceRegSettings.m_DisableLogFileTruncation = disableLogFileTruncation;
            _dataServiceRegSettings.m_ControlServiceLoggingEnabled = controlServiceLoggingEnabled;
            _dataServiceRegSettings.m_DisableUdp = disableUdp;
            _dataServiceRegSettings.m_DisableTrafficEncryption = disableTrafficEncryption;
            _dataServiceRegSettings.m_RequestTimeoutEnabled = requestTimeoutEnabled;
            _dataServiceRegSettings.m_RequestTimeoutMs = requestTimeoutMs;
            _dataServiceRegSettings.m_DisableCrashDumps = disableCrashDumps;
            _dataServiceRegSettings.m_DisableClientNotifications = disableClientNotifications;
            _dataServiceRegSettings.m_EnableBackupLogging = enableBackupLogging;
            _dataServiceRegSettings.m_EnableRestoreLogging = enableRestoreLogging;
            _dataServiceRegSettings.m_RetainSnapshots = retainSnapshots;
        }

        /// <summary>
        /// The server path comes first and the local path second, matching the native order.
        /// UploadFile reverses both.
        /// </summary>
        public ServiceCallResult DownloadFile(string serverPath, string localPath)
        {
            lock (_lock)
            {
                IntPtr pServerPath = Marshal.StringToHGlobalAnsi(serverPath);
                IntPtr pLocalPath = Marshal.StringToHGlobalAnsi(localPath);

                int result = DownloadServerFile_v24(pServerPath, pLocalPath);

                Marshal.FreeHGlobal(pServerPath);
                Marshal.FreeHGlobal(pLocalPath);
                return ToServiceCallResult(result);
            }
        }

        /// <summary>
        /// The local path goes first here, the reverse of DownloadFile. Both buffers are freed
        /// before the result is mapped.
        /// </summary>
        public ServiceCallResult UploadFile(string localPath, string serverPath)
        {
            lock (_lock)
            {
                IntPtr pLocalPath = Marshal.StringToHGlobalAnsi(localPath);
                IntPtr pServerPath = Marshal.StringToHGlobalAnsi(serverPath);

                int result = UploadServerFile_v24(pLocalPath, pServerPath);

                Marshal.FreeHGlobal(pLocalPath);
                Marshal.FreeHGlobal(pServerPath);

                return ToServiceCallResult(result);
            }
        }

        /// <summary>
        /// Called once per server thread during GetServerThreadStatus_v24, appending one entry to
        /// _serverThreads.
        /// </summary>
        private void OnGetServerThreadStatusCallback(
            UInt32 threadId,
            string description,
            bool wasStarted,
            UInt32 lastShutdownCheckSecs)
        {
            ServerThread serverThread = new ServerThread();

            serverThread.m_dwThreadId = threadId;
            serverThread.m_Description = description;
            serverThread.m_wasStarted = wasStarted;
            serverThread.m_LastShutdownCheckSecs = lastShutdownCheckSecs;

            _serverThreads.Add(serverThread);
        }

        /// <summary>
        /// Clears and refills _serverThreads through the callback. On failure the caller's
        /// reference is left as passed.
        /// </summary>
        public ServiceCallResult GetServerThreadStatus(ref List<ServerThread> serverThreads)
        {
            lock (_lock)
            {
                _serverThreads.Clear();

                ServiceCallResult result = ToServiceCallResult(GetServerThreadStatus_v24(Marshal.GetFunctionPointerForDelegate<GetServerThreadStatusDelegate>(_GetServerThreadStatusDelegate)));

                if (result == ServiceCallResult.Success)
                {
                    // The caller receives the member list itself, not a copy, so the next call
                    // clears and refills the list the caller holds.
                    serverThreads = _serverThreads;
                }

                return result;
            }
        }

        /// <summary>
        /// Called once per connection during GetDataServiceConnectionList.
        /// </summary>
        private void OnGetDataServiceConnectionsCallback(
            UInt32 id,
            string ip,
            UInt32 connectedSecs,
            string user,
            string dataset,
            UInt32 type)
        {
            DataServiceConnection dataServiceConnection = new DataServiceConnection();

            dataServiceConnection.m_Id = id;
            dataServiceConnection.m_Ip = ip;
            dataServiceConnection.m_ConnectedSecs = connectedSecs;
            dataServiceConnection.m_User = user;
            dataServiceConnection.m_Dataset = dataset;
            // The numeric type is cast to ClientType and turned into text by ClientTypeHelper, so
            // m_Type holds a string rather than the number.
            dataServiceConnection.m_Type = ClientTypeHelper.ToString((ClientType)type);

            _dataServiceConnections.Add(dataServiceConnection);
        }

        /// <summary>
        /// The same clear, call and hand-over sequence as GetServerThreadStatus. On success the
        /// caller shares _dataServiceConnections with this instance.
        /// </summary>
        public ServiceCallResult GetDataServiceConnectionList(ref List<DataServiceConnection> dataServiceConnections)
        {
            lock (_lock)
            {
                _dataServiceConnections.Clear();

                ServiceCallResult result = ToServiceCallResult(GetDataServiceConnections_v24(Marshal.GetFunctionPointerForDelegate<GetDataServiceConnectionsDelegate>(_GetDataServiceConnectionsDelegate)));

                if (result == ServiceCallResult.Success)
                {
                    dataServiceConnections = _dataServiceConnections;
                }

                return result;
            }
        }

        /// <summary>
        /// Called once per company during GetCompanyExList. It copies the 22 native values one to
        /// one into a new CompanyEx.
        /// </summary>
        private void OnGetCompaniesExCallback(
            int id,
            string path,
            bool fBackupExclusion,
            string company,
            int dataMode,
            bool fCloudEnabled,
            string cloudClientId,
            int syncSettings,
            int priorityLevel,
            string lastCloudActivityTime,
            string dataSyncState,
            string fileSyncState,
            string verbSyncState,
            bool fInitialCloudTransferComplete,
            int fLockDown,
            int opInProgress,
            int dataMajorVersion,
            int changesetsNotComplete,
            int changesetsNotUploaded,
            int changesetsNotCommitted,
            bool fHasLock,
            string lastClashOwner)
        {
            CompanyEx companyEx = new CompanyEx();

            companyEx.m_Id = id;
            companyEx.m_Path = path;
            companyEx.m_fBackupExclusion = fBackupExclusion;
            companyEx.m_Company = company;
            companyEx.m_DataMode = dataMode;
            companyEx.m_fCloudEnabled = fCloudEnabled;
            companyEx.m_CloudClientId = cloudClientId;
            companyEx.m_SyncSettings = syncSettings;
            companyEx.m_PriorityLevel = priorityLevel;
            companyEx.m_LastCloudActivityTime = lastCloudActivityTime;
            companyEx.m_DataSyncState = dataSyncState;
            companyEx.m_FileSyncState = fileSyncState;
            companyEx.m_VerbSyncState = verbSyncState;
            companyEx.m_fInitialCloudTransferComplete = fInitialCloudTransferComplete;
            companyEx.m_fLockDown = fLockDown;
            companyEx.m_OpInProgress = opInProgress;
            companyEx.m_DataMajorVersion = dataMajorVersion;
            companyEx.m_ChangesetsNotComplete = changesetsNotComplete;
            companyEx.m_ChangesetsNotUploaded = changesetsNotUploaded;
            companyEx.m_ChangesetsNotCommitted = changesetsNotCommitted;
            companyEx.m_HasLock = fHasLock;
            companyEx.m_LastClashOwner = lastClashOwner;

            _companiesEx.Add(companyEx);
        }

        /// <summary>
        /// On success the caller receives _companiesEx itself, which the next call clears before
        /// refilling.
        /// </summary>
        public ServiceCallResult GetCompanyExList(ref List<CompanyEx> companyExList)
        {
            lock (_lock)
            {
                _companiesEx.Clear();

                ServiceCallResult result = ToServiceCallResult(GetCompaniesExList_v24(Marshal.GetFunctionPointerForDelegate<GetCompaniesExDelegate>(_GetCompaniesExDelegate)));


                if (result == ServiceCallResult.Success)
                {
                    companyExList = _companiesEx;
                }

                return result;
            }
        }

        /// <summary>
        /// Called once per open file session and appended to _fileSessions for GetFileSessions.
        /// </summary>
        private void OnQueryFileSessionsCallback(int connectionId, string host, string file, bool fWritable)
        {
            FileSession fileSession = new FileSession();

            fileSession.m_ConnectionId = connectionId;
            fileSession.m_Host = host;
            fileSession.m_File = file;
            fileSession.m_fWritable = fWritable;

            _fileSessions.Add(fileSession);
        }

        /// <summary>
        /// Clears, queries through the callback, and hands _fileSessions to the caller only on
        /// Success.
        /// </summary>
        public ServiceCallResult GetFileSessions(ref List<FileSession> fileSessions)
        {
            lock (_lock)
            {
                _fileSessions.Clear();

                ServiceCallResult result = ToServiceCallResult(QueryFileSessions_v24(Marshal.GetFunctionPointerForDelegate<QueryFileSessionsDelegate>(_QueryFileSessionsDelegate)));

                if (result == ServiceCallResult.Success)
                {
                    fileSessions = _fileSessions;
                }

                return result;
            }
        }

        /// <summary>
        /// Each call records one pair of memory counters as UInt32 values. QueryMemoryUsage
        /// collects every pair the native call reports.
        /// </summary>
        private void OnGetMemoryUsageCallback(UInt32 workingSetSize, UInt32 privateUsage)
        {
            MemUsage memUsage = new MemUsage();

            memUsage.m_WorkingSetSize = workingSetSize;
            memUsage.m_PrivateUsage = privateUsage;

            _memUsage.Add(memUsage);
        }

        /// <summary>
        /// The same sequence as the other list getters: clear, call with the field delegate, and
        /// hand the member list over on Success.
        /// </summary>
        public ServiceCallResult QueryMemoryUsage(ref List<MemUsage> memoryUsage)
        {
            lock (_lock)
            {
                _memUsage.Clear();

                ServiceCallResult result = ToServiceCallResult(GetMemoryUsage_v24(Marshal.GetFunctionPointerForDelegate<GetMemoryUsageDelegate>(_GetMemoryUsageDelegate)));

                if (result == ServiceCallResult.Success)
                {
                    memoryUsage = _memUsage;
                }

                return result;
            }
        }

        /// <summary>
        /// Records one request type with its call count. GetServiceCallName can turn that request
        /// type into a name.
        /// </summary>
        private void OnGetServiceCallCountCallback(UInt32 requestType, UInt32 callCount)
        {
            ServiceCallStat serviceCallStat = new ServiceCallStat();

            serviceCallStat.m_RequestType = requestType;
            serviceCallStat.m_CallCount = callCount;

            _ServiceCallStats.Add(serviceCallStat);
        }

        /// <summary>
        /// On success the caller shares _ServiceCallStats, and the next call clears and refills it.
        /// </summary>
        public ServiceCallResult QueryServiceCallStats(ref List<ServiceCallStat> serviceCallStats)
        {
            lock (_lock)
            {
                _ServiceCallStats.Clear();

                ServiceCallResult result = ToServiceCallResult(GetServiceCallCount_v24(Marshal.GetFunctionPointerForDelegate<GetServiceCallCountDelegate>(_GetServiceCallCountDelegate)));

                if (result == ServiceCallResult.Success)
                {
                    serviceCallStats = _ServiceCallStats;
                }

                return result;
            }
        }

        /// <summary>
        /// Overwrites rather than appends, so only the last name reported survives.
        /// </summary>
        private void OnGetServiceCallNameCallback(string serviceCallName)
        {
            _serviceCallName = serviceCallName;
        }

        /// <summary>
        /// Does not take _lock and does not examine the native result. It returns whatever
        /// OnGetServiceCallNameCallback last stored, which is an empty string before the first
        /// callback.
        /// </summary>
        public string GetServiceCallName(UInt32 requestType)
        {
            GetRequestName_v24(Marshal.GetFunctionPointerForDelegate<GetServiceCallNameDelegate>(_GetServiceCallNameDelegate), requestType);

            return _serviceCallName;
        }

        /// <summary>
        /// Overwrites _dataServiceInfo with the single string reported.
        /// </summary>
        private void OnGetDataServiceInfoCallback(string dataServiceInfo)
        {
            _dataServiceInfo = dataServiceInfo;
        }

        /// <summary>
        /// Like GetServiceCallName, it returns the field the callback last set. The field starts as
        /// an empty string and keeps its previous value if no callback arrives.
        /// </summary>
        public string GetServiceInfo()
        {
            QueryDataServiceInfo_v24(Marshal.GetFunctionPointerForDelegate<GetDataServiceInfoDelegate>(_GetDataServiceInfoDelegate));

            return _dataServiceInfo;
        }

        /// <summary>
        /// Sends the scheme as its int value and the three strings as ANSI buffers in user,
        /// password, domain order, then frees all three. It uses neither _lock nor SelectConnection
        /// and always targets version 24.
        /// </summary>
        public ServiceCallResult Authenticate(
            AuthScheme authScheme,
            string user,
            string password,
            string domain)
        {
            IntPtr pUser = Marshal.StringToHGlobalAnsi(user);
            IntPtr pPassword = Marshal.StringToHGlobalAnsi(password);
            IntPtr pDomain = Marshal.StringToHGlobalAnsi(domain);

            ServiceCallResult result =
                ToServiceCallResult(AuthenticateCredentials_v24((int)authScheme, pUser, pPassword, pDomain));

            Marshal.FreeHGlobal(pUser);
            Marshal.FreeHGlobal(pPassword);
            Marshal.FreeHGlobal(pDomain);

            return result;
        }

        /// <summary>
        /// Overwrites _cloudDatasetId with the id reported for the requested path.
        /// </summary>
        private void OnGetCloudDatasetIdCallback(string cloudDatasetId)
        {
            _cloudDatasetId = cloudDatasetId;
        }

        /// <summary>
        /// The field is not reset before the call. The returned value is whatever the callback last
        /// stored, which is an empty string before any.
        /// </summary>
        public string GetCloudDatasetId(string dataPath, bool checkConfig)
        {
            lock (_lock)
            {
                IntPtr pCallback = Marshal.GetFunctionPointerForDelegate<GetCloudDatasetIdDelegate>(_GetCloudDatasetIdDelegate);
                IntPtr pDataPath = Marshal.StringToHGlobalAnsi(dataPath);

                GetCloudDatasetId_v24(pCallback, pDataPath, checkConfig);

                Marshal.FreeHGlobal(pDataPath);

                return _cloudDatasetId;
            }
        }

        /// <summary>
        /// Appends each reported location, so a single native call can yield several.
        /// </summary>
        private void OnGetAvailableBackupLocationsCallback(string backupLocation)
        {
            _backupLocations.Add(backupLocation);
        }

        /// <summary>
        /// Does not take _lock. It clears, queries, and hands back the member list whatever the
        /// result, so on failure the caller still gets the list holding whatever locations arrived.
        /// </summary>
        public ServiceCallResult GetAvailableBackupLocations(ref List<string> availableBackupLocations)
        {
            _backupLocations.Clear();
            ServiceCallResult result = ToServiceCallResult(GetAvailableBackupLocations_v24(Marshal.GetFunctionPointerForDelegate<GetAvailableBackupLocationsDelegate>(_GetAvailableBackupLocationsDelegate)));

            // The assignment shares the member list with the caller, so the next call clears the
            // caller's list too.
            availableBackupLocations = _backupLocations;

            return result;
        }

        /// <summary>
        /// Marshals the data path, calls the one-argument version 24 delete, and frees the buffer
        /// before returning the mapped result.
        /// </summary>
        public ServiceCallResult DeleteDatasetFromSageDrive(string dataPath)
        {
            lock (_lock)
            {
                IntPtr pDataPath = Marshal.StringToHGlobalAnsi(dataPath);
                ServiceCallResult result = ToServiceCallResult(DeleteDatasetFromSageDrive_v24(pDataPath));

                Marshal.FreeHGlobal(pDataPath);

                return result;
            }
        }

        /// <summary>
        /// checkConfig is passed through unchanged. Unlike the version 22 form, no host argument is
        /// sent.
        /// </summary>
        public ServiceCallResult DeleteCollaborateFolder(string dataPath, bool checkConfig)
        {
            lock (_lock)
            {
                IntPtr pDataPath = Marshal.StringToHGlobalAnsi(dataPath);
                ServiceCallResult result = ToServiceCallResult(DeleteCollaborateFolder_v24(pDataPath, checkConfig));

                Marshal.FreeHGlobal(pDataPath);

                return result;
            }
        }

        /// <summary>
        /// Takes a cloud dataset id, such as one returned by GetCloudDatasetId, rather than a data
        /// path.
        /// </summary>
        public ServiceCallResult DeleteDatasetFromSageDriveFolder(string cloudDatasetId)
        {
            lock (_lock)
            {
                IntPtr pCloudDatasetId = Marshal.StringToHGlobalAnsi(cloudDatasetId);
                ServiceCallResult result = ToServiceCallResult(DeleteDatasetFromSageDriveFolder_V24(pCloudDatasetId));

                Marshal.FreeHGlobal(pCloudDatasetId);

                return result;
            }
        }

        /// <summary>
        /// Returns the native int unmapped rather than passing it through ToServiceCallResult, so
        /// callers get the raw code and not a ServiceCallResult.
        /// </summary>
        public int CreateBackupLocation(string backupLocation)
        {
            lock (_lock)
            {
                IntPtr pBackupLocation = Marshal.StringToHGlobalAnsi(backupLocation);
                int createDirError = CreateBackupLocation_V24(pBackupLocation);

                Marshal.FreeHGlobal(pBackupLocation);

                return createDirError;
            }
        }

        /// <summary>
        /// Returns the native bool directly. The priority level is passed through unchanged.
        /// </summary>
        public bool BecomeMainSite(string dataPath, int priorityLevel)
        {
            lock (_lock)
            {
                IntPtr pDataPath = Marshal.StringToHGlobalAnsi(dataPath);
                bool result = BecomeMainSite_v24(pDataPath, priorityLevel);

                Marshal.FreeHGlobal(pDataPath);

                return result;
            }
        }

        /// <summary>
        /// Appends one dump file name per call.
        /// </summary>
        private void OnQueryCrashDumpsCallback(string dumpfile)
        {
            _crashDumps.Add(dumpfile);
        }

        /// <summary>
        /// Does not take _lock. Like GetAvailableBackupLocations, it hands back the member list on
        /// every result.
        /// </summary>
        public ServiceCallResult QueryDumpFiles(ref List<string> dumpFiles)
        {
            _crashDumps.Clear();
            ServiceCallResult result = ToServiceCallResult(QueryCrashDumps_v24(Marshal.GetFunctionPointerForDelegate<QueryCrashDumpsDelegate>(_QueryCrashDumpsDelegate)));
            dumpFiles = _crashDumps;
            return result;
        }

        /// <summary>
        /// Casts the four event enums to their int values. The native call takes the data path
        /// before the parameter string, the reverse of this method's argument order.
        /// </summary>
        public ServiceCallResult RaiseEvent(EventScope eventScope, EventZone eventZone, EventType eventType, EventState eventState, string dataPath, string param)
        {
            lock (_lock)
            {
                IntPtr pParam = Marshal.StringToHGlobalAnsi(param);
                IntPtr pDataPath = Marshal.StringToHGlobalAnsi(dataPath);

                ServiceCallResult result = ToServiceCallResult(FireEvent_v24((int)eventScope, (int)eventZone, (int)eventType, (int)eventState, pDataPath, pParam));

                Marshal.FreeHGlobal(pParam);
                Marshal.FreeHGlobal(pDataPath);

                return result;
            }
        }

        /// <summary>
        /// Always calls the version 24 entry and returns its bool unchanged.
        /// </summary>
        public bool ClearBankCloudToken()
        {
            return ClearBankCloudToken_V24();
        }

        /// <summary>
        /// The same direct version 24 call as ClearBankCloudToken, with the bool passed through.
        /// </summary>
        public bool ClearSagePISigningKey()
        {
            return ClearSagePISigningKey_V24();
        }

        /// <summary>
        /// The gate for the other licence methods. Any _majorVersion of 24 or more calls the
        /// version 24 query, while lower values, including 0, return false without a native call.
        /// Example: after a successful Connect_Raw with 23, every licence method returns false.
        /// </summary>
        public bool SupportsLicenceCaching()
        {
            SelectConnection();
            return _majorVersion >= 24 ? SupportsLicenceCaching_V24() : false;
        }

        /// <summary>
        /// SelectConnection runs here and once more inside SupportsLicenceCaching before the clear
        /// is attempted.
        /// </summary>
        public bool ClearLicence()
        {
            SelectConnection();

            return SupportsLicenceCaching() ? ClearLicence_V24() : false;
        }

        /// <summary>
        /// Returns the value written into stores rather than the native return. stores starts
        /// false, so the answer is false if the native call leaves it unwritten.
        /// </summary>
        public bool StoresALicence()
        {
            SelectConnection();

            if (SupportsLicenceCaching())
            {
                bool stores = false;
                // The bool result of the native call is not used in the answer.
                StoresALicence_V24(ref stores);
                return stores;
            }
            return false;
        }

        /// <summary>
        /// Follows the same pattern as StoresALicence: the ref value, starting at false, is the
        /// answer.
        /// </summary>
        public bool AllowsLicenceToBeStored()
        {
            SelectConnection();

            if (SupportsLicenceCaching())
            {
                bool allows = false;
                AllowsLicenceToBeStored_V24(ref allows);
                return allows;
            }
            return false;
        }

        /// <summary>
        /// Unlike the two query methods above, this returns the native bool directly when caching
        /// is supported.
        /// </summary>
        public bool AllowLicenceToBeStored(bool allowLicenceToBeStored)
        {
            SelectConnection();
            return SupportsLicenceCaching() ? AllowLicenceToBeStored_V24(allowLicenceToBeStored) : false;
        }
        #endregion //Methods


        #region DelegateTypes      
        /// <summary>
        /// The native row signature shared by every QueryData type. AdminQueryData_v24 calls it
        /// through a raw pointer, so parameter order and types must match the native side exactly.
        /// </summary>
        private delegate void QueryCallbackDelegate(
            string query,
            UInt32 id,
            UInt32 companyId,
            string username,
            string machinename,
            string time,
            string company,
            bool backupEnabled,
            string filename,
            string path,
            UInt32 backupStatus,
            Int64 sizeBytes,
            UInt32 errors,
            UInt32 warnings,
            UInt32 comments,
            string version,
            UInt32 splitCount,
            bool overdriveEnabled,
            bool isBackupToOneDrive,
            UInt32 oneDriveBackupStatus,
            int priorityLevel);

        /// <summary>
        /// The fifth parameter is named lastBackupTime here, but GetSettingsCallback binds by
        /// position and stores it as RegularBackupStartingAt.
        /// </summary>
        private delegate void GetSettingsDelegate(
            bool dailyBackupEnabled,
            string dailyBackupTime,
            bool regularBackupEnabled,
            int regularBackupIntervalHours,
            string lastBackupTime,
            int deleteBackupsOlderThanDays,
            int deleteCheckDataOlderThanDays,
            char backupDrive,
            int spaceLimitGB,
            bool limitReached,
            string mainBackupLocation,
            string backupLocationSubfolder,
            bool isEmailedNotificationsEnabled,
            UInt32 officeLicenseEntitlement);

        /// <summary>
        /// Receives one id and one address per email-notification row.
        /// </summary>
        private delegate void GetToNotificationEmailAddressDelegate(UInt32 id, string toNotificationAddress);

        /// <summary>
        /// The order here is address, user, password, domain, which differs from the address,
        /// domain, username, password order of the proxy set imports.
        /// </summary>
        private delegate void GetProxySettingsDelegate(
            bool useProxy,
            string proxyAddress,
            string proxyUser,
            string proxyPassword,
            string proxyDomain);

        /// <summary>
        /// Lists the same 22 values in the same order as the set-registry imports, so one
        /// DataServiceRegSettings value serves both directions.
        /// </summary>
        private delegate void GetRegSettingsDelegate(
            bool dataServiceLoggingEnabled,
            bool logErrors,
            bool logWarnings,
            bool logInformation,
            bool logVerbose,
            bool logGeneral,
            bool logCloud,
            bool logHttpRequest,
            bool logVerbQueue,
            bool logBackgroundTasks,
            bool logFileIO,
            bool disableLogFileTruncation,
            bool controlServiceLoggingEnabled,
            bool disableUdp,
            bool disableTrafficEncryption,
            bool requestTimeoutEnabled,
            int requestTimeoutMs,
            bool disableCrashDumps,
            bool disableClientNotifications,
            bool enableBackupLogging,
            bool enableRestoreLogging,
            bool retainSnapshots);

        /// <summary>
        /// Receives one server thread per call.
        /// </summary>
        private delegate void GetServerThreadStatusDelegate(
            UInt32 threadId,
            string description,
            bool wasStarted,
            UInt32 lastShutdownCheckSecs);

        /// <summary>
        /// type arrives as a number and is converted to a ClientType name in the callback.
        /// </summary>
        private delegate void GetDataServiceConnectionsDelegate(
            UInt32 id,
            string ip,
            UInt32 connectedSecs,
            string user,
            string dataset,
            UInt32 type);

        /// <summary>
        /// Carries the 22 extended company columns, in the order OnGetCompaniesExCallback copies
        /// them.
        /// </summary>
        private delegate void GetCompaniesExDelegate(
            int id,
            string path,
            bool fBackupExclusion,
            string company,
            int dataMode,
            bool fCloudEnabled,
            string cloudClientId,
            int syncSettings,
            int priorityLevel,
            string lastCloudActivityTime,
            string dataSyncState,
            string fileSyncState,
            string verbSyncState,
            bool fInitialCloudTransferComplete,
            int fLockDown,
            int opInProgress,
            int dataMajorVersion,
            int changesetsNotComplete,
            int changesetsNotUploaded,
            int changesetsNotCommitted,
            bool fHasLock,
            string lastClashOwner);

        /// <summary>
        /// Receives one file session per call.
        /// </summary>
        private delegate void QueryFileSessionsDelegate(int connectionId, string host, string file, bool fWritable);

        /// <summary>
        /// Receives one pair of memory counters per call.
        /// </summary>
        private delegate void GetMemoryUsageDelegate(UInt32 workingSetSize, UInt32 privateUsage);

        /// <summary>
        /// Receives one request type and its call count per call.
        /// </summary>
        private delegate void GetServiceCallCountDelegate(UInt32 requestType, UInt32 callCount);

        /// <summary>
        /// Receives one name, which replaces the previous one.
        /// </summary>
        private delegate void GetServiceCallNameDelegate(string serviceCallName);

        /// <summary>
        /// Receives one string, stored in _dataServiceInfo.
        /// </summary>
        private delegate void GetDataServiceInfoDelegate(string dataServiceInfo);

        /// <summary>
        /// Each call supplies one dump file name, which OnQueryCrashDumpsCallback appends to
        /// _crashDumps.
        /// </summary>
        private delegate void QueryCrashDumpsDelegate(string dataServiceInfo);

        /// <summary>
        /// Receives the dataset id string that GetCloudDatasetId returns.
        /// </summary>
        private delegate void GetCloudDatasetIdDelegate(string cloudDatasetId);

        /// <summary>
        /// Receives one backup location per call.
        /// </summary>
        private delegate void GetAvailableBackupLocationsDelegate(string backupLocation);
        #endregion //DelegateTypes
    }
}
