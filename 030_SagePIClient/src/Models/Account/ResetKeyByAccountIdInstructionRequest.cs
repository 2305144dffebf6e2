/*
 * Marked obsolete in favour of ManualKeyResetByAccountIdInstructionRequest. It sends the account
 * id plus the admin email held by its base, with the instruction type reset.
 */
using System;

namespace Sage.PI.Client.Models.Account
{
    [Obsolete("This class is deprecated and will be removed in the future. Please start using ManualKeyResetByAccountIdInstructionRequest")]
    public class ResetKeyByAccountIdInstructionRequest : ResetKeyInstructionRequestBase
    {
        public ResetKeyByAccountIdInstructionRequest(string accountId, string adminEmail) : base(adminEmail)
        {
            this.accountId = accountId;
        }

        public string accountId { get; private set; }
    }
}
