// Stand-in for the web-browser library (CalbeTro.Utils.Web): a form holding a WebBrowser that opens a page
// and hands the page an object for its script (window.external). Mono on Debian has no browser engine, so
// the page itself shows nothing; the form, its URL and the object stand.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CalbeTro.Utils.Web
{
    public class SageWebBrowser : WebBrowser
    {
        // The base of the objects a page's script calls.
        [ComVisible(true)]
        public class WebBrowserObject
        {
        }
    }

    public class SageWebBrowserForm : Form
    {
        public SageWebBrowserForm(string url, SageWebBrowser.WebBrowserObject scriptingObject)
        {
            Browser = new SageWebBrowser { Dock = DockStyle.Fill, ObjectForScripting = scriptingObject };
            Controls.Add(Browser);
            Url = url;
            Load += (s, e) => Browser.Navigate(url);
        }

        public SageWebBrowser Browser { get; }

        public string Url { get; }
    }
}
