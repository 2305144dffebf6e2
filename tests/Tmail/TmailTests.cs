using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Sage.Data.Tmail;
using Sage.Interop;
using Sage.Tmail.SysTray;
using TmailRes;
using Xunit;

namespace Enterprise.Tests.Tmail
{
    // 013 the Transaction Email tray helper, 026 its data layer, 042 its stylesheets, 028 its Outlook interop.
    public class TmailTests
    {

        // An accounts data folder with its TMail folder.
        static string DataFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tmail-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "TMail"));
            return dir;
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void TrayCountsAndAnnouncesANewOutboundFile()
        {
            string data = DataFolder();
            frmSysTray form = null;
            var ready = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                form = new frmSysTray(data);
                // Load fires once the window handle exists, so Invoke from the test thread is
                // possible after this signal.
                form.Load += (s, e) => ready.Set();
                Application.Run(form);
            });
            // Windows Forms needs a single-threaded apartment for its message loop, so the form
            // gets its own STA thread.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            try
            {
                Assert.True(ready.WaitOne(20000));
                NotifyIcon icon = Field<NotifyIcon>(form, "nfiOutboundFileNotify");
                Assert.True(File.Exists(Path.Combine(data, "TMail", "TMAIL.INI")));
                // Control properties are read through Invoke, on the thread that owns the form.
                Assert.Equal("Waiting for new messages", (string)form.Invoke((Func<string>)(() => icon.Text)));

                File.WriteAllText(Path.Combine(data, "TMail", "INV0041.XML"), "<Transaction/>");
                string text = null;
                // The file is picked up asynchronously, so the tooltip is polled for up to 100 ×
                // 100 ms = 10 s.
                for (int i = 0; i < 100 && text != "1 outbound message(s) waiting."; i++)
                {
                    Thread.Sleep(100);
                    text = (string)form.Invoke((Func<string>)(() => icon.Text));
                }
                Assert.Equal("1 outbound message(s) waiting.", text);
                Assert.True((bool)form.Invoke((Func<bool>)(() => icon.Visible && icon.BalloonTipText == text)));
            }
            finally
            {
                // Invoke needs a window handle, so a form that never loaded is not closed this
                // way.
                if (form != null && form.IsHandleCreated)
                    form.Invoke((MethodInvoker)form.Close);
                // Closing the form ends Application.Run, and with it the thread. The wait is
                // bounded so a stuck form cannot hang the test run.
                ui.Join(10000);
                Directory.Delete(data, true);
            }
        }

        // The tray helper started by hand: its trace names the fault, then the message box waits.
        static string StartTray(string arguments, string expected)
        {
            // The path is quoted so it stays one argument even if it contains spaces.
            var start = new ProcessStartInfo("mono", "'" + Path.Combine(Repo.Root, "013_SageTmailSysTray/bin/Debug/net48/Sage.Tmail.SysTray.exe") + "' " + arguments)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // This sends Trace output to standard output, where the redirected stream collects it.
            start.EnvironmentVariables["MONO_TRACE_LISTENER"] = "Console.Out";
            var output = new StringBuilder();
            using (var process = Process.Start(start))
            {
                // Output lines arrive on another thread, so every append takes the same lock.
                process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                // This waits up to 200 × 100 ms = 20 s for the expected text or for the process to
                // end.
                for (int i = 0; i < 200 && !output.ToString().Contains(expected) && !process.HasExited; i++)
                    Thread.Sleep(100);
                // A process still running is taken as blocked on its message box. One that exited
                // never showed it.
                bool waiting = !process.HasExited;
                if (waiting)
                    process.Kill();
                // The process is waited on after Kill, so it has ended before the collected output
                // is returned.
                process.WaitForExit();
                Assert.True(waiting, "the program ended instead of showing its message");
                lock (output) return output.ToString();
            }
        }

        [Fact]
        public void TrayRefusesToStartWithoutAnExistingDataFolder()
        {
            Assert.Contains("[Verbose]  can only be run from within Sage Accounts.", StartTray("", " can only be run"));
            string missing = Path.Combine(Path.GetTempPath(), "tmail-missing-" + Guid.NewGuid().ToString("N"));
            // The /D: switch and its path are quoted together as one argument.
            Assert.Contains("[Verbose] Invalid Accounts location. The directory does not exist.", StartTray("'/D:" + missing + "'", "Invalid Accounts"));
        }

        [Fact]
        public void SettingsAreWrittenToTheIniFileAndReadBack()
        {
            string data = DataFolder();
            try
            {
                string ini = Path.Combine(data, "TMail", "TMAIL.INI");
                var config = new ConfigurationSettings(ini);
                // A fresh INI file gives these defaults.
                Assert.Equal(5, config.InboxPollDelay);
                Assert.Equal(ConfigurationSettings.HTMLView.HtmlStandard, config.HTMLFormat);
                config.MAPIProfile = "Accounts";
                config.MAPIPassword = "s3cret";
                config.HTMLFormat = ConfigurationSettings.HTMLView.htmlBothProductCodes;
                config.InboxPollDelay = 15;
                config.VATMapping = "SZE";
                config.SetTaxRate(1, "L");
                config.SetTaxRate(2, "X");

                string text = File.ReadAllText(ini);
                Assert.Contains("[MAPI]", text);
                Assert.Contains("MAPIProfile=Accounts", text);
                Assert.Contains("HTMLFormat=BothProducts", text);
                // The password is stored in the file, but never as clear text.
                Assert.DoesNotContain("s3cret", text);

                var again = new ConfigurationSettings(ini);
                Assert.Equal("Accounts", again.MAPIProfile);
                Assert.Equal("s3cret", again.MAPIPassword);
                Assert.Equal(ConfigurationSettings.HTMLView.htmlBothProductCodes, again.HTMLFormat);
                Assert.Equal(15, again.InboxPollDelay);
                // SetTaxRate(1, "L") replaces the second character of "SZE". The "X" given for
                // rate 2 does not show up in the mapping read back.
                Assert.Equal("SLE", again.VATMapping);
                Assert.Equal(1, again.GetTaxRate("L"));
                Assert.Equal(data, again.SageDataPath);
                // ApplicationDataPath ends with a separator.
                Assert.Equal(Path.Combine(data, "TMail") + "/", again.ApplicationDataPath);
            }
            finally
            {
                Directory.Delete(data, true);
            }
        }

        static void Sqlite(string database, string sql)
        {
            var start = new ProcessStartInfo("sqlite3", "'" + database + "'") { UseShellExecute = false, RedirectStandardInput = true };
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(sql);
                // Closing standard input ends sqlite3's script, so it can exit. Without this,
                // WaitForExit would block.
                process.StandardInput.Close();
                process.WaitForExit();
                // A failing script fails the test here instead of leaving a half-built database.
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void RecordNumbersComeFromTheTmailDatabase()
        {
            string data = DataFolder();
            try
            {
                var config = new ConfigurationSettings(Path.Combine(data, "TMail", "TMAIL.INI"));
                // The schema script runs first, then the rows the counts are checked against.
                Sqlite(Path.Combine(data, "TMail", "TMail.mdb"), File.ReadAllText(Path.Combine(Repo.Root, "026_SageDataTmail/TMail.sql"))
                    + "INSERT INTO Message VALUES (7); INSERT INTO Message VALUES (41); INSERT INTO SuppProdMapping VALUES (12); INSERT INTO MsgType VALUES (3);");
                string connection = TmailConstants.ConnectionStringNoDb + config.DatabasePath;

                // 41 is both the highest and the latest Message ID inserted, ahead of 7.
                Assert.Equal(41, new MessageTableAdapterExtender(connection).GetLastRecordId());
                Assert.Equal(12, new SupplierProdMappingTableAdapterExtender(connection).GetLastRecordId());
                Assert.Equal(3, new MsgTypeTableAdapterExtender(connection).GetLastRecordId());
                // An empty table and a database without the table both give -1.
                Assert.Equal(-1, new StatusTableAdapterExtender(connection).GetLastRecordId());
                File.Delete(Path.Combine(data, "TMail", "TMail.mdb"));
                Assert.Equal(-1, new MessageTableAdapterExtender(connection).GetLastRecordId());
            }
            finally
            {
                Directory.Delete(data, true);
            }
        }

        const string Invoice = "<Transaction Type=\"Invoice\"><Reference>INV0041</Reference><Date>2026-12-14</Date><OrderNumber>PO-7</OrderNumber>"
            + "<Supplier><Name>Stationery Ltd</Name><Email>sales@stationery.example</Email></Supplier>"
            + "<Customer><AccountRef>ABS001</AccountRef><Name>Able &amp; Co</Name><Email>buy@able.example</Email></Customer>"
            + "<Lines><Line><ProductCode>PAPER-A4</ProductCode><CustomerProductCode>P4</CustomerProductCode><Description>A4 paper</Description>"
            + "<Quantity>10</Quantity><UnitPrice>4.50</UnitPrice><NetAmount>45.00</NetAmount><TaxCode>S</TaxCode><TaxAmount>9.00</TaxAmount></Line></Lines>"
            + "<NetTotal>45.00</NetTotal><TaxTotal>9.00</TaxTotal><GrossTotal>54.00</GrossTotal></Transaction>";

        // The XML helper takes UTF-16 bytes with their byte-order mark, as the files are read.
        static string Transform(string xml, ResourceAcessor.eXSLTransformType type)
        {
            byte[] bytes = Encoding.Unicode.GetPreamble();
            Array.Resize(ref bytes, bytes.Length + Encoding.Unicode.GetByteCount(xml));
            // Encoding.Unicode's preamble is two bytes, so the text is written at offset 2,
            // straight after it. For "<a/>", that is 2 + 8 = 10 bytes.
            Encoding.Unicode.GetBytes(xml, 0, xml.Length, bytes, 2);
            return new XML(bytes).Transform(ResourceAcessor.XSLTransform(type));
        }

        [Fact]
        public void TransactionsAreTransformedWithTheStylesheets()
        {
            string hermes = Transform(Invoice, ResourceAcessor.eXSLTransformType.L50ToHermes);
            Assert.Contains("<Message Type=\"Invoice\" Reference=\"INV0041\" Date=\"2026-12-14\" OrderNumber=\"PO-7\">", hermes);
            string basda = Transform(hermes, ResourceAcessor.eXSLTransformType.HermesToBasdaInvoice);
            Assert.Contains("<SuppliersInvoiceNumber>INV0041</SuppliersInvoiceNumber>", basda);
            Assert.Contains("<BuyersProductCode>P4</BuyersProductCode>", basda);
            Assert.Contains("<GrossPaymentTotal>54.00</GrossPaymentTotal>", basda);
            // Back from the partner's document to the same message.
            Assert.Equal(hermes, Transform(basda, ResourceAcessor.eXSLTransformType.BasdaToHermes));

            // Whitespace between tags is removed so the checks do not depend on the stylesheet's
            // indentation.
            string view = System.Text.RegularExpressions.Regex.Replace(Transform(Invoice, ResourceAcessor.eXSLTransformType.L50ViewBothProd), @">\s+<", "><");
            Assert.Contains("<th>Product code</th><th>Customer's code</th><th>Description</th>", view);
            Assert.Contains("<td>PAPER-A4</td><td>P4</td><td>A4 paper</td><td>10</td>", view);
            Assert.Contains("Able &amp; Co", Transform(basda, ResourceAcessor.eXSLTransformType.eBIS_invoice));
            // A stylesheet that does not fit the document gives no output, not an exception.
            Assert.Equal(string.Empty, new XML(new byte[] { 0xFF, 0xFE, (byte)'<', 0 }).Transform(ResourceAcessor.XSLTransform(ResourceAcessor.eXSLTransformType.L50View)));
        }

        [Fact]
        public void OutlookMessageIsSentWithItsRecipientsAndAttachment()
        {
            // An empty profile and password cannot connect, and the constructor throws.
            Assert.Throws<Exception>(() => new OutlookInterop(string.Empty, string.Empty));
            string file = Path.Combine(Path.GetTempPath(), "tmail-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, Invoice);
            // The GUID makes the subject unique, so the search below finds only this run's
            // message.
            string subject = "Invoice INV0041 " + Guid.NewGuid().ToString("N");
            try
            {
                using (var outlook = new OutlookInterop("Accounts", "s3cret"))
                {
                    Assert.True(outlook.IsConnected);
                    OutlookInterop.OutlookItem message = outlook.CreateItem();
                    message.To = "buy@able.example; accounts@able.example";
                    message.Subject = subject;
                    message.HTMLBody = "<html><body>Invoice attached</body></html>";
                    message.Attachments.Add(file, OutlookInterop.OlAttachmentType.olByValue, 1, "INV0041.xml");
                    message.InternalID = 41;
                    message.SenderEmailAddress = "accounts@seller.example";
                    Assert.Equal("buy@able.example; accounts@able.example", message.To);
                    message.Send();

                    Outlook.MailItem sent = null;
                    Outlook.Items outbox = Outlook.Store.Folders[4].Items;
                    // Outlook collections are indexed from 1 up to Count.
                    for (int i = 1; i <= outbox.Count; i++)
                        if (outbox[i].Subject == subject)
                            sent = outbox[i];
                    Assert.NotNull(sent);
                    Assert.Equal("buy@able.example; accounts@able.example", sent.To);
                    // The attachment keeps the source file's name, not the display name passed to
                    // Add.
                    Assert.Equal(Path.GetFileName(file), sent.Attachments.Item(1).FileName);
                    Assert.Equal(Invoice, Encoding.UTF8.GetString(sent.Attachments.Item(1).Contents));
                    // InternalID is stored on the message as the user property "SageTE".
                    Assert.Equal("41", sent.UserProperties["SageTE"].Value.ToString());
                    Assert.Equal("accounts@seller.example", sent.SenderEmailAddress);
                    // A message the store refuses (no recipient) is reported to the caller.
                    Assert.ThrowsAny<Exception>(() => outlook.CreateItem().Send());

                    // After send/receive, the sent message has moved into Sent Items.
                    outlook.SendReceive();
                    Assert.Equal("Sent Items", sent.Parent.Name);

                    // Sent Items opened by its ID: its items are the ones the interop reads
                    string sentItems = Outlook.Store.Folders[5].EntryID;
                    // Setting FolderID opens that folder, and ItemCount and Item(i) then read its
                    // items.
                    outlook.FolderID = sentItems;
                    Assert.Equal(sentItems, outlook.FolderID);
                    Assert.Contains(Enumerable.Range(1, outlook.ItemCount), i => outlook.Item(i).Subject == subject);
                    // an unknown ID: the store's failure reaches the caller, and the open folder stays
                    var failure = Assert.ThrowsAny<Exception>(() => outlook.FolderID = "00000000");
                    Assert.IsType<System.Runtime.InteropServices.COMException>(failure.InnerException);
                    Assert.Equal(sentItems, outlook.FolderID);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
