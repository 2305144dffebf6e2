/*
 * Reports whether a support email was sent, along with an associated file.
 */
using System.IO;

namespace CalbeTro.Platform.Support.Model.Interfaces
{

    public interface IEmailResult
    {
        bool Success { get; }
        FileInfo File { get; }
    }
}
