using System;
using CalbeTroPlatformUIInterfaces;

using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.UI.MFC.DotNetMessageHandler
{
    /// <summary>
    /// COM-creatable so the native host can instantiate it by class GUID; ClassInterface None
    /// exposes only IDotNetMessageHandler.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D720A344-302C-4579-A000-ACB8D390FB78")]    	
    public class DotNetMessageHandler : IDotNetMessageHandler
    {
        public DotNetMessageHandler()
        {
        }

        public bool PreTranslateMessage(ref tagSBDMSG message)
        {
            // wParam is cast to int before widening to IntPtr, so any bits above 32 are dropped.
            Message msg = Message.Create(
                message.hWnd, (int)message.message,
                new IntPtr((int)message.wParam),new IntPtr(message.lParam));

           
            //Message is for a Winform, then let the standard message handling do its thing
            //And return true so that MFC also doesnt handle it
            if (Application.FilterMessage(ref msg))
            {
                // The filter's result is copied back so the host can return it instead of running
                // its own handling.
                message.lResult = msg.Result.ToInt32();
                return true;
            }

            //Message is for a native control that contains Windows Forms controls, then let that handle
            //preprocessing itself.
            Control ctrl = Control.FromChildHandle(message.hWnd);
            // Fallback when no message filter consumed it: the Windows Forms control owning or
            // containing hWnd preprocesses it, covering dialog keys and accelerators.
            if (ctrl != null && ctrl.PreProcessMessage(ref msg))
            {
                message.lResult = msg.Result.ToInt32();
                return true;
            }
            // False means the host handles the message normally.
            return false;
        }

     
    }
}
