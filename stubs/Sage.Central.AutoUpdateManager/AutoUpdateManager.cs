// Stand-in for the auto-update manager client (namespace Sage.Central.AutoUpdateManager, installed with the
// vendor's auto-update client): only the members 011 calls. Registrations are kept in an XML file, one
// <Entity> per ProductId + KeyFile: the file named by AUM_REGISTRATIONS, else
// CommonApplicationData/Sage/Central/AutoUpdateClient/Registrations.xml.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Sage.Central.AutoUpdateManager
{
    public enum Command
    {
        RegisterOrUpdateEntity
    }

    public interface IEntity
    {
        Command Command { get; set; }
        string ProductId { get; set; }
        string Version { get; set; }
        string KeyFile { get; set; }
        string Culture { get; set; }
        string SerialNumber { get; set; }
        TimeSpan AutoUpdatePeriod { get; set; }
    }

    public class Entity : IEntity
    {
        public Command Command { get; set; }
        public string ProductId { get; set; }
        public string Version { get; set; }
        public string KeyFile { get; set; }
        public string Culture { get; set; }
        public string SerialNumber { get; set; }
        public TimeSpan AutoUpdatePeriod { get; set; }
    }

    public class AutoUpdateManager
    {
        public static AutoUpdateManager Instance { get; } = new AutoUpdateManager();

        private static string StorePath =>
            Environment.GetEnvironmentVariable("AUM_REGISTRATIONS") is string path && path.Length > 0 ? path
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage", "Central", "AutoUpdateClient", "Registrations.xml");

        public bool IsRegisteredForAutoUpdates(IEntity entity) => Find(Load(), entity) != null;

        public void RegisterForAutoUpdates(IEntity entity)
        {
            var store = Load();
            Find(store, entity)?.Remove();
            store.Root.Add(new XElement("Entity",
                new XAttribute("ProductId", entity.ProductId ?? ""), new XAttribute("KeyFile", entity.KeyFile ?? ""),
                new XAttribute("Version", entity.Version ?? ""), new XAttribute("Culture", entity.Culture ?? ""),
                new XAttribute("SerialNumber", entity.SerialNumber ?? ""), new XAttribute("Command", entity.Command),
                new XAttribute("AutoUpdatePeriod", entity.AutoUpdatePeriod)));
            Save(store);
        }

        public void UnregisterForAutoUpdates(IEntity entity)
        {
            var store = Load();
            Find(store, entity)?.Remove();
            Save(store);
        }

        private static XElement Find(XDocument store, IEntity entity) =>
            store.Root.Elements("Entity").FirstOrDefault(e =>
                (string)e.Attribute("ProductId") == entity.ProductId &&
                string.Equals((string)e.Attribute("KeyFile"), entity.KeyFile, StringComparison.OrdinalIgnoreCase));

        private static XDocument Load() =>
            File.Exists(StorePath) ? XDocument.Load(StorePath) : new XDocument(new XElement("Registrations"));

        private static void Save(XDocument store)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(StorePath));
            store.Save(StorePath);
        }
    }
}
