/*
 * Marked obsolete in favour of ManualKeyResetBySerialNumberInstructionRequest. It identifies the
 * account by Sage serial number and inherits the admin email and the reset instruction type.
 */
using System;

namespace Sage.PI.Client.Models.Account
{
    [Obsolete("This class is deprecated and will be removed in the future. Please start using ManualKeyResetBySerialNumberInstructionRequest")]
    public class ResetKeyBySageSerialNumberInstructionRequest : ResetKeyInstructionRequestBase
    {
        public ResetKeyBySageSerialNumberInstructionRequest(string sageSerialNumber, string adminEmail) : base(adminEmail)
        {
            this.sageSerialNumber = sageSerialNumber;
        }

        public string sageSerialNumber { get; private set; }
    }
}
