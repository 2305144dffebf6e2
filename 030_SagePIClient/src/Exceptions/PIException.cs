using System;
using System.Net;

namespace Sage.PI.Client.Exceptions {
    /// <summary>
    /// Describes the Error which may occur during communication with the Platform Interface Service endpoint.
    /// </summary>
    public class PIException : Exception {

        /// <summary>
        /// Carries the HTTP status of the failed call alongside the message.
        /// </summary>
        public PIException(string message, HttpStatusCode statusCode) : base(message) {
            StatusCode = statusCode;
        }

        /// <summary>
        /// The HttpStatusCode in regards to the saved error while communicating with the Platform Interface
        /// </summary>
        public HttpStatusCode StatusCode { get; private set; }
    }
}
