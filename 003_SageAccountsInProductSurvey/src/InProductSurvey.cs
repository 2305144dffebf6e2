using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using Microsoft.Win32;
using System.IO;
using System.Xml.XPath;
using Sage.Accounts.InProductSurvey.UI;

namespace Sage.Accounts.InProductSurvey
{
    /// <summary>
    /// Checks for a signed survey feed on a worker thread, records any new survey in the vault, and
    /// prompts the user when one is due.
    /// </summary>
    public class InProductSurvey
    {
        // Defines user-agent string sent to WebServer, which can then be used for visit tracking
        private const string HTTP_USER_AGENT = "Sage.UK.SBD.Accounts.Line50";

        // value used if there is no SurveyCast registry key
        private const string DefaultSurveyCastURL = "http://www.surveys.example/desktop/redirects.aspx?dest=3953";

        // registry key containing URI for SurveyCast
        private const string REGISTRY_KEY_PARENT = @"Software\Sage\Line 50";
        private const string REGISTRY_KEY = @"SurveyCastURL";

        public static void Initialise()
        {
            Thread workThread = new Thread(new ThreadStart(DoSurveyChecks));
            workThread.Start();
        }

        // Number of days to defer prompting if user chooses to
        private static double DeferalPeriodDays { get { return 7; } }

