/*
 * Copies report favourites from one version's data source to another's. It takes three arguments:
 * a source version, a target version and a 0/1 flag. Main parses these, starts a reporting engine
 * with a minimal host and gets the favourites service from the host's site. Migrate reads the
 * source favourites through GetFavourites, which chooses current or legacy storage by version. It
 * rewrites each report path with the year and folder mappings from GetMappings and re-adds it
 * under the target data source name if the rewritten file exists. A failure on one favourite is
 * written to a log file by CreateErrorLog, and the loop goes on.
 */
using Sage.Reporting.Engine;
using Sage.Reporting.Engine.Integration;
using Sage.Reporting.Engine.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel.Design;
using System.IO;
using System.Diagnostics;

namespace MigrateFavourites
{
  class Program
  {
    private const string eventlogSource = "Migrate Favourites";
    private const string eventlogName = "Application";
    /// <summary>
    /// The major version fills the placeholder, so 24 gives "SageLine50v24"; source favourites are
    /// read under the source version's name and added under the target's.
    /// </summary>
    private const string DSNString = "SageLine50v{0}";
    /// <summary>
    /// Minimal engine host; Main reads Site only after passing this host to CreateInstance.
    /// </summary>
    private class ReportingEngineHost : IReportingEngineHost
    {
      private IReportingEngineSite _oSite;
      private Dictionary<string, Object> _registeredServices;
      internal Dictionary<string, Object> RegisteredServices
      {
        get { return _registeredServices; }
        set { _registeredServices = value; }
      }

      public IReportingEngineSite Site
      {
        get { return _oSite; }
        set { _oSite = value; }
      }

      /// <summary>
      /// Answers only the in-place design host request, looking it up by the interface's type name
      /// as a string key; any other identifier, or no assigned dictionary, yields null.
      /// </summary>
      public object GetService(Guid identifier)
      {
        //Reporting Studio returns the IInPlaceDesignHostService in the 'RegisteredServices'
        //No other services are currently required by the engine in this mode.
        if (identifier == ServiceIdentifiers.InPlaceDesignHostService && this.RegisteredServices != null)
        {
          object service = null;
          RegisteredServices.TryGetValue(typeof(IInPlaceDesignHostService).ToString(), out service);
          return service;
        }
        else
        {
          return null;
        }
      }
    }
    /// <summary>
    /// Two-part version parsed from a dotted string; only the first two parts are kept.
    /// </summary>
    private class Version
    {
      /// <summary>Constructor.</summary>
      public Version(string versionStr) : this(0,0)
      {
        // "24.1.3" gives Major 24 and Minor 1, and "24" leaves Minor at 0; an empty or non-numeric
        // part makes int.Parse throw FormatException.
        string[] versionbits = versionStr.Split('.');
        if (versionbits.Length >= 1) Major = int.Parse(versionbits[0]);
        if (versionbits.Length >= 2) Minor = int.Parse(versionbits[1]);
      }

      /// <summary>Constructor.</summary>
      public Version(int major, int minor)
      {
        Major = major;
        Minor = minor;
      }

      public int Major { get; set; }
      public int Minor { get; set; }
    }

    /// <summary>
    /// Writes only the exception message, appending to a new file for each call.
    /// </summary>
    private static void CreateErrorLog(Exception e)
    {
      // GetTempFileName creates a unique .tmp file; swapping the extension gives a sibling .mlf
      // path, which the writer then creates.
      string logPath = Path.GetTempFileName().Replace(".tmp", ".mlf");

      StreamWriter writer = null;
      try
      {
        writer = new StreamWriter(logPath, true);
        writer.WriteLine(e.Message);
      }
      finally
      {
        if (writer != null)
          writer.Close();
      }
    }

    /// <summary>
    /// Main
    /// </summary>
    /// <param name="args"></param>
    static void Main(string[] args)
    {
      // Any other argument count exits silently without touching favourites.
      if (args.Length != 3)
        return;

      string from = string.Empty;
      string to = string.Empty;
      bool bUseDataPathForReports = false;

      // swallow exceptions
      try
      {
        from = args[0];
        to = args[1];;
        // The flag must be an integer, and any non-zero value means true; a non-numeric value ends
        // the run through the FormatException handler.
        bUseDataPathForReports = Convert.ToBoolean(int.Parse(args[2]));
      }
      catch (FormatException)
      {
        return;
      }

      Version fromVersion = new Version(from);
      Version toVersion = new Version(to);
      //Set up the Reporting Engine host

      ReportingEngine oReportEngine = new ReportingEngine();
      ReportingEngineHost oReportingHost = new ReportingEngineHost();
      oReportEngine.CreateInstance(oReportingHost);

      // Returns without migrating if the site offers no favourites service.
      IFavouritesService3 oFavourites = (IFavouritesService3)oReportingHost.Site.GetService(ServiceIdentifiers.Favourites);
      if (oFavourites == null)
      {
        return;
      }
      Migrate(fromVersion, toVersion, bUseDataPathForReports, oFavourites);
    }

