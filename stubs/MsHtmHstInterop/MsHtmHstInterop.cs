// Stand-in for the MSHTML document-host interop assembly MsHtmHstInterop (the IDocHostUIHandler COM
// declarations): the interfaces and structures the update window (034) implements and passes on. Nothing
// here does work; without MSHTML no document ever asks the handler.
using System;
using System.Runtime.InteropServices;

namespace MsHtmHstInterop
{
    [StructLayout(LayoutKind.Sequential)]
    public struct tagMSG { public IntPtr hwnd; public uint message; public uint wParam; public int lParam; public uint time; public tagPOINT pt; }

    [StructLayout(LayoutKind.Sequential)]
    public struct tagPOINT { public int x; public int y; }

    [StructLayout(LayoutKind.Sequential)]
    public struct tagRECT { public int left; public int top; public int right; public int bottom; }

    [StructLayout(LayoutKind.Sequential)]
    public struct _DOCHOSTUIINFO { public uint cbSize; public uint dwFlags; public uint dwDoubleClick; public IntPtr pchHostCss; public IntPtr pchHostNS; }

    /// <summary>
    /// These interfaces are empty in this stub, while the real OLE interfaces declare methods.
    /// </summary>
    public interface IOleInPlaceActiveObject { }
    public interface IOleCommandTarget { }
    public interface IOleInPlaceUIWindow { }
    public interface IOleInPlaceFrame : IOleInPlaceUIWindow { }
    public interface IDataObject { }
    public interface IDropTarget { }

    [ComImport, Guid("BD3F23C0-D43E-11CF-893B-00AA00BDCE1A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocHostUIHandler
    {
        void ShowContextMenu(uint dwID, ref tagPOINT ppt, [MarshalAs(UnmanagedType.IUnknown)] object pcmdtReserved, [MarshalAs(UnmanagedType.IDispatch)] object pdispReserved);
        void GetHostInfo(ref _DOCHOSTUIINFO pInfo);
        void ShowUI(uint dwID, IOleInPlaceActiveObject pActiveObject, IOleCommandTarget pCommandTarget, IOleInPlaceFrame pFrame, IOleInPlaceUIWindow pDoc);
        void HideUI();
        void UpdateUI();
        void EnableModeless(int fEnable);
        void OnDocWindowActivate(int fActivate);
        void OnFrameWindowActivate(int fActivate);
        void ResizeBorder(ref tagRECT prcBorder, IOleInPlaceUIWindow pUIWindow, int fRameWindow);
        void TranslateAccelerator(ref tagMSG lpMsg, ref Guid pguidCmdGroup, uint nCmdID);
        void GetOptionKeyPath([MarshalAs(UnmanagedType.LPWStr)] out string pchKey, uint dw);
        void GetDropTarget(IDropTarget pDropTarget, out IDropTarget ppDropTarget);
        void TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut);
        void FilterDataObject(IDataObject pDO, out IDataObject ppDORet);
    }

    [ComImport, Guid("3050F3F0-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICustomDoc
    {
        void SetUIHandler(IDocHostUIHandler pUIHandler);
    }
}
