extern alias BankCloudDll;
using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests.BankCloud
{
    // 005: the AccountsHost bank-cloud verbs, over the stand-in accounts database (stubs/AccountsData).
    public class BankCloudTests
    {
        /// <summary>
        /// Holds make-db.sh and the ODBC driver configuration passed as ODBCSYSINI.
        /// </summary>
        static readonly string Data = Path.Combine(Repo.Root, "stubs/AccountsData");

        static string Temp()
        {
            // A unique folder per call, so tests never share a database or registry.
            string dir = Path.Combine(Path.GetTempPath(), "bankcloud-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Runs a verb of the accounts-program stand-in as a user does; env pairs are set for that process.
        static string Host(string arguments, params string[] env)
        {
            var start = new ProcessStartInfo("mono", "'" + Path.Combine(Repo.Root, "stubs/AccountsHost/bin/Debug/net48/AccountsHost.exe") + "' " + arguments)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // env holds name/value pairs, so its length must be even; an odd count throws on env[i
            // + 1].
            for (int i = 0; i < env.Length; i += 2)
                start.EnvironmentVariables[env[i]] = env[i + 1];
            using (var process = Process.Start(start))
            {
                // Standard error is read in the background while standard output is read to the
                // end, so neither pipe can fill and stall the child.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // On failure, the message carries both outputs.
                Assert.True(process.ExitCode == 0, output + error.Result);
                return output;
            }
        }

        static string MakeDatabase()
        {
            string dir = Temp();
            Process.Start(new ProcessStartInfo("sh", "'" + Path.Combine(Data, "make-db.sh") + "' '" + dir + "'") { UseShellExecute = false }).WaitForExit();
            return dir;
        }

        [Fact]
        public void ExportsTheCompanyReferenceDataThroughTheDsn()
        {
            string dir = MakeDatabase();
            // ODBCSYSINI points at the driver setup, and ODBCINI at the DSN file that make-db.sh
            // wrote into dir.
            string json = Host("bankcloudexport", "ODBCSYSINI", Data, "ODBCINI", Path.Combine(dir, "odbc.ini"));
            // Bank (type 2), inactive and control nominals (company and CIS settings) are left out.
            Assert.StartsWith("{\"accountsEntities\":[{\"entityType\":\"nominal\",\"entityCode\":\"0010\",\"entityName\":\"Freehold Property\"},{\"entityType\":\"nominal\",\"entityCode\":\"4000\"", json);
            // Numeric codes are quoted so they cannot match digits inside other values.
            foreach (string code in new[] { "\"1100\"", "\"1200\"", "\"5010\"", "\"7900\"", "CAR001", "SUP002", "\"P2\"", "\"P3\"", "\"T2\"" })
                Assert.DoesNotContain(code, json);
            Assert.Contains("{\"entityType\":\"nominal\",\"entityCode\":\"4009\",\"entityName\":\"Discounts Allowed\",\"entityStatus\":\"Undefined\"}", json);
            Assert.Contains("\"entityCode\":\"ABS001\",\"entityName\":\"ABS Garages\",\"entityStatus\":\"On hold, Inactive\"}", json);
            // Empty fields are left out: this supplier has only a type and a code.
            Assert.Contains("{\"entityType\":\"supplier\",\"entityCode\":\"SUP003\"}", json);
            Assert.Contains("{\"entityType\":\"tax code\",\"entityCode\":\"T1\",\"entityValue\":20.0},{\"entityType\":\"tax code\",\"entityCode\":\"T9\",\"entityValue\":0.0},{\"entityType\":\"vat scheme\",\"entityCode\":\"1\",\"entityName\":\"VAT Cash Accounting (UK)\"}]", json);
            Assert.Contains("\"lockDate\":\"2024-03-31T00:00:00\",\"financialYear\":{\"month\":\"4\",\"year\":\"2024\"},\"baseCurrency\":{\"currencyCode\":\"GBP\",\"currencyName\":\"Pound Sterling\",\"currencySymbol\":\"£\"}}", json);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AClosedConnectionGivesEmptyParts()
        {
            var company = new BankCloudDll::BankCloud.ODBCCompany();
            // A connection that cannot be opened yields empty parts rather than an exception.
            company.GetData(new OdbcConnection("Driver=SQLite3;Database=/nonexistent.db"));
            Assert.Equal("{\"accountsEntities\":[],\"financialYear\":{},\"baseCurrency\":{}}", company.ToString());
        }

        [Fact]
        public void ReadsTheSettingsFromTheRegistryWithDefaultsWhenAbsent()
        {
            string registry = Temp();
            // With no values present, the location is empty and both flags are False.
            Assert.Equal("referencedatalocation=\nrepeattransactions=False\nlocaltransactions=False\n", Host("bankcloudsettings", "MONO_REGISTRY_PATH", registry));
            // Mono's file-backed registry keeps each key as a folder holding values.xml.
            string key = Path.Combine(registry, "LocalMachine/software/sage/line 50");
            Directory.CreateDirectory(key);
            // A non-zero DWORD is true; a string "1" is not a DWORD and stays false.
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"sg50svc_bankcloud_referencedatalocation\" type=\"string\">C:\\data</value>"
                + "<value name=\"sg50svc_bankcloud_repeattransactions\" type=\"int\">5</value><value name=\"sg50svc_bankcloud_localtransactions\" type=\"string\">1</value></values>");
            Assert.Equal("referencedatalocation=C:\\data\nrepeattransactions=True\nlocaltransactions=False\n", Host("bankcloudsettings", "MONO_REGISTRY_PATH", registry));
            Directory.Delete(registry, true);
        }

        [Fact]
        public void FiltersTransactionsAfterAnIdInIdOrder()
        {
            // The first number is the id to start after, and the rest are ids. Of 7 1 5 3 4, only
            // those above 3 remain, ascending: 4 5 7.
            Assert.Equal("4 5 7\n", Host("bankcloudfilter 3 7 1 5 3 4"));
        }

        [Fact]
        public void TheResolverFindsADllBesideTheModule()
        {
            // Version 99 is asked for, yet the local dll is returned, so the resolver matches by
            // simple name.
            Assert.EndsWith("stubs/AccountsHost/bin/Debug/net48/Newtonsoft.Json.dll\n", Host("bankcloudresolve \"Newtonsoft.Json, Version=99.0.0.0\""));
            // An unknown name gives null, leaving resolution to fail in the runtime's usual way.
            Assert.Null(BankCloudDll::Module1.ResolveAssembly(new ResolveEventArgs("NoSuchAssembly, Version=1.0.0.0")));
        }
    }
}
