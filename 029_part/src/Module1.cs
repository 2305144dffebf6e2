/*
 * Gathers fixed-address static state and native entry points for a managed class that calls into
 * the C and C++ runtime, Windows, COM automation and a resolver library, plus accessors into
 * native objects. Because every static carries FixedAddressValueType, each keeps one storage
 * location for the life of the app domain, so a native pointer taken to it stays valid. The
 * externs with DllImport name a DLL and a calling convention, while those marked only
 * MethodImplOptions.Unmanaged name no library. The accessors at the end add fixed byte offsets to
 * a native pointer, so they depend on the exact native layout of those objects.
 */
#pragma warning disable CS0109

using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using ATL;
using SageInvoiceIntegrationClientWrapper.Exceptions;
using SageInvoiceIntegrationClientWrapper.Model;

internal unsafe partial class Module1
{
	/// <summary>
	/// Progress values are stored inline here rather than as references, and none of these fields
	/// is readonly, so any code holding their address can change them in place.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress progressStorage1;

	[FixedAddressValueType]
	internal static int initGuard1;

	[FixedAddressValueType]
	internal static Progress progressStorage2;

	[FixedAddressValueType]
	internal static int initGuard2;

	[FixedAddressValueType]
	internal static Progress progressStorage3;

	[FixedAddressValueType]
	internal static bool isInitialized;

	[FixedAddressValueType]
	internal static Progress progressStorage4;

	/// <summary>
	/// Typed as a pointer to parameterless, void-returning unmanaged function pointers, so each
	/// element it reaches is a callable taking no arguments; dereference it only while it points
	/// into live native memory.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal static void* nativeHandle;

	[FixedAddressValueType]
	internal static int appDomainInitState;

	/// <summary>
	/// Being uint, a count kept here cannot go negative, and arithmetic on it wraps at 2^32 instead
	/// of throwing unless done in a checked context.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Reverses EncodePointer within the same process; decoding a value that was never encoded
	/// gives a meaningless pointer, so the two calls must be paired. The Cer.Success contract
	/// declares the call cannot fail, which lets it run inside constrained execution regions.
	/// </summary>
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	public static extern void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Scrambles a pointer with a per-process value so the stored form cannot be called or
	/// dereferenced directly; DecodePointer is the only way back.
	/// </summary>
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	public static extern void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Raises a native C++ exception instead of returning; the message is a null-terminated narrow
	/// string, hence sbyte*, and the EntryPoint text must match the exported symbol byte for byte.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "?_Xlength_error@std@@YAXPBD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ThrowLengthError(sbyte* message);

	/// <summary>
	/// Copies count bytes even when source and destination overlap, and returns destination; count
	/// is uint, so at most uint.MaxValue bytes move per call.
	/// </summary>
	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* memmove(void* destination, void* source, uint count);

