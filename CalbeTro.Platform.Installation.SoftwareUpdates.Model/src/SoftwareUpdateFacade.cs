using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Installation.Install;
using CalbeTro.Platform.Installation.Install.Interfaces;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.Transfer;
using CalbeTro.Platform.Persistence;
using CalbeTroCommon;
using Attributes = CalbeTro.Platform.Common.Attributes;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    /// <summary>
    /// Checks the feed of each registered product for updates newer than its version, downloads them
    /// through the transfer controller (035) into the pending folder, validates their hash and installs
    /// them through the install controller (032), keeping its state for the update window.
    /// </summary>
    public class SoftwareUpdateFacade : ISoftwareUpdateFacade
    {
        public const string PRODUCT_VERSION = "ProductVersion";
        public const string OVERRIDE_UNIT = "OverrideCheckUpdateFreq";
        public const string FREQUENCY_OVERRIDE = "AutomatedCheckFrequencyOverride";
        public const string LAST_CHECK = "LastSoftwareUpdateCheck";
        public const string LAST_CHECK_INFO = "LastSoftwareUpdateCheckInfo";
        public const string LAST_PING = "LastPing";
        public const string REPORTED_VERSION = "ReportedProductVersion";

        /// <summary>
        /// _oLock guards the cached feeds and the transfer-completed and transfer-error handlers.
        /// _oCheckLock serializes whole checks. _oFailedTransfers and _oSDKLog are each locked on
        /// themselves.
        /// </summary>
        private readonly object _oLock = new object();
        private readonly object _oCheckLock = new object();
        private readonly StringBuilder _oSDKLog = new StringBuilder();
        /// <summary>
        /// Keyed by ticket ID, not transfer ID. A new start of the ticket removes its entry, and an
        /// error sets it.
        /// </summary>
        private readonly Dictionary<Guid, SoftwareUpdateTransferDetails> _oFailedTransfers = new Dictionary<Guid, SoftwareUpdateTransferDetails>();
        private List<KeyValuePair<string, string>> _oCachedFeeds = new List<KeyValuePair<string, string>>();
        private ITransferController _oController;

        public SoftwareUpdateFacade()
        {
            SoftwareUpdateTickets = new Dictionary<Guid, ISoftwareUpdateTicket>();
            SoftwareUpdatesToDownload = new List<Guid>();
            SoftwareUpdatesToInstall = new List<Guid>();
        }

        public event SoftwareUpdateDownloadedHandler SoftwareUpdatesTransferred;
        public event SoftwareUpdateTransferErrorHandler SoftwareUpdatesTransferError;

        public ISoftwareUpdateServiceSettings Settings { get; set; }
        public Dictionary<Guid, ISoftwareUpdateTicket> SoftwareUpdateTickets { get; set; }
        public List<Guid> SoftwareUpdatesToDownload { get; set; }
        public List<Guid> SoftwareUpdatesToInstall { get; set; }
        public bool RestartRequired { get; set; }

        public static string UpdatesFolder { get { return Path.Combine(new DeploymentAttributeBuilder().GetFolderPath(), "SoftwareUpdates"); } }
        public static string PendingFolder { get { return Path.Combine(UpdatesFolder, "Pending"); } }
        public static string InstalledFolder { get { return Path.Combine(UpdatesFolder, "Installed"); } }
        public static string TransfersFolder { get { return Path.Combine(UpdatesFolder, "Transfers"); } }

        private ITransferController Controller
        {
            get
            {
                // Built on first use. The proxy is read once at that point, so a later change in
                // the shared settings does not reach this controller.
                if (_oController == null)
                {
                    Directory.CreateDirectory(TransfersFolder);
                    Directory.CreateDirectory(PendingFolder);
                    BITSTransferController oController = new BITSTransferController();
                    oController.TransferRepository = TransfersFolder;
                    oController.CompletedRepository = PendingFolder;
                    oController.WebProxy = GetWebProxy();
                    oController.TransferCompleted += Controller_TransferCompleted;
                    oController.TransferError += Controller_TransferError;
                    _oController = oController;
                }
                return _oController;
            }
        }

        /// <summary>The proxy of the shared settings (Common Options), else the system's.</summary>
        public IWebProxy GetWebProxy()
        {
            SharedDataHelper oSharedData;
            // Only building the helper is done under the settings store lock. The GetValue reads
            // after it run outside that lock.
            lock (SoftwareUpdateServiceSettingsHelper._oStoreLock)
            {
                oSharedData = new SharedDataHelper();
            }
            ProxySettingsHelper oProxyHelper = new ProxySettingsHelper();
            string strAddress = Convert.ToString(oSharedData.GetValue("ADVANCEDPROXYADDRESS"));
            // A set flag with an empty address still falls back to the system proxy. Credentials
            // are added only when their own flag is also set.
            if (!Convert.ToBoolean(oSharedData.GetValue("USEADVANCEDPROXY")) || string.IsNullOrEmpty(strAddress))
            {
                return oProxyHelper.GetSystemProxy();
            }
            if (!Convert.ToBoolean(oSharedData.GetValue("USEADVANCEDPROXYCREDENTIALS")))
            {
                return oProxyHelper.GetWebProxy(strAddress);
            }
            return oProxyHelper.GetWebProxy(strAddress, Convert.ToString(oSharedData.GetValue("ADVANCEDPROXYDOMAIN")),
                Convert.ToString(oSharedData.GetValue("ADVANCEDPROXYUSERNAME")), Convert.ToString(oSharedData.GetValue("ADVANCEDPROXYPASSWORD")));
        }

        #region Check

        /// <summary>
        /// CheckUpdates: a ticket for each update of a registered product newer than its version and not
        /// yet known; PingVersion/PingInfo: the products' check information and reported version only.
        /// A feed that cannot be read throws SoftwareUpdateException.
        /// </summary>
        public List<ISoftwareUpdateTicket> CheckForSoftwareUpdates(bool bForegroundDownload, CheckForUpdatesType type = CheckForUpdatesType.CheckUpdates)
        {
            // The service runs its update check and its ping on two workers at once: one at a time.
            lock (_oCheckLock)
            {
                return CheckForSoftwareUpdates(bForegroundDownload, type, new SoftwareUpdateFeed(Settings.Repository, GetWebProxy()));
            }
        }

        private List<ISoftwareUpdateTicket> CheckForSoftwareUpdates(bool bForegroundDownload, CheckForUpdatesType type, SoftwareUpdateFeed oFeed)
        {
            List<ISoftwareUpdateTicket> oFound = new List<ISoftwareUpdateTicket>();
            try
            {
                // A snapshot of the keys, so a registration changed while the feeds are read does
                // not break the enumeration.
                foreach (string strProductID in Settings.RegisteredApplications.Keys.ToList())
                {
                    Attributes oInformation = CheckInformation(strProductID);
                    // The feed is read for pings too. A feed that throws ends the loop, so later
                    // products go unchecked for this call.
                    List<SoftwareUpdateTicket> oUpdates = oFeed.GetUpdates(strProductID, oInformation);
                    if (type == CheckForUpdatesType.CheckUpdates)
                    {
                        Version oCurrent = ParseVersion(GetCurrentProductVersion(strProductID));
                        Attributes oRegistration = Settings.RegisteredApplications[strProductID];
                        foreach (SoftwareUpdateTicket oTicket in oUpdates)
                        {
                            // Versions that cannot be parsed count as 0.0, so such an update is
                            // never newer. An update already held for the same product and
                            // UpdateID is skipped. Version("2.1.0") is greater than
                            // Version("2.1"), so 2.1.0 counts as an update to 2.1.
                            if (ParseVersion(oTicket.VersionNumber) <= oCurrent
                                || SoftwareUpdateTickets.Values.Any(t => t.ProductID == strProductID && t.UpdateID == oTicket.UpdateID))
                            {
                                continue;
                            }
                            oTicket.ForegroundDownload = bForegroundDownload;
                            foreach (KeyValuePair<string, string> oAttribute in oRegistration)
                            {
                                oTicket.Attributes.Add(new CalbeTro.Platform.Common.Attribute(oAttribute.Key, oAttribute.Value));
                            }
                            SoftwareUpdateTickets[oTicket.ID] = oTicket;
                            oFound.Add(oTicket);
                            Log(LogLevel.Info, "Update found: " + oTicket);
                        }
                        // Written only once all of this product's updates are handled. The "o"
                        // round-trip format lets DateTime.TryParse read it back.
                        Set(oInformation, LAST_CHECK, DateTime.Now.ToString("o"));
                    }
                    else
                    {
                        // PingVersion writes LAST_CHECK_INFO; every other ping type writes
                        // LAST_PING.
                        Set(oInformation, type == CheckForUpdatesType.PingVersion ? LAST_CHECK_INFO : LAST_PING, DateTime.Now.ToString("o"));
                        SetReportedProductVersion(strProductID);
                    }
                }
            }
            catch (SoftwareUpdateException ex)
            {
                Log(LogLevel.Error, "Check for software updates failed: " + ex.ErrorDescription);
                throw;
            }
            finally
            {
                // Runs even when the feed throws, so tickets found for earlier products and their
                // check times are still stored.
                new SoftwareUpdateServiceSettingsHelper().SetSoftwareUpdateServiceSettings(Settings);
                Save();
            }
            if (type == CheckForUpdatesType.CheckUpdates && oFound.Count == 0)
            {
                Log(LogLevel.Info, "No new software updates found.");
            }
            return oFound;
        }

        public void CheckForFeeds(DateTime dtFrom)
        {
            // The feed is read outside _oLock, so a slow feed does not block GetCachedFeeds. The
            // whole list is then swapped in at once.
            List<KeyValuePair<string, string>> oFeeds = new SoftwareUpdateFeed(Settings.Repository, GetWebProxy()).GetFeeds(dtFrom);
            lock (_oLock)
            {
                _oCachedFeeds = oFeeds;
            }
        }

        /// <summary>The feeds of the last CheckForFeeds.</summary>
        public List<KeyValuePair<string, string>> GetCachedFeeds()
        {
            lock (_oLock)
            {
                // A copy, so callers can neither change the cache nor enumerate it while a later
                // CheckForFeeds replaces it.
                return new List<KeyValuePair<string, string>>(_oCachedFeeds);
            }
        }

        public string GetCurrentProductVersion(string strProductID)
        {
            Attributes oRegistration;
            // An unknown or null registration gives an empty string, which ParseVersion turns into
            // 0.0.
            return Settings.RegisteredApplications.TryGetValue(strProductID, out oRegistration) && oRegistration != null
                ? oRegistration[PRODUCT_VERSION] : string.Empty;
        }

        public string GetReportedProductVersion(string strProductID)
        {
            return CheckInformation(strProductID)[REPORTED_VERSION];
        }

        public void SetReportedProductVersion(string strProductID)
        {
            Set(CheckInformation(strProductID), REPORTED_VERSION, GetCurrentProductVersion(strProductID));
        }

        /// <summary>The product's registered check-frequency override (and its unit) becomes its check information.</summary>
        public void SetUpdateFrequencyOverride(string strProductID)
        {
            Attributes oRegistration;
            if (!Settings.RegisteredApplications.TryGetValue(strProductID, out oRegistration) || oRegistration == null)
            {
                return;
            }
            Attributes oInformation = CheckInformation(strProductID);
            if (oRegistration.ContainsKey(FREQUENCY_OVERRIDE))
            {
                Set(oInformation, FREQUENCY_OVERRIDE, oRegistration[FREQUENCY_OVERRIDE]);
            }
            else
            {
                oInformation.Remove(FREQUENCY_OVERRIDE);
            }
            // Only the concrete SoftwareUpdateServiceSettings takes the unit; any other
            // implementation keeps its own.
            SoftwareUpdateServiceSettings oSettings = Settings as SoftwareUpdateServiceSettings;
            if (oSettings != null)
            {
                oSettings.OverrideCheckUpdateFreq = oRegistration[OVERRIDE_UNIT];
            }
        }

        /// <summary>A ping is due when the product's version is not the one last reported, or a day after the last.</summary>
        public bool CanPingNow(string strProductID)
        {
            Attributes oInformation = CheckInformation(strProductID);
            DateTime dtLast;
            // Due when the last ping is missing or cannot be parsed, or more than a day old: a
            // ping at 09:00 Monday is due after 09:00 Tuesday.
            return GetReportedProductVersion(strProductID) != GetCurrentProductVersion(strProductID)
                || !DateTime.TryParse(oInformation[LAST_PING], out dtLast) || dtLast.AddDays(1) < DateTime.Now;
        }

        #endregion

        #region Transfer

        public bool CanTransferSoftwareUpdates()
        {
            return Tickets().Any(t => t.State == SoftwareUpdateTicketState.Transfer || t.State == SoftwareUpdateTicketState.TransferFailed || t.State == SoftwareUpdateTicketState.Error);
        }

        public bool IsTransferingSoftwareUpdates()
        {
            return Tickets().Any(t => t.State == SoftwareUpdateTicketState.Downloading);
        }

        /// <summary>Starts the downloads of the tickets in SoftwareUpdatesToDownload; the events tell how they end.</summary>
        public void StartTransferringSoftwareUpdates()
        {
            // Distinct, so an ID listed twice starts only one transfer. Tickets that are unknown
            // or already past the transfer states are skipped.
            foreach (Guid oID in SoftwareUpdatesToDownload.Distinct().ToList())
            {
                ISoftwareUpdateTicket oTicket;
                if (!SoftwareUpdateTickets.TryGetValue(oID, out oTicket)
                    || (oTicket.State != SoftwareUpdateTicketState.Transfer && oTicket.State != SoftwareUpdateTicketState.TransferFailed && oTicket.State != SoftwareUpdateTicketState.Error))
                {
                    continue;
                }
                try
                {
                    // Marked Downloading before the transfer exists. The old failure details are
                    // dropped so the new attempt's details come from the controller.
                    oTicket.State = SoftwareUpdateTicketState.Downloading;
                    lock (_oFailedTransfers) _oFailedTransfers.Remove(oTicket.ID);
                    oTicket.TransferID = Controller.CreateTransfer(oTicket);
                    Log(LogLevel.Info, "Downloading " + oTicket + " from " + oTicket.URI);
                }
                catch (Exception ex)
                {
                    // A start that throws reports its error at once and leaves the ticket eligible
                    // to start again.
                    oTicket.State = SoftwareUpdateTicketState.TransferFailed;
                    RaiseTransferError(oTicket, (uint)SoftwareUpdateErrorMessage.UNKNOWN_ERROR, ex.Message);
                }
            }
            Save();
        }

        /// <summary>
        /// Downloads the tickets in SoftwareUpdatesToDownload and waits for them, reporting
        /// (index, transfer details) to the worker; cancelling the worker cancels them.
        /// </summary>
        public List<ISoftwareUpdateTicket> TransferSoftwareUpdates(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker oWorker = sender as BackgroundWorker;
            // The list is captured before starting. The completion and error handlers move these
            // tickets out of Downloading, which ends the loop.
            List<ISoftwareUpdateTicket> oTickets = SoftwareUpdatesToDownload.Distinct()
                .Where(id => SoftwareUpdateTickets.ContainsKey(id)).Select(id => SoftwareUpdateTickets[id]).ToList();
            StartTransferringSoftwareUpdates();
            while (oTickets.Any(t => t.State == SoftwareUpdateTicketState.Downloading))
            {
                if (oWorker != null && oWorker.CancellationPending)
                {
                    // Cancels every downloading ticket of the facade, not only those in this list.
                    CancelSoftwareUpdateTransers();
                    if (e != null) e.Cancel = true;
                    break;
                }
                for (int i = 0; i < oTickets.Count; i++)
                {
                    if (oWorker != null && oWorker.WorkerReportsProgress && oTickets[i].State == SoftwareUpdateTicketState.Downloading)
                    {
                        ISoftwareUpdateTransferDetails oDetails = GetSoftwareUpdateTransferDetails(oTickets[i].TransferID);
                        // The reported index is the ticket's position in oTickets, not a
                        // percentage.
                        if (oDetails != null) oWorker.ReportProgress(i, oDetails);
                    }
                }
                Thread.Sleep(250);
            }
            return oTickets;
        }

        public void CancelSoftwareUpdateTransers()
        {
            foreach (ISoftwareUpdateTicket oTicket in Tickets().Where(t => t.State == SoftwareUpdateTicketState.Downloading))
            {
                try { Controller.CancelTransfer(oTicket.TransferID); }
                catch (Exception ex) { Log(LogLevel.Error, "Cancel of " + oTicket + " failed: " + ex.Message); }
                // Reset to Transfer even when the cancel call failed, so the ticket can be started
                // again.
                oTicket.State = SoftwareUpdateTicketState.Transfer;
            }
            Save();
        }

        /// <summary>The details of a transfer, or of a ticket's transfer: for a failed one, those it ended with.</summary>
        public ISoftwareUpdateTransferDetails GetSoftwareUpdateTransferDetails(Guid oTransferID)
        {
            ISoftwareUpdateTicket oTicket;
            SoftwareUpdateTransferDetails oFailed;
            lock (_oFailedTransfers)
            {
                // Failure details are keyed by ticket ID. A ticket ID is then mapped to its
                // transfer ID, and any other ID goes to the controller as a transfer ID.
                if (_oFailedTransfers.TryGetValue(oTransferID, out oFailed)) return oFailed;
            }
            if (SoftwareUpdateTickets.TryGetValue(oTransferID, out oTicket))
            {
                oTransferID = oTicket.TransferID;
            }
            return Details(Controller.GetTransferStatistics(oTransferID));
        }

        private static SoftwareUpdateTransferDetails Details(ITransferStatistics oStatistics)
        {
            if (oStatistics == null)
            {
                return null;
            }
            SoftwareUpdateTransferDetails oDetails = new SoftwareUpdateTransferDetails();
            oDetails.FriendlyName = oStatistics.FriendlyName;
            oDetails.BytesTransferred = oStatistics.BytesTransferred;
            oDetails.BytesTotal = oStatistics.BytesTotal;
            oDetails.BytesRemaining = oStatistics.BytesRemaining;
            oDetails.TimeTotal = oStatistics.TimeTotal;
            oDetails.TimeRemaining = oStatistics.TimeRemaining;
            oDetails.DownloadRate = oStatistics.DownloadRate;
            oDetails.ErrorCode = oStatistics.ErrorCode;
            oDetails.ErrorDescription = oStatistics.ErrorDescription;
            // A total of 0 or long.MaxValue means the size is not known, and shows 0%. Otherwise,
            // 512 of 2048 bytes gives 51200 / 2048 = 25. Multiplying before dividing keeps the
            // integer result from rounding to 0.
            bool bKnownSize = oStatistics.BytesTotal > 0 && oStatistics.BytesTotal < long.MaxValue;
            oDetails.PercentageComplete = bKnownSize ? (int)(oStatistics.BytesTransferred * 100 / oStatistics.BytesTotal) : 0;
            switch (oStatistics.TransferState)
            {
                case TransferState.Transferring: oDetails.State = SoftwareUpdateTransferState.Downloading; break;
                case TransferState.Transferred:
                // A finished transfer shows 100% even when its size was never known.
                case TransferState.Acknowledged: oDetails.State = SoftwareUpdateTransferState.Downloaded; oDetails.PercentageComplete = 100; break;
                case TransferState.Errors:
                case TransferState.TransientError:
                case TransferState.Cancelled: oDetails.State = SoftwareUpdateTransferState.Failed; break;
                default: oDetails.State = SoftwareUpdateTransferState.Waiting; break;
            }
            return oDetails;
        }

        private ISoftwareUpdateTicket TicketOfTransfer(ITransferStatistics oStatistics)
        {
            // Only a Downloading ticket matches, so a late event for a cancelled or failed ticket
            // is ignored.
            return oStatistics == null ? null : Tickets().FirstOrDefault(t => t.TransferID == oStatistics.TransferID && t.State == SoftwareUpdateTicketState.Downloading);
        }

        /// <summary>A finished download goes to the pending folder (replacing an older copy); when none is left running, SoftwareUpdatesTransferred.</summary>
        private void Controller_TransferCompleted(object oSender, TransferCompletedEventArgs oArgs)
        {
            List<ISoftwareUpdateTicket> oDone = null;
            lock (_oLock)
            {
                ISoftwareUpdateTicket oTicket = TicketOfTransfer(oArgs.TransferStatistics);
                if (oTicket == null) return;
                try
                {
                    string strPending = Path.Combine(PendingFolder, oTicket.Filename);
                    // The completed-transfer folder is the pending folder, so an older file of the
                    // same name is removed before the new one takes its place.
                    if (File.Exists(strPending)) File.Delete(strPending);
                    Controller.CompleteTransfer(oTicket.TransferID);
                    oTicket.State = SoftwareUpdateTicketState.ReadyToInstall;
                    Log(LogLevel.Info, "Downloaded " + oTicket + " to " + strPending);
                }
                catch (Exception ex)
                {
                    oTicket.State = SoftwareUpdateTicketState.TransferFailed;
                    Log(LogLevel.Error, "Completing the download of " + oTicket + " failed: " + ex.Message);
                }
                Save();
                // Collected under the lock but raised after it, so handlers that call back into
                // the facade do not run while _oLock is held. The list includes tickets downloaded
                // earlier that are still waiting to install.
                if (!IsTransferingSoftwareUpdates())
                {
                    oDone = Tickets().Where(t => t.State == SoftwareUpdateTicketState.ReadyToInstall).ToList();
                }
            }
            if (oDone != null && SoftwareUpdatesTransferred != null)
            {
                SoftwareUpdateDownloadedEventArgs oDownloaded = new SoftwareUpdateDownloadedEventArgs();
                oDownloaded.SoftwareUpdateTickets.AddRange(oDone);
                SoftwareUpdatesTransferred(this, oDownloaded);
            }
        }

        private void Controller_TransferError(object oSender, TransferErrorEventArgs oArgs)
        {
            ISoftwareUpdateTicket oTicket;
            lock (_oLock)
            {
                oTicket = TicketOfTransfer(oArgs.TransferStatistics);
                if (oTicket == null) return;
                oTicket.State = SoftwareUpdateTicketState.Error;
                // Stored before the transfer is cancelled, so the error details outlive the
                // controller's record of the transfer.
                lock (_oFailedTransfers) _oFailedTransfers[oTicket.ID] = Details(oArgs.TransferStatistics);
                try { Controller.CancelTransfer(oTicket.TransferID); }
                catch (Exception) { }
                Save();
            }
            // Raised outside _oLock. TicketOfTransfer returned a ticket, so TransferStatistics is
            // not null here.
            RaiseTransferError(oTicket, oArgs.TransferStatistics.ErrorCode, oArgs.TransferStatistics.ErrorDescription);
        }

        private void RaiseTransferError(ISoftwareUpdateTicket oTicket, uint uiCode, string strDescription)
        {
            // X8 writes the code as eight hex digits: 255 becomes 0x000000FF.
            Log(LogLevel.Error, string.Format("Download of {0} failed: 0x{1:X8} {2}", oTicket, uiCode, strDescription));
            if (SoftwareUpdatesTransferError != null)
            {
                SoftwareUpdateTransferErrorEventArgs oError = new SoftwareUpdateTransferErrorEventArgs();
                oError.ErrorCode = uiCode;
                oError.ErrorDescription = strDescription;
                oError.SoftwareUpdateTickets.Add(oTicket);
                SoftwareUpdatesTransferError(this, oError);
            }
        }

        #endregion

        #region Validate and install

        /// <summary>Downloaded updates are waiting to be reviewed when they are not installed automatically.</summary>
        public bool ReviewSoftwareUpdates()
        {
            return !Settings.AutoInstall && (CanValidateSoftwareUpdates() || CanInstallSoftwareUpdates());
        }

        public bool CanValidateSoftwareUpdates()
        {
            return Tickets().Any(t => t.State == SoftwareUpdateTicketState.ReadyToInstall);
        }

        /// <summary>Validates every downloaded update; the first that fails is handed back.</summary>
        public bool ValidateSoftwareUpdates(out ISoftwareUpdateTicket oFailedSoftwareUpdateTicket)
        {
            oFailedSoftwareUpdateTicket = null;
            foreach (ISoftwareUpdateTicket oTicket in Tickets().Where(t => t.State == SoftwareUpdateTicketState.ReadyToInstall).ToList())
            {
                // Every ready ticket is validated and given its state, even after a failure. Only
                // the first failure is handed back.
                if (!ValidateSoftwareUpdate(oTicket) && oFailedSoftwareUpdateTicket == null)
                {
                    oFailedSoftwareUpdateTicket = oTicket;
                }
            }
            return oFailedSoftwareUpdateTicket == null;
        }

        /// <summary>
        /// The downloaded file's hash (SoftwareUpdateSignatureType MD5, SHA1, SHA256 or SHA512) must be the
        /// ticket's SoftwareUpdateSignature; an update with no signature fails.
        /// </summary>
        public bool ValidateSoftwareUpdate(ISoftwareUpdateTicket oSoftwareUpdateTicket)
        {
            string strFile = Path.Combine(PendingFolder, oSoftwareUpdateTicket.Filename);
            bool bValid = false;
            string strReason;
            oSoftwareUpdateTicket.State = SoftwareUpdateTicketState.Validating;
            try
            {
                // "sha-256" becomes "SHA256". Any other type gives a null algorithm, which using
                // accepts and which makes the check fail.
                string strType = (oSoftwareUpdateTicket.SoftwareUpdateSignatureType ?? string.Empty).Replace("-", string.Empty).ToUpperInvariant();
                using (HashAlgorithm oHash = strType == "MD5" ? MD5.Create() : strType == "SHA1" ? SHA1.Create()
                    : strType == "SHA256" ? SHA256.Create() : strType == "SHA512" ? (HashAlgorithm)SHA512.Create() : null)
                {
                    if (string.IsNullOrEmpty(oSoftwareUpdateTicket.SoftwareUpdateSignature) || oHash == null)
                    {
                        strReason = "no signature of a known type";
                    }
                    else if (!File.Exists(strFile))
                    {
                        strReason = "file missing";
                    }
                    else
                    {
                        using (FileStream oStream = File.OpenRead(strFile))
                        {
                            // BitConverter gives "0A-FF". With the dashes removed this is "0AFF",
                            // which matches a signature of "0aff".
                            string strHash = BitConverter.ToString(oHash.ComputeHash(oStream)).Replace("-", string.Empty);
                            bValid = string.Equals(strHash, oSoftwareUpdateTicket.SoftwareUpdateSignature.Trim(), StringComparison.OrdinalIgnoreCase);
                            strReason = bValid ? "hash matches" : "bad checksum " + strHash;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strReason = ex.Message;
            }
            // Any failure, a thrown exception included, sets TransferFailed, which puts the ticket
            // back among those that can be downloaded.
            oSoftwareUpdateTicket.State = bValid ? SoftwareUpdateTicketState.Installation : SoftwareUpdateTicketState.TransferFailed;
            Log(bValid ? LogLevel.Info : LogLevel.Error, string.Format("Validation of {0}: {1}", oSoftwareUpdateTicket, strReason));
            Save();
            return bValid;
        }

        public bool CanInstallSoftwareUpdates()
        {
            return Tickets().Any(t => t.State == SoftwareUpdateTicketState.Installation);
        }

        /// <summary>
        /// Installs the validated tickets of SoftwareUpdatesToInstall in order through the install
        /// controller (which records them in the installed folder's log), reporting (the number of the update being
        /// installed, 1-based; ticket).
        /// Returns how many were installed.
        /// </summary>
        public int InstallSoftwareUpdates(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker oWorker = sender as BackgroundWorker;
            // Only tickets in the Installation state are taken, in the order of
            // SoftwareUpdatesToInstall, with the first occurrence kept for a repeated ID.
            List<ISoftwareUpdateTicket> oTickets = SoftwareUpdatesToInstall.Distinct()
                .Where(id => SoftwareUpdateTickets.ContainsKey(id)).Select(id => SoftwareUpdateTickets[id])
                .Where(t => t.State == SoftwareUpdateTicketState.Installation).ToList();
            Directory.CreateDirectory(InstalledFolder);
            InstallController oInstaller = new InstallController(PendingFolder, InstalledFolder);
            int iInstalled = 0;
            for (int i = 0; i < oTickets.Count; i++)
            {
                // Cancellation is checked only between installs; an install already started runs
                // to its end.
                if (oWorker != null && oWorker.CancellationPending)
                {
                    if (e != null) e.Cancel = true;
                    break;
                }
                ISoftwareUpdateTicket oTicket = oTickets[i];
                oTicket.State = SoftwareUpdateTicketState.Installing;
                if (oWorker != null && oWorker.WorkerReportsProgress) oWorker.ReportProgress(i + 1, oTicket);
                MakeRunnable(Path.Combine(PendingFolder, oTicket.Filename));
                InstallResult oResult = oInstaller.Install(oTicket);
                oTicket.State = oResult.Success ? SoftwareUpdateTicketState.Installed : SoftwareUpdateTicketState.InstallFailed;
                // Accumulated with |= and never cleared here, so one install that needs a restart
                // keeps it set.
                RestartRequired |= oResult.RestartRequired;
                if (oResult.Success) iInstalled++;
                Log(oResult.Success ? LogLevel.Info : LogLevel.Error, "Install of " + oTicket + (oResult.Success ? " succeeded" : " failed"));
                // Saved after each install, so updates installed earlier keep their state if a
                // later one stops the run.
                Save();
            }
            return iInstalled;
        }

        /// <summary>Forgets the installed updates.</summary>
        public void CleanUpSoftwareUpdateTickets()
        {
            // ToList, because the loop removes entries from SoftwareUpdateTickets.
            foreach (ISoftwareUpdateTicket oTicket in Tickets().Where(t => t.State == SoftwareUpdateTicketState.Installed).ToList())
            {
                SoftwareUpdateTickets.Remove(oTicket.ID);
                SoftwareUpdatesToDownload.RemoveAll(id => id == oTicket.ID);
                SoftwareUpdatesToInstall.RemoveAll(id => id == oTicket.ID);
            }
            Save();
        }

        #endregion

        public string GetSDKLogMsg()
        {
            lock (_oSDKLog) return _oSDKLog.ToString();
        }

        public void ClearSDKLogMsg()
        {
            lock (_oSDKLog) _oSDKLog.Length = 0;
        }

        private List<ISoftwareUpdateTicket> Tickets()
        {
            return SoftwareUpdateTickets.Values.ToList();
        }

        private Attributes CheckInformation(string strProductID)
        {
            Attributes oInformation;
            // Created on demand and stored in the settings, so merely reading a product's check
            // information adds an entry for it.
            if (!Settings.ApplicationUpdateCheckInformation.TryGetValue(strProductID, out oInformation) || oInformation == null)
            {
                oInformation = new Attributes();
                Settings.ApplicationUpdateCheckInformation[strProductID] = oInformation;
            }
            return oInformation;
        }

        /// <summary>
        /// Attributes must derive from Dictionary&lt;string, string&gt;, or this cast throws. A
        /// null value is stored as an empty string.
        /// </summary>
        internal static void Set(Attributes oAttributes, string strKey, string strValue)
        {
            ((Dictionary<string, string>)oAttributes)[strKey] = strValue ?? string.Empty;
        }

        private static Version ParseVersion(string strVersion)
        {
            Version oVersion;
            // TryParse needs at least a major and a minor part, so "3" also becomes 0.0.
            return Version.TryParse(strVersion, out oVersion) ? oVersion : new Version(0, 0);
        }

        [System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        private static extern int chmod(string strPath, uint uiMode);

        /// <summary>
        /// A downloaded package is started as a program; off Windows a file runs only with its execute
        /// permission, which a download does not give it.
        /// </summary>
        private static void MakeRunnable(string strFile)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix && File.Exists(strFile))
            {
                // Octal 755 is 493, giving rwxr-xr-x: the owner may write, and everyone may read
                // and run.
                chmod(strFile, Convert.ToUInt32("755", 8));
            }
        }

        private void Save()
        {
            new SoftwareUpdateFacadeHelper().SetSoftwareUpdateFacade(this);
        }

        private void Log(LogLevel eLevel, string strMessage)
        {
            // Appended under the SDK log's own lock, so GetSDKLogMsg never sees a line half
            // written.
            lock (_oSDKLog) _oSDKLog.AppendLine(strMessage);
            DALRONOLogger.Log(eLevel, "SoftwareUpdateFacade: " + strMessage);
        }
    }

    public class SoftwareUpdateTransferDetails : ISoftwareUpdateTransferDetails
    {
        public string FriendlyName { get; set; }
        public int PercentageComplete { get; set; }
        public double TimeTotal { get; set; }
        public double TimeRemaining { get; set; }
        public SoftwareUpdateTransferState State { get; set; }
        public uint ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
        public decimal BytesTransferred { get; set; }
        public decimal BytesRemaining { get; set; }
        public decimal BytesTotal { get; set; }
        public double DownloadRate { get; set; }
    }
}
