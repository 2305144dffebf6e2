// Stand-in for the admin program (the WPF backup and service manager) that hosts the data service client (001,
// AdminClientDataService) and the control service client (002, AccountsAdminControlService). Like the program, it
// initialises MVVM Light's DispatcherHelper on its UI thread, runs that thread's dispatcher and shows the services'
// notification messages; each line of input is one command run on the UI thread ("help" lists them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using AccountsAdminDataService;
using AccountsAdminDataService.Model;
using AccountsAdminService.Interfaces;
using AccountsServiceManagerService;
using Druid.DataVirtualization;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;

namespace BackupManager
{
    public class Program
    {
        const string Help = @"commands (one a line; quote values with spaces):
  connect HOST [APP] | connectraw HOST VERSION|APP | connectasync HOST | disconnect | state
  settings | savesettings NAME=VALUE... | proxy | saveproxy NAME=VALUE...
  backup ID=on|off... | onedrive ID=on|off...
  count TYPE [where=COLUMN:OPERATOR:VALUE]...
  list TYPE START COUNT [sort=COLUMN[:desc]]... [where=COLUMN:OPERATOR:VALUE]...
     TYPE: CompanyItem BackupItem CheckDataItem UserItem EmailNotificationItem CompanyOverviewItem
  delete TYPE all|ID...
  addemail ADDRESS | removeemail ADDRESS | flushemails | saveemailconfig [empty]
  size | mklocation PATH | licence [clear | allow on|off]
  control connect HOST [VERSION [APP]] | control start|shutdown|status|users HOST | control state";

        static int Main() => Run(Console.In, Console.Out);

        /// <summary>Runs the commands read from input on a new UI thread until the input ends.</summary>
        public static int Run(TextReader input, TextWriter output)
        {
            var program = new Program(TextWriter.Synchronized(output));
            var ui = new Thread(() => program.UiThread(input)) { Name = "UI" };
            ui.Start();
            ui.Join();
            return 0;
        }

        readonly TextWriter _out;
        readonly IAccountsAdminClientDataService _data = new AdminClientDataService();
        readonly IAccountsAdminControlService _control = new AccountsAdminControlService();

        Program(TextWriter output) { _out = output; }

