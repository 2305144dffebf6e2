namespace CalbeTro.Platform.Installation.Install.Interfaces
{
    /// <summary>
    /// A factory for making new instances of IInstallLogger
    /// </summary>
    public delegate IInstallLogger InstallLoggerFactory(string filepath);

    /// <summary>
    /// An Opperating System interface for dependency injection
    /// </summary>
    public interface IOperatingSystem
    {
        /// <summary>
        /// The default implementation returns rhs alone when rhs is a rooted path.
        /// </summary>
        string JoinPath(string lhs, string rhs);

        void DeleteFile(string path);

        bool FileExists(string path);

        /// <summary>
        /// The default implementation throws if the destination already exists.
        /// </summary>
        void MoveFile(string source, string destination);

        string GetFileName(string path);

        /// <summary>
        /// Throws System.Exceptions based on the destination if the path is not valid
        /// </summary>
        void ValidateDirectoryPath(string path);
    }

}
