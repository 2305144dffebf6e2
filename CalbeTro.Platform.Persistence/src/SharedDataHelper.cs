using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace CalbeTro.Platform.Persistence
{
    /// <summary>
    /// The platform's shared key/value settings, kept in SharedData.xml in the registered storage folder
    /// (else CommonApplicationData\Sage\DALRONO). A new helper reads the file; nothing is written until
    /// Serialise is called.
    /// </summary>
    public class SharedDataHelper
    {
        private Dictionary<string, object> _sharedData;

        public SharedDataHelper()
        {
            _sharedData = Load();
        }

        public static string FileName
        {
            get
            {
                // The storage folder is looked up again on every read, so a change to the storage
                // setting takes effect at the next load or save.
                IPersistence persistence = new PersistenceHelper();
                string folder = persistence.CheckForStorageKeyPath(KeyPath.Storage)
                    ? persistence.GetRegistryValue(KeyPath.Storage)
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage", "DALRONO");
                return Path.Combine(folder, "SharedData.xml");
            }
        }

        public Dictionary<string, object> SharedData
        {
            get { return _sharedData; }
            // Null is replaced by an empty dictionary, so the other members never meet a null
            // store.
            set { _sharedData = value ?? new Dictionary<string, object>(); }
        }

        /// <summary>Null when the key is absent.</summary>
        public object GetValue(string key)
        {
            object value;
            // A key stored with a null value also gives null, the same as an absent key.
            return _sharedData.TryGetValue(key, out value) ? value : null;
        }

        public void SetValue(string key, object value)
        {
            _sharedData[key] = value;
        }

        public void Serialise()
        {
            XElement root = new XElement("SharedData");
            foreach (KeyValuePair<string, object> pair in _sharedData)
            {
                // Null values are not written, so after a reload those keys are absent.
                if (pair.Value == null) continue;
                // Values are written as invariant text with their type's full name, so 1.5 is
                // written as "1.5" in any culture. Only types that Convert.ChangeType can rebuild
                // from text come back as themselves.
                root.Add(new XElement("Value", new XAttribute("Key", pair.Key), new XAttribute("Type", pair.Value.GetType().FullName),
                    Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
            }
            string file = FileName;
            // The folder is created first because saving does not create missing directories.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            root.Save(file);
        }

        private static Dictionary<string, object> Load()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            string file = FileName;
            // With no file, the helper starts with empty settings.
            if (!File.Exists(file)) return data;
            foreach (XElement element in XDocument.Load(file).Root.Elements("Value"))
            {
                // A missing or unresolvable type name falls back to string. Type.GetType given
                // only a full name finds only core-library types and types in the calling
                // assembly.
                Type type = Type.GetType((string)element.Attribute("Type") ?? "System.String") ?? typeof(string);
                data[(string)element.Attribute("Key")] = Convert.ChangeType(element.Value, type, CultureInfo.InvariantCulture);
            }
            return data;
        }
    }
}
