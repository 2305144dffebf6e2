/*
 * Turns service ID text into Guid values once, in static field initializers that run in
 * declaration order the first time any field of the class is read. Each field has the same name
 * and text as its twin in DALRONO_CCSTR, but the text is typed again here rather than read from
 * there, so the two classes agree only while both are edited together. Warning 1591, about public
 * members lacking XML comments, is switched off for these fields and restored after the namespace.
 */
#pragma warning disable 1591

using System;

namespace MelvoMex
{
    /// <summary>
    /// Guid forms of the service IDs in DALRONO_CCSTR, built once when the class is first used; new
    /// Guid throws if the text is malformed.
    /// </summary>
    public static class DALRONO_CLSID
    {
        /// <summary>
        /// If any initializer here throws, the caller gets a TypeInitializationException on first
        /// use, and every later read of any field in this class throws again, not only reads of the
        /// malformed one.
        /// </summary>
        public static readonly Guid CalbeTroPlatform_Applications_Service = new Guid("E155F788-AFD1-4739-95B8-53093086D936");

        /// <summary>
        /// Being static readonly rather than const, these values are read from this assembly at run
        /// time, so callers see a change without being rebuilt, unlike the string constants in
        /// DALRONO_CCSTR.
        /// </summary>
        public static readonly Guid CalbeTroPlatform_SoftwareUpdate_Service = new Guid("DB8A52A8-82FA-4D2B-8BB3-44FEA4B0B2B2");

        public static readonly Guid CalbeTroPlatform_SharedData_Service = new Guid("8CF50364-EB6A-4E99-AC9C-7D2EB52BC000");

        public static readonly Guid CalbeTroPlatform_UserInterface_Service = new Guid("D868CC32-50E1-4D13-8E2D-CE573ED18DA9");

        public static readonly Guid CalbeTroPlatform_ApplicationUserInterface_Service = new Guid("E2A347AD-E6C4-4C86-8264-BD402D12008E");

        public static readonly Guid CalbeTroPlatform_Menu_Service = new Guid("6BBD4B8B-626E-4C96-9830-4C66D3A72AC0");

        public static readonly Guid CalbeTroPlatform_Pane_Service = new Guid("87CC86FE-9ECE-4575-B601-E31ECCBAB682");

        public static readonly Guid CalbeTroPlatform_Image_Service = new Guid("508A0CF0-5B15-4632-8653-1ABD8A7CACDD");

        public static readonly Guid CalbeTroPlatform_WindowManager_Service = new Guid("E5D7729E-E3D6-4220-9082-200F09C9F58B");

        public static readonly Guid CalbeTroPlatform_ShortcutBar_Service = new Guid("22D12B8C-E24A-4AC1-B4EB-770FFC775010");

        public static readonly Guid CalbeTroPlatform_StatusBar_Service = new Guid("F83B76D0-ED00-4B69-946F-1AC0019F5C02");

        public static readonly Guid CalbeTroPlatform_ProgressBar_Service = new Guid("4256D7B0-B9ED-4FDB-B955-81851A74A0F6");

        public static readonly Guid CalbeTroPlatform_AboutBox_Service = new Guid("EE0CE27A-A985-4E71-8DCD-E994140E6F34");

        public static readonly Guid CalbeTroPlatform_CaptionBar_Service = new Guid("C648DE21-5465-4058-81AE-87BADAEE3867");

        public static readonly Guid CalbeTroPlatform_Favourites_Service = new Guid("0409115E-3575-473C-A5AE-8EE4C3656131");

        public static readonly Guid CalbeTroPlatform_WebLink_Service = new Guid("82E9A2C4-FF8E-40FA-9AEC-0A400742A861");

        public static readonly Guid CalbeTroPlatform_ToolBar_Service = new Guid("C2A879EA-C4B7-4AEE-ACB9-1DBEBFB59006");

        public static readonly Guid CalbeTroPlatform_NewsFeed_Service = new Guid("15487ABE-33A3-407E-BB1D-4994DD00190B");

        public static readonly Guid CalbeTroPlatform_Survey_Service = new Guid("1718ECA5-A9E1-4927-8A9E-ED9420535B3A");

        /// <summary>
        /// Matches DALRONO_CCSTR.CalbeTroPlatform_IxnoTo_Service character for character.
        /// </summary>
        public static readonly Guid CalbeTroPlatform_IxnoTo_Service = new Guid("6C9D2060-2470-4408-96D6-9D88A13E2F8C");

        public static readonly Guid CalbeTroPlatform_Support_Service = new Guid("25D19579-BF5D-406F-BD32-3DE70762FBA5");

        public static readonly Guid CalbeTroPlatform_InProductDiscovery_Service = new Guid("59C2362B-C80A-4BF6-8D67-6E5356221806");

        /// <summary>
        /// Last entry mirroring DALRONO_CCSTR; later string IDs there have no Guid twin in this
        /// class.
        /// </summary>
        public static readonly Guid CalbeTroPlatform_InProductDiscovery_ScriptHandler = new Guid("E8CFFB25-BFB6-44B8-8C37-47AD9FA08484");
    }
}
#pragma warning restore 1591
