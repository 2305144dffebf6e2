// Stand-in for the desktop program's own services (absent native MFC program): user interface (commands,
// operation notifications), menu (option tree), images and window manager, and the native application it
// carries. Each reports what happens to it on stdout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CalbeTroCommon;
using CalbeTroPlatform;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;

namespace DesktopHost
{
    /// <summary>Base of the host's services: identity, attributes and the site.</summary>
    public abstract class HostService : ISBDService
    {
        private readonly ISBDAttributes _attributes = new CAttributesClass();
        protected HostService(Guid identifier, string name) { Identifier = identifier; Name = name; }
        public Guid Identifier { get; private set; }
        public string Name { get; private set; }
        public ISBDAttributes Attributes { get { return _attributes; } }
        public ISBDServiceSite Site { get; set; }
        public void Startup() { }
        public void Shutdown() { }
        public virtual ISBDService GetService(Guid Identifier) { return Site == null ? null : Site.GetService(Identifier); }
    }

    public class UserInterfaceService : HostService, ISBDUserInterfaceService, ISBDSupportsOperationNotify, ISBDOperationNotify
    {
        private static readonly string[] OperationNames = { "InvokeCommand", "ActivatedApplication", "DeactivatedApplication", "Exited", "Rejected", "HideWindow" };
        private readonly List<ISBDOperationNotify> _listeners = new List<ISBDOperationNotify>();
        private readonly Dictionary<Guid, ISBDService> _services = new Dictionary<Guid, ISBDService>();
        private readonly Form _main;

        public UserInterfaceService(Form main)
            : base(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service, "User Interface Service")
        {
            _main = main;
            Commands = new CommandCollection();
            Menu = new MenuService();
            Images = new ImageService();
            WindowManager = new WindowManagerService();
            foreach (HostService service in new HostService[] { Menu, Images, WindowManager })
                _services[service.Identifier] = service;
        }

        public MenuService Menu { get; private set; }
        public ImageService Images { get; private set; }
        public WindowManagerService WindowManager { get; private set; }
        public ISBDCommands Commands { get; private set; }
        public IntPtr hWnd { get { return _main.Handle; } }
        public ISBDApplication ActiveApplication { get; set; }
        public int Listeners { get { return _listeners.Count; } }

        public override ISBDService GetService(Guid Identifier)
        {
            ISBDService service;
            return _services.TryGetValue(Identifier, out service) ? service : base.GetService(Identifier);
        }

        public void Add(ISBDOperationNotify Notify) { _listeners.Add(Notify); Console.WriteLine("listener added {0}", Notify.GetType().Name); }
        public void Remove(ISBDOperationNotify Notify) { if (_listeners.Remove(Notify)) Console.WriteLine("listener removed {0}", Notify.GetType().Name); }

        /// <summary>Tells every listener of an operation (Source: the command, application or window).</summary>
        public void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
        {
            Console.WriteLine("notify {0} {1}", OperationNames[(int)Type], Describe(Source));
            foreach (ISBDOperationNotify listener in _listeners.ToArray())
            {
                try
                {
                    listener.OnOperationInvoked(Type, Source, Arguments);
                }
                catch (Exception e)
                {
                    Console.WriteLine("listener {0} failed: {1}", listener.GetType().Name, e.Message);
                }
            }
        }

        public static string Describe(object source)
        {
            if (source is ISBDCommand) return "command " + ((ISBDCommand)source).Name;
            if (source is ISBDApplication) return "application " + ((ISBDApplication)source).Name;
            return source == null ? "-" : source.GetType().Name;
        }
    }

    /// <summary>The desktop's commands, by position or by name.</summary>
    public class CommandCollection : ISBDCommands
    {
        private readonly List<ISBDCommand> _list = new List<ISBDCommand>();

        public int Count { get { return _list.Count; } }

        public ISBDCommand get_Item(ref object Index)
        {
            if (Index is int) return _list[(int)Index];
            string name = Index is ISBDCommand ? ((ISBDCommand)Index).Name : Index as string;
            return _list.Find(c => c.Name == name);
        }

