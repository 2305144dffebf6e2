using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Sage.Accounts.InProductSurvey;
using Xunit;

namespace Enterprise.Tests.AccountsSurvey
{
    // 003: the start-up survey check as the accounts program runs it (AccountsHost surveycheck), in a child process
    // whose HOME holds the user's registry (SurveyCastURL) and whose XDG_CONFIG_HOME holds SurveyVault.xml.
    public class InProductSurveyTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own HOME under the temp folder, so registry, vault and opener never
        /// leak between tests; Dispose deletes it.
        /// </summary>
        readonly string home = Path.Combine(Path.GetTempPath(), "survey-" + Guid.NewGuid().ToString("N"));
        string Vault => Path.Combine(home, ".config/Sage/SSB/Accounts/SurveyVault.xml");
        string Opened => Path.Combine(home, "opened.txt");

        public InProductSurveyTests()
        {
            // The system's URL opener, xdg-open, replaced by one that records what it is handed.
            Directory.CreateDirectory(Path.Combine(home, "bin"));
            // printf %s writes the first argument with no trailing newline, so the file holds
            // exactly the URL the test compares.
            File.WriteAllText(Path.Combine(home, "bin/xdg-open"), "#!/bin/sh\nprintf %s \"$1\" > '" + Opened + "'\n");
            // Without the execute bit, the PATH lookup in the child would not run this script.
            Process.Start("chmod", "+x '" + Path.Combine(home, "bin/xdg-open") + "'").WaitForExit();
        }

        public void Dispose() => Directory.Delete(home, true);

