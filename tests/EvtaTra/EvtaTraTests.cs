using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests.EvtaTra
{
    // 040: the integration DLL's managed half, run from the AccountsHost verbs as the accounts program ran it.
    public class EvtaTraTests : IDisposable
    {
        readonly string temp = Path.Combine(Path.GetTempPath(), "evtatra-" + Guid.NewGuid().ToString("N"));

        public EvtaTraTests()
        {
            Directory.CreateDirectory(temp);
            File.WriteAllText(Path.Combine(temp, "transactions.csv"),
                "1;2024-03-01;DD-RENT;-1200;Rent;supplier\n2;2024-03-05;INV-1001;350.5;Sales receipts;customer\n3;2024-03-09;CHQ-88;-45.2;Stationery;nominal\n"
                + "4;2024-04-02;INV-1002;99;Sales receipts;customer\n5;2024-03-15;TRANSFER;500;Bank transfers;nominal\n");
            File.WriteAllText(Path.Combine(temp, "entities.csv"),
                "nominal;4000;Sales Type A\ncustomer;ABS001;ABS Garages\ncustomer;BRO001;Bronson Inc\nsupplier;SUP001;Concept Stationery\ncustomer;CAR001;Carlton Sales\n");
        }

        public void Dispose()
        {
            Directory.Delete(temp, true);
        }

        // Runs a verb of the accounts-program stand-in in the temp folder; env pairs are set for that process.
        string Host(string arguments, params string[] env)
        {
            var start = new ProcessStartInfo("mono", "'" + Path.Combine(Repo.Root, "stubs/AccountsHost/bin/Debug/net48/AccountsHost.exe") + "' " + arguments)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = temp };
            for (int i = 0; i < env.Length; i += 2)
                start.EnvironmentVariables[env[i]] = env[i + 1];
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), output);
                Assert.True(process.ExitCode == 0, output + error.Result);
                return output;
            }
        }

        [Fact]
        public void ConvertsDatesToAccountsDayNumbersAndBack()
        {
            Assert.Equal("1\n", Host("accountsdate 1970-01-01"));
            Assert.Equal("19814\n", Host("accountsdate 2024-03-31"));
            Assert.Equal("2024-03-31\n", Host("accountsdate 19814"));
            Assert.Equal("1969-12-31\n", Host("accountsdate 0"));
        }

        const string Columns = "columns: Rule 100, Bank 100, Type 100, Date 100, Ref 100, Amount 100\n";

        [Fact]
        public void TheApprovalBackendGivesTheDateRangeInTheOrderHandedOver()
        {
            Assert.Equal(Columns
                + "Rent | Current | PA | 2024-03-01 | DD-RENT | -1200\n"
                + "Sales receipts | Current | SA | 2024-03-05 | INV-1001 | 350.5\n"
                + "Stationery | Current | BP | 2024-03-09 | CHQ-88 | -45.2\n"
                + "Bank transfers | Current | BR | 2024-03-15 | TRANSFER | 500\n"
                + "count: 4\n", Host("approvetransactions transactions.csv Bank Current 2024-03-01 2024-03-31"));
        }

        [Fact]
        public void TheApprovalBackendSortsByEachColumnAndPages()
        {
            string Order(string column, string order, string page = "") =>
                string.Join(",", Array.ConvertAll(Host("approvetransactions transactions.csv Cash Petty 2024-03-01 2024-03-31 " + column + " " + order + " " + page)
                    .Replace(Columns, "").TrimEnd('\n').Split('\n'), line => line.StartsWith("count") ? line : line.Split('|')[4].Trim()));
            Assert.Equal("TRANSFER,DD-RENT,INV-1001,CHQ-88,count: 4", Order("Rule", "ASCENDING"));
            Assert.Equal("CHQ-88,TRANSFER,DD-RENT,INV-1001,count: 4", Order("Type", "ASCENDING"));
            Assert.Equal("DD-RENT,INV-1001,CHQ-88,TRANSFER,count: 4", Order("Date", "ASCENDING"));
            Assert.Equal("CHQ-88,DD-RENT,INV-1001,TRANSFER,count: 4", Order("Ref", "ASCENDING"));
            Assert.Equal("DD-RENT,CHQ-88,INV-1001,TRANSFER,count: 4", Order("Amount", "ASCENDING"));
            // Descending reverses; the page is rows 1 and 2; the count stays the whole range's.
            Assert.Equal("INV-1001,CHQ-88,count: 4", Order("Amount", "DESCENDING", "1 2"));
            Assert.Equal("TRANSFER,count: 4", Order("Date", "DESCENDING", "0 1"));
        }

        [Fact]
        public void GivesTheTransactionTypeCodeForEachPostingAndAccountType()
        {
            Assert.Equal("customer: Bank=SA Cash=SA CreditCard=SA\nsupplier: Bank=PR Cash=PR CreditCard=PR\n"
                + "nominal: Bank=BR Cash=CR CreditCard=VR\nnone: Bank=BR Cash=CR CreditCard=VR\n", Host("transactiontypes 10"));
            string outgoing = "customer: Bank=SP Cash=SP CreditCard=SP\nsupplier: Bank=PA Cash=PA CreditCard=PA\n"
                + "nominal: Bank=BP Cash=CP CreditCard=VP\nnone: Bank=BP Cash=CP CreditCard=VP\n";
            Assert.Equal(outgoing, Host("transactiontypes -10"));
            // Nothing at all counts as money going out.
            Assert.Equal(outgoing, Host("transactiontypes 0"));
        }

        [Fact]
        public void TheBankRuleBackendListsAndCountsTheEntitiesOfAType()
        {
            Assert.Equal("customer ABS001 ABS Garages\ncustomer BRO001 Bronson Inc\ncustomer CAR001 Carlton Sales\ncount: 3\n", Host("bankruleentities entities.csv customer"));
            // The filter matches id or name in any case; a page is counted from the filtered list.
            Assert.Equal("customer BRO001 Bronson Inc\ncustomer CAR001 Carlton Sales\ncount: 2\n", Host("bankruleentities entities.csv customer O"));
            Assert.Equal("customer BRO001 Bronson Inc\ncount: 3\n", Host("bankruleentities entities.csv customer \"\" 1 1"));
            Assert.Equal("count: 0\n", Host("bankruleentities entities.csv project"));
        }

        [Fact]
        public void TheBankFeedsTokenProviderIsRegisteredOnlyOnceATokenIsStored()
        {
            string[] env = { "XDG_CONFIG_HOME", temp, "MONO_IOMAP", "all" };
            Assert.Equal("registered: False\ntoken: \n", Host("bankfeedstoken COMPANY.001", env));
            string storage = Path.Combine(temp, "Sage/SSB/Accounts/BankFeeds/COMPANY.001");
            Directory.CreateDirectory(storage);
            File.WriteAllText(Path.Combine(storage, "token"), "abc123");
            Assert.Equal("registered: True\ntoken: abc123\n", Host("bankfeedstoken COMPANY.001", env));
            // Each company's data path has its own storage.
            Assert.Equal("registered: False\ntoken: \n", Host("bankfeedstoken COMPANY.002", env));
            Assert.Equal("registered: False\ntoken: \n", Host("bankfeedstoken COMPANY.001 -cleanup", env));
            Assert.False(File.Exists(Path.Combine(storage, "token")));
        }

        class Settings : Sage.BankFeeds.BankFeedsAuthenticationProvider
        {
            public Settings() : base("x") { }
            public string All => ClientID + " " + Scope + " " + Template;
        }

        [Fact]
        public void TheBankFeedsSettingsFallBackToTheirDefaults()
        {
            Assert.Equal("YOUR_CLIENT_ID tb1zganh(); BankFeeds2016", new Settings().All);
        }

        [Fact]
        public void TheLaunchPadHandlerLaunchesItsPageAndTheTestConfigWinsWhenPresent()
        {
            string handler = "handler: ShowWindow value ''\nlaunchpad: page 7 under window 4242, shown\n";
            Assert.Equal(handler + "config: http://desktophelp.example/50accounts/ testinlive=False harness=index.html\n", Host("launchpad 4242 7"));
            File.WriteAllText(Path.Combine(temp, "LaunchpadTestConfig.xml"), "<LaunchpadConfig BaseUri=\"http://127.0.0.1/lp/\" TestInLive=\"true\" TestHarnessUrl=\"harness.html\" />");
            Assert.Equal(handler + "config: http://127.0.0.1/lp/ testinlive=True harness=harness.html\n", Host("launchpad 4242 7"));
        }

        [Fact]
        public void TheHelpCentreRunsACommandOnItsFormsThread()
        {
            Assert.Equal("help centre http://127.0.0.1/help/index.html, command queued: True\ncommand 'ShowBankFeeds' on the help centre's thread: True\n",
                Host("helpcentre http://127.0.0.1/help/index.html ShowBankFeeds"));
        }

        [Fact]
        public void TheResolverMatchesOnlyTheExactAssemblyName()
        {
            Assert.Equal("EvtaTra, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\n", Host("assemblymatch \"EvtaTra, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null\""));
            Assert.Equal("no match\n", Host("assemblymatch \"EvtaTra, Version=1.0.0.1, Culture=neutral, PublicKeyToken=null\""));
            Assert.Equal("no match\n", Host("assemblymatch EvtaTra"));
        }

        [Fact]
        public void TheUninitializerRunsItsHandlersLastInFirstOut()
        {
            Assert.Equal("registered 3\nunload handler third\nunload handler second\nunload handler first\n", Host("uninitializer first second third"));
        }
    }
}
