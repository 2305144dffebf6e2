using System;
using System.Collections.Generic;
using System.ComponentModel;
using AccountsAdminDataService.Model;
using Druid.DataVirtualization;

namespace AccountsAdminService.Interfaces
{
    /// <summary>The admin program's data service: connection, settings, lists and licence caching.</summary>
    public interface IAccountsAdminClientDataService
    {
        string LastConnectionError { get; }
        string Server { get; }
        bool IsConnected { get; }
        /// <summary>
        /// Unlike Connect, this reports its outcome only through the callback.
        /// </summary>
        void ConnectAsync(string server, Action<ServiceResultMessageEnum> callback);
        ServiceResultMessageEnum Connect(string host);
        ServiceResultMessageEnum Connect(string host, string appName);
        ServiceResultMessageEnum Connect_Raw(string host, int majorVersion);
        ServiceResultMessageEnum Connect_Raw(string host, string appName);
        void Disconnect();

        /// <summary>
        /// Load and save calls report their outcome in the out parameter, separately from the
        /// object they load.
        /// </summary>
        Settings LoadSettings(out ServiceResultMessageEnum result);
        void SaveSettings(Settings settings, out ServiceResultMessageEnum result);
        ProxySettings LoadProxySettings(out ServiceResultMessageEnum result);
        void SaveProxySettings(ProxySettings settings, out ServiceResultMessageEnum result);
        bool SetBackupEnabled(IEnumerable<CompanyItem> companies);
        bool SetOneDriveBackupEnabled(IEnumerable<CompanyItem> companies);

        int GetFetchCount<T>(IEnumerable<FilterDescriptor> filters = null);
        /// <summary>
        /// overallCount comes back with each page, so a caller sizing a virtualizing list needs no
        /// separate count call; leaving sortDescriptions and filters null is the default.
        /// </summary>
        IList<T> GetRange<T>(int startIndex, int pageCount, out int overallCount,
            SortDescriptionCollection sortDescriptions = null, IEnumerable<FilterDescriptor> filters = null);
        bool DeleteObjects<T>(IEnumerable<uint> selectedIds, bool deleteSelection);
        bool AddCachedItem(ModelItemBase itemToAdd);
        bool RemoveCachedItem(ModelItemBase itemToRemove);
        uint FlushCachedItems<T>(out ServiceResultMessageEnum result);
        ServiceResultMessageEnum SaveEmailNotificationsToConfig(bool empty);
        void GetTotalBackupSize(Action<long> callback);
        int CreateBackupLocation(string backupLocation);

        /// <summary>
        /// Of the licence members, only ClearLicence and AllowLicenceToBeStored change state and
        /// report a result; the rest are yes/no queries.
        /// </summary>
        bool CanClearLicence();
        ServiceResultMessageEnum ClearLicence();
        bool StoresALicence();
        bool AllowsLicenceToBeStored();
        ServiceResultMessageEnum AllowLicenceToBeStored(bool allowLicenceToBeStored);
        bool SuportsLicenceCaching();
    }

    /// <summary>Hands a virtualizing list the provider of its items.</summary>
    public interface IVirtualizedDataProvider
    {
        IItemsProvider<T> GetVirtualizationProvider<T>();
    }

    /// <summary>The admin program's control service: starts and stops the data service and reports on it.</summary>
    public interface IAccountsAdminControlService
    {
        ServiceResultMessageEnum Connect(string server, int majorVersion, string appName);
        ServiceResultMessageEnum Start(string server);
        ServiceResultMessageEnum Shutdown(string server);
        /// <summary>
        /// The return value is the outcome of the request itself; status is meaningful only when
        /// that outcome is a success.
        /// </summary>
        ServiceResultMessageEnum GetServerStatus(string server, out ServiceStatusEnum status);
        ServiceResultMessageEnum GetConnectedUsers(string server, out IEnumerable<UserItem> users);
        int GetServiceVersion();
        bool IsControlServiceConnected();
        void SetControlServiceConnected(bool connected);
        /// <summary>
        /// The service status is kept here as a plain int; ServiceStatusEnum converts to and from
        /// it by number.
        /// </summary>
        int GetServiceStatus();
        void SetServiceStatus(int status);
        string GetSelectedServer();
        void SetSelectedServer(string server);
    }
}