        public void Add(ISBDCommand Command, ref object Before)
        {
            ISBDCommand before = Before == null ? null : get_Item(ref Before);
            object name = Command.Name;
            ISBDCommand old = get_Item(ref name);
            if (old != null) _list.Remove(old);
            _list.Insert(before == null ? _list.Count : _list.IndexOf(before), Command);
            Console.WriteLine("command registered {0}", Command.Name);
        }

        public void Remove(ref object Index)
        {
            _list.Remove(get_Item(ref Index));
        }

        public void Clear() { _list.Clear(); }
    }

    public class MenuOption : ISBDOption
    {
        public MenuOption(ISBDCommand command) { Command = command; Width = -1; Height = -1; Children = new MenuOptions(); }
        public ISBDCommand Command { get; private set; }
        public bool BeginGroup { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public ISBDOptions Children { get; private set; }
    }

    /// <summary>One level of the option tree; an index is a position, a command, a command name or an option.</summary>
    public class MenuOptions : ISBDOptions, IEnumerable<MenuOption>
    {
        private readonly List<MenuOption> _list = new List<MenuOption>();

        private int IndexOf(object index)
        {
            if (index is int) return (int)index;
            string name = index is ISBDCommand ? ((ISBDCommand)index).Name : index as string;
            return _list.FindIndex(o => o == index || (name != null && o.Command.Name == name));
        }

        public ISBDOption Add(ISBDCommand Command, ref object Before)
        {
            MenuOption option = new MenuOption(Command);
            int at = Before == null ? -1 : IndexOf(Before);
            _list.Insert(at < 0 ? _list.Count : at, option);
            return option;
        }

        public void Remove(ref object Index)
        {
            int at = IndexOf(Index);
            if (at >= 0) _list.RemoveAt(at);
        }

        public void Clear() { _list.Clear(); }

        public ISBDOption Find(ref object Index, out ISBDOptions Options)
        {
            int at = IndexOf(Index);
            if (at >= 0 && !(Index is int))
            {
                Options = this;
                return _list[at];
            }
            foreach (MenuOption option in _list)
            {
                ISBDOption found = option.Children.Find(ref Index, out Options);
                if (found != null) return found;
            }
            Options = null;
            return null;
        }

        public IEnumerator<MenuOption> GetEnumerator() { return _list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _list.GetEnumerator(); }
    }

    public class MenuService : HostService, ISBDMenuService
    {
        private readonly MenuOptions _options = new MenuOptions();
        public MenuService() : base(DALRONO_CLSID.CalbeTroPlatform_Menu_Service, "Menu Service") { }
        public ISBDOptions Options { get { return _options; } }
    }

    /// <summary>Cuts an image strip into width x height images, one per command, left to right.</summary>
    public class ImageService : HostService, ISBDImageService
    {
        public readonly Dictionary<string, Image> Images = new Dictionary<string, Image>();
        public ImageService() : base(DALRONO_CLSID.CalbeTroPlatform_Image_Service, "Image Service") { }

        public void LoadFromStream(IStream Stream, string[] Commands, int Width, int Height, DALRONOImageState State)
        {
            using (Bitmap strip = new Bitmap(new MemoryStream(((CSimpleByteStream)Stream).Data)))
            {
                int count = 0;
                for (int i = 0; i < Commands.Length && (i + 1) * Width <= strip.Width; i++, count++)
                    Images[Commands[i]] = strip.Clone(new Rectangle(i * Width, 0, Width, Math.Min(Height, strip.Height)), strip.PixelFormat);
                Console.WriteLine("images {0} of {1}x{2} ({3}) for {4}", count, Width, Height, State, string.Join(", ", Commands, 0, count));
            }
        }
    }

