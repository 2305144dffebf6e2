/*
 * Static helpers that probe, read and write Windows registry keys: each call maps a RegistryHive
 * value to a root key with GetHive, then opens the named subkey under it. No exception reaches the
 * caller. Each public method logs it through Errors.WriteLog at low trace level and returns false
 * or null, or just returns for Write. Reads open keys with ExecuteKey rights only, while Write
 * opens or creates the subkey as writable.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.AccessControl;

namespace Sage.Data.Tmail
{
    /// <summary>
    /// Wrapper around the Windows registry
    /// </summary>
    public static class RegistryAccessor
    {
        #region Supporting Types

        /// <summary>
        /// Names map to Registry roots in GetHive; HKUS opens HKEY_USERS.
        /// </summary>
        public enum RegistryHive
        {
            HKCR,
            HKCU,
            HKLM,
            HKUS,
            HKCC
        };

        #endregion

        #region Supporting Methods

        /// <summary>
        /// Returns one of the shared predefined root keys from Microsoft.Win32.Registry; this class
        /// never closes them.
        /// </summary>
        static private RegistryKey GetHive(RegistryHive hive)
        {
            RegistryKey rKey;

            switch (hive)
            {
                case RegistryHive.HKCR:
                    rKey = Registry.ClassesRoot;
                    break;
                case RegistryHive.HKCC:
                    rKey = Registry.CurrentConfig;
                    break;
                case RegistryHive.HKCU:
                    rKey = Registry.CurrentUser;
                    break;
                case RegistryHive.HKLM:
                    rKey = Registry.LocalMachine;
                    break;
                case RegistryHive.HKUS:
                    rKey = Registry.Users;
                    break;
                // Any value without its own case resolves to the current user
                // hive.
                default:
                    rKey = Registry.CurrentUser;
                    break;
            }

            return rKey;
        }

        /// <summary>
        /// True only when the subkey opens for reading with ExecuteKey rights. A missing key gives
        /// false, and so does any exception, such as denied access or an invalid name, once it is
        /// logged.
        /// </summary>
        static public bool KeyExists(RegistryHive hive, string subKey)
        {
            RegistryKey rKey = GetHive(hive);

            try
            {
                if (rKey.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey) == null)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                Errors.WriteLog("Error in RegistryAccessor.KeyExists:" + ex.Message, Errors.eTraceLevel.eTraceLow);
                return false;
            }
        }// KeyExists

        #endregion

        #region Access Methods

        /// <summary>
        /// Opens the subkey as writable and creates it when OpenSubKey returns null, so a missing
        /// path such as A\B\C is built in one call. SetValue picks the kind from the object's type:
        /// an int becomes a DWORD and a string a string value. Errors are logged and swallowed.
        /// </summary>
        static public void Write(RegistryHive hive, string subKey, string valueName, object value)
        {
            RegistryKey rKey = GetHive(hive);

            try
            {
                RegistryKey rKeyEx = rKey.OpenSubKey(subKey, true);

                if (rKeyEx == null)
                    rKeyEx = rKey.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

                rKeyEx.SetValue(valueName, value);
            }
            catch (Exception ex)
            {
                Errors.WriteLog("Error in RegistryAccessor.Write:" + ex.Message, Errors.eTraceLevel.eTraceLow);
            }
        }// Write

        /// <summary>
        /// Null comes back in three cases the caller cannot tell apart: the subkey is missing (the
        /// throw below is caught and logged), the value name is absent, or any other exception
        /// occurs.
        /// </summary>
        static public object Read(RegistryHive hive, string subKey, string valueName)
        {
            RegistryKey rKey = GetHive(hive);

            try
            {
                RegistryKey rKeyEx = rKey.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);

                if (rKeyEx == null)
                    throw new Exception("Registry key '" + subKey + "' does not exist");

                return rKeyEx.GetValue(valueName);
            }
            catch (Exception ex)
            {
                Errors.WriteLog("Error in RegistryAccessor.Read:" + ex.Message, Errors.eTraceLevel.eTraceLow);
                return null;
            }
        }// Read

        /// <summary>
        /// Returns the open subkey handle, which the caller then owns and closes. A missing key or
        /// an error yields null after logging.
        /// </summary>
        static public RegistryKey GetKey(RegistryHive hive, string subKey)
        {
            RegistryKey rKey = GetHive(hive);

            try
            {
                RegistryKey rKeyEx = rKey.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);

                if (rKeyEx == null)
                    throw new Exception("Registry key '" + subKey + "' does not exist");

                return rKeyEx;
            }
            catch (Exception ex)
            {
                Errors.WriteLog("Error in RegistryAccessor.GetKey:" + ex.Message, Errors.eTraceLevel.eTraceLow);
                return null;
            }
        }
        #endregion
    }// RegistryAccessor
}
