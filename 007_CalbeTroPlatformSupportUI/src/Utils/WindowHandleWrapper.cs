/*
 * Wraps a raw native window handle in the Windows Forms IWin32Window interface, so it can serve
 * wherever an owner window is expected.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace CalbeTro.Platform.Support.UI.Utils
{
    public sealed class WindowHandleWrapper : IWin32Window
    {
        readonly IntPtr _hwnd;

        public WindowHandleWrapper(IntPtr hwnd)
        {
            _hwnd = hwnd;
        }

        public IntPtr Handle { get { return _hwnd; } }

        public static WindowHandleWrapper ForCurrentProcessMainWindow()
        {
            var process = Process.GetCurrentProcess();
            // MainWindowHandle is IntPtr.Zero when the process has no main window.
            return new WindowHandleWrapper(process.MainWindowHandle);
        }
    }
}
