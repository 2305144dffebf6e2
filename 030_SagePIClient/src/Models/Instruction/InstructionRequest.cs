/*
 * Instruction sent inside mandate requests, and the base of the account key-reset instructions; it
 * holds only the type.
 */
namespace Sage.PI.Client.Models.Instruction
{
    public class InstructionRequest
    {
        public InstructionRequest(InstructionType instructionType)
        {
            this.instructionType = instructionType;
        }

        public InstructionType instructionType { get; private set; }
    }
}
