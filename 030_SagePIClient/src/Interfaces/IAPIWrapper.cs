using System;
using System.Collections.Generic;
using System.Threading.Tasks;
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

namespace Sage.PI.Client.Interfaces
{
    /// <summary>
    /// The public surface of APIWrapper.
    /// </summary>
    public interface IAPIWrapper
    {
        Task<AccountCreationResponse> PostAccount(AccountRequest account);
        Task<AccountResponse> GetAccount(string sageSerialNumber, string sageAccountNumber);
        /// <summary>
        /// With the false flag, callers get a compiler warning rather than an error, so existing
        /// code still builds.
        /// </summary>
        [Obsolete("This method is deprecated and will be removed in the future. Please start using the more secure method ManualKeyReset.", false)]
        Task<ResetKeyInstructionResponse> ResetSigningKey(ResetKeyByAccountIdInstructionRequest resetKeyByAccountIdInstructionRequest);
        /// <summary>
        /// These two overloads differ only in how the account is named: by account id or by serial
        /// number, as the request type says.
        /// </summary>
        Task<ManualKeyResetInstructionResponse> ManualKeyReset(ManualKeyResetByAccountIdInstructionRequest manualKeyResetByAccountIdInstructionRequest);
        [Obsolete("This method is deprecated and will be removed in the future. Please start using the more secure method ManualKeyReset.", false)]
        Task<ResetKeyInstructionResponse> ResetSigningKey(ResetKeyBySageSerialNumberInstructionRequest resetKeyBySageSerialNumberInstructionRequest);
        Task<ManualKeyResetInstructionResponse> ManualKeyReset(ManualKeyResetBySerialNumberInstructionRequest manualKeyResetBySerialNumberInstructionRequest);
        Task<SigningKey> GetSigningKey();
        Task<CompanyResponse> PostCompany(CompanyRequest company);
        Task<CompanyResponse> GetCompany(string companyId);
        Task<CompanyResponse> GetCompanyBySageCompanyId(string sageCompanyId);
        Task<IntegrationSetupResponse> GetIntegrationSetup(IntegrationSetupRequest integrationSetup);
        Task<ReusableLinkResponse> CreateReusableLink(ReusableLinkRequest reusableLink);
        Task<ReusableLinkResponse> GetReusableLink(ReusableLinkRequest reusableLink);
        /// <summary>
        /// A delete returns an EmptyResponse rather than the deleted link.
        /// </summary>
        Task<EmptyResponse> DeleteReusableLink(ReusableLinkRequest reusableLink);
        Task<MandateResponse> GetMandate(string mandateId);
        Task<MandateResponse> PostMandate(MandateRequest mandate);
        Task<InstructionResponse> CancelMandate(string mandateId);
        Task<InstructionResponse> SendMandateEmail(string mandateId);
        /// <summary>
        /// Query methods default to page 0 and a page size of 20. Optional-parameter defaults are
        /// compiled into each call site, so changing them here only affects callers once they are
        /// rebuilt.
        /// </summary>
        Task<MandateResponseCollection> QueryMandatesByCustomerId(string customerId, int pageNumber = 0, int pageSize = 20);
        Task<MandateResponseCollection> QueryMandatesByCustomerReference(string customerReference, int pageNumber = 0, int pageSize = 20);
        Task<MandateResponseCollection> QueryMandatesByMandateStatus(MandateStatus status, int pageNumber = 0, int pageSize = 20);
        Task<MandateResponseCollection> QueryMandatesOnOrAfterRequestedDate(DateTime requestedDateSince, int pageNumber = 0, int pageSize = 20);
        /// <summary>
        /// Unlike the other queries, these two take no defaults, so the page must always be passed.
        /// </summary>
        Task<MandateResponseCollection> QueryMandatesByPageNumber(int pageNumber);
        Task<MandateResponseCollection> QueryMandatesByPageNumberAndSize(int pageNumber, int pageSize);
        /// <summary>
        /// Every filter is nullable with a null default, so any subset can be given by name. The
        /// paging parameters still default to 0 and 20.
        /// </summary>
        Task<MandateResponseCollection> QueryMandatesByAnyCombinedFilters(string customerId = null, string customerReference = null, MandateStatus? status = null, DateTime? requestedDateSince = null, DateTime? updatedDateSince = null, Origin? origin = null, int pageNumber = 0, int pageSize = 20);
        /// <summary>
        /// This is the raw form of the query, taking name/value pairs. null is its default.
        /// </summary>
        Task<MandateResponseCollection> QueryMandates(Dictionary<string, string> queryParams = null);
        Task<PaymentResponseCollection> QueryPaymentsByMandateId(string mandateId, int pageNumber = 0, int pageSize = 20);
        Task<PaymentResponseCollection> QueryPaymentsByPaymentStatus(PaymentStatus status, int pageNumber = 0, int pageSize = 20);
        Task<PaymentResponseCollection> QueryPaymentsByPageNumber(int pageNumber);
        Task<PaymentResponseCollection> QueryPaymentsByPageNumberAndSize(int pageNumber, int pageSize);
        Task<PaymentResponseCollection> QueryPaymentsByInvoiceReference(string invoiceReference, int pageNumber = 0, int pageSize = 20);
        Task<PaymentResponseCollection> QueryPaymentsBySettlementId(string settlementId, int pageNumber = 0, int pageSize = 20);
        Task<PaymentResponseCollection> QueryPaymentsByCustomerId(string customerId, int pageNumber = 0, int pageSize = 20);
        Task<PaymentResponseCollection> QueryPaymentsByCustomerReference(string customerReference, int pageNumber = 0, int pageSize = 20);
        Task<PaymentResponseCollection> QueryPaymentsOnOrAfterCreatedDate(DateTime createdDateSince, int pageNumber = 0, int pageSize = 20);
        Task<PaymentResponseCollection> QueryPaymentsByAnyCombinedFilters(string mandateId = null, string customerId = null, string customerReference = null, PaymentStatus? status = null, string invoiceReference = null, DateTime? createdDateSince = null, DateTime? updatedDateSince = null, string settlementId = null, Origin? origin = null, int pageNumber = 0, int pageSize = 20);
        Task<PaymentResponseCollection> QueryPayments(Dictionary<string, string> queryParams = null);
        Task<PaymentResponse> GetPayment(string paymentId);
        Task<PaymentResponse> PostPayment(PaymentRequest payment);
        Task<InstructionResponse> CancelPayment(string paymentId);
        Task<InstructionResponse> RetryPayment(string paymentId);
        Task<CustomerResponse> GetCustomer(string customerId);
        Task<CustomerResponse> PatchCustomer(string customerId, CustomerRequest customerRequest);
        Task<SettlementResponse> GetSettlement(string settlementId);
        Task<SettlementResponseCollection> QuerySettlements(Dictionary<string, string> queryParams = null);
        Task<SettlementResponseCollection> QuerySettlementsOnOrAfterCreatedDate(DateTime createdDateSince, int pageNumber = 0, int pageSize = 20);
        Task<SettlementResponseCollection> QuerySettlementsByAnyCombinedFilters(DateTime? createdDateSince = null, Origin? origin = null, int pageNumber = 0, int pageSize = 20);
        Task<ServerTime> GetServerTimeNow();
    }
}
