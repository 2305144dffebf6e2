/*
 * Holds identifier text as compile-time string constants, grouped by the area in each name:
 * services, interfaces, classes and whole assemblies. Each value is hyphenated hexadecimal text
 * without braces, a form new Guid accepts. DALRONO_CLSID repeats the first block as Guid values
 * under the same field names. Because these are const, the C# compiler copies each value into
 * every assembly that reads it, so a change here reaches a caller only when that caller is
 * rebuilt. As constants they can also appear in attribute arguments, which readonly Guid fields
 * cannot.
 */
namespace MelvoMex
{
    /// <summary>
    /// CCSTRs for DALRONO assemblies
    /// </summary>
    public static class DALRONO_CCSTR
    {
        /// <summary>
        /// The service IDs from here through CalbeTroPlatform_InProductDiscovery_ScriptHandler each
        /// have a Guid field with the same name and the same text in DALRONO_CLSID, so an edit to
        /// any of them has to be made in both classes.
        /// </summary>
        public const string CalbeTroPlatform_Applications_Service = "E155F788-AFD1-4739-95B8-53093086D936";

        public const string CalbeTroPlatform_SoftwareUpdate_Service = "DB8A52A8-82FA-4D2B-8BB3-44FEA4B0B2B2";

        public const string CalbeTroPlatform_SharedData_Service = "8CF50364-EB6A-4E99-AC9C-7D2EB52BC000";

        public const string CalbeTroPlatform_UserInterface_Service = "D868CC32-50E1-4D13-8E2D-CE573ED18DA9";

        public const string CalbeTroPlatform_ApplicationUserInterface_Service = "E2A347AD-E6C4-4C86-8264-BD402D12008E";

        /// <summary>
        /// These values are uppercase, but Guid.ToString() returns lowercase: new
        /// Guid(CalbeTroPlatform_Menu_Service).ToString() gives
        /// 6bbd4b8b-626e-4c96-9830-4c66d3a72ac0, which is not equal to this constant under an
        /// ordinal string comparison, so compare as Guid values or ignore case.
        /// </summary>
        public const string CalbeTroPlatform_Menu_Service = "6BBD4B8B-626E-4C96-9830-4C66D3A72AC0";

        public const string CalbeTroPlatform_Pane_Service = "87CC86FE-9ECE-4575-B601-E31ECCBAB682";

        public const string CalbeTroPlatform_Image_Service = "508A0CF0-5B15-4632-8653-1ABD8A7CACDD";

        public const string CalbeTroPlatform_WindowManager_Service = "E5D7729E-E3D6-4220-9082-200F09C9F58B";

        public const string CalbeTroPlatform_ShortcutBar_Service = "22D12B8C-E24A-4AC1-B4EB-770FFC775010";

        public const string CalbeTroPlatform_StatusBar_Service = "F83B76D0-ED00-4B69-946F-1AC0019F5C02";

        public const string CalbeTroPlatform_ProgressBar_Service = "4256D7B0-B9ED-4FDB-B955-81851A74A0F6";

        public const string CalbeTroPlatform_AboutBox_Service = "EE0CE27A-A985-4E71-8DCD-E994140E6F34";

        public const string CalbeTroPlatform_CaptionBar_Service = "C648DE21-5465-4058-81AE-87BADAEE3867";

        public const string CalbeTroPlatform_Favourites_Service = "0409115E-3575-473C-A5AE-8EE4C3656131";

        public const string CalbeTroPlatform_WebLink_Service = "82E9A2C4-FF8E-40FA-9AEC-0A400742A861";

        public const string CalbeTroPlatform_ToolBar_Service = "C2A879EA-C4B7-4AEE-ACB9-1DBEBFB59006";

        public const string CalbeTroPlatform_NewsFeed_Service = "15487ABE-33A3-407E-BB1D-4994DD00190B";

        public const string CalbeTroPlatform_Survey_Service = "1718ECA5-A9E1-4927-8A9E-ED9420535B3A";

        /// <summary>
        /// Same text as DALRONO_CLSID.CalbeTroPlatform_IxnoTo_Service; change both together or
        /// lookups by string and by Guid disagree.
        /// </summary>
        public const string CalbeTroPlatform_IxnoTo_Service = "6C9D2060-2470-4408-96D6-9D88A13E2F8C";

