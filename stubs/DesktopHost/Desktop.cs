// Stand-in for the desktop program SBDDesktop (absent native MFC program). It creates its services and a
// site, loads every platform service ([Guid] classes implementing ISBDService) and .NET application
// ([Guid] classes implementing ISBDApplication) from the assemblies beside it, starts them, activates the
// applications, invokes "__DALRONO_DesktopLoaded", shows a main window whose menu is the menu service's
// option tree, and routes its message loop through the .NET message handler.
// Usage: SBDDesktop [command | --key=<Keys name> | --activate=<application>]... [--close]
// (each step runs in order once the desktop is loaded; --close then closes it)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalbeTro.Platform.UI.MFC.DotNetMessageHandler;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUI;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;

namespace DesktopHost
{
    public partial class Desktop : ISBDServiceSite, ISBDApplicationSite, IMessageFilter
    {
        public const string DesktopLoaded = "__DALRONO_DesktopLoaded";
        private const int WM_KEYDOWN = 0x100;

        private readonly Form _main = new Form { Text = "Desktop", Width = 800, Height = 600 };
        private readonly MenuStrip _menu = new MenuStrip();
        private readonly Dictionary<Guid, ISBDService> _services = new Dictionary<Guid, ISBDService>();
        private readonly List<ISBDApplication> _applications = new List<ISBDApplication>();
        private readonly DotNetMessageHandler _messageHandler = new DotNetMessageHandler();
        private readonly string[] _script;
        private bool _inFilter;

        public UserInterfaceService UI { get; private set; }

        public Desktop(string[] script)
        {
            _script = script;
            _main.MainMenuStrip = _menu;
            _main.Controls.Add(_menu);
            _main.TextChanged += (s, e) => Console.WriteLine("desktop title {0}", _main.Text);
            _main.CreateControl();
            UI = new UserInterfaceService(_main);
            CCommandClass.UserInterface = UI;
            foreach (ISBDService service in new ISBDService[] { UI, UI.Menu, UI.Images, UI.WindowManager })
            {
                service.Site = this;
                _services[service.Identifier] = service;
            }
        }

        public ISBDService GetService(Guid Identifier)
        {
            ISBDService service;
            return _services.TryGetValue(Identifier, out service) ? service : null;
        }

