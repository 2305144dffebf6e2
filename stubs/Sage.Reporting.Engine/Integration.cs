// Stand-in for the vendor's reporting-engine integration (Sage.Reporting.Engine.Integration): the engine a
// host starts, the site it hands back through the host, and the favourites service, kept in a folder a user
// can read: <store>/<data source>/*.shortcut for the current favourites, <store>/<data source>/Legacy/ for
// those of older versions. The store is the folder named by REPORTING_FAVOURITES, else
// Sage/Reporting/Favourites under the local application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sage.Reporting.Engine.Model;

namespace Sage.Reporting.Engine.Integration
{
    public static class ServiceIdentifiers
    {
        public static readonly Guid Favourites = new Guid("5d0f6a63-3f55-4b1c-9a7e-2f1f6c1d0a01");
        public static readonly Guid InPlaceDesignHostService = new Guid("5d0f6a63-3f55-4b1c-9a7e-2f1f6c1d0a02");
    }

    /// <summary>A host's designer service for in-place editing; this engine asks for it and runs without it.</summary>
    public interface IInPlaceDesignHostService { }

    public interface IReportingEngineHost
    {
        IReportingEngineSite Site { get; set; }
        object GetService(Guid identifier);
    }

    public interface IReportingEngineSite
    {
        object GetService(Guid identifier);
    }

    public interface IFavouritesService3
    {
        IEnumerable<string> GetFavourites(string dsn);
        IEnumerable<string> GetLegacyFavourites(string dsn);
        void AddFavourite(string dsn, string path);
    }

    public class ReportingEngine
    {
        private class Site : IReportingEngineSite
        {
            private readonly FavouritesService _favourites = new FavouritesService();
            public object GetService(Guid identifier) => identifier == ServiceIdentifiers.Favourites ? _favourites : null;
        }

        /// <summary>Starts the engine for a host: the host is handed the engine's site.</summary>
        public IReportingEngineSite CreateInstance(IReportingEngineHost host)
        {
            host.GetService(ServiceIdentifiers.InPlaceDesignHostService);
            return host.Site = new Site();
        }
    }

    public class FavouritesService : IFavouritesService3
    {
        private static string Store =>
            Environment.GetEnvironmentVariable("REPORTING_FAVOURITES") is string p && p.Length > 0 ? p
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sage", "Reporting", "Favourites");

        private static IEnumerable<string> Shortcuts(string folder) =>
            Directory.Exists(folder) ? Directory.GetFiles(folder, "*.shortcut").OrderBy(f => f, StringComparer.Ordinal).ToList() : new List<string>();

        public IEnumerable<string> GetFavourites(string dsn) => Shortcuts(Path.Combine(Store, dsn));

        public IEnumerable<string> GetLegacyFavourites(string dsn) => Shortcuts(Path.Combine(Store, dsn, "Legacy"));

        public void AddFavourite(string dsn, string path)
        {
            string folder = Path.Combine(Store, dsn);
            Directory.CreateDirectory(folder);
            string name = Path.GetFileNameWithoutExtension(path.Replace('\\', '/'));
            string file = Path.Combine(folder, name + ".shortcut");
            for (int i = 2; File.Exists(file); i++)
                file = Path.Combine(folder, name + " (" + i + ").shortcut");
            new FileSystemShortcut { Path = path }.Save(file);
        }
    }
}
