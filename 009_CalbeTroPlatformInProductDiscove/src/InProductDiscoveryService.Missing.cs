using System;
using System.Windows.Forms;

namespace CalbeTro.Platform.InProductDiscovery
{
    public partial class InProductDiscoveryService
    {
        #region - Private Methods -

        /// <summary>
        /// Finds the open In-Product Discovery window among the window manager's windows.
        /// </summary>
        /// <param name="window">The managed window holding the page, or null.</param>
        /// <param name="windowMgr">The window manager of the user interface service, or null.</param>
        /// <returns>The page's form, or null when none is open.</returns>
        private MainForm FindIPDWindow(out CalbeTroPlatformUIInterfaces.ISBDWindow window,
            out CalbeTroPlatformUIInterfaces.ISBDWindowManagerService windowMgr)
        {
            window = null;
            windowMgr = GetUIService().GetService(MelvoMex.SBD_CLSID.CalbeTroPlatform_WindowManager_Service)
                as CalbeTroPlatformUIInterfaces.ISBDWindowManagerService;
            if (windowMgr == null)
            {
                return null;
            }

            foreach (CalbeTroPlatformUIInterfaces.ISBDWindow candidate in windowMgr.Windows)
            {
                IntPtr handle = candidate.hWnd;
                MainForm form = handle == IntPtr.Zero ? null : Control.FromHandle(handle) as MainForm;
                if (form != null)
                {
                    window = candidate;
                    return form;
                }
            }
            return null;
        }

        #endregion
    }
}
