using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests.AdminProgram
{
    /// <summary>
    /// Drives the admin program's stand-in (stubs/BackupManager) as a user would: command lines in, its output back.
    /// Lines are fed one by one, so a test can act on the data service between two of them.
    /// </summary>
    public sealed class AdminConsole : TextReader
    {
        readonly BlockingCollection<string> _lines = new BlockingCollection<string>();
        readonly Output _out = new Output();
        readonly Task _run;

        public AdminConsole() { _run = Task.Run(() => BackupManager.Program.Run(this, _out)); }

        /// <summary>Runs the lines to the end of the input and returns everything printed.</summary>
        public static string Run(params string[] lines)
        {
            var c = new AdminConsole();
            foreach (var line in lines) c._lines.Add(line);
            return c.End();
        }

        public override string ReadLine() => _lines.TryTake(out var line, Timeout.Infinite) ? line : null;

        /// <summary>Sends a line and waits until the output holds the text expected.</summary>
        public void Send(string line, string expected)
        {
            _lines.Add(line);
            WaitFor(expected);
        }

        public void WaitFor(string expected)
        {
            for (int i = 0; i < 300 && !_out.Text.Contains(expected); i++) Thread.Sleep(50);
            Assert.Contains(expected, _out.Text);
        }

        public string End()
        {
            _lines.CompleteAdding();
            Assert.True(_run.Wait(60000));
            return _out.Text;
        }

        sealed class Output : TextWriter
        {
            readonly StringBuilder _text = new StringBuilder();
            public override Encoding Encoding => Encoding.UTF8;
            public override void Write(char value) { lock (_text) _text.Append(value); }
            public override void Write(string value) { lock (_text) _text.Append(value); }
            public override void Write(char[] buffer, int index, int count) { lock (_text) _text.Append(buffer, index, count); }
            public string Text { get { lock (_text) return _text.ToString().Replace("\r\n", "\n"); } }
        }
    }
}
