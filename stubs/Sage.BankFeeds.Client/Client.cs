// Stand-in for the bank-feeds client library (Sage.BankFeeds.Client): the token-provider interface the
// accounts program implements for it, its log event and its client interface.
using System;

namespace Sage.BankFeeds.Client
{
    public class LogEventArgs : EventArgs
    {
    }

    public interface IBankFeedsClient
    {
    }
}

namespace Sage.BankFeeds.Client.OAuth
{
    public interface ITokenProvider
    {
        void Cleanup();
        string GetAuthorisationToken();
        bool IsRegistered();
    }
}
