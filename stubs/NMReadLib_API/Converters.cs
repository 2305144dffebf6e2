// Stand-in for the absent C++/CLI library NMReadLib_API: its converters read native records laid out by
// the accounts program in 32-bit memory, which this 64-bit Mono cannot hand them, so they refuse.
using System;

namespace NMReadLib_API
{
    public static class NativeRuleConverter
    {
        public static unsafe Sage.BankingCloud.Client.Models.Rule NativeRuleToManagedRule(BankCloud.Rule* nativeRule)
        {
            throw new NotSupportedException("NMReadLib_API is native and absent: no 32-bit native rule records here");
        }
    }

    public static class CMSTransactionConverter
    {
        public static unsafe Sage.BankingCloud.Client.Models.BankTransaction ConvertCMSTransactionToBankTransaction(BankCloud.BankTransaction* nativeTransaction)
        {
            throw new NotSupportedException("NMReadLib_API is native and absent: no 32-bit native transaction records here");
        }
    }
}
