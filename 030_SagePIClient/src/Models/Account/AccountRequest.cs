/*
 * Body for account creation; it adds nothing to AccountBase's serial number, account number and
 * admin email.
 */
namespace Sage.PI.Client.Models.Account
{
    public class AccountRequest : AccountBase
    {
        public AccountRequest(string sageSerialNumber, string sageAccountNumber, string adminEmail) : base(sageSerialNumber, sageAccountNumber, adminEmail)
        {
        }
    }
}
