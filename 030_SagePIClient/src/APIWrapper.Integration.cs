/*
 * Turns a redirect URI from integration setup into an IntegrationSetupResult by reading its query
 * string. A status of "failure" yields a failed result carrying the error and description
 * parameters, a status of "success" yields a successful one, and any other status or none at all
 * yields null.
 */
using System;
using System.Web;
using Sage.PI.Client.Models.Integration;

namespace Sage.PI.Client
{
    public class IntegrationSetupResult
    {
        /// <summary>
        /// error and errorDescription default to null, which is what a success result carries.
        /// </summary>
        public IntegrationSetupResult(bool isSuccess, string error = null, string errorDescription = null)
        {
            IsSuccess = isSuccess;
            this.error = error;
            this.errorDescription = errorDescription;
        }

        public bool IsSuccess { get; private set; }

        public string error { get; private set; }

        public string errorDescription { get; private set; }
    }

    public class IntegrationSetupUrlChecker
    {
        private const string _statusParameter = "status";
        private const string _successStatus = "success";
        private const string _failureStatus = "failure";
        private const string _error = "error";
        private const string _errorDescription = "description";

        /// <summary>
        /// Throws ArgumentNullException when uri is null. Matching is exact and case-sensitive, so
        /// "?status=Success" or a missing status returns null rather than a result.
        /// </summary>
        public IntegrationSetupResult CheckUrlForIntegrationResult(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            // uri.Query includes the leading '?', which ParseQueryString skips, and values come
            // back URL-decoded.
            var queryParameters = HttpUtility.ParseQueryString(uri.Query);

            if (IsFailure(queryParameters))
            {
                // Either parameter may be absent, in which case the indexer returns null.
                var error = queryParameters[_error];
                var errorDescription = queryParameters[_errorDescription];

                return new IntegrationSetupResult(false, error, errorDescription);
            }
            else if(IsSuccessful(queryParameters))
            {
                return new IntegrationSetupResult(true);
            }

            return null;
        }

        private bool IsSuccessful(System.Collections.Specialized.NameValueCollection query)
        {
            return query[_statusParameter] == _successStatus;
        }

        private bool IsFailure(System.Collections.Specialized.NameValueCollection query)
        {
            return query[_statusParameter] == _failureStatus;
        }
    }
}