        public const string CalbeTroPlatform_Support_Service = "25D19579-BF5D-406F-BD32-3DE70762FBA5";

        /// <summary>
        /// The InProductDiscovery service and script handler IDs below are also parsed into Guid
        /// values in DALRONO_CLSID.
        /// </summary>
        public const string CalbeTroPlatform_InProductDiscovery_Service = "59C2362B-C80A-4BF6-8D67-6E5356221806";

        public const string CalbeTroPlatform_InProductDiscovery_ScriptHandler = "E8CFFB25-BFB6-44B8-8C37-47AD9FA08484";

        /// <summary>
        /// From here on the IDs have no Guid twin in DALRONO_CLSID, so this string is their only
        /// source.
        /// </summary>
        public const string CalbeTroPlatformDotNet_IDotNetHelper = "D02E9BDC-FD30-424C-A4B7-70B84CED2FEB";

        /// <summary>
        /// DotNetHelper, NotifyObject, Attributes, Services, ExceptionLogger and DALRONOLogger also
        /// have registration names under the same field names in DALRONO_PRGID, so renaming one of
        /// these fields means renaming its partner there too; IDotNetHelper above has no such
        /// partner.
        /// </summary>
        public const string CalbeTroPlatformDotNet_DotNetHelper = "DE533154-F40E-463E-9704-E45E542556AA";

        public const string CalbeTroPlatformDotNet_NotifyObject = "4B542CBC-F1AE-47B6-976A-DEB039484259";

        public const string CalbeTroPlatformDotNet_Attributes = "341CFF62-18FE-497D-B354-28C05CD6A1A1";

        public const string CalbeTroPlatformDotNet_Services = "0794E805-378B-4A51-A640-FE590C9F9330";

        public const string CalbeTroPlatformDotNet_ExceptionLogger = "8A8227F1-1FA2-4DEC-953C-6F59FF9C0A2A";

        public const string CalbeTroPlatformDotNet_DALRONOLogger = "80671E2B-B1AA-46C2-9683-07E6E0324751";

        public const string CalbeTroPlatform_IPicture = "7BF80980-BF32-101A-8BBB-00AA00300CAB";

        /// <summary>
        /// SDataConfig and SDataControlConfig also have same-named registration names in
        /// DALRONO_PRGID.
        /// </summary>
        public const string CalbeTroPlatformSharedData_SDataConfig = "1382DF24-389B-4F3B-A39A-7B79BBCB2C37";

        public const string CalbeTroPlatformSharedData_SDataControlConfig = "248C5AB7-9188-4F3C-A8A5-F30739CF11D7";

        public const string CalbeTroPlatformNewsFeeds_INewsFeed = "E76E09A6-4D98-4B98-9051-95E90ABBA444";

        public const string CalbeTroPlatformNewsFeeds_INewsFeedsService = "BB919385-558E-42C1-AEB4-E1ED154ADB79";

        public const string CalbeTroPlatformNewsFeeds_NewsFeed = "A16C9CF7-921E-4FDF-B051-C3938E662BBC";

        /// <summary>
        /// The BITS group runs down to the callback interface, and Job and Job2 hold different
        /// text, so a numbered interface ID cannot stand in for its unnumbered one in a lookup by
        /// ID.
        /// </summary>
        public const string CalbeTroPlatformBITS_IBackgroundCopyManager = "5CE34C0D-0DC9-4C1F-897C-DAA1B78CEE7C";

        public const string CalbeTroPlatformBITS_IBackgroundCopyJob = "37668D37-507E-4160-9316-26306D150B12";

        public const string CalbeTroPlatformBITS_IBackgroundCopyJob2 = "54B50739-686F-45EB-9DFF-D6A9A0FAA9AF";

        public const string CalbeTroPlatformBITS_IBackgroundCopyError = "19C613A0-FCB8-4F28-81AE-897C3D078F81";

        public const string CalbeTroPlatformBITS_IEnumBackgroundCopyJobs = "1AF4F612-3B71-466F-8F58-7B6F73AC57AD";

        public const string CalbeTroPlatformBITS_IEnumBackgroundCopyFiles = "CA51E165-C365-424C-8D41-24AAA4FF3C40";

        public const string CalbeTroPlatformBITS_IBackgroundCopyFile = "01B7BD23-FB88-4A77-8490-5891D3E4653A";

