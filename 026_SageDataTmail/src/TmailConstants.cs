/*
 * Exposes fixed application settings as read-only static properties: file and folder names,
 * mail-profile registry key paths, an OLE DB connection-string prefix, a date format, a MAPI
 * property name, mileage cost defaults and the carriage product marker. Each property returns a
 * private constant, so every caller gets the same value and none can change it.
 */
using System;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.OleDb;

namespace Sage.Data.Tmail
{
    /// <summary>
    /// Summary description for TmailConstants.
    /// </summary>
    public static class TmailConstants
    {
        /// <summary>
        /// The string ends at "Data Source=" with no path, so callers must append the database file
        /// path before using it to open a connection.
        /// </summary>
        private const string CONNECTION_STRING_NO_DATABASE = "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=<database-password>;Data Source=";
        /// <summary>
        /// Four-digit year, month and day joined by hyphens, then 24-hour time with seconds; HH
        /// rather than hh means 2:05 PM gives a time part of 14:05:00 with no AM/PM marker, and the
        /// fixed field order lets such strings sort chronologically as plain text.
        /// </summary>
        private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
        private const string MAPI_MAIL_PROPERTY = "SageTE";
        private const string APPLICATION_NAME = "Transaction Email";
        /// <summary>
        /// This is a regular, non-verbatim string, so each four-backslash group in the source
        /// becomes two backslash characters in the stored value.
        /// </summary>
        private const string NT_EMAIL_REGISTRY_KEY = "Software\\\\Microsoft\\\\Windows NT\\\\CurrentVersion\\\\Windows Messaging Subsystem\\\\Profiles";
        private const string WIN95_EMAIL_REGISTRY_KEY = "Software\\\\Microsoft\\\\Windows NT\\\\CurrentVersion\\\\Windows Messaging Subsystem\\\\Profiles";
        private const string CARRIAGE_PRODUCT_CODE = "C*";
        private const string CARRIAGE_PRODUCT_DESCRIPTION = "Carriage";
        private const string HELP_FILE = "SGHelp.chm";
        private const string SUPPORT_INFO_FILE = "SAGEINTL.INI";
        private const string APPLICATION_FOLDER_NAME = "TMail";
        private const string APPLICATION_INI_FILE_NAME = "TMAIL.INI";
        private const string APPLICATION_EXE_FILE_NAME = "TMAIL1.EXE";

        // Application Vars

        public static String ApplicationName
        {
            get { return APPLICATION_NAME; }
        }

        public static String ApplicationFolderName
        {
             get { return APPLICATION_FOLDER_NAME; }
        }

        public static String ApplicationINIFileName
        {
            get { return APPLICATION_INI_FILE_NAME; }
        }

        public static String ApplicationEXEFileName
        {
            get { return APPLICATION_EXE_FILE_NAME; }
        }

        // Help
        public static String HelpFile
        {
            get { return HELP_FILE; }
        }

        public static String SupportFile
        {
             get { return SUPPORT_INFO_FILE; }
        }

        // Registry keys

        public static String NTEmailRegistryKey
        {
            get { return NT_EMAIL_REGISTRY_KEY; }
        }

        public static String Win95EmailRegistryKey
        {
            get { return WIN95_EMAIL_REGISTRY_KEY; }
        }

        // Connection Strings

        public static String ConnectionStringNoDb
        {
            // Returns only the prefix; concatenating the prefix and a database file path gives a
            // complete connection string.
            get { return CONNECTION_STRING_NO_DATABASE; }
        }

        // Date formats

        public static String DateFormat
        {
            get { return DATE_FORMAT; }
        }

        #region Outlook/Exchange Constants

        public static string MAPIMailProperty
        {
            get { return MAPI_MAIL_PROPERTY; } 
        }

        #endregion

        #region Exchange Constants

        /// <summary>
        /// The M suffix makes these decimal literals, so 0.3 is held exactly, unlike a double, and
        /// cost arithmetic on it does not pick up binary rounding error.
        /// </summary>
        const decimal  INDIRECT_COST_DEFAULT  = 2.5M;
        const decimal  DIRECT_COST_DEFAULT    = 0.3M;

        /// <summary>
        /// The default direct cost per mile
        /// </summary>
        public static decimal DirectCostDefaultValue
        {
            get { return DIRECT_COST_DEFAULT; }
        }

        /// <summary>
        /// default indirect cost per mile
        /// </summary>
        public static decimal IndirectCostDefaultValue
        {
            get { return INDIRECT_COST_DEFAULT; }
        }

        /// <summary>
        /// The product code that specifies that an entry is for Carriage only
        /// </summary>
        public static string CarriageProductCode
        {
            get { return CARRIAGE_PRODUCT_CODE; }
        }

        /// <summary>
        /// The product description used for an entry that is for Carriage only
        /// </summary>
        public static string CarriageProductDescription
        {
            get { return CARRIAGE_PRODUCT_DESCRIPTION; }
        }

        #endregion

	}
}
