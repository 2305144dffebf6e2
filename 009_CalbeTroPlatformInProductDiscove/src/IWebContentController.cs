/*
 * COM-visible callback through which a named controller acts on script-supplied data and the
 * page's HTML document.
 */
using mshtml;
using System;
using System.Runtime.InteropServices;

namespace CalbeTro.Platform.InProductDiscovery
{
    [ComVisible(true)]
    [Guid("D8CC32DF-A21F-448C-8EFD-286D16E9D8B5")]
    public interface IWebContentController
    {
        void Execute(string jsonData, IHTMLDocument2 comDocument);
    }
}
