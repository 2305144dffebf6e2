namespace Sage.PI.Client.Interfaces
{
    /// <summary>
    /// Supplied by the application; the request wrapper writes each call and each failure to it.
    /// </summary>
    public interface ILogger
    {
        void Info(string message);

        void Error(string message);
    }
}
