/*
 * Provides the low-level glue between native structures and managed code. Pointer helpers copy,
 * move, grow and tear down native vectors, strings, error records and exception objects by fixed
 * byte offsets, converters turn native config and upload records into managed objects, and
 * GCHandle wrappers let native structs hold managed Auth, Launcher and string objects. A resolver
 * probes fixed folders for dependent assemblies. The rest drives start-up and shutdown: Initialize
 * raises the shared count in dl before running lq, and OnDomainUnload or Cleanup lower it again
 * and run exit callbacks. The at-exit lists are set up only after AcquireLock reports that a lock
 * object exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using MelroLor.Launcher;
using Sage.Data.Exchange.Engine;
using Sage.Data.Exchange.Model;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for its lifetime, so native
	/// code can hold pointers to them; the progress fields go back to NotStarted through the Reset
	/// methods below.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress nativeProgress;

	/// <summary>
	/// Set to 1 by the first OnDomainUnload call that runs teardown; Interlocked.Exchange makes
	/// that happen at most once until ResetUninitialized puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int isUninitialized;

	[FixedAddressValueType]
	internal static b.Progress perProcessProgress;

	/// <summary>
	/// OnDomainUnload requires this to be nonzero before it tears anything down; ResetInitialized
	/// clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static int isInitialized;

	[FixedAddressValueType]
	internal static b.Progress perAppDomainProgress;

	[FixedAddressValueType]
	internal static bool isDefaultDomain;

	[FixedAddressValueType]
	internal static b.Progress vtablesProgress;

	/// <summary>
	/// End of the app-domain exit list, stored in EncodePointer form; _initatexit_app_domain sets
	/// it equal to the begin pointer, which marks the list as empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Holds a GCHandle converted to a pointer, or null when no lock object exists; GetLockHandle
	/// rebuilds the handle from it.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* lockHandle;

	/// <summary>
	/// Number of AddLockRef calls not yet matched by RemoveLockRef; when it drops to 0 the lock
	/// handle is freed.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockCount;

	/// <summary>
	/// Capacity of the app-domain exit list in entries, 32 after _initatexit_app_domain.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// The exit-list pointers are stored through EncodePointer, and DecodePointer recovers the
	/// original value from such an encoded pointer.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static unsafe extern void* EncodePointer(void* _Ptr);

	/// <summary>
	/// AllocateElements and DeallocateElements call this when an allocation returns null or a block
	/// header fails its checks.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[DllImport("VCRUNTIME140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("VCRUNTIME140.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("VCRUNTIME140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("VCRUNTIME140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("VCRUNTIME140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	/// <summary>
	/// These two manage the data block at offset 4 of an Exception; AssignException and
	/// MoveAssignException destroy the target's block before copying into it.
	/// </summary>
	[DllImport("VCRUNTIME140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	/// <summary>
	/// Entry points of OfficeAdapterLib.dll that take narrow character buffers.
	/// </summary>
	[DllImport("OfficeAdapterLib.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void LogMessage(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("OfficeAdapterLib.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void GetResultFilePath(sbyte* p0);

	/// <summary>
	/// Bound by decorated name; AllocateElements calls it when a byte count would not fit in 32
	/// bits.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("MSVCP140.dll", EntryPoint = "?_Xbad_alloc@std@@YAXXZ", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ReportAllocationFailure();

	/// <summary>
	/// Allocation routine used by AllocateElements; a null result is reported through
	/// _invalid_parameter_noinfo_noreturn.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("VCRUNTIME140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("VCRUNTIME140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteSized(void* p0, uint p1);

	[DllImport("VCRUNTIME140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* AllocateMemory(uint p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeMemory(void* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("VCRUNTIME140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("api-ms-win-crt-runtime-l1-1-0.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Has an empty body, so the catch blocks in EmplaceBackError that call it only rethrow.
	/// </summary>
	internal static unsafe void delete(void* A_0, void* A_1)
	{
	}

	/// <summary>
	/// Allocates room for _Count elements of _Sz bytes. A count of zero returns null. Blocks of
	/// 4096 bytes or more take the aligned path when requested, so DeallocateElements must get the
	/// same count and size to tell which path made the block.
	/// </summary>
	internal static unsafe void* AllocateElements(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0)
		{
			return null;
		}
		// Dividing instead of multiplying detects a product above uint.MaxValue; with _Sz 76 the
		// limit is 56,512,727 elements.
		if (uint.MaxValue / _Sz < _Count)
		{
			ReportAllocationFailure();
		}
		void* result;
		var num = _Count * _Sz;
		// Example: 100 elements of 76 bytes give 7600, at least 4096, so the block is
		// over-allocated and aligned.
		if (_Try_aligned_allocation && 4096u <= num)
		{
			// The 35 spare bytes leave room to round up to a 32-byte boundary and still keep 4
			// bytes in front of the result; the following test catches the sum wrapping past
			// uint.MaxValue.
			var num2 = num + 32 + 3;
			if (num2 <= num)
			{
				ReportAllocationFailure();
			}
			var ptr = (uint)@new(num2);
			if (ptr == 0u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// Rounds up to a multiple of 32 and writes the raw pointer into the 4 bytes just
			// before the result. Example: raw 0x1004 plus 35 is 0x1027, which masks to 0x1020, and
			// 0x1004 is stored at 0x101C, a gap of 28 bytes.
			result = (void*)((ptr + 32 + 3) & 0xFFFFFFE0u);
			*(int*)((nint)result - 4) = (int)ptr;
		}
		else
		{
			result = @new(num);
			if (result == (void*)null)
			{
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return result;
	}

	/// <summary>
	/// Frees a block made by AllocateElements. For 4096 bytes or more it checks the aligned layout
	/// and frees the raw pointer stored in front of the block instead of _Ptr.
	/// </summary>
	internal static unsafe void DeallocateElements(void* _Ptr, uint _Count, uint _Sz)
	{
		if (_Count > uint.MaxValue / _Sz)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		if (4096u <= _Count * _Sz)
		{
			// An aligned block must start on a 32-byte boundary.
			if (((uint)_Ptr & 0x1Fu) != 0u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// The raw pointer saved by AllocateElements must lie below _Ptr, and the gap must be
			// between 4 and 35 bytes, matching the 35 spare bytes added there; the 0x1020 example
			// has a gap of 28.
			var num = *(uint*)((byte*)_Ptr - 4);
			if (num >= (uint)_Ptr)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			var num2 = (uint)_Ptr - num;
			if (4u > num2)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			if (num2 > 32 + 3)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// The raw pointer is what @new returned, so that is the value handed to delete.
			_Ptr = (void*)num;
		}
		delete(_Ptr);
	}

	/// <summary>
	/// Copy-assigns an Exception whose data block sits at offset 4 and whose error vector sits at
	/// offset 12. The data block is replaced only when the two objects differ, but ev runs in every
	/// case.
	/// </summary>
	internal static unsafe OfficeAdapterLib.Exception* AssignException(OfficeAdapterLib.Exception* t, OfficeAdapterLib.Exception* A_0)
	{
		if (t != A_0)
		{
			var ptr = (__std_exception_data*)((byte*)t + 4);
			__std_exception_destroy(ptr);
			__std_exception_copy((__std_exception_data*)((byte*)A_0 + 4), ptr);
		}
		ev((std.ae*)((byte*)t + 12), (std.ae*)((byte*)A_0 + 12));
		return t;
	}

	/// <summary>
	/// Matches AssignException except that the error vector is moved, which leaves A_0's vector
	/// empty.
	/// </summary>
	internal static unsafe OfficeAdapterLib.Exception* MoveAssignException(OfficeAdapterLib.Exception* t, OfficeAdapterLib.Exception* A_0)
	{
		if (t != A_0)
		{
			var ptr = (__std_exception_data*)((byte*)t + 4);
			__std_exception_destroy(ptr);
			__std_exception_copy((__std_exception_data*)((byte*)A_0 + 4), ptr);
		}
		_ = MoveAssignErrorVector((std.ae*)((byte*)t + 12), (std.ae*)((byte*)A_0 + 12));
		return t;
	}

	internal static unsafe void DestroyErrorVector(std.ae* t)
	{
		TidyErrorVector(t);
	}

	/// <summary>
	/// Each vector here is three 32-bit words: the first element, one past the last element, and
	/// the end of capacity. This method frees t's elements and buffer, takes all three words from
	/// _Right and zeroes _Right, so only t owns the buffer afterward. Self-assignment does nothing.
	/// </summary>
	internal static unsafe std.ae* MoveAssignErrorVector(std.ae* t, std.ae* _Right)
	{
		if (t != _Right)
		{
			TidyErrorVector(t);
			*(int*)t = *(int*)_Right;
			*(int*)((byte*)t + 4) = *(int*)((byte*)_Right + 4);
			*(int*)((byte*)t + 8) = *(int*)((byte*)_Right + 8);
			*(int*)_Right = default;
			*(int*)((byte*)_Right + 4) = default;
			*(int*)((byte*)_Right + 8) = default;
		}
		return t;
	}

	/// <summary>
	/// Same transfer as MoveAssignErrorVector, but t is treated as empty, so nothing is freed
	/// first.
	/// </summary>
	internal static unsafe std.ae* MoveConstructErrorVector(std.ae* t, std.ae* _Right)
	{
		*(int*)t = *(int*)_Right;
		*(int*)((byte*)t + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)t + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = default;
		*(int*)((byte*)_Right + 4) = default;
		*(int*)((byte*)_Right + 8) = default;
		return t;
	}

	/// <summary>
	/// Empty body: destroying this value needs no work.
	/// </summary>
	internal static unsafe void DestroyVectorValue(std.af* t)
	{
	}

	/// <summary>
	/// Calls et on each 76-byte Error from first up to last, then frees the whole capacity.
	/// Example: first 0x2000 and end 0x2260 give 608 / 76 = 8 slots, and 608 bytes is below 4096,
	/// so DeallocateElements does a plain delete. Zeroing all three words leaves an empty vector
	/// that a second call skips.
	/// </summary>
	internal static unsafe void TidyErrorVector(std.ae* t)
	{
		var num = *(uint*)t;
		if (num != 0u)
		{
			var @object = (OfficeAdapterLib.Error*)(*(uint*)((byte*)t + 4));
			var ptr = (OfficeAdapterLib.Error*)num;
			while (ptr != @object)
			{
				et(ptr);
				ptr = (OfficeAdapterLib.Error*)((byte*)ptr + 76);
			}
			num = *(uint*)t;
			DeallocateElements((void*)num, (*(uint*)((byte*)t + 8) - num) / 76u, 76u);
			*(int*)t = default;
			*(int*)((byte*)t + 4) = default;
			*(int*)((byte*)t + 8) = default;
		}
	}

	/// <summary>
	/// Calls et on each element and sets last back to first; unlike TidyErrorVector, the buffer and
	/// its capacity are kept.
	/// </summary>
	internal static unsafe void ClearErrorVector(std.ae* t)
	{
		var num = *(uint*)((byte*)t + 4);
		for (var ptr = (OfficeAdapterLib.Error*)(*(uint*)t); ptr != (OfficeAdapterLib.Error*)num; ptr = (OfficeAdapterLib.Error*)((byte*)ptr + 76))
		{
			et(ptr);
		}
		*(int*)((byte*)t + 4) = *(int*)t;
	}

	/// <summary>
	/// Both accessors write one word of the vector (last here, first below) into the iterator slot
	/// _Pfirst and return that slot.
	/// </summary>
	internal static unsafe std.ab* ErrorVectorEnd(std.ae* t, std.ab* _Pfirst)
	{
		*(int*)_Pfirst = *(int*)((byte*)t + 4);
		return _Pfirst;
	}

	internal static unsafe std.ab* ErrorVectorBegin(std.ae* t, std.ab* _Pfirst)
	{
		*(int*)_Pfirst = *(int*)t;
		return _Pfirst;
	}

	/// <summary>
	/// Empty body: nothing to release.
	/// </summary>
	internal static unsafe void DestroyStringBuffer(std.ag._Bxty* t)
	{
	}

	/// <summary>
	/// Compares bytes as unsigned values up to the shorter length, then falls back to comparing
	/// lengths. Example: "abc" against "abd" returns -1 at index 2; "ab" (2) against "abc" (3)
	/// matches both bytes and returns -1 because the left is shorter; equal bytes and lengths
	/// return 0.
	/// </summary>
	internal static unsafe int CompareStrings(sbyte* _Left, uint _Left_size, sbyte* _Right, uint _Right_size)
	{
		uint val = ((_Left_size < _Right_size) ? _Left_size : _Right_size);
		for (uint i = 0u; i < val; i++)
		{
			var left = ((byte*)_Left)[i];
			var right = ((byte*)_Right)[i];
			if (left != right)
			{
				return left < right ? -1 : 1;
			}
		}
		if (_Left_size < _Right_size)
		{
			return -1;
		}
		if (_Left_size <= _Right_size)
		{
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Self-assignment is skipped; otherwise fj is given start 0 and count uint.MaxValue, which
	/// takes the whole of _Right.
	/// </summary>
	internal static unsafe std.ad* AssignString(std.ad* t, std.ad* _Right)
	{
		if (t != _Right)
		{
			fj(t, _Right, 0u, uint.MaxValue);
		}
		return t;
	}

	/// <summary>
	/// Copies an Error field by field: a 32-bit value at offset 0, then strings at 4, 28 and 52.
	/// Each string is 24 bytes, so the record is 4 + 3 × 24 = 76 bytes, the stride the error
	/// vectors use.
	/// </summary>
	internal static unsafe OfficeAdapterLib.Error* AssignError(OfficeAdapterLib.Error* t, OfficeAdapterLib.Error* A_0)
	{
		*(int*)t = *(int*)A_0;
		_ = AssignString((std.ad*)((byte*)t + 4), (std.ad*)((byte*)A_0 + 4));
		_ = AssignString((std.ad*)((byte*)t + 28), (std.ad*)((byte*)A_0 + 28));
		_ = AssignString((std.ad*)((byte*)t + 52), (std.ad*)((byte*)A_0 + 52));
		return t;
	}

	/// <summary>
	/// Runs assembly resolution setup and returns the object unchanged; no field of t is written.
	/// </summary>
	internal static unsafe OfficeAdapterLib.ApplicationDataParser* ConstructApplicationDataParser(OfficeAdapterLib.ApplicationDataParser* t)
	{
        OfficeAdapterLib.Internal.SageDataExchangeAssemblyResolver.ResolveAssemblies();

        return t;
	}

	/// <summary>
	/// All seven strings are moved out of A_0 through MoveAssignString rather than copied. The int
	/// at offset 168 ends the 172-byte record that ToManagedFileUploadItems steps through.
	/// </summary>
	internal static unsafe OfficeAdapterLib.FileUploadItem* AssignFileUploadItem(OfficeAdapterLib.FileUploadItem* t, OfficeAdapterLib.FileUploadItem* A_0)
	{
		_ = AssignArtefactResourceSpecification((OfficeAdapterLib.FileUploadItem.ArtefactResourceSpecification*)t, (OfficeAdapterLib.FileUploadItem.ArtefactResourceSpecification*)A_0);
		_ = MoveAssignString((std.ad*)((byte*)t + 96), (std.ad*)((byte*)A_0 + 96));
		_ = MoveAssignString((std.ad*)((byte*)t + 120), (std.ad*)((byte*)A_0 + 120));
		_ = MoveAssignString((std.ad*)((byte*)t + 144), (std.ad*)((byte*)A_0 + 144));
		*(int*)((byte*)t + 168) = *(int*)((byte*)A_0 + 168);
		return t;
	}

	/// <summary>
	/// Four 24-byte strings at offsets 0, 24, 48 and 72 fill the first 96 bytes of a
	/// FileUploadItem.
	/// </summary>
	internal static unsafe OfficeAdapterLib.FileUploadItem.ArtefactResourceSpecification* AssignArtefactResourceSpecification(OfficeAdapterLib.FileUploadItem.ArtefactResourceSpecification* t, OfficeAdapterLib.FileUploadItem.ArtefactResourceSpecification* A_0)
	{
		_ = MoveAssignString((std.ad*)t, (std.ad*)A_0);
		_ = MoveAssignString((std.ad*)((byte*)t + 24), (std.ad*)((byte*)A_0 + 24));
		_ = MoveAssignString((std.ad*)((byte*)t + 48), (std.ad*)((byte*)A_0 + 48));
		_ = MoveAssignString((std.ad*)((byte*)t + 72), (std.ad*)((byte*)A_0 + 72));
		return t;
	}

	/// <summary>
	/// fh runs on t with true before the contents are taken; self-assignment is a no-op.
	/// </summary>
	internal static unsafe std.ad* MoveAssignString(std.ad* t, std.ad* _Right)
	{
		if (t != _Right)
		{
			fh(t, true, 0u);
			TakeStringContents(t, _Right);
		}
		return t;
	}

	/// <summary>
	/// A capacity below 16 (offset 20) means the characters live inside the object, so size plus 1
	/// bytes, terminator included, are copied in place; for example, size 5 copies 6 bytes.
	/// Otherwise only the heap pointer in the first word changes hands and is cleared in _Right.
	/// Size and capacity are copied in both cases, and fh is then called on _Right.
	/// </summary>
	internal static unsafe void TakeStringContents(std.ad* t, std.ad* _Right)
	{
		if (*(uint*)((byte*)_Right + 20) < 16u)
		{
			var ptr = *(uint*)((byte*)_Right + 16) + 1u;
			if (ptr != 0u)
			{
				_ = memmove((void*)(t), (void*)(_Right), ptr);
			}
		}
		else
		{
			if (t != null)
			{
				*(int*)t = *(int*)_Right;
			}
			*(int*)_Right = default;
		}
		*(int*)((byte*)t + 16) = *(int*)((byte*)_Right + 16);
		*(int*)((byte*)t + 20) = *(int*)((byte*)_Right + 20);
		fh(_Right, false, 0u);
	}

	/// <summary>
	/// The first word holds a native pointer, which is released through FreeMemory.
	/// </summary>
	internal static unsafe void FreeContextBuffer(msclr.interop.details.ar* t)
	{
		FreeMemory((void*)(*(int*)t));
	}

    internal static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
    {
        var assemblyPaths = new[] { @"Sage Data Exchange", @"Sage Data Exchange\AppAdapters\MelroLor", @"Sage Data Exchange\ConnectivityAdapters\GraphExcelAPI", @"Sage\Central\AutoUpdateClient" };
        var programFilesX86 = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86);

        for (int i = 0; i < assemblyPaths.Length; ++i)
        {
            // Backslashes in the list are converted to the platform separator before the paths are
            // combined.
            var assemblyPath = Path.Combine(programFilesX86, assemblyPaths[i].Replace('\\', Path.DirectorySeparatorChar));
            var assemblyName = new AssemblyName(args.Name);
            var assemblyFilePath = Path.Combine(assemblyPath, assemblyName.Name) + ".dll";
            if (File.Exists(assemblyFilePath))
            {
                return Assembly.LoadFrom(assemblyFilePath);
            }
        }

        return null;
    }

    internal static unsafe void DestroyAuth(OfficeAdapterLib.Auth* t)
	{
		ReleaseAuthImpl((std.aw*)t);
	}

	/// <summary>
	/// The first 32-bit word of t is a GCHandle stored as an int; casting it back yields the
	/// managed Auth object that the handle keeps alive.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe MelroLor.Launcher.Auth GetManagedAuth(av* t)
	{
		var value = new IntPtr(*(int*)t);
		var gCHandle = (GCHandle)value;
		return (MelroLor.Launcher.Auth)gCHandle.Target;
	}

	/// <summary>
	/// Frees the GCHandle in the first word and zeroes that word, so the struct no longer holds the
	/// freed handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeAuthHandle(av* t)
	{
		var value = new IntPtr(*(int*)t);
		var gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)t = default;
	}

	/// <summary>
	/// The owner's first word points to a 4-byte AuthImpl that holds only the handle. The handle is
	/// freed before the 4-byte block is deleted, and a zero word means there is nothing to release.
	/// </summary>
	internal static unsafe void ReleaseAuthImpl(std.aw* t)
	{
		var num = *(int*)t;
		if (num != 0)
		{
			var ptr = (OfficeAdapterLib.Auth.AuthImpl*)(num);
			if (ptr != null)
			{
				FreeAuthHandle((av*)ptr);
				delete(ptr, 4u);
			}
		}
	}

	/// <summary>
	/// The new pointer is stored before the old impl's handle and block are freed, so t never names
	/// the impl being torn down.
	/// </summary>
	internal static unsafe void ResetAuthImpl(std.aw* t, OfficeAdapterLib.Auth.AuthImpl* _Ptr)
	{
		var num = *(uint*)t;
		*(int*)t = (int)_Ptr;
		if (num != 0u)
		{
			var ptr = (OfficeAdapterLib.Auth.AuthImpl*)num;
			FreeAuthHandle((av*)ptr);
			delete(ptr, 4u);
		}
	}

	/// <summary>
	/// Reads the strings at offsets 24 and 48 of the native config. Each follows the
	/// TakeStringContents rule: a capacity of 16 or more means the first word points to heap text,
	/// otherwise the text is inline. The bytes up to the terminating zero become TenantName and
	/// TokenCache.
	/// </summary>
	internal static unsafe Sage.Core.Microsoft.Graph.Entities.Config ToManagedConfig(OfficeAdapterLib.ConnectivityAdapters.GraphExcelAPIAdapterConfig* unmanagedConfig)
	{
		var config = new Sage.Core.Microsoft.Graph.Entities.Config();
		var t = (std.ad*)((byte*)unmanagedConfig + 24);
		byte* ptr;
		if (*(uint*)((byte*)t + 20) >= 16u)
		{
			ptr = (byte*)(*(int*)t);
		}
		else
		{
			ptr = (byte*)t;
		}
		config.TenantName = new string((sbyte*)ptr);
		var t2 = (std.ad*)((byte*)unmanagedConfig + 48);
		byte* ptr2;
		if (*(uint*)((byte*)t2 + 20) >= 16u)
		{
			ptr2 = (byte*)(*(int*)t2);
		}
		else
		{
			ptr2 = (byte*)t2;
		}
		config.TokenCache = new string((sbyte*)ptr2);
		return config;
	}

	/// <summary>
	/// The element count is (last − first) / 172, and item i sits at first + i × 172. Example:
	/// first 0x3000 and last 0x3158 give 344 / 172 = 2 items. An empty vector yields an empty list.
	/// </summary>
	internal static unsafe IEnumerable<Sage.Data.Exchange.Model.FileUploadItem> ToManagedFileUploadItems(std.ay* unmanagedFileUploadItems)
	{
		IList<Sage.Data.Exchange.Model.FileUploadItem> list = new List<Sage.Data.Exchange.Model.FileUploadItem>();
		for (uint i = 0u; i < (*(uint*)((nint)unmanagedFileUploadItems + 4) - *(uint*)unmanagedFileUploadItems) / 172; i++)
		{
			var t = (OfficeAdapterLib.FileUploadItem*)(*(uint*)unmanagedFileUploadItems + i * 172u);
			list.Add(ToManagedFileUploadItem(t));
		}

		return list;
	}

	internal static unsafe void DestroyBackupStatusVector(std.ax* t)
	{
		TidyBackupStatusVector(t);
	}

	/// <summary>
	/// Appends a copy of a 60-byte BackupStatus. If _Val lies outside [first, last), it is copied
	/// directly. If it points into the vector itself, its index is taken before ht runs on a full
	/// vector and the address is rebuilt from the first word afterward, so the source is found even
	/// if the first pointer changed. Example: first 0x2000 and _Val 0x203C give index 1.
	/// </summary>
	internal static unsafe void PushBackBackupStatus(std.ax* t, OfficeAdapterLib.Backup.BackupStatus* _Val)
	{
		var num = *(uint*)((byte*)t + 4);
		if ((uint)_Val >= num || *(uint*)t > (uint)_Val)
		{
			// The vector is full when last equals the end of capacity.
			if (num == *(uint*)((byte*)t + 8))
			{
				ht(t, 1u);
			}
			var ptr = (OfficeAdapterLib.Backup.BackupStatus*)(*(uint*)((byte*)t + 4));
			if (ptr != null)
			{
				hi(ptr, _Val);
			}
			*(int*)((byte*)t + 4) = *(int*)((byte*)t + 4) + 60;
		}
		else
		{
			var num2 = ((uint)_Val - *(uint*)t) / 60u;
			if (num == *(uint*)((byte*)t + 8))
			{
				ht(t, 1u);
			}
			var ptr2 = (OfficeAdapterLib.Backup.BackupStatus*)(*(uint*)((byte*)t + 4));
			if (ptr2 != null)
			{
				hi(ptr2, (OfficeAdapterLib.Backup.BackupStatus*)(num2 * 60u + *(uint*)t));
			}
			*(int*)((byte*)t + 4) = *(int*)((byte*)t + 4) + 60;
		}
	}

	/// <summary>
	/// Same append scheme as PushBackBackupStatus, for 244-byte DataSource records with hv and hc.
	/// Example: first 0x2000 and _Val 0x21E8 give 488 / 244 = index 2.
	/// </summary>
	internal static unsafe void PushBackDataSource(std.az* t, OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig.DataSource* _Val)
	{
		var num = *(uint*)((byte*)t + 4);
		if ((uint)_Val >= num || *(uint*)t > (uint)_Val)
		{
			if (num == *(uint*)((byte*)t + 8))
			{
				hv(t, 1u);
			}
			var ptr = (OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig.DataSource*)(*(uint*)((byte*)t + 4));
			if (ptr != null)
			{
				hc(ptr, _Val);
			}
			*(int*)((byte*)t + 4) = *(int*)((byte*)t + 4) + 244;
		}
		else
		{
			var num2 = ((uint)_Val - *(uint*)t) / 244u;
			if (num == *(uint*)((byte*)t + 8))
			{
				hv(t, 1u);
			}
			var ptr2 = (OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig.DataSource*)(*(uint*)((byte*)t + 4));
			if (ptr2 != null)
			{
				hc(ptr2, (OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig.DataSource*)(num2 * 244u + *(uint*)t));
			}
			*(int*)((byte*)t + 4) = *(int*)((byte*)t + 4) + 244;
		}
	}

	internal static unsafe void DestroyEntryVector(std.ba* t)
	{
		hw(t);
	}

	/// <summary>
	/// Takes first, last and end from _Right into t, which is treated as empty, and zeroes _Right.
	/// </summary>
	internal static unsafe std.ba* MoveConstructEntryVector(std.ba* t, std.ba* _Right)
	{
		*(int*)t = *(int*)_Right;
		*(int*)((byte*)t + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)t + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = default;
		*(int*)((byte*)_Right + 4) = default;
		*(int*)((byte*)_Right + 8) = default;
		return t;
	}

	/// <summary>
	/// Same teardown as TidyErrorVector, with 60-byte elements passed to hj.
	/// </summary>
	internal static unsafe void TidyBackupStatusVector(std.ax* t)
	{
		var num = *(uint*)t;
		if (num != 0u)
		{
			var @object = (OfficeAdapterLib.Backup.BackupStatus*)(*(uint*)((byte*)t + 4));
			var ptr = (OfficeAdapterLib.Backup.BackupStatus*)num;
			while (ptr != @object)
			{
				hj(ptr);
				ptr = (OfficeAdapterLib.Backup.BackupStatus*)((byte*)ptr + 60);
			}
			num = *(uint*)t;
			DeallocateElements((void*)num, (*(uint*)((byte*)t + 8) - num) / 60u, 60u);
			*(int*)t = default;
			*(int*)((byte*)t + 4) = default;
			*(int*)((byte*)t + 8) = default;
		}
	}

	/// <summary>
	/// Same teardown with 244-byte elements passed to hd; for example, 3 slots free 732 bytes,
	/// which is under 4096, so no aligned header is checked.
	/// </summary>
	internal static unsafe void TidyDataSourceVector(std.az* t)
	{
		var num = *(uint*)t;
		if (num != 0u)
		{
			var @object = (OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig.DataSource*)(*(uint*)((byte*)t + 4));
			var ptr = (OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig.DataSource*)num;
			while (ptr != @object)
			{
				hd(ptr);
				ptr = (OfficeAdapterLib.AppAdapters.AccountsOfficeAdapterConfig.DataSource*)((byte*)ptr + 244);
			}
			num = *(uint*)t;
			DeallocateElements((void*)num, (*(uint*)((byte*)t + 8) - num) / 244u, 244u);
			*(int*)t = default;
			*(int*)((byte*)t + 4) = default;
			*(int*)((byte*)t + 8) = default;
		}
	}

	/// <summary>
	/// Moves the three words exactly as MoveConstructEntryVector does.
	/// </summary>
	internal static unsafe void MoveEntryVector(std.ba* t, std.ba* _Right, std.aa unnamed)
	{
		*(int*)t = *(int*)_Right;
		*(int*)((byte*)t + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)t + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = default;
		*(int*)((byte*)_Right + 4) = default;
		*(int*)((byte*)_Right + 8) = default;
	}

	/// <summary>
	/// Same append scheme as PushBackBackupStatus for 76-byte Error records, using ip when full and
	/// nj to construct.
	/// </summary>
	internal static unsafe void PushBackError(std.ae* t, OfficeAdapterLib.Error* _Val)
	{
		var num = *(uint*)((byte*)t + 4);
		if ((uint)_Val >= num || *(uint*)t > (uint)_Val)
		{
			if (num == *(uint*)((byte*)t + 8))
			{
				ip(t, 1u);
			}
			var ptr = (OfficeAdapterLib.Error*)(*(uint*)((byte*)t + 4));
			if (ptr != null)
			{
				nj(ptr, _Val);
			}
			*(int*)((byte*)t + 4) = *(int*)((byte*)t + 4) + 76;
		}
		else
		{
			var offset = ((uint)_Val - *(uint*)t) / 76u;
			if (num == *(uint*)((byte*)t + 8))
			{
				ip(t, 1u);
			}
			var ptr2 = (OfficeAdapterLib.Error*)(*(uint*)((byte*)t + 4));
			if (ptr2 != null)
			{
				nj(ptr2, (OfficeAdapterLib.Error*)(offset * 76u + *(uint*)t));
			}
			*(int*)((byte*)t + 4) = *(int*)((byte*)t + 4) + 76;
		}
	}

	internal static unsafe void DestroyLauncher(OfficeAdapterLib.Launcher* t)
	{
		ReleaseLauncherImpl((std.bt*)t);
	}

	/// <summary>
	/// Same GCHandle scheme as GetManagedAuth, applied to a Launcher.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe MelroLor.Launcher.Launcher GetManagedLauncher(bs* t)
	{
		var value = new IntPtr(*(int*)t);
		var gCHandle = (GCHandle)value;
		return (MelroLor.Launcher.Launcher)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeLauncherHandle(bs* t)
	{
		var value = new IntPtr(*(int*)t);
		var gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)t = default;
	}

	/// <summary>
	/// Mirrors ReleaseAuthImpl for the 4-byte LauncherImpl: the handle is freed first, then the
	/// block.
	/// </summary>
	internal static unsafe void ReleaseLauncherImpl(std.bt* t)
	{
		var num = *(int*)t;
		if (num != 0)
		{
			var ptr = (OfficeAdapterLib.Launcher.LauncherImpl*)(num);
			if (ptr != null)
			{
				FreeLauncherHandle((bs*)ptr);
				delete(ptr, 4u);
			}
		}
	}

	/// <summary>
	/// Stores the new impl pointer before freeing the old handle and block, as ResetAuthImpl does.
	/// </summary>
	internal static unsafe void ResetLauncherImpl(std.bt* t, OfficeAdapterLib.Launcher.LauncherImpl* _Ptr)
	{
		var num = *(uint*)t;
		*(int*)t = (int)_Ptr;
		if (num != 0u)
		{
			var ptr = (OfficeAdapterLib.Launcher.LauncherImpl*)num;
			FreeLauncherHandle((bs*)ptr);
			delete(ptr, 4u);
		}
	}

	/// <summary>
	/// Offset 12 is the same error vector that AssignException and MoveAssignException assign.
	/// </summary>
	internal static unsafe std.ae* GetExceptionErrors(OfficeAdapterLib.Exception* t)
	{
		return (std.ae*)((byte*)t + 12);
	}

	/// <summary>
	/// Works like PushBackError but constructs through em. last is advanced only after em returns,
	/// so if em throws, the size is unchanged when the exception is rethrown.
	/// </summary>
	internal static unsafe void EmplaceBackError(std.ae* t, OfficeAdapterLib.Error* _Val)
	{
		var num = *(uint*)((byte*)t + 4);
		if ((uint)_Val < num && *(uint*)t <= (uint)_Val)
		{
			var num3 = ((uint)_Val - *(uint*)t) / 76u;
			if (num == *(uint*)((byte*)t + 8))
			{
				ip(t, 1u);
			}
			var num2 = (OfficeAdapterLib.Error*)(*(uint*)((byte*)t + 4));
			var p = (OfficeAdapterLib.Error*)(num3 * 76u + *(uint*)t);
			try
			{
				if (num2 != null)
				{
					em(num2, p);
				}
			}
			catch
			{
				delete((void*)(num2), (void*)(num2));
				throw;
			}
			*(int*)((byte*)t + 4) = *(int*)((byte*)t + 4) + 76;
		}
		else
		{
			if (num == *(uint*)((byte*)t + 8))
			{
				ip(t, 1u);
			}

			var num2 = (OfficeAdapterLib.Error*)(*(uint*)((byte*)t + 4));
			try
			{
				if (num2 != null)
				{
					em(num2, _Val);
				}
			}
			catch
			{
				delete((void*)(num2), (void*)(num2));
				throw;
			}
			*(int*)((byte*)t + 4) = *(int*)((byte*)t + 4) + 76;
		}
	}

	/// <summary>
	/// Combines the original load failure with a failure raised during cleanup; Cleanup calls this.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new b.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new b.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// RegisterUnloadEvents adds OnDomainUnload through this.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Reads the native GUID layout in the order the Guid constructor takes it: a 32-bit value at
	/// 0, 16-bit values at 4 and 6, then single bytes at offsets 8 to 15.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Guid ToGuid(_GUID* guid)
	{
		var result = new Guid(*(uint*)guid, *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), ((byte*)guid)[8], ((byte*)guid)[9], ((byte*)guid)[10], ((byte*)guid)[11], ((byte*)guid)[12], ((byte*)guid)[13], ((byte*)guid)[14], ((byte*)guid)[15]);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		return __scrt_native_dllmain_reason > 1u;
	}

	[SecuritySafeCritical]
	internal static unsafe int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsManagedCallSafe()
	{
		return (ky() && !dk) || (kz() && !ds && __scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeInitialized()
	{
		return di;
	}

	/// <summary>
	/// These setters return the state flags and progress fields to their starting values.
	/// </summary>
	internal static void ResetInitialized()
	{
		isInitialized = 0;
	}

	internal static void ResetUninitialized()
	{
		isUninitialized = 0;
	}

	internal static void ResetIsDefaultDomain()
	{
		isDefaultDomain = false;
	}

	internal static void ResetVtablesProgress()
	{
		vtablesProgress = b.Progress.NotStarted;
	}

	internal static void ResetPerAppDomainProgress()
	{
		perAppDomainProgress = b.Progress.NotStarted;
	}

	internal static void ResetNativeProgress()
	{
		nativeProgress = b.Progress.NotStarted;
	}

	internal static void ResetPerProcessProgress()
	{
		perProcessProgress = b.Progress.NotStarted;
	}

	/// <summary>
	/// The message is stored in the handle before lc runs, so if lc throws, Initialize's catch
	/// reports this text through GetHandleString.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* t)
	{
		_ = SetHandleString((bu*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		lc();
	}

	/// <summary>
	/// Sets this step's failure text, then registers OnDomainUnload for domain unload.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void RegisterUnloadEvents(b.LanguageSupport* t)
	{
		_ = SetHandleString((bu*)t, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(OnDomainUnload);
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback and clears dk. The C runtime's _cexit runs only when dp is set, after
	/// which the native startup state returns to uninitialized and dp is cleared. The method always
	/// returns 0.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int UninitializeNative(void* cookie)
	{
		_exit_callback();
		dk = false;
		if (dp)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_uninitialized;
			dp = false;
		}
		ds = false;
		return 0;
	}

	/// <summary>
	/// Teardown runs only if isInitialized is nonzero and this call is the first to swap
	/// isUninitialized from 0 to 1, so repeated or concurrent unload events perform it once. The
	/// exit callbacks run on that call, and lt runs only when the decrement brings dl to 0.
	/// </summary>
	[SecurityCritical]
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnDomainUnload(object A_0, EventArgs A_1)
	{
		if (isInitialized != 0 && Interlocked.Exchange(ref isUninitialized, 1) == 0)
		{
			var flag = Interlocked.Decrement(ref dl) == 0;
			RunAppExitCallbacks();
			if (flag)
			{
				lt();
			}
		}
	}

	/// <summary>
	/// Undoes Initialize's increment of dl after a failure. Any exception raised here is wrapped,
	/// together with innerException, in a nested module load exception; the parameterless catch
	/// covers thrown objects that are not Exceptions.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void Cleanup(b.LanguageSupport* t, Exception innerException)
	{
		try
		{
			var flag = Interlocked.Decrement(ref dl) == 0;
			RunAppExitCallbacks();
			if (flag)
			{
				lt();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// The first word of LanguageSupport becomes a GCHandle with no target; SetHandleString later
	/// stores the current failure message in it.
	/// </summary>
	[SecurityCritical]
	internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* t)
	{
		_ = AllocStringHandle((bu*)t);
		return t;
	}

	[SecurityCritical]
	internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* t)
	{
		FreeStringHandle((bu*)t);
	}

	/// <summary>
	/// Each step stores its failure text in the handle before it runs, and the catch blocks throw a
	/// module load exception carrying whatever text was stored last.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe void Initialize(b.LanguageSupport* t)
	{
		var flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			_ = SetHandleString((bu*)t, "The C++ module failed to load.\n");
			// The increment sits in a finally block inside a constrained region, so it is not
			// separated from setting flag; Cleanup then runs only if dl was actually raised.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				_ = Interlocked.Increment(ref dl);
				flag = true;
			}
			lq(t);
		}
		catch (Exception innerException)
		{
			if (flag)
			{
				Cleanup(t, innerException);
			}
			ThrowModuleLoadException(GetHandleString((bu*)t), innerException);
		}
		catch
		{
			if (flag)
			{
				Cleanup(t, null);
			}
			ThrowModuleLoadException(GetHandleString((bu*)t), null);
		}
	}

	[SecuritySafeCritical]
	internal static unsafe string GetHandleString(bu* t)
	{
		var value = new IntPtr(*(int*)t);
		var gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe bu* SetHandleString(bu* result, string value)
	{
		var value2 = new IntPtr(*(int*)result);
		var gCHandle = (GCHandle)value2;
		gCHandle.Target = value;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeStringHandle(bu* t)
	{
		var value = new IntPtr(*(int*)t);
		var gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)t = default;
	}

	/// <summary>
	/// GCHandle.Alloc(null) creates a normal handle with no target, and its value is stored as a
	/// 32-bit int in the first word.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe bu* AllocStringHandle(bu* t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)t = (int)intPtr;
		return t;
	}

	/// <summary>
	/// Returns the handle boxed as ValueType, or null when lockHandle is null.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ValueType GetLockHandle()
	{
		if (lockHandle != (void*)null)
		{
			var ptr = new IntPtr(lockHandle);
			return (ValueType)GCHandle.FromIntPtr(ptr);
		}
		return null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void SetLockObject(object value)
	{
		// lockHandle is cleared before AllocLockHandle runs with the new object.
		lockHandle = null;
		AllocLockHandle(value);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockCreated()
	{
		return GetLockObject() != null;
	}

	/// <summary>
	/// The first call, or the first call after the lock was freed, creates a new lock object and
	/// starts the count at 0; every call then adds 1. Example: two AddLockRef calls give a count of
	/// 2, and the lock is freed on the second RemoveLockRef.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockRef()
	{
		if (!IsLockCreated())
		{
			SetLockObject(new object());
			lockCount = 0;
		}
		lockCount++;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void RemoveLockRef()
	{
		lockCount--;
		if (lockCount == 0)
		{
			FreeLockHandle();
		}
	}

	/// <summary>
	/// Adds a reference and reports whether a lock object now exists; ReleaseLock drops that
	/// reference again.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AcquireLock()
	{
		AddLockRef();
		return IsLockCreated();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLock()
	{
		RemoveLockRef();
	}

	/// <summary>
	/// Allocates 128 bytes, room for 32 four-byte function pointers, and keeps the start in
	/// EncodePointer form; an end equal to the begin pointer marks the list as empty. Returns 1
	/// only when AcquireLock succeeds, otherwise 0.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		var result = 0;
		if (AcquireLock())
		{
			var intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain exit list, but it returns 1 whether or not AcquireLock
	/// succeeds.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		if (AcquireLock())
		{
			var intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Handle of the module that defines b.ThisModule.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(b.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The pointer's value is taken as a metadata method token, resolved in this module, and the
	/// method's native entry point is returned.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		var moduleHandle = GetThisModuleHandle();
		var methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		var functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
