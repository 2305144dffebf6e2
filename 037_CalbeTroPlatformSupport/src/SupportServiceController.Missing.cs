using System.Windows.Forms;
using CalbeTro.Platform.Support.UI;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using MelvoMex;

namespace CalbeTro.Platform.Support
{
    partial class SupportServiceController
    {
        /// <summary>
        /// The support window the application's window manager holds, and its window; null when the
        /// manager holds none.
        /// </summary>
        private MainForm FindMainWindow(ISBDApplication app, out ISBDWindow window)
        {
            window = null;
            ISBDUserInterfaceService oUIService = (ISBDUserInterfaceService)app.GetService(DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service);
            ISBDWindowManagerService oWindowManagerService = (ISBDWindowManagerService)oUIService.GetService(DALRONO_CLSID.CalbeTroPlatform_WindowManager_Service);
            // The first live MainForm found wins; later windows are not looked at.
            foreach (ISBDWindow candidate in oWindowManagerService.Windows)
            {
                // Control.FromHandle gives null for a handle no control in this process owns, so
                // foreign windows drop out as well as handleless ones.
                MainForm mainForm = candidate.hWnd == System.IntPtr.Zero ? null : Control.FromHandle(candidate.hWnd) as MainForm;
                // A disposed form can still be listed; the search skips it and goes on.
                if (mainForm != null && !mainForm.IsDisposed)
                {
                    window = candidate;
                    return mainForm;
                }
            }
            return null;
        }
    }
}
