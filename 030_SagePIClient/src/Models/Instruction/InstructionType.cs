namespace Sage.PI.Client.Models.Instruction
{
    /// <summary>
    /// Instructions sent by member name: cancel and retry (payments), cancel and sendEmail
    /// (mandates), reset and resetKey (account signing keys).
    /// </summary>
    public enum InstructionType
    {
        cancel,
        retry,
        reset,
        resetKey,
        sendEmail
    }
}
