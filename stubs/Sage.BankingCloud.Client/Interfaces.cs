// Stand-in for the banking-cloud client library's interfaces and exceptions, as its callers use them.
using Sage.BankingCloud.Client.Models;

namespace Sage.BankingCloud.Client.Interfaces
{
    public interface ILogger
    {
        void Error(string msg);
        void Warning(string msg);
        void Info(string msg);
        void Debug(string msg);
    }

    public interface IDataTransformer
    {
        object TransformBankAccount(BankAccount bankAccount);
        object TransformCompany(Company company);
        object TransformOrganisation(Organisation organisation);
        object TransformUser(User user);
    }

    // Its members are not known from the callers (the implementation in 005 was lost).
    public interface IKeyStorage
    {
    }
}

namespace Sage.BankingCloud.Client.Exceptions
{
    public class BankingCloudException : System.Exception
    {
    }
}
