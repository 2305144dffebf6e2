using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests.Broker
{
    // 006: the AccountsHost broker verb calls BrokerClient, whose fixed https host is pointed at the broker
    // stand-in by stubs/BrokerService/run (private mount and network namespace; needs root, as in CI).
    public class BrokerTests
    {
        static readonly string Host = Path.Combine(Repo.Root, "stubs/AccountsHost/bin/Debug/net48/AccountsHost.exe");

        // Runs the broker verb once per (serial, key, account number) inside one run of the stand-in script.
        static string Run(string options, params string[] calls)
        {
            // Each call runs as its own mono command joined by "; ", so bash keeps going after a
            // failed call and the exit status is that of the last call only. Only the host path is
            // quoted, so each call splits into serial, key and account number arguments.
            string command = string.Join("; ", Array.ConvertAll(calls, c => "mono '" + Host + "' broker " + c));
            var start = new ProcessStartInfo(Path.Combine(Repo.Root, "stubs/BrokerService/run"), options + " bash -c \"" + command + "\"")
            {
                WorkingDirectory = Repo.Root,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var process = Process.Start(start))
            {
                // Stderr is read in the background while stdout is read here, so a child that
                // fills the stderr pipe cannot block both sides.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // The failure message carries both streams, so a nonzero exit shows what the
                // script printed.
                Assert.True(process.ExitCode == 0, output + error.Result);
                return output;
            }
        }

        [Fact]
        public void KnownSerialAndKeyReachTheServiceAndComeBackReceivedButNotVerified()
        {
            string output = Run("", "1234567890 ABCD-EFGH-IJKL OLD01");
            Assert.Contains("serial=1234567890 key=ABCD-EFGH-IJKL -> <BrokerResponse><AccountNumber>ACC00017", output);
            // The reply names ACC00017, yet accountNumber stays at the OLD01 passed in, because an
            // unverified reply is not applied.
            Assert.Contains("responseReceived=True signatureVerified=False accountNumber=OLD01 block=False", output);
        }

        [Fact]
        public void UnsignedAndTwiceSignedRepliesAreRejectedAlike()
        {
            string output = Run("", "2222222222 BLCK-BLCK-BLCK OLD02", "3333333333 TWIC-ESIG-NEDX OLD03");
            Assert.Contains("responseReceived=True signatureVerified=False accountNumber=OLD02 block=False", output);
            Assert.Contains("responseReceived=True signatureVerified=False accountNumber=OLD03 block=False", output);
        }

        [Fact]
        public void WithTheServiceStoppedNothingIsReceived()
        {
            string output = Run("--stopped", "1234567890 ABCD-EFGH-IJKL OLD01");
            // With --stopped the reply text must not appear at all.
            Assert.DoesNotContain("broker stand-in", output);
            Assert.Contains("responseReceived=False signatureVerified=False accountNumber=OLD01 block=False", output);
        }
    }
}
