/*
 * Builds a support-information XML document from a core data provider and an optional application
 * data provider, and renders it into a schema-validated HTML page. From that page it exports
 * copies either by saving to disk or by attaching them to a mail-client popup. GetHTMLPage must
 * run first, because it stores both the raw XML and the page, and PreparePages reuses them.
 * PreparePages masks user and domain names, can strip contact and header sections, and removes
 * style, script and img tags. Page templates get their image-root placeholder pointed at a local
 * resources folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using Microsoft.Win32;
using CalbeTro.Platform.Support.DataProvider;
using CalbeTro.Platform.Support.DataProvider.Interfaces;
using CalbeTro.Platform.Support.Model.Exceptions;
using CalbeTro.Platform.Support.Model.Interfaces;

namespace CalbeTro.Platform.Support.Model
{
	public class SupportModel : ISupportModel
	{
		
		private HtmlPage _htmlPage;
		private string _xml = string.Empty;
        private string _activeApplicationName = string.Empty;
        private IDataProvider _dataProvider;
        /// <summary>
        /// Fixed at construction and never null, because the constructor rejects null.
        /// </summary>
        private readonly ICoreDataProvider _coreDataProvider;
        private string _helpFilePath;
        /// <summary>
        /// Backing field for HelpFileId.
        /// </summary>
        private string _Id;

        
        public static readonly string SupportNamespaceUri = "http://www.sage.com/support/2011-01";
        public static readonly string SchemaInstanceNamespaceUri = "http://www.w3.org/2001/XMLSchema-instance";
        private static string EMAIL_TITLE = "Sage 50 System Information";

        /// <summary>
        /// Loads both XSDs once, from resource strings, the first time any member of this class is
        /// touched.
        /// </summary>
        public static class Schemas
        {

            public static readonly XmlSchema ApplicationSupportInfo;
            public static readonly XmlSchema SupportInfo;

            static Schemas()
            {
                ApplicationSupportInfo = XmlSchema.Read(new StringReader(Resource.ApplicationSupportInfo), SchemaValidationEventHandler);
                SupportInfo = XmlSchema.Read(new StringReader(Resource.SupportInfo), SchemaValidationEventHandler);
            }

            /// <summary>
            /// Any reported schema problem becomes a SupportException thrown from the static
            /// constructor, so the first access to Schemas fails with a
            /// TypeInitializationException.
            /// </summary>
            private static void SchemaValidationEventHandler(object sender, ValidationEventArgs e)
            {
                Exception ex = e.Exception;
                if (ex != null)
                {
                    throw new SupportException(ex);
                }
            }
        }


        public string HelpFilePath
        {
            get { return _helpFilePath; }
            set { _helpFilePath = value; }
        }

        public string HelpFileId
        {
            get { return _Id; }
            set {_Id = value; }
        }

		public SupportModel(ICoreDataProvider coreDataProvider)
		{
            if (coreDataProvider == null)
                throw new ArgumentNullException("coreDataProvider");

            _coreDataProvider = coreDataProvider;
		}
        /// <summary>
        /// Uses a default CoreDataProvider so callers need not supply one.
        /// </summary>
        public SupportModel()
            : this(new CoreDataProvider())
		{
           
		}

        public string ActiveApplicationName
        {
            get { return _activeApplicationName; }
            // Null is stored as empty, so UpdateXML always passes a non-null name to the core
            // provider.
            set { _activeApplicationName = value ?? string.Empty; }
        }

        public IDataProvider ApplicationDataProvider
        {
            get { return _dataProvider; }
            set { _dataProvider = value; }
        }

        /// <summary>
        /// Holds the last raw, unmasked XML; PreparePages masks a copy and then restores the page
        /// from this value.
        /// </summary>
        public string SupportInfoXml
        {
            get{ return _xml;}
            private set { _xml = value; }
        }

        public ICoreDataProvider CoreProvider
        {
            get
            {
                return _coreDataProvider;
            }
        }

        #region ISupportModel Members
        public void SetXML(string xml)
        {
            SupportInfoXml = xml;
        }
        private static string InsertResourceDirectory(string source)
        {
            string _sageCommonProgramFilesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            string _sageCommonDALRONODataPathDirectory = System.IO.Path.Combine(_sageCommonProgramFilesDirectory, "Sage DALRONO\\DALRONODesktop\\v14");
   
            string _resourceDirectory = System.IO.Path.Combine(_sageCommonDALRONODataPathDirectory, "Resources");
            _resourceDirectory =
                _resourceDirectory.Replace(
                @"\",
                @"/");

            _resourceDirectory =
                Regex.Replace(
                _resourceDirectory,
                @"/$",
                string.Empty);

            // Deletes every literal "$_" sequence from the path.
            _resourceDirectory =
                Regex.Replace(
                _resourceDirectory,
                @"\$_",
                string.Empty);
            // Whitespace inside the braces is tolerated, so "{{img_root}}" and "{{ img_root }}"
            // both match.
            source =
                Regex.Replace(
                source,
                @"{{\s*img_root\s*}}",
                @"file:///" + _resourceDirectory);
            return source;
        }

        /// <summary>
        /// Strips every element with the given tag name from markup, using a case-insensitive,
        /// single-line regex.
        /// </summary>
        private static string RemoveTag(string input, string tagName)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if (string.IsNullOrEmpty(tagName))
            {
                throw new ArgumentException("tagName cannot be null or empty");
            }

            // Only letters and digits are allowed, so the name cannot inject regex syntax into the
            // pattern below.
            if (!TagNameValidator.IsMatch(tagName))
            {
                throw new ArgumentException(
                    string.Format("'{0}' is not a valid tag name", tagName));
            }

            // Matches a self-closing tag, or an open/close pair whose body has no '<'. Attributes
            // must be name="value" pairs, and the closing tag must repeat the captured name.
            Regex regex =
                new
                    Regex(
                    string.
                        Format(
                            @"(?si:<(?<tag>{0})(?:\s+[a-z]+=""[^""]*"")*\s*(?:/>|>[^<]*</\k<tag>>))",
                            tagName));

            string result =
                regex.Replace(
                    input,
                    string.Empty);

            return
                result;
        }

        public string GetErrorPage()
        {
            return InsertResourceDirectory(Resource.error);
        }

        public string GetProgressPage()
        {
            return InsertResourceDirectory(Resource.ProgressPage);
        }

        public string GetSendingEmailProgressPage()
        {
            return InsertResourceDirectory(Resource.SendingEmailProgressPage);
        }

        /// <summary>
        /// Assembles the support-info document by string concatenation, in a fixed order: generated
        /// timestamp, then core XML, then application XML.
        /// </summary>
        private string UpdateXML()
        {
            string xml = string.Empty;
            xml += "<?xml version=\"1.0\" encoding=\"utf-8\"?> \r\n";
            xml += string.Format("<support-info xmlns=\"{0}\" xmlns:xsi=\"{1}\"> \r\n", SupportNamespaceUri, SchemaInstanceNamespaceUri);
            // The "s" format gives a sortable ISO 8601 local timestamp without a time zone.
            xml += string.Format("<generated>{0:s}</generated> \r\n",  DateTime.Now);
            ICoreDataProvider core = CoreProvider;
            // The core provider must receive the active name before GetXML, so its output reflects
            // the current application.
            core.ActiveApplicationName = ActiveApplicationName;
            xml += core.GetXML();
            IDataProvider app = ApplicationDataProvider;
            if (app != null)
                xml += ApplicationDataProvider.GetXML();
            else
                xml += string.Format(@"<{0}/>", NullDataProviderXMLNode);
            xml += "</support-info>";

            return xml;
        }

        public static readonly string NullDataProviderXMLNode = @"application-data-provider-missing";

        /// <summary>
        /// Caches both the XML and the resulting page, which SaveFile and SendEmail need later.
        /// </summary>
        public HtmlPage GetHTMLPage()
        {
            string xml = UpdateXML();

            SetXML(xml);

			return _htmlPage = Transform(xml);
        }
		
		/// <summary>
		/// Repairs schema failures in place instead of rejecting the document. A failing leaf
		/// element is emptied and marked xsi:nil="true". A failing attribute is blanked and its
		/// owner marked nil, except that a failing "name" attribute removes its whole owner
		/// element. Failing xsi:nil attributes are left alone, so this handler does not act on its
		/// own markers. Failing non-leaf elements are also left unchanged.
		/// </summary>
		private static void DocumentValidationEventHandler(HtmlPage sender, ValidationEventArgs e)
		{
			var ex = e.Exception as XmlSchemaValidationException;
			if (ex != null)
			{
				XmlNode node = ex.SourceObject as XmlNode;
				if (node != null)
				{
					XmlElement replacement = null;
					switch(node.NodeType)
					{
						case XmlNodeType.Element:
							bool isLeaf = true;
							
							// Determine if element node is a leaf node.
							foreach (XmlNode childNode in node.ChildNodes)
							{
								if (childNode.NodeType == XmlNodeType.Element)
								{
									isLeaf = false;
									break;
								}
							}
							
							if (isLeaf)
							{
								replacement = node as XmlElement;
								node.InnerXml = string.Empty;
							}
							
							break;
						case XmlNodeType.Attribute:
							if (!(node.NamespaceURI == SchemaInstanceNamespaceUri && node.LocalName == "nil"))
							{
								if("name".Equals(node.Name, StringComparison.OrdinalIgnoreCase))
								{
									var element = (node as XmlAttribute).OwnerElement;
									element.ParentNode.RemoveChild(element);
								}
								else
								{
									node.Value = string.Empty;
									replacement = (node as XmlAttribute).OwnerElement;
								}
							}
							break;
					}

					if (replacement != null)
					{
						// The nil attribute is created in the XML Schema instance namespace so
						// validators recognise it as xsi:nil.
						XmlAttribute nil = replacement.OwnerDocument.CreateAttribute("nil", SchemaInstanceNamespaceUri);
						nil.Value = "true";
						replacement.Attributes.Append(nil);
					}
				}
			}
		}
		
		/// <summary>
		/// Any failure, including a schema load failure or a repair that throws, is wrapped in
		/// SupportException.
		/// </summary>
		private HtmlPage Transform(string xml)
		{
			try
			{
				var page = new HtmlPage(InsertResourceDirectory(Resource.support_page));
				page.Schemas.Add(Schemas.ApplicationSupportInfo);
				page.Schemas.Add(Schemas.SupportInfo);
				page.XmlValidation += DocumentValidationEventHandler;
				page.FromXml(xml);

				// Raised before returning, so subscribers see the page as soon as it is built. The
				// empty default delegate keeps this call from throwing when nobody is subscribed.
				HtmlGenerated(this, new HtmlGeneratedEventArgs(page));
				return page;
			}
			catch (Exception ex)
			{
				throw new SupportException(ex);
			}
		}

        /// <summary>
        /// Hands the name to Process.Start; any exception turns into false instead of propagating.
        /// </summary>
        public bool CreateProcess(string fileName)
        {
            try{
                Process.Start(fileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void CleanUp()
        {
            ApplicationDataProvider = null;

            // Listeners run synchronously after the provider is cleared.
            CleanUpEvent(this, EventArgs.Empty);
        }

        public void GetHelpFilePath()
        {
        }

        /// <summary>
        /// Writes masked HTML and XML to temporary files and opens a mail popup with both attached.
        /// If anything in that sequence throws, it saves the HTML to a timestamped temp file and
        /// returns a failure result carrying that path. PreparePages runs before the try, so
        /// calling this before GetHTMLPage throws InvalidOperationException to the caller.
        /// </summary>
        public IEmailResult SendEmail()
        {
            string xmlFile = null;
            string htmlFile = null;
            string html = string.Empty;
            string xml = string.Empty;
            PreparePages(out html, out xml, true);
            
            EmailResult emailResult = null;

            try
            {
                // GetTempPath ends with a separator, so plain concatenation yields a valid path;
                // the FILETIME tick count keeps names unique between calls.
                xmlFile = Path.GetTempPath() + "XML Version-" + DateTime.Now.ToFileTime() + ".xml";
                using (TextWriter xmlWriter = new StreamWriter(xmlFile))
                    xmlWriter.Write(xml);

                htmlFile = Path.GetTempPath() + "HTML Version-" + DateTime.Now.ToFileTime() + ".html";
                using (TextWriter htmlWriter = new StreamWriter(htmlFile))
                    htmlWriter.Write(html);

                MapiWrapper mapiWrapper = new MapiWrapper();
                mapiWrapper.AddAttachment(htmlFile);
                mapiWrapper.AddAttachment(xmlFile);

                string serial = string.Empty;
                string company = string.Empty;
                StringBuilder subjectDetail = new StringBuilder();
                // Both ref values stay empty when the nodes are absent.
                FindSerialAndCompanyFromXML( xml, ref serial, ref company );

                if( !String.IsNullOrEmpty( serial ) )
                {
                    subjectDetail.Append( serial );
                }
                if( !String.IsNullOrEmpty( company ) )
                {
                    if( subjectDetail.Length > 0 ) subjectDetail.Append( "," );
                    subjectDetail.Append( company );
                }

                // For example, serial "123" and company "Acme" give the subject "123,Acme - "
                // followed by EMAIL_TITLE. With neither value, the subject is just EMAIL_TITLE.
                if( subjectDetail.Length > 0 ) subjectDetail.Append( " - " );
                subjectDetail.Append( EMAIL_TITLE );
                
                mapiWrapper.SendMailPopup(subjectDetail.ToString(), "Attachments to be sent to Sage support");

                emailResult = EmailResult.ForSuccess();
            }
            catch
            {
                string unsentEmailFile = string.Format( "Sage_support_{0}.html",  DateTime.Now.ToString("yyyy'-'MM'-'dd'@'HH'-'mm'-'ss") );
                unsentEmailFile = System.IO.Path.Combine( System.IO.Path.GetTempPath(), unsentEmailFile );
                System.IO.File.WriteAllText( unsentEmailFile, html );
                emailResult = EmailResult.ForFailure( unsentEmailFile );
            }
            finally
            {
                // File.Exists returns false for null, so nothing is deleted when a path was never
                // assigned.
                if (File.Exists(htmlFile))
                    File.Delete(htmlFile);

                if (File.Exists(xmlFile))
                    File.Delete(xmlFile);
            }

            return emailResult;
        }


        private void PreparePages(out string html, out string xml)
        {
            PreparePages( out html, out xml, false );
        }

        /// <summary>
        /// Produces export copies from the cached page: the XML is masked, the page is refilled
        /// from it, and its HTML is captured. Email format also drops the header and contact
        /// sections from both copies. At the end, the page is refilled from the unmasked XML, so
        /// the on-screen page keeps the real values.
        /// </summary>
        private void PreparePages(out string html, out string xml, bool emailFormat)
        {
            HtmlPage htmlPage = _htmlPage;
            if (htmlPage == null)
            {
                throw new InvalidOperationException("An html page has not been generated yet");
            }

            xml = PrepareXmlForPublicTransmission(SupportInfoXml);
            htmlPage.FromXml(xml);
            html = htmlPage.Html;
            //remove header file info from html file
            if (emailFormat)
            {
                int start = html.IndexOf( "<div id=\"header\">" );
                if ( start > 0 )
                {
                    // The added 6 is the length of "</div>", so the closing tag is removed as
                    // well.
                    html = html.Remove( start, html.IndexOf( "</div>" ) - start + 6 );
                }
                html = RemoveContactsFromHTML( html );
                xml = RemoveContactDetailsFromXml(xml);
            }
            html = RemoveTag(html, "style");
            html = RemoveTag(html, "script");
            html = RemoveTag(html, "img");

            htmlPage.FromXml(SupportInfoXml);
        }

       

        /// <summary>
        /// Writes masked XML when the extension is .xml in any case, and masked HTML otherwise.
        /// Contact and header sections are kept because the non-email format is used.
        /// </summary>
        public bool SaveFile(string filename,  ref string error)
        {
            string html = string.Empty;
            string xml = string.Empty;
            PreparePages(out html, out xml);

            try
            {
                if (File.Exists(filename))
                {
                    FileInfo file = new FileInfo(filename);
                    // Clearing attributes such as read-only lets the Delete call succeed on
                    // protected files.
                    file.Attributes = FileAttributes.Normal;
                    file.Delete();
                }

                if (Path.GetExtension(filename).Equals(".xml", StringComparison.InvariantCultureIgnoreCase))
                {
                    File.WriteAllText(filename, xml);
                }
                else
                {
                    File.WriteAllText(filename, html);
                }
            }
            catch(Exception )
            {
                error = "File selected to be overrwritten is locked by another process. Save to a new file or close other applications and try again.";
				return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the serial number and company name under application-info/licence-information,
        /// using the "s" prefix bound to the support namespace. Missing nodes leave the caller's
        /// values untouched.
        /// </summary>
        public static void FindSerialAndCompanyFromXML(string xml, ref string serial, ref string company)
        {
            XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNamespaceManager namespaces = new XmlNamespaceManager(doc.NameTable);
			namespaces.AddNamespace("s", SupportNamespaceUri);
			
			//serial-number
			XmlNode serialNode = doc.DocumentElement.SelectSingleNode("s:application-info/s:licence-information/s:serial-number", namespaces);
			if (serialNode != null)
			{	           		
				serial = serialNode.InnerText;
			}
			//company-name
			XmlNode companyNode = doc.DocumentElement.SelectSingleNode("s:application-info/s:licence-information/s:company-name", namespaces);
			if (companyNode != null)
			{	           		
				company = companyNode.InnerText;
			}
        }

        /// <summary>
        /// Replaces the Windows user and domain-name text with asterisks of the same length, so
        /// "jdoe" becomes "****". Absent nodes are skipped.
        /// </summary>
        public static string PrepareXmlForPublicTransmission(string xml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			
			var namespaces = new XmlNamespaceManager(doc.NameTable);
			namespaces.AddNamespace("s", SupportNamespaceUri);
			
			XmlNode winUser = doc.DocumentElement.SelectSingleNode("s:platform-info/s:system-details/s:windows-user", namespaces);
			if (winUser != null)
			{
				string user = winUser.InnerText;
				winUser.InnerXml = new string('*', user.Length);
			}
			
			
			
			XmlNode machineName = doc.DocumentElement.SelectSingleNode("s:platform-info/s:system-details/s:domain-name", namespaces);
			if (machineName != null)
			{
				string machine = machineName.InnerText;
				machineName.InnerXml = new string('*', machine.Length);
			}

			return doc.OuterXml;
		}

        /// <summary>
        /// Removes at most one contact node: the platform contact section, or, only when that is
        /// absent, the application contact-info section.
        /// </summary>
        private  static string RemoveContactDetailsFromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNamespaceManager namespaces = new XmlNamespaceManager(doc.NameTable);
            namespaces.AddNamespace("s", SupportNamespaceUri);
            
            XmlNode node = doc.DocumentElement.SelectSingleNode("s:platform-info/s:contact-sage", namespaces);

            if (node == null)
            {
                node = doc.DocumentElement.SelectSingleNode("s:application-info/s:contact-info", namespaces);
            }
            if (node != null && node.ParentNode != null)
            {
                node.ParentNode.RemoveChild(node);
            }
            
            return doc.OuterXml;
        }


        /// <summary>
        /// Scans category divs in order and removes the first one whose text, up to its first
        /// "&lt;/div&gt;", contains either contact heading. At most one div is removed.
        /// </summary>
        private static string RemoveContactsFromHTML(string html)
        {
            int start = html.IndexOf("<div class=\"category\">");
            while ( start > 0 )
            {
                int end = html.IndexOf( "</div>", start );
                string contactDiv = html.Substring( start, end - start );
                if ( contactDiv.Contains( "Contact Sage" ) || contactDiv.Contains("Contact Us"))
                {
                    return html.Remove( start, end - start + 6 );
                }
                // Searching from start + 1 moves past the current match, so the loop always
                // advances.
                start = html.IndexOf( "<div class=\"category\">", start + 1 );
            }
            return html;
       }

        /// <summary>
        /// Empty default delegates let both events be raised without null checks.
        /// </summary>
        public event HtmlGeneratedEventHandler HtmlGenerated = delegate {};
        public event EventHandler CleanUpEvent = delegate { };

        /// <summary>
        /// Letters and digits only, which RemoveTag relies on before building its pattern.
        /// </summary>
        public static readonly Regex TagNameValidator = new Regex("^[a-zA-Z0-9]+$");
        #endregion
    }

    /// <summary>
    /// Matches the signature of DocumentValidationEventHandler, which Transform attaches to
    /// HtmlPage.XmlValidation.
    /// </summary>
    public delegate void HtmlPageXmlValidationEventHandler(HtmlPage sender, ValidationEventArgs e);

    public class HtmlGeneratedEventArgs : EventArgs
    {
        private readonly HtmlPage _page;
        
        /// <summary>
        /// Rejects a null page, so subscribers can always use Page.
        /// </summary>
        public HtmlGeneratedEventArgs(HtmlPage page)
        {
            if (page == null)
                throw new ArgumentNullException("page");

            _page = page;
        }
        public HtmlPage Page
        {
            get { return _page;}
        }
    }

    public delegate void HtmlGeneratedEventHandler(SupportModel sender, HtmlGeneratedEventArgs e);
}
