/*
 * Provides minimal implementations of three client-library interfaces. NullLogger discards every
 * message at every level. DataTransformer hands each bank account, company, organisation and user
 * model back unchanged, typed as object. BankCloudTokenStorage fulfils IKeyStorage by holding a
 * raw pointer to a token provider; the pointer is the only state in the file.
 */
using Sage.BankingCloud.Client;
using Sage.BankingCloud.Client.Exceptions;
using Sage.BankingCloud.Client.Interfaces;
using Sage.BankingCloud.Client.Models;
using Newtonsoft.Json;
using System.Data.Odbc;

namespace BankCloud
{
	class NullLogger : ILogger
    {
        public virtual void Error(string msg)
        {
        }

        public virtual void Warning(string msg)
        {
        }

        public virtual void Info(string msg)
        {
        }

        public virtual void Debug(string msg)
        {
        }
    }

	class DataTransformer : IDataTransformer
	{
        public virtual object TransformBankAccount(Sage.BankingCloud.Client.Models.BankAccount bankAccount) {
            return bankAccount;
        }

        public virtual object TransformCompany(Sage.BankingCloud.Client.Models.Company company) {
            return company;
        }

        public virtual object TransformOrganisation(Sage.BankingCloud.Client.Models.Organisation organisation) {
            return organisation;
        }

        public virtual object TransformUser(Sage.BankingCloud.Client.Models.User user) {
            return user;
        }
    }

    class BankCloudTokenStorage : IKeyStorage
	{
        unsafe ITokenProvider* m_pTokenProvider;

        /// <summary>
        /// Stores the caller's pointer as given, so the token provider it points to must stay valid
        /// for as long as this storage is used.
        /// </summary>
        public unsafe BankCloudTokenStorage(ITokenProvider* pTokenProvider)
		{
            m_pTokenProvider = pTokenProvider; 
        }
    }
}
