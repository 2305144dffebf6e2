using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Enterprise.Tests.Reporting
{
    // 015: the migration program run as an installer runs it (MigrateFavourites.exe from to 0|1) over a
    // favourites store and report folders of the test's own; errors go to the test's own temp folder.
    public class MigrateFavouritesTests : IDisposable
    {
        /// <summary>
        /// A folder per test instance, so store, logs and reports are never shared.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "reporting-" + Guid.NewGuid().ToString("N"));
        private string Store => Path.Combine(_dir, "store");
        private string Temp => Path.Combine(_dir, "tmp");
        private string Reports => Path.Combine(_dir, "Reports");

        /// <summary>
        /// The migration writes its error logs where TMPDIR points, so that folder must exist
        /// before it runs.
        /// </summary>
        public MigrateFavouritesTests() { Directory.CreateDirectory(Temp); }

        /// <summary>
        /// The constructor always creates the folder, so it is deleted without a check.
        /// </summary>
        public void Dispose() { Directory.Delete(_dir, true); }

        private string Report(string relative, string content = "<Report Type=\"Standard\" />")
        {
            string path = Path.Combine(Reports, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        private void Favourite(string dsnFolder, string target)
        {
            string folder = Path.Combine(Store, dsnFolder);
            Directory.CreateDirectory(folder);
            // A favourite is a file with a random name that holds its target path. Migrated trims
            // the newline again.
            File.WriteAllText(Path.Combine(folder, Guid.NewGuid().ToString("N") + ".shortcut"), target + "\n");
        }

        /// <summary>
        /// MONO_IOMAP=all lets mono resolve backslashes and case differences in stored paths.
        /// </summary>
        private void Migrate(params string[] args) =>
            Run.Program("MigrateFavourites.exe", new Dictionary<string, string> { ["REPORTING_FAVOURITES"] = Store, ["TMPDIR"] = Temp, ["MONO_IOMAP"] = "all" }, args);

        /// <summary>
        /// Sorted ordinally so the comparison does not depend on listing order. A missing folder
        /// counts as no favourites.
        /// </summary>
        private string[] Migrated(string dsn) =>
            Directory.Exists(Path.Combine(Store, dsn))
                ? Directory.GetFiles(Path.Combine(Store, dsn), "*.shortcut").Select(f => File.ReadAllText(f).Trim()).OrderBy(p => p, StringComparer.Ordinal).ToArray()
                : new string[0];

        [Fact]
        public void CopiesLegacyFavouritesWithTheFolderRenamesDroppingMissingTargetsAndLoggingErrors()
        {
            Report("2016/Finance/Profit and Loss Reports/PNL.report");
            string pnl = Report("2017/Nominal/Profit and Loss Reports/PNL.report");
            Report("2016/Customers/CUST.report");
            string customers = Report("2017/Customers/CUST.report");
            // A label report with no newer copy keeps its old path.
            string label = Report("2016/Customers/LABEL.report", "<Report Type=\"Label\" />");
            // A standard report with no newer copy is not carried over.
            Report("2016/Customers/GONE.report");
            Report("2016Instant/QUICK.report");
            string quick = Report("2017/QUICK.report");
            Report("2016/Customers/MONTHEND.batch", "<BatchReport />");
            string batch = Report("2017/Customers/MONTHEND.batch", "<BatchReport />");
            // Stored the Windows way; the renames match backslashes.
            Favourite("SageLine50v22/Legacy", Reports + @"\2016\Finance\Profit and Loss Reports\PNL.report");
            foreach (string f in new[] { "2016/Customers/CUST.report", "2016/Customers/LABEL.report", "2016/Customers/GONE.report", "2016Instant/QUICK.report", "2016/Customers/MONTHEND.batch", "2016/Customers/MISSING.report" })
                Favourite("SageLine50v22/Legacy", Path.Combine(Reports, f));
            Favourite("SageLine50v22", Path.Combine(Reports, "2016/Customers/CUST.report")); // not read before 23.2

            Migrate("22", "23", "0");

            string[] migrated = Migrated("SageLine50v23");
            // The favourite stored with backslashes keeps them below the reports folder. Only that
            // folder's own prefix reads as the test wrote it.
            Assert.Equal(new[] { batch, customers, label, quick, pnl.Replace('/', '\\').Replace(Reports.Replace('/', '\\'), Reports) }.OrderBy(p => p, StringComparer.Ordinal), migrated);
            // Exactly one error log is written, and it names the target that does not exist.
            string log = Directory.GetFiles(Temp, "*.mlf").Single();
            Assert.Contains("MISSING.report", File.ReadAllText(log));
        }

        [Fact]
        public void ReportsUnderTheDataPathKeepTheirPlaceAndCurrentFavouritesComeFirstFrom23()
        {
            string customers = Report("2016/Customers/CUST.report");
            Favourite("SageLine50v23", customers);
            Favourite("SageLine50v23/Legacy", Report("2016/Customers/OLD.report"));
            // Only the current favourite is carried over and the legacy one is not. Its report has
            // no newer copy and keeps its path.
            Migrate("23.1", "24", "1");
            Assert.Equal(new[] { customers }, Migrated("SageLine50v24"));
        }

        [Fact]
        public void WrongArgumentsAreRefused()
        {
            string customers = Report("2016/Customers/CUST.report");
            Favourite("SageLine50v22/Legacy", customers);
            // A missing third argument, or one other than 0 or 1, migrates nothing.
            Migrate("22", "23");
            Migrate("22", "23", "yes");
            Assert.Empty(Migrated("SageLine50v23"));
        }
    }
}