        /// <summary>
        /// The port was free when probed and nothing listens on it afterwards, so a feed URL on it
        /// is unreachable unless the test opens a listener itself.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        void SetFeedUrl(string url)
        {
            // Mono keeps the CurrentUser registry as files under HOME; this is the key holding
            // SurveyCastURL.
            string key = Path.Combine(home, ".mono/registry/CurrentUser/software/sage/line 50");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"SurveyCastURL\" type=\"string\">" + url + "</value></values>");
        }

        void WriteVault(params Survey[] surveys)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Vault));
            using (var writer = XmlWriter.Create(Vault))
                new XmlSerializer(typeof(SurveyVault)).Serialize(writer, new SurveyVault { Surveys = surveys.ToList() });
        }

        SurveyVault ReadVault()
        {
            using (var reader = XmlReader.Create(Vault))
                return (SurveyVault)new XmlSerializer(typeof(SurveyVault)).Deserialize(reader);
        }

        /// <summary>
        /// Deferred, valid for 30 more days and last due a day ago, so the check prompts for it
        /// now.
        /// </summary>
        static Survey Due(string url) => new Survey { Title = "Invoicing", Description = "Five questions.", URL = url, State = SurveyState.Deferred, ValidUntil = DateTime.Now.AddDays(30), NextPromptTime = DateTime.Now.AddDays(-1) };

        // Runs the verb; the answer is pressed on the prompt if one shows.
        string Check(string answer)
        {
            var start = new ProcessStartInfo("mono", "'" + Path.Combine(Repo.Root, "stubs/AccountsHost/bin/Debug/net48/AccountsHost.exe") + "' surveycheck " + answer)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            start.EnvironmentVariables["PATH"] = Path.Combine(home, "bin") + ":" + Environment.GetEnvironmentVariable("PATH");
            using (var process = Process.Start(start))
            {
                // Both pipes are drained asynchronously before waiting, so a child that fills one
                // pipe cannot block the wait.
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                // After a kill the second wait lets ExitCode be read; a killed child fails the
                // assert with its output.
                if (!process.WaitForExit(60000))
                    process.Kill();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output.Result + error.Result);
                return output.Result;
            }
        }

        [Fact]
        public void AFeedMadeHereIsFetchedAndRejected()
        {
            string feed = File.ReadAllText(Path.Combine(Repo.Root, "003_SageAccountsInProductSurvey/examples/surveys.xml"));
            // Complete as a feed: only its signature, which no vendor key made, keeps it out.
            Assert.Equal("http://127.0.0.1/survey?id=8", InProductSurvey.GetSurveyFromSurveyCast(feed).URL);
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string agent = null;
            // Answers exactly one request and records its User-Agent.
            Task serve = listener.GetContextAsync().ContinueWith(t =>
            {
                agent = t.Result.Request.UserAgent;
                byte[] body = System.Text.Encoding.UTF8.GetBytes(feed);
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });
            SetFeedUrl("http://127.0.0.1:" + port + "/surveys");
            string output = Check("yes");
            // Proves the feed was actually requested within ten seconds.
            Assert.True(serve.Wait(10000));
            listener.Close();
            Assert.Equal("Sage.UK.SBD.Accounts.Line50", agent);
            // The rejected feed leaves no vault file at all.
            Assert.Equal("vault: empty\n", output);
            Assert.False(File.Exists(Vault));
        }

        [Theory]
        [InlineData("yes", SurveyState.Completed, 0)]
        [InlineData("later", SurveyState.Deferred, 7)]
        [InlineData("no", SurveyState.Ignored, 0)]
        [InlineData("close", SurveyState.Ignored, 0)]
        public void ADueSurveyIsPromptedAndTheAnswerSaved(string answer, SurveyState state, int deferredDays)
        {
            // Nothing listens on this port, so only the survey already in the vault can prompt.
            SetFeedUrl("http://127.0.0.1:" + FreePort() + "/surveys");
            Survey due = Due("http://127.0.0.1/survey?id=7&src=desktop");
            WriteVault(due);
            DateTime before = DateTime.Now;
            string output = Check(answer);
            Assert.StartsWith("prompt: Invoicing | Five questions.\n", output);
            Survey saved = ReadVault().Surveys.Single();
            Assert.Equal(state, saved.State);
            // Only "later" moves the next prompt: seven days from a moment between the start and
            // end of the check.
            if (deferredDays == 0)
                Assert.Equal(due.NextPromptTime, saved.NextPromptTime);
            else
                Assert.InRange(saved.NextPromptTime, before.AddDays(deferredDays), DateTime.Now.AddDays(deferredDays));
            // Yes hands the URL to the system's opener.
            Assert.Equal(answer == "yes" ? due.URL : null, File.Exists(Opened) ? File.ReadAllText(Opened) : null);
        }

        [Fact]
        public void AnExpiredSurveyIsPruned()
        {
            SetFeedUrl("http://127.0.0.1:" + FreePort() + "/surveys");
            Survey later = Due("http://127.0.0.1/later");
            // Not due for three days, so nothing prompts.
            later.NextPromptTime = DateTime.Now.AddDays(3);
            Survey expired = Due("http://127.0.0.1/expired");
            expired.State = SurveyState.New;
            // Expired yesterday, so it is dropped though still New.
            expired.ValidUntil = DateTime.Now.AddDays(-1);
            WriteVault(later, expired);
            string output = Check("yes");
            Assert.DoesNotContain("prompt:", output);
            Assert.Equal("http://127.0.0.1/later", ReadVault().Surveys.Single().URL);
        }

        [Fact]
        public void AnUnreachableFeedLeavesTheVaultAsItWas()
        {
            SetFeedUrl("http://127.0.0.1:" + FreePort() + "/surveys");
            Survey later = Due("http://127.0.0.1/later");
            later.NextPromptTime = DateTime.Now.AddDays(3);
            WriteVault(later);
            // A byte-for-byte match shows the vault was not rewritten.
            byte[] was = File.ReadAllBytes(Vault);
            string output = Check("yes");
            Assert.DoesNotContain("prompt:", output);
            Assert.Equal(was, File.ReadAllBytes(Vault));
        }

        [Fact]
        public void TheVaultKeepsTheNewestSurveyByUrlAndShowsTheLastDue()
        {
            var vault = new SurveyVault();
            Survey first = Due("http://127.0.0.1/1");
            Assert.True(vault.AddSurveyIfNew(first));
            Assert.True(vault.AddSurveyIfNew(Due("http://127.0.0.1/2")));
            // A known URL is not new, whatever else differs; a new one replaces all.
            Assert.False(vault.AddSurveyIfNew(new Survey { URL = "http://127.0.0.1/2", Title = "other" }));
            Assert.Equal(new[] { "http://127.0.0.1/2" }, vault.Surveys.Select(s => s.URL));
            // With first at the head, index 1 is the /2 survey: the later of two due surveys is
            // shown, ignored and completed ones are skipped, and none left gives null.
            vault.Surveys.Insert(0, first);
            Assert.Same(vault.Surveys[1], vault.SurveyToShow);
            vault.Surveys[1].State = SurveyState.Ignored;
            Assert.Same(first, vault.SurveyToShow);
            first.State = SurveyState.Completed;
            Assert.Null(vault.SurveyToShow);
        }
    }
}
