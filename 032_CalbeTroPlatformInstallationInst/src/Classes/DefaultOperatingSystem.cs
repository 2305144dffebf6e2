/*
 * Passes each IOperatingSystem call straight to System.IO's Path, File and DirectoryInfo so that
 * other code can replace these file operations.
 */
using CalbeTro.Platform.Installation.Install.Interfaces;
using System.IO;

namespace CalbeTro.Platform.Installation.Install.Classes
{
    /// <summary>
    /// The default implementation for the OS interface
    /// </summary>
    public class DefaultOperatingSystem : IOperatingSystem
    {
        public string JoinPath(string lhs, string rhs)
        {
            return Path.Combine(lhs, rhs);
        }

        public void DeleteFile(string path)
        {
            File.Delete(path);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public void MoveFile(string source, string destination)
        {
            // File.Move throws if the destination already exists, so callers must delete any
            // existing destination file first.
            File.Move(source, destination);
        }

        public string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public void ValidateDirectoryPath(string path)
        {
            // Only the DirectoryInfo constructor's argument checks matter here, such as rejecting
            // a null or malformed path; it does not check that the directory exists.
            var dir = new DirectoryInfo(path);
        }
    }
}
