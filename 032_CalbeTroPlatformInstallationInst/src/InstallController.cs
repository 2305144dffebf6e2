using CalbeTro.Platform.Installation.Install.Classes;
using CalbeTro.Platform.Installation.Install.Interfaces;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using System;
using System.Diagnostics;
using System.IO;

namespace CalbeTro.Platform.Installation.Install
{
    /// <summary>
    /// The InstallController.
    /// </summary>
    public class InstallController
    {
        /// <summary>
        /// Contains Return Codes.
        /// </summary>
        public enum ReturnCode
        {
            /// <summary>
            /// No launch code.
            /// </summary>
            NoLaunch = -1,

            /// <summary>
            /// Success return code.
            /// </summary>
            Success = 0,

            /// <summary>
            /// Failure return code.
            /// </summary>
            Failure = 1,

            /// <summary>
            /// Success return code since a restart is required.
            /// </summary>
            SuccessRestartRequired = 3010,
        }

        /// <summary>
        /// The directory that pending updates are located in.
        /// </summary>
        private readonly string _pendingDir;

        /// <summary>
        /// The directory that installed updates are located in.
        /// </summary>
        private readonly string _installedDir;

        /// <summary>
        /// These are taken from the construction parameters once and never reassigned, so tests can
        /// substitute fakes for the process launcher, the log file and file-system access.
        /// </summary>
        private readonly IInstallerLauncher _launcher;
        private readonly IInstallLogger _logger;
        private readonly IOperatingSystem _os;

        ///  <summary>
        ///  Initializes a new instance of the <see cref="InstallController" /> class.
        /// 
        ///  Warning, for backwards compatibility, this constructor creates a ConstructionParams instance using the Default method.  If
        ///  there is an error loading or running one of the DefaultXXX classes, this individual constructor will fail otherwise InstallControllers made using the new constructor
        ///  are guaranteed to execute the ConstructionParams.Default() method BEFORE doing anything else making for better error handling.
        ///  </summary>
        /// <param name="pendingDir">specifies the complete path to the directory containing pending updates.</param>
        /// <param name="installedDir">specifies the complete path to the directory containing installed updates.</param>
        public InstallController(string pendingDir, string installedDir)
            : this(pendingDir, installedDir, ConstructionParams.Default())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallController" /> class.
        /// </summary>
        /// <param name="pendingDir">specifies the complete path to the directory containing pending updates.</param>
        /// <param name="installedDir">specifies the complete path to the directory containing installed updates.</param>
        /// <param name="cparams">initialization parameters for the InstallController</param>
        public InstallController(string pendingDir, string installedDir, ConstructionParams cparams)
        {
            // Checked before anything else, because every later step reads cparams.OS, Launcher or
            // LoggerFactory.
            if (cparams == null)
            {
                throw new ArgumentNullException("cparams");
            }

            // Both directories are validated before any field is set, so an invalid path makes
            // construction throw and no half-built controller exists.
            cparams.OS.ValidateDirectoryPath(pendingDir);
            cparams.OS.ValidateDirectoryPath(installedDir);

            _pendingDir = pendingDir;
            _installedDir = installedDir;

            _launcher = cparams.Launcher;
            // The log file always lives in the installed-updates folder, so every controller built
            // for the same installedDir appends to the same log.
            _logger = cparams.LoggerFactory.Invoke(cparams.OS.JoinPath(installedDir, "installedsoftwareupdates.log"));
            _os = cparams.OS;
        }

        /// <summary>
        /// Starts an external process to run the software update.
        /// </summary>
        /// <param name="strProcessPath">The process to execute.</param>
        /// <param name="strArguments">The arguments to send to the process, specified inside double quotes.</param>
        /// <returns>The return code of the process.</returns>
        private ReturnCode StartProcess(string strProcessPath, string strArguments)
        {
            // Stays NoLaunch when the launcher throws, and Install treats it as failure like any
            // other code it does not recognise.
            var retCode = ReturnCode.NoLaunch;   // failure to launch

            try
            {
                _logger.Info("Launching file '{0}' with arguments '{1}'", strProcessPath, strArguments);
                _launcher.Launch(strProcessPath, strArguments);
                _logger.Info("Process returned code {0}", _launcher.ExitCode);
                // The raw exit code is cast without a range check, so any code other than 0 or
                // 3010 becomes an unnamed ReturnCode value, and Install treats it as failure.
                retCode = (ReturnCode)_launcher.ExitCode;
            }
            catch (Exception ex)
            {
                // Launch errors are logged and swallowed here, so Install never sees an exception
                // from starting the package.
                _logger.Exception(ex, "Starting process {0} with arguments '{1}'", strProcessPath, strArguments);
            }

            return retCode;
        }

