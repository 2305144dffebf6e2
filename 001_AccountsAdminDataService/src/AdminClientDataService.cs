/*
 * Wraps an AdminClient session with a backup server behind the admin data service and virtualized
 * data provider interfaces. The connect methods create the client and register a closed-connection
 * callback. Ordinary connects also probe GetSettings before the service counts as connected, while
 * Disconnect and the closed callback reset the shared _ac, _isConnected and _server state.
 * Settings, proxy and backup-flag methods convert between model objects and teldaLix types, and
 * many server results pass through CheckDataServiceResult, which disconnects and broadcasts an
 * MvvmLight notification on failure. Paged views call GetFetchCount and GetRange, which pick a
 * Load method by the item type's name while holding one shared lock. Email notification addresses
 * live in a local cache that the add, remove and delete methods edit, and that FlushCachedItems or
 * SaveEmailNotificationsToConfig send back to the server.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using AccountsAdminDataService.Model;
using Druid.Core.Extensions;
using AccountsAdminService.Interfaces;
using teldaLix;

using System.Threading.Tasks;
using BackupItem = AccountsAdminDataService.Model.BackupItem;
using Settings = AccountsAdminDataService.Model.Settings;
using ProxySettings = AccountsAdminDataService.Model.ProxySettings;

namespace AccountsAdminDataService
{
    /// <summary>
    /// Data methods rely on the session created by a Connect call. After Disconnect or a lost
    /// connection, _ac is null until the next Connect builds a new client.
    /// </summary>
    public class AdminClientDataService : IAccountsAdminClientDataService, IVirtualizedDataProvider
    {
        #region Private fields

        private const string DefaultApplicationName = "Sage Accounts Backup Manager";
        private const ClientType DefaultClientType = ClientType.File;
        /// <summary>
        /// Stamped as DataVersion on every UserItem built by LoadUserItems. Companies, backups and
        /// check results instead take their version from the server record through
        /// CheckForDataVersion.
        /// </summary>
        private const string VersionString = "v24";
        /// <summary>
        /// Used by every connect path except the Connect_Raw overload that takes an explicit major
        /// version. Ordinary connects never send a version, because AdminClient.Connect is called
        /// without one.
        /// </summary>
        private const int DefaultMajorVersion = 24;

        /// <summary>
        /// Created lazily by ConnectInternal and set back to null by CloseConnection. A reconnect
        /// therefore always starts with a new client and a freshly registered closed-connection
        /// callback.
        /// </summary>
        private AdminClient _ac;
        /// <summary>
        /// Set true only after a connect succeeds, plus the settings probe for non-raw connects.
        /// The settings, backup-flag and paging methods check it before they touch _ac.
        /// </summary>
        private bool _isConnected;
        /// <summary>
        /// Host of the current session, exposed through Server; it is empty while disconnected.
        /// </summary>
        private string _server = string.Empty;

        // Used to allow only one operation at a time
        private object _theDoor = new object();
        /// <summary>
        /// Tells a loaded but empty cache apart from one that was never loaded. Once this is true,
        /// reads are served from _cachedEmailNotificationitems even if it holds no addresses, until
        /// FlushCachedItems resets it.
        /// </summary>
        private bool _hasCachedEmailNotifications;
        /// <summary>
        /// Local working copy of the notification addresses. Add, remove and DeleteObjects edit it
        /// without a server call; FlushCachedItems and SaveEmailNotificationsToConfig send
        /// addresses back. Duplicate detection depends on how EmailNotificationItem defines
        /// equality.
        /// </summary>
        private HashSet<EmailNotificationItem> _cachedEmailNotificationitems = new HashSet<EmailNotificationItem>();

        #endregion

        public AdminClientDataService()
        {
        }

        /// <summary>
        /// Runs the ordinary Connect on a thread-pool task and hands its result to callback from a
        /// continuation. No scheduler is given, so this code does not marshal the callback to the
        /// UI thread. Connect here runs outside _theDoor.
        /// </summary>
        public void ConnectAsync(string server, Action<ServiceResultMessageEnum> callback)
        {
            Task<ServiceResultMessageEnum> connectTask =
                System.Threading.Tasks.Task.Factory.StartNew<ServiceResultMessageEnum>(() => Connect(server));

            connectTask.ContinueWith(t => {
                callback(t.Result);
                });
        }

        /// <summary>
        /// Cleared at the start of every connect attempt and filled only from a caught exception's
        /// message. A connect that fails with a returned error code leaves it empty.
        /// </summary>
        public string LastConnectionError { get; private set; }

        /// <summary>
        /// Raw connects skip the GetSettings probe and pass an explicit major version; this
        /// overload keeps the default application name.
        /// </summary>
        public ServiceResultMessageEnum Connect_Raw(string host, int majorVersion)
        {
            return this.ConnectInternal(host, DefaultApplicationName, DefaultClientType, majorVersion, true);
        }

        /// <summary>
        /// Raw connect with a caller-chosen application name and the default major version.
        /// </summary>
        public ServiceResultMessageEnum Connect_Raw(string host, string appName)
        {
            return this.ConnectInternal(host, appName, DefaultClientType, DefaultMajorVersion, true);
        }

        /// <summary>
        /// Ordinary connect: after the client accepts, GetSettings must also succeed before the
        /// service counts as connected.
        /// </summary>
        public ServiceResultMessageEnum Connect(string host)
        {
            return this.ConnectInternal(host, DefaultApplicationName, DefaultClientType, DefaultMajorVersion);
        }

        public ServiceResultMessageEnum Connect(string host, string appName)
        {
            return this.ConnectInternal(host, appName, DefaultClientType, DefaultMajorVersion);            
        }

        /// <summary>
        /// Shared by all four connect entry points. The AdminClient's code is cast straight into
        /// ServiceResultMessageEnum, so both enums must keep matching numeric values. Exceptions
        /// never escape: a missing native DLL maps to SecurityDllNotFound and anything else maps to
        /// OtherDataServiceError, with the message kept in LastConnectionError.
        /// </summary>
        private ServiceResultMessageEnum ConnectInternal(string host, string appName, ClientType clientType, int majorVersion = DefaultMajorVersion, bool isRawConnect = false)
        {
            this.LastConnectionError = string.Empty;

            ServiceResultMessageEnum result = (ServiceResultMessageEnum)(-1);

            try
            {
                // A repeat connect reuses the existing client, so the closed-connection handler is
                // registered only once per client object.
                if (_ac == null)
                {
                    _ac = new AdminClient();
                    _ac.SetConnectionClosedCallback(HandleConnectionClosed);
                }

                if (isRawConnect)
                {
                    // Only the raw path passes majorVersion on to the server.
                    result = (ServiceResultMessageEnum)_ac.Connect_Raw(host, majorVersion, appName, clientType);
                }
                else
                {
                    result = (ServiceResultMessageEnum)_ac.Connect(host, appName, clientType);
                }

                if (result == ServiceResultMessageEnum.ResultSuccess)
                {
                    // when connecting as a guest we can't call 'GetSettings', since this
                    // function is restricted to administrators and managers only. Let it
                    // catch the access denied error which follows the successful connect request.
                    if (!isRawConnect)
                    {
                        var data = new teldaLix.Settings();
                        // Probe call. If it fails, its code is returned and IsConnected stays
                        // false, although the client created above stays in _ac.
                        result = (ServiceResultMessageEnum)_ac.GetSettings(ref data);

                        if (result != ServiceResultMessageEnum.ResultSuccess)
                        {
                            return result;
                        }
                    }                    
                    // Reached only when the connect succeeded and, for ordinary connects, the
                    // probe too. Only here does the session become visible to the rest of the
                    // class.
                    IsConnected = true;
                    _server = host;
                }
            }
            catch (DllNotFoundException dllnfe)
            {
                LastConnectionError = dllnfe.Message;
                result = ServiceResultMessageEnum.SecurityDllNotFound;
            }
            catch (Exception ex)
            {
                result = ServiceResultMessageEnum.OtherDataServiceError;
                LastConnectionError = ex.Message;
            }

            return result;
        }
     
        /// <summary>
        /// Invoked by AdminClient when the link drops. Passing true skips the explicit Disconnect
        /// call on a link that is already gone, then the connection-closed message is broadcast so
        /// views can react.
        /// </summary>
        private void HandleConnectionClosed(ref long connectionId)
        {
            CloseConnection(true);
            SendDataServiceMessage((ServiceResultMessageEnum)(-1), Properties.Resources.DataService_ConnectionClosedMessage);
        }

        /// <summary>
        /// Wraps the code and text in an MvvmLight
        /// NotificationMessage&lt;ServiceResultMessageEnum&gt; sent on the default Messenger, so
        /// subscribers must register for that exact message type.
        /// </summary>
        private void SendDataServiceMessage(ServiceResultMessageEnum message, string notification)
        {
            Action send = () =>
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage<ServiceResultMessageEnum>(message, notification));
            // Off the UI thread, CheckBeginInvokeOnUI calls Dispatcher.BeginInvoke(Delegate, object[]), which Mono lacks.
            var ui = GalaSoft.MvvmLight.Threading.DispatcherHelper.UIDispatcher;
            // On a background thread with a known UI dispatcher, the send is queued explicitly.
            // Otherwise MvvmLight's helper handles it, running the send at once when already on
            // the UI thread.
            if (ui != null && !ui.CheckAccess())
                ui.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, send);
            else
                GalaSoft.MvvmLight.Threading.DispatcherHelper.CheckBeginInvokeOnUI(send);
        }


        #region IAdminClientDataService Implementation

        public string Server => _server;

        /// <summary>
        /// Only ConnectInternal and CloseConnection change this value, through the private setter.
        /// </summary>
        public bool IsConnected
        {
            get { return _isConnected; }
            private set { _isConnected = value; }
        }
     
        /// <summary>
        /// User-initiated close: the client gets a Disconnect call before the local state is reset.
        /// </summary>
        public void Disconnect()
        {            
            CloseConnection(false);
        }

        /// <summary>
        /// Always ends with _ac null, IsConnected false and _server empty, whatever the server call
        /// does. Errors from Disconnect are swallowed so that this reset is never skipped.
        /// </summary>
        private void CloseConnection(bool connectionLost)
        {
            if (!connectionLost)
            {
                try
                {
                    if (_ac?.IsConnected() == true)
                    {
                        _ac.Disconnect();
                    }
                }
                catch { }
            }
            
            IsConnected = false;
            _ac = null;
            _server = string.Empty;
        }

       
        #region BACKUP ENABLE -DISABLE

        /// <summary>
        /// Sends only Id and BackupEnabled, taken from IsSelected, for each company; other Company
        /// fields stay at their defaults in the request. Returns false without a server call when
        /// not connected. A failed call disconnects through CheckDataServiceResult.
        /// </summary>
        public bool SetBackupEnabled(IEnumerable<CompanyItem> companies)
        {
            if (IsConnected)
            {
                List<Company> convertedItems = new List<Company>();

                foreach (var item in companies)
                {
                    convertedItems.Add(
                        new Company() {Id = item.Id, BackupEnabled = item.IsSelected}
                    );
                }

                return CheckDataServiceResult(_ac.SetBackupEnabled(convertedItems));
            }
            

            return false;
        }

        /// <summary>
        /// Same shape as SetBackupEnabled, but carries IsBackupToOneDrive into
        /// IsOneDriveBackupEnabled.
        /// </summary>
        public bool SetOneDriveBackupEnabled(IEnumerable<CompanyItem> companies)
        {
            if (IsConnected)
            {
                List<Company> convertedItems = new List<Company>();

                foreach (var item in companies)
                {
                    convertedItems.Add(
                        new Company() {Id = item.Id, IsOneDriveBackupEnabled = item.IsBackupToOneDrive}
                    );
                }

                var result = _ac.SetOneDriveBackupEnabled(convertedItems);

                // A result equal to the enum's default value returns false at once. It skips the
                // disconnect and broadcast that CheckDataServiceResult performs for other
                // failures.
                return result != default(ServiceCallResult) && CheckDataServiceResult(result);
            }
            return false;
        }

        #endregion

        private bool CheckDataServiceResult(ServiceCallResult result) 
        { 
            return CheckDataServiceResult((ServiceResultMessageEnum)result);
        }

        /// <summary>
        /// Central failure policy: anything other than ResultSuccess disconnects the session and
        /// broadcasts the code with its enum description. After one failed call, later calls fail
        /// their IsConnected checks until the user reconnects.
        /// </summary>
        private bool CheckDataServiceResult(ServiceResultMessageEnum result)
        {
            if (result == ServiceResultMessageEnum.ResultSuccess)
            {
                return true;
            }

            Disconnect();
            SendDataServiceMessage(result, result.GetEnumDescription());
            return false;
        }

        private string GetLoadingContext(string name)
        {
            switch (name)
            {
                case "CompanyOverviewItem":
                case "OverviewItem":
                    return Properties.Resources.DataService_LoadingOverviewContext;
                case "BackupItem":
                    return Properties.Resources.DataService_LoadingBackupsContext;
                case "CheckDataItem":
                    return Properties.Resources.DataService_LoadingCheckDataContext;
                case "CompanyItem":
                    return Properties.Resources.DataService_LoadingCompaniesContext;
                case "UserItem":
                    return Properties.Resources.DataService_LoadingUsersContext;
                default:
                    return Properties.Resources.DataService_UnknownContext;
            }
        }

        private void NotifyIfError(ServiceCallResult result, string context)
        {
            NotifyIfError((ServiceResultMessageEnum)result, context);
        }

        private void NotifyIfError(ServiceResultMessageEnum result, string context)
        {
            if (result != ServiceResultMessageEnum.ResultSuccess)
            {
                var error = string.Concat(result.GetEnumDescription(), " (", context, ")");
                SendDataServiceMessage(result, error);
            }
        }

        #region Settings

        /// <summary>
        /// Loads the server settings 
        /// </summary>
        public Settings LoadSettings(out ServiceResultMessageEnum result)
        {
            // Returns null unless connected and GetSettings succeeds. result carries only that
            // first call's code. If the file-type or drive step fails, a settings object is still
            // returned with those parts unfilled, after the session has been disconnected.
            Settings settings = null;
            // AccessDenied is what a caller sees when no session exists.
            result = ServiceResultMessageEnum.AccessDenied;

            if (IsConnected)
            {
                // get general settings
                teldaLix.Settings data = new teldaLix.Settings();
                result = (ServiceResultMessageEnum)_ac.GetSettings(ref data);

                if (CheckDataServiceResult(result))
                {
                    // Maps the server record field by field. RegularBackupIntervalHours is
                    // narrowed from uint to int, and the drive char becomes a one-character
                    // string; SaveSettings reverses both conversions.
                    settings = new Settings
                    {
                        IsRegularBackupEnabled = data.RegularBackupEnabled,
                        IsDailyBackupEnabled = data.DailyBackupEnabled,
                        DailyBackupAt = data.DailyBackupTime,
                        BackupInterval = (int) data.RegularBackupIntervalHours,
                        DeleteBackupsOlderThanDays = data.DeleteBackupsOlderThanDays,
                        DeleteCheckDataOlderThanDays = data.DeleteCheckDataOlderThanDays,
                        RegularBackupStartingAt = data.RegularBackupStartingAt,
                        DiskSpaceLimit = data.SpaceLimitGB,
                        BackupDrive = data.BackupDrive.ToString(),
                        IsUnderDiskSpaceLimit = data.LimitReached,
                        MainBackupLocation = data.MainBackupLocation,
                        BackupLocationSubfolder = data.BackupLocationSubfolder,
                        IsEmailNotificationsEnabled = data.IsEmailNotificationEnabled,
                        OfficeLicenseEntitlementEnum = data.OfficeLicenseEntitlement
                    };
                    
                    // Get all backup file type settings        
                    BackupFileTypes backupFileTypes = new BackupFileTypes();

                    // Each later stage runs only if the one before it succeeded. Each stage goes
                    // through CheckDataServiceResult, so a failure here also ends the session.
                    if (CheckDataServiceResult(_ac.GetBackupTypeSettings(ref backupFileTypes)))
                    {
                        settings.AccountsDataEnabled = backupFileTypes.AccountsDataEnabled;
                        settings.ReportsEnabled = backupFileTypes.ReportsEnabled;
                        settings.LayoutsEnabled = backupFileTypes.LayoutsEnabled;
                        settings.AttachmentsEnabled = backupFileTypes.AttachmentsEnabled;
                        settings.ImagesEnabled = backupFileTypes.ImagesEnabled;
                        settings.ArchivesEnabled = backupFileTypes.ArchivesEnabled;
                        settings.TmailDatabaseEnabled = backupFileTypes.TmailDatabaseEnabled;
                        settings.HmrcSubmissionsEnabled = backupFileTypes.HmrcSubmissionsEnabled;

                        // Get fixed drives on server
                        var fixedDrives = new List<string>();
                        if (CheckDataServiceResult(_ac.GetServerFixedDrives(ref fixedDrives)))
                        {
                            var locations = new List<string>();
                            // Extra locations are optional. This call is compared with NoError
                            // directly, so its failure just leaves the list as the fixed drives,
                            // without disconnecting.
                            if (_ac.GetAvailableBackupLocations(ref locations) == ServiceCallResult.NoError)
                            {
                                fixedDrives.AddRange(locations);
                            }

                            // Makes sure the saved main location appears in the list. Each
                            // candidate and the main location get the same subfolder combined onto
                            // them and are compared ignoring case. For example, with candidates
                            // C:\ and E:\ and main D:\, nothing matches, Find returns null and D:\
                            // is appended.
                            if (string.IsNullOrEmpty(fixedDrives.Find(x =>
                                string.Compare(
                                    HelperUtils.CombinePaths(x, settings.BackupLocationSubfolder),
                                    HelperUtils.CombinePaths(settings.MainBackupLocation, settings.BackupLocationSubfolder),
                                        true) == 0)))
                            {
                                fixedDrives.Add(settings.MainBackupLocation);
                            }

                            settings.AvailableBackupLocations = fixedDrives;
                        }
                    }

                    // Runs last, after every property including the location list has been
                    // assigned.
                    settings.CleanAll();
                }
            }
         
            return settings;
        }

        public ProxySettings LoadProxySettings(out ServiceResultMessageEnum result)
        {
            // Same contract as LoadSettings: without a session it returns null and AccessDenied,
            // and when the server call fails it returns null and disconnects.
            ProxySettings modelSettings = null;
            result = ServiceResultMessageEnum.AccessDenied;

            if (IsConnected)
            {
                teldaLix.ProxySettings settings = new teldaLix.ProxySettings();
                result = (ServiceResultMessageEnum)_ac.GetProxySettings(ref settings);

                if (CheckDataServiceResult(result))
                {
                    modelSettings = new ProxySettings
                    {
                        UseProxy = settings.UseProxy,
                        Address = settings.ProxyAddress,
                        Username = settings.UserName,
                        Password = settings.Password,
                        Domain = settings.Domain
                    };
                }
            }

            return modelSettings;
        }

        public void SaveProxySettings(ProxySettings settings, out ServiceResultMessageEnum result)
        {
            result = ServiceResultMessageEnum.AccessDenied;

            if (IsConnected)
            {
                // Null strings become empty before sending. The server result is handed back as is
                // and does not pass through CheckDataServiceResult, so a failed save leaves the
                // session open.
                teldaLix.ProxySettings advSettings = new teldaLix.ProxySettings()
                {
                    UseProxy = settings.UseProxy,
                    ProxyAddress = settings.Address ?? string.Empty,
                    UserName = settings.Username ?? string.Empty,
                    Password = settings.Password ?? string.Empty,
                    Domain = settings.Domain ?? string.Empty
                };

                result = (ServiceResultMessageEnum)_ac.SetProxySettings(advSettings);
            }
        }

        public void SaveSettings(Settings settings, out ServiceResultMessageEnum result)
        {
            result = ServiceResultMessageEnum.AccessDenied;

            if (IsConnected)
            {
                // BackupDrive must be a non-empty string, because only its first character is
                // sent: "D" and "D:\" both become 'D', and an empty string throws on the index.
                var dataSettings = new teldaLix.Settings
                {
                    RegularBackupEnabled = settings.IsRegularBackupEnabled,
                    DailyBackupEnabled = settings.IsDailyBackupEnabled,
                    DailyBackupTime = settings.DailyBackupAt,
                    RegularBackupIntervalHours = (uint) settings.BackupInterval,
                    DeleteBackupsOlderThanDays = settings.DeleteBackupsOlderThanDays,
                    DeleteCheckDataOlderThanDays = settings.DeleteCheckDataOlderThanDays,
                    RegularBackupStartingAt = settings.RegularBackupStartingAt,
                    BackupDrive = settings.BackupDrive.ToCharArray()[0],
                    SpaceLimitGB = settings.DiskSpaceLimit,
                    MainBackupLocation = settings.MainBackupLocation,
                    BackupLocationSubfolder = settings.BackupLocationSubfolder,
                    IsEmailNotificationEnabled = settings.IsEmailNotificationsEnabled
                };

                ServiceResultMessageEnum resultGeneralSettings = (ServiceResultMessageEnum)_ac.SetSettings(dataSettings);
                // Placeholder for the file-type result when that step never runs. It is read only
                // in the final branch, which is reached only after the general save succeeded, so
                // by then SaveBackupTypeSettings has replaced it.
                ServiceResultMessageEnum resultFileTypeSetting = ServiceResultMessageEnum.OperationTimeout;

                // General settings are saved first; a failure there disconnects and skips the file
                // types.
                if (CheckDataServiceResult(resultGeneralSettings))
                {
                    SaveBackupTypeSettings(settings, out resultFileTypeSetting);
                }

                // Reports the general-settings code when that step failed, otherwise the file-type
                // code. For example, general ResultSuccess with file types AccessDenied yields
                // AccessDenied.
                if (resultGeneralSettings == ServiceResultMessageEnum.ResultSuccess &&
                    resultFileTypeSetting == ServiceResultMessageEnum.ResultSuccess)
                {
                    result = ServiceResultMessageEnum.ResultSuccess;
                }
                else if (resultGeneralSettings != ServiceResultMessageEnum.ResultSuccess)
                {
                    result = resultGeneralSettings;
                }
                else
                {
                    result = resultFileTypeSetting;
                }
            }
        }
        
        /// <summary>
        /// Writes the eight file-type flags and returns the raw result without checking it.
        /// SaveSettings, its caller, makes that result its own without disconnecting on failure.
        /// </summary>
        private void SaveBackupTypeSettings(Settings settings, out ServiceResultMessageEnum result)
        {
            result = ServiceResultMessageEnum.AccessDenied;

            if (IsConnected)
            {
                var backupfileSetting = new BackupFileTypes
                {
                    AccountsDataEnabled = settings.AccountsDataEnabled,
                    ReportsEnabled = settings.ReportsEnabled,
                    LayoutsEnabled = settings.LayoutsEnabled,
                    AttachmentsEnabled = settings.AttachmentsEnabled,
                    ImagesEnabled = settings.ImagesEnabled,
                    ArchivesEnabled = settings.ArchivesEnabled,
                    TmailDatabaseEnabled = settings.TmailDatabaseEnabled,
                    HmrcSubmissionsEnabled = settings.HmrcSubmissionsEnabled
                };

                var fileTypeSettingsResult = _ac.SetBackupTypeSettings(backupfileSetting);

                result = (ServiceResultMessageEnum)fileTypeSettingsResult;
            }
        }
        #endregion
        #region USERS

        /// <summary>
        /// Pages users straight from the server with the caller's sort and filter lists.
        /// </summary>
        private IEnumerable<UserItem> LoadUserItems(uint startIndex, uint pageCount,
            List<SortCriterion> sortCriteria, List<FilterCriterion> filterCriteria, ref uint count,
            out ServiceResultMessageEnum result)
        {
            List<UserItem> users = new List<UserItem>();

            List<User> data = new List<User>();

            if (sortCriteria != null && sortCriteria.Count > 0)
            {
                var criteria = sortCriteria[0];

                // For the ClientType column the requested direction is inverted before the query.
                // The flipped criterion is written back into the caller's list, which is what the
                // query receives.
                if (criteria.Column == ColumnName.ClientType)
                {
                    criteria.Descending = !criteria.Descending;
                    sortCriteria[0] = criteria;
                }
            }

            result = (ServiceResultMessageEnum)_ac.QueryData(startIndex, pageCount, ref data, ref count, sortCriteria, filterCriteria);

            // A failed query disconnects and yields an empty list.
            if (CheckDataServiceResult(result))
            {
                foreach (var item in data)
                {
                    UserItem aUser = new UserItem
                    {
                       Id = item.Id, 
                       UserName = item.UserName,
                       Client = item.Client,
                       CompanyName = item.CompanyName,
                       DataVersion = VersionString
                    };

                    DateTime dt;
                    // LoginTime arrives as text and is parsed with current-culture rules. Text
                    // that does not parse leaves LoginTime at its default.
                    if (DateTime.TryParse(item.LoginTime, out dt))
                    {
                        aUser.LoginTime = dt;
                    }

                    users.Add(aUser);
                }
            }

            return users;
        }
        #endregion
        #region OVERVIEW
        /// <summary>
        /// Builds one card for each company on the requested page. Companies are read with no sort
        /// or caller filters, though LoadCompanyItems still adds its priority filter. Each company
        /// then costs several more server calls through LoadOverviewItems. A company whose overview
        /// fails is left out, and result ends with the outcome of the last company processed, which
        /// GetRange checks.
        /// </summary>
        private IEnumerable<CompanyOverviewItem> LoadCompanyOverviewItems(uint startIndex, uint pageCount, List<SortCriterion> sortCriteria, List<FilterCriterion> filterCriteria, ref uint count, out ServiceResultMessageEnum result)
        {
            List<CompanyOverviewItem> items = new List<CompanyOverviewItem>();
            var resultCollection = LoadCompanyItems(startIndex, pageCount, null, null, ref count, out result);

            if (result == ServiceResultMessageEnum.ResultSuccess)
            {
                foreach(var company in resultCollection)
                {
                    IEnumerable<OverviewItem> overviewItems = LoadOverviewItems(company, out result);

                    if (result == ServiceResultMessageEnum.ResultSuccess)
                    {
                        var overviewItem = new CompanyOverviewItem
                        {
                            Title = company.CompanyName,
                            Items = overviewItems
                        };

                        items.Add(overviewItem);
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// The first read, with an empty cache and the flag unset, asks the server using the
        /// caller's paging, sort and filters, then seeds the cache from that page. Later reads come
        /// from the cache: startIndex and pageCount are not applied, count is the cache size and
        /// result is ResultSuccess.
        /// </summary>
        private IEnumerable<EmailNotificationItem> LoadEmailNotificationItems(uint startIndex, uint pageCount, List<SortCriterion> sortCriteria, List<FilterCriterion> filterCriteria, ref uint count, out ServiceResultMessageEnum result)
        {
            List<EmailNotificationItem> items = new List<EmailNotificationItem>();
            if (_cachedEmailNotificationitems.Count() == 0 && !_hasCachedEmailNotifications)
            {
                List<EmailNotification> data = new List<EmailNotification>();

                result = (ServiceResultMessageEnum)_ac.GetToNotificationEmailAddress(startIndex, pageCount, ref data, ref count, sortCriteria, filterCriteria);

                if (result == ServiceResultMessageEnum.ResultSuccess)
                {
                    foreach (var item in data)
                    {
                        items.Add(
                            new EmailNotificationItem
                            {
                                EmailAddress = item.Email,
                                Id = item.Id
                            });
                    }
                }
                _hasCachedEmailNotifications = true;
                _cachedEmailNotificationitems = new HashSet<EmailNotificationItem>(items);
            }
            else
            {
                // Honours only a single sort criterion, and always sorts by email address whatever
                // column it names. For example, one descending criterion returns the cached
                // addresses from Z to A.
                if (sortCriteria != null && sortCriteria.Count == 1)
                {
                    items = sortCriteria[0].Descending 
                        ? _cachedEmailNotificationitems.OrderByDescending(x => x.EmailAddress).ToList()
                        : _cachedEmailNotificationitems.OrderBy(x => x.EmailAddress).ToList();
                }
                count = Convert.ToUInt32(_cachedEmailNotificationitems.Count());
                result = ServiceResultMessageEnum.ResultSuccess;
            }

            return items;
        }

        /// <summary>
        /// Maps model items to the server's EmailNotification shape, keeping Id and address in
        /// input order.
        /// </summary>
        private List<EmailNotification> ConvertEmailNotificationItems(List<EmailNotificationItem> items)
        {
            var convertedItems = new List<EmailNotification>();            
            foreach (EmailNotificationItem item in items)
            {
                convertedItems.Add(new EmailNotification { Email = item.EmailAddress, Id = item.Id });
            }
            return convertedItems;
        }

        /// <summary>
        /// Produces up to four status rows for one company: user count, latest data check, backup
        /// enabled state, and a cloud backup row when the company allows it. If the user count
        /// fails, the list comes back empty with that failing result. Later steps reassign result,
        /// so the caller sees the code of the last call made.
        /// </summary>
        private IEnumerable<OverviewItem> LoadOverviewItems(CompanyItem company, out ServiceResultMessageEnum result)
        {
            List<OverviewItem> items = new List<OverviewItem>();

            // Add first overview item, number of users selected for backup
            var userOverviewItem = new OverviewItem();
            var userCount = GetUsersCountForCompany(company, out result);

            if (result == ServiceResultMessageEnum.ResultSuccess)
            {
                // Wording depends on the count: 1 uses the singular format, 0 a fixed no-users
                // text, and anything else the plural format. For example, 3 users gives the plural
                // format filled with 3 and status CheckOk, while 0 users gives status Information.
                userOverviewItem.Title = userCount == 1 ? string.Format(Properties.Resources.DataService_UsersOverviewFormatSingular, userCount) :
                                        userCount != 0 ? string.Format(Properties.Resources.DataService_UsersOverviewFormatPlural, userCount) : Properties.Resources.DataService_NoUsersOverviewStatus;
                userOverviewItem.Status = userCount == 0 ? StatusEnum.Information : StatusEnum.CheckOk;
                items.Add(userOverviewItem);

                // last data backup check overview item
                var dataCheckOverviewItem = new OverviewItem();
                var checkItem = GetLastCheckDataItemForCompany(company, out result);

                // A missing check record and a failed query are shown the same way, as a disabled
                // no-results row.
                if (result == ServiceResultMessageEnum.ResultSuccess && checkItem != null)
                {
                    // Errors outrank warnings, which outrank comments. A check with 2 errors and 5
                    // warnings shows as UserAction with the error count. PluralLetter is passed as
                    // the suffix argument unless the shown count is 1.
                    if (checkItem.Errors > 0)
                    {
                        dataCheckOverviewItem.Status = StatusEnum.UserAction;
                        dataCheckOverviewItem.Title = string.Format(
                            Properties.Resources.DataService_DataCheckReportedErrorsMessage, checkItem.Errors,
                            checkItem.Errors == 1 ? string.Empty : Properties.Resources.PluralLetter);
                    }
                    else if (checkItem.Warnings > 0)
                    {
                        dataCheckOverviewItem.Status = StatusEnum.Warning;
                        dataCheckOverviewItem.Title = string.Format(
                            Properties.Resources.DataService_DataCheckReportedWarningsMessage,
                            checkItem.Warnings, checkItem.Warnings == 1 ? string.Empty : Properties.Resources.PluralLetter);
                    }
                    else if (checkItem.Comments > 0)
                    {
                        dataCheckOverviewItem.Status = StatusEnum.Information;
                        dataCheckOverviewItem.Title = string.Format(
                            Properties.Resources.DataService_DataCheckReportedCommentsMessage,
                            checkItem.Comments, checkItem.Comments == 1 ? string.Empty : Properties.Resources.PluralLetter);
                    }
                    else
                    {
                        dataCheckOverviewItem.Status = StatusEnum.CheckOk;
                        dataCheckOverviewItem.Title = Properties.Resources.DataService_DataCheckPassedMessage;
                    }
                }
                else
                {
                    dataCheckOverviewItem.Title = Properties.Resources.DataService_NoDataCheckResultsMessage;
                    dataCheckOverviewItem.Status = StatusEnum.Disabled;
                }

                items.Add(dataCheckOverviewItem);

                // enabled/disabled overview item
                var enableBackupItem = new OverviewItem();

                // first check that the server's backup service is enabled
                var settings = LoadSettings(out result);
                // Settings are reloaded from the server for every company, a chain of calls that
                // can itself disconnect on failure. The row shows enabled only when daily or
                // regular backups are on and the company is selected.
                if (result == ServiceResultMessageEnum.ResultSuccess)
                {
                    if (settings != null && (settings.IsDailyBackupEnabled || settings.IsRegularBackupEnabled))
                    {
                        if (company.IsSelected)
                        {
                            enableBackupItem.Status = StatusEnum.CheckOk;
                            enableBackupItem.Title = Properties.Resources.DataService_BackupEnabledMessage;
                            // The last-run text comes from the newest backup record, formatted
                            // with the "f" pattern (long date, short time) in the current culture.
                            BackupItem backupItem = GetLastBackupItemForCompany(company, out result);

                            if (result == ServiceResultMessageEnum.ResultSuccess && backupItem != null)
                            {
                                enableBackupItem.Info =
                                    string.Format(Properties.Resources.DataService_LastRunFormat, backupItem.Time.ToString("f"));
                            }
                        }
                        else
                        {
                            enableBackupItem.Title = Properties.Resources.DataService_BackupDisabledMessage;
                            enableBackupItem.Status = StatusEnum.Disabled;
                        }
                    }
                    else
                    {
                        enableBackupItem.Status = StatusEnum.Disabled;
                        enableBackupItem.Title = Properties.Resources.DataService_BackupDisabledMessage;
                    }

                }

                items.Add(enableBackupItem);

                // ConvertToCompanyItem sets OverdriveEnabled false for companies whose
                // PriorityLevel is 100. The cloud row also needs the server schedule to be on,
                // reusing the settings loaded above.
                if (company.OverdriveEnabled)
                {
                    var onedriveBackupItem = new OverviewItem();

                    if (company.IsBackupToOneDrive && settings != null && (settings.IsDailyBackupEnabled || settings.IsRegularBackupEnabled))
                    {
                        onedriveBackupItem.Status = StatusEnum.CheckOk;
                        onedriveBackupItem.Title = Properties.Resources.DataService_OneDriveCloudBackupEnabled;
                    }
                    else
                    {
                        onedriveBackupItem.Status = StatusEnum.Disabled;
                        onedriveBackupItem.Title = Properties.Resources.DataService_OneDriveCloudBackupNotEnabled;
                    }

                    items.Add(onedriveBackupItem);
                }
            }

            return items;

        }
        #endregion
        #region BACKUP SIZES
        /// <summary>
        /// Fetches the total backup byte count on a thread-pool task; size stays 0 if the server
        /// never fills it, and a failure disconnects as usual. The callback runs on the
        /// continuation without UI marshalling, and this path neither checks IsConnected nor takes
        /// _theDoor.
        /// </summary>
        public void GetTotalBackupSize(Action<long> callback)
        {
            Task<long> t = System.Threading.Tasks.Task.Factory.StartNew<long>(() =>
            {
                long size = 0;
                CheckDataServiceResult(_ac.GetTotalBackupBytes(ref size));
                return size;
            } );

            t.ContinueWith(t1 =>
            {
                callback(t1.Result);
            });
        }
        #endregion
        #region REPORT QUERIES

        /// <summary>
        /// Asks for a one-row page sorted by date descending and filtered by company id, which
        /// yields the newest check result. The item is built from whatever rows came back,
        /// independent of result; callers check result themselves.
        /// </summary>
        private CheckDataItem GetLastCheckDataItemForCompany(CompanyItem company, out ServiceResultMessageEnum result)
        {
            CheckDataItem item = null;

            var data = new List<CheckDataResult>();
            uint count = 0;

            var sortCriteria = new List<SortCriterion>();
            sortCriteria.Add(new SortCriterion()
            {
                 Column = ColumnName.Date,
                 Descending = true
            });
         
            List<FilterCriterion> filterCriteria = new List<FilterCriterion>();
            filterCriteria.Add(new FilterCriterion()
            {
                Column = ColumnName.CompanyId,
                Operator = FilterOperator.Equal,
                Value = company.Id.ToString()
            });

            result = (ServiceResultMessageEnum)_ac.QueryData(0, 1, ref data, ref count, sortCriteria, filterCriteria);
            
            if (data.Count() > 0)
            {
                item = ConvertToCheckDataItem(data.First());
            }

            return item;
        }

        /// <summary>
        /// Same one-row, newest-first query as GetLastCheckDataItemForCompany, for backup records.
        /// The item does not pass through CleanAll here, unlike in LoadBackupItems.
        /// </summary>
        private BackupItem GetLastBackupItemForCompany(CompanyItem company, out ServiceResultMessageEnum result)
        {
            BackupItem item = null;

            var data = new List<Backup>();
            uint count = 0;

            var sortCriteria = new List<SortCriterion>();
            sortCriteria.Add(new SortCriterion()
            {
                Column = ColumnName.Date,
                Descending = true
            });

            var filterCriteria = new List<FilterCriterion>();
            filterCriteria.Add(new FilterCriterion()
            {
                Column = ColumnName.CompanyId,
                Operator = FilterOperator.Equal,
                Value = company.Id.ToString()
            });

            result = (ServiceResultMessageEnum)_ac.QueryData(0, 1, ref data, ref count, sortCriteria, filterCriteria);
            
            if (data.Count() > 0)
            {
                item = ConvertBackupToBackupItem(data.First());
            }

            return item;
        }

        /// <summary>
        /// Counts users on the server, filtered by company id; count stays 0 if the call does not
        /// fill it.
        /// </summary>
        private uint GetUsersCountForCompany(CompanyItem company, out ServiceResultMessageEnum result)
        {
            var filterCriteria = new List<FilterCriterion>();
           
            filterCriteria.Add(new FilterCriterion()
            {
                Column = ColumnName.CompanyId,
                Operator = FilterOperator.Equal,
                Value = company.Id.ToString()
            });

            uint count = 0;

            result = (ServiceResultMessageEnum)_ac.GetCount<User>(filterCriteria, ref count);

            return count;
        }
        #endregion
        /// <summary>
        /// Prefixes non-empty versions: "24" becomes "v24", while "" stays empty. A null version
        /// would throw on Length, so records must supply a string.
        /// </summary>
        private string CheckForDataVersion(string dataVersion)
        {
            if (dataVersion.Length == 0)
                return "";
            return "v" + dataVersion;
        }

        #region Loading item methods

        /// <summary>
        /// Always limits the query to DataPriorityLevel 0, adding that criterion to the caller's
        /// list, or to a new one when none is given. GetFetchCount adds the same filter, so counts
        /// and pages agree. Unlike LoadUserItems, a failed query here returns an empty list without
        /// disconnecting and leaves that to the caller.
        /// </summary>
        private IEnumerable<CompanyItem> LoadCompanyItems(uint startIndex, uint pageCount, List<SortCriterion> sortCriteria, List<FilterCriterion> filterCriteria, ref uint count, out ServiceResultMessageEnum result)
        {
            if (filterCriteria == null)
                filterCriteria = new List<FilterCriterion>();

            List<CompanyItem> items = new List<CompanyItem>();

            List<Company> data = new List<Company>();

            filterCriteria.Add(new FilterCriterion()
            {
                Column = ColumnName.DataPriorityLevel,
                Operator = FilterOperator.Equal,
                Value = 0.ToString()
            });

            result = (ServiceResultMessageEnum)_ac.QueryData(startIndex, pageCount, ref data, ref count, sortCriteria, filterCriteria);
            
            if (result == ServiceResultMessageEnum.ResultSuccess)
            {
                foreach (var item in data)
                {
                    CompanyItem companyItem = ConvertToCompanyItem(item);
                    items.Add(companyItem);

                }

            }
            return items;
        }

        /// <summary>
        /// Pages check results with the caller's sort and filters; failures are left for GetRange
        /// to handle.
        /// </summary>
        private IEnumerable<CheckDataItem> LoadCheckDataItems(uint startIndex, uint pageCount, List<SortCriterion> sortCriteria, List<FilterCriterion> filterCriteria, ref uint count, out ServiceResultMessageEnum result)
        {
            List<CheckDataItem> items = new List<CheckDataItem>();

            List<CheckDataResult> data = new List<CheckDataResult>();

            result = (ServiceResultMessageEnum)_ac.QueryData(startIndex, pageCount, ref data, ref count, sortCriteria, filterCriteria);

            if (result == ServiceResultMessageEnum.ResultSuccess)
            {
                foreach (var item in data)
                {
                    CheckDataItem checkDataItem = ConvertToCheckDataItem(item);

                    items.Add(checkDataItem);
                }
            }

            return items;
        }

        /// <summary>
        /// IsSelected mirrors BackupEnabled, the same field SetBackupEnabled later fills from
        /// IsSelected.
        /// </summary>
        private CompanyItem ConvertToCompanyItem(Company company)
        {
            var item = new CompanyItem
            {
                Id = company.Id,
                Path = company.Path,
                IsSelected = company.BackupEnabled,
                CompanyName = company.CompanyName,
                DataVersion = CheckForDataVersion(company.DataVersion),
                OverdriveEnabled = company.OverDriveEnabled && company.PriorityLevel != 100,
                IsBackupToOneDrive = company.IsOneDriveBackupEnabled
            };

            item.CleanAll();
            return item;
        }


        /// <summary>
        /// Narrows the uint counts to int for the model and parses Time as current-culture text,
        /// keeping the default when it does not parse. SetCheckDataItemStatus supplies the status
        /// and tooltip.
        /// </summary>
        private CheckDataItem ConvertToCheckDataItem(CheckDataResult checkDataResult)
        {
            var item = new CheckDataItem
            {
                Id = checkDataResult.Id,
                Comments = (int)checkDataResult.Comments,
                CompanyName = checkDataResult.CompanyName,
                Errors = (int)checkDataResult.Errors,
                Warnings = (int)checkDataResult.Warnings,
                DataVersion = CheckForDataVersion(checkDataResult.DataVersion),
                SplitCount = (int)checkDataResult.SplitCount,
            };

            DateTime dt;

            if (DateTime.TryParse(checkDataResult.Time, out dt))
            {
                item.Time = dt;
            }

            SetCheckDataItemStatus(checkDataResult.Errors, checkDataResult.Warnings, 
                                             checkDataResult.Comments, item);
            
            item.CleanAll();
            return item;
        }

        private string GetPluralSuffix<T>(IEnumerable<T> items)
        {
            return GetPluralSuffix(items.Count());
        }

        private string GetPluralSuffix(int count)
        {
            return count == 1 ? string.Empty : "s";
        }

        /// <summary>
        /// Same precedence as the overview check row: any error gives UserAction, otherwise any
        /// warning gives Warning, otherwise any comment gives Information, otherwise CheckOk. For
        /// example, 0 errors, 0 warnings and 3 comments give Information.
        /// </summary>
        private void SetCheckDataItemStatus(uint errors, uint warnings, uint comments, CheckDataItem item)
        {
            if (errors > 0)
            {
                item.Status = new StatusInfo()
                {
                    Status = StatusEnum.UserAction,
                    Tooltip = Properties.Resources.DataService_DataCheck_Tooltip_ErrorsReported
                };
            }
            else if (warnings > 0)
            {
                item.Status = new StatusInfo()
                {
                    Status = StatusEnum.Warning,
                    Tooltip = Properties.Resources.DataService_DataCheck_Tooltip_WarningsReported
                };
            }
            else if (comments > 0)
            {
                item.Status = new StatusInfo()
                {
                    Status = StatusEnum.Information,
                    Tooltip = Properties.Resources.DataService_DataCheck_Tooltip_CommentsReported
                };
            }
            else
            {
                item.Status = new StatusInfo()
                {
                    Status = StatusEnum.CheckOk,
                    Tooltip = Properties.Resources.DataService_DataCheck_Tooltip_NoProblems
                };
            }
        }

        /// <summary>
        /// Pages backup records, passing each converted item through CleanAll before returning it.
        /// </summary>
        private IEnumerable<BackupItem> LoadBackupItems(uint startIndex, uint pageCount, List<SortCriterion> sortCriteria,
            List<FilterCriterion> filterCriteria, ref uint count, out ServiceResultMessageEnum result)
        {
            List<BackupItem> items = new List<BackupItem>();
            List<Backup> data = new List<Backup>();

            result = (ServiceResultMessageEnum)_ac.QueryData(startIndex, pageCount, ref data, ref count, sortCriteria, filterCriteria);

            if (result == ServiceResultMessageEnum.ResultSuccess)
            {
                foreach (var item in data)
                {
                    var backup = ConvertBackupToBackupItem(item);
                    backup.CleanAll();
                    items.Add(backup);
                }
            }

            return items;
        }

        /// <summary>
        /// Every backup row gets CheckOk status, and Time is parsed from text the same way as for
        /// check results.
        /// </summary>
        private BackupItem ConvertBackupToBackupItem(Backup backup)
        {
            var item = new BackupItem
            {
                Id = backup.Id,
                CompanyName = backup.CompanyName,
                BackupPath = backup.BackupPath,
                FileSize = backup.SizeBytes,
                Status = new StatusInfo{Status = StatusEnum.CheckOk},
                DataVersion = CheckForDataVersion(backup.DataVersion),
                OneDrivebackupStatus = backup.OneDriveBackupStatus
            };

            DateTime dt;
            if (DateTime.TryParse(backup.Time, out dt))
            {
                item.Time = dt;
            }

            return item;
        }
        #endregion

        private CheckDataItem GetLastCheckDataItemByDate(DateTime dateTime, out ServiceResultMessageEnum result)
        {
            CheckDataItem item = null;

            FilterCriterion filterCriteria = new FilterCriterion()
            {
                Column = ColumnName.Date,
                Operator = FilterOperator.Minor,
                Value = dateTime.ToString()
            };

            List<FilterCriterion> filters = new List<FilterCriterion> { filterCriteria };
         
            uint count = 0;
            var data = new List<CheckDataResult>();
            result = (ServiceResultMessageEnum)_ac.QueryData(0, 1, ref data, ref count, null, filters);
            
            if (data.Count() > 0)
            {
                item = ConvertToCheckDataItem(data.First());
            }

            return item;
        }
        #endregion


        #region IVirtualizedDataProvider implementation
   
        /// <summary>
        /// Returns an ItemProvider constructed with this service, so paging requests for T come
        /// back to this instance.
        /// </summary>
        public Druid.DataVirtualization.IItemsProvider<T> GetVirtualizationProvider<T>()
        {
            return  new ItemProvider<T>(this);
        }

        /// <summary>
        /// Returns the total row count for the item type named by T, holding the same lock as
        /// GetRange. An unknown type name or a disconnected service gives 0. A failed count
        /// disconnects, except an Unsupported reply for email notifications.
        /// </summary>
        public int GetFetchCount<T>(IEnumerable<Druid.DataVirtualization.FilterDescriptor> filters = null)
        {
            lock (_theDoor)
            {
                uint itemCount = 0;
                bool performDataServiceCheck = true;

                if (IsConnected)
                {                  
                    var filterCriteria = GetFilterCriterion(filters);
                    ServiceCallResult result = default(ServiceCallResult);

                    switch (typeof(T).Name)
                    {
                        case "CompanyOverviewItem":
                        case "CompanyItem":
                            // Counted under the same data priority filter LoadCompanyItems pages with.
                            filterCriteria.Add(new FilterCriterion { Column = ColumnName.DataPriorityLevel, Operator = FilterOperator.Equal, Value = 0.ToString() });
                            result = _ac.GetCount<Company>(filterCriteria, ref itemCount);
                            break;
                        case "BackupItem":
                            result = _ac.GetCount<Backup>(filterCriteria, ref itemCount);
                            break;
                        case "CheckDataItem":
                            result = _ac.GetCount<CheckDataResult>(filterCriteria, ref itemCount);
                            break;
                        case "UserItem":
                            result = _ac.GetCount<User>(filterCriteria, ref itemCount);
                            break;

                        case "EmailNotificationItem":
                            // Once the address cache is loaded or holds added items, its size is
                            // the count and the server is not asked.
                            if (_cachedEmailNotificationitems.Count == 0 && !_hasCachedEmailNotifications)
                            {
                                result = _ac.GetCount<EmailNotification>(filterCriteria, ref itemCount);
                                performDataServiceCheck = result != ServiceCallResult.Unsupported;
                            }
                            else
                            {
                                itemCount = Convert.ToUInt32(_cachedEmailNotificationitems.Count());
                                result = ServiceCallResult.NoError;
                            }
                            break;
                    }

                    // Skipped only for an Unsupported email count, so a server without that
                    // feature reports 0 without ending the session.
                    if (performDataServiceCheck) CheckDataServiceResult(result);
                }

                return (int)itemCount;
            }
        }

        /// <summary>
        /// Calls the Load method that matches T's type name and converts index and page size to
        /// uint, so callers must pass non-negative values. Items are returned only when the load
        /// reports success. Otherwise the list is empty, overallCount is 0 and, except after an
        /// Unsupported email read, the session is disconnected.
        /// </summary>
        public IList<T> GetRange<T>(int startIndex, int pageCount, out int overallCount, SortDescriptionCollection sortDescriptions = null, IEnumerable<Druid.DataVirtualization.FilterDescriptor> filters = null)
        {
            lock (_theDoor)
            {
                // A type name outside the switch keeps this value, which CheckDataServiceResult
                // then treats as a failure.
                ServiceResultMessageEnum result = ServiceResultMessageEnum.OperationTimeout;
                bool performDataServiceCheck = true;
                uint count = 0;

                if (IsConnected)
                {
                    var sortCriteria = GetSortCriterion(sortDescriptions);
                    var filterCriteria = GetFilterCriterion(filters);

                    IEnumerable<T> items = null;

                    uint uiStartIndex = (uint)startIndex; 
                    uint uiPageCount = (uint)pageCount; 

                    switch (typeof(T).Name)
                    {
                        case "CompanyOverviewItem":
                            items = LoadCompanyOverviewItems(uiStartIndex, uiPageCount, sortCriteria, filterCriteria, ref count, out result) as IEnumerable<T>;
                            break;
                        
                        case "BackupItem":
                            items = LoadBackupItems(uiStartIndex, uiPageCount, sortCriteria, filterCriteria, ref count, out result) as IEnumerable<T>;
                            break;
                        
                        case "CheckDataItem":
                            items = LoadCheckDataItems(uiStartIndex, uiPageCount, sortCriteria, filterCriteria, ref count, out result) as IEnumerable<T>;
                            break;
                        
                        case "CompanyItem":
                            items = LoadCompanyItems(uiStartIndex, uiPageCount, sortCriteria, filterCriteria, ref count, out result) as IEnumerable<T>;
                            break;
                        
                        case "UserItem":
                            items = LoadUserItems(uiStartIndex, uiPageCount, sortCriteria, filterCriteria, ref count, out result) as IEnumerable<T>;
                            break;
                        
                        case "EmailNotificationItem":
                            items = LoadEmailNotificationItems(uiStartIndex, uiPageCount, sortCriteria, filterCriteria, ref count, out result) as IEnumerable<T>;
                            performDataServiceCheck = result != ServiceResultMessageEnum.Unsupported;
                            break;
                    }

                    if (performDataServiceCheck && CheckDataServiceResult(result))
                    {
                        overallCount = (int)count;
                        return items.ToList();                        
                    }
                }

                overallCount = 0;
                return new List<T>();
            }
        }

        /// <summary>
        /// Never returns null, since the Load and count methods add criteria to the list. Column
        /// names are matched to ColumnName ignoring case, and a filter whose column does not match
        /// is dropped without notice.
        /// </summary>
        private List<FilterCriterion> GetFilterCriterion(IEnumerable<Druid.DataVirtualization.FilterDescriptor> filters = null)
        {
            if (filters == null)
                return new List<FilterCriterion>();

            List<FilterCriterion> filterCriteria = new List<FilterCriterion>();
            
            foreach(var filter in filters)
            {
                FilterCriterion criteria = new FilterCriterion
                {
                    Value = filter.Value,
                    Operator = GetOperator(filter.Operator)
                };

                ColumnName result;
                if (Enum.TryParse(filter.Column, true, out result))
                {
                    criteria.Column = result;
                    filterCriteria.Add(criteria);
                }
            }

            return filterCriteria;
        }

        /// <summary>
        /// Maps each toolkit operator to the server operator with the same name; any other value
        /// falls back to Contains.
        /// </summary>
        private FilterOperator GetOperator(Druid.DataVirtualization.FilterOperator filterOperator)
        {
            switch (filterOperator)
            {
                case Druid.DataVirtualization.FilterOperator.Contains:
                    return FilterOperator.Contains;

                case Druid.DataVirtualization.FilterOperator.Equal:
                    return FilterOperator.Equal;

                case Druid.DataVirtualization.FilterOperator.GreaterEqual:
                    return FilterOperator.GreaterEqual;

                case Druid.DataVirtualization.FilterOperator.Minor:
                    return FilterOperator.Minor;

                case Druid.DataVirtualization.FilterOperator.NotEqual:
                    return FilterOperator.NotEqual;

                case Druid.DataVirtualization.FilterOperator.MachesAnySmallest:
                    return FilterOperator.MachesAnySmallest;
                default:
                    return FilterOperator.Contains;
            }
        }

        /// <summary>
        /// Returns null when no sort is given, and the Load methods pass that through as is. Unlike
        /// filters, property names must match ColumnName exactly, including case; names that do not
        /// match are skipped.
        /// </summary>
        private List<SortCriterion> GetSortCriterion(SortDescriptionCollection sortDescriptions)
        {
            if (sortDescriptions == null)
                return null;

            List<SortCriterion> sortCriteria = new List<SortCriterion>();

            foreach (SortDescription description in sortDescriptions)
            {
                ColumnName result;

                if (Enum.TryParse(description.PropertyName, out result))
                {
                    SortCriterion sortCriteria1 = new SortCriterion
                    {
                        Column = result,
                        Descending = description.Direction == ListSortDirection.Descending
                    };

                    sortCriteria.Add(sortCriteria1);
                }
            }

            return sortCriteria;
        }
     
        /// <summary>
        /// Backups and check results are deleted on the server, with deleteSelection passed
        /// through. Email addresses are only removed from the local cache: with deleteSelection
        /// true each listed id found in the cache is removed, otherwise the whole cache is cleared.
        /// Nothing reaches the server until a flush. This method checks neither IsConnected nor
        /// _theDoor.
        /// </summary>
        public bool DeleteObjects<T>(IEnumerable<uint> selectedIds, bool deleteSelection)
        {
            ServiceCallResult result = default(ServiceCallResult);

            switch (typeof(T).Name)
            {
                case "BackupItem":
                    result =  _ac.DeleteData<Backup>(selectedIds.ToList(), deleteSelection);
                    break;
                case "CheckDataItem":
                    result = _ac.DeleteData<CheckDataResult>(selectedIds.ToList(), deleteSelection);
                    break;
                case "EmailNotificationItem":
                    if (deleteSelection)
                    {
                        foreach (var id in selectedIds)
                        {
                            var itemToRemove = _cachedEmailNotificationitems.FirstOrDefault(x => x.Id == id);
                            RemoveCachedItem(itemToRemove);
                        }
                    }
                    else
                    {
                        _cachedEmailNotificationitems.Clear();
                    }

                    result = ServiceCallResult.NoError;                        
                    break;
            }

            return CheckDataServiceResult(result);
        }
        #endregion

        #region Backup server

        /// <summary>
        /// Passes the path to the server and returns its raw integer code unchanged.
        /// </summary>
        public int CreateBackupLocation (string backupLocation)
        {
            return _ac.CreateBackupLocation(backupLocation);
        }
        
        /// <summary>
        /// Accepts only EmailNotificationItem; returns false for null, for other types, or for an
        /// item the set already holds.
        /// </summary>
        public bool AddCachedItem(ModelItemBase itemToAdd)
        {
            return itemToAdd != null && itemToAdd is EmailNotificationItem && _cachedEmailNotificationitems.Add(itemToAdd as EmailNotificationItem);
        }

        /// <summary>
        /// Returns false when the item is null, is not an email item, or is not in the cache.
        /// </summary>
        public bool RemoveCachedItem(ModelItemBase itemToRemove)
        {
            return itemToRemove != null && itemToRemove is EmailNotificationItem && _cachedEmailNotificationitems.Remove(itemToRemove as EmailNotificationItem);
        }

        /// <summary>
        /// For EmailNotificationItem, sends the whole cache with the second flag false. On success
        /// it returns how many were sent, empties the cache and clears the loaded flag, so the next
        /// read asks the server again. Other types return 0 with ResultSuccess. Types are compared
        /// by Name only.
        /// </summary>
        public uint FlushCachedItems<T> (out ServiceResultMessageEnum result)
        {
            uint resultCount = 0;
            result = ServiceResultMessageEnum.ResultSuccess;
            if (typeof(T).Name == typeof(EmailNotificationItem).Name)
            {
                result = (ServiceResultMessageEnum)_ac.SetEmailNotifications(ConvertEmailNotificationItems(_cachedEmailNotificationitems.ToList()), false);
                if (result == ServiceResultMessageEnum.ResultSuccess)
                {
                    resultCount = Convert.ToUInt32(_cachedEmailNotificationitems.Count);
                    _hasCachedEmailNotifications = false;
                    _cachedEmailNotificationitems.Clear();
                }
            }

            return resultCount;
        }

        /// <summary>
        /// Sends the address list with the second flag true. With empty true, an empty list is
        /// sent. Otherwise the count and a page of that size are read through GetFetchCount and
        /// GetRange, which take them from the cache once it is loaded.
        /// </summary>
        public ServiceResultMessageEnum SaveEmailNotificationsToConfig(bool empty)
        {
            int countNotifications = !empty ? GetFetchCount<EmailNotificationItem>() : 0;
            int totalCount;
            var notifications = empty ? new List<EmailNotificationItem>() :
                GetRange<EmailNotificationItem>(0, countNotifications, out totalCount);

            return (ServiceResultMessageEnum)_ac.SetEmailNotifications(ConvertEmailNotificationItems(notifications.ToList()), true);
        }
        #endregion Back up server

        #region Licence caching

        /// <summary>
        /// True only with a live client that supports licence caching.
        /// </summary>
        public bool CanClearLicence()
        {
            return _ac.IsConnected() && _ac.SupportsLicenceCaching();
        }

        /// <summary>
        /// Three outcomes: AccessDenied without a connection, SuccessWithInformation when the
        /// server lacks licence caching, and otherwise ResultSuccess or OtherDataServiceError from
        /// the clear call. The connection is checked on _ac directly rather than through the
        /// IsConnected property.
        /// </summary>
        public ServiceResultMessageEnum ClearLicence()
        {
            if (_ac.IsConnected())
            {
                if (_ac.SupportsLicenceCaching())
                {
                    return _ac.ClearLicence() ? ServiceResultMessageEnum.ResultSuccess : ServiceResultMessageEnum.OtherDataServiceError;
                }

                return ServiceResultMessageEnum.SuccessWithInformation;
            }

            return ServiceResultMessageEnum.AccessDenied;
        }

        /// <summary>
        /// Returns false when no client exists, as after Disconnect. Otherwise all three client
        /// checks must pass.
        /// </summary>
        public bool StoresALicence()
        {
            bool bResult = false;

            if (_ac != null)
            {
                bResult = _ac.IsConnected() && _ac.SupportsLicenceCaching() && _ac.StoresALicence();
            }

            return bResult;
        }

        /// <summary>
        /// Same guard chain as StoresALicence, ending with the server's permission flag.
        /// </summary>
        public bool AllowsLicenceToBeStored()
        {
            return _ac.IsConnected() && _ac.SupportsLicenceCaching() && _ac.AllowsLicenceToBeStored();
        }

        /// <summary>
        /// Same three-way result as ClearLicence, with the requested permission sent to the server.
        /// </summary>
        public ServiceResultMessageEnum AllowLicenceToBeStored(bool allowLicenceToBeStored)
        {
            if (_ac.IsConnected())
            {
                if (_ac.SupportsLicenceCaching())
                {
                    return _ac.AllowLicenceToBeStored(allowLicenceToBeStored) ? ServiceResultMessageEnum.ResultSuccess : ServiceResultMessageEnum.OtherDataServiceError;
                }

                return ServiceResultMessageEnum.SuccessWithInformation;
            }

            return ServiceResultMessageEnum.AccessDenied;
        }

        /// <summary>
        /// Same condition as CanClearLicence.
        /// </summary>
        public bool SuportsLicenceCaching()
        {
            return _ac.IsConnected() && _ac.SupportsLicenceCaching();
        }

        #endregion
    }
}
