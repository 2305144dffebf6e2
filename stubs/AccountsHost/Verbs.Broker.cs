// Stand-in for the native accounts program's product verification (part 006): asks the broker web
// service for the account number of a serial number and activation key and prints what comes back.
using System;
using Sage.Accounts.Broker;

namespace AccountsHost
{
    public static partial class Verbs
    {
        // broker <serialNumber> <activationKey> [accountNumber]
        public static int Broker(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: AccountsHost broker <serialNumber> <activationKey> [accountNumber]");
                return 2;
            }
            string accountNumber = args.Length > 2 ? args[2] : "";
            bool responseReceived = false, signatureVerified = false, block = false;
            new BrokerClient().GetAccountNumber(args[0], args[1], ref accountNumber, ref responseReceived, ref signatureVerified, ref block);
            Console.WriteLine("responseReceived=" + responseReceived + " signatureVerified=" + signatureVerified + " accountNumber=" + accountNumber + " block=" + block);
            return 0;
        }
    }
}
