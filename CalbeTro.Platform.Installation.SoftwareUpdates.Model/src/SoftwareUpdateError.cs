using System;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.Model
{
    /// <summary>The errors the service and the window show, by the codes the window's pages know.</summary>
    public enum SoftwareUpdateErrorMessage : uint
    {
        TICKET_SERVICE_UNREACHABLE = 1,
        TICKET_NOT_FOUND = 2,
        WINTRUST_E_NOSIGNATURE = 4,
        UNKNOWN_ERROR = 99
    }

    /// <summary>Errors the model itself raises for a transfer (not those of the transfer service).</summary>
    public enum TransferError : uint
    {
        TICKET_UNREACHABLE = 1,
        TICKET_NOT_FOUND = 2
    }

    /// <summary>An error to show: its code and description.</summary>
    public class SoftwareUpdateError
    {
        /// <summary>TRUST_E_NOSIGNATURE: a downloaded update carries no signature.</summary>
        public const uint PRIVATE_TLD_NOT_SIGNED_ERROR = 0x800B0100;

        public uint ErrorCode { get; set; }

        public string ErrorDescription { get; set; }
    }

    /// <summary>A failed check of the update feed.</summary>
    public class SoftwareUpdateException : Exception
    {
        public SoftwareUpdateException() { }

        public SoftwareUpdateException(SoftwareUpdateErrorMessage code, string description, Exception inner = null)
            : base(description, inner)
        {
            ErrorCode = (uint)code;
            ErrorDescription = description;
        }

        public uint ErrorCode { get; set; }

        public string ErrorDescription { get; set; }

        public override string Message { get { return ErrorDescription ?? base.Message; } }
    }
}