    private static void Migrate(Version fromVersion, Version toVersion, bool useDataPathForReports, IFavouritesService3 oFavourites)
    {
      string dsn = string.Format(DSNString, toVersion.Major);

      //work out the years for the favourites
      int fromYear = fromVersion.Major + 1994;
      // Major versions map to years by adding 1994, so 22 gives 2016 and 23 gives 2017; these
      // years are matched in report paths.
      int toYear = toVersion.Major + 1994;

      //load the mappings for renamed reports
      Dictionary<string, string> mappings = GetMappings(fromYear, toYear);

      IEnumerable<string> toMigrate = GetFavourites(fromVersion, toVersion, oFavourites);
      foreach (string f in toMigrate)
      {
        try
        {
          //get the shortcut
          FileSystemShortcut shortcut = new FileSystemShortcut();
          shortcut.Load(f);

          string migratedFav = string.Empty;
          bool bIsReport = false;
          // Batch reports count as reports outright; other files are loaded so that only the
          // Standard report type qualifies.
          if (BatchReportFile.IsBatchReport(shortcut.Path))
          {
            bIsReport = true;
          }
          else
          {
            ReportFile rf = ReportFile.LoadFile(shortcut.Path);
            if (rf.ReportType == Sage.Reporting.Model.ReportType.Standard)
            {
              bIsReport = true;
            }
          }

          // Paths are rewritten only for reports whose path holds the source year and only when
          // the data-path flag is off; everything else keeps its original path.
          if (!useDataPathForReports && bIsReport && shortcut.Path.Contains(fromYear.ToString()))
          {
            migratedFav = shortcut.Path;

            //replace patterns with their transformations
            foreach (KeyValuePair<string, string> kvp in mappings)
            {
              // Each key is a regex, so "\\" matches one backslash and "\-" a hyphen, while
              // backslashes in the replacement stay literal. Each substitution runs on the
              // previous result, so a folder already moved out of "Finance\" is not matched again
              // by a later Finance key.
              migratedFav = Regex.Replace(migratedFav, kvp.Key, kvp.Value, RegexOptions.IgnoreCase);
            }

            //always do the general transformation last
            // The year mapping above has already made "2016Instant" into "2017Instant", so with
            // fromYear 2016 and toYear 2017 that is what becomes "2017".
            string fromKey = string.Format("{0}Instant", toYear);
            migratedFav = migratedFav.Replace(fromKey, toYear.ToString());
          }
          else
          {
            migratedFav = shortcut.Path;
          }

          // Favourites whose rewritten target is missing on disk are skipped without logging.
          if (File.Exists(migratedFav))
          {
            oFavourites.AddFavourite(dsn, migratedFav);
          }
        }
        catch (Exception exc)
        {
          // Errors on one favourite, such as an unreadable shortcut or report, are logged so the
          // rest still migrate.
          CreateErrorLog(exc);
        }
      }
    }

