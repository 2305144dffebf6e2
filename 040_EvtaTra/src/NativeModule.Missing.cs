// The lost half of the mixed-mode DLL's <Module> class: the native records this assembly declares (32-bit
// MSVC layouts: a pointer is 4 bytes, sizes as the code reads them), the native functions and fields of its
// native half (no body here: calling one under Mono throws), and the CSGString helpers over the string
// functions the DLL imports.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

[assembly: InternalsVisibleTo("AccountsHost")]
[assembly: InternalsVisibleTo("Enterprise.Tests")]

internal partial class NativeModule
{
    /// <summary>
    /// Returns an int truth value, 1 for a zero length and 0 otherwise, so callers test it against
    /// zero rather than as a bool. Emptiness is judged by length alone.
    /// </summary>
    internal unsafe static int CSGStringIsEmpty(CSGString* value)
    {
        return StringLength(value) == 0 ? 1 : 0;
    }

    internal unsafe static sbyte* CSGStringGetBuffer(CSGString* value)
    {
        return StringGetBuffer(value);
    }

    /// <summary>
    /// Destination comes first, as in the imported function. Swapping the two arguments overwrites
    /// the source instead.
    /// </summary>
    internal unsafe static void CSGStringCopy(CSGString* destination, CSGString* source)
    {
        StringCopy(destination, source);
    }

    internal unsafe static void CSGStringDestroy(CSGString* value)
    {
        StringDestroy(value);
    }

