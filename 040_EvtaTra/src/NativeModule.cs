/*
 * Bridges a native C++ layer and managed code. It declares the Win32, CRT and COM entry points
 * that layer calls. Its helpers treat wrapper objects as raw memory with 4-byte pointers: they
 * copy string handles at fixed offsets, forward calls to an impl pointer kept in a wrapper's first
 * word, and free vectors, lists and tree nodes through Allocate and Deallocate. Managed objects
 * held by native structs sit behind GCHandle slots, used in a fixed order: Alloc, then Set or Get,
 * then Free. Module start-up and teardown share the static progress flags, InitializedDomainCount,
 * a reference-counted lock and encoded exit tables, and the last domain to unload does the
 * process-wide teardown.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;
using Analytics = Sage.Analytics.Integration;

internal partial class NativeModule
{
    /// <summary>
    /// These Progress fields record each start-up stage, and the Reset* methods further down set
    /// each one back to NotStarted. [FixedAddressValueType] gives every static here a fixed
    /// address, so native code can keep pointers to them.
    /// </summary>
    [FixedAddressValueType]
    internal static d.Progress VtablesProgress;
    /// <summary>
    /// OnDomainUnload sets this to 1 through Interlocked.Exchange, so unload teardown runs at most
    /// once until ResetUninitialized puts it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int UninitializedFlag;
    [FixedAddressValueType]
    internal static d.Progress NativeProgress;
    /// <summary>
    /// OnDomainUnload does nothing while this is 0; ResetInitialized clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int InitializedFlag;
    [FixedAddressValueType]
    internal static d.Progress PerProcessProgress;
    [FixedAddressValueType]
    internal static bool IsDefaultDomain;
    [FixedAddressValueType]
    internal static d.Progress PerAppDomainProgress;
    /// <summary>
    /// End and begin of the per-app-domain exit table. Both are stored only in encoded form, so
    /// they must go through DecodePointer before use. _initatexit_app_domain sets them equal over a
    /// fresh 128-byte block, which means the table starts empty.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle value for the lock object, or null. GetLockHandle turns it back into a
    /// GCHandle, and SetLockObject clears it before passing the object on.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* LockHandle;
    /// <summary>
    /// Counts InitializeLock calls not yet matched by ReleaseLock. AddLockRef resets it to 0 when
    /// it creates the lock, and RemoveLockRef calls ari once it drops back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int LockRefCount;
    /// <summary>
    /// Capacity of the app-domain exit table in 4-byte entries, not bytes: the initial 128-byte
    /// block gives 32.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// EncodePointer and DecodePointer are the Win32 pair that obscures a pointer value and
    /// restores it. The exit tables hold their begin and end only in encoded form, so every read
    /// passes through DecodePointer and every write through EncodePointer.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public unsafe static extern void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public unsafe static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// The ThisCall imports take the object they work on as their first pointer argument. That is
    /// how the CSGString helpers receive the string being initialized, copied or compared.
    /// </summary>
    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CSGString* StringInit(CSGString* p0);

    [DllImport("_api-ms-win-crt-heap-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* StringGetBuffer(CSGString* p0);

    [DllImport("_api-ms-win-crt-heap-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void FreeStringBuffer(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern CSGString* StringInit(CSGString* p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern CSGString* StringConcat(CSGString* p0, CSGString* p1, sbyte* p2);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void OutputDebugStringA(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("_api-ms-win-crt-string-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void ReleaseText(sbyte* p0);

    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __CxxDetectRethrow(void* p0);

    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void delete(void* p0, uint p1);

    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* @new(uint p0);

    /// <summary>
    /// Allocate calls this when the count times the element size would not fit in 32 bits.
    /// </summary>
    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void ThrowBadArrayLength();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void ReleaseSized(void* p0, uint p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void delete(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void __std_exception_destroy(__std_exception_data* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal unsafe static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern CSGString* StringCopy(CSGString* p0, CSGString* p1);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CSGString* StringInit(CSGString* p0, CSGString* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    internal unsafe static extern void StringDestroy(CSGString* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("_api-ms-win-crt-string-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* memmove(void* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    internal unsafe static extern int StringCompare(CSGString* p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("_api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool StringEquals(CSGString* p0, CSGString* p1);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int StringReplaceChar(CSGString* p0, sbyte p1, sbyte p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("USER32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern HICON__* LoadCursorA(HINSTANCE__* p0, sbyte* p1);

    [DllImport("USER32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern HICON__* SetCursor(HICON__* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern uint VirtualQuery(void* p0, _MEMORY_BASIC_INFORMATION* p1, uint p2);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* MapViewOfFile(void* p0, uint p1, uint p2, uint p3, uint p4);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* OpenFileMappingA(uint p0, int p1, sbyte* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern uint SetFilePointer(void* p0, int p1, int* p2, uint p3);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern int CloseHandle(void* p0);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int GetFileInformationByHandle(void* p0, _BY_HANDLE_FILE_INFORMATION* p1);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentThreadId();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentProcessId();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal static extern uint GetTickCount();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern int GetTimeFormatA(uint p0, uint p1, _SYSTEMTIME* p2, sbyte* p3, sbyte* p4, int p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern int GetDateFormatA(uint p0, uint p1, _SYSTEMTIME* p2, sbyte* p3, sbyte* p4, int p5);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void GetLocalTime(_SYSTEMTIME* p0);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* CreateFileA(sbyte* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int FindClose(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int FindNextFileA(void* p0, _WIN32_FIND_DATAA* p1);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* FindFirstFileA(sbyte* p0, _WIN32_FIND_DATAA* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int atoi(sbyte* p0);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int ReleaseMutex(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern uint WaitForSingleObject(void* p0, uint p1);

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint GetLastError();

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* CreateMutexA(_SECURITY_ATTRIBUTES* p0, int p1, sbyte* p2);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __std_type_info_compare(__std_type_info_data* p0, __std_type_info_data* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("_api-ms-win-crt-string-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern uint strnlen(sbyte* p0, uint p1);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool StringLess(CSGString* p0, CSGString* p1);

    /// <summary>
    /// The second argument receives the filter that was registered before.
    /// MessageFilterRemoverConstruct and MessageFilterRemoverDestroy rely on this to save the old
    /// filter and put it back.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ole32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int CoRegisterMessageFilter(IMessageFilter* p0, IMessageFilter** p1);

    [DllImport("USER32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int BringWindowToTop(HWND__* p0);

    [DllImport("USER32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int ShowWindow(HWND__* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("USER32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int IsIconic(HWND__* p0);

    [DllImport("USER32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int IsWindow(HWND__* p0);

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal unsafe static extern int StringLength(CSGString* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int InitCriticalSection(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.CAtlComModule* ComModuleConstruct(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ComModuleTerm(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ComModuleDestroy(ATL.CAtlComModule* p0);

    [DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int VariantTimeToSystemTime(double p0, _SYSTEMTIME* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern int SystemTimeToVariantTime(_SYSTEMTIME* p0, double* p1);

    [DllImport("_api-ms-win-crt-heap-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void free(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal unsafe static extern int InternetCheckConnectionA(sbyte* p0, uint p1, uint p2);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int InternetGetConnectedState(uint* p0, uint p1);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CSGString* StringConcat(CSGString* p0, sbyte* p1, CSGString* p2);

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CSGString* StringConcat(CSGString* p0, CSGString* p1, CSGString* p2);

    /// <summary>
    /// Takes no arguments, so SecurityProtocolDestroy calls it without reading anything from the
    /// object it destroys.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void RestoreSecurityProtocol();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal unsafe static extern void* _getFiberPtrId();

    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void Sleep(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void __security_init_cookie();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbase.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool _Init_thread_wait(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _Init_thread_notify();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_unlock();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _Init_thread_lock();

    [DllImport("vcruntime140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    /// <summary>
    /// Screen is handled as a single CSGString at offset 0. Constructing one is the one-argument
    /// StringInit on that address, and destroying it is StringDestroy on the same address.
    /// </summary>
    internal unsafe static Analytics.Screen* ScreenConstruct(Analytics.Screen* a)
    {
        StringInit((CSGString*)a);
        return a;
    }

    internal unsafe static void ScreenDestroy(Analytics.Screen* a)
    {
        StringDestroy((CSGString*)a);
    }

    /// <summary>
    /// Despite the name, this does the same as ScreenAssign: both pass the source to the
    /// two-pointer StringInit overload and return a.
    /// </summary>
    [SpecialName]
    internal unsafe static Analytics.Screen* ScreenAppend(Analytics.Screen* a, Analytics.Screen* A_0)
    {
        StringInit((CSGString*)a, (CSGString*)A_0);
        return a;
    }

    internal unsafe static Analytics.Screen* ScreenAssign(Analytics.Screen* a, Analytics.Screen* A_0)
    {
        StringInit((CSGString*)a, (CSGString*)A_0);
        return a;
    }

    /// <summary>
    /// ScreenCopy and ScreenClone are identical, and both use StringCopy instead of the StringInit
    /// that ScreenAssign uses.
    /// </summary>
    internal unsafe static Analytics.Screen* ScreenCopy(Analytics.Screen* a, Analytics.Screen* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        return a;
    }

    internal unsafe static Analytics.Screen* ScreenClone(Analytics.Screen* a, Analytics.Screen* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        return a;
    }

    /// <summary>
    /// Page has the same single-string layout as Screen, and its six helpers mirror the Screen ones
    /// one for one.
    /// </summary>
    internal unsafe static Analytics.Page* PageConstruct(Analytics.Page* a)
    {
        StringInit((CSGString*)a);
        return a;
    }

    internal unsafe static void PageDestroy(Analytics.Page* a)
    {
        StringDestroy((CSGString*)a);
    }

    [SpecialName]
    internal unsafe static Analytics.Page* PageAppend(Analytics.Page* a, Analytics.Page* A_0)
    {
        StringInit((CSGString*)a, (CSGString*)A_0);
        return a;
    }

    internal unsafe static Analytics.Page* PageAssign(Analytics.Page* a, Analytics.Page* A_0)
    {
        StringInit((CSGString*)a, (CSGString*)A_0);
        return a;
    }

    internal unsafe static Analytics.Page* PageCopy(Analytics.Page* a, Analytics.Page* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        return a;
    }

    internal unsafe static Analytics.Page* PageClone(Analytics.Page* a, Analytics.Page* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        return a;
    }

    /// <summary>
    /// The layout these offsets assume is a CSGString at 0, a CSGString at 4 and one byte at 8,
    /// meaning 4-byte string handles packed back to back. If the struct changes, these offsets must
    /// change here and in ExceptionClone.
    /// </summary>
    internal unsafe static Analytics.Exception* ExceptionCopy(Analytics.Exception* a, Analytics.Exception* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        StringCopy((CSGString*)((nint)a + 4), (CSGString*)((nint)A_0 + 4));
        *(sbyte*)((nint)a + 8) = *((sbyte*)A_0 + 8);
        return a;
    }

    /// <summary>
    /// Identical to ExceptionCopy.
    /// </summary>
    internal unsafe static Analytics.Exception* ExceptionClone(Analytics.Exception* a, Analytics.Exception* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        StringCopy((CSGString*)((nint)a + 4), (CSGString*)((nint)A_0 + 4));
        *(sbyte*)((nint)a + 8) = *((sbyte*)A_0 + 8);
        return a;
    }

    /// <summary>
    /// Three CSGString handles sit at 0, 4 and 8, followed by an 8-byte value at 12 that is copied
    /// in one move. That ulong starts on a 4-byte boundary, not an 8-byte one.
    /// </summary>
    internal unsafe static Analytics.Event* EventCopy(Analytics.Event* a, Analytics.Event* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        StringCopy((CSGString*)((nint)a + 4), (CSGString*)((nint)A_0 + 4));
        StringCopy((CSGString*)((nint)a + 8), (CSGString*)((nint)A_0 + 8));
        *(ulong*)((nint)a + 12) = *(ulong*)((nint)A_0 + 12);
        return a;
    }

    internal unsafe static Analytics.Event* EventClone(Analytics.Event* a, Analytics.Event* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        StringCopy((CSGString*)((nint)a + 4), (CSGString*)((nint)A_0 + 4));
        StringCopy((CSGString*)((nint)a + 8), (CSGString*)((nint)A_0 + 8));
        *(ulong*)((nint)a + 12) = *(ulong*)((nint)A_0 + 12);
        return a;
    }

    /// <summary>
    /// Seven strings occupy offsets 0 to 24 and three single bytes sit at 28, 29 and 30. Two more
    /// strings follow at 31 and 35. The structure has no padding: the string after the three bytes
    /// starts at 28 + 3 = 31, and the next at 31 + 4 = 35. Any layout change has to be repeated in
    /// ApplicationClone.
    /// </summary>
    internal unsafe static Analytics.Application* ApplicationCopy(Analytics.Application* a, Analytics.Application* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        StringCopy((CSGString*)((nint)a + 4), (CSGString*)((nint)A_0 + 4));
        StringCopy((CSGString*)((nint)a + 8), (CSGString*)((nint)A_0 + 8));
        StringCopy((CSGString*)((nint)a + 12), (CSGString*)((nint)A_0 + 12));
        StringCopy((CSGString*)((nint)a + 16), (CSGString*)((nint)A_0 + 16));
        StringCopy((CSGString*)((nint)a + 20), (CSGString*)((nint)A_0 + 20));
        StringCopy((CSGString*)((nint)a + 24), (CSGString*)((nint)A_0 + 24));
        *(sbyte*)((nint)a + 28) = *((sbyte*)A_0 + 28);
        *(sbyte*)((nint)a + 29) = *((sbyte*)A_0 + 29);
        *(sbyte*)((nint)a + 30) = *((sbyte*)A_0 + 30);
        StringCopy((CSGString*)((nint)a + 31), (CSGString*)((nint)A_0 + 31));
        StringCopy((CSGString*)((nint)a + 35), (CSGString*)((nint)A_0 + 35));
        return a;
    }

    /// <summary>
    /// Same field-by-field copy as ApplicationCopy.
    /// </summary>
    internal unsafe static Analytics.Application* ApplicationClone(Analytics.Application* a, Analytics.Application* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        StringCopy((CSGString*)((nint)a + 4), (CSGString*)((nint)A_0 + 4));
        StringCopy((CSGString*)((nint)a + 8), (CSGString*)((nint)A_0 + 8));
        StringCopy((CSGString*)((nint)a + 12), (CSGString*)((nint)A_0 + 12));
        StringCopy((CSGString*)((nint)a + 16), (CSGString*)((nint)A_0 + 16));
        StringCopy((CSGString*)((nint)a + 20), (CSGString*)((nint)A_0 + 20));
        StringCopy((CSGString*)((nint)a + 24), (CSGString*)((nint)A_0 + 24));
        *(sbyte*)((nint)a + 28) = *((sbyte*)A_0 + 28);
        *(sbyte*)((nint)a + 29) = *((sbyte*)A_0 + 29);
        *(sbyte*)((nint)a + 30) = *((sbyte*)A_0 + 30);
        StringCopy((CSGString*)((nint)a + 31), (CSGString*)((nint)A_0 + 31));
        StringCopy((CSGString*)((nint)a + 35), (CSGString*)((nint)A_0 + 35));
        return a;
    }

    /// <summary>
    /// Returns a without touching either object, and AnalyticsWrapperAssign behaves the same.
    /// Neither copies the impl pointer held in the wrapper's first word.
    /// </summary>
    [SpecialName]
    internal unsafe static Analytics.AnalyticsWrapper* AnalyticsWrapperAppend(Analytics.AnalyticsWrapper* a, Analytics.AnalyticsWrapper* A_0)
    {
        return a;
    }

    internal unsafe static Analytics.AnalyticsWrapper* AnalyticsWrapperAssign(Analytics.AnalyticsWrapper* a, Analytics.AnalyticsWrapper* A_0)
    {
        return a;
    }

    internal unsafe static void* Allocate(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        // A zero count skips allocation and returns null without looking at _Sz.
        if (_Count == 0u)
        {
            return null;
        }
        // The overflow check uses division, so the product is never formed when it would not fit.
        // With _Sz 72, any _Count above 59652323 fails, since uint.MaxValue / 72 is 59652323.
        if (uint.MaxValue / _Sz < _Count)
        {
            ThrowBadArrayLength();
        }
        void* p;
        uint num = _Count * _Sz;
        // The 35 extra bytes leave room to round up to a 32-byte boundary, which takes up to 31
        // bytes, plus 4 bytes for the saved raw pointer.
        if (_Try_aligned_allocation && 4096u <= num)
        {
            uint num2 = num + 35u;
            // num2 can only be at most num when adding 35 wrapped past uint.MaxValue.
            if (num2 <= num)
            {
                ThrowBadArrayLength();
            }
            uint num3 = (uint)@new(num2);
            if (num3 == 0u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Adding 35 and clearing the low five bits picks the first 32-byte boundary at least 4
            // bytes past the raw block. Raw 0x1000 gives 0x1020, a gap of 32; raw 0x0FFD gives
            // 0x1020, a gap of 35; raw 0x101C gives 0x1020, a gap of 4. The raw address is then
            // written into the 4 bytes just below p, so the gap always falls in the 4 to 35 range
            // that Deallocate checks.
            p = (void*)((num3 + 35u) & 0xFFFFFFE0u);
            *((uint*)p - 1) = num3;
        }
        else
        {
            // Small or unaligned requests come straight from @new with no header. A block of 4096
            // bytes or more must therefore be allocated with _Try_aligned_allocation true, or
            // Deallocate will find no header to read.
            p = @new(num);
            if (p == null)
            {
                _invalid_parameter_noinfo_noreturn();
            }
        }
        return p;
    }

    /// <summary>
    /// Frees a block from Allocate, given the same count and element size, because the byte total
    /// decides whether a header is expected. Every consistency failure goes to
    /// _invalid_parameter_noinfo_noreturn instead of returning.
    /// </summary>
    internal unsafe static void Deallocate(void* _Ptr, uint _Count, uint _Sz)
    {
        if (_Count > uint.MaxValue / _Sz)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        // At 4096 bytes and above, the pointer must be the aligned one Allocate produced. It has
        // to be 32-byte aligned, its saved raw address must lie below it, and the gap between them
        // must be between 4 and 35 bytes.
        if (4096u <= _Count * _Sz)
        {
            if (((nint)_Ptr & 0x1F) != 0)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            uint num = *((uint*)_Ptr - 1);
            if (num >= (nuint)(nint)_Ptr)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Example: a pointer of 0x1020 with saved raw 0x1000 gives a gap of 32, which passes
            // both bounds, so 0x1000 is the address that gets freed.
            uint num2 = (uint)((nint)_Ptr - num);
            if (4u > num2)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            if (num2 > 35u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            _Ptr = (void*)num;
        }
        // The single-argument delete releases either the raw block recovered above or, for smaller
        // blocks, the pointer as given.
        delete(_Ptr);
    }

    internal unsafe static Analytics.AnalyticsWrapper* AnalyticsWrapperConstruct(Analytics.AnalyticsWrapper* a)
    {
        Analytics.AnalyticsWrapper.AnalyticsWrapperImpl* ptr = (Analytics.AnalyticsWrapper.AnalyticsWrapperImpl*)@new(4u);
        // flag becomes true only after construction returns. If AssemblyResolverConstruct throws,
        // the finally frees the 4-byte block, the exception propagates, and *a is never written.
        bool flag = false;
        Analytics.AnalyticsWrapper.AnalyticsWrapperImpl* p;
        try
        {
            if (ptr != null)
            {
                AssemblyResolverConstruct((Sage.Accounts.Integration.LocalAssemblyResolver*)ptr);
                p = ptr;
                flag = true;
            }
            else
            {
                p = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 4u);
            }
        }
        *(int*)a = (int)p;
        return a;
    }

    /// <summary>
    /// Reverses the construct step: it tears down the resolver part, frees the 4 bytes and zeroes
    /// the wrapper's word. A second call then finds null and does nothing.
    /// </summary>
    internal unsafe static void AnalyticsWrapperDestroy(Analytics.AnalyticsWrapper* a)
    {
        Analytics.AnalyticsWrapper.AnalyticsWrapperImpl* ptr = *(Analytics.AnalyticsWrapper.AnalyticsWrapperImpl**)a;
        if (ptr != null)
        {
            AssemblyResolverDestroy((Sage.Accounts.Integration.LocalAssemblyResolver*)ptr);
            delete(ptr, 4u);
        }
        *(int*)a = 0;
    }

    /// <summary>
    /// Each Analytics* method below reads the impl pointer from the wrapper's first word and passes
    /// it, with no null test here, to the matching routine. The wrapper must come from
    /// AnalyticsWrapperConstruct and must not have been destroyed yet.
    /// </summary>
    internal unsafe static void AnalyticsEnable(Analytics.AnalyticsWrapper* a, [MarshalAs(UnmanagedType.U1)] bool bEnable)
    {
        zo(*(Analytics.AnalyticsWrapper.AnalyticsWrapperImpl**)a, bEnable);
    }

    internal unsafe static void AnalyticsTrackApplication(Analytics.AnalyticsWrapper* a, Analytics.Application* application)
    {
        zp(*(Analytics.AnalyticsWrapper.AnalyticsWrapperImpl**)a, application);
    }

    internal unsafe static void AnalyticsTrackScreen(Analytics.AnalyticsWrapper* a, Analytics.Screen* screen)
    {
        zq(*(Analytics.AnalyticsWrapper.AnalyticsWrapperImpl**)a, screen);
    }

    internal unsafe static void AnalyticsTrackPage(Analytics.AnalyticsWrapper* a, Analytics.Page* page)
    {
        zr(*(Analytics.AnalyticsWrapper.AnalyticsWrapperImpl**)a, page);
    }

    internal unsafe static void AnalyticsTrackException(Analytics.AnalyticsWrapper* a, Analytics.Exception* exp)
    {
        zs(*(Analytics.AnalyticsWrapper.AnalyticsWrapperImpl**)a, exp);
    }

    internal unsafe static void AnalyticsTrackEvent(Analytics.AnalyticsWrapper* a, Analytics.Event* ev)
    {
        zt(*(Analytics.AnalyticsWrapper.AnalyticsWrapperImpl**)a, ev);
    }

    /// <summary>
    /// These four members have empty bodies, so calling them has no effect.
    /// </summary>
    internal unsafe static void ReleaseApplication(std.ao* a)
    {
    }

    internal unsafe static void ReleaseBuffer(std.ap._Bxty* a)
    {
    }

    internal unsafe static void ReleasePointer(std.aq* a, sbyte** _Ptr)
    {
    }

    internal unsafe static void delete(void* A_0, void* A_1)
    {
    }

    /// <summary>
    /// Same teardown as AnalyticsWrapperDestroy, except that the pointer in the wrapper's first
    /// word is left as it was after the block is freed.
    /// </summary>
    internal unsafe static void BankCloudRulesDestroy(Sage.Accounts.BankCloudRulesWrapper* a)
    {
        Sage.Accounts.BankCloudRulesWrapper.BankCloudRulesImpl* ptr = *(Sage.Accounts.BankCloudRulesWrapper.BankCloudRulesImpl**)a;
        if (ptr != null)
        {
            AssemblyResolverDestroy((Sage.Accounts.Integration.LocalAssemblyResolver*)ptr);
            delete(ptr, 4u);
        }
    }

    /// <summary>
    /// BankCloudRulesEdit and BankCloudRulesEditRule forward to aau and aav with the impl pointer
    /// from the first word, and pass every other argument through untouched.
    /// </summary>
    internal unsafe static void BankCloudRulesEdit(Sage.Accounts.BankCloudRulesWrapper* a, BankCloud.BankEntity* bankEntity, std.bc* entityProvider, std.bd* ruleManager)
    {
        aau(*(Sage.Accounts.BankCloudRulesWrapper.BankCloudRulesImpl**)a, bankEntity, entityProvider, ruleManager);
    }

    internal unsafe static void BankCloudRulesEditRule(Sage.Accounts.BankCloudRulesWrapper* a, BankCloud.BankEntity* bankEntity, BankCloud.BankTransaction* transaction, BankCloud.Rule* rule, std.bc* entityProvider, std.bd* ruleManager)
    {
        aav(*(Sage.Accounts.BankCloudRulesWrapper.BankCloudRulesImpl**)a, bankEntity, transaction, rule, entityProvider, ruleManager);
    }

    /// <summary>
    /// The vector types here share one three-word layout: word 0 is the first element, word 1 is
    /// one past the last element, and word 2 is the end of capacity. Each VectorBegin copies word 0
    /// into the iterator b, each VectorEnd copies word 1, and both return b.
    /// </summary>
    internal unsafe static std.bl* VectorEnd(std.bm* a, std.bl* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.bl* VectorBegin(std.bm* a, std.bl* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// Each VectorDestroy overload that calls VectorTidy does nothing more than that.
    /// </summary>
    internal unsafe static void VectorDestroy(std.bm* a)
    {
        VectorTidy(a);
    }

    /// <summary>
    /// Copies the three words from _Right and zeroes them there, so only a owns the buffer
    /// afterwards and tidying _Right does nothing. Whatever a held before is overwritten without
    /// being freed, so a must be empty or already tidied.
    /// </summary>
    internal unsafe static std.bm* VectorMove(std.bm* a, std.bm* _Right)
    {
        *(int*)a = *(int*)_Right;
        *((int*)a + 1) = *((int*)_Right + 1);
        *((int*)a + 2) = *((int*)_Right + 2);
        *(int*)_Right = 0;
        *((int*)_Right + 1) = 0;
        *((int*)_Right + 2) = 0;
        return a;
    }

    internal unsafe static std.bk* VectorEnd(std.bn* a, std.bk* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.bk* VectorBegin(std.bn* a, std.bk* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    internal unsafe static void VectorDestroy(std.bn* a)
    {
        VectorTidy(a);
    }

    internal unsafe static void VectorDestroy(std.bp* a)
    {
        VectorTidy(a);
    }

    internal unsafe static std.bq* VectorEnd(std.al* a, std.bq* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.bq* VectorBegin(std.al* a, std.bq* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    internal unsafe static void VectorDestroy(std.al* a)
    {
        VectorTidy(a);
    }

    internal unsafe static void VectorDestroy(std.am* a)
    {
        VectorTidy(a);
    }

    /// <summary>
    /// Self-assignment is skipped. Otherwise a's current contents go through aah first, and then
    /// StringTake moves _Right's state into a.
    /// </summary>
    internal unsafe static std.ak* StringMoveAssign(std.ak* a, std.ak* _Right)
    {
        if (a != _Right)
        {
            aah(a, true, 0u);
            StringTake(a, _Right);
        }
        return a;
    }

    /// <summary>
    /// Destroys each 72-byte EntityObject from word 0 up to word 1 with aat, then frees the buffer
    /// using a count taken from capacity, not size. Example: begin 0x2000 and word 2 at 0x2000 +
    /// 216 give 216 / 72 = 3 elements, a 216-byte block freed without the aligned header. All three
    /// words are then zeroed, so a repeat call sees a null begin and returns.
    /// </summary>
    internal unsafe static void VectorTidy(std.bm* a)
    {
        uint num = *(uint*)a;
        if (num != 0)
        {
            BankCloud.EntityObject* ptr = *((BankCloud.EntityObject**)a + 1);
            for (BankCloud.EntityObject* ptr2 = (BankCloud.EntityObject*)num; ptr2 != ptr; ptr2 = (BankCloud.EntityObject*)((nint)ptr2 + 72))
            {
                aat(ptr2);
            }
            // The count comes from word 2, the capacity end, so Deallocate is handed the full
            // block size rather than the number of live elements.
            num = *(uint*)a;
            Deallocate((void*)num, (*((uint*)a + 2) - num) / 72u, 72u);
            *(int*)a = 0;
            *((int*)a + 1) = 0;
            *((int*)a + 2) = 0;
        }
    }

    /// <summary>
    /// Same pattern for 96-byte Rule elements, destroyed with aap.
    /// </summary>
    internal unsafe static void VectorTidy(std.bn* a)
    {
        uint num = *(uint*)a;
        if (num != 0)
        {
            BankCloud.Rule* ptr = *((BankCloud.Rule**)a + 1);
            for (BankCloud.Rule* ptr2 = (BankCloud.Rule*)num; ptr2 != ptr; ptr2 = (BankCloud.Rule*)((nint)ptr2 + 96))
            {
                aap(ptr2);
            }
            num = *(uint*)a;
            Deallocate((void*)num, (*((uint*)a + 2) - num) / 96u, 96u);
            *(int*)a = 0;
            *((int*)a + 1) = 0;
            *((int*)a + 2) = 0;
        }
    }

    /// <summary>
    /// Same pattern for 56-byte RuleAction elements; each is passed to acs with 0.
    /// </summary>
    internal unsafe static void VectorTidy(std.bo* a)
    {
        uint num = *(uint*)a;
        if (num != 0)
        {
            BankCloud.RuleAction* ptr = *((BankCloud.RuleAction**)a + 1);
            for (BankCloud.RuleAction* ptr2 = (BankCloud.RuleAction*)num; ptr2 != ptr; ptr2 = (BankCloud.RuleAction*)((nint)ptr2 + 56))
            {
                acs(ptr2, 0u);
            }
            num = *(uint*)a;
            Deallocate((void*)num, (*((uint*)a + 2) - num) / 56u, 56u);
            *(int*)a = 0;
            *((int*)a + 1) = 0;
            *((int*)a + 2) = 0;
        }
    }

    internal unsafe static std.be* VectorEnd(std.bo* a, std.be* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.be* VectorBegin(std.bo* a, std.be* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// Same pattern for 72-byte RuleCondition elements, destroyed with acu.
    /// </summary>
    internal unsafe static void VectorTidy(std.bp* a)
    {
        uint num = *(uint*)a;
        if (num != 0)
        {
            BankCloud.RuleCondition* ptr = *((BankCloud.RuleCondition**)a + 1);
            for (BankCloud.RuleCondition* ptr2 = (BankCloud.RuleCondition*)num; ptr2 != ptr; ptr2 = (BankCloud.RuleCondition*)((nint)ptr2 + 72))
            {
                acu(ptr2);
            }
            num = *(uint*)a;
            Deallocate((void*)num, (*((uint*)a + 2) - num) / 72u, 72u);
            *(int*)a = 0;
            *((int*)a + 1) = 0;
            *((int*)a + 2) = 0;
        }
    }

    internal unsafe static std.bf* VectorEnd(std.bp* a, std.bf* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.bf* VectorBegin(std.bp* a, std.bf* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// 128-byte EntityInfo elements destroyed with aar. The shift by 7 equals a division by 128. A
    /// capacity of 40 entries is 5120 bytes, above 4096, so Deallocate takes the aligned-header
    /// path here.
    /// </summary>
    internal unsafe static void VectorTidy(std.al* a)
    {
        uint num = *(uint*)a;
        if (num != 0)
        {
            BankCloud.EntityInfo* ptr = *((BankCloud.EntityInfo**)a + 1);
            for (BankCloud.EntityInfo* ptr2 = (BankCloud.EntityInfo*)num; ptr2 != ptr; ptr2 = (BankCloud.EntityInfo*)((nint)ptr2 + 128))
            {
                aar(ptr2);
            }
            num = *(uint*)a;
            Deallocate((void*)num, (*((uint*)a + 2) - num) >> 7, 128u);
            *(int*)a = 0;
            *((int*)a + 1) = 0;
            *((int*)a + 2) = 0;
        }
    }

    internal unsafe static std.bg* VectorEnd(std.al* a, std.bg* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.bg* VectorBegin(std.al* a, std.bg* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// Same pattern for 52-byte Column elements; each is passed to act with 0.
    /// </summary>
    internal unsafe static void VectorTidy(std.am* a)
    {
        uint num = *(uint*)a;
        if (num != 0)
        {
            BankCloud.Column* ptr = *((BankCloud.Column**)a + 1);
            for (BankCloud.Column* ptr2 = (BankCloud.Column*)num; ptr2 != ptr; ptr2 = (BankCloud.Column*)((nint)ptr2 + 52))
            {
                act(ptr2, 0u);
            }
            num = *(uint*)a;
            Deallocate((void*)num, (*((uint*)a + 2) - num) / 52u, 52u);
            *(int*)a = 0;
            *((int*)a + 1) = 0;
            *((int*)a + 2) = 0;
        }
    }

    internal unsafe static std.bh* VectorEnd(std.am* a, std.bh* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.bh* VectorBegin(std.am* a, std.bh* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// Three-way compare of two byte runs with explicit lengths, reading bytes as unsigned. The
    /// common prefix, min(_Left_size, _Right_size) long, is scanned first, and the first differing
    /// byte gives -1 or 1. If the prefix matches, the shorter run is the smaller one, and equal
    /// lengths give 0.
    /// </summary>
    internal unsafe static int CompareChars(sbyte* _Left, uint _Left_size, sbyte* _Right, uint _Right_size)
    {
        uint num = ((_Left_size >= _Right_size) ? _Right_size : _Left_size);
        if (num != 0)
        {
            uint num2 = num;
            sbyte* ptr = _Right;
            int num3 = 0;
            byte b = *(byte*)_Left;
            byte b2 = *(byte*)_Right;
            if (b < b2)
            {
                num3 = -1;
            }
            else
            {
                // num4 is the distance from _Right to _Left, so a single advancing pointer reads
                // both runs: ptr for the right byte and ptr + num4 for the left one.
                int num4 = (int)((nint)_Left - (nint)_Right);
                while (true)
                {
                    if (b > b2)
                    {
                        num3 = 1;
                        break;
                    }
                    // Trace of "abc" against "abd": a equals a, b equals b, then c is below d and
                    // sets -1. For "ab" against "abc", the two-byte prefix matches, num3 stays 0,
                    // and the size test below returns -1.
                    if (num2 == 1)
                    {
                        break;
                    }
                    num2--;
                    ptr = (sbyte*)((nint)ptr + 1);
                    b = *(byte*)(num4 + (nint)ptr);
                    b2 = *(byte*)ptr;
                    if (b < b2)
                    {
                        num3 = -1;
                        break;
                    }
                }
            }
            if (num3 != 0)
            {
                return num3;
            }
        }
        if (_Left_size < _Right_size)
        {
            return -1;
        }
        return ((_Left_size <= _Right_size) ? 0 : 1);
    }

    /// <summary>
    /// Moves _Right's text into a. When the value at offset 20 is below 16, the characters sit in
    /// the object's first 16 bytes, so memmove copies one more than the count at offset 16 to
    /// include the terminator; a count of 5 copies 6 bytes. Otherwise only the pointer in word 0
    /// moves, and _Right's copy is cleared so the buffer does not have two owners.
    /// </summary>
    internal unsafe static void StringTake(std.ak* a, std.ak* _Right)
    {
        if (*((uint*)_Right + 5) < 16u)
        {
            uint num = *((uint*)_Right + 4) + 1;
            if (num != 0)
            {
                memmove(a, _Right, num);
            }
        }
        else
        {
            if (a != null)
            {
                *(int*)a = *(int*)_Right;
            }
            *(int*)_Right = 0;
        }
        *((int*)a + 4) = *((int*)_Right + 4);
        *((int*)a + 5) = *((int*)_Right + 5);
        // Both count words were copied to a above, so aah can now reset _Right, called with false
        // and 0.
        aah(_Right, false, 0u);
    }

    /// <summary>
    /// Same vector pattern for 48-byte RuleAccountPosting elements; each is passed to adg with 0.
    /// </summary>
    internal unsafe static void VectorTidy(std.bx* a)
    {
        uint num = *(uint*)a;
        if (num != 0)
        {
            BankCloud.RuleAccountPosting* ptr = *((BankCloud.RuleAccountPosting**)a + 1);
            for (BankCloud.RuleAccountPosting* ptr2 = (BankCloud.RuleAccountPosting*)num; ptr2 != ptr; ptr2 = (BankCloud.RuleAccountPosting*)((nint)ptr2 + 48))
            {
                adg(ptr2, 0u);
            }
            num = *(uint*)a;
            Deallocate((void*)num, (*((uint*)a + 2) - num) / 48u, 48u);
            *(int*)a = 0;
            *((int*)a + 1) = 0;
            *((int*)a + 2) = 0;
        }
    }

    internal unsafe static std.bi* VectorEnd(std.bx* a, std.bi* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.bi* VectorBegin(std.bx* a, std.bi* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// Same teardown as BankCloudRulesDestroy: the resolver part is destroyed, the 4-byte block is
    /// freed, and the wrapper's word stays in place.
    /// </summary>
    internal unsafe static void TransactionApprovalDestroy(Sage.Accounts.BankCloudTransactionApprovalWrapper* a)
    {
        Sage.Accounts.BankCloudTransactionApprovalWrapper.BankCloudTransactionApprovalImpl* ptr = *(Sage.Accounts.BankCloudTransactionApprovalWrapper.BankCloudTransactionApprovalImpl**)a;
        if (ptr != null)
        {
            AssemblyResolverDestroy((Sage.Accounts.Integration.LocalAssemblyResolver*)ptr);
            delete(ptr, 4u);
        }
    }

    /// <summary>
    /// Wraps the native TransactionApproval pointer, read from transactionApproval's first word, in
    /// a managed BankCloudTransactionApproval and shows the approval form modally. The call returns
    /// once the dialog closes, and the wrapper argument a is not read.
    /// </summary>
    internal unsafe static void ShowApproveTransactions(Sage.Accounts.BankCloudTransactionApprovalWrapper* a,
        std.cb* transactionApproval)
    {
        new Sage.BankingCloud.Rules.Forms.ApproveTransactionsForm(new Sage.Accounts.BankCloudTransactionApproval((Sage.Accounts.BankCloudTransactionApprovalWrapper.TransactionApproval*)*(int*)transactionApproval)).ShowDialog();
    }

    /// <summary>
    /// Same teardown as the other BankCloud wrappers, leaving the wrapper's word unchanged.
    /// </summary>
    internal unsafe static void BankCloudDestroy(Sage.Accounts.BankCloudWrapper* a)
    {
        Sage.Accounts.BankCloudWrapper.BankCloudImpl* ptr = *(Sage.Accounts.BankCloudWrapper.BankCloudImpl**)a;
        if (ptr != null)
        {
            AssemblyResolverDestroy((Sage.Accounts.Integration.LocalAssemblyResolver*)ptr);
            delete(ptr, 4u);
        }
    }

    /// <summary>
    /// Forwards to adr with the impl pointer from the first word; the bool result goes back to
    /// native callers as one byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BankCloudDownloadFile(Sage.Accounts.BankCloudWrapper* a, std.ak* url, std.ak* pathTo, std.ak* bankAccountName, std.ak* fileExtension)
    {
        return adr(*(Sage.Accounts.BankCloudWrapper.BankCloudImpl**)a, url, pathTo, bankAccountName, fileExtension);
    }

    /// <summary>
    /// Forwards to adq with the impl pointer and the url string, returning its result as a one-byte
    /// bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BankCloudCheckUrl(Sage.Accounts.BankCloudWrapper* a, std.ak* url)
    {
        return adq(*(Sage.Accounts.BankCloudWrapper.BankCloudImpl**)a, url);
    }

    /// <summary>
    /// Zeroes the first two words, then stores aeh's result in word 0.
    /// </summary>
    internal static unsafe std.cg* MapConstruct(std.cg* a)
    {
        *(int*)a = (int)(*((uint*)a + 1) = 0u);
        *(int*)a = (int)aeh((std.ck*)a);
        return a;
    }

    /// <summary>
    /// Self-assignment is skipped; otherwise aai is called with a start of 0 and a count of
    /// uint.MaxValue.
    /// </summary>
    internal unsafe static std.ak* StringCopyAssign(std.ak* a, std.ak* _Right)
    {
        if (a != _Right)
        {
            aai(a, _Right, 0u, uint.MaxValue);
        }
        return a;
    }

    /// <summary>
    /// Frees a 64-byte head, the same size MapEraseTree uses for each node.
    /// </summary>
    internal unsafe static void FreeHead(std.ck* a)
    {
        Deallocate(*(void**)a, 1u, 64u);
    }

    internal unsafe static std.ci* MapBegin(std.ch* a, std.ci* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// Frees a subtree. A node whose byte at offset 13 is nonzero ends the walk. For each other
    /// node, the child at offset 8 is erased recursively, the walk moves on to the child at offset
    /// 0, and the node's value at offset 16 is destroyed with aep before the 64-byte node is freed.
    /// Recursion therefore follows only the offset-8 side, while the loop handles the offset-0
    /// side.
    /// </summary>
    internal unsafe static void MapEraseTree(std.ch* a, std.cl* _Rootnode)
    {
        std.cl* ptr = _Rootnode;
        if (*((sbyte*)_Rootnode + 13) == 0)
        {
            do
            {
                MapEraseTree(a, *((std.cl**)ptr + 2));
                // The next node is read here, before the current one is freed two lines down;
                // after Deallocate its fields can no longer be read.
                ptr = *(std.cl**)ptr;
                aep((std.cj*)((nint)_Rootnode + 16), 0u);
                Deallocate(_Rootnode, 1u, 64u);
                _Rootnode = ptr;
            }
            while (*((sbyte*)ptr + 13) == 0);
        }
    }

    internal unsafe static std.cp* PairInit(std.cp* a, std.ak* b)
    {
        *(int*)a = (int)b;
        return a;
    }

    /// <summary>
    /// Reports no deleter for any type_info, so every query through this control block returns
    /// null.
    /// </summary>
    internal unsafe static void* RefCountGetDeleter(std._Ref_count_base* a, type_info* A_0)
    {
        return null;
    }

    /// <summary>
    /// Six CSGString handles at 4-byte steps from 0 to 20 are copied one by one, and
    /// BankAccountClone does exactly the same.
    /// </summary>
    internal unsafe static Sage.BankFeeds.BankAccount* BankAccountCopy(Sage.BankFeeds.BankAccount* a, Sage.BankFeeds.BankAccount* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        StringCopy((CSGString*)((nint)a + 4), (CSGString*)((nint)A_0 + 4));
        StringCopy((CSGString*)((nint)a + 8), (CSGString*)((nint)A_0 + 8));
        StringCopy((CSGString*)((nint)a + 12), (CSGString*)((nint)A_0 + 12));
        StringCopy((CSGString*)((nint)a + 16), (CSGString*)((nint)A_0 + 16));
        StringCopy((CSGString*)((nint)a + 20), (CSGString*)((nint)A_0 + 20));
        return a;
    }

    internal unsafe static Sage.BankFeeds.BankAccount* BankAccountClone(Sage.BankFeeds.BankAccount* a, Sage.BankFeeds.BankAccount* A_0)
    {
        StringCopy((CSGString*)a, (CSGString*)A_0);
        StringCopy((CSGString*)((nint)a + 4), (CSGString*)((nint)A_0 + 4));
        StringCopy((CSGString*)((nint)a + 8), (CSGString*)((nint)A_0 + 8));
        StringCopy((CSGString*)((nint)a + 12), (CSGString*)((nint)A_0 + 12));
        StringCopy((CSGString*)((nint)a + 16), (CSGString*)((nint)A_0 + 16));
        StringCopy((CSGString*)((nint)a + 20), (CSGString*)((nint)A_0 + 20));
        return a;
    }

    /// <summary>
    /// The layout has no padding: an 8-byte double at 0, strings at 8, 12 and 16, a 2-byte value at
    /// 20, a string at 22 and a 4-byte value at 26. The string at 22 follows the 2-byte field
    /// directly, so nothing after offset 20 is 4-byte aligned.
    /// </summary>
    internal unsafe static Sage.BankFeeds.BankStatementLine* StatementLineCopy(Sage.BankFeeds.BankStatementLine* a, Sage.BankFeeds.BankStatementLine* A_0)
    {
        *(double*)a = *(double*)A_0;
        StringCopy((CSGString*)((nint)a + 8), (CSGString*)((nint)A_0 + 8));
        StringCopy((CSGString*)((nint)a + 12), (CSGString*)((nint)A_0 + 12));
        StringCopy((CSGString*)((nint)a + 16), (CSGString*)((nint)A_0 + 16));
        *(ushort*)((nint)a + 20) = *(ushort*)((nint)A_0 + 20);
        StringCopy((CSGString*)((nint)a + 22), (CSGString*)((nint)A_0 + 22));
        *(int*)((nint)a + 26) = *(int*)((nint)A_0 + 26);
        return a;
    }

    /// <summary>
    /// Identical to StatementLineCopy.
    /// </summary>
    internal unsafe static Sage.BankFeeds.BankStatementLine* StatementLineClone(Sage.BankFeeds.BankStatementLine* a, Sage.BankFeeds.BankStatementLine* A_0)
    {
        *(double*)a = *(double*)A_0;
        StringCopy((CSGString*)((nint)a + 8), (CSGString*)((nint)A_0 + 8));
        StringCopy((CSGString*)((nint)a + 12), (CSGString*)((nint)A_0 + 12));
        StringCopy((CSGString*)((nint)a + 16), (CSGString*)((nint)A_0 + 16));
        *(ushort*)((nint)a + 20) = *(ushort*)((nint)A_0 + 20);
        StringCopy((CSGString*)((nint)a + 22), (CSGString*)((nint)A_0 + 22));
        *(int*)((nint)a + 26) = *(int*)((nint)A_0 + 26);
        return a;
    }

    /// <summary>
    /// Returns a unchanged and copies nothing; BankFeedsWrapperAssign behaves the same.
    /// </summary>
    internal unsafe static Sage.BankFeeds.BankFeedsWrapper.BankFeedsException* BankFeedsExceptionAssign(Sage.BankFeeds.BankFeedsWrapper.BankFeedsException* a, Sage.BankFeeds.BankFeedsWrapper.BankFeedsException* A_0)
    {
        return a;
    }

    internal unsafe static Sage.BankFeeds.BankFeedsWrapper* BankFeedsWrapperAssign(Sage.BankFeeds.BankFeedsWrapper* a, Sage.BankFeeds.BankFeedsWrapper* A_0)
    {
        return a;
    }

    /// <summary>
    /// Sets the predefined system cursor, loaded with LoadCursorA from a null instance, and keeps
    /// the cursor SetCursor reports as previous in word 0. The byte at offset 4 starts at 0, and
    /// WaitCursorDestroy restores the saved cursor only while that byte is still 0.
    /// </summary>
    internal unsafe static WaitCursor* WaitCursorConstruct(WaitCursor* a)
    {
        *((sbyte*)a + 4) = 0;
        *(int*)a = (int)SetCursor(LoadCursorA(null, (sbyte*)32514));
        return a;
    }

    internal unsafe static void WaitCursorDestroy(WaitCursor* a)
    {
        if (*((sbyte*)a + 4) == 0)
        {
            SetCursor(*(HICON__**)a);
        }
    }

    /// <summary>
    /// The message is the CSGString at offset 0 of the exception, and BankFeedsExceptionDetail
    /// returns the one at offset 4. Both return addresses inside the exception, not copies, so they
    /// stay valid only while the exception lives.
    /// </summary>
    internal unsafe static CSGString* BankFeedsExceptionMessage(Sage.BankFeeds.BankFeedsWrapper.BankFeedsException* a)
    {
        return (CSGString*)a;
    }

    internal unsafe static CSGString* BankFeedsExceptionDetail(Sage.BankFeeds.BankFeedsWrapper.BankFeedsException* a)
    {
        return (CSGString*)((nint)a + 4);
    }

    /// <summary>
    /// Frees the 4-byte block at word 0 if there is one, without running a destructor on it and
    /// without clearing the word.
    /// </summary>
    internal unsafe static void LogPointerDestroy(std.dv* a)
    {
        void* ptr = *(void**)a;
        if (ptr != null)
        {
            delete(ptr, 4u);
        }
    }

    /// <summary>
    /// The log, auth-provider, client, captcha, resolve-handler and message slots all follow one
    /// pattern: a native word holds a GCHandle value. *Alloc creates a handle to null and stores
    /// it, *Set changes the target, *Get casts the target back, and *Free releases the handle and
    /// zeroes the word. Alloc must come first. After Free, a Get or Set sees a zero handle, which
    /// the GCHandle conversion rejects with InvalidOperationException.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static EventHandler<Sage.BankFeeds.Client.LogEventArgs> LogHandlerGet(dw* a)
    {
        // The handle is rebuilt from the stored 32-bit value. The cast of Target throws
        // InvalidCastException if an object of another type was stored.
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        return (EventHandler<Sage.BankFeeds.Client.LogEventArgs>)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static dw* LogHandlerSet(dw* a, EventHandler<Sage.BankFeeds.Client.LogEventArgs> t)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void LogHandlerFree(dw* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)a = 0;
    }

    /// <summary>
    /// Allocates a normal, unpinned handle whose target is null, and stores its value as a 32-bit
    /// int to fit the 4-byte slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static dw* LogHandlerAlloc(dw* a)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)a = (int)intPtr.ToPointer();
        return a;
    }

    /// <summary>
    /// AuthProviderGet and AuthProviderTarget have identical bodies.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static Sage.BankFeeds.BankFeedsAuthenticationProvider AuthProviderGet(dx* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        return (Sage.BankFeeds.BankFeedsAuthenticationProvider)gCHandle.Target;
    }

    [SecuritySafeCritical]
    internal unsafe static Sage.BankFeeds.BankFeedsAuthenticationProvider AuthProviderTarget(dx* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        return (Sage.BankFeeds.BankFeedsAuthenticationProvider)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static dx* AuthProviderSet(dx* a, Sage.BankFeeds.BankFeedsAuthenticationProvider t)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return a;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void AuthProviderFree(dx* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)a = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static dx* AuthProviderAlloc(dx* a)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)a = (int)intPtr.ToPointer();
        return a;
    }

    /// <summary>
    /// Same handle pattern, holding an IBankFeedsClient.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static Sage.BankFeeds.Client.IBankFeedsClient ClientGet(dy* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        return (Sage.BankFeeds.Client.IBankFeedsClient)gCHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static dy* ClientSet(dy* a, Sage.BankFeeds.Client.IBankFeedsClient t)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return a;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void ClientFree(dy* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)a = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static dy* ClientAlloc(dy* a)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)a = (int)intPtr.ToPointer();
        return a;
    }

    /// <summary>
    /// Reads the control-block pointer from word 1 and, when it is non-zero, passes it to aez. Both
    /// words are left unchanged. The std.fh and std.fg overloads further down are identical to this
    /// one.
    /// </summary>
    internal unsafe static void SharedPtrRelease(std.dz* a)
    {
        uint num = *((uint*)a + 1);
        if (num != 0)
        {
            aez(num);
        }
    }

    internal unsafe static std.cv* FirstPointer(std.ds* a, std.cv* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// Frees a 40-byte head, the same size ListFreeNode(std.eb*) frees for each node.
    /// </summary>
    internal unsafe static void FreeHead(std.eb* a)
    {
        Deallocate(*(void**)a, 1u, 40u);
    }

    /// <summary>
    /// Destroys the BankAccount stored 8 bytes into the node with afd, then frees the 32-byte node.
    /// </summary>
    internal unsafe static void ListFreeNode(std.ef* a, std.ed* _Pnode)
    {
        afd((Sage.BankFeeds.BankAccount*)((nint)_Pnode + 8));
        Deallocate(_Pnode, 1u, 32u);
    }

    /// <summary>
    /// Frees the 4-byte block with the sized delete; no destructor runs on it here.
    /// </summary>
    internal unsafe static void DeleteLogReceiver(std.dr* a, SageIDLogReceiver* _Ptr)
    {
        delete(_Ptr, 4u);
    }

    /// <summary>
    /// Zeroes the first two words, then stores the result of aih(a, null, null) in word 0.
    /// </summary>
    internal unsafe static std.ec* ListConstruct(std.ec* a)
    {
        *(int*)a = (int)(*((uint*)a + 1) = 0u);
        *(int*)a = (int)aih(a, null, null);
        return a;
    }

    /// <summary>
    /// Destroys the BankStatementLine stored 8 bytes into the node with afg, then frees the 40-byte
    /// node.
    /// </summary>
    internal unsafe static void ListFreeNode(std.eb* a, std.eg* _Pnode)
    {
        afg((Sage.BankFeeds.BankStatementLine*)((nint)_Pnode + 8));
        Deallocate(_Pnode, 1u, 40u);
    }

    /// <summary>
    /// Frees only the 4-byte block whose address sits at offset 12; the first three words are not
    /// read.
    /// </summary>
    internal unsafe static void BankFeedsDestroy(std.eh* a)
    {
        delete(*(void**)((nint)a + 12), 4u);
    }

    /// <summary>
    /// Maps a bank transaction and its posting to a two-letter type code. Customer postings are
    /// checked before supplier ones, and the bank account type decides only when neither matches.
    /// </summary>
    internal static unsafe string GetTransactionType(BankCloud.BankTransaction* transaction, BankCloud.BankTransactionAccountsPosting* posting, eBankAccountType.eBankAccountType accountType)
    {
        // The amount is the double at byte offset 32. Anything not above 2.220446049250313E-16
        // counts as a payment, so zero and negative amounts are payments and only positive ones
        // are receipts. For example, -50 on a supplier posting gives PA, 120.5 on a customer
        // posting gives SA, and 0 on a cash account with neither posting type gives CP.
        bool isPayment = !(*((double*)transaction + 4) > 2.220446049250313E-16);
        string result;
        if (aiz(posting, BankCloud.AccountsPostingType.Customer))
        {
            result = ((!isPayment) ? "SA" : "SP");
        }
        else if (aiz(posting, BankCloud.AccountsPostingType.Supplier))
        {
            result = ((!isPayment) ? "PR" : "PA");
        }
        else
        {
            switch (accountType)
            {
                case eBankAccountType.eBankAccountType.Cash:
                    result = (isPayment ? "CP" : "CR");
                    break;
                case eBankAccountType.eBankAccountType.CreditCard:
                    result = (isPayment ? "VP" : "VR");
                    break;
                // Every account type other than Cash and CreditCard, including values outside the
                // enum, falls back to BP or BR.
                default:
                    result = (isPayment ? "BP" : "BR");
                    break;
            }
        }
        return result;
    }

    internal unsafe static void VectorDestroy(std.ew* a)
    {
        VectorTidy(a);
    }

    internal unsafe static std.eu* VectorEnd(std.ey* a, std.eu* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.eu* VectorBegin(std.ey* a, std.eu* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    internal unsafe static void VectorDestroy(std.ey* a)
    {
        VectorTidy(a);
    }

    internal unsafe static std.es* VectorEnd(std.ez* a, std.es* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.es* VectorBegin(std.ez* a, std.es* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    internal unsafe static std.eq* VectorEnd(std.fa* a, std.eq* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.eq* VectorBegin(std.fa* a, std.eq* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// Same vector pattern for 48-byte std.et elements; each is passed to aka with 0.
    /// </summary>
    internal unsafe static void VectorTidy(std.ew* a)
    {
        uint num = *(uint*)a;
        if (num != 0)
        {
            std.et* ptr = *((std.et**)a + 1);
            for (std.et* ptr2 = (std.et*)num; ptr2 != ptr; ptr2 = (std.et*)((nint)ptr2 + 48))
            {
                aka(ptr2, 0u);
            }
            num = *(uint*)a;
            Deallocate((void*)num, (*((uint*)a + 2) - num) / 48u, 48u);
            *(int*)a = 0;
            *((int*)a + 1) = 0;
            *((int*)a + 2) = 0;
        }
    }

    /// <summary>
    /// Same vector pattern for 176-byte BankTransaction elements, destroyed with akb. A capacity of
    /// 24 entries is 4224 bytes, so such a block is freed through the aligned-header path.
    /// </summary>
    internal unsafe static void VectorTidy(std.ey* a)
    {
        uint num = *(uint*)a;
        if (num != 0)
        {
            BankCloud.BankTransaction* ptr = *((BankCloud.BankTransaction**)a + 1);
            for (BankCloud.BankTransaction* ptr2 = (BankCloud.BankTransaction*)num; ptr2 != ptr; ptr2 = (BankCloud.BankTransaction*)((nint)ptr2 + 176))
            {
                akb(ptr2);
            }
            num = *(uint*)a;
            Deallocate((void*)num, (*((uint*)a + 2) - num) / 176u, 176u);
            *(int*)a = 0;
            *((int*)a + 1) = 0;
            *((int*)a + 2) = 0;
        }
    }

    internal unsafe static std.er* VectorEnd(std.ey* a, std.er* b)
    {
        *(int*)b = *((int*)a + 1);
        return b;
    }

    internal unsafe static std.er* VectorBegin(std.ey* a, std.er* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    /// <summary>
    /// Writes _UVal in decimal backwards, ending just before _RNext, and returns the address of the
    /// first digit. The do-while always writes at least one digit, so 0 gives "0". For 407 it
    /// writes 7, then 0, then 4, and the result points at the 4. The caller must leave at least 10
    /// bytes before _RNext, enough for uint.MaxValue.
    /// </summary>
    internal unsafe static sbyte* UIntToBuffer(sbyte* _RNext, uint _UVal)
    {
        uint num = _UVal;
        do
        {
            _RNext--;
            uint num2 = num / 10u;
            *_RNext = (sbyte)(num - num2 * 10 + 48);
            num = num2;
        }
        while (num != 0);
        return _RNext;
    }

    internal unsafe static void VectorDestroy(std.ez* a)
    {
        VectorTidy(a);
    }

    /// <summary>
    /// Same vector pattern for 80-byte BankTransactionAccountsPosting elements, destroyed with aki.
    /// </summary>
    internal unsafe static void VectorTidy(std.ez* a)
    {
        uint num = *(uint*)a;
        if (num != 0)
        {
            BankCloud.BankTransactionAccountsPosting* ptr = *((BankCloud.BankTransactionAccountsPosting**)a + 1);
            for (BankCloud.BankTransactionAccountsPosting* ptr2 = (BankCloud.BankTransactionAccountsPosting*)num; ptr2 != ptr; ptr2 = (BankCloud.BankTransactionAccountsPosting*)((nint)ptr2 + 80))
            {
                aki(ptr2);
            }
            num = *(uint*)a;
            Deallocate((void*)num, (*((uint*)a + 2) - num) / 80u, 80u);
            *(int*)a = 0;
            *((int*)a + 1) = 0;
            *((int*)a + 2) = 0;
        }
    }

    /// <summary>
    /// Unlike the other VectorDestroy overloads, this one passes the whole vector to akk instead of
    /// to a VectorTidy.
    /// </summary>
    internal unsafe static void VectorDestroy(std.fa* a)
    {
        akk(a);
    }

    /// <summary>
    /// Creates the managed CaptchaForm with the success path converted by
    /// nativeStringToManagedString. The form is kept reachable through a normal GCHandle whose
    /// value goes into word 0, and CaptchaFormFree later releases it.
    /// </summary>
    internal unsafe static Sage.TokenService.UI.CaptchaFormWrapper.CaptchaFormImpl* CaptchaFormImplConstruct(Sage.TokenService.UI.CaptchaFormWrapper.CaptchaFormImpl* a, CSGString* successUriPath)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(new Sage.Token.Service.Client.WindowsUI.CaptchaForm(Sage.EvtaTra.Utils.nativeStringToManagedString(successUriPath)));
        *(int*)a = (int)intPtr.ToPointer();
        return a;
    }

    /// <summary>
    /// Fills two words: word 0 with a LocalAssemblyResolver in its own 4-byte block, then word 1
    /// with a CaptchaFormImpl that holds the form's handle. Each block uses the flag-and-finally
    /// pattern, so a throwing constructor frees only its own block. If the form step throws, word 0
    /// has already been written.
    /// </summary>
    internal unsafe static Sage.TokenService.UI.CaptchaFormWrapper* CaptchaFormWrapperConstruct(Sage.TokenService.UI.CaptchaFormWrapper* a, CSGString* successUriPath)
    {
        Sage.Accounts.Integration.LocalAssemblyResolver* ptr = (Sage.Accounts.Integration.LocalAssemblyResolver*)@new(4u);
        bool flag = false;
        Sage.Accounts.Integration.LocalAssemblyResolver* p;
        try
        {
            if (ptr != null)
            {
                p = AssemblyResolverConstruct(ptr);
                flag = true;
            }
            else
            {
                p = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 4u);
            }
        }
        *(int*)a = (int)p;
        Sage.TokenService.UI.CaptchaFormWrapper.CaptchaFormImpl* ptr2 = (Sage.TokenService.UI.CaptchaFormWrapper.CaptchaFormImpl*)@new(4u);
        bool flag2 = false;
        Sage.TokenService.UI.CaptchaFormWrapper.CaptchaFormImpl* p2;
        try
        {
            if (ptr2 != null)
            {
                p2 = CaptchaFormImplConstruct(ptr2, successUriPath);
                flag2 = true;
            }
            else
            {
                p2 = null;
                flag2 = true;
            }
        }
        finally
        {
            if (!flag2)
            {
                delete(ptr2, 4u);
            }
        }
        *((int*)a + 1) = (int)p2;
        return a;
    }

    /// <summary>
    /// Frees the resolver first, then releases the form's GCHandle and the 4-byte block that held
    /// it. Neither word is zeroed afterwards.
    /// </summary>
    internal unsafe static void CaptchaFormWrapperDestroy(Sage.TokenService.UI.CaptchaFormWrapper* a)
    {
        Sage.Accounts.Integration.LocalAssemblyResolver* ptr = *(Sage.Accounts.Integration.LocalAssemblyResolver**)a;
        if (ptr != null)
        {
            AssemblyResolverDestroy(ptr);
            delete(ptr, 4u);
        }
        Sage.TokenService.UI.CaptchaFormWrapper.CaptchaFormImpl* ptr2 = *((Sage.TokenService.UI.CaptchaFormWrapper.CaptchaFormImpl**)a + 1);
        if (ptr2 != null)
        {
            CaptchaFormFree((fi*)ptr2);
            delete(ptr2, 4u);
        }
    }

    /// <summary>
    /// Uses the form reached through word 1, so the wrapper must come from
    /// CaptchaFormWrapperConstruct with a non-null impl.
    /// </summary>
    internal unsafe static void CaptchaSetTitle(Sage.TokenService.UI.CaptchaFormWrapper* a, CSGString* title)
    {
        CaptchaFormGet(*((fi**)a + 1)).Title = Sage.EvtaTra.Utils.nativeStringToManagedString(title);
    }

    /// <summary>
    /// Navigates first and then opens the modal dialog, and the call blocks until the dialog
    /// closes. A string that is not an absolute URI makes the Uri constructor throw
    /// UriFormatException before anything is shown.
    /// </summary>
    internal unsafe static void CaptchaShow(Sage.TokenService.UI.CaptchaFormWrapper* a, CSGString* uri)
    {
        CaptchaFormGet(*((fi**)a + 1)).NavigateTo(new Uri(Sage.EvtaTra.Utils.nativeStringToManagedString(uri)));
        CaptchaFormGet(*((fi**)a + 1)).ShowDialog();
    }

    /// <summary>
    /// Returns the form's Success property as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CaptchaSucceeded(Sage.TokenService.UI.CaptchaFormWrapper* a)
    {
        return CaptchaFormGet(*((fi**)a + 1)).Success;
    }

    [SecuritySafeCritical]
    internal unsafe static Sage.Token.Service.Client.WindowsUI.CaptchaForm CaptchaFormGet(fi* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        return (Sage.Token.Service.Client.WindowsUI.CaptchaForm)gCHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void CaptchaFormFree(fi* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)a = 0;
    }

    internal unsafe static void SharedPtrRelease(std.fh* a)
    {
        uint num = *((uint*)a + 1);
        if (num != 0)
        {
            aez(num);
        }
    }

    internal unsafe static void SharedPtrRelease(std.fg* a)
    {
        uint num = *((uint*)a + 1);
        if (num != 0)
        {
            aez(num);
        }
    }

    /// <summary>
    /// Frees a 24-byte head.
    /// </summary>
    internal unsafe static void FreeHead(std.fr* a)
    {
        Deallocate(*(void**)a, 1u, 24u);
    }

    internal unsafe static std.fk* FirstPointer(std.fq* a, std.fk* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    internal unsafe static std.ft* PointerInit(std.ft* a, CSGString* b)
    {
        *(int*)a = (int)b;
        return a;
    }

    /// <summary>
    /// Registers a null COM message filter, which removes the current thread's filter, and stores
    /// the filter that was in place in word 0. MessageFilterRemoverDestroy registers that saved
    /// filter again and clears the word, so each construct must be paired with a destroy.
    /// </summary>
    internal unsafe static Sage.Accounts.Integration.COMMessageFilterRemover* MessageFilterRemoverConstruct(Sage.Accounts.Integration.COMMessageFilterRemover* a)
    {
        *(int*)a = 0;
        CoRegisterMessageFilter(null, (IMessageFilter**)a);
        return a;
    }

    internal unsafe static void MessageFilterRemoverDestroy(Sage.Accounts.Integration.COMMessageFilterRemover* a)
    {
        CoRegisterMessageFilter(*(IMessageFilter**)a, null);
        *(int*)a = 0;
    }

    /// <summary>
    /// Takes the impl from word 1 of HelpCentre, not word 0, and forwards everything to amo.
    /// </summary>
    internal unsafe static void HelpCentreShow(Sage.Accounts.HelpCentre* a, HWND__* hParent, CSGString* url, Sage.Accounts.HelpCentre.HelpCentreCommandInterface* commandInterface)
    {
        amo(*((Sage.Accounts.HelpCentre.HelpCentreImpl**)a + 1), hParent, url, commandInterface);
    }

    /// <summary>
    /// SurveysAssign and SurveysCopy return a without copying anything; DataProviderAssign and
    /// LaunchPadAssign below do the same.
    /// </summary>
    internal unsafe static Sage.Accounts.InProductSurveys* SurveysAssign(Sage.Accounts.InProductSurveys* a, Sage.Accounts.InProductSurveys* A_0)
    {
        return a;
    }

    internal unsafe static Sage.Accounts.InProductSurveys* SurveysCopy(Sage.Accounts.InProductSurveys* a, Sage.Accounts.InProductSurveys* A_0)
    {
        return a;
    }

    /// <summary>
    /// Registers aoh through _atexit_m and ignores the return value.
    /// </summary>
    internal unsafe static void RegisterExitHandler()
    {
        _atexit_m((delegate*<void>)&aoh);
    }

    internal unsafe static Sage.LaunchPad.Integration.LaunchPadDataProviderInterface* DataProviderAssign(Sage.LaunchPad.Integration.LaunchPadDataProviderInterface* a, Sage.LaunchPad.Integration.LaunchPadDataProviderInterface* A_0)
    {
        return a;
    }

    internal unsafe static Sage.LaunchPad.Integration.LaunchPadWrapper* LaunchPadAssign(Sage.LaunchPad.Integration.LaunchPadWrapper* a, Sage.LaunchPad.Integration.LaunchPadWrapper* A_0)
    {
        return a;
    }

    internal unsafe static Sage.Accounts.Integration.LocalAssemblyResolver* AssemblyResolverConstruct(Sage.Accounts.Integration.LocalAssemblyResolver* a)
    {
        Sage.Accounts.Integration.LocalAssemblyResolver.LocalAssemblyResolverImpl* ptr = (Sage.Accounts.Integration.LocalAssemblyResolver.LocalAssemblyResolverImpl*)@new(4u);
        bool flag = false;
        Sage.Accounts.Integration.LocalAssemblyResolver.LocalAssemblyResolverImpl* p;
        try
        {
            if (ptr != null)
            {
                p = aot(ptr);
                flag = true;
            }
            else
            {
                p = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 4u);
            }
        }
        *(int*)a = (int)p;
        return a;
    }

    /// <summary>
    /// Runs aou on the impl, frees the block and zeroes word 0. When word 0 is already null nothing
    /// happens, so a second call does nothing.
    /// </summary>
    internal unsafe static void AssemblyResolverDestroy(Sage.Accounts.Integration.LocalAssemblyResolver* a)
    {
        Sage.Accounts.Integration.LocalAssemblyResolver.LocalAssemblyResolverImpl* ptr = *(Sage.Accounts.Integration.LocalAssemblyResolver.LocalAssemblyResolverImpl**)a;
        if (ptr != null)
        {
            aou(ptr);
            delete(ptr, 4u);
            *(int*)a = 0;
        }
    }

    /// <summary>
    /// Slot for a ResolveEventHandler, using the same GCHandle pattern as the log handler slot.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static ResolveEventHandler ResolveHandlerGet(hn* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        return (ResolveEventHandler)gCHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static hn* ResolveHandlerSet(hn* a, ResolveEventHandler t)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void ResolveHandlerFree(hn* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)a = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static hn* ResolveHandlerAlloc(hn* a)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)a = (int)intPtr.ToPointer();
        return a;
    }

    /// <summary>
    /// Forwards to apf with the impl pointer from word 0 and the two strings and response as given.
    /// </summary>
    internal unsafe static void BrokerActivate(Sage.Broker.Integration.Sage50BrokerWrapper* a, sbyte* serialNumber, sbyte* activationKey, Sage.Broker.Integration.BrokerResponse* response)
    {
        apf(*(Sage.Broker.Integration.Sage50BrokerWrapper.Sage50BrokerImpl**)a, serialNumber, activationKey, response);
    }

    /// <summary>
    /// Copies only the word at offset 4; word 0 of a keeps its own value.
    /// </summary>
    internal unsafe static Sage.NetSecurity.SetSecurityProtocol* SecurityProtocolCopy(Sage.NetSecurity.SetSecurityProtocol* a, Sage.NetSecurity.SetSecurityProtocol* A_0)
    {
        *((int*)a + 1) = *((int*)A_0 + 1);
        return a;
    }

    /// <summary>
    /// Does not read a; it only calls RestoreSecurityProtocol.
    /// </summary>
    internal unsafe static void SecurityProtocolDestroy(Sage.NetSecurity.SetSecurityProtocol* a)
    {
        RestoreSecurityProtocol();
    }

    /// <summary>
    /// Used when cleanup after a failed load throws in turn: both exceptions are carried together
    /// in one ModuleLoadExceptionHandlerException.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new d.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new d.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new d.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds handler to the module uninitializer, which is how InitializeUninitializer registers
    /// OnDomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        ModuleSupport.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads the 16-byte native GUID as one 4-byte value, two 2-byte values and eight single bytes,
    /// in the same order as Guid's eleven-argument constructor takes them.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static Guid ToGuid(_GUID* guid)
    {
        Guid result = new Guid(*(uint*)guid, *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
        return result;
    }

    /// <summary>
    /// True only when __scrt_native_dllmain_reason is greater than 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return __scrt_native_dllmain_reason > 1u;
    }

    /// <summary>
    /// Ignores cookie and always returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when apz() holds and xt is false, or when aqa() holds, ya is false and the native
    /// startup state is still uninitialized; the second case needs all three of its parts.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        return (apz() && !xt) || (aqa() && !ya && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_uninitialized);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeInitialized()
    {
        return xr;
    }

    /// <summary>
    /// Each Reset* method puts one start-up field back to its initial value: flags to 0 or false,
    /// and progress fields to NotStarted. None of them takes the lock.
    /// </summary>
    internal static void ResetInitialized()
    {
        InitializedFlag = 0;
    }

    internal static void ResetUninitialized()
    {
        UninitializedFlag = 0;
    }

    internal static void ResetDefaultDomain()
    {
        IsDefaultDomain = false;
    }

    internal static void ResetPerAppDomain()
    {
        PerAppDomainProgress = d.Progress.NotStarted;
    }

    internal static void ResetPerProcess()
    {
        PerProcessProgress = d.Progress.NotStarted;
    }

    internal static void ResetVtables()
    {
        VtablesProgress = d.Progress.NotStarted;
    }

    internal static void ResetNative()
    {
        NativeProgress = d.Progress.NotStarted;
    }

    /// <summary>
    /// The message is stored before aqd runs, so if aqd throws, the text read back through
    /// MessageGet names this stage.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static void InitializeDefaultAppDomain(d.LanguageSupport* a)
    {
        MessageSet((hq*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        aqd();
    }

    /// <summary>
    /// Same pattern: the message names registration for unload events, and then OnDomainUnload is
    /// added through RegisterModuleUninitializer.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void InitializeUninitializer(d.LanguageSupport* a)
    {
        MessageSet((hq*)a, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(OnDomainUnload);
    }

    [SecurityCritical]
    internal static void RunAppExitCallbacks()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback and clears xt. When xx is set, it also calls _cexit, marks the native
    /// startup state uninitialized and clears xx, so that branch runs once until xx is set again.
    /// ya is cleared in every case, and the result is always 0.
    /// </summary>
    [SecurityCritical]
    internal unsafe static int DomainExitCallback(void* cookie)
    {
        _exit_callback();
        xt = false;
        if (xx)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_uninitialized;
            xx = false;
        }
        ya = false;
        return 0;
    }

    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnDomainUnload(object A_0, EventArgs A_1)
    {
        // Two gates apply. Nothing happens until InitializedFlag is nonzero, and
        // Interlocked.Exchange lets through only the first caller that changes UninitializedFlag
        // from 0 to 1; later unload events see 1 and return.
        if (InitializedFlag != 0 && Interlocked.Exchange(ref UninitializedFlag, 1) == 0)
        {
            // InitializedDomainCount counts the domains that have initialized. Process-wide teardown through aqu runs
            // only when the last one leaves.
            bool flag = Interlocked.Decrement(ref InitializedDomainCount) == 0;
            // App exit callbacks run for every domain that gets this far, before the process-wide
            // step that only the last domain reaches.
            RunAppExitCallbacks();
            if (flag)
            {
                aqu();
            }
        }
    }

    /// <summary>
    /// Reverses Initialize's count after a failed load: it decrements InitializedDomainCount, runs
    /// the app exit callbacks and, if this was the last domain, calls aqu. If any of that throws,
    /// the new failure is thrown wrapped together with innerException, so the original load error
    /// is kept.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal unsafe static void Cleanup(d.LanguageSupport* a, Exception innerException)
    {
        try
        {
            bool flag = Interlocked.Decrement(ref InitializedDomainCount) == 0;
            RunAppExitCallbacks();
            if (flag)
            {
                aqu();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            // Throws of non-Exception objects are wrapped as well, with null as the nested
            // exception.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// The first word of LanguageSupport is a message slot: construction allocates its GCHandle and
    /// LanguageSupportDestroy frees it.
    /// </summary>
    [SecurityCritical]
    internal unsafe static d.LanguageSupport* LanguageSupportConstruct(d.LanguageSupport* a)
    {
        MessageAlloc((hq*)a);
        return a;
    }

    [SecurityCritical]
    internal unsafe static void LanguageSupportDestroy(d.LanguageSupport* a)
    {
        MessageFree((hq*)a);
    }

    /// <summary>
    /// Runs module start-up through aqr with a default failure message in place. The count
    /// increment and flag assignment sit in the finally of an empty try, a constrained region a
    /// thread abort cannot cut short, so flag is true exactly when the count was raised. On
    /// failure, Cleanup runs only in that case, and a ModuleLoadException carrying the current
    /// message is thrown.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void Initialize(d.LanguageSupport* a)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            MessageSet((hq*)a, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref InitializedDomainCount);
                flag = true;
            }
            // Stages that call MessageSet, such as InitializeDefaultAppDomain, replace the
            // message, so the catch blocks report whichever text was stored last.
            aqr(a);
        }
        catch (Exception innerException)
        {
            if (flag)
            {
                Cleanup(a, innerException);
            }
            ThrowModuleLoadException(MessageGet((hq*)a), innerException);
        }
        catch
        {
            if (flag)
            {
                Cleanup(a, null);
            }
            ThrowModuleLoadException(MessageGet((hq*)a), null);
        }
    }

    /// <summary>
    /// Returns the slot's target as a string: whatever MessageSet stored last, or null straight
    /// after MessageAlloc.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static string MessageGet(hq* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        return (string)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static hq* MessageSet(hq* a, string t)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = t;
        return a;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void MessageFree(hq* a)
    {
        IntPtr value = new IntPtr(*(int*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)a = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static hq* MessageAlloc(hq* a)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)a = (int)intPtr.ToPointer();
        return a;
    }

    /// <summary>
    /// Returns the boxed GCHandle rebuilt from LockHandle, or null when no handle is stored.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static ValueType GetLockHandle()
    {
        if (LockHandle != null)
        {
            IntPtr handle = new IntPtr(LockHandle);
            return (ValueType)GCHandle.FromIntPtr(handle);
        }
        return null;
    }

    /// <summary>
    /// Clears LockHandle, then passes the object to arg.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void SetLockObject(object value)
    {
        LockHandle = null;
        arg(value);
    }

    /// <summary>
    /// Tests arh() rather than LockHandle, so whether the lock counts as created depends on what
    /// arh returns.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockCreated()
    {
        return arh() != null;
    }

    /// <summary>
    /// The first reference creates the lock object and restarts the count at 0 before the
    /// increment, so that call leaves LockRefCount at 1.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AddLockRef()
    {
        if (!IsLockCreated())
        {
            SetLockObject(new object());
            LockRefCount = 0;
        }
        LockRefCount++;
    }

    /// <summary>
    /// Each ReleaseLock balances one InitializeLock: after two initializations the count is 2, and
    /// only the second release reaches 0 and calls ari.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void RemoveLockRef()
    {
        LockRefCount--;
        if (LockRefCount == 0)
        {
            ari();
        }
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        Monitor.Enter(arh());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(arh());
    }

    /// <summary>
    /// Enters the monitor only when a lock exists; otherwise it returns false and holds nothing.
    /// Callers must pair TryExitLock only with a true result, as _atexit_helper does.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (IsLockCreated())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (IsLockCreated())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        AddLockRef();
        return IsLockCreated();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseLock()
    {
        RemoveLockRef();
    }

    /// <summary>
    /// Appends func to an exit table given by its capacity and its encoded begin and end pointers,
    /// growing the block when it is full. Returns 0 once func is stored, and -1 when func is null,
    /// no lock exists, or memory runs out. The whole update happens under the lock, and begin and
    /// end are encoded back only after func has been written.
    /// </summary>
    [SecurityCritical]
    internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        delegate*<void>* ptr = default(delegate*<void>*);
        delegate*<void>* ptr2 = default(delegate*<void>*);
        delegate*<void> ptr3 = null;
        if (func == null)
        {
            return -1;
        }
        if (TryEnterLock())
        {
            try
            {
                try
                {
                    ptr2 = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    ptr = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    // num is the byte span of stored entries, and shifting it right by 2 gives the
                    // count of 4-byte entries.
                    int num = (int)((nint)ptr - (nint)ptr2);
                    // Growth starts when the entry count reaches capacity. With a capacity of 32,
                    // 31 stored entries still leave room for one more, but 32 trigger growth.
                    if (*__pexit_list_size - 1 < (uint)num >> 2)
                    {
                        try
                        {
                            // The new byte size is the old size plus the smaller of the old size
                            // and 2048 bytes. Capacity rises by the smaller of the old capacity
                            // and 512 entries, the same amount in 4-byte units. Capacity 32 turns
                            // 128 bytes into 256 and capacity 64; capacity 1024 turns 4096 bytes
                            // into 6144 and capacity 1536.
                            uint num2 = *__pexit_list_size * 4;
                            uint num3 = ((num2 >= 2048) ? 2048u : num2);
                            IntPtr pv = new IntPtr((int)(num2 + num3));
                            IntPtr hglobal = new IntPtr((void*)ptr2);
                            IntPtr intPtr = Marshal.ReAllocHGlobal(hglobal, pv);
                            // ReAllocHGlobal may move the block, so end is rebuilt from the new
                            // base plus the old byte span.
                            ptr = (delegate*<void>*)((nint)intPtr.ToPointer() + num);
                            ptr2 = (delegate*<void>*)intPtr.ToPointer();
                            uint num5 = *__pexit_list_size;
                            uint num6 = ((num5 >= 512) ? 512u : num5);
                            *__pexit_list_size = num5 + num6;
                        }
                        catch (OutOfMemoryException)
                        {
                            // Fallback when the large growth fails: grow by 16 bytes, which is
                            // four entries. If this allocation fails too, the outer catch absorbs
                            // it and the call returns -1 with the table unchanged.
                            IntPtr pv2 = new IntPtr((int)(*__pexit_list_size * 4 + 16));
                            IntPtr hglobal2 = new IntPtr((void*)ptr2);
                            IntPtr intPtr2 = Marshal.ReAllocHGlobal(hglobal2, pv2);
                            // End moves by the same distance the block moved: new base minus old
                            // base, added to the old end.
                            ptr = (delegate*<void>*)((nint)intPtr2.ToPointer() - (nint)ptr2 + (nint)ptr);
                            ptr2 = (delegate*<void>*)intPtr2.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 4;
                        }
                    }
                    *ptr = func;
                    ptr++;
                    // ptr3 records success. It stays null if anything before this point threw, and
                    // a null ptr3 is what produces the -1 return.
                    ptr3 = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer(ptr2);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer(ptr);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                TryExitLock();
            }
            if (ptr3 != null)
            {
                return 0;
            }
        }
        return -1;
    }

    /// <summary>
    /// Sets up the module exit table: 128 bytes from AllocHGlobal hold 32 four-byte entries, and
    /// begin and end start equal, meaning empty, both stored encoded. Returns 1 on success and 0
    /// when InitializeLock reports no lock. Each call adds one lock reference.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        if (InitializeLock())
        {
            IntPtr sizetype = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)EncodePointer(sizetype.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup for the app-domain table, but it returns 1 even when InitializeLock fails, in
    /// which case the fields keep their previous values.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        if (InitializeLock())
        {
            IntPtr sizetype = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(sizetype.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Returns the handle of the module that defines d.ThisModule, which ResolveFunction uses to
    /// look up method tokens.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetModuleHandle()
    {
        return typeof(d.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The argument is a metadata method token carried in a function-pointer type. Its low 32 bits
    /// are resolved in this module, and the method's native entry point is returned. A token that
    /// names no method here makes ResolveMethodHandle throw.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static delegate*<void*> ResolveFunction(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetModuleHandle();
        RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
