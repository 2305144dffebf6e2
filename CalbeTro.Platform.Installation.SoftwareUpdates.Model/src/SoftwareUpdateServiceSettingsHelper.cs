using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Persistence;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    /// <summary>
    /// Reads and writes the update service's settings in the platform's shared data (the same AUTOCHECK,
    /// AUTODOWNLOAD and AUTOINSTALL values the Common Options and the update window set).
    /// </summary>
    public class SoftwareUpdateServiceSettingsHelper
    {
        public const string AUTOCHECK = "AUTOCHECK";
        public const string AUTODOWNLOAD = "AUTODOWNLOAD";
        public const string AUTOINSTALL = "AUTOINSTALL";
        public const string DISPLAYCONFIRMATION = "SOFTWAREUPDATEDISPLAYCONFIRMATION";
        public const string INSTALLATIONCHECKPOINT = "SOFTWAREUPDATEINSTALLATIONCHECKPOINT";
        /// <summary>The update feed's location: an http(s) URL, a file: URL or a folder.</summary>
        public const string REPOSITORY = "SOFTWAREUPDATEREPOSITORY";
        public const string CHECKINFORMATION = "SOFTWAREUPDATECHECKINFORMATION";
        public const string REGISTRATIONS = "SOFTWAREUPDATEREGISTRATIONS";
        public const string RESOURCES = "Resources";

        /// <summary>The repository setting; without one, the Repository folder of the deployment folder.</summary>
        public string GetRepository()
        {
            string strRepository;
            lock (_oStoreLock)
            {
                strRepository = Convert.ToString(new SharedDataHelper().GetValue(REPOSITORY));
            }
            return string.IsNullOrEmpty(strRepository)
                ? Path.Combine(new DeploymentAttributeBuilder().GetFolderPath(), "Repository")
                : strRepository;
        }

        /// <summary>The folder of the update window's images: Resources beside the running program.</summary>
        public string GetResourcesPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RESOURCES);
        }

        public ISoftwareUpdateServiceSettings GetSoftwareUpdateServiceSettings()
        {
            SharedDataHelper oSharedData;
            lock (_oStoreLock)
            {
                oSharedData = new SharedDataHelper();
            }
            SoftwareUpdateServiceSettings oSettings = new SoftwareUpdateServiceSettings();
            oSettings.AutoCheck = GetBoolean(oSharedData, AUTOCHECK, true);
            oSettings.AutoDownload = GetBoolean(oSharedData, AUTODOWNLOAD, true);
            oSettings.AutoInstall = GetBoolean(oSharedData, AUTOINSTALL, true);
            oSettings.DisplayConfirmation = GetBoolean(oSharedData, DISPLAYCONFIRMATION, true);
            object oCheckpoint = oSharedData.GetValue(INSTALLATIONCHECKPOINT);
            if (oCheckpoint != null)
            {
                oSettings.InstallationCheckpoint = (ApplicationCheckpoint)Enum.Parse(typeof(ApplicationCheckpoint), Convert.ToString(oCheckpoint));
            }
            oSettings.Repository = GetRepository();
            ReadTable(oSharedData.GetValue(CHECKINFORMATION), oSettings.ApplicationUpdateCheckInformation);
            ReadTable(oSharedData.GetValue(REGISTRATIONS), oSettings.RegisteredApplications);
            return oSettings;
        }

        /// <summary>Writes the settings into the shared data when they differ from what it holds.</summary>
        public void SetSoftwareUpdateServiceSettings(ISoftwareUpdateServiceSettings oSettings)
        {
            lock (_oStoreLock)
            {
                Write(oSettings);
            }
        }

        /// <summary>The model's threads read and write the shared data file one at a time.</summary>
        internal static readonly object _oStoreLock = new object();

        private void Write(ISoftwareUpdateServiceSettings oSettings)
        {
            // The update modes are saved into the shared data (Common Options, the update window): the
            // settings take them from there instead of writing an older copy back.
            ISoftwareUpdateServiceSettings oStored = GetSoftwareUpdateServiceSettings();
            oSettings.AutoCheck = oStored.AutoCheck;
            oSettings.AutoDownload = oStored.AutoDownload;
            oSettings.AutoInstall = oStored.AutoInstall;
            if (Describe(oSettings) == Describe(oStored))
            {
                return;
            }
            SharedDataHelper oSharedData = new SharedDataHelper();
            oSharedData.SetValue(AUTOCHECK, oSettings.AutoCheck);
            oSharedData.SetValue(AUTODOWNLOAD, oSettings.AutoDownload);
            oSharedData.SetValue(AUTOINSTALL, oSettings.AutoInstall);
            oSharedData.SetValue(DISPLAYCONFIRMATION, oSettings.DisplayConfirmation);
            oSharedData.SetValue(INSTALLATIONCHECKPOINT, oSettings.InstallationCheckpoint.ToString());
            oSharedData.SetValue(REPOSITORY, oSettings.Repository);
            oSharedData.SetValue(CHECKINFORMATION, WriteTable(oSettings.ApplicationUpdateCheckInformation));
            oSharedData.SetValue(REGISTRATIONS, WriteTable(oSettings.RegisteredApplications));
            oSharedData.Serialise();
        }

        private static string Describe(ISoftwareUpdateServiceSettings oSettings)
        {
            return string.Join("|", oSettings.AutoCheck, oSettings.AutoDownload, oSettings.AutoInstall, oSettings.DisplayConfirmation,
                oSettings.InstallationCheckpoint, oSettings.Repository, WriteTable(oSettings.ApplicationUpdateCheckInformation),
                WriteTable(oSettings.RegisteredApplications));
        }

        private static bool GetBoolean(SharedDataHelper oSharedData, string strKey, bool bDefault)
        {
            object oValue = oSharedData.GetValue(strKey);
            return oValue == null ? bDefault : Convert.ToBoolean(oValue);
        }

        /// <summary>Product id → attributes, as &lt;Product Id=""&gt;&lt;Attribute Key=""&gt;value&lt;/Attribute&gt;&lt;/Product&gt;.</summary>
        internal static string WriteTable(Dictionary<string, Attributes> oTable)
        {
            XElement oRoot = new XElement("Products");
            foreach (KeyValuePair<string, Attributes> oProduct in oTable)
            {
                XElement oElement = new XElement("Product", new XAttribute("Id", oProduct.Key));
                foreach (KeyValuePair<string, string> oAttribute in oProduct.Value)
                {
                    oElement.Add(new XElement("Attribute", new XAttribute("Key", oAttribute.Key), oAttribute.Value ?? string.Empty));
                }
                oRoot.Add(oElement);
            }
            return oRoot.ToString(SaveOptions.DisableFormatting);
        }

        internal static void ReadTable(object oText, Dictionary<string, Attributes> oTable)
        {
            string strText = Convert.ToString(oText);
            if (string.IsNullOrEmpty(strText))
            {
                return;
            }
            foreach (XElement oElement in XElement.Parse(strText).Elements("Product"))
            {
                Attributes oAttributes = new Attributes();
                foreach (XElement oAttribute in oElement.Elements("Attribute"))
                {
                    ((Dictionary<string, string>)oAttributes)[(string)oAttribute.Attribute("Key")] = oAttribute.Value;
                }
                oTable[(string)oElement.Attribute("Id")] = oAttributes;
            }
        }
    }

    /// <summary>
    /// Where the update service keeps its files: the platform's storage folder, looked up once (the
    /// registry is not read from several threads at once).
    /// </summary>
    public class DeploymentAttributeBuilder
    {
        private static string _strFolder;

        public string GetFolderPath()
        {
            lock (SoftwareUpdateServiceSettingsHelper._oStoreLock)
            {
                if (_strFolder == null)
                {
                    _strFolder = Path.GetDirectoryName(SharedDataHelper.FileName);
                }
                return _strFolder;
            }
        }
    }
}