	[DllImport("MSVCP140.dll", EntryPoint = "?_Xout_of_range@std@@YAXPBD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ThrowOutOfRange(sbyte* message);

	[DllImport("MSVCP140.dll", EntryPoint = "?_Xbad_alloc@std@@YAXXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ThrowBadAlloc();

	/// <summary>
	/// The @ prefix lets the C# keyword new serve as the method name; PreserveSig keeps the
	/// signature exactly as written, with no HRESULT-to-exception translation.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* @new(uint size);

	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __CxxUnregisterExceptionObject(void* storage, int rethrow);

	/// <summary>
	/// Gives the byte size a storage buffer needs before it is handed to
	/// __CxxRegisterExceptionObject, so allocate at least this much rather than assuming a fixed
	/// size.
	/// </summary>
	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxDetectRethrow(void* exceptionPointers);

	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buffer);

	/// <summary>
	/// Unlike the Cdecl imports around it this one is StdCall, so the callee pops its own
	/// arguments; declaring the wrong convention would unbalance the stack on x86.
	/// </summary>
	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

	/// <summary>
	/// Does not return, unlike _invalid_parameter_noinfo further down, which may return to its
	/// caller.
	/// </summary>
	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void delete(void* block);

	/// <summary>
	/// The sized overload must receive the same byte count that was requested at allocation; a
	/// different size is undefined behaviour in C++.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void delete(void* block, uint size);

	/// <summary>
	/// Returns nonzero on success; each section initialized here needs exactly one
	/// DeleteCriticalSection, and never while a thread still owns it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* criticalSection, uint spinCount, uint flags);

	/// <summary>
	/// Builds the object in storage the caller supplies; each construction needs one matching
	/// DestructComModule on the same address before that storage is reused or freed.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern CAtlComModule* ConstructComModule(CAtlComModule* module);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DestructComModule(CAtlComModule* module);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void TermComModule(CAtlComModule* module);

	/// <summary>
	/// Blocks from NewArray must be released with one of the DeleteArray overloads, not delete;
	/// mixing array and scalar forms is undefined in C++.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* NewArray(uint size);

	/// <summary>
	/// The process heap belongs to the process, so its handle must never be passed to HeapDestroy.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* GetProcessHeap();

	/// <summary>
	/// On failure the result is (SIZE_T)-1, which reads here as uint.MaxValue, so compare against
	/// that before treating it as a size.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint HeapSize(void* heap, uint flags, void* block);

	/// <summary>
	/// Returns null on failure and leaves the original block valid, so writing the result straight
	/// over the only pointer to that block loses it.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* HeapReAlloc(void* heap, uint flags, void* block, uint size);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int HeapFree(void* heap, uint flags, void* block);

	/// <summary>
	/// Returns null on failure unless the flags ask for exceptions; a block from here must be freed
	/// with HeapFree on the same heap, not free or delete.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* HeapAlloc(void* heap, uint flags, uint size);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int HeapDestroy(void* heap);

	/// <summary>
	/// Fails while any window of the class still exists, so windows are destroyed before their
	/// class is unregistered.
	/// </summary>
	[DllImport("USER32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int UnregisterClassA(sbyte* className, HINSTANCE__* instance);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DeleteArray(void* block);

	/// <summary>
	/// Clears destination before copying and copies owned contents such as strings deeply, so
	/// source and destination can then be released independently.
	/// </summary>
	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int VariantCopy(tagVARIANT* destination, tagVARIANT* source);

	/// <summary>
	/// Copies length bytes and appends a terminator; asking for 5 bytes makes SysStringByteLen on
	/// the result return 5. When text is null the bytes are left uninitialized.
	/// </summary>
	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern char* SysAllocStringByteLen(sbyte* text, uint length);

	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint SysStringByteLen(char* text);

	/// <summary>
	/// Returns nonzero on success; variant time counts days as a double with the fraction as time
	/// of day, so a fraction of 0.25 becomes 06:00.
	/// </summary>
	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int VariantTimeToSystemTime(double variantTime, _SYSTEMTIME* systemTime);

	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int SystemTimeToVariantTime(_SYSTEMTIME* systemTime, double* variantTime);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* criticalSection);

	/// <summary>
	/// Since these imports set SetLastError, the marshaler saves the error after each call; a later
	/// native call can overwrite the value this reads, so read it right after the failing call.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetLastError();

	/// <summary>
	/// argumentCount must not exceed 15, and each argument is passed as a 32-bit uint.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void RaiseException(uint code, uint flags, uint argumentCount, uint* arguments);

	/// <summary>
	/// The pointer refers to the calling thread's own errno slot, so a value read on another thread
	/// says nothing about this one.
	/// </summary>
	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int* _errno();

	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo();

	/// <summary>
	/// A wideLength of -1 converts through the terminator and counts it, so "abc" yields 4 in a
	/// single-byte code page; a multiByteLength of 0 returns the needed size without writing
	/// anything.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int WideCharToMultiByte(uint codePage, uint flags, char* wideText, int wideLength, sbyte* multiByteText, int multiByteLength, sbyte* defaultChar, int* usedDefaultChar);

	/// <summary>
	/// Same sizing rules as WideCharToMultiByte: pass 0 for wideLength first to learn the length,
	/// then allocate and call again.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int MultiByteToWideChar(uint codePage, uint flags, sbyte* multiByteText, int multiByteLength, char* wideText, int wideLength);

	[DllImport("api-ms-win-crt-heap-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void free(void* block);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DeleteArray(void* block, uint size);

	[DllImport("MSVCP140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ThrowNativeError();

	/// <summary>
	/// ThisCall passes resolver as the this pointer, so the caller owns the storage and must keep
	/// it alive until DestructAssemblyResolver runs on the same address.
	/// </summary>
	[DllImport("Sage.ManagedCpp.Utils.dll", EntryPoint = "??0LocalAssemblyResolver@Utils@ManagedCpp@Sage@@QAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern Sage.ManagedCpp.Utils.LocalAssemblyResolver* ConstructAssemblyResolver(Sage.ManagedCpp.Utils.LocalAssemblyResolver* resolver);

	[DllImport("Sage.ManagedCpp.Utils.dll", EntryPoint = "??1LocalAssemblyResolver@Utils@ManagedCpp@Sage@@QAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DestructAssemblyResolver(Sage.ManagedCpp.Utils.LocalAssemblyResolver* resolver);

	/// <summary>
	/// Does not return normally; it throws whatever the referenced exception holds.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "?__ExceptionPtrRethrow@@YAXPBX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __ExceptionPtrRethrow(void* exceptionPtr);

	[DllImport("MSVCP140.dll", EntryPoint = "?__ExceptionPtrCreate@@YAXPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __ExceptionPtrCreate(void* exceptionPtr);

	[DllImport("MSVCP140.dll", EntryPoint = "?__ExceptionPtrCurrentException@@YAXPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __ExceptionPtrCurrentException(void* exceptionPtr);

	/// <summary>
	/// Arguments run destination first here, but __std_exception_copy below takes source first, so
	/// the order has to be checked per call.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "?__ExceptionPtrCopy@@YAXPAXPBX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __ExceptionPtrCopy(void* destination, void* source);

	/// <summary>
	/// Releases what Create, Copy or CurrentException put in the slot; each filled slot needs one
	/// destroy.
	/// </summary>
	[DllImport("MSVCP140.dll", EntryPoint = "?__ExceptionPtrDestroy@@YAXPAX@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __ExceptionPtrDestroy(void* exceptionPtr);

	[DllImport("MSVCP140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern std.bv* CopyNativeString(std.bv* destination, std.bv* source);

	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __std_exception_destroy(__std_exception_data* data);

	/// <summary>
	/// Source comes first and destination second here, the reverse of memmove and
	/// __ExceptionPtrCopy.
	/// </summary>
	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __std_exception_copy(__std_exception_data* source, __std_exception_data* destination);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* _getFiberPtrId();

	/// <summary>
	/// Runs the C runtime's exit-time cleanup without ending the process.
	/// </summary>
	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	/// <summary>
	/// Sleep(0) gives up the rest of the current time slice without a fixed delay.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint milliseconds);

	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("VCRUNTIME140.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	/// <summary>
	/// MarshalAs U1 reads the result as a one-byte bool; the default four-byte BOOL marshaling
	/// would pick up stray high bytes from the native return register.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool _Init_thread_wait(uint timeout);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	/// <summary>
	/// Each lock must be balanced by _Init_thread_unlock on the same thread, including on paths
	/// that leave early.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	[SpecialName]
	internal static std.bu* Assign(std.bu* target, std.bu* source)
	{
		return target;
	}

	/// <summary>
	/// Returns a pointer into the object rather than a copy, so writes through it change details
	/// itself; a block at 1000 yields 1144.
	/// </summary>
	internal static std.bv* GetAuthEndpoint(CommonRequestsPaymentServiceDetails* details)
	{
		return (std.bv*)((nint)details + 144);
	}

	/// <summary>
	/// Same scheme as GetAuthEndpoint at offset 168, so a block at 1000 yields 1168.
	/// </summary>
	internal static std.bv* GetPaymentsInEndpoint(CommonRequestsPaymentServiceDetails* details)
	{
		return (std.bv*)((nint)details + 168);
	}

	internal static std.bv* GetProductId(CommonRequestsPaymentServiceDetails* details)
	{
		return (std.bv*)((nint)details + 240);
	}

	/// <summary>
	/// The offset of 12 must track the native exception layout; a different layout would make this
	/// pointer land inside another field.
	/// </summary>
	internal static std.bv* GetMessage(InvalidArgumentException* exception)
	{
		return (std.bv*)((nint)exception + 12);
	}

	/// <summary>
	/// Unlike the other accessors this reads the four bytes at offset 12 by value, so later changes
	/// to the exception do not affect the returned code.
	/// </summary>
	internal static uint GetStatusCode(InvoicePaymentsServiceException* exception)
	{
		return *(uint*)((nint)exception + 12);
	}

	/// <summary>
	/// Offset 16 sits right after the four-byte status code read by GetStatusCode, so the two
	/// accessors must move together if the layout changes.
	/// </summary>
	internal static std.bx* GetErrorDetails(InvoicePaymentsServiceException* exception)
	{
		return (std.bx*)((nint)exception + 16);
	}
}
