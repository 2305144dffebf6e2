// Stand-in for the token-service client's captcha form (Sage.Token.Service.Client.WindowsUI): a browser form
// that succeeds when it is navigated to its success path. Mono on Debian has no browser engine, so no page
// is shown and no captcha can be solved here.
using System;
using System.Windows.Forms;

namespace Sage.Token.Service.Client.WindowsUI
{
    public class CaptchaForm : Form
    {
        readonly string successUriPath;
        readonly WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill };

        public CaptchaForm(string successUriPath)
        {
            this.successUriPath = successUriPath;
            Controls.Add(browser);
            browser.Navigated += (s, e) =>
            {
                if (e.Url != null && e.Url.AbsolutePath == this.successUriPath)
                {
                    Success = true;
                    Close();
                }
            };
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public bool Success { get; private set; }

        public void NavigateTo(Uri uri)
        {
            browser.Navigate(uri);
        }
    }
}
