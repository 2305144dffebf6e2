/*
 * Exposes the application's settings as typed properties backed by an INI file. Each getter reads
 * the section and key named by the constants below through one of the GetConfigOptionAs helpers,
 * which turn a missing or unreadable value into 0, false or an empty string. Each setter writes
 * text back through the same IniFile. The constructor must run first: it creates the INI file if
 * absent, derives the data folder from the file's location and pushes the stored trace settings
 * into Errors. A second, read-only INI file supplies support contact details, and a few members
 * read mail profile and library names from the registry instead.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;
using Sage.Data.Tmail.Properties;

namespace Sage.Data.Tmail
{
	/// <summary>
	/// Values with no INI key (SerialNo, HelpFilePath, LogFolder) are kept only in fields of this
	/// instance, so they are lost when the instance is discarded and must be set again on a new
	/// one.
	/// </summary>
	public sealed class ConfigurationSettings
	{
        #region "Constants"

        private const string INI_FILE_NAME = @"TMAIL.INI";
        /// <summary>
        /// Folder name appended to the data path by ApplicationDataPath and DatabasePath, giving
        /// &lt;data folder&gt;\TMail\.
        /// </summary>
        private const string APPLICATION_FOLDER_NAME = @"TMail";
        private const string DATABASE_FILE_NAME = @"TMail.mdb";
        /// <summary>
        /// Placed in the same folder as the INI file by LogFileName, not in LogFolder.
        /// </summary>
        private const string TRACE_LOG_FILE_NAME = "Trace.log";

        // Constants for data Limits
        private const int MAX_VAT_RATES = 99;

        private const string CARRIAGE_PRODUCT_CODE = "C*";
        private const string CARRIAGE_PRODUCT_DESCRIPTION = "Carriage";

        // Keys used in the INI file
        private const string TRACE_LEVEL_KEY_NAME = "TraceLevel";
        private const string TRACE_PROFILE_KEY_NAME = "TraceProfile";
        private const string ACCOUNTS_LOCATION_KEY_NAME = "AccountsLocation";
        /// <summary>
        /// The same key name is used by ActionOnRetrieval in the MAPI section and by
        /// ImportActionOnRetrieval in the IMPORT section; only the section keeps the two stored
        /// values apart.
        /// </summary>
        private const string ACTION_ON_RETRIEVAL_KEY_NAME = "ActionOnRetrieval";
        private const string ASK_UPDATE_EMAIL_KEY_NAME = "AskUpdateEmailAddress";
        private const string AUTO_RELEASE_MESSAGE_RECEIPTS_KEY_NAME = "AutomaticallyReleaseMessageReceipts";
        private const string AUTO_RELEASE_OUTGOING_MESSAGES_KEY_NAME = "AutoReleaseOutgoingMessages";
        private const string COLUMN_WIDTHS_KEY_NAME = "ColumnWidths";
        private const string CONFIGURATION_VALID_KEY_NAME = "ConfigurationValid";
        private const string DEF_UPDATE_EMAIL_ADDRESS_KEY_NAME = "DefUpdateEmailAddress";
        private const string DISABLE_EFR_KEY_NAME = "DisableEFR";
        private const string EXPORT_FOLDER_KEY_NAME = "ExportFolder";
        private const string GETTING_MESSAGES_KEY_NAME = "GettingMessages";
        private const string HAS_CONFIGURATION_KEY_NAME = "HasConfiguration";
        private const string HIDE_DELETED_KEY_NAME = "HideDeletedItems";
        private const string HTML_FORMAT_KEY_NAME = "HTMLFormat";
        private const string IMPORT_FOLDER_KEY_NAME = "ImportFolder";
        private const string IMPORT_MOVE_TO_FOLDER_KEY_NAME = "ImportMoveToFolder";
        private const string INBOX_POLL_DELAY_KEY_NAME = "InboxPollDelay";
        private const string MAIL_FOLDER_KEY_NAME = "MailFolder";
        private const string MAIL_FOLDER_ID_KEY_NAME = "MailFolderID";
        private const string MAPI_PASSWORD_KEY_NAME = "MAPIPassword";
        private const string MAPI_PROFILE_KEY_NAME = "MAPIProfile";
        private const string MOVE_TO_FOLDER_KEY_NAME = "MoveToFolder";
        private const string MOVE_TO_FOLDER_ID_KEY_NAME = "MoveToFolderID";
        private const string MESSAGE_BODY_KEY_NAME = "MsgBody";
        private const string MESSAGE_SUBJECT_KEY_NAME = "MsgSubject";
        private const string POLL_FOR_MESSAGES_KEY_NAME = "PollForMessages";
        private const string PRICE_TOLLERANCE_KEY_NAME = "PriceTolerance";
        private const string SDO_PASSWORD_KEY_NAME = "SDOPassword";
        private const string SDO_USER_KEY_NAME = "SDOUser";
        private const string SEND_ACCEPT_STATUS_KEY_NAME = "SendAcceptStatusMsg";
        private const string SEND_DELETE_STATUS_KEY_NAME = "SendDeleteStatusMsg";
        private const string SEND_RECEIPT_STATUS_KEY_NAME = "SendReceiptStatusMsg";
        private const string SEND_REJECT_STATUS_KEY_NAME = "SendRejectStatusMsg";
        private const string SHOW_DIALOG_ID_KEY_NAME = "ShowDialogId";
        private const string SORT_COLUMN_NUMBER_KEY_NAME = "SortColumnNo";
        private const string SORT_COLUMN_STATE_KEY_NAME = "SortColumnState";
        private const string TRANSMISSON_EMAIL_BASIC_KEY_NAME = "EMailBasic";
        private const string TRANSMISSON_FOLDER_BASIC_KEY_NAME = "FolderBasic";
        private const string TRANSMISSON_OUTGOING_KEY_NAME = "TransmissionOutgoing";
        private const string USE_PRICE_TOLLERANCE_KEY_NAME = "UsePriceTolerance";
        private const string VAT_MAPPING_KEY_NAME = "VATMapping";
        private const string WARN_NON_XML_KEY_NAME = "WarnIfNonXMLInProfile";
        private const string WELCOME_MESSAGE_KEY_NAME = "WelcomeMsgCreated";
        private const string WINDOWS_HEIGHT_KEY_NAME = "WinPosHeight";
        private const string WINDOWS_LEFT_KEY_NAME = "WinPosLeft";
        private const string WINDOWS_HORIZONTAL_SPLIT_KEY_NAME = "WinPosSplit";
        private const string WINDOWS_VERTICAL_SPLIT_KEY_NAME = "WinPosVerticalSplit";
        private const string WINDOWS_TOP_KEY_NAME = "WinPosTop";
        private const string WINDOWS_WIDTH_KEY_NAME = "WinPosWidth";

        /// <summary>
        /// Every property reads and writes under exactly one of these sections. Moving a property
        /// to another section makes values already stored under the old section invisible to it.
        /// </summary>
        private const string INI_GENERAL_SECTION_NAME = "TMail";
        private const string INI_MAPI_SECTION_NAME = "MAPI";
        private const string INI_IMPORT_SECTION_NAME = "IMPORT";
        /// <summary>
        /// This section holds both InboxPollDelay and PollForMessages.
        /// </summary>
        private const string INI_POLL_SECTION_NAME = "PollDelay";
        private const string INI_SDO_SECTION_NAME = "SDO";
        private const string INI_TRANSMISSION_SECTION_NAME = "Transmission";
        private const string INI_WINDOWS_POSITION_SECTION_NAME = "WindowPos";

        private const string SAGE_SDO_REGISTRY_KEY = @"Software\Sage\\Line 50\\SDO";

        private const string MAPPING_WINDOW_HEIGHT_KEY_NAME = "MappingWinPosHeight";
        private const string MAPPING_WINDOW_LEFT_KEY_NAME = "MappingWinPosLeft";
        private const string MAPPING_WINDOW_TOP_KEY_NAME = "MappingWinPosTop";
        private const string MAPPING_WINDOW_WIDTH_KEY_NAME = "MappingWinPosWidth";

        /// <summary>
        /// Lower bounds that the mapping window size properties enforce on both read and write, so
        /// a missing key (read as 0) still yields a usable window size.
        /// </summary>
        private const int MIN_MAPPING_WINDOW_WIDTH = 756;
        private const int MIN_MAPPING_WINDOW_HEIGHT = 572;

        /// <summary>
        /// Section name inside the support info file, not inside the application INI file.
        /// </summary>
        private const string SUPPORT_INI_SECTION_NAME = "UK";
        private const string SUPPORT_ADDRESS1_KEY_NAME = "Address1";
        private const string SUPPORT_ADDRESS2_KEY_NAME = "Address2";
        private const string SUPPORT_ADDRESS3_KEY_NAME = "Address3";
        private const string SUPPORT_ADDRESS4_KEY_NAME = "Address4";
        private const string SUPPORT_ADDRESS5_KEY_NAME = "Address5";
        private const string SUPPORT_PHONE_KEY_NAME = "TelephoneNo";
        private const string SUPPORT_FAX_KEY_NAME = "FaxNo";
        private const string SUPPORT_EMAIL_KEY_NAME = "SupportEmail";
        private const string SUPPORT_WEB_KEY_NAME = "SupportWWW";
        #endregion

        #region "Private variables"
        /// <summary>
        /// Path the constructor was given. INIFileName and LogFileName are derived from it, and the
        /// GetConfigOptionAs helpers also build an IniFile on it.
        /// </summary>
        private string _iniFilePath;
        private string _logFilePath;
		private string _ApplicationFilePath;
        /// <summary>
        /// Grandparent folder of the INI file, worked out once in the constructor; every data path
        /// property is built from it.
        /// </summary>
        private string _SageDataPath;
		private string _SerialNumber;
		private string _helpFilePath;

		/// <summary>
		/// The IniFile through which every option property reads and writes. It is created once in
		/// the constructor and not replaced later.
		/// </summary>
		private IniFile _configFile;
		/// <summary>
		/// Stays null when the support file could not be opened; HasSupportInfo and
		/// GetSupportConfigOptionAsString test for that.
		/// </summary>
		private IniFile _supportInfoFile;
        #endregion

		/// <summary>
		/// Opens the support file and then the configuration file. Errors from the support file are
		/// only logged, while errors from the configuration file are logged and rethrown, so a
		/// failed construction leaves no usable instance.
		/// </summary>
		public ConfigurationSettings(string ConfigurationFilePath)
		{
			// First load the support config file
			try 
			{
            
                // The parent of the System folder is the Windows folder, for example
                // C:\Windows\System32 gives C:\Windows, and the support file is looked for there.
                string windowsPath = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.System)).ToString(); ;
				_supportInfoFile = new IniFile(windowsPath + @"\" + TmailConstants.SupportFile);
			}
			catch (Exception SupportFileException)
			{
				// The exception is swallowed after logging, so _supportInfoFile stays null and the
				// support properties return empty strings.
				Errors.WriteLog("Unable to load support info" + SupportFileException.Message, Errors.eTraceLevel.eTraceLow);
			}

            try
            {
                // A missing INI file is created empty, so a first run starts with every option at
                // its helper default (false, 0, empty string or the enum default).
                if (!File.Exists(ConfigurationFilePath))
                {
                    // Create file, as doesn't exist yet
                    StreamWriter file = File.CreateText(ConfigurationFilePath);
                    // The writer is closed at once so that the file is not held open while IniFile
                    // reads and writes it.
                    file.Close();
                }
				_iniFilePath = ConfigurationFilePath;
                _configFile = new IniFile(_iniFilePath);
				// Takes the grandparent of the INI file: C:\Data\Company\TMail\TMAIL.INI has
				// parent C:\Data\Company\TMail and grandparent C:\Data\Company, which becomes
				// SageDataPath.
				_SageDataPath = Directory.GetParent(Directory.GetParent(ConfigurationFilePath).ToString()).ToString();
				// Folder of the running assembly, exposed as ApplicationPath; it is independent of
				// the INI location.
				_ApplicationFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                
				// These reads go through _configFile, so they must come after it is assigned.
				// Before that, the catch-all helpers would quietly return false and 0 instead of
				// the stored values.
				Errors.TraceProfile = TraceProfile;
				Errors.TraceLevel = TraceLevel;
			}
			catch (FileNotFoundException e)
			{
                // The same logging as the general catch below. Both branches rethrow with the
                // original stack, so callers see the original exception type.
                Errors.WriteLog(Resources.ConfigFileLoadError + e.Message, Errors.eTraceLevel.eTraceLow);
				throw;
			}
			catch (Exception e)
			{
                Errors.WriteLog(Resources.ConfigFileLoadError + e.Message, Errors.eTraceLevel.eTraceLow);
				throw;
            }
        }

        public string ApplicationPath
        {
            // Folder holding the executing assembly, set in the constructor.
            get { return _ApplicationFilePath; }            
        }


        /// <summary>
        /// The location of the TMail database and ini file (we append \TMail\ to the end of the folder)
        /// </summary>
        public string ApplicationDataPath
        {
            // For example C:\Data\Company gives C:\Data\Company\TMail\, with a trailing separator
            // so that a file name can be appended directly.
            get { return _SageDataPath + Path.DirectorySeparatorChar + APPLICATION_FOLDER_NAME + Path.DirectorySeparatorChar; }
        }

        public string SageDataPath
        {
            // The grandparent folder of the INI file, with no trailing separator.
            get { return _SageDataPath; }
        }

        public string DatabasePath
        {
            // Same folder as ApplicationDataPath plus the database file name, for example
            // C:\Data\Company\TMail\TMail.mdb.
            get { return _SageDataPath + @"\" + APPLICATION_FOLDER_NAME + @"\" + DATABASE_FILE_NAME; }
        }

		public string INIFileName
		{
            // Returns the full INI path, including the file name, despite the property's name.
            get { return _iniFilePath; }
		}

		public string HelpFilePath
		{
			get { return _helpFilePath; }
			// When the given file does not exist, the failure is logged and an empty string is
			// stored, so callers test for empty to decide whether help is available.
			set	
			{
				if (!File.Exists(value))
				{
					Errors.WriteLog("The help file '" + value + "' could not be located. No help will be available.", Errors.eTraceLevel.eTraceLow);
					_helpFilePath = String.Empty;
					return;
				}

				_helpFilePath = value;			
			}
		}

		public string LogFileName
		{
            // Always beside the INI file, for example C:\Data\Company\TMail\Trace.log, whatever
            // LogFolder holds.
            get { return Path.GetDirectoryName(_iniFilePath) + @"\" + TRACE_LOG_FILE_NAME; }
		}

		/// <summary>
		/// Get or sets the Path where the Log and Ini file may be found
		/// </summary>
		public string INIFilePath
		{
			get { return _iniFilePath; }
			set	
			{
				// Changing this only changes the stored path that INIFileName, LogFileName and the
				// helpers' IniFile objects use. The options are still read and written through the
				// IniFile built in the constructor.
				if (_iniFilePath != value)  _iniFilePath = value;				
			}
		}

		/// <summary>
		/// Get or sets the path where the Log file is found
		/// </summary>
		public string LogFolder
		{
			// Only stored here; nothing in this class builds a path from it.
			get { return _logFilePath; }
			set	
			{
				if (_logFilePath != value)  _logFilePath = value;
			}
		}

		public string AccountsLocation
		{			
            // Returns the same value as SageDataPath; the AccountsLocation key is not read.
            get { return _SageDataPath; }
		}

		public OnRetrievalAction ActionOnRetrieval
		{
			// The comparison is case-sensitive, so a missing key, an empty value or any other
			// spelling such as "move" falls back to ActionNothing.
			get 
			{
				switch (GetConfigOptionAsString(INI_MAPI_SECTION_NAME, ACTION_ON_RETRIEVAL_KEY_NAME))
				{
					case "Nothing":
						return OnRetrievalAction.ActionNothing;
					case "Move":
						return OnRetrievalAction.ActionMove;
					case "Delete":
						return OnRetrievalAction.ActionDelete;
					default:
						return OnRetrievalAction.ActionNothing;
				}
			}
			set 
			{
				// Each enum member is written as its own word, which the getter maps back exactly;
				// any other value is written as "Nothing".
				string result = string.Empty;

				switch (value)
				{
					case OnRetrievalAction.ActionDelete	:
                        result = "Delete";
                        break;
					case OnRetrievalAction.ActionMove:
                        result = "Move";
                        break;
					case OnRetrievalAction.ActionNothing:
                        result = "Nothing";
                        break;
					default:
                        result = "Nothing";
                        break;                        
				}

				_configFile.WriteValue(INI_MAPI_SECTION_NAME, ACTION_ON_RETRIEVAL_KEY_NAME, result);
			}
		}

		public bool AskUpdateEmailAddress
		{
			// Stored as "True" or "False" by bool.ToString. A missing key or any other text reads
			// as false.
			get { return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, ASK_UPDATE_EMAIL_KEY_NAME); }
			set { _configFile.WriteValue(INI_GENERAL_SECTION_NAME, ASK_UPDATE_EMAIL_KEY_NAME, value.ToString()); }
		}

		public bool AutomaticallyReleaseMessageReceipts
		{
			get {return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, AUTO_RELEASE_MESSAGE_RECEIPTS_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, AUTO_RELEASE_MESSAGE_RECEIPTS_KEY_NAME, value.ToString());}
		}

		public bool AutoReleaseOutgoingMessages
		{
			get {return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, AUTO_RELEASE_OUTGOING_MESSAGES_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, AUTO_RELEASE_OUTGOING_MESSAGES_KEY_NAME, value.ToString());}
		}

		public string ColumnWidths
		{
			// Free text stored and returned unchanged; the format is left to the callers.
			get	{return GetConfigOptionAsString(INI_GENERAL_SECTION_NAME, COLUMN_WIDTHS_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, COLUMN_WIDTHS_KEY_NAME, value);}
		}

		public bool ConfigurationValid
		{
			get	{return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, CONFIGURATION_VALID_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, CONFIGURATION_VALID_KEY_NAME, value.ToString());}
		}

		public bool DefUpdateEmailAddress
		{
			get	{return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, DEF_UPDATE_EMAIL_ADDRESS_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, DEF_UPDATE_EMAIL_ADDRESS_KEY_NAME, value.ToString());}
		}

		public bool DisableEFR
		{
			get	{return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, DISABLE_EFR_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, DISABLE_EFR_KEY_NAME, value.ToString());}
		}

		public string ExportFolder
		{
			get {return GetConfigOptionAsString(INI_IMPORT_SECTION_NAME, EXPORT_FOLDER_KEY_NAME);}
			set {_configFile.WriteValue(INI_IMPORT_SECTION_NAME, EXPORT_FOLDER_KEY_NAME, value);}
		}

        /// <summary>
        /// Prefers the NT mail profile key over the Win95 key. The value named "DefaultProfile" is
        /// read under whichever key exists first, and an empty string is returned when neither
        /// exists.
        /// </summary>
        public string GetDefaultProfile
        {
            get
            {
                if (RegistryAccessor.KeyExists(RegistryAccessor.RegistryHive.HKCU, TmailConstants.NTEmailRegistryKey))
                {
                    Errors.WriteLog("GetDefaultProfile: Looking for: " + TmailConstants.NTEmailRegistryKey, Errors.eTraceLevel.eTraceHigh);
                    return RegistryAccessor.Read(RegistryAccessor.RegistryHive.HKCU, TmailConstants.NTEmailRegistryKey, "DefaultProfile").ToString();
                }
                else if (RegistryAccessor.KeyExists(RegistryAccessor.RegistryHive.HKCU, TmailConstants.Win95EmailRegistryKey))
                {
                    Errors.WriteLog("GetDefaultProfile: Looking for: " + TmailConstants.Win95EmailRegistryKey, Errors.eTraceLevel.eTraceHigh);
                    return RegistryAccessor.Read(RegistryAccessor.RegistryHive.HKCU, TmailConstants.Win95EmailRegistryKey, "DefaultProfile").ToString();
                }
                else
                {
                    Errors.WriteLog("GetDefaultProfile: No Outlook profiles exist", Errors.eTraceLevel.eTraceLow);
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns the subkey names under the same key that GetDefaultProfile checks first, so each
        /// name is one mail profile. Returns null rather than an empty array when neither key
        /// exists or the key cannot be opened.
        /// </summary>
        public string[] GetProfiles()
        {
            Errors.WriteLog("GetProfiles", Errors.eTraceLevel.eTraceHigh);

            RegistryKey rootKey;

            Errors.WriteLog("regHKeyCurrentUser = HKCU", Errors.eTraceLevel.eTraceHigh);

            if (RegistryAccessor.KeyExists(RegistryAccessor.RegistryHive.HKCU, TmailConstants.NTEmailRegistryKey))
            {
                Errors.WriteLog("RootKey = " + TmailConstants.NTEmailRegistryKey, Errors.eTraceLevel.eTraceHigh);
                rootKey = RegistryAccessor.GetKey(RegistryAccessor.RegistryHive.HKCU, TmailConstants.NTEmailRegistryKey);
            }
            else if (RegistryAccessor.KeyExists(RegistryAccessor.RegistryHive.HKCU, TmailConstants.Win95EmailRegistryKey))
            {
                Errors.WriteLog("RootKey = " + TmailConstants.Win95EmailRegistryKey, Errors.eTraceLevel.eTraceHigh);
                rootKey = RegistryAccessor.GetKey(RegistryAccessor.RegistryHive.HKCU, TmailConstants.Win95EmailRegistryKey);
            }
            else
            {
                Errors.WriteLog("No profiles exist", Errors.eTraceLevel.eTraceLow);
                return null;
            }

            // KeyExists can succeed while GetKey still returns null, so this second check is
            // needed before GetSubKeyNames is called.
            if (rootKey == null)
            {
                return null;
            }

            return rootKey.GetSubKeyNames();
        }

		public bool GettingMessages
		{
			get {return GetConfigOptionAsBool(INI_MAPI_SECTION_NAME, GETTING_MESSAGES_KEY_NAME);}
			set {_configFile.WriteValue(INI_MAPI_SECTION_NAME, GETTING_MESSAGES_KEY_NAME, value.ToString());}
		}

		public bool HasConfiguration
		{
			get	{return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, HAS_CONFIGURATION_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, HAS_CONFIGURATION_KEY_NAME, value.ToString());}
		}

		public bool HideDeletedItems
		{
			get {return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, HIDE_DELETED_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, HIDE_DELETED_KEY_NAME, value.ToString());}
		}

		public HTMLView HTMLFormat
		{
			get 
			{
				// Upper-casing makes the match case-insensitive: "bothproducts" and "BothProducts"
				// both give htmlBothProductCodes. An empty or unknown value gives HtmlStandard.
				switch (GetConfigOptionAsString(INI_GENERAL_SECTION_NAME, HTML_FORMAT_KEY_NAME).ToUpper())
				{
					case "BOTHPRODUCTS"	:
						return HTMLView.htmlBothProductCodes;						                      
					case "ONEPRODUCT":
						return HTMLView.htmlOneProductCode;						                      
					case "STANDARD":
						return HTMLView.HtmlStandard;
					default:
						return HTMLView.HtmlStandard;
				}
			}
			set 
			{
				// Writes mixed-case words, which the upper-casing getter reads back to the same
				// member.
				string result = "";

				switch (value)
				{
					case HTMLView.htmlBothProductCodes	:
						result = "BothProducts";
						break;
					case HTMLView.htmlOneProductCode:
						result = "OneProduct";
						break;
					case HTMLView.HtmlStandard:
						result = "Standard";
						break;
					default:
						result = "Standard";
						break;
						                        
				}

				_configFile.WriteValue(INI_GENERAL_SECTION_NAME, HTML_FORMAT_KEY_NAME, result);
			}
		}

		public OnImportAction ImportActionOnRetrieval
		{
			get 
			{
				// This reads the IMPORT section, where ActionDelete is the default for a missing
				// or unknown value, unlike ActionNothing in the MAPI section.
				switch (GetConfigOptionAsString(INI_IMPORT_SECTION_NAME, ACTION_ON_RETRIEVAL_KEY_NAME))
				{
					case "Move":
						return OnImportAction.ActionMove;
					case "Delete":
						return OnImportAction.ActionDelete;
					default:
						return OnImportAction.ActionDelete;
				}
			}
			set 
			{
                string result = String.Empty;

				switch (value)
				{
					case OnImportAction.ActionMove	:
						result = "Move"; 
						break;
					case OnImportAction.ActionDelete:
						result = "Delete";
						break;
					default:
						result = "Delete";
						break;   
				}

				_configFile.WriteValue(INI_IMPORT_SECTION_NAME, ACTION_ON_RETRIEVAL_KEY_NAME, result);
			}
		}

		public string ImportFolder
		{
			get	{return GetConfigOptionAsString(INI_IMPORT_SECTION_NAME, IMPORT_FOLDER_KEY_NAME);}
			set	{_configFile.WriteValue(INI_IMPORT_SECTION_NAME, IMPORT_FOLDER_KEY_NAME, value);}
		}

		public string ImportMoveToFolder
		{
			get {return GetConfigOptionAsString(INI_IMPORT_SECTION_NAME, IMPORT_MOVE_TO_FOLDER_KEY_NAME);}
			set {_configFile.WriteValue(INI_IMPORT_SECTION_NAME, IMPORT_MOVE_TO_FOLDER_KEY_NAME, value);}
		}

		public int InboxPollDelay
		{
			get
			{
				// A missing or non-numeric value reads as 0 and is replaced by 5. A stored 0 is
				// therefore also read back as 5, while negative values are returned unchanged.
				int PollValue = GetConfigOptionAsInt(INI_POLL_SECTION_NAME, INBOX_POLL_DELAY_KEY_NAME);
				
				if (PollValue == 0) return 5;
				else return PollValue;
			}
			set	{_configFile.WriteValue(INI_POLL_SECTION_NAME, INBOX_POLL_DELAY_KEY_NAME, value.ToString());}
		}

		public string MailFolder
		{
			get	{return GetConfigOptionAsString(INI_MAPI_SECTION_NAME, MAIL_FOLDER_KEY_NAME);}
			set	{_configFile.WriteValue(INI_MAPI_SECTION_NAME, MAIL_FOLDER_KEY_NAME, value);}
		}

		public string MailFolderID
		{
			get {return GetConfigOptionAsString(INI_MAPI_SECTION_NAME, MAIL_FOLDER_ID_KEY_NAME);}
			set	{_configFile.WriteValue(INI_MAPI_SECTION_NAME, MAIL_FOLDER_ID_KEY_NAME, value);}
		}

		public string MAPIPassword
		{
			get 
			{
				// The stored text is decrypted on each read and the value is encrypted before it
				// is written, so the INI file holds only the encrypted form.
				Encryption EncryptionObject = new Encryption();
				return EncryptionObject.DecryptString(GetConfigOptionAsString(INI_MAPI_SECTION_NAME, MAPI_PASSWORD_KEY_NAME));
			}
			set 
			{
				Encryption EncryptionObject = new Encryption();
				_configFile.WriteValue(INI_MAPI_SECTION_NAME, MAPI_PASSWORD_KEY_NAME, EncryptionObject.EncryptString(value));
			}
		}

		public string MAPIProfile
		{
			get	{return GetConfigOptionAsString(INI_MAPI_SECTION_NAME, MAPI_PROFILE_KEY_NAME);}
			set	{_configFile.WriteValue(INI_MAPI_SECTION_NAME, MAPI_PROFILE_KEY_NAME, value);}
		}		

		public string MoveToFolder
		{
			get {return GetConfigOptionAsString(INI_MAPI_SECTION_NAME, MOVE_TO_FOLDER_KEY_NAME);}
			set {_configFile.WriteValue(INI_MAPI_SECTION_NAME, MOVE_TO_FOLDER_KEY_NAME, value);}
		}
	
		public string MoveToFolderID
		{
			get	{return GetConfigOptionAsString(INI_MAPI_SECTION_NAME, MOVE_TO_FOLDER_ID_KEY_NAME);}
			set {_configFile.WriteValue(INI_MAPI_SECTION_NAME, MOVE_TO_FOLDER_ID_KEY_NAME, value);}
		}

		public string MsgBody
		{
        
            get { return GetConfigOptionAsString(INI_MAPI_SECTION_NAME, MESSAGE_BODY_KEY_NAME); }
			set {_configFile.WriteValue(INI_MAPI_SECTION_NAME, MESSAGE_BODY_KEY_NAME, value);}
		}

		public string MsgSubject
		{
			get {return GetConfigOptionAsString(INI_MAPI_SECTION_NAME, MESSAGE_SUBJECT_KEY_NAME);}
			set {_configFile.WriteValue(INI_MAPI_SECTION_NAME, MESSAGE_SUBJECT_KEY_NAME, value);}
		}

		public bool PollForMessages
		{
			get {return GetConfigOptionAsBool(INI_POLL_SECTION_NAME, POLL_FOR_MESSAGES_KEY_NAME);}
			set {_configFile.WriteValue(INI_POLL_SECTION_NAME, POLL_FOR_MESSAGES_KEY_NAME, value.ToString());}
		}

		public float PriceTolerance
		{
			// float.Parse uses the current culture, as does the setter's ToString, so a value
			// written under one decimal-separator setting may read as 0 under another.
			get { return GetConfigOptionAsSingle(INI_GENERAL_SECTION_NAME, PRICE_TOLLERANCE_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, PRICE_TOLLERANCE_KEY_NAME, value.ToString());}
		}

		public string SDOLibraryName
		{
			get 
			{
				// The value named "Current" under the SDO key in HKLM names the library. An empty
				// value falls back to "SDOEngine.9".
				string Library = RegistryAccessor.Read(RegistryAccessor.RegistryHive.HKLM, SAGE_SDO_REGISTRY_KEY, "Current").ToString();
				if (Library == string.Empty)
					return "SDOEngine.9";
				else
					return Library;
			}
		}

		public string SDOPassword
		{
			// Stored and returned as plain text, with no encryption step.
			get  {return GetConfigOptionAsString(INI_SDO_SECTION_NAME, SDO_PASSWORD_KEY_NAME);}
			set	 {_configFile.WriteValue(INI_SDO_SECTION_NAME, SDO_PASSWORD_KEY_NAME, value);}
		}

		public string SDOUser
		{
			get  {return GetConfigOptionAsString(INI_SDO_SECTION_NAME, SDO_USER_KEY_NAME);}
			set  {_configFile.WriteValue(INI_SDO_SECTION_NAME, SDO_USER_KEY_NAME, value);}
		}

		public StatusMsgAction SendAcceptStatusMsg
		{
			get {
				// A missing key or unknown text gives CreateAndSend, so status messages are
				// created and sent unless the INI says otherwise. The same mapping is used by the
				// three status properties below.
				switch (GetConfigOptionAsString(INI_GENERAL_SECTION_NAME, SEND_ACCEPT_STATUS_KEY_NAME))
				{
					case "CreateAndSend":
						return StatusMsgAction.CreateAndSend;
					case "CreateOnly":
						return StatusMsgAction.CreateOnly;
					case "DoNothing":
						return StatusMsgAction.DoNothing;
					default:
						return StatusMsgAction.CreateAndSend;
				}
			}
			set 
			{
				string result; 

				switch (value)
				{
					case StatusMsgAction.CreateAndSend	:
						result = "CreateAndSend";
						break;
					case StatusMsgAction.CreateOnly:
						result = "CreateOnly";
						break;
					case StatusMsgAction.DoNothing:
						result = "DoNothing";
						break;
					default:
						result = "CreateAndSend";
						break;   
				}

				_configFile.WriteValue(INI_GENERAL_SECTION_NAME, SEND_ACCEPT_STATUS_KEY_NAME, result);
			}
		}

		public StatusMsgAction SendDeleteStatusMsg
		{
			get 
			{
				switch (GetConfigOptionAsString(INI_GENERAL_SECTION_NAME, SEND_DELETE_STATUS_KEY_NAME))
				{
					case "CreateAndSend":
						return StatusMsgAction.CreateAndSend;
					case "CreateOnly":
						return StatusMsgAction.CreateOnly;
					case "DoNothing":
						return StatusMsgAction.DoNothing;
					default:
						return StatusMsgAction.CreateAndSend;
				}
			}
			set 
			{
				string result; 

				switch (value)
				{
					case StatusMsgAction.CreateAndSend	:
						result = "CreateAndSend";
						break;
					case StatusMsgAction.CreateOnly:
						result = "CreateOnly";
						break;
					case StatusMsgAction.DoNothing:
						result = "DoNothing";
						break;
					default:
						result = "CreateAndSend";
						break; 
				}

				_configFile.WriteValue(INI_GENERAL_SECTION_NAME, SEND_DELETE_STATUS_KEY_NAME, result);
			}
		}

		public StatusMsgAction SendReceiptStatusMsg
		{
			get 
			{
				switch (GetConfigOptionAsString(INI_GENERAL_SECTION_NAME, SEND_RECEIPT_STATUS_KEY_NAME))
				{
					case "CreateAndSend":
						return StatusMsgAction.CreateAndSend;
					case "CreateOnly":
						return StatusMsgAction.CreateOnly;
					case "DoNothing":
						return StatusMsgAction.DoNothing;
					default:
						return StatusMsgAction.CreateAndSend;
				}
			}
			set 
			{
				string result; 

				switch (value)
				{
					case StatusMsgAction.CreateAndSend	:
						result = "CreateAndSend";
						break;
					case StatusMsgAction.CreateOnly:
						result = "CreateOnly";
						break;
					case StatusMsgAction.DoNothing:
						result = "DoNothing";
						break;
					default:
						result = "CreateAndSend";
						break; 
				}

				_configFile.WriteValue(INI_GENERAL_SECTION_NAME, SEND_RECEIPT_STATUS_KEY_NAME, result);
			}
		}

		public StatusMsgAction SendRejectStatusMsg
		{
			get 
			{
				switch (GetConfigOptionAsString(INI_GENERAL_SECTION_NAME, SEND_REJECT_STATUS_KEY_NAME))
				{
					case "CreateAndSend":
						return StatusMsgAction.CreateAndSend;
					case "CreateOnly":
						return StatusMsgAction.CreateOnly;
					case "DoNothing":
						return StatusMsgAction.DoNothing;
					default:
						return StatusMsgAction.CreateAndSend;
				}
			}
			set 
			{
				string result; 

				switch (value)
				{
					case StatusMsgAction.CreateAndSend	:
						result = "CreateAndSend";
						break;
					case StatusMsgAction.CreateOnly:
						result = "CreateOnly";
						break;
					case StatusMsgAction.DoNothing:
						result = "DoNothing";
						break;
					default:
						result = "CreateAndSend";
						break; 
				}

				_configFile.WriteValue(INI_GENERAL_SECTION_NAME, SEND_REJECT_STATUS_KEY_NAME, result);
			}
		}

		public string SerialNo
		{
			// Held only in memory and never written to the INI file.
			get	{return _SerialNumber;}
			set {_SerialNumber = value;}
		}
		
		public bool ShowDialogID
		{
			get {return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, SHOW_DIALOG_ID_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, SHOW_DIALOG_ID_KEY_NAME, value.ToString());}
		}

		public string SortColumnNo
		{
			get
			{
				// Missing or empty reads as "2"; the value stays a string and is not checked to be
				// numeric.
				string Value = GetConfigOptionAsString(INI_GENERAL_SECTION_NAME, SORT_COLUMN_NUMBER_KEY_NAME);

				if (Value == string.Empty) return "2";
				else return Value;
			}
			set	{_configFile.WriteValue(INI_GENERAL_SECTION_NAME, SORT_COLUMN_NUMBER_KEY_NAME, value);}
		}

		public string SortColumnState
		{
			get
			{
				string Value = GetConfigOptionAsString(INI_GENERAL_SECTION_NAME, SORT_COLUMN_STATE_KEY_NAME);

				// Missing or empty also reads as "2", as for SortColumnNo.
				if (Value == string.Empty) return "2";				
				else return Value;
			}
			set	{_configFile.WriteValue(INI_GENERAL_SECTION_NAME, SORT_COLUMN_STATE_KEY_NAME, value);}
		}
				
		public Errors.eTraceLevel TraceLevel 
		{
			get 
			{
                // A missing or non-numeric value reads as 0 and is treated like any value of 0 or
                // below as eTraceLow.
                int EnumValue = GetConfigOptionAsInt(INI_GENERAL_SECTION_NAME, TRACE_LEVEL_KEY_NAME);
								
				try 
				{
					if (EnumValue <= 0)
					{
						return Errors.eTraceLevel.eTraceLow;
					}
					else
					{
						// Enum.Parse accepts a numeric string, so a stored 2 maps to the member
						// whose underlying value is 2. Any parse failure is logged and also falls
						// back to eTraceLow.
						return (Errors.eTraceLevel) Enum.Parse(typeof(Errors.eTraceLevel), EnumValue.ToString());
					}
				}
				catch (Exception err)
				{
                    Errors.WriteLog("Error in ConfigurationSettings.TraceLevel (get): " + err.Message, Errors.eTraceLevel.eTraceLow);
					return Errors.eTraceLevel.eTraceLow;
				}						
			}
			set 
			{
				// Written as the member's number, not its name, which is the form the getter
				// parses.
				_configFile.WriteValue(INI_GENERAL_SECTION_NAME, TRACE_LEVEL_KEY_NAME, ((short) value).ToString());
			}
		}

		public bool TraceProfile
		{
			get {return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, TRACE_PROFILE_KEY_NAME);}
			// Unlike the TraceLevel setter, this also updates Errors at once, so profile tracing
			// switches on or off without building a new instance.
			set 
			{
				_configFile.WriteValue(INI_GENERAL_SECTION_NAME, TRACE_PROFILE_KEY_NAME, value.ToString());
				Errors.TraceProfile = value;
			}
		}

		public bool TransmissionIncomingEMailBasic
		{
			get {return GetConfigOptionAsBool(INI_TRANSMISSION_SECTION_NAME, TRANSMISSON_EMAIL_BASIC_KEY_NAME);}
			set {_configFile.WriteValue(INI_TRANSMISSION_SECTION_NAME, TRANSMISSON_EMAIL_BASIC_KEY_NAME, value.ToString());}
		}

		public bool TransmissionIncomingFolderBasic
		{
			get {return GetConfigOptionAsBool(INI_TRANSMISSION_SECTION_NAME, TRANSMISSON_FOLDER_BASIC_KEY_NAME);}
			set {_configFile.WriteValue(INI_TRANSMISSION_SECTION_NAME, TRANSMISSON_FOLDER_BASIC_KEY_NAME, value.ToString());}
		}

		public TransmissionMethod TransmissionOutgoing
		{
			get 
			{
				// Only the two exact words map to a method. The setter writes "None" for None, and
				// that text, like a missing key, falls through to the default.
				switch (GetConfigOptionAsString(INI_TRANSMISSION_SECTION_NAME, TRANSMISSON_OUTGOING_KEY_NAME))
				{
					case "EMailUnsecure":
						return TransmissionMethod.EMailUnsecure;
					case "FolderUnsecure":
						return TransmissionMethod.FolderUnsecure;
					default:
						return TransmissionMethod.None;
				}
			}
			set 
			{
                string result;
				switch (value)
				{
					case TransmissionMethod.EMailUnsecure	:
						result = "EMailUnsecure";
						break;
					case TransmissionMethod.FolderUnsecure:
						result = "FolderUnsecure";
						break;
					default:
						result = "None";
						break;
				}

				_configFile.WriteValue(INI_TRANSMISSION_SECTION_NAME, TRANSMISSON_OUTGOING_KEY_NAME, result);
			}
		}

		public bool UsePriceTolerance
		{
			get {return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, USE_PRICE_TOLLERANCE_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, USE_PRICE_TOLLERANCE_KEY_NAME, value.ToString());}
		}

		public string VATMapping
		{
			get {return GetConfigOptionAsString(INI_GENERAL_SECTION_NAME, VAT_MAPPING_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, VAT_MAPPING_KEY_NAME, value);}
		}

		public bool WarnIfNonXMLInProfile
		{
			get {return GetConfigOptionAsBool(INI_MAPI_SECTION_NAME, WARN_NON_XML_KEY_NAME);}
			set {_configFile.WriteValue(INI_MAPI_SECTION_NAME, WARN_NON_XML_KEY_NAME, value.ToString());}
		}

		public bool WelcomeMsgCreated
		{
			get {return GetConfigOptionAsBool(INI_GENERAL_SECTION_NAME, WELCOME_MESSAGE_KEY_NAME);}
			set {_configFile.WriteValue(INI_GENERAL_SECTION_NAME, WELCOME_MESSAGE_KEY_NAME, value.ToString());}
		}

		/// <summary>
		/// A missing or non-numeric value reads as 0 for each of these window position values. No
		/// bounds are applied, unlike the mapping window size.
		/// </summary>
		public long WinPosHeight
		{
			get {return GetConfigOptionAsLong(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_HEIGHT_KEY_NAME);}
			set {_configFile.WriteValue(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_HEIGHT_KEY_NAME, value.ToString());}
		}

		public long WinPosLeft
		{
			get {return GetConfigOptionAsLong(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_LEFT_KEY_NAME);}
			set {_configFile.WriteValue(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_LEFT_KEY_NAME, value.ToString());}
		}

		public long WinPosHorizontalSplit
		{
			get {return GetConfigOptionAsLong(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_HORIZONTAL_SPLIT_KEY_NAME);}
			set {_configFile.WriteValue(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_HORIZONTAL_SPLIT_KEY_NAME, value.ToString());}
		}

		public long WinPosVerticalSplit
		{
			get {return GetConfigOptionAsLong(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_VERTICAL_SPLIT_KEY_NAME);}
			set {_configFile.WriteValue(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_VERTICAL_SPLIT_KEY_NAME, value.ToString());}
		}

		public long WinPosTop
		{
			get {return GetConfigOptionAsLong(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_TOP_KEY_NAME);}
			set {_configFile.WriteValue(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_TOP_KEY_NAME, value.ToString());}
		}
		
		public long WinPosWidth
		{
			get {return GetConfigOptionAsLong(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_WIDTH_KEY_NAME);}
			set {_configFile.WriteValue(INI_WINDOWS_POSITION_SECTION_NAME, WINDOWS_WIDTH_KEY_NAME, value.ToString());}
		}

        public long MappingWinPosHeight
        {
            get
            {
                long height = GetConfigOptionAsLong(INI_WINDOWS_POSITION_SECTION_NAME, MAPPING_WINDOW_HEIGHT_KEY_NAME);
                // A stored 400 or a missing key (read as 0) both give 572; a stored 800 is
                // returned unchanged.
                return (height < MIN_MAPPING_WINDOW_HEIGHT) ? MIN_MAPPING_WINDOW_HEIGHT : height;
            }
            set
            {
                // The minimum is also applied before writing, so for example setting 500 stores
                // 572.
                if (value < MIN_MAPPING_WINDOW_HEIGHT)
                    value = MIN_MAPPING_WINDOW_HEIGHT;
                _configFile.WriteValue(INI_WINDOWS_POSITION_SECTION_NAME, MAPPING_WINDOW_HEIGHT_KEY_NAME, value.ToString());
            }
        }

        public long MappingWinPosLeft
        {
            get { return GetConfigOptionAsLong(INI_WINDOWS_POSITION_SECTION_NAME, MAPPING_WINDOW_LEFT_KEY_NAME); }
            set { _configFile.WriteValue(INI_WINDOWS_POSITION_SECTION_NAME, MAPPING_WINDOW_LEFT_KEY_NAME, value.ToString()); }
        }

        public long MappingWinPosTop
        {
            get { return GetConfigOptionAsLong(INI_WINDOWS_POSITION_SECTION_NAME, MAPPING_WINDOW_TOP_KEY_NAME); }
            set { _configFile.WriteValue(INI_WINDOWS_POSITION_SECTION_NAME, MAPPING_WINDOW_TOP_KEY_NAME, value.ToString()); }
        }

        public long MappingWinPosWidth
        {
            get
            {
                long width = GetConfigOptionAsLong(INI_WINDOWS_POSITION_SECTION_NAME, MAPPING_WINDOW_WIDTH_KEY_NAME);
                // The same clamp as the height: any stored width below 756, including a missing
                // key, reads as 756.
                return (width < MIN_MAPPING_WINDOW_WIDTH) ? MIN_MAPPING_WINDOW_WIDTH : width;
            }
            set
            {
                if (value < MIN_MAPPING_WINDOW_WIDTH)
                    value = MIN_MAPPING_WINDOW_WIDTH;
                _configFile.WriteValue(INI_WINDOWS_POSITION_SECTION_NAME, MAPPING_WINDOW_WIDTH_KEY_NAME, value.ToString());
            }
        }

		public bool HasSupportInfo
		{
			// True only when the constructor managed to open the support file. The support
			// properties below then read from it, and otherwise each returns an empty string.
			get {return _supportInfoFile != null;}
		}

		public string SupportAddress1
		{
			// Each support property reads one key from the "UK" section of the support file, with
			// missing keys giving an empty string.
			get	{return GetSupportConfigOptionAsString(SUPPORT_INI_SECTION_NAME, SUPPORT_ADDRESS1_KEY_NAME);}
		}

		public string SupportAddress2
		{
			get {return GetSupportConfigOptionAsString(SUPPORT_INI_SECTION_NAME, SUPPORT_ADDRESS2_KEY_NAME);}
		}

		public string SupportAddress3
		{
			get {return GetSupportConfigOptionAsString(SUPPORT_INI_SECTION_NAME, SUPPORT_ADDRESS3_KEY_NAME);}
		}

		public string SupportAddress4
		{
			get {return GetSupportConfigOptionAsString(SUPPORT_INI_SECTION_NAME, SUPPORT_ADDRESS4_KEY_NAME);}
		}

		public string SupportAddress5 
		{
			get {return GetSupportConfigOptionAsString(SUPPORT_INI_SECTION_NAME, SUPPORT_ADDRESS5_KEY_NAME);}
		}

		public string SupportTelephone
		{
			get {return GetSupportConfigOptionAsString(SUPPORT_INI_SECTION_NAME, SUPPORT_PHONE_KEY_NAME);}
		}

		public string SupportFax
		{
			get {return GetSupportConfigOptionAsString(SUPPORT_INI_SECTION_NAME, SUPPORT_FAX_KEY_NAME);}
		}

		public string SupportEmail
		{
			get {return GetSupportConfigOptionAsString(SUPPORT_INI_SECTION_NAME, SUPPORT_EMAIL_KEY_NAME);}
		}

		public string SupportWebAddress
		{
			get {return GetSupportConfigOptionAsString(SUPPORT_INI_SECTION_NAME, SUPPORT_WEB_KEY_NAME);}
		}

		/// <summary>
		/// VATMapping is a string in which the character at position n is the BASDA code for tax
		/// code n. For "SZE", GetTaxRate("Z") returns 1. A code that is absent gives -1, and a code
		/// that repeats gives its first position.
		/// </summary>
		public short GetTaxRate(string BASDACode)
		{			
			return (short) VATMapping.IndexOf(BASDACode);						
		}

		/// <summary>
		/// Replaces the single character at position TaxCode with BASDACode. For a mapping of
		/// "SSZ", SetTaxRate(1, "E") removes index 1 to give "SZ", then inserts at 1 to give "SEZ",
		/// which is written back.
		/// </summary>
		public void SetTaxRate(int TaxCode, string BASDACode)
		{
			// Check the Code is valid
			if (!IsValidTaxCode(BASDACode))
			{ 				
				// Any code outside the accepted single letters leaves the mapping unchanged and is
				// not reported to the caller.
				return;
			}

			// Get the current string
			string CurrentString = VATMapping;
			// String.Remove throws ArgumentOutOfRangeException when TaxCode is not a position
			// inside the current mapping string, for example any TaxCode when the mapping is
			// empty.
			CurrentString = CurrentString.Remove(TaxCode, 1);
			CurrentString = CurrentString.Insert(TaxCode, BASDACode);

			VATMapping = CurrentString;						
		}
		
		private bool IsValidTaxCode(string TaxCode)
		{
			// The match is exact and case-sensitive, so "s" or "SZ" is rejected.
			return TaxCode == "S" || TaxCode == "L" || TaxCode == "Z" || TaxCode=="E" || TaxCode=="H" || TaxCode=="O";
		}

		/// <summary>
		/// Reads a single config option as a integer
		/// </summary>
		/// <param name="Section">Name of the INI Section</param>
		/// <param name="Key">Name of the INI Key</param>
		/// <returns>Integer Value Read as out of config file</returns>
		private int GetConfigOptionAsInt(string Section, string Key)
		{
			try 
			{
				IniFile IniObject = new IniFile(_iniFilePath);
				try 
				{
					// A missing key makes int.Parse throw something other than FormatException,
					// which the outer catch also turns into 0. Callers therefore cannot tell a
					// stored 0 from a missing or bad value.
					return int.Parse(_configFile.ReadValue(Section, Key));
				}
				catch (FormatException)
				{
					return 0;
				}
			}
			catch 
			{
				return 0;
			}
		}

		/// <summary>
		/// Reads a single config option as a long
		/// </summary>
		/// <param name="Section">Name of the INI Section</param>
		/// <param name="Key">Name of the INI Key</param>
		/// <returns>Long Value Read as out of config file</returns>
		private long GetConfigOptionAsLong(string Section, string Key)
		{			
			try 
			{
				IniFile IniObject = new IniFile(_iniFilePath);
				try 
				{
					// The same fallback as the integer reader: any failure to read or parse gives
					// 0.
					return long.Parse(_configFile.ReadValue(Section, Key));
				}
				catch (FormatException)
				{
					return 0;
				}
			}
			catch 
			{
				return 0;
			}
		}

		private float GetConfigOptionAsSingle(string Section, string Key)
		{			
			try 
			{
				IniFile IniObject = new IniFile(_iniFilePath);
				try 
				{
					// Any failure gives 0. This is the only reader for single-precision values,
					// used by PriceTolerance.
					return float.Parse(_configFile.ReadValue(Section, Key));
				}
				catch (FormatException)
				{
					return 0;
				}
			}
			catch 
			{
				return 0;
			}
		}

		/// <summary>
		/// Reads a single config option as a boolean
		/// </summary>
		/// <param name="Section">Name of the INI Section</param>
		/// <param name="Key">Name of the INI Key</param>
		/// <returns>Boolean Value Read as out of config file</returns>
		private bool GetConfigOptionAsBool(string Section, string Key)
		{				
			try 
			{
				// bool.Parse accepts "True" or "False" in any case, possibly with surrounding
				// spaces. Any other text, or a missing key, reaches one of the catches and gives
				// false.
				return bool.Parse(_configFile.ReadValue(Section, Key));
			}
			catch (FormatException) 
			{
				return false;
			}
			catch 
			{
				return false;
			}			
		}

		/// <summary>
		/// Reads a single config option as a string
		/// </summary>
		/// <param name="Section">Name of the INI Section</param>
		/// <param name="Key">Name of the INI Key</param>
		/// <returns>String Value Read as out of config file</returns>
		private string GetConfigOptionAsString(string Section, string Key)
		{
			string ReturnValue;
			try 
			{
				IniFile IniObject = new IniFile(_iniFilePath);
				// A null result from the file, like an exception, is turned into an empty string
				// below, so callers can compare with string.Empty without a null check.
				ReturnValue = _configFile.ReadValue(Section, Key);
			}
			catch 
			{
				ReturnValue = String.Empty;
			}
						
			if (ReturnValue == null)
			{ 
				return String.Empty;
			} 
			else 
			{
				return ReturnValue;
			}
		}

		/// <summary>
		/// Reads a single config option as a string from the support info file
		/// </summary>
		/// <param name="Section">Name of the INI Section</param>
		/// <param name="Key">Name of the INI Key</param>
		/// <returns>String Value Read as out of config file</returns>
		private string GetSupportConfigOptionAsString(string Section, string Key)
		{
			// Returns early when the support file was never opened, so no read is attempted on a
			// null reference.
			if (_supportInfoFile == null) return String.Empty;
			string ReturnValue;
			try 
			{				
				ReturnValue = _supportInfoFile.ReadValue(Section, Key);
			}
			catch 
			{
				ReturnValue = String.Empty;
			}
						
			if (ReturnValue == null)
			{ 
				return String.Empty;
			} 
			else 
			{
				return ReturnValue;
			}
		}

		#region "Enums"

		/// <summary>
		/// The INI file stores these as words chosen by the property switches, not as numbers, so
		/// reordering members does not change stored data. Renaming a word in a switch does change
		/// it.
		/// </summary>
		public enum HTMLView 
		{
			HtmlStandard,
			htmlOneProductCode,
			htmlBothProductCodes
		}

		/// <summary>
		/// Only two members. The import getter maps unknown text to ActionDelete.
		/// </summary>
		public enum OnImportAction 
		{
			ActionMove,
			ActionDelete
		}

		public enum OnRetrievalAction 
		{
			ActionNothing,
			ActionMove,
			ActionDelete
		}

		/// <summary>
		/// None is both the default for unrecognised text and the value written for it.
		/// </summary>
		public enum TransmissionMethod 
		{
			None,
			EMailUnsecure,
			FolderUnsecure
		}

		/// <summary>
		/// The first member, CreateAndSend, is also what the status properties return when the key
		/// is missing.
		/// </summary>
		public enum StatusMsgAction 
		{
			CreateAndSend,
			CreateOnly,
			DoNothing
		}

		#endregion
	}
}
