// The lost half of the mixed-mode DLL's <Module> class: the native std records it reads (32-bit MSVC
// layouts: a pointer is 4 bytes), the string and vector readers, and the assembly-resolver hook.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: InternalsVisibleTo("AccountsHost")]
[assembly: InternalsVisibleTo("Enterprise.Tests")]

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ac { }   // std::string
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ag { }   // std::wstring
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct an { }   // vector<RuleCondition>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct am { }   // vector<RuleAction>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ao { }   // vector<User>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ap { }   // vector<BankAccount>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bo { }   // vector<RuleAccountPosting>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bq { }   // vector<PostingInstruction>
}

partial class Module1
{
    /// <summary>
    /// The handler is kept so that DestroyResolverImpl removes the same delegate it added; a new
    /// lambda would not match and would stay subscribed.
    /// </summary>
    static ResolveEventHandler resolver;

    // Small strings (capacity below 16) sit in the 16-byte buffer; longer ones behind its first pointer.
    static unsafe byte* StringData(void* s, int unit)
    {
        // Capacity is read at byte 20. A narrow string moves to the heap at capacity 16, a wide
        // one at 8. A wide string of capacity 7 fits its 8 chars with the terminator in the 16
        // bytes.
        return *(uint*)((byte*)s + 20) >= 16 / unit ? (byte*)*(int*)s : (byte*)s;
    }

    public static unsafe string ToManagedString(std.ac* s)
    {
        // The length is read at byte 16 and counts units, not bytes; any terminator is not copied.
        return new string((sbyte*)StringData(s, 1), 0, *(int*)((byte*)s + 16));
    }

    public static unsafe string ToManagedWideString(std.ag* s)
    {
        return new string((char*)StringData(s, 2), 0, *(int*)((byte*)s + 16));
    }

    // A vector is three pointers: first, last, end of storage.
    static unsafe List<T> ConvertVector<T>(void* v, int size, Func<IntPtr, T> convert)
    {
        var list = new List<T>();
        // The loop steps size bytes from first to last. An empty vector (first equal to last)
        // gives an empty list. Three 40-byte records span 120 bytes and give three items.
        for (int p = *(int*)v; p < *((int*)v + 1); p += size)
            list.Add(convert((IntPtr)p));
        return list;
    }

    public static unsafe List<Sage.BankingCloud.Client.Models.RuleCondition> ConvertRuleConditions(std.an* v)
    {
        return ConvertVector(v, sizeof(BankCloud.RuleCondition), p => ConvertRuleCondition((BankCloud.RuleCondition*)p));
    }

    public static unsafe List<Sage.BankingCloud.Client.Models.RuleAction> ConvertRuleActions(std.am* v)
    {
        return ConvertVector(v, sizeof(BankCloud.RuleAction), p => ConvertRuleAction((BankCloud.RuleAction*)p));
    }

    public static unsafe List<Sage.BankingCloud.Client.Models.RuleAccountPosting> ConvertRuleAccountPostings(std.bo* v)
    {
        return ConvertVector(v, sizeof(BankCloud.RuleAccountPosting), p => ConvertRuleAccountPosting((BankCloud.RuleAccountPosting*)p));
    }

    public static unsafe List<Sage.BankingCloud.Client.Models.User> ConvertUsers(std.ao* v)
    {
        return ConvertVector(v, sizeof(BankCloud.User), p => ConvertUser((BankCloud.User*)p));
    }

    public static unsafe List<Sage.BankingCloud.Client.Models.Company> ConvertCompanies(std.ap* v)
    {
        return ConvertVector(v, sizeof(BankCloud.Company), p => ConvertCompany((BankCloud.Company*)p));
    }

    // The native bank-account and posting-instruction records have no known layout.
    public static unsafe List<Sage.BankingCloud.Client.Models.BankAccount> ConvertBankAccounts(std.ap* v)
    {
        throw new NotSupportedException("native BankAccount layout unknown");
    }

    public static unsafe List<Sage.BankingCloud.Client.Models.PostingInstruction> ConvertAlternateStatements(std.bq* v)
    {
        throw new NotSupportedException("native posting-instruction layout unknown");
    }

    public static unsafe void AssignStringRange(std.ac* target, std.ac* source, uint offset, uint count)
    {
        int size = *(int*)((byte*)source + 16);
        // The range is clamped to the source. With size 10, offset 4 and count 100 the length is
        // 6; with offset 12 it is 0.
        int length = (int)Math.Min(count, (uint)(size - Math.Min(offset, (uint)size)));
        byte* data = StringData(source, 1) + offset;
        // Results under 16 bytes go inline in the target's buffer; longer ones get their own
        // block, whose pointer goes in the first 4 bytes.
        byte* buffer = length < 16 ? (byte*)target : (byte*)Module1.@new((uint)length + 1);
        Buffer.MemoryCopy(data, buffer, length + 1, length);
        buffer[length] = 0;
        if (length >= 16)
            *(int*)target = (int)buffer;
        *(int*)((byte*)target + 16) = length;
        *(int*)((byte*)target + 20) = Math.Max(length, 15);
    }

    public static unsafe BankCloud.BankCloudAssemblyResolver.BankCloudAssemblyResolverImpl* ConstructResolverImpl(BankCloud.BankCloudAssemblyResolver.BankCloudAssemblyResolverImpl* impl)
    {
        resolver = (sender, args) => ResolveAssembly(args);
        AppDomain.CurrentDomain.AssemblyResolve += resolver;
        return impl;
    }

    public static unsafe void DestroyResolverImpl(BankCloud.BankCloudAssemblyResolver.BankCloudAssemblyResolverImpl* impl)
    {
        AppDomain.CurrentDomain.AssemblyResolve -= resolver;
    }
}
