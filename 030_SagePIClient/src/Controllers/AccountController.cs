/*
 * Wraps the account endpoints of the service: creating an account, looking one up by serial and
 * account number, requesting a signing-key reset, and fetching the signing key. Each method first
 * checks its argument. It then builds an absolute URI from a relative path through ResolveUri,
 * serializes any request object to JSON and hands the call to the shared request wrapper. Every
 * call except GetSigningKey goes through one of the wrapper's unsigned sends, while GetSigningKey
 * uses the signed send.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Sage.PI.Client.Helpers;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Account;
using Sage.PI.Client.Models.Instruction;

namespace Sage.PI.Client.Controllers {
    internal class AccountController : ControllerBase {
        private const string ACCOUNTS_FORMAT = "api/accounts";
        /// <summary>
        /// The deprecated ResetSigningKey overloads post to this path, while both ManualKeyReset
        /// overloads post to RESET_KEY_FORMATV2 below.
        /// </summary>
        private const string RESET_KEY_FORMAT = "api/accounts/keys/instructions";
        private const string RESET_KEY_FORMATV2 = "api/accounts/instructions";
        private const string KEY_FORMAT = "api/accounts/keys";

        public AccountController(IRequestWrapper requestWrapper, IJsonSerializationWrapper jsonSerializationWrapper, ILogger logger) : base(requestWrapper, jsonSerializationWrapper, logger) {
        }

        public async Task<AccountCreationResponse> PostAccount(AccountRequest account) {
            // The check takes the condition that must hold, not the value; a null account raises
            // ArgumentNullException named after the parameter before any URI is built.
            ArgNotNullPrecondition.ThrowIfNull(account != null, nameof(account));
            var resourcePath = ResolveUri(ACCOUNTS_FORMAT);

            // No query parameters are sent; the serialized account is the POST body.
            return await _requestWrapper.SendUnsignedRequestRequiringHeadersInfoOnly<AccountCreationResponse>(HttpMethod.Post, resourcePath, null, _jsonSerializationWrapper.Serialize(account), true);
        }

        public async Task<AccountResponse> GetAccount(string sageSerialNumber, string sageAccountNumber) {
            // An empty string fails the check as well as null, and both are reported with the same
            // ArgumentNullException.
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(sageSerialNumber), nameof(sageSerialNumber));
            ArgNotNullPrecondition.ThrowIfNull(!string.IsNullOrEmpty(sageAccountNumber), nameof(sageAccountNumber));
            var resourcePath = ResolveUri(ACCOUNTS_FORMAT);

            // Both identifiers travel in the query string of a GET on the same path PostAccount
            // posts to, so the HTTP method alone separates lookup from creation.
            Dictionary<string, string> queryParams = new Dictionary<string, string>() {
                { "sageSerialNumber", sageSerialNumber },
                { "sageAccountNumber", sageAccountNumber }
            };

            return await _requestWrapper.SendUnsignedRequest<AccountResponse>(HttpMethod.Get, resourcePath, queryParams, null, true);
        }

        [System.Obsolete("This method is deprecated and will be removed in the future. Please start using the more secure method ManualKeyReset.")]
        public async Task<ResetKeyInstructionResponse> ResetSigningKey(ResetKeyByAccountIdInstructionRequest resetKeyByAccountIdInstructionRequest) {
            ArgNotNullPrecondition.ThrowIfNull(resetKeyByAccountIdInstructionRequest != null, nameof(resetKeyByAccountIdInstructionRequest));
            // The two deprecated overloads differ only in the request type they serialize; path
            // and send call are identical.
            var resourcePath = ResolveUri(RESET_KEY_FORMAT);

            return await _requestWrapper.SendUnsignedRequest<ResetKeyInstructionResponse>(HttpMethod.Post, resourcePath, null, _jsonSerializationWrapper.Serialize(resetKeyByAccountIdInstructionRequest), true);
        }

        [System.Obsolete("This method is deprecated and will be removed in the future. Please start using the more secure method ManualKeyReset.")]
        public async Task<ResetKeyInstructionResponse> ResetSigningKey(ResetKeyBySageSerialNumberInstructionRequest resetKeyBySageSerialNumberInstructionRequest) {
            ArgNotNullPrecondition.ThrowIfNull(resetKeyBySageSerialNumberInstructionRequest != null, nameof(resetKeyBySageSerialNumberInstructionRequest));
            var resourcePath = ResolveUri(RESET_KEY_FORMAT);

            return await _requestWrapper.SendUnsignedRequest<ResetKeyInstructionResponse>(HttpMethod.Post, resourcePath, null, _jsonSerializationWrapper.Serialize(resetKeyBySageSerialNumberInstructionRequest), true);
        }

        public async Task<ManualKeyResetInstructionResponse> ManualKeyReset(ManualKeyResetByAccountIdInstructionRequest manualKeyResetByAccountIdInstructionRequest) {
            ArgNotNullPrecondition.ThrowIfNull(manualKeyResetByAccountIdInstructionRequest != null, nameof(manualKeyResetByAccountIdInstructionRequest));
            var resourcePath = ResolveUri(RESET_KEY_FORMATV2);

            // ManualKeyResetInstructionResponse names Location as its required header and copies
            // that header's value into its location property, so the result carries the
            // instruction URI taken from the response headers.
            return await _requestWrapper.SendUnsignedRequestRequiringHeadersInfoOnly<ManualKeyResetInstructionResponse>(HttpMethod.Post, resourcePath, null, _jsonSerializationWrapper.Serialize(manualKeyResetByAccountIdInstructionRequest), true);
        }

        public async Task<ManualKeyResetInstructionResponse> ManualKeyReset(ManualKeyResetBySerialNumberInstructionRequest manualKeyResetBySerialNumberInstructionRequest) {
            ArgNotNullPrecondition.ThrowIfNull(manualKeyResetBySerialNumberInstructionRequest != null, nameof(manualKeyResetBySerialNumberInstructionRequest));
            // Same path and send as the account-id overload; only the serialized request shape
            // differs.
            var resourcePath = ResolveUri(RESET_KEY_FORMATV2);

            return await _requestWrapper.SendUnsignedRequestRequiringHeadersInfoOnly<ManualKeyResetInstructionResponse>(HttpMethod.Post, resourcePath, null, _jsonSerializationWrapper.Serialize(manualKeyResetBySerialNumberInstructionRequest), true);
        }

        public async Task<SigningKey> GetSigningKey() {
            var resourcePath = ResolveUri(KEY_FORMAT);

            // Takes no arguments and sends no body or query, so the account is not named in the
            // request; this is the only call here that goes through the signed send.
            return await _requestWrapper.SendSignedRequest<SigningKey>(HttpMethod.Get, resourcePath, null, null, false, false);
        }
    }
}
