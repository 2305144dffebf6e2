using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CalbeTro.Platform.Surveys;
using Enterprise.Tests.Platform;
using Xunit;

namespace Enterprise.Tests.Surveys
{
    // 039 runs as the desktop runs it: SBDDesktop.exe (copied to a folder of the test's own, its settings
    // pointing at a survey server stand-in started here) loads the survey service, and the Survey menu's
    // commands make the native application's calls. The store's folder is registered in a registry of the
    // test's own; the current user's keys go under the test's HOME.
    public class SurveyTests : IDisposable
    {
        /// <summary>
        /// The server's URL template, filled with attempt 1, the locale and the serial number.
        /// </summary>
        private const string Url = "http://127.0.0.1/surveys/accounts.htm?attempt=1&locale=en-GB&serial=1234567890";
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "surveys-" + Guid.NewGuid().ToString("N"));
        private readonly SurveyServer.Server _server;
        private readonly List<string> _requests = new List<string>();

        public SurveyTests()
        {
            // Mono keeps registry keys as folders with a values.xml file. MONO_REGISTRY_PATH
            // points at this tree, which registers the store's folder.
            string key = Path.Combine(_dir, "registry", "LocalMachine", "software", "sage", "dalrono", "persistence");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"Storage\" type=\"string\">" + Path.Combine(_dir, "store") + "</value></values>");
            // Attributes need &amp;. The Normal survey's
            // DefaultDeferDays/DaysBeforePrompt/RunsBeforePrompt/DaysBeforeFirstPrompt appear in
            // the output as parameters=7/60/0/10.
            File.WriteAllText(Path.Combine(_dir, "surveys.xml"), "<Surveys>" +
                "<Survey Application='Accounts' Variant='Professional' Version='27.0' Type='Normal' Title='Accounts customer survey' Url='http://127.0.0.1/surveys/accounts.htm?attempt={attempt}&amp;locale={locale}&amp;serial={serial}' DefaultDeferDays='7' DaysBeforePrompt='60' RunsBeforePrompt='0' DaysBeforeFirstPrompt='10'/>" +
                "<Survey Application='Accounts' Variant='Professional' Version='27.0' Type='Silent' Title='Usage' Url='http://127.0.0.1/usage' DefaultDeferDays='7' DaysBeforePrompt='30' RunsBeforePrompt='5' DaysBeforeFirstPrompt='10'/></Surveys>");
            // Binding to port 0 gets an unused port from the OS. The listener is stopped so the
            // server can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            _server = new SurveyServer.Server(port, Path.Combine(_dir, "surveys.xml"));
            // The log may be called from the server's threads, so the list is locked.
            _server.Log += line => { lock (_requests) _requests.Add(line); };
            _server.Start();

