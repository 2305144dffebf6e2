// Stands in for the desktop UI type library (CalbeTroPlatformUIInterfaces): UI, menu, image and window
// services, commands, options, windows and the host message, with the members the parts call or implement.
using System;
using System.Collections;
using CalbeTroPlatformInterfaces;

namespace CalbeTroPlatformUIInterfaces
{
    /// <summary>Command kinds; DALRONO_CMDTYPE_COMMAND (a descriptor's default) is the button.</summary>
    public enum DALRONOCommandType
    {
        DALRONOCommandType_Button = 0,
        DALRONO_CMDTYPE_COMMAND = 0,
        DALRONOCommandType_ButtonPopup = 1,
        DALRONOCommandType_Label = 2,
        DALRONOCommandType_CommandImage = 3,
        DALRONOCommandType_ProgressBar = 4,
        DALRONOCommandType_WebLink_Url = 5,
        DALRONO_CMDTYPE_WEBLINK_URL = 5,
        DALRONOCommandType_WebCtrlLink_Url = 6,
        DALRONOCommandType_WebLink_Download = 7,
        DALRONO_CMDTYPE_WEBLINK_DOWNLOAD = 7,
        DALRONOCommandType_WebLink_Url_File = 8,
        DALRONOCommandType_WebCtrlLink_Url_File = 9,
        DALRONOCommandType_CustomControl = 10,
    }

    public enum DALRONOLabelAlignment
    {
        DALRONOLabelAlignment_Left = 0,
        DALRONOLabelAlignment_Center = 1,
        DALRONOLabelAlignment_Right = 2,
    }

    /// <summary>How the window manager shows a window; a view is a hosted window.</summary>
    public enum DALRONOWindowType
    {
        DALRONOWindowType_Hosted = 0,
        DALRONOWindowTypeNormal = 0,
        SBDWindowType_Hosted = 0,
        SBDW_VIEW = 0,
        DALRONOWindowType_Modal = 1,
        DALRONOWindowType_Toolbar = 2,
        SBDWindowType_Toolbar = 2,
        DALRONOWindowType_Win32 = 3,
        DALRONO_WT_WIN32 = 3,
    }

    public enum DALRONOImageState
    {
        DALRONOImageState_Normal = 0,
        DALRONOImageState_Disabled = 1,
        DALRONOImageState_Hot = 2,
    }

    public enum DALRONOPropertyType
    {
        DALRONO_PROP_TITLE = 1,
        DALRONO_PROP_VISIBLE = 2,
    }

    /// <summary>A window message as the desktop's message loop hands it on.</summary>
    public struct tagSBDMSG
    {
        public IntPtr hWnd;
        public uint message;
        public uint wParam;
        public int lParam;
        public int lResult;
    }

    public interface IStream
    {
    }

    public interface ISBDControl
    {
    }

    public interface ISBDCustomControlFactory
    {
    }

    public interface ISBDCommand
    {
        ISBDApplication Application { get; set; }
        string Name { get; }
        ISBDAttributes Attributes { get; }
        bool Visible { get; set; }
        string HotKey { get; set; }
        bool Enabled { get; set; }
        int HelpContext { get; set; }
        object InvokeCommand(ISBDAttributes Attributes);
    }

    public interface ISBDCommand2 : ISBDCommand
    {
        new string Name { get; set; }
    }

    public interface ISBDCommandButton : ISBDCommand
    {
        string Caption { get; set; }
        string ToolTip { get; set; }
    }

    public interface ISBDCommandLabel : ISBDCommand
    {
        string Caption { get; set; }
        uint ForeColor { get; set; }
        uint BackColor { get; set; }
        DALRONOLabelAlignment Alignment { get; set; }
    }

    public interface ISBDCommandImage : ISBDCommand
    {
    }

    public interface ISBDCommandProgressBar : ISBDCommand
    {
        ISBDCommand CancelCommand { get; set; }
        int Max { get; set; }
        int Current { get; set; }
    }

    public interface ISBDCommandWebLink : ISBDCommand
    {
        string Target { get; set; }
    }

    public interface ISBDCommandWebLinkUrl : ISBDCommandWebLink
    {
        DALRONOWindowType Style { get; set; }
    }

    public interface ISBDCommandWebLinkDownload : ISBDCommandWebLink
    {
        string Destination { get; set; }
    }

    public interface ISBDCommandCustomControl : ISBDCommand
    {
        ISBDCustomControlFactory Factory { get; set; }
    }

    public interface ISBDCommands
    {
        void Add(ISBDCommand Command, ref object Before);
        ISBDCommand get_Item(ref object Index);
        int Count { get; }
        void Remove(ref object Index);
        void Clear();
    }

    public interface ISBDOption
    {
        bool BeginGroup { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        ISBDOptions Children { get; }
    }

    public interface ISBDOptions
    {
        ISBDOption Add(ISBDCommand Command, ref object Before);
        void Remove(ref object Index);
        void Clear();
        /// <summary>The option for a command (or command name) anywhere below, and the collection holding it.</summary>
        ISBDOption Find(ref object Index, out ISBDOptions Options);
    }

    public interface ISBDUserInterfaceService : ISBDService
    {
        ISBDCommands Commands { get; }
        IntPtr hWnd { get; }
        ISBDApplication ActiveApplication { get; }
    }

    public interface ISBDApplicationUserInterfaceService : ISBDService
    {
        void OnActivate(ISBDApplication Previous);
        void OnDeactivate(ISBDApplication Next);
        bool PreTranslateMessage(ref tagSBDMSG message);
        void OnIdle();
        object InvokeCommand(ISBDCommand Command, ISBDAttributes Attributes);
    }

    public interface ISBDMenuService : ISBDService
    {
        ISBDOptions Options { get; }
    }

    public interface ISBDImageService : ISBDService
    {
        void LoadFromStream(IStream Stream, string[] Commands, int Width, int Height, DALRONOImageState State);
    }

    public interface ISBDWindowSite
    {
    }

    public interface ISBDWindow
    {
        IntPtr hWnd { get; }
        string Name { get; }
        int HelpContext { get; }
        ISBDWindowSite Site { get; set; }
        void OnActivate(ISBDWindow Prev);
        void OnDeactivate(ISBDWindow Next);
    }

    public interface ISBDWindow2 : ISBDWindow
    {
        bool CanSubclass { get; }
    }

    /// <summary>The window manager's windows, enumerable in the order added.</summary>
    public interface ISBDWindows : IEnumerable
    {
        ISBDWindow Add(ISBDWindow Window, DALRONOWindowType Type, ref object Before);
        void Remove(ref object Index);
        int Count { get; }
    }

    public interface ISBDWindowManagerService : ISBDService
    {
        ISBDWindows Windows { get; }
        ISBDWindow ActiveWindow { get; set; }
    }
}
