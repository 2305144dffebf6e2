namespace CalbeTro.Platform.Installation.Install.Interfaces
{
    /// <summary>
    /// Install Result struct
    /// </summary>
    public struct InstallResult
    {
        /// <summary>
        /// Success?
        /// </summary>
        public readonly bool Success;

        /// <summary>
        /// Restart Required?
        /// </summary>
        public readonly bool RestartRequired;

        /// <summary>
        /// Private so that only the three factory methods below can create a result; restart
        /// without success is never produced.
        /// </summary>
        private InstallResult(bool success, bool restartRequired)
        {
            this.Success=success;
            this.RestartRequired=restartRequired;
        }

        /// <summary>
        /// Create For Success
        /// </summary>
        /// <returns>Result for Successfull Install without Restart</returns>
        public static InstallResult ForSuccess()
        {
            return new InstallResult(true, false);
        }

        /// <summary>
        /// Create For Success with restart
        /// </summary>
        /// <returns>Result for Successfull Install with Restart</returns>
        public static InstallResult ForSuccessRestartRequired()
        {
            return new InstallResult(true, true);
        }

        /// <summary>
        /// Create For Failure
        /// </summary>
        /// <returns>Result for Failed Install</returns>
        public static InstallResult ForFailure()
        {
            // The default struct value equals this failure result.
            return new InstallResult(false, false);
        }
    }
}