    /// <summary>
    /// Builds regex-to-replacement pairs for Migrate: first the year swap, then folder moves for
    /// reports that changed location.
    /// </summary>
    private static Dictionary<string, string> GetMappings(int fromYear, int toYear)
    {
      Dictionary<string, string> mappings = new Dictionary<string, string>();

      // The year is replaced first, so later keys only match folder names, not years.
      mappings.Add(fromYear.ToString(), toYear.ToString());

      //Sort out my finance reports
      mappings.Add(@"Finance\\My Finance Reports", @"Transactions\My Transaction Reports");
      mappings.Add(@"Nominal\\Departmental Reports", @"Departments\Nominal Analysis Reports");

      //Sort out NAR reports
      mappings.Add(@"Nominal\\Nominal Activity Reports\\FNDNOM", @"Charitable Funds\Charity Reports\FNDNOM");

      //Sort out NBR reports
      mappings.Add(@"Nominal\\Nominal Balances Reports", @"Nominal\Nominal Details Reports");

      //Sort out NQR report
      mappings.Add(@"Nominal\\Nominal Quick Ratio Reports", @"Nominal\Nominal Details Reports");

      mappings.Add(@"Finance\\Advanced Budget Reports", @"Departments\Advanced Budget Reports");

      mappings.Add(@"Finance\\Audit Trail Reports\\SPS_AUDIT", @"Transactions\Audit Trail Reports\SPS_AUDITL");
      mappings.Add(@"Finance\\Audit Trail Reports\\AUDIT", @"Transactions\Audit Trail Reports\AUDIT");
      mappings.Add(@"Finance\\Audit Trail Reports\\T8RATE", @"VAT\EC Transactions\T8RATE");
      mappings.Add(@"Finance\\Audit Trail Reports\\T20RATE", @"VAT\EC Transactions\T20RATE");
      mappings.Add(@"Finance\\Audit Trail Reports\\VATRATE", @"VAT\Tax Analysis Reports\VATRATE");

      mappings.Add(@"Finance\\Balance Sheet Reports\\BS.report", @"Nominal\Balance Sheet Reports\BS.report");
      mappings.Add(@"Finance\\Balance Sheet Reports\\TRANBS", @"Nominal\Balance Sheet Reports\TRANBS");
      mappings.Add(@"Finance\\Balance Sheet Reports\\BSBYFUNDS", @"Charitable Funds\Charity Reports\BSBYFUNDS");

      //Budgeting
      mappings.Add(@"Finance\\Budget Reports", @"Nominal\Nominal Budgets Reports");
      mappings.Add(@"Finance\\Charities", @"Charitable Funds\Charity Reports");
      mappings.Add(@"Finance\\Cleared Audit Trail Reports", @"Transactions\Cleared Audit Trail Reports");
      mappings.Add(@"Finance\\Management Analysis Reports\\Management Analysis Reports \- Advanced Budgeting", @"Departments\Advanced Budget Reports");
      mappings.Add(@"Finance\\Management Analysis Reports\\Management Analysis Reports \- Standard Budgeting\\PNL_MTH", @"Nominal\Profit and Loss Reports\PNL_MTH");
      mappings.Add(@"Finance\\Management Analysis Reports\\Management Analysis Reports \- Standard Budgeting\\PNL_APV", @"Nominal\Profit and Loss Reports\PNL_APV");
      mappings.Add(@"Finance\\Management Analysis Reports\\Management Analysis Reports \- Standard Budgeting\\BS_QTR", @"Nominal\Balance Sheet Reports\BS_QTR");
      // The general Standard Budgeting key follows its three specific entries; had it run first,
      // PNL_MTH, PNL_APV and BS_QTR would all land in Nominal Budgets Reports.
      mappings.Add(@"Finance\\Management Analysis Reports\\Management Analysis Reports \- Standard Budgeting", @"Nominal\Nominal Budgets Reports");

      //Misc for SPS
      mappings.Add(@"Finance\\Miscellaneous Reports", @"Transactions\Transaction Reports");

      //P&L Prior
      mappings.Add(@"Finance\\Prior Year Reports", @"Nominal\Profit and Loss Reports");

      //P & L
      mappings.Add(@"Finance\\Profit and Loss Reports\\V8INE", @"Charitable Funds\Charity Reports\V8INE");
      mappings.Add(@"Finance\\Profit and Loss Reports\\PNLBYFUNDS", @"Charitable Funds\Charity Reports\PNLBYFUNDS");
      mappings.Add(@"Finance\\Profit and Loss Reports\\PYPNL", @"Nominal\Profit and Loss Reports\PYPNL");
      mappings.Add(@"Finance\\Profit and Loss Reports\\PNL", @"Nominal\Profit and Loss Reports\PNL");
      mappings.Add(@"Finance\\Profit and Loss Reports\\TRANPNL", @"Nominal\Profit and Loss Reports\TRANPNL");
       

      //Transactions
      mappings.Add(@"Finance\\Transaction Reports", @"Transactions\Transaction Reports");

      //Trial Reports
      mappings.Add(@"Finance\\Trial Balance Reports", @"Nominal\Trial Balance Reports");

      return mappings;
    }    

    /// <summary>
    /// True below 23.2: 22.5 and 23.1 give true, while 23.2 and 24.0 give false.
    /// </summary>
    private static bool MustMigrateLegacy(Version fromVersion)
    {
      if (fromVersion.Major < 23 || (fromVersion.Major == 23 && fromVersion.Minor < 2))
        return true;
      return false;
    }

    /// <summary>
    /// Reads favourites under the source version's data source name, choosing the store by version:
    /// legacy only below 23, current then legacy for 23.0 and 23.1, and current only from 23.2.
    /// </summary>
    private static IEnumerable<string> GetFavourites(Version fromVersion, Version toVersion, IFavouritesService3 oFavourites)
    {
      string fromDSN = string.Format(DSNString, fromVersion.Major);
      IEnumerable<string> favourites;
      if (MustMigrateLegacy(fromVersion))
      {
        //if nothing is found in the current favourites, fall back to the legacy favourites
        if (fromVersion.Major == 23)
        {
          favourites = oFavourites.GetFavourites(fromDSN);
          // For 23.0 and 23.1 an empty current list falls back to the legacy store.
          if (favourites.Count() == 0)
          {
            favourites = oFavourites.GetLegacyFavourites(fromDSN);
          }
        }
        else
        {
          favourites = oFavourites.GetLegacyFavourites(fromDSN);
        }
      }
      else
      {
        favourites = oFavourites.GetFavourites(fromDSN);
      }
      return favourites;
    }


  }
}