    public class WindowManagerService : HostService, ISBDWindowManagerService
    {
        private readonly WindowCollection _windows = new WindowCollection();
        private ISBDWindow _active;
        public WindowManagerService() : base(DALRONO_CLSID.CalbeTroPlatform_WindowManager_Service, "Window Manager Service") { _windows.Manager = this; }
        public ISBDWindows Windows { get { return _windows; } }

        public ISBDWindow ActiveWindow
        {
            get { return _active; }
            set
            {
                ISBDWindow previous = _active;
                _active = value;
                if (previous != null && previous != value) previous.OnDeactivate(value);
                if (value != null) value.OnActivate(previous);
            }
        }

        public static string Title(ISBDWindow window)
        {
            Control control = window.hWnd == IntPtr.Zero ? null : Control.FromHandle(window.hWnd);
            return control != null ? control.Text : window.Name;
        }
    }

    /// <summary>The managed windows; the site tells of their title and visibility changes.</summary>
    public class WindowCollection : ISBDWindows, ISBDWindowSite, ISBDPropertyNotify
    {
        private readonly List<ISBDWindow> _list = new List<ISBDWindow>();
        private readonly Dictionary<ISBDWindow, string> _titles = new Dictionary<ISBDWindow, string>();
        internal WindowManagerService Manager;

        public int Count { get { return _list.Count; } }

        public ISBDWindow Add(ISBDWindow Window, DALRONOWindowType Type, ref object Before)
        {
            _list.Add(Window);
            Window.Site = this;
            _titles[Window] = WindowManagerService.Title(Window);
            Console.WriteLine("window added {0} ({1})", WindowManagerService.Title(Window), Type == DALRONOWindowType.DALRONOWindowType_Hosted ? "hosted" : Type.ToString());
            Manager.ActiveWindow = Window;
            return Window;
        }

        public void Remove(ref object Index)
        {
            string name = Index as string;
            ISBDWindow window = Index is int ? _list[(int)Index] : Index as ISBDWindow ?? _list.Find(w => w.Name == name);
            if (window == null || !_list.Remove(window)) return;
            Console.WriteLine("window removed {0}", _titles[window]);
            window.Site = null;
            if (Manager.ActiveWindow == window) Manager.ActiveWindow = _list.Count > 0 ? _list[_list.Count - 1] : null;
        }

        public void OnPropertyChanged(object Source, ISBDPropertyNotifyDetails Details)
        {
            ISBDWindow window = Source as ISBDWindow;
            if (window != null && Details.Identifier == (int)DALRONOPropertyType.DALRONO_PROP_TITLE)
                Console.WriteLine("window title {0}", WindowManagerService.Title(window));
        }

        public IEnumerator GetEnumerator() { return _list.ToArray().GetEnumerator(); }
    }

    /// <summary>The native application the desktop carries, described by the settings file.</summary>
    public class NativeApplication : ISBDApplication, ISBDApplicationUserContext
    {
        private readonly ISBDAttributes _attributes = new CAttributesClass();

        public NativeApplication()
        {
            Name = ConfigurationManager.AppSettings["ApplicationName"] ?? "Accounts";
            Identifier = new Guid(ConfigurationManager.AppSettings["ApplicationIdentifier"] ?? Guid.Empty.ToString());
            UserName = ConfigurationManager.AppSettings["UserName"] ?? string.Empty;
            foreach (string key in ConfigurationManager.AppSettings.AllKeys)
            {
                if (!key.StartsWith("Attribute:")) continue;
                string text = ConfigurationManager.AppSettings[key];
                object value = text.Contains("|") ? (object)text.Split('|') : text;
                _attributes.Add(key.Substring("Attribute:".Length), ref value);
            }
        }

        public Guid Identifier { get; private set; }
        public string Name { get; private set; }
        public string UserName { get; set; }
        public ISBDAttributes Attributes { get { return _attributes; } }
        public ISBDApplicationSite Site { get; set; }
        public void Startup() { }
        public void Shutdown() { }
        public ISBDService GetService(Guid Identifier) { return Site == null ? null : Site.GetService(Identifier); }
    }
}