        /// <summary>The [Guid] classes implementing T in the assemblies beside the desktop.</summary>
        private static IEnumerable<Type> Classes<T>()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            List<Assembly> assemblies = new List<Assembly> { Assembly.GetExecutingAssembly() };
            foreach (string file in Directory.GetFiles(folder, "*.dll").OrderBy(f => f))
            {
                try { assemblies.Add(Assembly.LoadFrom(file)); }
                catch (BadImageFormatException) { }
            }
            foreach (Assembly assembly in assemblies.Distinct())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type type in types)
                    if (type.IsClass && !type.IsAbstract && typeof(T).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null
                        && Attribute.IsDefined(type, typeof(GuidAttribute), false))
                        yield return type;
            }
        }

        public void Load()
        {
            foreach (Type type in Classes<ISBDService>().Where(t => !typeof(ISBDApplication).IsAssignableFrom(t)))
            {
                try
                {
                    ISBDService service = (ISBDService)Activator.CreateInstance(type);
                    service.Site = this;
                    _services[service.Identifier] = service;
                    service.Startup();
                    Console.WriteLine("service started {0} {{{1}}}", service.Name, service.Identifier);
                }
                catch (Exception e)
                {
                    Console.WriteLine("service {0} failed: {1}", type.FullName, (e.InnerException ?? e).Message);
                }
            }

            _applications.Add(new NativeApplication());
            foreach (Type type in Classes<ISBDApplication>())
                _applications.Add((ISBDApplication)Activator.CreateInstance(type));
            foreach (ISBDApplication application in _applications)
            {
                application.Site = this;
                application.Startup();
                Console.WriteLine("application started {0} (attributes: {1})", application.Name,
                    application.Attributes is ISBDAttributes2 ? string.Join(", ", ((ISBDAttributes2)application.Attributes).Keys) : "");
            }
            RegisterForUpdates(_applications[0]);
            foreach (ISBDApplication application in _applications)
                Activate(application);

            CCommandButtonClass loaded = new CCommandButtonClass { Name = DesktopLoaded, Caption = DesktopLoaded, Application = _applications[0] };
            object before = null;
            UI.Commands.Add(loaded, ref before);
            // The native application's own commands (settings "Commands", names separated by ';').
            foreach (string name in (System.Configuration.ConfigurationManager.AppSettings["Commands"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                UI.Commands.Add(new CCommandButtonClass { Name = name, Caption = name, Application = _applications[0] }, ref before);
            loaded.InvokeCommand(null);
            SupportMenu.Register(this, _applications[0]);
            RegisterDiscovery();
            BuildMenu(true);
        }

        private static ISBDApplicationUserInterfaceService ApplicationUI(ISBDApplication application)
        {
            return application == null ? null : application.GetService(DALRONO_CLSID.CalbeTroPlatform_ApplicationUserInterface_Service) as ISBDApplicationUserInterfaceService;
        }

        public void Activate(ISBDApplication application)
        {
            ISBDApplication previous = UI.ActiveApplication;
            if (previous != null)
            {
                if (ApplicationUI(previous) != null) ApplicationUI(previous).OnDeactivate(application);
                UI.OnOperationInvoked(DALRONOOperationType.DALRONOOperationType_DeactivatedApplication, previous, null);
            }
            UI.ActiveApplication = application;
            if (ApplicationUI(application) != null) ApplicationUI(application).OnActivate(previous);
            UI.OnOperationInvoked(DALRONOOperationType.DALRONOOperationType_ActivatedApplication, application, null);
        }

        /// <summary>The one Help menu, found by name as the services find it, else registered (at start-up by the native
        /// application's survey calls, again where a service cleared the menu); the support and discovery entries
        /// join it.</summary>
        public ISBDOption HelpMenu()
        {
            CalbeTro.Platform.Common.DesktopUIHelper helper = new CalbeTro.Platform.Common.DesktopUIHelper();
            return helper.GetMenuOption(UI, "Help") ?? helper.RegisterOption(UI.Menu.Options,
                helper.GetCommand(UI, "Help") ?? helper.RegisterCommand(UI, new CalbeTro.Platform.DotNet.CommandDescriptor("Help", "&Help") { Type = DALRONOCommandType.DALRONOCommandType_ButtonPopup }),
                new CalbeTro.Platform.DotNet.OptionDescriptor("Help"));
        }

        /// <summary>The main menu, rebuilt from the menu service's option tree.</summary>
        public void BuildMenu(bool print)
        {
            _menu.Items.Clear();
            foreach (MenuOption option in (MenuOptions)UI.Menu.Options)
                _menu.Items.Add(MenuItem(option, "", print));
        }

        private ToolStripMenuItem MenuItem(MenuOption option, string path, bool print)
        {
            ISBDCommand command = option.Command;
            string caption = command is ISBDCommandButton ? ((ISBDCommandButton)command).Caption
                : command is ISBDCommandLabel ? ((ISBDCommandLabel)command).Caption : command.Name;
            path += (path.Length > 0 ? " > " : "") + (caption ?? command.Name).Replace("&", "");
            if (print) Console.WriteLine("menu {0}{1}{2}", path, option.BeginGroup ? " (group)" : "", UI.Images.Images.ContainsKey(command.Name) ? " (image)" : "");
            ToolStripMenuItem item = new ToolStripMenuItem(caption) { Enabled = command.Enabled, Visible = command.Visible };
            System.Drawing.Image image;
            if (UI.Images.Images.TryGetValue(command.Name, out image)) item.Image = image;
            List<MenuOption> children = ((MenuOptions)option.Children).ToList();
            if (children.Count == 0)
                item.Click += (s, e) => Invoke(command.Name);
            foreach (MenuOption child in children)
            {
                if (child.BeginGroup && item.DropDownItems.Count > 0) item.DropDownItems.Add(new ToolStripSeparator());
                item.DropDownItems.Add(MenuItem(child, path, print));
            }
            return item;
        }

        /// <summary>Invokes a registered command by name and reports its result.</summary>
        public void Invoke(string name)
        {
            object index = name;
            ISBDCommand command = UI.Commands.get_Item(ref index);
            if (command == null)
            {
                Console.WriteLine("command {0}: not registered", name);
                return;
            }
            bool bind = command.Application == null;
            if (bind) command.Application = UI.ActiveApplication;  // a command acts on the active application
            try
            {
                Console.WriteLine("command {0}: {1}", name, command.InvokeCommand(null) ?? "(no result)");
            }
            catch (Exception e)
            {
                Console.WriteLine("command {0} failed: {1}", name, (e.InnerException ?? e).Message);
            }
            finally
            {
                if (bind) command.Application = null;
            }
        }

        /// <summary>Hands a key press to the active window's focused control through the message route.</summary>
        public void Key(Keys key)
        {
            ISBDWindow window = UI.WindowManager.ActiveWindow;
            Control control = window == null ? _main : Control.FromHandle(window.hWnd) ?? _main;
            Form form = control as Form;
            if (form != null && form.ActiveControl != null) control = form.ActiveControl;
            tagSBDMSG message = new tagSBDMSG { hWnd = control.Handle, message = WM_KEYDOWN, wParam = (uint)key };
            Console.WriteLine("key {0}: {1}", key, Route(ref message) ? "pre-translated" : "dispatched");
        }

        /// <summary>The active .NET application sees a message first, then the .NET message handler.</summary>
        private bool Route(ref tagSBDMSG message)
        {
            _inFilter = true;
            try
            {
                ISBDApplicationUserInterfaceService application = ApplicationUI(UI.ActiveApplication);
                if (application != null && application.PreTranslateMessage(ref message))
                {
                    if (message.message == WM_KEYDOWN) Console.WriteLine("pre-translated by application {0}", UI.ActiveApplication.Name);
                    return true;
                }
                bool handled = _messageHandler.PreTranslateMessage(ref message);
                if (handled && message.message == WM_KEYDOWN) Console.WriteLine("pre-translated by message handler");
                return handled;
            }
            finally
            {
                _inFilter = false;
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (_inFilter) return false;
            tagSBDMSG message = new tagSBDMSG { hWnd = m.HWnd, message = (uint)m.Msg, wParam = (uint)m.WParam.ToInt64(), lParam = (int)m.LParam.ToInt64() };
            if (!Route(ref message)) return false;
            m.Result = new IntPtr(message.lResult);
            return true;
        }

        /// <summary>One step of the command line (see DialogSteps.cs for the order they run in).</summary>
        private void RunStep(string step)
        {
            Keys key;
            ISBDApplication application = step.StartsWith("--activate=") ? _applications.Find(a => a.Name == step.Substring(11)) : null;
            if (DialogStep(step) || ApplicationStep(step) || DiscoveryStep(step) || UpdateStep(step)) { }
            else if (step.StartsWith("--key=") && Enum.TryParse(step.Substring(6), true, out key)) Key(key);
            else if (application != null) Activate(application);
            else Invoke(step);
            BuildMenu(false);
        }

        private void Exit()
        {
            foreach (ISBDApplication application in _applications)
                UI.OnOperationInvoked(DALRONOOperationType.DALRONOOperationType_Exited, application, null);
            foreach (ISBDApplication application in _applications)
            {
                application.Shutdown();
                application.Site = null;
            }
            foreach (ISBDService service in _services.Values.ToList())
            {
                service.Shutdown();
                service.Site = null;
            }
            new CalbeTro.Platform.DotNet.DotNetHelper().GCCollect();
            Console.WriteLine("desktop closed");
        }

        public void Run()
        {
            Load();
            _main.Shown += (s, e) => _main.BeginInvoke(new MethodInvoker(StartScript));
            _main.FormClosed += (s, e) => Exit();
            System.Windows.Forms.Application.AddMessageFilter(this);
            System.Windows.Forms.Application.Idle += (s, e) => { if (ApplicationUI(UI.ActiveApplication) != null) ApplicationUI(UI.ActiveApplication).OnIdle(); };
            System.Windows.Forms.Application.Run(_main);
        }

        [STAThread]
        public static int Main(string[] args)
        {
            new Desktop(args).Run();
            return 0;
        }
    }
}
