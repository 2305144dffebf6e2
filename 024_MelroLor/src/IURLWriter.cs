using MelroLor.Sdo;

namespace MelroLor
{
    /// <summary>Writes an uploaded file's address onto the record it belongs to.</summary>
    public interface IURLWriter
    {
        ISdoConnectionManager ConnectionManager { get; set; }
        void WriteURL(DataContext context, IFileUploadItem fileUploadItem, string url);
    }
}
