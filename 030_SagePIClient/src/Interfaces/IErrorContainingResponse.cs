using Sage.PI.Client.Models.Error;

namespace Sage.PI.Client.Interfaces
{
    /// <summary>
    /// A reply that carries the service's errors ({"errors":[...]}) when a call fails.
    /// </summary>
    public interface IErrorContainingResponse
    {
        PIError[] errors { get; }
    }
}