        /// <summary>
        /// Determines whether a path resolves to a location inside the given directory.
        /// </summary>
        /// <param name="baseDir">The directory the path must stay within.</param>
        /// <param name="path">The path to check.</param>
        /// <returns>true if the path is inside the directory.</returns>
        private static bool IsWithinDirectory(string baseDir, string path)
        {
            try
            {
                // An empty or null base directory falls back to the current working directory.
                var root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
                // The trailing separator is needed so that a sibling such as "pending2" does not
                // pass as being inside "pending".
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }

                var full = Path.GetFullPath(path);
                // The comparison ignores case, in line with Windows paths; any exception while
                // resolving either path counts as outside.
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Install a software update
        /// </summary>
        /// <param name="oSoftwareUpdateTicket">The software update to install.</param>
        /// <returns>An InstallResult struct</returns>
        public InstallResult Install(ISoftwareUpdateTicket oSoftwareUpdateTicket)
        {
            // The result starts as failure and is only replaced when the exit code is 0 or 3010.
            var result = InstallResult.ForFailure();

            // Check that the file exists;
            var file = _os.JoinPath(_pendingDir, oSoftwareUpdateTicket.Filename);
            // Path.Combine returns the ticket filename unchanged when it is rooted, and ".."
            // segments can climb out of the folder, so the resolved path is checked before
            // anything is launched.
            if (!IsWithinDirectory(_pendingDir, file))
            {
                _logger.Info("File '{0}' is not located in '{1}'", file, _pendingDir);
                return result;
            }

            if (_os.FileExists(file) == true)
            {
                // The package is run with no arguments and this call blocks until it exits.
                ReturnCode retCode = this.StartProcess(file, null);

                switch (retCode)
                {
                    case ReturnCode.Success:
                        result = InstallResult.ForSuccess();
                        break;
                    case ReturnCode.SuccessRestartRequired:
                        result = InstallResult.ForSuccessRestartRequired();
                        break;
                }

                if (result.Success == true)
                {
                    // The package keeps its file name in the installed folder, so installing the
                    // same package again replaces the earlier copy.
                    var destination = _os.JoinPath(_installedDir, _os.GetFileName(file));

                    try
                    {
                        if (_os.FileExists(destination) == true)
                        {
                            // File.Move throws when the destination exists, so any earlier copy is
                            // removed first.
                            _os.DeleteFile(destination);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed delete is only logged; the move below is still attempted and
                        // will most likely fail and be logged as well.
                        _logger.Exception(ex, "deleting file {0}", destination);
                    }

                    try
                    {
                        _os.MoveFile(file, destination);
                    }
                    catch (Exception ex)
                    {
                        // A failed move does not change the result: the install still reports
                        // success and the package stays in the pending folder.
                        _logger.Exception(ex, "moving file {0} to {1}", file, destination);
                    }
                }
            }
            else
            {
                _logger.Info("File '{0}' does not exist", file);
            }

            return result;
        }

        /// <summary>
        /// The parameters used to construct an InstallController.
        /// </summary>
        public sealed class ConstructionParams
        {
            /// <summary>
            /// Gets Or sets the IInstallerLauncher object, this value must be non null
            /// </summary>
            public IInstallerLauncher Launcher;

            /// <summary>
            /// Gets OR sets the factory for the IInstallLogger object, this value must be non null
            /// </summary>
            public InstallLoggerFactory LoggerFactory;

            /// <summary>
            /// Gets OR sets the OS interaction object for file interactions.  This value must be non null when starting the InstallController
            /// </summary>
            public IOperatingSystem OS;

            /// <summary>
            /// Private constructor.  Use Default() to get the initial parameters for the InstallController object
            /// </summary>
            private ConstructionParams()
            {
            }

            /// <summary>
            /// Returns the default set of C'tor parameters for an InstallController.
            /// </summary>
            /// <returns>Default InstallController C'tor Parameters</returns>
            public static ConstructionParams Default()
            {
                // Builds the production implementations; it is the only way to get an instance,
                // and callers may then replace individual fields.
                return new ConstructionParams()
                {
                    Launcher = new InstallerLauncher(),
                    LoggerFactory = (filepath) => new InstallLogger(filepath),
                    OS = new DefaultOperatingSystem()
                };
            }
        }
    }
}
