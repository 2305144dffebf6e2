using Sage.PI.Client.Models.Instruction;

namespace Sage.PI.Client.Models.Account {
    /// <summary>
    /// Class representing what is required to trigger a Manual Key Reset.
    /// </summary>
    public class ManualKeyResetBySerialNumberInstructionRequest : InstructionRequest {
        /// <summary>
        /// The instruction type is always resetKey, and both values are fixed at construction.
        /// Neither value is checked for null or empty here.
        /// </summary>
        public ManualKeyResetBySerialNumberInstructionRequest(string sageSerialNumber, string adminEmail) : base(InstructionType.resetKey) {
            this.sageSerialNumber = sageSerialNumber;
            this.adminEmail = adminEmail;
        }
        /// <summary>
        /// The Serial Number of the Account.
        /// 
        /// Example: 5071295
        /// </summary>
        public string sageSerialNumber { get; private set; }

        /// <summary>
        /// The Email Address of an Administrator using the Sage Key Manager for which to send the Manual Key Reset request.
        /// </summary>
        public string adminEmail { get; private set; }
    }
}
