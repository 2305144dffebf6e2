// Native types of the mixed-mode DLL that 029 is the <Module> class of, declared only by the size the code
// implies (offsets it reads, strides it steps, sizes it frees), 32-bit layout; no size where none is known.
using System.Runtime.InteropServices;
using static System.Runtime.InteropServices.LayoutKind;

/// <summary>
/// An empty enum still has int as its underlying type, so it is 4 bytes wherever it is passed.
/// </summary>
enum Progress { }
/// <summary>
/// Size fixes sizeof and pointer strides for these otherwise empty structs. A local of one of them
/// that native code fills through its address must be at least as large as what gets written.
/// Windows types take their 32-bit sizes, e.g. 16 bytes for a VARIANT.
/// </summary>
[StructLayout(Sequential, Size = 16)] struct tagVARIANT { }
[StructLayout(Sequential, Size = 8)] struct __std_exception_data { }
[StructLayout(Sequential, Size = 16)] struct _SYSTEMTIME { }
[StructLayout(Sequential, Size = 24)] struct _RTL_CRITICAL_SECTION { }
[StructLayout(Sequential, Size = 4)] struct HKEY__ { }
[StructLayout(Sequential, Size = 4)] struct HINSTANCE__ { }
[StructLayout(Sequential, Size = 12)] struct type_info { }
[StructLayout(Sequential, Size = 16)] struct _s__ThrowInfo { }
[StructLayout(Sequential, Size = 8)] struct _EXCEPTION_POINTERS { }

