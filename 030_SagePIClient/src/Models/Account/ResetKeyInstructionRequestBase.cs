/*
 * Obsolete abstract base for key-reset instructions. It fixes the type to reset, not the resetKey
 * used by ManualKeyResetByAccountIdInstructionRequest, and holds the admin email.
 */
using System;
using Sage.PI.Client.Models.Instruction;

namespace Sage.PI.Client.Models.Account
{
    [Obsolete("This class is deprecated and will be removed in the future.")]
    public abstract class ResetKeyInstructionRequestBase : InstructionRequest
    {
        public ResetKeyInstructionRequestBase(string adminEmail) : base(InstructionType.reset)
        {
            this.adminEmail = adminEmail;
        }

        public string adminEmail { get; private set; }
    }
}
