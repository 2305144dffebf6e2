using System;
using Microsoft.Win32;

namespace CalbeTro.Platform.Persistence
{
    /// <summary>The paths the platform registers under its persistence key, one value each.</summary>
    public enum KeyPath
    {
        Storage
    }

    public interface IPersistence
    {
        bool CheckForStorageKeyPath(KeyPath keyPath);
        string GetRegistryValue(KeyPath keyPath);
    }

    /// <summary>
    /// Reads the paths registered for the platform under HKLM\SOFTWARE\Sage\DALRONO\Persistence
    /// (value name = the KeyPath member).
    /// </summary>
    public class PersistenceHelper : IPersistence
    {
        public const string RegistryKey = @"SOFTWARE\Sage\DALRONO\Persistence";

        public bool CheckForStorageKeyPath(KeyPath keyPath)
        {
            return !string.IsNullOrEmpty(GetRegistryValue(keyPath));
        }

        public string GetRegistryValue(KeyPath keyPath)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey))
            {
                return key == null ? null : key.GetValue(keyPath.ToString()) as string;
            }
        }
    }
}
