// Stand-in for the browser's HTML document interop (Microsoft.mshtml, the IE engine's DOM): 009 only
// passes the page's document on to its controllers under this type, so the interface carries no members.
namespace mshtml
{
    public interface IHTMLDocument2
    {
    }
}
