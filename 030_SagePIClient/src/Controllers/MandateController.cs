using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Instruction;
using Sage.PI.Client.Models.Mandate;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Sage.PI.Client.Helpers;

namespace Sage.PI.Client.Controllers
{
    /// <summary>
    /// Covers querying, reading and creating mandates, and the instruction actions on a single
    /// mandate.
    /// </summary>
    internal class MandateController : ControllerBase
    {
        /// <summary>
        /// The same collection path serves both the GET query and the POST that creates a mandate.
        /// </summary>
        private const string MANDATES_FORMAT = "api/direct-debit/mandates";
        /// <summary>
        /// String.Format puts the mandate id into the path exactly as given.
        /// </summary>
        private const string MANDATE_FORMAT = "api/direct-debit/mandates/{0}";
        private const string MANDATE_INSTRUCTION_FORMAT = "api/direct-debit/mandates/{0}/instructions";
        public MandateController(IRequestWrapper requestWrapper, IJsonSerializationWrapper jsonSerializationWrapper, ILogger logger)
            : base(requestWrapper, jsonSerializationWrapper, logger)
        {
        }

        /// <summary>
        /// queryParams goes to the wrapper unchanged; this method adds no defaults and checks
        /// nothing itself.
        /// </summary>
        public async Task<MandateResponseCollection> QueryMandates(Dictionary<string, string> queryParams)
        {
            Uri requestUri = this.ResolveUri(MANDATES_FORMAT);

            return await _requestWrapper.SendSignedRequest<MandateResponseCollection>(HttpMethod.Get, requestUri, queryParams, null, true, true);
        }

        public async Task<MandateResponse> GetMandate(String mandateId)
        {
            // Null and empty ids are both tested here, before the id is put into the path.
            ArgNotNullPrecondition.ThrowIfNull(!String.IsNullOrEmpty(mandateId), "mandateId");

            Uri requestUri = this.ResolveUri(String.Format(MANDATE_FORMAT, mandateId));

            return await _requestWrapper.SendSignedRequest<MandateResponse>(HttpMethod.Get, requestUri, null, null, true, true);
        }

        public async Task<MandateResponse> PostMandate(MandateRequest mandate)
        {
            ArgNotNullPrecondition.ThrowIfNull(mandate != null, "mandate");

            Uri requestUri = this.ResolveUri(MANDATES_FORMAT);
            // The body is turned into a JSON string here, so the wrapper gets text rather than the
            // model.
            String serializedMandate = _jsonSerializationWrapper.Serialize<MandateRequest>(mandate);

            return await _requestWrapper.SendSignedRequest<MandateResponse>(HttpMethod.Post, requestUri, null, serializedMandate, true, true);
        }

        public async Task<InstructionResponse> CancelMandate(String mandateId)
        {
            return await SendInstruction(mandateId, InstructionType.cancel);
        }

        public async Task<InstructionResponse> SendMandateEmail(String mandateId)
        {
            return await SendInstruction(mandateId, InstructionType.sendEmail);
        }

        /// <summary>
        /// Cancel and send-email share one endpoint; only the instruction type in the body differs
        /// between them.
        /// </summary>
        private async Task<InstructionResponse> SendInstruction(String mandateId, InstructionType instructionType)
        {
            ArgNotNullPrecondition.ThrowIfNull(!String.IsNullOrEmpty(mandateId), "mandateId");

            Uri requestUri = this.ResolveUri(String.Format(MANDATE_INSTRUCTION_FORMAT, mandateId));
            String serializedInstructionDetails = _jsonSerializationWrapper.Serialize(new InstructionRequest(instructionType));

            return await _requestWrapper.SendSignedRequest<InstructionResponse>(HttpMethod.Post, requestUri, null, serializedInstructionDetails, true, true);
        }
    }
}
