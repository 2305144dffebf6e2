/*
 * Instruction as returned within a mandate response, with its type and date. Both are nullable, so
 * missing values stay null; errors is set separately through [JsonProperty].
 */
using Newtonsoft.Json;
using Sage.PI.Client.Interfaces;
using Sage.PI.Client.Models.Error;
using System;

namespace Sage.PI.Client.Models.Instruction
{
    public class InstructionResponse : IErrorContainingResponse
    {
        [JsonConstructor]
        public InstructionResponse(InstructionType? instructionType, DateTime? date)
        {
            this.instructionType = instructionType;
            this.date = date;
        }

        public InstructionType? instructionType { get; private set; }

        public DateTime? date { get; private set; }

        [JsonProperty]
        public PIError[] errors { get; private set; }
    }
}
