using Sage.PI.Client.Helpers;
using Sage.PI.Client.Interfaces;

namespace Sage.PI.Client
{
    /// <summary>
    /// Test-environment wrapper that builds a test HTTP request controller and hands it to the base
    /// APIWrapper. Every public constructor ends up in the ten-argument one, so the argument checks
    /// there cover all three entry points.
    /// </summary>
    public class APIWrapperTest : APIWrapper
    {
        /// <summary>
        /// Public constructor to use for Signing Key V4 where no account Id is not added to the headers. This constructor it's the entry point to use this Api wrapper.
        /// </summary>
        /// <param name="baseEndpoint">Api base endpoint.</param>
        /// <param name="applicationName">Application name (e.g. "Sage100_2017")</param>
        /// <param name="applicationVersion">Version number of the application</param>
        /// <param name="machineId">Unique identifier for the target machine</param>
        /// <param name="userName">Sage user name. If the current user is not a Sage User then use "noname".</param>
        /// <param name="signingKeyProvider">Instance of a class, used to provide information about how to retrieve signing key/account configuration. In the sample application it's "SampleApp.RequestSigningKeyProvider"</param>
        /// <param name="logger">Instance of a class used for logging. In the sample application it's "SampleApp.ApplicationLogger" </param>
        /// <param name="companyContext">Company Id - optional.</param>
        public APIWrapperTest(
            string baseEndpoint,
            string applicationName,
            string applicationVersion,
            string machineId,
            string userName,
            ISigningKeyProvider signingKeyProvider,
            ILogger logger,
            string companyContext = null)
            : this(null, null, baseEndpoint, applicationName, applicationVersion, machineId, userName, signingKeyProvider, logger, companyContext)
        {
        }

        /// <summary>
        /// Public constructor to use for Signing Key V4 where only account Id header is populated. This constructor it's the entry point to use this Api wrapper.
        /// </summary>
        /// <param name="accountId">Account Id</param>
        /// <param name="baseEndpoint">Api base endpoint.</param>
        /// <param name="applicationName">Application name (e.g. "Sage100_2017")</param>
        /// <param name="applicationVersion">Version number of the application</param>
        /// <param name="machineId">Unique identifier for the target machine</param>
        /// <param name="userName">Sage user name. If the current user is not a Sage User then use "noname".</param>
        /// <param name="signingKeyProvider">Instance of a class, used to provide information about how to retrieve signing key/account configuration. In the sample application it's "SampleApp.RequestSigningKeyProvider"</param>
        /// <param name="logger">Instance of a class used for logging. In the sample application it's "SampleApp.ApplicationLogger" </param>
        /// <param name="companyContext">Company Id - optional.</param>
        public APIWrapperTest(
            string accountId,
            string baseEndpoint,
            string applicationName,
            string applicationVersion,
            string machineId,
            string userName,
            ISigningKeyProvider signingKeyProvider,
            ILogger logger,
            string companyContext = null)
            : this(accountId, null, baseEndpoint, applicationName, applicationVersion, machineId, userName, signingKeyProvider, logger, companyContext)
        {
        }

        /// <summary>
        /// Public constructor to use for Signing Key V4 where only account Id and company Id headers are populated. This constructor it's the entry point to use this Api wrapper.
        /// </summary>
        /// <param name="accountId">Account Id</param>
        /// <param name="companyId">Company Id</param>
        /// <param name="baseEndpoint">Api base endpoint.</param>
        /// <param name="applicationName">Application name (e.g. "Sage100_2017")</param>
        /// <param name="applicationVersion">Version number of the application</param>
        /// <param name="machineId">Unique identifier for the target machine</param>
        /// <param name="userName">Sage user name. If the current user is not a Sage User then use "noname".</param>
        /// <param name="signingKeyProvider">Instance of a class, used to provide information about how to retrieve signing key/account configuration. In the sample application it's "SampleApp.RequestSigningKeyProvider"</param>
        /// <param name="logger">Instance of a class used for logging. In the sample application it's "SampleApp.ApplicationLogger" </param>
        /// <param name="companyContext">Company Id - optional.</param>
        public APIWrapperTest(
            string accountId,
            string companyId,
            string baseEndpoint,
            string applicationName,
            string applicationVersion,
            string machineId,
            string userName,
            ISigningKeyProvider signingKeyProvider,
            ILogger logger,
            string companyContext = null)
            : base(
                  new Controllers.HttpClientRequestWrapperTest(accountId, companyId, baseEndpoint, applicationName, applicationVersion, machineId, userName, signingKeyProvider, new JsonConvertSerializationWrapper(), logger, companyContext),
                  new JsonConvertSerializationWrapper(),
                  logger)
        {
            // These checks run only after the base constructor has already built the request
            // wrapper from the same arguments, so a null or empty value fails here rather than
            // earlier. An empty string is rejected as well as null.
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(baseEndpoint), "baseEndpoint");
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(applicationName), "applicationName");
            // machineId, userName, logger, accountId and companyId are not checked here, so null
            // values reach the request wrapper unchanged.
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(applicationVersion), "applicationVersion");

            // Passing null for the signing key provider raises an error through the same
            // precondition helper.
            ArgNotNullPrecondition.ThrowIfNull(signingKeyProvider != null, "signingKeyProvider");
        }
    }
}
