using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security;
using Sage.Common.Controls;
using mshtml;

namespace CalbeTro.Platform.InProductDiscovery
{
	/// <summary>
	/// MainForm maintains an instance of the WebBrowser control and configures
    /// participant notification handlers for navigation.
	/// </summary>
	public partial class MainForm : ThemedForm
	{
        /// <summary>
        /// Public constructor.
        /// </summary>
        public MainForm(Dictionary<string, IWebContentController> controllers, Uri address)
        {
            InitializeComponent();

            // Set URL.
            this.webBrowser.Url = address;
            
            // Get DOM instance from document.
            IHTMLDocument2 comDocument = webBrowser.Document?.DomDocument as IHTMLDocument2;
              
            ScriptHandler scriptHandler = new ScriptHandler(controllers, comDocument);
            // The handler is exposed to page script as window.external. WebBrowser requires the
            // object to be COM-visible.
            webBrowser.ObjectForScripting = scriptHandler;

            // Rebind the handler to the loaded document once navigation completes.
            webBrowser.DocumentCompleted += delegate(object sender, WebBrowserDocumentCompletedEventArgs e)
            {
                IHTMLDocument2 loadedDocument = webBrowser.Document?.DomDocument as IHTMLDocument2;
                webBrowser.ObjectForScripting = new ScriptHandler(controllers, loadedDocument);
            };
        }

        /// <summary>
        /// Refresh Web Browser content.
        /// </summary>
        public void Refresh(Dictionary<string, IWebContentController> controllers)
        {
            webBrowser.Refresh();
        }

        /// <summary>
        /// Intercepts navigation request to handle postbacks.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            switch (e.Url.Scheme)
            {
                case "ssbsexternal":
                case "ssbexternal":
                    e.Cancel = true;
                    UriBuilder builder;
                    if (e.Url.Scheme == "ssbsexternal")
                    {
                        builder = new UriBuilder(e.Url);
                        builder.Scheme = Uri.UriSchemeHttps;
                    }
                    else
                    {
                        builder = new UriBuilder(e.Url);
                        builder.Scheme = Uri.UriSchemeHttp;
                    }
                    // Mono's shell execute never runs its xdg-open fallback for a URL: on Unix the URL goes to xdg-open by name.
                    bool unix = Environment.OSVersion.Platform == PlatformID.Unix;
                    System.Diagnostics.Process.Start(unix ? "xdg-open" : builder.Uri.AbsoluteUri, unix ? "\"" + builder.Uri.AbsoluteUri + "\"" : null);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (webBrowser != null)
                {
                    // The cast allows null, but throws if ObjectForScripting holds any other type.
                    ScriptHandler participantHandler = (ScriptHandler)webBrowser.ObjectForScripting;
                    if (participantHandler != null)
                    {
                        // Clear any form handler.
                        webBrowser.ObjectForScripting = null;
                    }
                }
                // Dispose components.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
