// Stand-in for the vendor's PaymentCloud client library (namespaces Sage.CloudServices.Client.*): only the types
// and members 029 (SageInvoiceIntegrationClientWrapper) calls. The factory keeps what it is given and hands it to
// the client it creates; the payments calls themselves are not made by 029's managed code.
using System.Collections.Generic;
using Sage.CloudServices.Client.Common.Interfaces;

namespace Sage.CloudServices.Client.Common.Interfaces
{
    public interface IKeyStorage { }
    public interface IAccessTokenProvider { }
    public interface ILogger { }
}

namespace Sage.CloudServices.Client.Common.Defaults
{
    public class DefaultCloudServiceDetails
    {
        public string AdminUserID { get; set; }
        public string APIAuthEndpoint { get; set; }
        public string APIKey { get; set; }
        public string APIPaymentsInEndpoint { get; set; }
        public string APITokenServiceEndpoint { get; set; }
        public IDictionary<string, string> ClientData { get; set; }
        public string CompanyID { get; set; }
        public IDictionary<string, string> LicenseData { get; set; }
        public string ProductID { get; set; }
        public string ProviderHeader { get; set; }
        public string OrgID { get; set; }
        public IKeyStorage SigningKey { get; set; }
    }
}

namespace Sage.CloudServices.Client.PaymentCloud.Models
{
    public class AccountContact
    {
        public string accountId { get; set; }
        public string emailAddress { get; set; }
        public string name { get; set; }
    }
}

namespace Sage.CloudServices.Client.PaymentCloud.BusinessLogic
{
    public class ApiWrapper
    {
        internal ApiWrapper(ApiWrapperFactory settings) { Settings = settings; }

        /// <summary>The factory settings this client was created with.</summary>
        public ApiWrapperFactory Settings { get; }
    }

    public class ApiWrapperFactory
    {
        public string AuthBaseAddress { get; private set; }
        public string PaymentsInBaseAddress { get; private set; }
        public string ProductHeader { get; private set; }
        public IAccessTokenProvider AccessTokenProvider { get; private set; }
        public IKeyStorage KeyStorage { get; private set; }
        public ILogger Logger { get; private set; }
        public ILogger RequestAuditor { get; private set; }

        public void SetCloudServiceAPIAuthBaseAddress(string address) => AuthBaseAddress = address;
        public void SetCloudServiceAPIPaymentsInBaseAddress(string address) => PaymentsInBaseAddress = address;
        public void SetProductHeader(string header) => ProductHeader = header;
        public void SetAccessTokenProvider(IAccessTokenProvider provider) => AccessTokenProvider = provider;
        public void SetKeyStorage(IKeyStorage storage) => KeyStorage = storage;
        public void SetLogger(ILogger logger) => Logger = logger;
        public void SetRequestAuditor(ILogger auditor) => RequestAuditor = auditor;

        public ApiWrapper CreateApiWrapper() => new ApiWrapper((ApiWrapperFactory)MemberwiseClone());
    }
}