        public const string CalbeTroPlatformBITS_IBackgroundCopyCallback = "97EA99C7-0186-4AD4-8DF9-C5B4E0ED6B22";

        /// <summary>
        /// Has a registration name under the same field name in DALRONO_PRGID.
        /// </summary>
        public const string CalbeTroPlatformInstallationSoftwareUpdatesCommon_Dummy = "F760CE28-F1A0-4B84-B4F4-09D594E41D22";

        /// <summary>
        /// ISoftwareUpdateService through ISoftwareUpdateService4 hold four different values, so a
        /// caller must use the exact numbered constant it needs; none of them stands in for
        /// another.
        /// </summary>
        public const string CalbeTroPlatformInstallationSoftwareUpdatesCommon_ISoftwareUpdateService = "4131E457-045B-491E-8B38-546C5EF367E3";

        public const string CalbeTroPlatformInstallationSoftwareUpdatesCommon_ISoftwareUpdateService2 = "5FBDC09C-8349-4462-8C25-A14195BE301C";

        public const string CalbeTroPlatformInstallationSoftwareUpdatesCommon_ISoftwareUpdateService3 = "973C0FCF-CA5E-496E-A41F-63836DC90A3F";

        public const string CalbeTroPlatformInstallationSoftwareUpdatesCommon_ISoftwareUpdateService4 = "465E1881-683A-48E5-8B6B-CECAA115BBBB";

        public const string CalbeTroPlatformInstallationSoftwareUpdatesCommon_IProductFeedPair = "81FF078C-241E-4368-84D8-2BBA2341608C";

        /// <summary>
        /// Paired by field name with the TestApplication registration name in DALRONO_PRGID.
        /// </summary>
        public const string CalbeTroPlatformTestApplication_TestApplication = "DC3167A5-7B0B-4839-9DB1-020DE716DB68";

        /// <summary>
        /// These four names start with TestApp rather than CalbeTro, so a search over the CalbeTro
        /// prefix does not find them.
        /// </summary>
        public const string TestApp_IDotNetControlTestFormInterface = "EDED10AB-50B5-4076-98DF-6D74704CF897";

        public const string TestApp_IDotNetControlRecordInterface = "5B180032-6536-4338-8764-DBB8ECE03B05";

        public const string TestApp_DotNetControlTestForm = "8DC5A8D2-01D1-41BF-922F-596861A55FEF";

        public const string TestApp_DotNetControlRecord = "91C75C67-175F-4F9D-B705-EF081B03B85E";

        public const string CalbeTroPlatformSurveys_ISurvey = "8AAFBC2E-6E14-4588-A821-1CAFBDF6833B";

        public const string CalbeTroPlatformSurveys_ISurveyService = "3797D008-CE29-40EC-8070-EDE4E3618394";

        public const string CalbeTroPlatformSurveys_ISurveyServiceEvents = "37615426-AE1A-4C7B-A460-2F9AA51AE878";

        public const string CalbeTroPlatformSurveys_Survey = "349442AD-AC5D-4403-B6E8-3987610975B6";

        /// <summary>
        /// Unlike the values around it, this text is lowercase; new Guid reads it the same either
        /// way, but an ordinal string comparison with an uppercase form of the same ID would not
        /// match.
        /// </summary>
        public const string CalbeTroPlatformSurveys_IInputObject = "68284faa-6a48-11d0-8c78-00c04fd918b4";

        public const string CalbeTroPlatformPersistence_KeyPath = "610806DD-1A5D-4B50-B236-C893BC369465";

        public const string CalbeTroPlatformPersistence_IPersistence = "962EA4EF-230C-4BC3-BCC0-ABE64BC427A4";

        public const string CalbeTroPlatformSupport_ISupportService = "1E8C0DCE-B0A5-4EF6-84B8-EA0D64B0CA49";

        /// <summary>
        /// Paired by field name with the CoreDataProvider registration name in DALRONO_PRGID.
        /// </summary>
        public const string CalbeTroPlatformSupportDataProvider_CoreDataProvider = "A77D8495-AEB4-48C8-9C6D-D805C8904D10";

        public const string CalbeTroPlatformSupportDataProvider_IDataProvider = "6D2053C4-5A81-42BB-A300-C220BE21CB4D";

