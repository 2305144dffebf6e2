namespace CalbeTro.Platform.Installation.Install.Interfaces
{
    /// <summary>
    /// An interface for Launching installers
    /// </summary>
    public interface IInstallerLauncher
    {
        /// <summary>
        /// Launch the launcher
        /// </summary>
        /// <param name="filename">The filename to launch</param>
        /// <param name="arguments">Arguments to give the installer</param>
        void Launch(string filename, string arguments);

        /// <summary>
        /// Gets The ExitCode for the Launch() call
        /// </summary>
        int ExitCode { get; }
    }
}