namespace std
{
    /// <summary>
    /// Must stay 24: ToManagedString reads offset 20, and ToManagedDictionary finds a value string
    /// 24 bytes after its key.
    /// </summary>
    [StructLayout(Sequential, Size = 24)] struct bv { }
    [StructLayout(Sequential, Size = 24)] struct cs { [StructLayout(Sequential, Size = 16)] internal struct _Bxty { } }
    [StructLayout(Sequential, Size = 24)] struct ec { }
    [StructLayout(Sequential, Size = 24)] struct ed { }
    [StructLayout(Sequential, Size = 24)] struct ce { }
    [StructLayout(Sequential, Size = 24)] struct cf { }
    [StructLayout(Sequential, Size = 24)] struct cd { }
    /// <summary>
    /// ToManagedDictionary reads only its first 4 bytes, the head pointer.
    /// </summary>
    [StructLayout(Sequential, Size = 8)] struct bw { }
    [StructLayout(Sequential, Size = 12)] struct bx { }
    [StructLayout(Sequential, Size = 12)] struct co { }
    [StructLayout(Sequential, Size = 12)] struct ct { }
    [StructLayout(Sequential, Size = 12)] struct cw { }
    [StructLayout(Sequential, Size = 12)] struct gc { }
    [StructLayout(Sequential, Size = 12)] struct pz { }
    [StructLayout(Sequential, Size = 8)] struct cp { }
    /// <summary>
    /// Example: the key starts at +16 and takes 24 bytes, then the value takes 24 more: 16 + 24 +
    /// 24 = 64.
    /// </summary>
    [StructLayout(Sequential, Size = 64)] struct db { }
    /// <summary>
    /// 48 is twice the 24 of std.bv, the same span a db node holds from +16 to its end.
    /// </summary>
    [StructLayout(Sequential, Size = 48)] struct dh { }
    [StructLayout(Sequential, Size = 8)] struct bt { internal struct _Copy_tag { } }
    [StructLayout(Sequential, Size = 8)] struct cr { }
    [StructLayout(Sequential, Size = 8)] struct cx { }
    [StructLayout(Sequential, Size = 8)] struct cy { }
    [StructLayout(Sequential, Size = 8)] struct dd { }
    [StructLayout(Sequential, Size = 8)] struct bz { }
    [StructLayout(Sequential, Size = 8)] struct ca { }
    [StructLayout(Sequential, Size = 8)] struct cb { }
    [StructLayout(Sequential, Size = 8)] struct cc { }
    [StructLayout(Sequential, Size = 8)] struct cg { }
    [StructLayout(Sequential, Size = 8)] struct ch { }
    [StructLayout(Sequential, Size = 8)] struct ci { }
    [StructLayout(Sequential, Size = 8)] struct cj { }
    [StructLayout(Sequential, Size = 8)] struct dl { }
    [StructLayout(Sequential, Size = 8)] struct eu { }
    [StructLayout(Sequential, Size = 8)] struct et { }
    [StructLayout(Sequential, Size = 8)] struct fu { }
    [StructLayout(Sequential, Size = 8)] struct ga { }
    [StructLayout(Sequential, Size = 8)] struct ho { }
    [StructLayout(Sequential, Size = 8)] struct hp { }
    [StructLayout(Sequential, Size = 8)] struct hq { }
    [StructLayout(Sequential, Size = 8)] struct hs { }
    [StructLayout(Sequential, Size = 8)] struct pn { }
    [StructLayout(Sequential, Size = 8)] struct po { }
    [StructLayout(Sequential, Size = 8)] struct pp { }
    [StructLayout(Sequential, Size = 8)] struct pq { }
    [StructLayout(Sequential, Size = 8)] struct pr { }
    [StructLayout(Sequential, Size = 8)] struct ps { }
    [StructLayout(Sequential, Size = 4)] struct bq { }
    [StructLayout(Sequential, Size = 4)] struct br { }
    [StructLayout(Sequential, Size = 4)] struct dc { }
    /// <summary>
    /// ToManagedDictionary keeps one on its stack and passes its address to bcm and the other
    /// iterator calls, so these 4 bytes are all the room those calls get.
    /// </summary>
    [StructLayout(Sequential, Size = 4)] struct dg { }
    [StructLayout(Sequential, Size = 4)] struct gd { }
    [StructLayout(Sequential, Size = 4)] struct hh { }
    [StructLayout(Sequential, Size = 4)] struct qp { }
    [StructLayout(Sequential, Size = 12)] struct _Ref_count_base { }
    /// <summary>
    /// No Size is given, and sizeof of an empty struct is 1 byte. So none of these may be a local
    /// or a field that native code fills.
    /// </summary>
    struct ab { }
    struct _Nil { }
    struct _One_then_variadic_args_t { }
    struct _Any_tag { }
    struct _Container_base0 { }
    struct _Iterator_base0 { }
    struct cm { }
    struct cq { }
    struct cv { }
    struct da { }
    struct dz { }
    struct ea { }
    struct ck { }
    struct di { }
    struct ik { }
    struct hm { }
    struct dk { }
    struct ih { }
    struct bu { }
    struct ft { }
    struct fv { }
    struct fw { }
    struct fx { }
    struct fy { }
    struct fz { }
    struct ey { }
    struct gb { }
    struct qa { }
    struct rl { }
    struct rm { }
    struct rn { }
    struct ro { }
    struct rp { }
    struct rq { }
    struct rr { }
    struct rs { }
    struct rt { }
    struct ru { }
    struct rv { }
    struct rz { }
    struct sc { }
    struct sd { }
    struct sh { }
    struct si { }
}

namespace ATL
{
    [StructLayout(Sequential, Size = 4)] struct CComBSTR { }
    [StructLayout(Sequential, Size = 16)] struct CComVariant { }
    [StructLayout(Sequential, Size = 4)] struct CHandle { }
    [StructLayout(Sequential, Size = 12)] struct CRegKey { }
    [StructLayout(Sequential, Size = 44)] struct _ATL_WIN_MODULE70 { }
    [StructLayout(Sequential, Size = 16)] struct CStringData { }
    [StructLayout(Sequential, Size = 20)] struct CNilStringData { }
    [StructLayout(Sequential, Size = 12)] struct CWin32Heap { }
    [StructLayout(Sequential, Size = 12)] struct gy { }
    [StructLayout(Sequential, Size = 4)] struct fs { }
    [StructLayout(Sequential, Size = 8)] struct CFileTimeSpan { }
    [StructLayout(Sequential, Size = 8)] struct COleDateTime { }
    [StructLayout(Sequential, Size = 4)] struct CAtlException { }
    [StructLayout(Sequential, Size = 24)] struct CComCriticalSection { }
    [StructLayout(Sequential, Size = 8)] struct CAtlBaseModule { }
    struct CAtlComModule { }
    struct CAtlReleaseManagedClassFactories { }
    struct CAtlStringMgr { }
    struct IAtlStringMgr { }
    struct CAtlTransactionManager { }
}

