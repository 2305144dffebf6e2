using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.Transfer;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using Xunit;

namespace Enterprise.Tests.Installation
{
    // 035's transfer controller over the BITS stand-in, downloading tickets' files from a local server.
    // The stand-in keeps one job list per process, so these tests run one at a time.
    [Collection("BITS jobs")]
    public class TransferTests : IDisposable
    {
        /// <summary>
        /// Upper bound in milliseconds for every event wait and poll loop in these tests. A stuck
        /// transfer fails the test instead of hanging it.
        /// </summary>
        private const int Wait = 30000;
        /// <summary>
        /// Each test instance gets its own GUID-named root. Files left by one test then never show
        /// up in another test's Directory.GetFiles checks, and Dispose removes the whole tree.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "transfer-" + Guid.NewGuid().ToString("N"));
        private readonly LocalFileServer _server = new LocalFileServer();
        private readonly BITSTransferController _controller = new BITSTransferController();
        private readonly List<Guid> _created = new List<Guid>();

        public TransferTests()
        {
            // Both repositories must exist, as absolute paths, before the first transfer is
            // created.
            _controller.TransferRepository = Directory.CreateDirectory(Path.Combine(_root, "transfer")).FullName;
            _controller.CompletedRepository = Directory.CreateDirectory(Path.Combine(_root, "completed")).FullName;
        }

        public void Dispose()
        {
            // Open transfers are cancelled before the server stops and the root is deleted. Ids
            // that were completed or already cancelled are skipped, because CanCancelTransfer is
            // false for them.
            foreach (Guid id in _created)
            {
                if (_controller.CanCancelTransfer(id)) _controller.CancelTransfer(id);
            }
            _server.Dispose();
            Directory.Delete(_root, true);
        }

        private byte[] Serve(string name, int size)
        {
            byte[] data = new byte[size];
            // Seeding with the size makes the served bytes the same on every run for a given size.
            new Random(size).NextBytes(data);
            lock (_server.Files) _server.Files[name] = data;
            return data;
        }

        private Guid Create(string url, string filename)
        {
            Guid id = _controller.CreateTransfer(new SoftwareUpdateTicket { URI = url, Filename = filename, FriendlyName = "Update " + filename });
            // Every id is recorded here first, so Dispose can cancel it even when an assertion
            // fails part way through.
            _created.Add(id);
            return id;
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls every 20 ms and fails with "timed out" once Wait ms have passed.
            DateTime end = DateTime.Now.AddMilliseconds(Wait);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void ATicketsFileIsDownloadedReportedAndMovedToTheCompletedFolder()
        {
            byte[] data = Serve("pkg.bin", 300000);
            List<ITransferStatistics> progress = new List<ITransferStatistics>();
            ManualResetEventSlim completed = new ManualResetEventSlim();
            ITransferStatistics done = null;
            // Progress is raised off the test thread, so the list is locked both here and when it
            // is read.
            _controller.TransferProgress += (s, e) => { lock (progress) progress.Add(e.TransferStatistics); };
            // done is assigned before Set, so it holds the completion statistics once Wait returns
            // true.
            _controller.TransferCompleted += (s, e) => { done = e.TransferStatistics; completed.Set(); };

            Guid id = Create(_server.BaseUrl + "pkg.bin", "pkg.bin");
            Assert.Contains(id, _controller.Transfers);
            Assert.True(completed.Wait(Wait));

            Assert.Equal(id, done.TransferID);
            Assert.Equal(TransferState.Transferred, done.TransferState);
            Assert.Equal(300000m, done.BytesTransferred);
            Assert.Equal(0m, done.BytesRemaining);
            Assert.Equal("Update pkg.bin", done.FriendlyName);
            lock (progress)
            {
                Assert.Contains(progress, p => p.TransferState == TransferState.Transferring);
                Assert.DoesNotContain(progress, p => double.IsNaN(p.TimeTotal) || double.IsNaN(p.TimeRemaining));
            }
            // Until Complete the file is kept under a temporary name.
            Assert.False(File.Exists(Path.Combine(_controller.TransferRepository, "pkg.bin")));
            // A transfer in the Transferred state can be completed; only CompleteTransfer moves
            // the file to CompletedRepository.
            Assert.True(_controller.CanCompleteTransfer(id));
            ITransferStatistics stats = _controller.GetAllTransferStatistics().Single(t => t.TransferID == id);
            Assert.Equal(300000m, stats.BytesTotal);
            Assert.Equal(0u, stats.ErrorCode);

            _controller.CompleteTransfer(id);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(_controller.CompletedRepository, "pkg.bin")));
            // After completion the transfer folder is empty, with no temporary file left behind.
            Assert.Empty(Directory.GetFiles(_controller.TransferRepository));
            Assert.DoesNotContain(id, _controller.Transfers);
            // A completed transfer is dropped: its statistics come back null.
            Assert.Null(_controller.GetTransferStatistics(id));
        }