            string host = Path.GetDirectoryName(Enterprise.Tests.Platform.DesktopHostTests.HostExe);
            Directory.CreateDirectory(Path.Combine(_dir, "desktop"));
            foreach (string file in Directory.GetFiles(host))
                File.Copy(file, Path.Combine(_dir, "desktop", Path.GetFileName(file)));
            string config = Path.Combine(_dir, "desktop", "SBDDesktop.exe.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("http://127.0.0.1:8741/SurveyService.asmx", _server.Url));
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_dir, true);
        }

        private string Store(string user) { return Path.Combine(_dir, "store", "Settings." + user + ".xml"); }

        private Process Start(params string[] steps)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(_dir, "desktop", "SBDDesktop.exe") + "\" " + string.Join(" ", steps))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_dir, "registry");
            // With HOME here, the current user's keys go under .mono/registry in this folder (see
            // the zone map path below).
            info.EnvironmentVariables["HOME"] = _dir;
            // Makes file paths case-insensitive for the desktop.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        private List<string> Run(params string[] steps)
        {
            // --close is always appended so the desktop ends on its own.
            using (Process process = Start(steps.Concat(new[] { "--close" }).ToArray()))
            {
                // Standard error is read asynchronously while standard output is read to the end,
                // so neither pipe can fill and block the process.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "the desktop did not close");
                Assert.True(process.ExitCode == 0, output + error.Result);
                // Lines are split on '\n', and any trailing '\r' is dropped.
                return output.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
            }
        }

        [Fact]
        public void WritesTheTrustedSiteKeysWhileRunningAndRemovesThemOnShutdown()
        {
            string zoneMap = Path.Combine(_dir, ".mono", "registry", "CurrentUser", "software", "microsoft", "windows", "currentversion", "internet settings", "zonemap");
            // The wait keeps the desktop running while the keys are checked.
            using (Process process = Start("--wait=3000", "--close"))
            {
                string line;
                // The keys exist by the time the service reports it has started.
                while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("service started Survey Service")) { }
                Assert.NotNull(line);
                Assert.True(Directory.Exists(Path.Combine(zoneMap, "domains", "keysurvey2.com", "sage")));
                Assert.True(Directory.Exists(Path.Combine(zoneMap, "escdomains", "keysurvey2.com", "sage")));
                // The rest of the output is drained so the process can exit.
                process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
            }
            // Shutdown removes the domain's key itself, not only its children.
            Assert.False(Directory.Exists(Path.Combine(zoneMap, "domains", "keysurvey2.com")));
            Assert.False(Directory.Exists(Path.Combine(zoneMap, "escdomains", "keysurvey2.com")));
        }

        [Fact]
        public void RegistersTheApplicationOnceAndKeepsItsSurveyInTheUsersFile()
        {
            // The second registration is refused, not duplicated.
            var lines = Run("SurveyRegisterApplication", "SurveyRegisterApplication", "SurveyRegister", "--wait=1000");
            DesktopHostTests.InOrder(lines, "survey application registered: Accounts for user MANAGER", "survey RegisterApplication refused: Application already registered.");
            string store = File.ReadAllText(Store("MANAGER"));
            Assert.Contains("<Application>Accounts</Application>", store);
            Assert.Contains("<RunsBeforePrompt>0</RunsBeforePrompt>", store);   // the server's parameters, saved

            // The store lasts between runs. Unregistering removes the application from the user's
            // file.
            lines = Run("SurveyRegisterApplication", "SurveyGet", "SurveyUnregister");
            DesktopHostTests.InOrder(lines, "survey Normal: enabled=True due=True deferred=False runs=0 completed=0 parameters=7/60/0/10", "survey Normal: not registered");
            Assert.DoesNotContain("<Application>Accounts</Application>", File.ReadAllText(Store("MANAGER")));
        }

        [Fact]
        public void AnsweringNoDisablesTheSurveyUntilTheUserOptsBackIn()
        {
            // Answering No disables the survey. The OptBack command it registers turns it back on.
            var lines = Run("SurveyRegisterApplication", "SurveyRegister", "--wait=1000", "SurveyPrompt", "--show", "--click=oNoRadio", "--click=OK",
                "SurveyGet", "OptBack", "SurveyGet");
            DesktopHostTests.InOrder(lines, "dialog Customer survey: tabs ", "command registered OptBack",
                "survey Normal: enabled=False due=False deferred=False runs=0 completed=0 parameters=7/60/0/10",
                "survey Normal: enabled=True due=True deferred=False runs=0 completed=0 parameters=7/60/0/10");
        }

        [Fact]
        public void AnsweringYesOpensTheSurveyWindowAtTheServersUrl()
        {
            // The wait gives the survey window time to load the server's address.
            var lines = Run("SurveyRegisterApplication", "SurveyRegister", "--wait=1000", "SurveyPrompt", "--click=oYesRadio", "--click=OK",
                "--wait=1500", "--show=oAddressLabel", "SurveyGet");
            DesktopHostTests.InOrder(lines, "window title Accounts customer survey", "dialog Accounts customer survey: oAddressLabel = " + Url,
                "survey Normal: enabled=True due=False deferred=False runs=0 completed=0 parameters=7/60/0/10");
            Assert.Contains(_requests, r => r.StartsWith("  DesktopApps: 1=Accounts; 2=Example"));
        }

        [Fact]
        public void PromptsAfterTheDesktopLoadsOnlyOnceTheApplicationHasExited()
        {
            // The first desktop-loaded notice comes while the application runs and shows no
            // dialog. After it exits, the notice prompts, and deferring leaves the survey not due.
            var lines = Run("SurveyRegisterApplication", "SurveyRegister", "--wait=1000", "__DALRONO_DesktopLoaded", "--wait=1000", "--show",
                "--exit=Accounts", "__DALRONO_DesktopLoaded", "--wait=1500", "--show", "--click=oDeferRadio", "--click=OK", "SurveyGet");
            DesktopHostTests.InOrder(lines, "dialog: none open", "dialog Customer survey: tabs ",
                "survey Normal: enabled=True due=False deferred=True runs=0 completed=0 parameters=7/60/0/10");
            Assert.Contains(_requests, r => r.StartsWith("Alive Accounts/Professional/27.0/Normal attempt 1: true"));
        }

        [Fact]
        public void SilentSurveyReportsSentOrFailedWhenTheServerIsDown()
        {
            var lines = Run("SurveyRegisterApplication", "SurveyRegisterSilent", "SurveyLaunchSilent", "--wait=2000");
            Assert.Contains("survey sent", lines);
            Assert.Contains(_requests, r => r.StartsWith("GetSurveyURL Accounts/Professional/27.0/Silent attempt 1: http://127.0.0.1/usage"));
            Assert.Contains(_requests, r => r.StartsWith("  Environment: OperatingSystem=") && r.Contains("; Locale=en-GB"));

            // With the server stopped, the silent survey fails and never reports sent.
            _server.Stop();
            lines = Run("SurveyRegisterApplication", "SurveyLaunchSilent", "--wait=2000");
            Assert.Contains("survey failed", lines);
            Assert.DoesNotContain("survey sent", lines);
        }

        [Fact]
        public void ChangingUserSwitchesToTheNewUsersStore()
        {
            // Switching user registers the survey in the new user's file and leaves the old user's
            // file in place.
            var lines = Run("SurveyRegisterApplication", "SurveyRegister", "--wait=1000", "--user=ALICE", "--wait=1000", "SurveyGet");
            DesktopHostTests.InOrder(lines, "user ALICE", "survey Normal: enabled=True due=True deferred=False runs=0 completed=0 parameters=7/60/0/10");
            Assert.Contains("<Application>Accounts</Application>", File.ReadAllText(Store("ALICE")));
            Assert.True(File.Exists(Store("MANAGER")));
        }

        [Fact]
        public void SurveyIsDueByRunsOrDaysFirstThenByDaysOrDeferral()
        {
            // 1 run is fewer than 3 and started today is under 10 days, so not due. 3 runs makes
            // it due. 0 runs but started 11 days ago is over 10, so due.
            Survey survey = new Survey("Accounts", "Professional", "27.0", SurveyType.Normal) { AppInitDate = DateTime.Now, RunsBeforePrompt = 3, DaysBeforeFirstPrompt = 10 };
            survey.AppRunCount = 1;
            Assert.False(survey.IsDue);
            survey.AppRunCount = 3;
            Assert.True(survey.IsDue);
            survey.AppRunCount = 0;
            survey.AppInitDate = DateTime.Now.AddDays(-11);
            Assert.True(survey.IsDue);

            survey.DaysBeforePrompt = 60;
            // The last prompt 59 days ago is under 60, so not due. At 61 days it is due.
            survey.AppInitDate = DateTime.Now.AddDays(-200);   // the later of first run and last prompt counts
            survey.LastRunDate = DateTime.Now.AddDays(-59);
            Assert.False(survey.IsDue);
            survey.LastRunDate = DateTime.Now.AddDays(-61);
            Assert.True(survey.IsDue);

            // After Defer, the survey is due DeferDays after the last run: 6 days ago is not due.
            // A disabled survey is never due.
            survey.DeferDays = 7;
            survey.Defer();
            Assert.True(survey.IsDue);            // deferred: 7 days after the last run, long past
            survey.LastRunDate = DateTime.Now.AddDays(-6);
            Assert.False(survey.IsDue);
            survey.Enabled = false;
            survey.LastRunDate = DateTime.Now.AddDays(-100);
            Assert.False(survey.IsDue);
        }
    }
}
