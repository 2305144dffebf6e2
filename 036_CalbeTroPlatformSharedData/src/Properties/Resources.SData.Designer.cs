namespace CalbeTro.Platform.SharedData.Properties {
    // The entries of the SData dialogs (part 014), generated from Resources.resx as the rest.
    internal partial class Resources {

        /// <summary>
        ///   Looks up a localized string similar to SData Settings.
        /// </summary>
        internal static string WindowCaption {
            get {
                return ResourceManager.GetString("WindowCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The SData service lets other software read and update your a.
        /// </summary>
        internal static string InfoText {
            get {
                return ResourceManager.GetString("InfoText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other applications reach the accounts data through the SData.
        /// </summary>
        internal static string Info2Text {
            get {
                return ResourceManager.GetString("Info2Text", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to http.
        /// </summary>
        internal static string httpLabel {
            get {
                return ResourceManager.GetString("httpLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to https.
        /// </summary>
        internal static string httpsLabel {
            get {
                return ResourceManager.GetString("httpsLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Port number:.
        /// </summary>
        internal static string PortNumber {
            get {
                return ResourceManager.GetString("PortNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (Recommended).
        /// </summary>
        internal static string RecommendedLabel {
            get {
                return ResourceManager.GetString("RecommendedLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        internal static string btnApply {
            get {
                return ResourceManager.GetString("btnApply", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Restart.
        /// </summary>
        internal static string btnRestart {
            get {
                return ResourceManager.GetString("btnRestart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Windows Firewall.
        /// </summary>
        internal static string CheckPort {
            get {
                return ResourceManager.GetString("CheckPort", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Changing the port stops software that uses the old port.
        /// </summary>
        internal static string DisclaimerLabel {
            get {
                return ResourceManager.GetString("DisclaimerLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to from reaching the SData service until it is set to the.
        /// </summary>
        internal static string DisclaimerLabel2 {
            get {
                return ResourceManager.GetString("DisclaimerLabel2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to new port..
        /// </summary>
        internal static string DisclaimerLabel3 {
            get {
                return ResourceManager.GetString("DisclaimerLabel3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status:.
        /// </summary>
        internal static string lbStatus {
            get {
                return ResourceManager.GetString("lbStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to For secure (https) connections see here..
        /// </summary>
        internal static string lbSSLInfo {
            get {
                return ResourceManager.GetString("lbSSLInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start SData.
        /// </summary>
        internal static string StartSDataText {
            get {
                return ResourceManager.GetString("StartSDataText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stop SData.
        /// </summary>
        internal static string StopSDataText {
            get {
                return ResourceManager.GetString("StopSDataText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to On.
        /// </summary>
        internal static string tbStatus_On {
            get {
                return ResourceManager.GetString("tbStatus_On", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        internal static string tbStatus_Off {
            get {
                return ResourceManager.GetString("tbStatus_Off", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The port number must be between 128 and 65535..
        /// </summary>
        internal static string HighestPortReached {
            get {
                return ResourceManager.GetString("HighestPortReached", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The SData service settings could not be saved..
        /// </summary>
        internal static string SettingsError {
            get {
                return ResourceManager.GetString("SettingsError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Windows Firewall blocks the SData service. Allow the SData s.
        /// </summary>
        internal static string FirewallInfo {
            get {
                return ResourceManager.GetString("FirewallInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The SData service is already allowed through Windows Firewal.
        /// </summary>
        internal static string FirewallInfo_SDataAllowed {
            get {
                return ResourceManager.GetString("FirewallInfo_SDataAllowed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The SData service is now allowed through Windows Firewall..
        /// </summary>
        internal static string SData_WF_Open_Ok {
            get {
                return ResourceManager.GetString("SData_WF_Open_Ok", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The SData service could not be allowed through Windows Firew.
        /// </summary>
        internal static string SData_WF_Open_Error {
            get {
                return ResourceManager.GetString("SData_WF_Open_Error", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  - SData Details.
        /// </summary>
        internal static string SDataDetails {
            get {
                return ResourceManager.GetString("SDataDetails", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  - contract: .
        /// </summary>
        internal static string lbAppDescription {
            get {
                return ResourceManager.GetString("lbAppDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contract.
        /// </summary>
        internal static string lbAppContract {
            get {
                return ResourceManager.GetString("lbAppContract", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Each company's data set can be reached at the address beside.
        /// </summary>
        internal static string lbDetailsCompany {
            get {
                return ResourceManager.GetString("lbDetailsCompany", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy an address into the software that is to use the data..
        /// </summary>
        internal static string lbSdataControlConfigDetails2 {
            get {
                return ResourceManager.GetString("lbSdataControlConfigDetails2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Company.
        /// </summary>
        internal static string gridColumnCompany {
            get {
                return ResourceManager.GetString("gridColumnCompany", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address.
        /// </summary>
        internal static string gridColumnCaption {
            get {
                return ResourceManager.GetString("gridColumnCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        internal static string gridCopy {
            get {
                return ResourceManager.GetString("gridCopy", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail.
        /// </summary>
        internal static string bnEmail {
            get {
                return ResourceManager.GetString("bnEmail", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Copy all.
        /// </summary>
        internal static string bnClipboard {
            get {
                return ResourceManager.GetString("bnClipboard", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap loading {
            get {
                object obj = ResourceManager.GetObject("loading", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
