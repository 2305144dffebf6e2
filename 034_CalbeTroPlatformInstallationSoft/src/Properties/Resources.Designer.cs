namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI.Properties {
    /// <summary>
    ///   The update window's strongly-typed resources: its texts and its icon.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CalbeTro.Platform.Installation.SoftwareUpdates.UI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon Shield16Icon {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("Shield16Icon"); }
        }

        internal static string AutomaticUpdates {
            get { return ResourceManager.GetString("AutomaticUpdates"); }
        }

        internal static string AutomaticallyCheckForUpdates {
            get { return ResourceManager.GetString("AutomaticallyCheckForUpdates"); }
        }

        internal static string Broadband {
            get { return ResourceManager.GetString("Broadband"); }
        }

        internal static string CancelButtonText {
            get { return ResourceManager.GetString("CancelButtonText"); }
        }

        internal static string CancelChosen {
            get { return ResourceManager.GetString("CancelChosen"); }
        }

        internal static string CancelConfirmed {
            get { return ResourceManager.GetString("CancelConfirmed"); }
        }

        internal static string CancellingDownload {
            get { return ResourceManager.GetString("CancellingDownload"); }
        }

        internal static string CannotContactService {
            get { return ResourceManager.GetString("CannotContactService"); }
        }

        internal static string CheckAndInstall {
            get { return ResourceManager.GetString("CheckAndInstall"); }
        }

        internal static string CheckButAskBeforeDownload {
            get { return ResourceManager.GetString("CheckButAskBeforeDownload"); }
        }

        internal static string CheckButAskBeforeInstall {
            get { return ResourceManager.GetString("CheckButAskBeforeInstall"); }
        }

        internal static string CheckConnection {
            get { return ResourceManager.GetString("CheckConnection"); }
        }

        internal static string CheckingForNewUpdates {
            get { return ResourceManager.GetString("CheckingForNewUpdates"); }
        }

        internal static string CloseButtonText {
            get { return ResourceManager.GetString("CloseButtonText"); }
        }

        internal static string ContactCustomerServices {
            get { return ResourceManager.GetString("ContactCustomerServices"); }
        }

        internal static string Description {
            get { return ResourceManager.GetString("Description"); }
        }

        internal static string DetailedErrorCode {
            get { return ResourceManager.GetString("DetailedErrorCode"); }
        }

        internal static string DetailedErrorDescription {
            get { return ResourceManager.GetString("DetailedErrorDescription"); }
        }

        internal static string Details {
            get { return ResourceManager.GetString("Details"); }
        }

        internal static string DisableUpdates {
            get { return ResourceManager.GetString("DisableUpdates"); }
        }

        internal static string DiskFull {
            get { return ResourceManager.GetString("DiskFull"); }
        }

        internal static string DownloadCancelled {
            get { return ResourceManager.GetString("DownloadCancelled"); }
        }

        internal static string DownloadFailed {
            get { return ResourceManager.GetString("DownloadFailed"); }
        }

        internal static string DownloadTime {
            get { return ResourceManager.GetString("DownloadTime"); }
        }

        internal static string DownloadedAll {
            get { return ResourceManager.GetString("DownloadedAll"); }
        }

        internal static string DownloadingSoftwareUpdate {
            get { return ResourceManager.GetString("DownloadingSoftwareUpdate"); }
        }

        internal static string DownloadingUpdates {
            get { return ResourceManager.GetString("DownloadingUpdates"); }
        }

        internal static string ErrorCode {
            get { return ResourceManager.GetString("ErrorCode"); }
        }

        internal static string ErrorOccurred {
            get { return ResourceManager.GetString("ErrorOccurred"); }
        }

        internal static string FileSize {
            get { return ResourceManager.GetString("FileSize"); }
        }

        internal static string FollowingUpdatesInstalled {
            get { return ResourceManager.GetString("FollowingUpdatesInstalled"); }
        }

        internal static string FreeSpaceFormat {
            get { return ResourceManager.GetString("FreeSpaceFormat"); }
        }

        internal static string InstallingSoftwareUpdate {
            get { return ResourceManager.GetString("InstallingSoftwareUpdate"); }
        }

        internal static string InstallingUpdates {
            get { return ResourceManager.GetString("InstallingUpdates"); }
        }

        internal static string KeepUpToDate {
            get { return ResourceManager.GetString("KeepUpToDate"); }
        }

        internal static string ManualCheck {
            get { return ResourceManager.GetString("ManualCheck"); }
        }

        internal static string ManualUpdates {
            get { return ResourceManager.GetString("ManualUpdates"); }
        }

        internal static string Modem {
            get { return ResourceManager.GetString("Modem"); }
        }

        internal static string NoNewUpdates {
            get { return ResourceManager.GetString("NoNewUpdates"); }
        }

        internal static string NoUpdatesInstalled {
            get { return ResourceManager.GetString("NoUpdatesInstalled"); }
        }

        internal static string OneUpdateNotInstalled {
            get { return ResourceManager.GetString("OneUpdateNotInstalled"); }
        }

        internal static string PercentageComplete {
            get { return ResourceManager.GetString("PercentageComplete"); }
        }

        internal static string RestartRequired {
            get { return ResourceManager.GetString("RestartRequired"); }
        }

        internal static string SelectUpdates {
            get { return ResourceManager.GetString("SelectUpdates"); }
        }

        internal static string SelectUpdatesToInstall {
            get { return ResourceManager.GetString("SelectUpdatesToInstall"); }
        }

        internal static string ShutdownWarning {
            get { return ResourceManager.GetString("ShutdownWarning"); }
        }

        internal static string Size {
            get { return ResourceManager.GetString("Size"); }
        }

        internal static string SizeKBytes {
            get { return ResourceManager.GetString("SizeKBytes"); }
        }

        internal static string Software {
            get { return ResourceManager.GetString("Software"); }
        }

        internal static string SoftwareUpdates {
            get { return ResourceManager.GetString("SoftwareUpdates"); }
        }

        internal static string StartingDownload {
            get { return ResourceManager.GetString("StartingDownload"); }
        }

        internal static string SubscriptionIncluded {
            get { return ResourceManager.GetString("SubscriptionIncluded"); }
        }

        internal static string SystemDownloadUpdate {
            get { return ResourceManager.GetString("SystemDownloadUpdate"); }
        }

        internal static string T1 {
            get { return ResourceManager.GetString("T1"); }
        }

        internal static string TimeDays {
            get { return ResourceManager.GetString("TimeDays"); }
        }

        internal static string TimeHours {
            get { return ResourceManager.GetString("TimeHours"); }
        }

        internal static string TimeLonger {
            get { return ResourceManager.GetString("TimeLonger"); }
        }

        internal static string TimeMinutes {
            get { return ResourceManager.GetString("TimeMinutes"); }
        }

        internal static string TimeMinutesAndSeconds {
            get { return ResourceManager.GetString("TimeMinutesAndSeconds"); }
        }

        internal static string TimeOneDay {
            get { return ResourceManager.GetString("TimeOneDay"); }
        }

        internal static string TimeOneHour {
            get { return ResourceManager.GetString("TimeOneHour"); }
        }

        internal static string TimeOneHourAndMinutes {
            get { return ResourceManager.GetString("TimeOneHourAndMinutes"); }
        }

        internal static string TimeOneMinute {
            get { return ResourceManager.GetString("TimeOneMinute"); }
        }

        internal static string TimeOneMinuteAndSeconds {
            get { return ResourceManager.GetString("TimeOneMinuteAndSeconds"); }
        }

        internal static string TimeSeconds {
            get { return ResourceManager.GetString("TimeSeconds"); }
        }

        internal static string URI {
            get { return ResourceManager.GetString("URI"); }
        }

        internal static string UnknownError {
            get { return ResourceManager.GetString("UnknownError"); }
        }

        internal static string Update {
            get { return ResourceManager.GetString("Update"); }
        }

        internal static string UpdateDetails {
            get { return ResourceManager.GetString("UpdateDetails"); }
        }

        internal static string UpdateDownloadProgressFormat {
            get { return ResourceManager.GetString("UpdateDownloadProgressFormat"); }
        }

        internal static string UpdateInstallProgressFormat {
            get { return ResourceManager.GetString("UpdateInstallProgressFormat"); }
        }

        internal static string UpdateNotFound {
            get { return ResourceManager.GetString("UpdateNotFound"); }
        }

        internal static string UpdateSettings {
            get { return ResourceManager.GetString("UpdateSettings"); }
        }

        internal static string UpdatesAvailableDownload {
            get { return ResourceManager.GetString("UpdatesAvailableDownload"); }
        }

        internal static string UpdatesAvailableInstall {
            get { return ResourceManager.GetString("UpdatesAvailableInstall"); }
        }

        internal static string UpdatesInstalled {
            get { return ResourceManager.GetString("UpdatesInstalled"); }
        }

        internal static string UpdatesNotInstalledFormat {
            get { return ResourceManager.GetString("UpdatesNotInstalledFormat"); }
        }

        internal static string UpgradesNotIncluded {
            get { return ResourceManager.GetString("UpgradesNotIncluded"); }
        }

        internal static string ValidatingUpdates {
            get { return ResourceManager.GetString("ValidatingUpdates"); }
        }
    }
}
