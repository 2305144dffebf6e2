// Stand-in for a browser engine (the IE engine the desktop's pages ran in; Debian has no engine for
// Mono's WebBrowser control). Mono's control loads it when MONO_BROWSER_ENGINE=webkit: it fetches and
// draws nothing, but goes through a navigation as an engine does. Every address handed to it starts a
// load (the control raises Navigating); an http, https, file or about address is then committed (the
// control's Url and Navigated) and a reload repeats the committed one. Each page and reload is written
// to stdout.
using System;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private string _url;

        public bool Load(IntPtr handle, int width, int height) { Initialized = true; return true; }
        public void Shutdown() { Initialized = false; }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void ExecuteScript(string script) { }

        public bool Initialized { get; private set; }
        public IWindow Window { get { return null; } }
        public IDocument Document { get { return null; } }
        public bool Offline { get; set; }
        public INavigation Navigation { get { return this; } }

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return _url == null ? 0 : 1; } }
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Home() { }
        public void Reload() { Reload(ReloadOption.None); }

        public void Reload(ReloadOption option)
        {
            if (_url != null) Console.WriteLine("browser reload {0}", _url);
        }

        public void Stop() { }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public void Go(string url, LoadFlags flags) { Go(url); }

        public void Go(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return;
            if (LoadStarted != null) LoadStarted(this, new LoadStartedEventArgs(uri.AbsoluteUri, ""));
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeFile && uri.Scheme != "about") return;
            _url = uri.AbsoluteUri;
            Console.WriteLine("browser page {0}", _url);
            if (LoadCommited != null) LoadCommited(this, new LoadCommitedEventArgs(_url));
        }
    }
}
