using System;
using Newtonsoft.Json;
using Sage.PI.Client.Models.Instruction;

namespace Sage.PI.Client.Models.Account {
    /// <summary>
    /// <para>Represents a signing key reset being requested for an Account Administrator.</para>
    /// <para>This class is deprecated and will be removed in the future. Please start using <see cref="ManualKeyResetInstructionResponse"/></para>
    /// </summary>
    /// <see cref="ManualKeyResetInstructionResponse"/>
    [Obsolete("This class is deprecated and will be removed in the future. Please start using ManualKeyResetInstructionResponse")]
    public class ResetKeyInstructionResponse : InstructionResponse {
        /// <summary>
        /// Json.NET builds this type through this constructor and matches each parameter to the
        /// JSON property of the same name. A property missing from the reply arrives as null,
        /// because every parameter is nullable or a reference.
        /// </summary>
        [JsonConstructor]
        public ResetKeyInstructionResponse(InstructionType? instructionType, DateTime? date, string accountId, string sageSerialNumber, string adminEmail) : base(instructionType, date) {
            this.accountId = accountId;
            this.sageSerialNumber = sageSerialNumber;
            this.adminEmail = adminEmail;
        }
        /// <summary>
        /// The Identifier of the Account.
        /// 
        /// Example: 9ef18f86-64c4-5816-af88-aa4faca91de0
        /// </summary>
        public string accountId { get; private set; }

        /// <summary>
        /// The Serial Number of the Account.
        /// 
        /// Example: 5071295
        /// </summary>
        public string sageSerialNumber { get; private set; }

        /// <summary>
        /// The Email Address of an Administrator using the Sage Key Manager.
        /// </summary>
        public string adminEmail { get; private set; }
    }
}
