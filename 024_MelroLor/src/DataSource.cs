/*
 * Describes one configured company data source as stored in the JSON config: identifiers, DSN and
 * path, notification recipients and the connectivity adapters for sync and backup. The user name
 * and password are not serialised as plain text. The JSON holds only base64 text of
 * DPAPI-protected bytes, and the ignored UserName and Password properties encrypt on set and
 * decrypt on get.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace MelroLor
{
    public class DataSource
    {
        public DataSource()
        {
            // Lists start empty rather than null, so a new source can take recipients straight
            // away.
            ToNotificationAddresses = new List<string>();
            CcNotificationAddresses = new List<string>();
        }

        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        [JsonProperty("globalIdentifier")]
        public string GlobalIdentifier { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("dsn")]
        public string DSN { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }

        /// <summary>
        /// Protection uses LocalMachine scope, so the stored value decrypts only on the machine
        /// that encrypted it, for any account there; on another machine Unprotect throws. Null maps
        /// to null both ways.
        /// </summary>
        [JsonIgnore]
        public string UserName {
            get
            {
                if (UserNameEncrypted != null)
                {
                    return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(UserNameEncrypted), null, DataProtectionScope.LocalMachine));
                }
                else
                    return null;
            }
            set {
                if (value != null)
                {
                    UserNameEncrypted = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.LocalMachine));
                }
                else
                    UserNameEncrypted = null;
            } }

        [JsonProperty("userName")]
        public String UserNameEncrypted { get; set; }

        /// <summary>
        /// Same protection scheme as UserName: UTF-8 bytes, DPAPI with no extra entropy, and base64
        /// text in PasswordEncrypted.
        /// </summary>
        [JsonIgnore]
        public string Password
        {
            get
            {
                if (PasswordEncrypted != null)
                {
                    return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(PasswordEncrypted), null, DataProtectionScope.LocalMachine));
                }
                else
                    return null;
            }
            set {
                if (value != null)
                {
                    PasswordEncrypted = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.LocalMachine));
                }
                else
                    PasswordEncrypted = null;
            } }

        [JsonProperty("password")]
        public string PasswordEncrypted { get; set; }

        [JsonProperty("dataSyncConnectivityAdapter")]
        public string DataSyncConnectivityAdapter { get; set; }

        [JsonProperty("useBackup")]
        public Boolean UseBackup { get; set; }

        [JsonProperty("toNotificationAddress")]
        public List<string> ToNotificationAddresses { get; set; }

        [JsonProperty("ccNotificationAddress")]
        public List<string> CcNotificationAddresses { get; set; }

        [JsonProperty("backupConnectivityAdapter")]
        public string BackupConnectivityAdapter { get; set; }
    }
}
