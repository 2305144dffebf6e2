// Stand-in for the platform's sign-in broker (CalbeTro.Platform.Broker, absent) and the vendor's sign-in
// service behind it: the accounts the service knows are the lines "user:password" of the file named by
// BROKER_ACCOUNTS. No such file means the service cannot be reached.
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace CalbeTro.Platform.Broker
{
    public enum BrokerCredentialsValidation
    {
        Valid,
        InvalidCredentials,
        ConnectionFailed
    }

    public interface IBroker
    {
        BrokerCredentialsValidation VerifyCredentials();
    }

    public class Broker : IBroker
    {
        private readonly string _user;
        private readonly string _password;
        private readonly IWebProxy _proxy;

        public Broker(string user, string password, IWebProxy proxy)
        {
            _user = user;
            _password = password;
            _proxy = proxy;
        }

        public BrokerCredentialsValidation VerifyCredentials()
        {
            string accounts = Environment.GetEnvironmentVariable("BROKER_ACCOUNTS");
            if (string.IsNullOrEmpty(accounts) || !File.Exists(accounts))
                return BrokerCredentialsValidation.ConnectionFailed;
            return File.ReadAllLines(accounts).Contains(_user + ":" + _password)
                ? BrokerCredentialsValidation.Valid : BrokerCredentialsValidation.InvalidCredentials;
        }
    }
}
