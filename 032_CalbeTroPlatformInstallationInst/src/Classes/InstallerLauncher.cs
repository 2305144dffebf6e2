using CalbeTro.Platform.Installation.Install.Interfaces;
using System.Diagnostics;

namespace CalbeTro.Platform.Installation.Install.Classes
{
    /// <summary>
    /// Installer of software updates.
    /// </summary>
    public class InstallerLauncher : IInstallerLauncher
    {
        /// <summary>
        /// The resulting exit code of the last process.
        /// </summary>
        private int _exitCode;

        /// <summary>
        /// Launch Manual file
        /// </summary>
        /// <param name="filename">The file to launch</param>
        /// <param name="arguments">The arguments to pass to the file.</param>
        public void Launch(string filename, string arguments)
        {
            // Reset first so that, if Start throws, ExitCode reports -1 rather than the previous
            // run's code.
            _exitCode = -1; // failure to launch

            var proc = new Process();
            proc.StartInfo.FileName = filename;
            proc.StartInfo.Arguments = arguments;
            proc.Start();
            // Waits with no timeout, so an installer that never exits blocks the caller
            // indefinitely.
            proc.WaitForExit();
            _exitCode = proc.ExitCode;
        }

        /// <summary>
        /// Meaningful only after Launch; before the first call it is 0.
        /// </summary>
        public int ExitCode { get { return _exitCode; } }
    }
}
