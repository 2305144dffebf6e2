// Stand-in for the native BankCloud records of the accounts program (32-bit MSVC layouts): declared with the
// sizes their readers imply, for the pointers the managed code is handed. Nothing here lays them out.
using System.Runtime.InteropServices;

namespace BankCloud
{
    [StructLayout(LayoutKind.Sequential, Size = 72)] public struct RuleCondition { }
    [StructLayout(LayoutKind.Sequential, Size = 48)] public struct RuleAccountPosting { }
    [StructLayout(LayoutKind.Sequential, Size = 56)] public struct RuleAction { }
    [StructLayout(LayoutKind.Sequential, Size = 96)] public struct Rule { }
    [StructLayout(LayoutKind.Sequential, Size = 72)] public struct UserAccess { }
    [StructLayout(LayoutKind.Sequential, Size = 120)] public struct User { }
    [StructLayout(LayoutKind.Sequential, Size = 168)] public struct Company { }
    [StructLayout(LayoutKind.Sequential, Size = 396)] public struct Organisation { }
    [StructLayout(LayoutKind.Sequential, Size = 80)] public struct BankTransactionAccountsPosting { }
    [StructLayout(LayoutKind.Sequential, Size = 176)] public struct BankTransaction { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct BankCloudODBCConnect { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct ITokenProvider { }
    // Strings id 0, type 24, display name 48, display member 72; vector of Column 96; flags 108-110;
    // vector of related EntityInfo 112; flags 124-125.
    [StructLayout(LayoutKind.Sequential, Size = 128)] public struct EntityInfo { }
    [StructLayout(LayoutKind.Sequential, Size = 52)] public struct Column { }
    [StructLayout(LayoutKind.Sequential, Size = 72)] public struct EntityObject { }
    // Not read by the managed code: only handed on.
    [StructLayout(LayoutKind.Sequential, Size = 48)] public struct BankEntity { }
    public enum AccountsPostingType { Customer, Supplier }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct BankCloudAssemblyResolver
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] public struct BankCloudAssemblyResolverImpl { }
    }
}
