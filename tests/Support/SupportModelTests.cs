using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using CalbeTro.Platform.Support.Model;
using Xunit;

namespace Enterprise.Tests.Support
{
    // 018's saving and e-mailing of the page, and the schema fix-ups the page rests on (one class: the
    // e-mail tests share the temporary folder's outbox).
    public class SupportModelTests
    {
        /// <summary>
        /// The default data gives serial number 0123456789. The page is built once here because
        /// saving and e-mailing work on the built page.
        /// </summary>
        private static SupportModel Model(string applicationXml = null)
        {
            var data = new SupportServiceTests.AppData();
            if (applicationXml != null) data.Xml = applicationXml;
            var model = new SupportModel { ActiveApplicationName = "Payroll", ApplicationDataProvider = data };
            model.GetHTMLPage();
            return model;
        }

        [Fact]
        public void SavingAsXmlMasksTheUserAndDomainAndAsHtmlDropsStylesScriptsAndImages()
        {
            string folder = Path.Combine(Path.GetTempPath(), "support-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string error = null;
                // A model with no page throws rather than returning false.
                Assert.Throws<InvalidOperationException>(() => new SupportModel().SaveFile(Path.Combine(folder, "none.xml"), ref error));

                SupportModel model = Model();
                // An upper-case extension is still written as XML, which the namespace lookups
                // below show.
                Assert.True(model.SaveFile(Path.Combine(folder, "info.XML"), ref error));
                var doc = new XmlDocument();
                doc.Load(Path.Combine(folder, "info.XML"));
                var ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("s", SupportModel.SupportNamespaceUri);
                string user = doc.SelectSingleNode("//s:system-details/s:windows-user", ns).InnerXml;
                Assert.Equal(new string('*', (Environment.UserDomainName + "\\" + Environment.UserName).Length), user);
                Assert.Matches("^\\*+$", doc.SelectSingleNode("//s:system-details/s:domain-name", ns).InnerXml);
                // The serial number is not masked.
                Assert.Equal("0123456789", doc.SelectSingleNode("//s:licence-information/s:serial-number", ns).InnerText);

                // An existing read-only file is still overwritten, and the save reports success.
                File.WriteAllText(Path.Combine(folder, "info.html"), "old");
                File.SetAttributes(Path.Combine(folder, "info.html"), FileAttributes.ReadOnly);
                Assert.True(model.SaveFile(Path.Combine(folder, "info.html"), ref error));
                string html = File.ReadAllText(Path.Combine(folder, "info.html"));
                Assert.Contains("Contact Us", html);
                Assert.DoesNotContain("<style", html);
                Assert.DoesNotContain("<script", html);
                Assert.DoesNotContain("<img", html);
                // The user name never appears as an element's text.
                Assert.DoesNotContain(Environment.UserName + "<", html);

                // A folder path cannot be written. The save returns false and puts its message in
                // `error`.
                Assert.False(model.SaveFile(folder, ref error));
                Assert.Contains("locked by another process", error);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The mail client writes its messages here. Both e-mail tests use it, which is why they
        /// share one class: xUnit runs a class's tests one at a time.
        /// </summary>
        private static readonly string Outbox = Path.Combine(Path.GetTempPath(), "Sage support outbox");

        [Fact]
        public void EmailHandsBothMaskedFilesToTheMailClientAndRemovesThem()
        {
            bool existed = Directory.Exists(Outbox);
            // Files already present are excluded, so `Single` finds only this test's message.
            var before = existed ? Directory.GetFiles(Outbox) : new string[0];
            var result = Model().SendEmail();
            Assert.True(result.Success);
            string message = Directory.GetFiles(Outbox).Except(before).Single();
            try
            {
                string mime = File.ReadAllText(message);
                // The subject is a UTF-8, base64 encoded word. Decoded, it is the serial number,
                // then a comma and the company name.
                string subject = Regex.Match(mime, @"Subject: =\?utf-8\?B\?(.*)\?=").Groups[1].Value;
                Assert.Equal("0123456789,Acme Ltd - Sage 50 System Information", Encoding.UTF8.GetString(Convert.FromBase64String(subject)));
                var names = Regex.Matches(mime, "filename=\"(.*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                Assert.Equal(2, names.Count);
                Assert.StartsWith("HTML Version-", names[0]);
                Assert.StartsWith("XML Version-", names[1]);
                // The temporary attachment files are gone once the mail client has them.
                Assert.All(names, n => Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), n))));
                // Each body runs up to the next line starting with the boundary's dashes. This
                // depends on base64 never containing '-'.
                var parts = Regex.Matches(mime, "filename=\".*\"\r\n\r\n([^-]*)\r\n").Cast<Match>()
                    .Select(m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value))).ToList();
                // The e-mailed HTML leaves out the contact section and header, and the XML leaves
                // out contact-info.
                Assert.DoesNotContain("Contact Us", parts[0]);
                Assert.DoesNotContain("id=\"header\"", parts[0]);
                Assert.DoesNotContain("contact-info", parts[1]);
                Assert.DoesNotContain(Environment.UserName + "<", parts[1]);
            }
            finally
            {
                File.Delete(message);
                if (!existed) Directory.Delete(Outbox);
            }
        }

        [Fact]
        public void AFailedEmailLeavesTheHtmlInTheTempFolderAndSaysWhere()
        {
            // Any existing outbox is moved aside and a file takes its name, so the mail client
            // cannot write and sending fails.
            string aside = Directory.Exists(Outbox) ? Outbox + "-" + Guid.NewGuid().ToString("N") : null;
            if (aside != null) Directory.Move(Outbox, aside);
            File.WriteAllText(Outbox, "not a folder");
            try
            {
                var result = Model().SendEmail();
                Assert.False(result.Success);
                // The temporary path ends in '/', but DirectoryName does not.
                Assert.Equal(Path.GetTempPath().TrimEnd('/'), result.File.DirectoryName);
                Assert.StartsWith("Sage_support_", result.File.Name);
                string html = File.ReadAllText(result.File.FullName);
                // The file is deleted right after reading, before any assert can fail.
                File.Delete(result.File.FullName);
                Assert.Contains("<h2>Payroll</h2>", html);
                Assert.DoesNotContain("<style", html);
            }
            finally
            {
                File.Delete(Outbox);
                if (aside != null) Directory.Move(aside, Outbox);
            }
        }

        [Fact]
        public void InvalidApplicationDataIsEmptiedAndAnElementWithABadNameIsDropped()
        {
            // A licence item with no name and a section whose name is blank. Neither value may
            // reach the page, but the well-named section must still be shown.
            var page = Model("<application-info><application-name>Payroll</application-name>" +
                "<licence-information><item>unnamed value</item></licence-information>" +
                "<section name=\" \"><item name=\"Kept\">in a nameless section</item></section>" +
                "<section name=\"Named\"><item name=\"Shown\">value</item></section></application-info>").GetHTMLPage();
            Assert.DoesNotContain("unnamed value", page.Html);
            Assert.DoesNotContain("in a nameless section", page.Html);
            Assert.Contains("<h2>Named</h2>", page.Html);
        }
    }
}