        [Fact]
        public void SuspendResumeAndCancelFollowTheCanRules()
        {
            byte[] data = Serve("slow.bin", 600000);
            // 25 ms per chunk slows the 600000-byte download enough that it can be caught mid-way.
            _server.DelayPerChunkMs = 25;
            ManualResetEventSlim completed = new ManualResetEventSlim();
            _controller.TransferCompleted += (s, e) => completed.Set();

            Guid id = Create(_server.BaseUrl + "slow.bin", "slow.bin");
            // Waits until the job is running and has some bytes, so the suspend lands during the
            // download rather than after it.
            WaitFor(() => _controller.HasResumedTransfer(id) && _controller.GetTransferStatistics(id).BytesTransferred > 0);
            Assert.True(_controller.CanSuspendTransfer(id));
            Assert.False(_controller.CanResumeTransfer(id));
            Assert.False(_controller.CanCompleteTransfer(id));
            // Completing a transfer still under way does nothing.
            _controller.CompleteTransfer(id);
            Assert.False(File.Exists(Path.Combine(_controller.CompletedRepository, "slow.bin")));

            _controller.SuspendTransfer(id);
            ITransferStatistics suspended = _controller.GetTransferStatistics(id);
            Assert.Equal(TransferState.Suspended, suspended.TransferState);
            Assert.True(suspended.BytesTransferred < 600000m);
            Assert.False(_controller.CanSuspendTransfer(id));
            Assert.True(_controller.CanResumeTransfer(id));
            Assert.True(_controller.CanCancelTransfer(id));

            // The delay is removed so the resumed download finishes well inside Wait.
            _server.DelayPerChunkMs = 0;
            _controller.ResumeTransfer(id);
            Assert.True(completed.Wait(Wait));
            // A Range header other than "bytes=0-" shows the resume continued from the bytes it
            // already had, not from the start.
            lock (_server.RangeRequests) Assert.Contains(_server.RangeRequests, r => r != "bytes=0-");
            _controller.CompleteTransfer(id);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(_controller.CompletedRepository, "slow.bin")));

            // A cancelled transfer is gone, with what it had downloaded.
            _server.DelayPerChunkMs = 25;
            Guid other = Create(_server.BaseUrl + "slow.bin", "other.bin");
            WaitFor(() => _controller.HasResumedTransfer(other));
            _controller.CancelTransfer(other);
            Assert.DoesNotContain(other, _controller.Transfers);
            Assert.False(_controller.CanCancelTransfer(other));
            // The cancelled job's partial file is removed; slow.bin already left this folder on
            // completion.
            Assert.Empty(Directory.GetFiles(_controller.TransferRepository));
        }

        [Fact]
        public void AMissingFileGivesTheNotFoundCodeAndAStoppedServerTheDisconnectedOne()
        {
            List<ITransferStatistics> errors = new List<ITransferStatistics>();
            _controller.TransferError += (s, e) => { lock (errors) errors.Add(e.TransferStatistics); };

            Guid missing = Create(_server.BaseUrl + "missing.bin", "missing.bin");
            WaitFor(() => { lock (errors) return errors.Count == 1; });
            // The test expects this exact code for a file the server does not have, with a
            // non-empty description.
            Assert.Equal(0x80190194u, errors[0].ErrorCode);
            Assert.Equal(TransferState.Errors, errors[0].TransferState);
            Assert.NotEmpty(errors[0].ErrorDescription);
            // In the Errors state a transfer can be deleted but not resumed; TransientError below
            // allows the reverse.
            Assert.True(_controller.CanDeleteTransfer(missing));
            Assert.False(_controller.CanResumeTransfer(missing));

            // The URL is read while the server is still up; the server is stopped before the job
            // starts, so the job cannot connect.
            string url = _server.BaseUrl + "pkg.bin";
            _server.Dispose();
            Guid stopped = Create(url, "pkg.bin");
            WaitFor(() => { lock (errors) return errors.Count == 2; });
            Assert.Equal(stopped, errors[1].TransferID);
            Assert.Equal(0x80200010u, errors[1].ErrorCode);
            Assert.Equal(TransferState.TransientError, errors[1].TransferState);
            Assert.True(_controller.CanResumeTransfer(stopped));
            Assert.False(_controller.CanDeleteTransfer(stopped));
        }

        [Fact]
        public void TheTransfersFormListsTheTransfers()
        {
            Serve("pkg.bin", 50000);
            ManualResetEventSlim completed = new ManualResetEventSlim();
            _controller.TransferCompleted += (s, e) => completed.Set();
            Guid id = Create(_server.BaseUrl + "pkg.bin", "pkg.bin");
            Assert.True(completed.Wait(Wait));

            // The form reads transfers from Controller; a 50 ms PollInterval lets the list fill
            // within the loop below.
            using (TransfersForm form = new TransfersForm { Controller = _controller, PollInterval = 50 })
            {
                form.Show();
                ListView list = Find<ListView>(form);
                DateTime end = DateTime.Now.AddMilliseconds(Wait);
                // DoEvents pumps the form's messages on this thread so its polling runs. The loop
                // stops at the first item or after Wait ms.
                while (list.Items.Count == 0 && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                // Each item's Tag holds its transfer id.
                ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => (Guid)i.Tag == id);
                Assert.Equal("Update pkg.bin", item.SubItems[0].Text);
                Assert.Equal("Transferred", item.SubItems[1].Text);
                Assert.Equal("50000", item.SubItems[2].Text);
                Assert.EndsWith("/sec", item.SubItems[3].Text);

                item.Selected = true;
                // Lets the selection change reach the toolbar before its buttons are checked.
                Application.DoEvents();
                ToolStrip strip = Find<ToolStrip>(form);
                Assert.True(strip.Items.Cast<ToolStripItem>().Single(b => b.Text == "Complete").Enabled);
                Assert.False(strip.Items.Cast<ToolStripItem>().Single(b => b.Text == "Suspend").Enabled);
                form.Close();
            }
        }

        [Fact]
        public void SizesAndTimesAreFormattedAsTheShellFormatsThem()
        {
            Assert.Equal("532 bytes", StringHelper.FormatByteSize(532));
            // 1536 / 1024 = 1.5 gives "1.50 KB". 16000000 / 1048576 ≈ 15.26 gives "15.2 MB", so
            // the figure is cut to three digits, not rounded.
            Assert.Equal("1.50 KB", StringHelper.FormatByteSize(1536));
            Assert.Equal("15.2 MB", StringHelper.FormatByteSize(16000000));
            // 3725 s = 1 hr 2 min 5 sec, with a leading space. The fraction of 34.2 is dropped.
            Assert.Equal(" 1 hr 2 min 5 sec", StringHelper.FormatTimeInterval(3725));
            Assert.Equal(" 34 sec", StringHelper.FormatTimeInterval(34.2));
        }

        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                // Depth first: a matching child wins; otherwise that child's subtree is searched
                // before its next sibling. Returns null when nothing matches.
                T found = child as T ?? Find<T>(child);
                if (found != null) return found;
            }
            return null;
        }
    }
}
