/*
 * Records the outcome of an email send: a success carries no file, while a failure always carries
 * a FileInfo for the path it was created with. ForSuccess and ForFailure are the only way to build
 * one, and File throws when asked on a success.
 */
namespace CalbeTro.Platform.Support.Model
{
    using System;
    using System.IO;
    using Interfaces;

    public class EmailResult : IEmailResult
    {
        private readonly bool _success;
        private readonly FileInfo _file;

        /// <summary>
        /// Base state is success with no file; the failure constructor chains here first and then
        /// overwrites both fields.
        /// </summary>
        private EmailResult()
        { 
            _success = true;
            _file = null;
        }

        private EmailResult(string file) : this()
        {
            // Only the path text is checked; FileInfo does not require the file to exist.
            if (String.IsNullOrEmpty(file))
            {
                throw new ArgumentException("file cannot be null or empty");
            }
            _success = false;
            _file = new FileInfo(file);
        }

        public static EmailResult ForSuccess()
        {
            var success = new EmailResult();
            return success;
        }

        public static EmailResult ForFailure(string filepath)
        {
            var failure = new EmailResult(filepath);
            return failure;
        }

        #region IEmailResult Members

        public bool Success
        {
            get { return _success; }
        }

        public FileInfo File
        {
            get
            {
                // Callers must test Success first, since a file is only held for failures.
                if (Success)
                {
                    throw new InvalidOperationException("file information is not available for successful email transmissions");
                }
                return _file;
            }
        }
        

        #endregion
    }
}