        public const string CalbeTroPlatformInProductDiscovery_IInProductDiscoveryService = "AEF99591-1B59-423D-A0F7-AE7C2A883DC1";

        public const string CalbeTroPlatformInProductDiscovery_IWebContentController = "D8CC32DF-A21F-448C-8EFD-286D16E9D8B5";

        public const string CalbeTroPlatformBroker_BrokerURLValidation = "D518ECEB-F14B-48A1-8D03-18D8D78FEC33";

        public const string CalbeTroPlatformBroker_BrokerCredentialsValidation = "4504767F-375A-4446-946B-24A2EF0B4170";

        public const string CalbeTroPlatformBroker_IBroker = "9D2D1FE9-2AE7-401F-90B4-67984E59F8D2";

        /// <summary>
        /// Assembly IDs run from here to the Broker assembly, but the ImportDataMapper and
        /// DotNetMessageHandler assembly IDs sit further down, so the _Assembly suffix, not
        /// position in the class, marks an assembly ID.
        /// </summary>
        public const string CalbeTroPlatformCommon_Assembly = "19068F3A-59EA-4249-9C9D-6AD68B304652";

        public const string CalbeTroPlatformSharedData_Assembly = "3531CC88-ECF2-4761-BCE5-CBC38E53792D";

        public const string CalbeTroPlatformBITS_Assembly = "CCC71EEF-F4D6-400A-A7F1-73A6A278FAB7";

        public const string CalbeTroPlatformInstallationSoftwareUpdatesCommon_Assembly = "F1A4809B-250E-4B43-ABFF-1A982B313B5A";

        public const string CalbeTroPlatformInstallationInstall_Assembly = "734536C1-5ED9-4DCC-B63C-46CDCE98325D";

        public const string CalbeTroPlatformInstallationTransfer_Assembly = "824203AF-E1E3-4F6D-897F-CEE1961DCC18";

        public const string CalbeTroPlatformInstallationValidation_Assembly = "625F44E7-7207-4A6B-B846-C88D564B8CF1";

        public const string CalbeTroPlatformInstallationSoftwareUpdatesModel_Assembly = "60B7DF91-AD8C-42E6-BB5B-04C968592519";

        public const string CalbeTroPlatformInstallationSoftwareUpdatesUI_Assembly = "8E36F82E-575F-4458-B92A-AD42FE3A9528";

        public const string CalbeTroPlatformInstallationSoftwareUpdates_Assembly = "A71EB04C-C9A2-46A2-9AF9-904DF50483D6";

        public const string CalbeTroPlatformTestApplication_Assembly = "92165A21-4E8C-4F7E-A140-012B2A1481B9";

        public const string CalbeTroPlatformTestForms_Assembly = "FBCD6BFF-E777-4BD2-A56B-5BE6D34BBCE2";

        public const string CalbeTroPlatformTestMobile_Assembly = "0D7E5D63-E3C1-4EA3-81EF-2EC0948B8FED";

        public const string CalbeTroPlatformSharedDataSDataConfig_Assembly = "18FD070B-DEA2-4B61-9FF7-EAEBD9F7E409";

        public const string CalbeTroPlatformSharedDataSDataConfigUtility_Assembly = "5CC37652-5845-43B9-B4E4-1E3050BC3FE9";

        public const string CalbeTroPlatformSurveys_Assembly = "5A91FAE2-0358-4B45-95A4-C0E68D4CAB49";

        public const string CalbeTroPlatformPersistence_Assembly = "80974096-6B45-4750-8F96-CCF372C8A6B4";

        public const string CalbeTroPlatformSupport_Assembly = "9B775737-2351-4B75-B443-3A339830DAAB";

        public const string CalbeTroPlatformSupportModel_Assembly = "5DE625AE-7D36-49AD-B3A4-6E82289EC7F4";

        public const string CalbeTroPlatformSupportUI_Assembly = "E104DC9A-51CD-4E2F-BCA7-2B7DDEB82ED1";

        public const string CalbeTroPlatformSupportDataProvider_Assembly = "BD63F16C-5D16-4A47-BC8E-FBC64C5BE123";

        public const string CalbeTroPlatformSupportDisplay_Assembly = "6B652210-1B14-492F-95D1-6ACACC8B66BD";

