#pragma warning disable 1591

using System;

namespace MelvoMex
{
    /// <summary>
    /// The service identifiers under the name parts 009, 010 and 036 use; the same values as DALRONO_CLSID.
    /// </summary>
    public static class SBD_CLSID
    {
        /// <summary>
        /// Each field copies its DALRONO_CLSID counterpart when the type initializes, so both names
        /// always hold the same Guid. A new service belongs in DALRONO_CLSID before it can be
        /// aliased here.
        /// </summary>
        public static readonly Guid CalbeTroPlatform_SoftwareUpdate_Service = DALRONO_CLSID.CalbeTroPlatform_SoftwareUpdate_Service;
        public static readonly Guid CalbeTroPlatform_SharedData_Service = DALRONO_CLSID.CalbeTroPlatform_SharedData_Service;
        public static readonly Guid CalbeTroPlatform_UserInterface_Service = DALRONO_CLSID.CalbeTroPlatform_UserInterface_Service;
        public static readonly Guid CalbeTroPlatform_Menu_Service = DALRONO_CLSID.CalbeTroPlatform_Menu_Service;
        public static readonly Guid CalbeTroPlatform_Image_Service = DALRONO_CLSID.CalbeTroPlatform_Image_Service;
        public static readonly Guid CalbeTroPlatform_WindowManager_Service = DALRONO_CLSID.CalbeTroPlatform_WindowManager_Service;
        public static readonly Guid CalbeTroPlatform_InProductDiscovery_Service = DALRONO_CLSID.CalbeTroPlatform_InProductDiscovery_Service;
    }
}
#pragma warning restore 1591
