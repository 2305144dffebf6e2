using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    public partial class MainForm
    {
        /// <summary>The page last handed to the browser.</summary>
        private string _strPage;

        /// <summary>
        /// The "checked" attribute of the page's checkbox with this id (null when the page has none). Where
        /// the browser made no document (no engine), the box stands as the page handed over wrote it.
        /// </summary>
        private string GetCheckedAttribute(string strId)
        {
            if (oWebBrowser.Document != null)
            {
                HtmlElement oElement = oWebBrowser.Document.GetElementById(strId);
                return oElement == null ? null : oElement.GetAttribute("checked");
            }
            Match oInput = Regex.Match(_strPage ?? string.Empty, "<input id=\"" + Regex.Escape(strId) + "\"[^>]*>");
            return oInput.Success ? oInput.Value.Contains("checked=").ToString() : null;
        }
    }
}
