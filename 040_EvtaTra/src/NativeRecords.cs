// The native records of this DLL's own wrappers (32-bit MSVC layouts): each wrapper holds a pointer to its
// native implementation; sizes as the code reads them. Nothing here lays them out.
using System.Runtime.InteropServices;

namespace Sage.Accounts
{
    /// <summary>
    /// Every one-word record in this file assumes 4-byte pointers. In a 64-bit process each would
    /// be 8, and reads at these sizes would land on the wrong fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct BankCloudRulesWrapper
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct BankCloudRulesImpl { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EntitiesProvider { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct BankCloudRuleManager { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct BankCloudTransactionApprovalWrapper
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct BankCloudTransactionApprovalImpl { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TransactionApproval { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct BankCloudWrapper
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct BankCloudImpl { }
    }

    // The resolver in the first word, the implementation in the second.
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct HelpCentre
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct HelpCentreImpl { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct HelpCentreCommandInterface { }
    }

    /// <summary>
    /// An empty C++ class still takes one byte, hence Size = 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct InProductSurveys { }
}

namespace Sage.Accounts.Integration
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct LocalAssemblyResolver
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LocalAssemblyResolverImpl { }
    }

    // The previous COM message filter.
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct COMMessageFilterRemover { }
}

namespace Sage.BankFeeds
{
    /// <summary>
    /// Six CSGStrings in 24 bytes makes each CSGString 4 bytes, one pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct BankAccount { }   // six CSGStrings
    // amount, three CSGStrings, date, CSGString, int
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 30)] internal struct BankStatementLine { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct BankFeedsWrapper
    {
        // message and detail
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct BankFeedsException { }
    }
}

namespace Sage.Analytics.Integration
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Screen { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Page { }
    /// <summary>
    /// Pack = 1 adds no padding, so this record is exactly 9 bytes and Application below is exactly
    /// 39. A native array of either steps by that size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 9)] internal struct Exception { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct Event { }
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 39)] internal struct Application { }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct AnalyticsWrapper
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AnalyticsWrapperImpl { }
    }
}

namespace Sage.TokenService.UI
{
    // The resolver in the first word, the form's holder in the second.
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CaptchaFormWrapper
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CaptchaFormImpl { }
    }
}

namespace Sage.LaunchPad.Integration
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LaunchPadDataProviderInterface { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LaunchPadWrapper { }
}

namespace Sage.Broker.Integration
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct Sage50BrokerWrapper
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Sage50BrokerImpl { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct BrokerResponse { }
}

namespace Sage.NetSecurity
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct SetSecurityProtocol { }
}
