/*
 * Instruction asking for a key reset of one account, identified by id; the instruction type is
 * always resetKey.
 */
using Sage.PI.Client.Models.Instruction;

namespace Sage.PI.Client.Models.Account
{
    public class ManualKeyResetByAccountIdInstructionRequest : InstructionRequest
    {
        public ManualKeyResetByAccountIdInstructionRequest(string accountId) : base(InstructionType.resetKey)
        {
            this.accountId = accountId;
        }

        public string accountId { get; private set; }
    }
}
