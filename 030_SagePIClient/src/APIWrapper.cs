using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Sage.PI.Client.Extensions;
using Sage.PI.Client.Helpers;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Account;
using Sage.PI.Client.Models.Company;
using Sage.PI.Client.Models.Customer;
using Sage.PI.Client.Models.Generic;
using Sage.PI.Client.Models.Instruction;
using Sage.PI.Client.Models.Integration;
using Sage.PI.Client.Models.Mandate;
using Sage.PI.Client.Models.Origin;
using Sage.PI.Client.Models.Payment;
using Sage.PI.Client.Models.Settlement;
using Sage.PI.Client.Models.Time;
using Sage.PI.Client.Controllers;

namespace Sage.PI.Client
{
    /// <summary>
    /// Each public method awaits exactly one controller call, or builds a query dictionary and
    /// hands it to the matching raw query method. Nothing here catches, retries or caches, so any
    /// exception from a controller reaches the caller unchanged.
    /// </summary>
    public class APIWrapper : IAPIWrapper
    {
        /// <summary>
        /// These are assigned once in the injecting constructor and never replaced.
        /// </summary>
        readonly AccountController _accountController;
        readonly CompanyController _companyController;
        readonly IntegrationController _integrationController;
        readonly MandateController _mandateController;
        readonly PaymentController _paymentController;
        readonly CustomerController _customerController;
        readonly SettlementController _settlementController;
        readonly TimeController _timeController;

        /// <summary>
        /// Neither an account id nor a company id is given, and both are passed on as null. The
        /// remaining arguments are validated by the full constructor.
        /// </summary>
        public APIWrapper(
            string baseEndpoint,
            string applicationName,
            string applicationVersion,
            string machineId,
            string userName,
            ISigningKeyProvider signingKeyProvider,
            ILogger logger,
            string companyContext = null)
            :
            this(
                null,
                null,
                baseEndpoint,
                applicationName,
                applicationVersion,
                machineId,
                userName,
                signingKeyProvider,
                logger,
                companyContext)
        {
        }

        /// <summary>
        /// An account id is given but no company id, which is passed on as null.
        /// </summary>
        public APIWrapper(
            string accountId,
            string baseEndpoint,
            string applicationName,
            string applicationVersion,
            string machineId,
            string userName,
            ISigningKeyProvider signingKeyProvider,
            ILogger logger,
            string companyContext = null)
            :
            this(
                accountId,
                null,
                baseEndpoint,
                applicationName,
                applicationVersion,
                machineId,
                userName,
                signingKeyProvider,
                logger,
                companyContext)
        {
        }