namespace SageInvoiceIntegrationClientWrapper
{
    [StructLayout(Sequential, Size = 52)] struct ApiWrapper { }
    [StructLayout(Sequential, Size = 28)] struct DefaultInvoicePaymentsAPIWrapperFactory { }
    [StructLayout(Sequential, Size = 8)] struct DefaultRequestContext { }
    struct IInvoicePaymentsErrorHandler { }
    struct IApiNativeWrapper { }
}

namespace SageInvoiceIntegrationClientWrapper.Interfaces
{
    struct IKeyStorage { }
    struct ILogger { }
    struct IAccessTokenProvider { }
}

namespace SageInvoiceIntegrationClientWrapper.Model
{
    [StructLayout(Sequential, Size = 264)] struct CommonRequestsPaymentServiceDetails { }
    [StructLayout(Sequential, Size = 592)] struct OnboardingRequestsPaymentServiceDetails { }
    /// <summary>
    /// Passed by pointer to ckr, bkk and cce in Module1; any local of this type must span the full
    /// 312 bytes.
    /// </summary>
    [StructLayout(Sequential, Size = 312)] struct PaymentTransaction { }
    [StructLayout(Sequential, Size = 400)] struct AccountsTransaction { }
    [StructLayout(Sequential, Size = 72)] struct AccountDetails { }
    [StructLayout(Sequential, Size = 168)] struct CompanyInfo { }
    [StructLayout(Sequential, Size = 124)] struct DefaultAppInfo { }
    [StructLayout(Sequential, Size = 72)] struct ErrorResponse { }
    [StructLayout(Sequential, Size = 8)] struct AmountPaid { }
    [StructLayout(Sequential, Size = 4)] struct ServiceParameters { }
    struct ReportingAmount { }
    struct Transaction { }
    struct PaymentBatchResponse { }
}

namespace SageInvoiceIntegrationClientWrapper.Exceptions
{
    [StructLayout(Sequential, Size = 28)] struct InvoicePaymentsServiceException { }
    [StructLayout(Sequential, Size = 36)] struct InvalidArgumentException { }
}

namespace SecurityLib
{
    [StructLayout(Sequential, Size = 4)] struct de { }
}

namespace msclr.interop.details
{
    /// <summary>
    /// ToManagedString keeps one on its stack and passes its address to cgf, cgi and cgg; 4 bytes
    /// is all the room they get.
    /// </summary>
    [StructLayout(Sequential, Size = 4)] struct lr { }
}

namespace Sage.ManagedCpp.Utils
{
    struct LocalAssemblyResolver { }
}
namespace SageInvoiceIntegrationClientWrapper.r.__l2 { [StructLayout(Sequential, Size = 20)] struct qg { } }
namespace SageInvoiceIntegrationClientWrapper.g.__l2 { [StructLayout(Sequential, Size = 20)] struct qi { } }
namespace SageInvoiceIntegrationClientWrapper.q.__l2 { [StructLayout(Sequential, Size = 16)] struct qk { } }
namespace SageInvoiceIntegrationClientWrapper.k.__l2 { [StructLayout(Sequential, Size = 4)] struct qm { } }
namespace SageInvoiceIntegrationClientWrapper.u.__l2 { [StructLayout(Sequential, Size = 8)] struct qo { } }
namespace SageInvoiceIntegrationClientWrapper.v.__l2 { [StructLayout(Sequential, Size = 8)] struct qr { } }
namespace SageInvoiceIntegrationClientWrapper.i.__l2 { [StructLayout(Sequential, Size = 8)] struct qs { } }
namespace SageInvoiceIntegrationClientWrapper.m.__l2 { [StructLayout(Sequential, Size = 8)] struct qu { } }
namespace SageInvoiceIntegrationClientWrapper.o.__l2 { [StructLayout(Sequential, Size = 8)] struct qw { } }
namespace SageInvoiceIntegrationClientWrapper.j.__l2 { [StructLayout(Sequential, Size = 4)] struct qx { } }
namespace SageInvoiceIntegrationClientWrapper.l.__l2 { [StructLayout(Sequential, Size = 4)] struct qz { } }
