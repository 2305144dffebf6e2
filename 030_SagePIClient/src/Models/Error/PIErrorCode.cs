using System.ComponentModel;

namespace Sage.PI.Client.Models.Error
{
    /// <summary>
    /// Each Description holds readable text for its code. Members take implicit values 0 to 8, so
    /// inserting one renumbers every member after it.
    /// </summary>
    public enum PIErrorCode
    {
        [Description("The request is not valid")]
        validationFailed,
        [Description("The request signature is missing or does not match")]
        invalidSignature,
        [Description("The account is unknown")]
        accountNotFound,
        [Description("The resource was not found")]
        notFound,
        [Description("The resource already exists")]
        alreadyExists,
        [Description("The instruction is not allowed in the resource's current state")]
        invalidState,
        [Description("A query parameter is unknown or not valid")]
        invalidQueryParameter,
        [Description("The request needs a company")]
        companyRequired,
        [Description("The service failed")]
        internalError
    }
}