        void UiThread(TextReader input)
        {
            DispatcherHelper.Initialize();
            var dispatcher = Dispatcher.CurrentDispatcher;
            Messenger.Default.Register<NotificationMessage<ServiceResultMessageEnum>>(this,
                m => _out.WriteLine("notice: {0}: {1}", m.Content, m.Notification));
            var reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    var command = line;
                    dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() => Execute(command)));
                }
                dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
                {
                    if (_data.IsConnected) _data.Disconnect();
                    Dispatcher.ExitAllFrames();
                }));
            }) { IsBackground = true };
            reader.Start();
            Dispatcher.Run();
            Messenger.Default.Unregister(this);
        }

        void Execute(string line)
        {
            var a = Tokens(line);
            if (a.Count == 0 || a[0].StartsWith("#")) return;
            try
            {
                Run(a[0].ToLowerInvariant(), a);
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                _out.WriteLine("error: {0}: {1}", e.GetType().Name, e.Message);
            }
        }

        void Run(string verb, List<string> a)
        {
            ServiceResultMessageEnum result;
            switch (verb)
            {
                case "connect":
                    Print(verb, a.Count > 2 ? _data.Connect(a[1], a[2]) : _data.Connect(a[1]));
                    if (!_data.IsConnected && !string.IsNullOrEmpty(_data.LastConnectionError)) Print("error", _data.LastConnectionError);
                    break;
                case "connectraw":
                    Print(verb, int.TryParse(a[2], out var version) ? _data.Connect_Raw(a[1], version) : _data.Connect_Raw(a[1], a[2]));
                    if (!string.IsNullOrEmpty(_data.LastConnectionError)) Print("error", _data.LastConnectionError);
                    break;
                case "connectasync":
                    var connected = new ManualResetEvent(false);
                    _data.ConnectAsync(a[1], r => { Print(verb, r); connected.Set(); });
                    connected.WaitOne(30000);
                    break;
                case "disconnect":
                    _data.Disconnect();
                    goto case "state";
                case "state":
                    _out.WriteLine("connected={0} server={1} lastError={2}", _data.IsConnected, _data.Server, _data.LastConnectionError);
                    break;
                case "settings":
                    var settings = _data.LoadSettings(out result);
                    Print(verb, result);
                    if (settings != null) _out.WriteLine(Show(settings));
                    break;
                case "savesettings":
                    settings = _data.LoadSettings(out result);
                    if (settings == null) { Print("settings", result); break; }
                    Assign(settings, a.Skip(1));
                    _data.SaveSettings(settings, out result);
                    Print(verb, result);
                    break;
                case "proxy":
                    var proxy = _data.LoadProxySettings(out result);
                    Print(verb, result);
                    if (proxy != null) _out.WriteLine(Show(proxy));
                    break;
                case "saveproxy":
                    proxy = new ProxySettings();
                    Assign(proxy, a.Skip(1));
                    _data.SaveProxySettings(proxy, out result);
                    Print(verb, result);
                    break;
                case "backup":
                    Print(verb, _data.SetBackupEnabled(Switches(a).Select(s => new CompanyItem { Id = s.Key, IsSelected = s.Value })));
                    break;
                case "onedrive":
                    Print(verb, _data.SetOneDriveBackupEnabled(Switches(a).Select(s => new CompanyItem { Id = s.Key, IsBackupToOneDrive = s.Value })));
                    break;
                case "count":
                case "list":
                    List(verb, ModelType(a[1]), a);
                    break;
                case "delete":
                    var ids = a.Skip(2).Where(s => s != "all").Select(uint.Parse).ToList();
                    Print(verb, Generic(nameof(IAccountsAdminClientDataService.DeleteObjects), ModelType(a[1]), ids, ids.Count > 0));
                    break;
                case "addemail":
                    Print(verb, _data.AddCachedItem(new EmailNotificationItem { EmailAddress = a[1] }));
                    break;
                case "removeemail":
                    var sort = new SortDescriptionCollection { new SortDescription("EmailAddress", ListSortDirection.Ascending) };
                    var cached = _data.GetRange<EmailNotificationItem>(0, int.MaxValue, out _, sort);
                    Print(verb, _data.RemoveCachedItem(cached.FirstOrDefault(e => e.EmailAddress == a[1])));
                    break;
                case "flushemails":
                    var flushed = _data.FlushCachedItems<EmailNotificationItem>(out result);
                    _out.WriteLine("{0}: {1} ({2} sent)", verb, result, flushed);
                    break;
                case "saveemailconfig":
                    Print(verb, _data.SaveEmailNotificationsToConfig(a.Count > 1 && a[1] == "empty"));
                    break;
                case "size":
                    var done = new ManualResetEvent(false);
                    _data.GetTotalBackupSize(size => { Print(verb, size); done.Set(); });
                    if (!done.WaitOne(30000)) Print(verb, "no answer");
                    break;
                case "mklocation":
                    Print(verb, _data.CreateBackupLocation(a[1]));
                    break;
                case "licence":
                    if (a.Count > 1 && a[1] == "clear") Print("clear", _data.ClearLicence());
                    else if (a.Count > 2 && a[1] == "allow") Print("allow", _data.AllowLicenceToBeStored(a[2] == "on"));
                    else _out.WriteLine("supports={0} canClear={1} stores={2} allowsStoring={3}", _data.SuportsLicenceCaching(),
                        _data.CanClearLicence(), _data.StoresALicence(), _data.AllowsLicenceToBeStored());
                    break;
                case "control":
                    Control(a);
                    break;
                default:
                    _out.WriteLine(Help);
                    break;
            }
        }

        void Control(List<string> a)
        {
            var verb = "control " + a[1];
            switch (a[1])
            {
                case "connect":
                    Print(verb, _control.Connect(a[2], a.Count > 3 ? int.Parse(a[3]) : 24, a.Count > 4 ? a[4] : "Backup Manager"));
                    break;
                case "start":
                    Print(verb, _control.Start(a[2]));
                    break;
                case "shutdown":
                    Print(verb, _control.Shutdown(a[2]));
                    break;
                case "status":
                    var result = _control.GetServerStatus(a[2], out var status);
                    _out.WriteLine("{0}: {1} {2}", verb, result, status);
                    break;
                case "users":
                    result = _control.GetConnectedUsers(a[2], out var users);
                    Print(verb, result);
                    foreach (var user in users) _out.WriteLine("  " + Show(user));
                    break;
                case "state":
                    _out.WriteLine("version={0} connected={1} status={2} server={3}", _control.GetServiceVersion(),
                        _control.IsControlServiceConnected(), _control.GetServiceStatus(), _control.GetSelectedServer());
                    break;
                default:
                    _out.WriteLine(Help);
                    break;
            }
        }

        /// <summary>count: the provider's FetchCount; list: a page through the provider's FetchRange, as a virtual list asks.</summary>
        void List(string verb, Type type, List<string> a)
        {
            var provider = Generic(nameof(IVirtualizedDataProvider.GetVirtualizationProvider), type);
            var providerType = typeof(IItemsProvider<>).MakeGenericType(type);
            var sorts = new SortDescriptionCollection();
            var filters = new List<FilterDescriptor>();
            foreach (var option in a.Skip(verb == "list" ? 4 : 2))
            {
                var kv = option.Split(new[] { '=' }, 2);
                var parts = kv[1].Split(new[] { ':' }, kv[0] == "where" ? 3 : 2);
                if (kv[0] == "sort")
                    sorts.Add(new SortDescription(parts[0], parts.Length > 1 && parts[1] == "desc" ? ListSortDirection.Descending : ListSortDirection.Ascending));
                else
                    filters.Add(new FilterDescriptor { Column = parts[0], Operator = (FilterOperator)Enum.Parse(typeof(FilterOperator), parts[1], true), Value = parts[2] });
            }
            if (verb == "count")
            {
                Print(verb, providerType.GetMethod("FetchCount").Invoke(provider, new object[] { filters }));
                return;
            }
            var args = new object[] { int.Parse(a[2]), int.Parse(a[3]), 0, sorts, filters };
            var rows = (IEnumerable)providerType.GetMethod("FetchRange").Invoke(provider, args);
            var list = rows.Cast<object>().ToList();
            _out.WriteLine("{0}: {1} of {2}", verb, list.Count, args[2]);
            foreach (var row in list)
            {
                if (row is CompanyOverviewItem overview)
                {
                    _out.WriteLine("  " + overview.Title);
                    foreach (var item in overview.Items) _out.WriteLine("    " + Show(item));
                }
                else _out.WriteLine("  " + Show(row));
            }
        }

        object Generic(string method, Type type, params object[] args) =>
            _data.GetType().GetMethod(method).MakeGenericMethod(type).Invoke(_data, args);

        static Type ModelType(string name) =>
            typeof(CompanyItem).Assembly.GetType(typeof(CompanyItem).Namespace + "." + name, true);

        static IEnumerable<KeyValuePair<uint, bool>> Switches(List<string> a) =>
            a.Skip(1).Select(s => s.Split('=')).Select(p => new KeyValuePair<uint, bool>(uint.Parse(p[0]), p[1] == "on"));

        /// <summary>Sets the named properties from NAME=VALUE arguments.</summary>
        static void Assign(object target, IEnumerable<string> assignments)
        {
            foreach (var kv in assignments.Select(s => s.Split(new[] { '=' }, 2)))
            {
                var p = target.GetType().GetProperty(kv[0]) ?? throw new ArgumentException("no setting " + kv[0]);
                p.SetValue(target, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, kv[1], true) : Convert.ChangeType(kv[1], p.PropertyType));
            }
        }

        void Print(string verb, object value) => _out.WriteLine("{0}: {1}", verb, Show(value));

        static string Show(object o)
        {
            switch (o)
            {
                case null: return "null";
                case string s: return s;
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss");
                case StatusInfo si: return si.Tooltip == null ? si.Status.ToString() : si.Status + " (" + si.Tooltip + ")";
                case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]";
            }
            if (o.GetType().Namespace != typeof(CompanyItem).Namespace || o.GetType().IsEnum) return o.ToString();
            return string.Join(" ", o.GetType().GetProperties().Where(p => p.Name != nameof(ModelItemBase.IsDirty))
                .Select(p => p.Name + "=" + Show(p.GetValue(o))));
        }

        /// <summary>Splits a command line at blanks; double quotes keep blanks inside a value.</summary>
        static List<string> Tokens(string line)
        {
            var tokens = new List<string>();
            var current = new System.Text.StringBuilder();
            bool quoted = false, any = false;
            foreach (var c in line)
            {
                if (c == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(c) && !quoted) { if (any) tokens.Add(current.ToString()); current.Clear(); any = false; }
                else { current.Append(c); any = true; }
            }
            if (any) tokens.Add(current.ToString());
            return tokens;
        }
    }
}