        public const string CalbeTroPlatformSupportModelTest_Assembly = "89A69E38-C49A-43D6-BF37-7EB0FB202484";

        public const string CalbeTroPlatformInProductDiscovery_Assembly = "37152FFA-B28A-4D5F-B0D5-785B196BBC49";

        public const string CalbeTroPlatformSDataSettings_Assembly = "EE5D01E0-5992-4C07-BBAF-32157282E598";

        public const string CalbeTroPlatformBroker_Assembly = "A99991BC-7DB6-4E05-A057-92C0BB97020C";

        /// <summary>
        /// The ImportDataMapper entries have no Platform segment in their names, matching
        /// DALRONO_PRGID, where the ImportMapper registration name also lacks it.
        /// </summary>
        public const string CalbeTroImportDataMapper_IExcelFileServices = "773969D4-CDF9-4FBA-987B-2181EC54DB6A";

        public const string CalbeTroImportDataMapper_IExcelWorkSheets = "49F4804E-A9D7-4EC8-AC95-15038CD87379";

        public const string CalbeTroImportDataMapper_IImportMapper = "FEC9F608-AE45-43F8-ADE4-8350CB755A18";

        /// <summary>
        /// IImportMapper2 and IImportMappings2 below hold text different from their unnumbered
        /// names, so each numbered interface needs its own constant.
        /// </summary>
        public const string CalbeTroImportDataMapper_IImportMapper2 = "709ECE69-8BF7-474C-8347-173F2B8C8DF0";

        public const string CalbeTroImportDataMapper_IImportMappings = "DEC45BCD-A44D-48D3-AAC5-7716212EF05F";

        public const string CalbeTroImportDataMapper_IImportMappings2 = "F45DA7FC-EA22-4F41-B220-B8A2ECCBC1ED";

        public const string CalbeTroImportDataMapper_IInputColumns = "925B0190-D557-4E1D-8D50-B314EF1BA4D0";

        public const string CalbeTroImportDataMapper_Assembly = "D1DB273A-BDCB-4F2D-9175-C8B0942299A9";

        public const string CalbeTroImportDataMapper_ImportMapper = "9A68D36A-3E80-4BF2-A6DF-FEF9F2167039";

        /// <summary>
        /// Different text from CalbeTroPlatformSupportDataProvider_IDataProvider above; the names
        /// differ by the Interfaces segment and the interface name, and the two must not be
        /// swapped.
        /// </summary>
        public const string CalbeTroPlatformSupportDataProviderInterfaces_ICoreDataProvider = "172C4786-9A2B-4EAC-A3B5-A338DD92991C";

        /// <summary>
        /// This entry and the next three share their field names with registration names in
        /// DALRONO_PRGID, so a rename of one of these fields should be made in both classes.
        /// </summary>
        public const string CalbeTroPlatformPersistence_PersistenceHelper = "892540F0-D691-49BF-BE00-CF02B5C801E2";

        public const string CalbeTroPlatformSupportUI_ScriptManager = "614B93AE-0C2E-47B9-A2AD-B4AC4E53ED94";

        public const string CalbeTroPlatformBroker_Broker = "0C1DEF1B-F62A-416F-AFAB-7B781D07382C";

        public const string CalbeTroPlatformNewsFeeds_WindowExternal = "6138AC97-3AE5-4F38-8CC3-A2B04EDA0273";

        public const string CalbeTroPlatformSurveys_SurveyType = "DB90C699-ADF8-4CCF-A7EE-75B5BA2CBE49";

        public const string CalbeTroPlatformSurveysUI_PromptResultEnum = "7B063C44-49CF-40D1-B696-FA1707B3498D";

        /// <summary>
        /// Interface, class and assembly IDs for the message handler follow one another; the
        /// assembly entry puts _Assembly after the class name rather than after an area segment,
        /// unlike the other assembly entries.
        /// </summary>
        public const string CalbeTroPlatform_IDotNetMessageHandler = "BBB78CC4-F812-47E7-BDD2-04EF87777478";

        public const string CalbeTroPlatform_DotNetMessageHandler = "D720A344-302C-4579-A000-ACB8D390FB78";

        public const string CalbeTroPlatform_DotNetMessageHandler_Assembly = "83B5CD47-E71F-47D0-A167-7BF694056DE1";
    }
}