    // Whether a posting goes to an account of the given type: one of its posting instructions (48-byte
    // records at 48, the accounts type's name first) names it. No posting is of any type.
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool aiz(BankCloud.BankTransactionAccountsPosting* posting, BankCloud.AccountsPostingType type)
    {
        // Tested before any offset is read, because the arithmetic below would otherwise read
        // words near address zero.
        if (posting == null)
        {
            return false;
        }
        // Every type other than Customer is matched as "supplier", so a value added to
        // AccountsPostingType falls into that branch.
        string name = type == BankCloud.AccountsPostingType.Customer ? "customer" : "supplier";
        // The address goes through int, which holds only where a pointer is 4 bytes. The vector's
        // begin is at 48 and its end one word later: for a posting at 0x1000, begin is read from
        // 0x1030 and end from 0x1034.
        int instructions = (int)posting + 48;
        // Steps one 48-byte instruction at a time from begin to end. If begin equals end, no
        // instruction is read and the result is false. End is read again on every pass. Begin and
        // end must be a whole number of 48-byte steps apart, or the inequality test never meets
        // end.
        for (int instruction = *(int*)instructions; instruction != *((int*)instructions + 1); instruction += 48)
        {
            // The type's name is the std::string at offset 0 of the instruction. The C# == is
            // ordinal and case-sensitive, so "Customer" does not match "customer".
            if (Sage.EvtaTra.Utils.stdStringToManagedString((std.ak*)instruction) == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one address for the life of the domain,
    /// so native code may hold a pointer to them. Without the attribute the runtime may move them.
    /// </summary>
    [FixedAddressValueType] internal static bool xr;
    [FixedAddressValueType] internal static bool xt;
    [FixedAddressValueType] internal static int InitializedDomainCount;
    [FixedAddressValueType] internal static bool xx;
    [FixedAddressValueType] internal static bool ya;
    [FixedAddressValueType] internal unsafe static delegate*<void>* __onexitbegin_m;
    [FixedAddressValueType] internal static uint __exit_list_size;
    [FixedAddressValueType] internal unsafe static delegate*<void>* __onexitend_m;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    internal static uint __scrt_native_dllmain_reason;

    /// <summary>
    /// MethodImplOptions.Unmanaged with no DllImport means each body is native code in this same
    /// image. PreserveSig passes return values back as written, with no HRESULT turned into an
    /// exception. SuppressUnmanagedCodeSecurity skips the unmanaged-code permission stack walk on
    /// every call.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void aah(std.ak* a, [MarshalAs(UnmanagedType.U1)] bool built, uint newSize);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern std.ak* aai(std.ak* a, std.ak* right, uint offset, uint count);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void aap(BankCloud.Rule* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void aar(BankCloud.EntityInfo* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void aat(BankCloud.EntityObject* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void aau(Sage.Accounts.BankCloudRulesWrapper.BankCloudRulesImpl* a, BankCloud.BankEntity* bankEntity, std.bc* entityProvider, std.bd* ruleManager);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void aav(Sage.Accounts.BankCloudRulesWrapper.BankCloudRulesImpl* a, BankCloud.BankEntity* bankEntity, BankCloud.BankTransaction* transaction, BankCloud.Rule* rule, std.bc* entityProvider, std.bd* ruleManager);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* acs(BankCloud.RuleAction* a, uint flags);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* act(BankCloud.Column* a, uint flags);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void acu(BankCloud.RuleCondition* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* adg(BankCloud.RuleAccountPosting* a, uint flags);
    /// <summary>
    /// A C++ bool is one byte, so returns and bool arguments are marshalled as U1. The default
    /// four-byte BOOL would also take in the three bytes above it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool adq(Sage.Accounts.BankCloudWrapper.BankCloudImpl* a, std.ak* url);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool adr(Sage.Accounts.BankCloudWrapper.BankCloudImpl* a, std.ak* url, std.ak* pathTo, std.ak* bankAccountName, std.ak* fileExtension);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern std.cl* aeh(std.ck* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* aep(std.cj* a, uint flags);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void aez(uint refCount);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void afd(Sage.BankFeeds.BankAccount* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void afg(Sage.BankFeeds.BankStatementLine* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern std.eg* aih(std.ec* a, std.eg* next, std.eg* prev);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* aka(std.et* a, uint flags);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void akb(BankCloud.BankTransaction* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void aki(BankCloud.BankTransactionAccountsPosting* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void akk(std.fa* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void amo(Sage.Accounts.HelpCentre.HelpCentreImpl* a, HWND__* hParent, CSGString* url, Sage.Accounts.HelpCentre.HelpCentreCommandInterface* commandInterface);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void aoh();
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern Sage.Accounts.Integration.LocalAssemblyResolver.LocalAssemblyResolverImpl* aot(Sage.Accounts.Integration.LocalAssemblyResolver.LocalAssemblyResolverImpl* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void aou(Sage.Accounts.Integration.LocalAssemblyResolver.LocalAssemblyResolverImpl* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void apf(Sage.Broker.Integration.Sage50BrokerWrapper.Sage50BrokerImpl* a, sbyte* serialNumber, sbyte* activationKey, Sage.Broker.Integration.BrokerResponse* response);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool apz();
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool aqa();
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void aqd();
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void aqr(d.LanguageSupport* a);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void aqu();
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void arg(object value);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern object arh();
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void ari();
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void zo(Sage.Analytics.Integration.AnalyticsWrapper.AnalyticsWrapperImpl* a, [MarshalAs(UnmanagedType.U1)] bool bEnable);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void zp(Sage.Analytics.Integration.AnalyticsWrapper.AnalyticsWrapperImpl* a, Sage.Analytics.Integration.Application* application);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void zq(Sage.Analytics.Integration.AnalyticsWrapper.AnalyticsWrapperImpl* a, Sage.Analytics.Integration.Screen* screen);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void zr(Sage.Analytics.Integration.AnalyticsWrapper.AnalyticsWrapperImpl* a, Sage.Analytics.Integration.Page* page);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void zs(Sage.Analytics.Integration.AnalyticsWrapper.AnalyticsWrapperImpl* a, Sage.Analytics.Integration.Exception* exp);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void zt(Sage.Analytics.Integration.AnalyticsWrapper.AnalyticsWrapperImpl* a, Sage.Analytics.Integration.Event* ev);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern int _atexit_m(delegate*<void> func);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _app_exit_callback();
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _exit_callback();
}

/// <summary>
/// Values are 0, 1 and 2, so a static of this type that is never assigned reads as
/// __scrt_uninitialized.
/// </summary>
internal enum __scrt_native_startup_state { __scrt_uninitialized, __scrt_initializing, __scrt_initialized }

// GCHandle holders: one word holding the handle.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dw { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dx { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dy { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fi { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hn { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hq { }

// Windows and C runtime records (32-bit sizes).
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HICON__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HINSTANCE__ { }
/// <summary>
/// Eight 16-bit fields: 8 × 2 = 16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _SYSTEMTIME { }
/// <summary>
/// Header fields take 44 bytes, then a 260-byte name and a 14-byte short name: 318 bytes, padded to
/// 320 for 4-byte alignment.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 320)] internal struct _WIN32_FIND_DATAA { }
/// <summary>
/// A length, a pointer and a BOOL: 3 × 4 = 12.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _SECURITY_ATTRIBUTES { }
/// <summary>
/// Two pointer-sized words, the 8-byte offset union and an event handle: 4 + 4 + 8 + 4 = 20.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct _OVERLAPPED { }
/// <summary>
/// Seven fields, all 4 bytes where a pointer is 4: 7 × 4 = 28.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct _MEMORY_BASIC_INFORMATION { }
/// <summary>
/// Attributes 4, three FILETIMEs 24, serial number 4, size 8, link count 4 and index 8: 52 in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)] internal struct _BY_HANDLE_FILE_INFORMATION { }
/// <summary>
/// Six 4-byte words on 32 bits: debug-info pointer, lock count, recursion count, owner, semaphore
/// and spin count.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct __std_exception_data { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct __std_type_info_data { }
/// <summary>
/// A vtable pointer followed by the 8-byte __std_type_info_data: 4 + 8 = 12.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct type_info { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _s__ThrowInfo { }
/// <summary>
/// Two pointers: the exception record and the context record.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _EXCEPTION_POINTERS { }
/// <summary>
/// 4 + 2 + 2 + 8 = 16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IMessageFilter { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SageIDLogReceiver { }
// The previous cursor, and a byte that keeps the wait cursor when set.
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct WaitCursor { }

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 36)] internal struct CAtlComModule { }
}

namespace eBankAccountType
{
    /// <summary>
    /// Values 0, 1 and 2 must match the native numbering. Reordering the names changes which
    /// account type a stored number means.
    /// </summary>
    internal enum eBankAccountType { Bank, Cash, CreditCard }
}

namespace std
{
    /// <summary>
    /// 16 + 4 + 4 = 24. A string of up to 15 characters and its terminator sit in the buffer
    /// itself; a longer one moves to the heap and the first word holds its pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ak { }   // std::string: 16-byte buffer or pointer, size, capacity
    // vectors: begin, end, capacity end
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct al { }   // vector<EntityInfo> (128)
    /// <summary>
    /// In these vector comments, the number in brackets is one element's size. The count is (end −
    /// begin) / size: in al, begin and end 256 bytes apart hold two EntityInfo records.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct am { }   // vector<Column> (52)
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bm { }   // vector<EntityObject> (72)
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bn { }   // vector<Rule> (96)
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bo { }   // vector<RuleAction> (56)
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bp { }   // vector<RuleCondition> (72)
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct bx { }   // vector<RuleAccountPosting> (48)
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ew { }   // vector<et> (48)
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ey { }   // vector<BankTransaction> (176)
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ez { }   // vector<BankTransactionAccountsPosting> (80)
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct fa { }
    [StructLayout(LayoutKind.Sequential, Size = 48)] internal struct et { }
    // iterators: one pointer
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bl { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bk { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bq { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct be { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bf { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bg { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bh { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bi { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct eu { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct es { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct eq { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct er { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ci { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct cv { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fk { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct cp { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ft { }
    // maps, lists and trees: head node and size
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct cg { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ch { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ck { }
    /// <summary>
    /// Three links take 12 bytes; the colour byte is at 12 and isnil at 13, padded to 16. That
    /// leaves 64 − 16 = 48 bytes for the key and value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct cl { }   // map node: links, colour, isnil at 13, value at 16
    [StructLayout(LayoutKind.Sequential, Size = 48)] internal struct cj { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ec { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct eb { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ef { }
    /// <summary>
    /// Next and previous pointers take 8, then the 24-byte BankAccount: 8 + 24 = 32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct ed { }   // list node holding a BankAccount at 8
    /// <summary>
    /// 8 bytes of links plus the 30-byte BankStatementLine make 38, padded to 40 for 4-byte
    /// alignment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct eg { }   // list node holding a BankStatementLine at 8
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fr { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fq { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ds { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dv { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct eh { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ao { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct aq { }
    /// <summary>
    /// The same 24 bytes as ak: a 16-byte _Bxty union, then two words.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ap
    {
        [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _Bxty { }
    }
    // shared_ptrs: object, control block
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct bc { }   // shared_ptr<EntitiesProvider>
    /// <summary>
    /// Each shared_ptr is two pointers, so 8 bytes on 32 bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct bd { }   // shared_ptr<BankCloudRuleManager>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct cb { }   // shared_ptr<TransactionApproval>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct dz { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fg { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fh { }
    /// <summary>
    /// A vtable pointer, then the use count and the weak count: 3 × 4 = 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _Ref_count_base { }
}

namespace d
{
    internal enum Progress { NotStarted, Started, Finished }

    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LanguageSupport { }

    internal class ThisModule { }

    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        public ModuleLoadException(string message) : base(message) { }
        public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException) { }
    }

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Holds a second exception alongside InnerException. InnerException keeps innerException
        /// and this property keeps nestedException, so neither is lost.
        /// </summary>
        public System.Exception NestedException { get; }

        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }
    }
}
