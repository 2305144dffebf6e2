/*
 * Exposes direct-debit payment calls for querying, reading, creating, cancelling and retrying
 * payments, each as one awaited signed request through the shared request wrapper. Ids are
 * formatted into path templates, new payments and instructions are serialized to JSON bodies, and
 * query filters come straight from the caller. Cancel and retry post the same kind of instruction
 * body to one sub-path, changing only the instruction type.
 */
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Instruction;
using Sage.PI.Client.Models.Payment;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Sage.PI.Client.Helpers;

namespace Sage.PI.Client.Controllers
{
    internal class PaymentController : ControllerBase
    {
        private const string PAYMENTS_FORMAT = "api/direct-debit/payments";
        /// <summary>
        /// The {0} is filled with the payment id, so an id of p1 gives api/direct-debit/payments/p1
        /// here and api/direct-debit/payments/p1/instructions below.
        /// </summary>
        private const string PAYMENT_FORMAT = "api/direct-debit/payments/{0}";
        private const string PAYMENT_INSTRUCTION_FORMAT = "api/direct-debit/payments/{0}/instructions";
        public PaymentController(IRequestWrapper requestWrapper, IJsonSerializationWrapper jsonSerializationWrapper, ILogger logger)
            : base(requestWrapper, jsonSerializationWrapper, logger)
        {
        }

        public async Task<PaymentResponseCollection> QueryPayments(Dictionary<string, string> queryParams)
        {
            Uri requestUri = this.ResolveUri(PAYMENTS_FORMAT);

            // The caller's dictionary becomes the query with no checks made here, so its keys and
            // values alone decide the filters.
            PaymentResponseCollection payment = await _requestWrapper.SendSignedRequest<PaymentResponseCollection>(HttpMethod.Get, requestUri, queryParams, null, true, true);

            return payment;
        }

        public async Task<PaymentResponse> GetPayment(String paymentId)
        {
            // The test given is true only for a non-empty id, so both null and an empty string
            // fail before the id reaches the path.
            ArgNotNullPrecondition.ThrowIfNull(!String.IsNullOrEmpty(paymentId), "paymentId");

            Uri requestUri = this.ResolveUri(String.Format(PAYMENT_FORMAT, paymentId));

            PaymentResponse payment = await _requestWrapper.SendSignedRequest<PaymentResponse>(HttpMethod.Get, requestUri, null, null, true, true);

            return payment;
        }

        public async Task<PaymentResponse> PostPayment(PaymentRequest payment)
        {
            ArgNotNullPrecondition.ThrowIfNull(payment != null, "payment");

            Uri requestUri = this.ResolveUri(PAYMENTS_FORMAT);
            // The payment model is serialized into the body POSTed to the collection path, the
            // same path QueryPayments reads.
            String serializedPayment = _jsonSerializationWrapper.Serialize<PaymentRequest>(payment);

            PaymentResponse paymentResponse = await _requestWrapper.SendSignedRequest<PaymentResponse>(HttpMethod.Post, requestUri, null, serializedPayment, true, true);

            return paymentResponse;
        }

        public async Task<InstructionResponse> CancelPayment(String paymentId)
        {
            ArgNotNullPrecondition.ThrowIfNull(!String.IsNullOrEmpty(paymentId), "paymentId");

            Uri requestUri = this.ResolveUri(String.Format(PAYMENT_INSTRUCTION_FORMAT, paymentId));
            // Cancelling is carried as an instruction of type cancel, posted to the payment's
            // instructions path, rather than as a DELETE on the payment.
            InstructionRequest restrictionRequest = new InstructionRequest(InstructionType.cancel);
            String serializedInstructionDetails = _jsonSerializationWrapper.Serialize(restrictionRequest);

            InstructionResponse payment = await _requestWrapper.SendSignedRequest<InstructionResponse>(HttpMethod.Post, requestUri, null, serializedInstructionDetails, true, true);

            return payment;
        }

        public async Task<InstructionResponse> RetryPayment(String paymentId)
        {
            ArgNotNullPrecondition.ThrowIfNull(!String.IsNullOrEmpty(paymentId), "paymentId");

            Uri requestUri = this.ResolveUri(String.Format(PAYMENT_INSTRUCTION_FORMAT, paymentId));
            // Identical to CancelPayment apart from InstructionType.retry.
            InstructionRequest restrictionRequest = new InstructionRequest(InstructionType.retry);
            String serializedInstructionDetails = _jsonSerializationWrapper.Serialize(restrictionRequest);

            InstructionResponse settlement = await _requestWrapper.SendSignedRequest<InstructionResponse>(HttpMethod.Post, requestUri, null, serializedInstructionDetails, true, true);

            return settlement;
        }
    }
}
