/*
 * Reads the Windows registry through direct advapi32 calls. It enumerates subkey names and fetches
 * raw value bytes, then decodes them as ANSI strings or 32-bit DWORDs. The caller picks the hive
 * from RegHive and a view flag, which is ORed into the access mask on every open. Each public
 * method opens its key, works on the handle and closes it in a finally block. Failures come back
 * as null, empty or zero rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace CalbeTro.Platform.Support.DataProvider
{
    public static class RegHive {
        /// <summary>
        /// Predefined Win32 handle values for the two root hives, passed straight to RegOpenKeyEx
        /// as the parent key.
        /// </summary>
        public static UIntPtr HKEY_LOCAL_MACHINE =  new UIntPtr(0x80000002u);
        public static UIntPtr HKEY_CURRENT_USER  =  new UIntPtr(0x80000001u);
    }


    class RegistryAccess
    {
        [DllImport("Advapi32.dll")]
        static extern uint RegOpenKeyEx(UIntPtr hKey, 
            string lpSubKey, uint
            ulOptions, 
            int samDesired, 
            out int phkResult);

        [DllImport("Advapi32.dll")]
        static extern uint RegCloseKey(int hKey);

        [DllImport("advapi32.dll")] 
        public static extern uint RegQueryValueEx( int hKey, string lpValueName, 
             int lpReserved, ref uint lpType,
            [Out] Byte[] lpData, ref uint lpcbData);

        [DllImport("advapi32.dll", EntryPoint = "RegEnumKeyEx")]
        static extern uint RegEnumKeyEx(
            int  hkey,                 // handle to key to enumerate
            uint index,                // subkey index
            StringBuilder  lpName,                 // subkey name
            ref uint lpcbName,              // size of subkey buffer
            IntPtr reserved,  // reserved
            IntPtr lpClass,               // class string buffer
            IntPtr lpcbClass,             // size of class string buffer
            out long lpftLastWriteTime   // last write time
            );

        /// <summary>
        /// Lazy iterator: the key is opened only when enumeration starts and closed when it
        /// finishes or the enumerator is disposed; a key that cannot be opened yields nothing.
        /// </summary>
        public IEnumerable<string> EnumRegKeys(UIntPtr inHive, string inKeyName, RegSAM in32or64key)
        {
            int hKey = 0;
            try
            {
                uint lResult = RegOpenKeyEx(inHive,
                                   inKeyName,
                                   0,  (int)RegSAM.EnumerateSubKeys | (int)in32or64key , out hKey);

                if (lResult != 0) { yield break; }

                uint index = 0;
                uint keyLength = 256; // 255 + (possibly) zero terminator => 255 name length, MSDN
                long writetime = 0;
                StringBuilder sb = new StringBuilder((int)keyLength);
                // Loop for enumerating sub keys.
                while (0 == RegEnumKeyEx(hKey, index++, sb, ref keyLength, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out writetime))
                {
                    string name = sb.ToString();
                    yield return name;

                    // RegEnumKeyEx overwrites keyLength with the length of the name it returned,
                    // so it is reset to the 256-character capacity before each call; the loop
                    // stops at the first non-zero result, such as the end of the subkeys.
                    keyLength = 256;
                    sb = new StringBuilder((int)keyLength);
                }
            }
            finally
            {
                if (hKey != 0)
                {
                    RegCloseKey(hKey);
                }
            }
        }


        public byte[] GetRegValueByteArray(UIntPtr inHive, string inKeyName, RegSAM in32or64key, string inPropertyName)
        {
               

            int hKey = 0;
            try
            {
                uint lResult = RegOpenKeyEx(inHive,
                                   inKeyName,
                                   0,  (int)RegSAM.QueryValue | (int)in32or64key , out hKey);

                if (lResult != 0)
                {
                    return null;
                }

                uint pnRegType = 0x0;
                uint bufferSize = 0x800; //2048
                // This first call passes no buffer and only learns the value's size in bytes.
                // bufferSize is replaced by that size, and the array below is allocated to match
                // before the second call reads the data.
                lResult = RegQueryValueEx((int)hKey, inPropertyName, 0, ref pnRegType, null, ref bufferSize);

                // Non-zero error code = failed
                if (lResult != 0)
                {
                    return null;
                }

                byte[] value = new byte[bufferSize];

                lResult = RegQueryValueEx((int)hKey, inPropertyName, 0, ref pnRegType, value, ref bufferSize);

                // Non-zero error code = failed
                if (lResult != 0)
                {
                    return null;
                }

                return value;
            }
            finally
            {
                if (hKey != 0)
                {
                    RegCloseKey(hKey);
                }
            }
        }


        /// <summary>
        /// The import has no CharSet, so string data comes back as single-byte text. It is decoded
        /// with code page 1252 and the last byte, taken as the null terminator, is dropped, e.g.
        /// bytes 43 3A 00 give "C:".
        /// </summary>
        public string GetRegKeyREG_SZ(UIntPtr inHive, string inKeyName, RegSAM in32or64key, string inPropertyName)
        {
            byte[] lValue = GetRegValueByteArray(inHive, inKeyName, in32or64key, inPropertyName);

            if (lValue != null && lValue.Length > 0)
            {
                var enc = Encoding.GetEncoding(1252);
                try
                {
                    return enc.GetString(lValue, 0, lValue.Length - 1);

                }
                catch (ArgumentException)
                {
                }
            }
            return string.Empty;
        }

        public uint GetRegKey64REG_DWORD(UIntPtr inHive, string inKeyName, RegSAM in32or64key, string inPropertyName)
        {
            byte[] lValue = GetRegValueByteArray(inHive, inKeyName, in32or64key, inPropertyName);
            // Anything but exactly four bytes, including a missing key or value, returns 0, which
            // reads the same as a stored zero.
            if (lValue == null || lValue.Length != 4) { return 0; }
            // Bytes are assembled little-endian, e.g. 10 27 00 00 gives 10000.
            return (uint)(lValue[0] | (lValue[1] << 8) | (lValue[2] << 16) | (lValue[3] << 24));
        }

    }
}
