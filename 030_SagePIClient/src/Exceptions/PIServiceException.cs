using System.Net;
using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Exceptions {
    /// <summary>
    /// Describes the Error which may occur during communication with the Platform Interface Service endpoint.
    /// </summary>
    public class PIServiceException : PIException {

        /// <summary>
        /// errors is stored as given and may be null. StatusCode comes from PIException.
        /// </summary>
        public PIServiceException(string message, HttpStatusCode statusCode, PIError[] errors) : base(message, statusCode) {
            Errors = errors;
        }

        /// <summary>
        /// Error(s) which may have occurred during communication with the Platform Interface
        /// </summary>
        public PIError[] Errors { get; private set; }
    }
}