        /// <summary>
        /// Two separate JsonConvertSerializationWrapper instances are created: one goes into the
        /// request wrapper and the other to the controllers. accountId and companyId may be null
        /// here, because the shorter overloads pass null for them.
        /// </summary>
        public APIWrapper(
            string accountId,
            string companyId,
            string baseEndpoint,
            string applicationName,
            string applicationVersion,
            string machineId,
            string userName,
            ISigningKeyProvider signingKeyProvider,
            ILogger logger,
            string companyContext = null) :
            this(
                new HttpClientRequestWrapper(accountId,
                                             companyId,
                                             baseEndpoint,
                                             applicationName,
                                             applicationVersion,
                                             machineId,
                                             userName,
                                             signingKeyProvider,
                                             new JsonConvertSerializationWrapper(),
                                             logger,
                                             companyContext),
                new JsonConvertSerializationWrapper(),
                logger)
        {
            // These checks run only after the chained constructor has already built the request
            // wrapper and every controller, because C# runs the this(...) call before this body.
            // Anything HttpClientRequestWrapper throws for the same bad input therefore surfaces
            // first. Each call passes the condition a valid argument meets, not the argument
            // itself, so an empty string fails just as null does. machineId, userName, accountId,
            // companyId and companyContext are not checked here.
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(baseEndpoint), "baseEndpoint");
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(applicationName), "applicationName");
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(applicationVersion), "applicationVersion");
            // Only a null key provider is rejected; nothing here asks it for a key, so a provider
            // that cannot supply one is accepted at construction.
            ArgNotNullPrecondition.ThrowIfNull(signingKeyProvider != null, "signingKeyProvider");
        }

        /// <summary>
        /// This constructor checks nothing, so a null requestWrapper or serializationWrapper is
        /// handed to every controller as is. All eight controllers receive the same three
        /// instances. Whatever state the request wrapper holds, such as the ids passed to
        /// HttpClientRequestWrapper by the constructor above, applies to every call made through
        /// this object.
        /// </summary>
        public APIWrapper(
            IRequestWrapper requestWrapper,
            IJsonSerializationWrapper serializationWrapper,
            ILogger logger)
        {
            _accountController = new AccountController(
                requestWrapper,
                serializationWrapper,
                logger);
            _companyController = new CompanyController(
                requestWrapper,
                serializationWrapper,
                logger);
            _integrationController = new IntegrationController(
                requestWrapper,
                serializationWrapper,
                logger);
            _mandateController = new MandateController(
                requestWrapper,
                serializationWrapper,
                logger);
            _paymentController = new PaymentController(
                requestWrapper,
                serializationWrapper,
                logger);
            _customerController = new CustomerController(
                requestWrapper,
                serializationWrapper,
                logger);
            _settlementController = new SettlementController(
                requestWrapper,
                serializationWrapper,
                logger);
            _timeController = new TimeController(
                requestWrapper,
                serializationWrapper,
                logger);
        }

        #region ACCOUNTS

        public async Task<AccountCreationResponse> PostAccount(AccountRequest account)
        {
            return await _accountController.PostAccount(account);
        }

        /// <summary>
        /// access data relating to the specified account, determined by the supplied sageSerialNumber or sageAccountNumber
        /// </summary>
        /// <param name="sageSerialNumber">sageSerialNumber of the sage account to which the account to get relates to</param>
        /// <param name="sageAccountNumber">sageAccountNumber of the sage account to which the account to get relates to</param>
        /// <returns></returns>
        public async Task<AccountResponse> GetAccount(string sageSerialNumber, string sageAccountNumber)
        {
            return await _accountController.GetAccount(sageSerialNumber, sageAccountNumber);
        }

        /// <summary>
        /// execute a reset of the signing key of this account
        /// this method is deprecated and will be removed in the future. Please start using the more secure method ManualKeyReset.
        /// </summary>
        /// <param name="resetKeyByAccountIdInstructionRequest">the request details for the reset instruction</param>
        /// <returns></returns>
        [Obsolete("This method is deprecated and will be removed in the future. Please start using the more secure method ManualKeyReset.", false)]
        public async Task<ResetKeyInstructionResponse> ResetSigningKey(ResetKeyByAccountIdInstructionRequest resetKeyByAccountIdInstructionRequest)
        {
            // The Obsolete attribute is set to warn rather than error, so existing callers still
            // compile. Which overload runs depends on the static type of the request: by account
            // id here, and by serial number further down.
            return await _accountController.ResetSigningKey(resetKeyByAccountIdInstructionRequest);
        }

        /// <summary>
        /// execute a manual reset of the signing key of this account
        /// </summary>
        /// <param name="manualKeyResetByAccountIdInstructionRequest">the request details for the reset instruction</param>
        /// <returns></returns>
        public async Task<ManualKeyResetInstructionResponse> ManualKeyReset(ManualKeyResetByAccountIdInstructionRequest manualKeyResetByAccountIdInstructionRequest)
        {
            return await _accountController.ManualKeyReset(manualKeyResetByAccountIdInstructionRequest);
        }

        /// <summary>
        /// execute a reset of the signing key of the account, identified by serial number, to which this account belongs to
        /// this method is deprecated and will be removed in the future. Please start using the more secure method ManualKeyReset.
        /// </summary>
        /// <param name="resetKeyBySageSerialNumberInstructionRequest">the request details for the reset instruction</param>
        /// <returns></returns>
        [Obsolete("This method is deprecated and will be removed in the future. Please start using the more secure method ManualKeyReset.", false)]
        public async Task<ResetKeyInstructionResponse> ResetSigningKey(ResetKeyBySageSerialNumberInstructionRequest resetKeyBySageSerialNumberInstructionRequest)
        {
            return await _accountController.ResetSigningKey(resetKeyBySageSerialNumberInstructionRequest);
        }

        /// <summary>
        /// execute a manual reset of the signing key of the account, identified by serial number, to which this account belongs to
        /// </summary>
        /// <param name="manualKeyResetBySerialNumberInstructionRequest">the request details for the reset instruction</param>
        /// <returns></returns>
        public async Task<ManualKeyResetInstructionResponse> ManualKeyReset(ManualKeyResetBySerialNumberInstructionRequest manualKeyResetBySerialNumberInstructionRequest)
        {
            return await _accountController.ManualKeyReset(manualKeyResetBySerialNumberInstructionRequest);
        }

        /// <summary>
        /// Get the signing key provided by the service after a manual reset key request
        /// </summary>
        /// <returns></returns>
        public async Task<SigningKey> GetSigningKey()
        {
            return await _accountController.GetSigningKey();
        }

        #endregion

        #region COMPANIES

        /// <summary>
        /// create a new company within the PI
        /// </summary>
        /// <param name="company">the company relating to the request</param>
        /// <returns></returns>
        public async Task<CompanyResponse> PostCompany(CompanyRequest company)
        {
            return await _companyController.PostCompany(company);
        }

        /// <summary>
        /// access data relating to the specified company with the provided companyId
        /// </summary>
        /// <param name="companyId">the id of the company that you wish to get</param>
        /// <returns></returns>
        public async Task<CompanyResponse> GetCompany(string companyId)
        {
            return await _companyController.GetCompany(companyId);
        }

        /// <summary>
        /// access data relating to the specified company with the provided sageCompanyId
        /// </summary>
        /// <param name="sageCompanyId">the sage id of the company that you wish to get</param>
        /// <returns></returns>
        public async Task<CompanyResponse> GetCompanyBySageCompanyId(string sageCompanyId)
        {
            return await _companyController.GetCompanyBySageCompanyId(sageCompanyId);
        }

        #endregion

        #region INTEGRATIONS

        /// <summary>
        /// initiate an Integration Workflow to generate a Billing Authority URI at a specified Billing Authority
        /// </summary>
        /// <param name="integrationSetup">the request to setup the integration</param>
        /// <returns></returns>
        public async Task<IntegrationSetupResponse> GetIntegrationSetup(IntegrationSetupRequest integrationSetup)
        {
            return await _integrationController.GetIntegrationSetup(integrationSetup);
        }

        /// <summary>
        /// create a new reusable Link to a mandate
        /// </summary>
        /// <param name="reusableLink">the reusable link request details for the associated mandate</param>
        /// <returns></returns>
        public async Task<ReusableLinkResponse> CreateReusableLink(ReusableLinkRequest reusableLink)
        {
            return await _integrationController.CreateReusableLink(reusableLink);
        }

        /// <summary>
        /// access data relating to the specified reusable link associated with the specified mandate 
        /// </summary>
        /// <param name="reusableLink">the reusable link request to use to retreive the link details for the associated mandate</param>
        /// <returns></returns>
        public async Task<ReusableLinkResponse> GetReusableLink(ReusableLinkRequest reusableLink)
        {
            return await _integrationController.GetReusableLink(reusableLink);
        }

        /// <summary>
        /// delete reusable link for specified mandate
        /// </summary>
        /// <param name="reusableLink">the reusable link request specified to the associated mandate to be deleted</param>
        /// <returns></returns>
        public async Task<EmptyResponse> DeleteReusableLink(ReusableLinkRequest reusableLink)
        {
            return await _integrationController.DeleteReusableLink(reusableLink);
        }

        #endregion

        #region MANDATES

        /// <summary>
        /// access data relating to the specified mandate
        /// </summary>
        /// <param name="mandateId">the id of the mandate that you wish to get</param>
        /// <returns></returns>
        public async Task<MandateResponse> GetMandate(string mandateId)
        {
            return await _mandateController.GetMandate(mandateId);
        }

        /// <summary>
        /// create a new mandate on the PI
        /// </summary>
        /// <param name="mandate">the mandate request details that you wish to use when creating the new mandate</param>
        /// <returns></returns>
        public async Task<MandateResponse> PostMandate(MandateRequest mandate)
        {
            return await _mandateController.PostMandate(mandate);
        }

        /// <summary>
        /// cancels the specified mandate
        /// </summary>
        /// <param name="mandateId">the if of the mandate that you wish to cancel</param>
        /// <returns></returns>
        public async Task<InstructionResponse> CancelMandate(string mandateId)
        {
            return await _mandateController.CancelMandate(mandateId);
        }

        /// <summary>
        /// executes a mandate email send instruction for the specified mandate
        /// </summary>
        /// <param name="mandateId">the id of the mandate that needs to have a mandate email for it to be sent</param>
        /// <returns></returns>
        public async Task<InstructionResponse> SendMandateEmail(string mandateId)
        {
            return await _mandateController.SendMandateEmail(mandateId);
        }

        /// <summary>
        /// query the list of mandates of the specified customer
        /// </summary>
        /// <param name="customerId">the id of the customer whose mandates you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the mandates for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<MandateResponseCollection> QueryMandatesByCustomerId(string customerId, int pageNumber = 0, int pageSize = 20)
        {
            // Paging keys are added only when they differ from the defaults. pageNumber is sent
            // only when above zero, and the page size is sent only when it is not 20, under the
            // key "size" rather than "pageSize". With pageNumber 0 and pageSize 20 the query holds
            // just customerId; with 2 and 50 it holds customerId, pageNumber=2 and size=50. A
            // negative pageNumber is dropped, so it asks for the same page as 0, while a pageSize
            // of 0 or below is still sent. The customerId entry is added even when it is null or
            // empty.
            return await this.QueryMandates(new Dictionary<string, string>() { { "customerId", customerId } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// query the list of mandates of the customer with the specified reference
        /// </summary>
        /// <param name="customerReference">the reference of the customer whose mandates you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the mandates for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<MandateResponseCollection> QueryMandatesByCustomerReference(string customerReference, int pageNumber = 0, int pageSize = 20)
        {
            return await this.QueryMandates(new Dictionary<string, string>() { { "customerReference", customerReference } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// query the list of mandates with the specified status
        /// </summary>
        /// <param name="status">the status of the mandates that you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the mandates for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<MandateResponseCollection> QueryMandatesByMandateStatus(MandateStatus status, int pageNumber = 0, int pageSize = 20)
        {
            // The status is sent as the enum member name from ToString, not any name a JSON
            // serializer attribute might give it. Renaming an enum member changes the value sent
            // in the query.
            return await this.QueryMandates(new Dictionary<string, string>() { { "status", status.ToString() } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// query the list of mandates requested on or after the specified date
        /// </summary>
        /// <param name="requestedDateSince">the earliest requested date of the mandates that you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the mandates for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<MandateResponseCollection> QueryMandatesOnOrAfterRequestedDate(DateTime requestedDateSince, int pageNumber = 0, int pageSize = 20)
        {
            // The date is converted to UTC before formatting, and a DateTime of kind Local or
            // Unspecified is shifted by the machine's offset: at UTC+2, 09:00 local goes out as
            // 07:00. The "s" format writes year-month-day, "T", then hours, minutes and seconds,
            // with no zone suffix and no fractions, so 07:00:45.900 is sent as 07:00:45. The
            // string itself carries no marker that it is UTC.
            return await this.QueryMandates(new Dictionary<string, string>() { { "requestedDateSince", requestedDateSince.ToUniversalTime().ToString("s") } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// query the list of mandates on a particular page index of the overall results
        /// </summary>
        /// <param name="pageNumber">the index of the page that you wish to query the mandates for</param>
        /// <returns></returns>
        public async Task<MandateResponseCollection> QueryMandatesByPageNumber(int pageNumber)
        {
            // Unlike the filter methods, pageNumber is always sent here, including 0 and negative
            // values, and no size key is added.
            return await this.QueryMandates(new Dictionary<string, string>() { { "pageNumber", pageNumber.ToString() } });
        }

        /// <summary>
        /// query the list of mandates on a particular page index of the overall results with a certain page size
        /// </summary>
        /// <param name="pageNumber">the index of the page that you wish to query the mandates for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<MandateResponseCollection> QueryMandatesByPageNumberAndSize(int pageNumber, int pageSize)
        {
            // Both keys are always sent, even for pageNumber 0 or pageSize 20, so the query
            // differs from the one the filter methods build for the same values.
            return await this.QueryMandates(new Dictionary<string, string>() { { "pageNumber", pageNumber.ToString() }, { "size", pageSize.ToString() } });
        }

        /// <summary>
        /// user the builder format to enter any combination of filters to build a query and query the list of mandates
        /// </summary>
        /// <returns></returns>
        public async Task<MandateResponseCollection> QueryMandatesByAnyCombinedFilters(
            string customerId = null,
            string customerReference = null,
            MandateStatus? status = null,
            DateTime? requestedDateSince = null,
            DateTime? updatedDateSince = null,
            Origin? origin = null,
            int pageNumber = 0,
            int pageSize = 20)
        {
            // Every filter is optional. A null or empty string, or a null enum or date, leaves its
            // key out, so a call with no arguments passes an empty dictionary rather than null.
            // Status and origin go out as enum member names, and dates as UTC in the "s" format,
            // as in the single-filter methods; paging follows the same default-skipping rule. Any
            // combination of keys can be built here; whether the service accepts a given
            // combination is not checked.
            return await this.QueryMandates(new Dictionary<string, string>()
            .AddIfPredicate("customerId", customerId, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("customerReference", customerReference, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("status", status != null ? status.ToString() : null, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("requestedDateSince", requestedDateSince != null ? requestedDateSince.Value.ToUniversalTime().ToString("s") : null, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("updatedDateSince", updatedDateSince != null ? updatedDateSince.Value.ToUniversalTime().ToString("s") : null, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("origin", origin != null ? origin.ToString() : null, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20)
            );
        }

        /// <summary>
        /// query the list of mandates with the provided queryParams using raw query params
        /// </summary>
        /// <param name="queryParams">a dictionary of query parameters where the key and value are query parameter name and value respectfully</param>
        /// <returns></returns>
        public async Task<MandateResponseCollection> QueryMandates(Dictionary<string, string> queryParams = null)
        {
            // The dictionary is passed on unchanged, and the null default reaches the controller
            // as null. Key names must match what the service expects, for example "size" for the
            // page size.
            return await _mandateController.QueryMandates(queryParams);
        }
        #endregion

        #region PAYMENTS

        /// <summary>
        /// query the list of payments of the specified mandate
        /// </summary>
        /// <param name="mandateId">the id of the mandate whose payments you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the payments for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPaymentsByMandateId(string mandateId, int pageNumber = 0, int pageSize = 20)
        {
            // Paging follows the same rule as the mandate queries: pageNumber is sent only above
            // zero, and size only when it is not 20. mandateId is added even when it is null or
            // empty.
            return await this.QueryPayments(new Dictionary<string, string>() { { "mandateId", mandateId } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// query the list of payments with the specified status
        /// </summary>
        /// <param name="status">the status of the payments that you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the payments for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPaymentsByPaymentStatus(PaymentStatus status, int pageNumber = 0, int pageSize = 20)
        {
            // As with mandates, the payment status goes out as its enum member name.
            return await this.QueryPayments(new Dictionary<string, string>() { { "status", status.ToString() } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// query the list of payments on a particular page index of the overall results
        /// </summary>
        /// <param name="pageNumber">the index of the page that you wish to query the payments for</param>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPaymentsByPageNumber(int pageNumber)
        {
            return await this.QueryPayments(new Dictionary<string, string>() { { "pageNumber", pageNumber.ToString() } });
        }

        /// <summary>
        /// query the list of payments on a particular page index of the overall results with a certain page size
        /// </summary>
        /// <param name="pageNumber">the index of the page that you wish to query the payments for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPaymentsByPageNumberAndSize(int pageNumber, int pageSize)
        {
            return await this.QueryPayments(new Dictionary<string, string>() { { "pageNumber", pageNumber.ToString() }, { "size", pageSize.ToString() } });
        }

        /// <summary>
        /// query the list of payments with the specified invoice reference
        /// </summary>
        /// <param name="invoiceReference">the invoice reference of the payments that you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the payments for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPaymentsByInvoiceReference(string invoiceReference, int pageNumber = 0, int pageSize = 20)
        {
            // The reference is added exactly as given, so an empty string is sent as an empty
            // filter value rather than being left out.
            return await this.QueryPayments(new Dictionary<string, string>() { { "invoiceReference", invoiceReference } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// query the list of payments of the specified settlement
        /// </summary>
        /// <param name="settlementId">the id of the settlement whose payments you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the payments for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPaymentsBySettlementId(string settlementId, int pageNumber = 0, int pageSize = 20)
        {
            return await this.QueryPayments(new Dictionary<string, string>() { { "settlementId", settlementId } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// query the list of payments of the specified customer
        /// </summary>
        /// <param name="customerId">the id of the customer whose payments you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the payments for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPaymentsByCustomerId(string customerId, int pageNumber = 0, int pageSize = 20)
        {
            return await this.QueryPayments(new Dictionary<string, string>() { { "customerId", customerId } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// query the list of payments of the customer with the specified reference
        /// </summary>
        /// <param name="customerReference">the reference of the customer whose payments you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the payments for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPaymentsByCustomerReference(string customerReference, int pageNumber = 0, int pageSize = 20)
        {
            return await this.QueryPayments(new Dictionary<string, string>() { { "customerReference", customerReference } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// query the list of payments created on or after the specified date
        /// </summary>
        /// <param name="createdDateSince">the earliest created date of the payments that you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the payments for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPaymentsOnOrAfterCreatedDate(DateTime createdDateSince, int pageNumber = 0, int pageSize = 20)
        {
            // createdDateSince is converted to UTC and written in the "s" format with whole
            // seconds and no zone suffix, the same as the mandate date filter.
            return await this.QueryPayments(new Dictionary<string, string>() { { "createdDateSince", createdDateSince.ToUniversalTime().ToString("s") } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// user the builder format to enter any combination of filters to build a query and query the list of payments
        /// </summary>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPaymentsByAnyCombinedFilters(
            string mandateId = null,
            string customerId = null,
            string customerReference = null,
            PaymentStatus? status = null,
            string invoiceReference = null,
            DateTime? createdDateSince = null,
            DateTime? updatedDateSince = null,
            string settlementId = null,
            Origin? origin = null,
            int pageNumber = 0,
            int pageSize = 20)
        {
            // The same rules apply as in the combined mandate query. Empty or null filters are
            // left out, enums are sent by member name, dates are sent as UTC in the "s" format,
            // and paging keys appear only when they differ from 0 and 20. With every argument at
            // its default, an empty dictionary is passed, not null.
            return await this.QueryPayments(new Dictionary<string, string>()
            .AddIfPredicate("mandateId", mandateId, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("customerId", customerId, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("customerReference", customerReference, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("status", status != null ? status.ToString() : null, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("invoiceReference", invoiceReference, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("createdDateSince", createdDateSince != null ? createdDateSince.Value.ToUniversalTime().ToString("s") : null, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("updatedDateSince", updatedDateSince != null ? updatedDateSince.Value.ToUniversalTime().ToString("s") : null, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("settlementId", settlementId, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("origin", origin != null ? origin.ToString() : null, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20)
            );
        }

        /// <summary>
        /// query the list of payments with the provided queryParams using raw query params
        /// </summary>
        /// <param name="queryParams">a dictionary of query parameters where the key and value are query parameter name and value respectfully</param>
        /// <returns></returns>
        public async Task<PaymentResponseCollection> QueryPayments(Dictionary<string, string> queryParams = null)
        {
            // The dictionary is passed through untouched, so the caller supplies the exact key
            // names, such as "size" for the page size.
            return await _paymentController.QueryPayments(queryParams);
        }

        /// <summary>
        /// access data relating to the specified payment
        /// </summary>
        /// <param name="paymentId">the id of the payment you wish to get</param>
        /// <returns></returns>
        public async Task<PaymentResponse> GetPayment(string paymentId)
        {
            return await _paymentController.GetPayment(paymentId);
        }

        /// <summary>
        /// create a new payment on the PI
        /// </summary>
        /// <param name="payment">the payment request details for the payment that you wish to create</param>
        /// <returns></returns>
        public async Task<PaymentResponse> PostPayment(PaymentRequest payment)
        {
            return await _paymentController.PostPayment(payment);
        }

        /// <summary>
        /// cancels the specified payment
        /// </summary>
        /// <param name="paymentId">the id of the payment that you wish to cancel</param>
        /// <returns></returns>
        public async Task<InstructionResponse> CancelPayment(string paymentId)
        {
            return await _paymentController.CancelPayment(paymentId);
        }

        /// <summary>
        /// retries payment on the specified payment.
        /// this relates to payments that need to be retried due to issues in the collection attempt of the payment funds
        /// </summary>
        /// <param name="paymentId">the id of the payment that you wish to retry collection on</param>
        /// <returns></returns>
        public async Task<InstructionResponse> RetryPayment(string paymentId)
        {
            return await _paymentController.RetryPayment(paymentId);
        }
        #endregion

        #region CUSTOMERS

        /// <summary>
        /// access data relating to the specified customer
        /// </summary>
        /// <param name="customerId">the id of the customer that you wish to get</param>
        /// <returns></returns>
        public async Task<CustomerResponse> GetCustomer(string customerId)
        {
            return await _customerController.GetCustomer(customerId);
        }

        /// <summary>
        /// updates the specified customer fields that you request
        /// </summary>
        /// <param name="customerId">the id of the customer that you wish to update</param>
        /// <param name="customerRequest">the details that you wish to update for the customer with the specified id. Do not populate the properties that you do not wish to update</param>
        /// <returns></returns>
        public async Task<CustomerResponse> PatchCustomer(string customerId, CustomerRequest customerRequest)
        {
            return await _customerController.PatchCustomer(customerId, customerRequest);
        }
        #endregion

        #region SETTLEMENTS

        /// <summary>
        /// access data relating to the specified settlement
        /// </summary>
        /// <param name="settlementId">the id of the settlement that you wish to get</param>
        /// <returns></returns>
        public async Task<SettlementResponse> GetSettlement(string settlementId)
        {
            return await _settlementController.GetSettlement(settlementId);
        }

        /// <summary>
        /// query the list of settlement with the provided queryParams using raw query params
        /// </summary>
        /// <param name="queryParams">a dictionary of query parameters where the key and value are query parameter name and value respectfully</param>
        /// <returns></returns>
        public async Task<SettlementResponseCollection> QuerySettlements(Dictionary<string, string> queryParams = null)
        {
            // A null dictionary is passed on to the controller as null, as with the other raw
            // query methods.
            return await _settlementController.QuerySettlements(queryParams);
        }

        /// <summary>
        /// query the list of settlements created on or after the specified date
        /// </summary>
        /// <param name="createdDateSince">the earliest created date of the settlements that you wish to query</param>
        /// <param name="pageNumber">the index of the page that you wish to query the settlements for</param>
        /// <param name="pageSize">the number of items per page being returned</param>
        /// <returns></returns>
        public async Task<SettlementResponseCollection> QuerySettlementsOnOrAfterCreatedDate(DateTime createdDateSince, int pageNumber = 0, int pageSize = 20)
        {
            // The created date is sent as UTC in the "s" format. Paging keys are added only when
            // pageNumber is above zero or pageSize is not 20.
            return await this.QuerySettlements(new Dictionary<string, string>() { { "createdDateSince", createdDateSince.ToUniversalTime().ToString("s") } }
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20));
        }

        /// <summary>
        /// user the builder format to enter any combination of filters to build a query and query the list of settlements
        /// </summary>
        /// <returns></returns>
        public async Task<SettlementResponseCollection> QuerySettlementsByAnyCombinedFilters(
            DateTime? createdDateSince = null,
            Origin? origin = null,
            int pageNumber = 0,
            int pageSize = 20)
        {
            // Only createdDateSince, origin and the two paging keys can be set here. With all
            // defaults the dictionary is empty, and origin goes out as its enum member name.
            return await this.QuerySettlements(new Dictionary<string, string>()
            .AddIfPredicate("createdDateSince", createdDateSince != null ? createdDateSince.Value.ToUniversalTime().ToString("s") : null, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("origin", origin != null ? origin.ToString() : null, (x) => !String.IsNullOrEmpty(x))
            .AddIfPredicate("pageNumber", pageNumber.ToString(), (x) => Convert.ToInt32(x) > 0)
            .AddIfPredicate("size", pageSize.ToString(), (x) => Convert.ToInt32(x) != 20)
            );
        }

        #endregion

        #region TIME

        /// <summary>
        /// access the current server time
        /// </summary>
        /// <returns></returns>
        public async Task<ServerTime> GetServerTimeNow()
        {
            return await _timeController.GetServerTimeNow();
        }

        #endregion
    }
}
