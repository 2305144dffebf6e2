/*
 * Holds registration names as compile-time string constants, each a dotted name made of DALRONO,
 * the version, then area and class segments. Many field names match entries in DALRONO_CCSTR,
 * pairing a registration name with ID text, but some, such as the SharedDataService and
 * registration entries, have no ID twin there. The version is literal text, not built from
 * DALRONO_PLATFORM.MAJOR_VERSION_STR. Being const, each value is copied into calling assemblies
 * when they are built, so callers keep the old name until rebuilt.
 */
namespace MelvoMex
{
    /// <summary>
    /// PRGIDs for DALRONO assemblies.
    /// </summary>
    public static class DALRONO_PRGID
    {
        /// <summary>
        /// Every registration name carries the major version 14 from DALRONO_PLATFORM, so a major
        /// version change means renaming all of these.
        /// </summary>
        public const string CalbeTroPlatformDotNet_DotNetHelper = "DALRONO.14.Platform.DotNet.DotNetHelper";

        public const string CalbeTroPlatformSharedData_SDataConfig = "DALRONO.14.Platform.SharedData.SDataConfig";

        public const string CalbeTroPlatformSharedData_SDataControlConfig = "DALRONO.14.Platform.SharedData.SDataControlConfig";

        public const string CalbeTroPlatformSharedData_SharedDataService = "DALRONO.14.Platform.SharedData.SharedDataService";

        public const string CalbeTroPlatformNewsFeeds_NewsFeed = "DALRONO.14.Platform.NewsFeeds.NewsFeed";

        /// <summary>
        /// Shares its field name with DALRONO_CCSTR.CalbeTroPlatform_NewsFeed_Service, yet the
        /// registered text ends in NewsFeedsService, so the field name cannot be used to rebuild
        /// the text.
        /// </summary>
        public const string CalbeTroPlatform_NewsFeed_Service = "DALRONO.14.Platform.NewsFeeds.NewsFeedsService";

        public const string CalbeTroPlatformNewsFeeds_WindowExternal = "DALRONO.14.Platform.NewsFeeds.WindowExternal";

        public const string CalbeTroPlatformInstallationSoftwareUpdatesCommon_Dummy = "DALRONO.14.Platform.Installation.SoftwareUpdates.Dummy";

        public const string CalbeTroPlatformInstallationSoftwareUpdates_SoftwareUpdateService = "DALRONO.14.Platform.Installation.SoftwareUpdateService";

        public const string CalbeTroPlatformTestApplication_TestApplication = "DALRONO.14.Platform.TestApplication";

        public const string CalbeTroPlatformSurveys_Survey = "DALRONO.14.Platform.Surveys.Survey";

        public const string CalbeTroPlatformSurveys_SurveyService = "DALRONO.14.Platform.Surveys.SurveyService";

        public const string CalbeTroPlatformPersistence_PersistenceHelper = "DALRONO.14.Platform.Persistence.PersistenceHelper";

        public const string CalbeTroPlatformSupport_SupportService = "DALRONO.14.Platform.Support.SupportService";

        public const string CalbeTroPlatformSupportUI_ScriptManager = "DALRONO.14.Platform.Support.UI.ScriptManager";

        public const string CalbeTroPlatformSupportDataProvider_CoreDataProvider = "DALRONO.14.Platform.Support.DataProvider.CoreDataProvider";

        public const string CalbeTroPlatformInProductDiscovery_InProductDiscoveryService = "DALRONO.14.Platform.InProductDiscovery.InProductDiscoveryService";

        public const string CalbeTroPlatformInProductDiscovery_ScriptHandler = "DALRONO.14.Platform.InProductDiscovery.ScriptHandler";

        public const string CalbeTroPlatformBroker_Broker = "DALRONO.14.Platform.Broker.Broker";

        public const string CalbeTroPlatformDotNet_NotifyObject = "DALRONO.14.Platform.DotNet.NotifyObject";

        public const string CalbeTroPlatformDotNet_Attributes = "DALRONO.14.Platform.DotNet.Attributes";

        public const string CalbeTroPlatformDotNet_Services = "DALRONO.14.Platform.DotNet.Services";

        public const string CalbeTroPlatformDotNet_ExceptionLogger = "DALRONO.14.Platform.DotNet.ExceptionLogger";

        public const string CalbeTroPlatformDotNet_DALRONOLogger = "DALRONO.14.Platform.DotNet.DALRONOLogger";

        /// <summary>
        /// The only name here without the Platform segment after the version, so code that expects
        /// the DALRONO.14.Platform prefix will not match it.
        /// </summary>
        public const string CalbeTroImportDataMapper_ImportMapper = "DALRONO.14.ImportDataMapper.ImportMapper";

        public const string CalbeTroPlatform_ConfigurationAddInRegistration = "DALRONO.14.Platform.ConfigurationAddInRegistration";

        /// <summary>
        /// The field name has a C before ApplicationRegistration that the registered text lacks, so
        /// the text cannot be derived from the field name.
        /// </summary>
        public const string CalbeTroPlatform_CApplicationRegistration = "DALRONO.14.Platform.ApplicationRegistration";

        /// <summary>
        /// Differs from CalbeTroPlatformDotNet_Attributes above by lacking the DotNet segment, so
        /// the two names stay distinct.
        /// </summary>
        public const string CalbeTroPlatform_CAttributes = "DALRONO.14.Platform.Attributes";
    }
}
