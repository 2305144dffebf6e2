// Stands in for the MSXML 6 COM type library (MSXML2), which Linux lacks: the schema document type the
// import engine's declarations (020 GalvoMex) take. Nothing calls a member of it.
namespace MSXML2
{
    public interface IXMLDOMDocument2
    {
    }
}
