using System;
using System.Collections.Generic;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTroPlatformInterfaces;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    /// <summary>The update service's settings (persisted by SoftwareUpdateServiceSettingsHelper).</summary>
    public class SoftwareUpdateServiceSettings : ISoftwareUpdateServiceSettings
    {
        private string _strRepository;
        private readonly Dictionary<string, Attributes> _oCheckInformation = new Dictionary<string, Attributes>();
        private readonly Dictionary<string, Attributes> _oRegisteredApplications = new Dictionary<string, Attributes>();

        public SoftwareUpdateServiceSettings()
        {
            // By default, checking, downloading, installing and confirmation are all on, and
            // installation waits for the Shutdown checkpoint.
            AutoCheck = true;
            AutoDownload = true;
            AutoInstall = true;
            DisplayConfirmation = true;
            InstallationCheckpoint = ApplicationCheckpoint.Shutdown;
        }

        public event RepositoryChangedHandler RepositoryChanged;

        public bool AutoCheck { get; set; }
        public bool AutoDownload { get; set; }
        public bool AutoInstall { get; set; }
        public bool DisplayConfirmation { get; set; }
        public ApplicationCheckpoint InstallationCheckpoint { get; set; }

        /// <summary>
        /// This returns the live dictionary, so changes made by callers change these settings.
        /// </summary>
        public Dictionary<string, Attributes> ApplicationUpdateCheckInformation { get { return _oCheckInformation; } }

        public Dictionary<string, Attributes> RegisteredApplications { get { return _oRegisteredApplications; } }

        public string Repository
        {
            get { return _strRepository; }
            set
            {
                // The comparison is ordinal, so setting the same text again raises nothing. The
                // event is raised after the field is stored, so handlers read the new value.
                bool bChanged = _strRepository != value;
                _strRepository = value;
                if (bChanged && RepositoryChanged != null)
                {
                    RepositoryChanged(this, new RepositoryChangedEventArgs(value));
                }
            }
        }

        /// <summary>"minute" or "hour": the unit of a product's AutomatedCheckFrequencyOverride.</summary>
        public string OverrideCheckUpdateFreq { get; internal set; }

        /// <summary>
        /// Keeps the product's registration attributes as text (a string array, such as the help file's
        /// name and topic, by its first item: the file).
        /// </summary>
        public void RegisterApplication(string strProductID, ISBDAttributes2 oISBDAttributes)
        {
            Attributes oAttributes = new Attributes();
            if (oISBDAttributes != null)
            {
                foreach (string strKey in oISBDAttributes.Keys)
                {
                    object oValue = oISBDAttributes[strKey];
                    // For a string array only the first item is kept, and an empty array gives an
                    // empty string. Other values go through Convert.ToString, which turns null
                    // into an empty string.
                    string[] arrValue = oValue as string[];
                    ((Dictionary<string, string>)oAttributes)[strKey] = arrValue != null ? (arrValue.Length > 0 ? arrValue[0] : string.Empty) : Convert.ToString(oValue);
                }
            }
            // Registering again replaces the earlier attributes entirely. Null attributes register
            // an empty set.
            _oRegisteredApplications[strProductID] = oAttributes;
        }

        public void UnregisterApplication(string strProductID)
        {
            // An unregistered product id is ignored.
            _oRegisteredApplications.Remove(strProductID);
        }
    }
}
