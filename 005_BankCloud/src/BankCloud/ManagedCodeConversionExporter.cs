/*
 * Exposes two static entry points that take pointers to native rule and bank transaction
 * structures and pass them to their converter classes, returning the client-library model objects
 * those converters build.
 */
using System.Runtime.ExceptionServices;
using System.Security;
using NMReadLib_API;

namespace BankCloud
{
    public class ManagedCodeConversionExporter
    {
        public static unsafe Sage.BankingCloud.Client.Models.Rule nativeRuleToManagedRule(Rule* nativeRule) {
            return NativeRuleConverter.NativeRuleToManagedRule(nativeRule);
        }

        public static unsafe Sage.BankingCloud.Client.Models.BankTransaction nativeEntityToManaged(BankTransaction* nativeTransaction) {
            return CMSTransactionConverter.ConvertCMSTransactionToBankTransaction(nativeTransaction);
        }
    }
}
