using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sage.Interop.Win32
{
    /// <summary>
    /// The window calls of the Transaction Email helpers. On Windows they are user32's
    /// EnumWindows/GetWindowText, SendMessage and SetForegroundWindow; Mono has no window
    /// messages between processes, so these reach the open windows of this process (found by
    /// title, a message handed to the window's own procedure).
    /// </summary>
    public static class Win32API
    {
        /// <summary>
        /// WM_COPYDATA's data: dwData a number the two sides agree on, lpData the address of
        /// cbData bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct
        {
            public IntPtr dwData;
            public int cbData;
            public int lpData;
        }

        /// <summary>
        /// The handle of the first open window whose title holds the text, or IntPtr.Zero.
        /// </summary>
        public static IntPtr FindWindowByPartialName(string partialName)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.IsHandleCreated && form.Text.IndexOf(partialName, StringComparison.Ordinal) >= 0)
                    return form.Handle;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Hands the message to the window's procedure on its own thread and waits for it; 0 when
        /// no such window is open.
        /// </summary>
        public static int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Control window = Control.FromHandle(hWnd);
            if (window == null)
                return 0;
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            object[] args = { Message.Create(hWnd, msg, wParam, lParam) };
            MethodInvoker deliver = () => wndProc.Invoke(window, args);
            if (window.InvokeRequired)
                window.Invoke(deliver);
            else
                deliver();
            return ((Message)args[0]).Result.ToInt32();
        }

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            if (form == null)
                return false;
            form.Invoke((MethodInvoker)form.Activate);
            return true;
        }

        /// <summary>
        /// The address of a copy of the structure in unmanaged memory, as a message's lParam.
        /// </summary>
        public static IntPtr VarPtr(object structure)
        {
            IntPtr pointer = Marshal.AllocHGlobal(Marshal.SizeOf(structure));
            Marshal.StructureToPtr(structure, pointer, false);
            return pointer;
        }
    }
}