        // end user configurable registry setting that can override URI for SurveyCast
        private static string SurveyCastURL
        {
            get
            {
                // start with default value
                string url = DefaultSurveyCastURL;

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY_PARENT))
                {
                    if (key != null)
                    {
                        object regValue = key.GetValue(REGISTRY_KEY);

                        if (regValue != null)
                        {
                            url = regValue.ToString();
                            key.Close();
                        }
                    }
                }
                return url;
            }
        }

        /// <summary>
        /// Return standard public key blob for verifying SurveyCast signature
        /// </summary>
        private static string PublicKey
        {
            get
            {
                return @"<RSAKeyValue><Modulus>wpGgH2hrCohNxw0tblo0rWf3qfifU1iBiX8wdx0CSiv0ZugXGgIm3rJZoksxzfcK1WVHSXjoblseHpENHbtJVqo6BZQTJ8KCYvP8gqG7MM452DLjJlg/BOfG310+KxgawLKKUeaFEw1bykWRam6i6MYhKVurpNag53GIyZJ1LaGHin6qu3oSy2niOkKVdbSDN/9uNKD8isHkKifNM4IGNDMCXlYxs2IQvukd8s+eUGU5JGYJxO8Jlp8FAufH/O2L6LLdx8vEmM0bYkzVIUFJo+1uJ1k4pEmAualu/fTSZz+aS2tzshljHZMi1Ow2bf1aUGHZhuW1VURakYaMC0c9yw==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            }
        }
        /// <summary>
        /// Builds a fresh RSA provider from PublicKey on each call. PersistKeyInCsp false stops the
        /// imported key being kept in a key container.
        /// </summary>
        private static AsymmetricAlgorithm VerifyingKey
        {
            get
            {
                RSACryptoServiceProvider verifyingKey = new RSACryptoServiceProvider(new CspParameters()) { PersistKeyInCsp = false };
                verifyingKey.FromXmlString(PublicKey);
                return verifyingKey;
            }
        }

        /// <summary>
        /// Returns true only when the feed has a valid signature under a surveys element holding a
        /// survey with all four required attributes, and that survey's URL is absolute http or
        /// https. Any exception gives false, including malformed XML or the empty string from a
        /// failed download.
        /// </summary>
        private static bool VerifySurvey(string surveyCast)
        {
            try
            {
                XmlDocument surveyXmlDocument = new XmlDocument();
                // A null resolver stops loading from fetching external DTDs or entities.
                surveyXmlDocument.XmlResolver = null;
                surveyXmlDocument.LoadXml(surveyCast);

                SignedXml surveyCastSignature = new SignedXml(surveyXmlDocument);
                XmlNamespaceManager xmlnsm = new XmlNamespaceManager(surveyXmlDocument.NameTable);
                xmlnsm.AddNamespace("xmlSignature", @"http://www.w3.org/2000/09/xmldsig#");
                // The signature is only found if some survey child carries title, description, url
                // and valid-until, so an incomplete feed fails the check.
                XmlNode surveyCastSignatureNode = surveyXmlDocument.SelectSingleNode(@"//surveys[survey/@surveyTitle and survey/@surveyDescription and survey/@surveyUrl and survey/@surveyValidUntil]/xmlSignature:Signature", xmlnsm);

                if (surveyCastSignatureNode != null)
                {
		            surveyCastSignature.LoadXml((System.Xml.XmlElement)surveyCastSignatureNode);
                }

                // verify the signature as well as the presence and validity of the attributes that are necessary to show the survey.
                bool signatureOK = surveyCastSignatureNode != null && surveyCastSignature.CheckSignature(VerifyingKey);

                // there is a risk of orphaned surveys surfacing if there is no title or description
                // hence the following additional check prior to displaying the survey. If the title or
                // description are absent the survey will be ignored silently below.
                // also check that the URL looks something like a URL
                Survey parsedSurvey = GetSurveyFromSurveyCast(surveyCast);
                if (parsedSurvey != null)
                {
                    Uri surveyUri;
                    // The URL later goes to Process.Start, which would otherwise launch other
                    // schemes or local paths.
                    bool surveyUriOK = Uri.TryCreate(parsedSurvey.URL, UriKind.Absolute,
                     out surveyUri) && (surveyUri.Scheme == Uri.UriSchemeHttp || surveyUri.Scheme == Uri.UriSchemeHttps);
                    
                    return signatureOK && surveyUriOK;
                };
            }
            catch { }
            // something went wrong, so don't display it
            return false;
        }
        
        /// <summary>
        /// Returns the raw feed text, or an empty string on any error.
        /// </summary>
        private static string DownloadLatestSurveyCast()
                {
                    try
                    {
                        using (WebClient webClient = new WebClient())
                        {
                            // Sends the current Windows credentials to the proxy only, so that
                            // proxies needing integrated authentication still answer.
                            if (webClient.Proxy != null)
                            {
                                webClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
                            }
                    webClient.Headers[HttpRequestHeader.UserAgent] = HTTP_USER_AGENT;
                    return webClient.DownloadString(SurveyCastURL);
                        }
                    }
                    catch { } // any errors here must be ignored

                    // nothing retrieved - return empty string
                    return string.Empty;
                }

        // return a Survey object read from surveycast or nulls if not available
        public static Survey GetSurveyFromSurveyCast(string surveyCast)
        {
            try
            {
                // create an XmlDocument from the SurveyCast data and query the title, description and url attributes
                XPathDocument xpathDoc = new XPathDocument(new XmlTextReader(new StringReader(surveyCast)) { XmlResolver = null });
                XPathNavigator xpathNav = xpathDoc.CreateNavigator();

                XmlNamespaceManager xmlnsm = new XmlNamespaceManager(xpathNav.NameTable);
                xmlnsm.AddNamespace("xmlSignature", @"http://www.w3.org/2000/09/xmldsig#");

                // This query checks only that a Signature element is present, not that it is
                // valid.
                XPathNavigator surveyCastNode = xpathNav.SelectSingleNode(@"//surveys[xmlSignature:Signature]/survey[@surveyTitle and @surveyDescription and @surveyUrl and @surveyValidUntil]", xmlnsm);

                if (surveyCastNode != null)
                {
		            // A newly parsed survey is due at once. DateTime.Parse uses the current
		            // culture, and an unparseable date makes the method return null.
		            return new Survey
		                   	{
		                   		NextPromptTime = DateTime.Now,
		                   		State = SurveyState.New,
		                   		ValidUntil = DateTime.Parse(surveyCastNode.GetAttribute("surveyValidUntil", "")),
		                   		Title = surveyCastNode.GetAttribute("surveyTitle", ""),
		                   		Description = surveyCastNode.GetAttribute("surveyDescription", ""),
		                   		URL = surveyCastNode.GetAttribute("surveyUrl", "")
		                   	};
            }
        }
            catch { } // any errors reading the surveycast - return null
            return null;
        }

		// Display UI component to prompt user about available survey
        public static void ShowSurvey(Survey surveyToShow)
        {
            // Updates the survey's state in place. The caller must save the vault for the choice
            // to persist.
            SurveyPrompt surveyPrompt = new SurveyPrompt(surveyToShow.Title, surveyToShow.Description);

            // show the message box for the selected survey and record the user choice
            surveyPrompt.ShowDialog();

            switch (surveyPrompt.PromptResult)
            {
                case SurveyPromptResult.ShowNow:
                    // Mono's shell execute never runs its xdg-open fallback for a URL: on Unix the URL goes to xdg-open by name.
                    bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
                    Process.Start(unix ? "xdg-open" : surveyToShow.URL, unix ? "\"" + surveyToShow.URL + "\"" : null);
                    // The survey is marked Completed once the browser is launched. Whether the
                    // survey was actually filled in is not tracked.
                    surveyToShow.State = SurveyState.Completed;
                    break;
                case SurveyPromptResult.ShowLater:
                    surveyToShow.State = SurveyState.Deferred;
                    // Example: choosing later at 10:00 on day 1 makes the survey showable again
                    // from 10:00 on day 8, unless it has expired.
                    surveyToShow.NextPromptTime = DateTime.Now.AddDays(DeferalPeriodDays);
                    break;
                default: // never prompt again
                    surveyToShow.State = SurveyState.Ignored;
                    break;
            }
        }

        /// <summary>
        /// Order: download, load the vault, add a new verified survey, prompt for at most one
        /// survey, prune expired ones, then save only if something changed.
        /// </summary>
        public static void DoSurveyChecks()
        {
            bool surveyVaultModified = false;

            // download and verify new surveycast data
            string surveyCast = DownloadLatestSurveyCast();

            // The vault is loaded even after a failed download so that deferred surveys still come
            // up.
            SurveyVault surveyVault = SurveyVault.LoadSurveys();

            if (VerifySurvey(surveyCast))
            {
                Survey parsedSurvey = GetSurveyFromSurveyCast(surveyCast);
                // Surveys are matched by URL, so a survey downloaded again keeps its stored state
                // and is not prompted afresh.
                if ((parsedSurvey != null) && surveyVault.AddSurveyIfNew(parsedSurvey))
                {
                    surveyVaultModified = true;
                }
            }

            Survey surveyToShow = surveyVault.SurveyToShow;
            if (surveyToShow != null)
            {
                ShowSurvey(surveyToShow);
                // Every branch of ShowSurvey changes State, so a prompt always needs a save.
                surveyVaultModified = true;
            }

            // remove any expired surveys
            surveyVaultModified |= surveyVault.Prune();

            // if any changes have been made save the current State
            if (surveyVaultModified)
            {
                surveyVault.SaveSurveys();
            }
        }
    }

    /// <summary>
    /// Serialized to the vault file. HasExpired and CanShow are computed and are not written to the
    /// XML.
    /// </summary>
    public class Survey
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string URL { get; set; }
        public SurveyState State { get; set; }
        public DateTime ValidUntil { get; set; }
        public DateTime NextPromptTime { get; set; }

        [XmlIgnore]
        public bool HasExpired { get { return DateTime.Now > ValidUntil; } }

        [XmlIgnore]
        public bool CanShow
        {
            // Only New surveys, or Deferred ones whose prompt time has passed, are shown, and
            // never after ValidUntil.
            get { return (State == SurveyState.New || (State == SurveyState.Deferred && DateTime.Now >= NextPromptTime)) && !HasExpired; }
        }
    }

    public class SurveyVault
    {
		/// <summary>
		/// XmlSerializer needs a parameterless constructor. This one also ensures Surveys starts
		/// non-null.
		/// </summary>
		public SurveyVault()
		{
			Surveys = new List<Survey>();
		}

		public List<Survey> Surveys { get; set; }
		
        [XmlIgnore]
        public Survey SurveyToShow { get { return Surveys.LastOrDefault(s => s.CanShow); } }

		/// <summary>
        /// Adds a survey to the collection if it isn't already known of
        /// </summary>
		public bool AddSurveyIfNew(Survey survey)
		{
		    // The URL alone is the identity, so a changed title or date under the same URL counts
		    // as known.
		    var isNew = !Surveys.Any(s => s.URL == survey.URL);

		    if (isNew)
		    {
                // Clear out any existing surveys -> we only need to know the most recent one
                Surveys.Clear();
		        // After a new survey arrives the vault holds just that one entry, and earlier
		        // states, including Ignored, are lost.
		        Surveys.Add(survey);
		    }
		    return isNew;
		}

        /// <summary>
        /// Trims the collection of any old or expired surveys
        /// </summary>
        /// <returns>Returns true if expired surveys are removed</returns>
		public bool Prune()
		{
		    var hasPruned = false;

		    // ToList takes a snapshot, so removing from Surveys does not break the enumeration.
		    var expired = Surveys.ToList().Where(s => s.HasExpired);
		    foreach (var survey in expired)
		    {
		        Surveys.Remove(survey);
		        hasPruned = true;
		    }

		    return hasPruned;
		}

		private static string SurveyVaultLocation
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return Path.Combine(folder, "Sage", "SSB", "Accounts", "SurveyVault.xml");
            }
        }

        /// <summary>
        /// Returns an empty vault when the file is missing or unreadable, so known surveys reset
        /// and may be prompted again.
        /// </summary>
        public static SurveyVault LoadSurveys()
        {
            try
            {
                XmlTextReader reader = new XmlTextReader(SurveyVaultLocation) { XmlResolver = null };

                if (File.Exists(SurveyVaultLocation))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SurveyVault));
                    SurveyVault loadedSurveyVault = serializer.Deserialize(reader) as SurveyVault;
                    reader.Close();
                    return loadedSurveyVault;
                }
            }
            catch (Exception)
            {
                // Return a new instance
            }

            return new SurveyVault();
        }

        public void SaveSurveys()
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(SurveyVaultLocation)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(SurveyVaultLocation));
                }
                
                XmlSerializer serializer = new XmlSerializer(typeof(SurveyVault));
                // Each save overwrites the whole file. A null encoding writes UTF-8.
                XmlTextWriter writer = new XmlTextWriter(SurveyVaultLocation, null)
                {
                    Formatting = Formatting.Indented
                };
                serializer.Serialize(writer, this);

                writer.Flush();
                writer.Close();
            }
            catch (Exception)
            {
                // something went wrong - only the impact of this failure is that users may be 
                // repeatedly prompted to participate.
            }
        }
    }
}
