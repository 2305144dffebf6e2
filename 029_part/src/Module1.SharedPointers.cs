/*
 * Helpers that work on native objects stored as raw 32-bit words. These include pairs of an object
 * pointer and a _Ref_count_base control block, three-word arrays of fixed-size model records, and
 * a string whose length and capacity words sit at offsets 16 and 20. The replace helpers pass any
 * existing control block to bgv before writing the new pair, and the move helpers copy a pair into
 * a destination and zero the source, so the two words stay together in one holder. The append
 * helpers compute the index of an argument that points into the array before growing it, then
 * copy-construct at the end and advance the end word. The conversion helpers size and fill
 * wide-character buffers through MultiByteToWideChar and throw managed exceptions when a size is
 * too large or the conversion fails.
 */
using System;
using System.Linq;

internal partial class Module1
{
	/// <summary>
	/// Bound with MethodImplOptions.Unmanaged and PreserveSig, so the body is unmanaged. cgf passes
	/// it a byte count and stores the returned pointer as a buffer.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* ebl(uint p0);

	/// <summary>
	/// Unmanaged single-argument entry point. cgg passes it the buffer pointer that cgf stored.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ebm(void* p0);

	/// <summary>
	/// Overload of ebm taking an extra uint, with the same unmanaged PreserveSig binding.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ebm(void* p0, uint p1);

	/// <summary>
	/// Replaces both words of a holder: word 0 gets _Px and word 4 gets _Rx. A non-zero control
	/// word already present is passed to bgv first, so the old block is handled before it is
	/// overwritten. A zero word skips that call.
	/// </summary>
	internal unsafe static void cdw(std.cp* h, SageInvoiceIntegrationClientWrapper.Model.ErrorResponse* _Px, std._Ref_count_base* _Rx)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Rx;
		*(int*)h = (int)_Px;
	}

	/// <summary>
	/// Returns its argument unchanged. It is a pass-through with no conversion.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* cdx(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Moves a two-word pair from h into the slot at _Ptr, then zeroes h, so only the destination
	/// holds the pointer and its control block. When _Ptr is null nothing is written and h keeps
	/// its words. _Al is never read.
	/// </summary>
	internal unsafe static void cdz(std.ik* _Al, std.ga* _Ptr, std.ga* h)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)h;
			*(int*)((byte*)_Ptr + 4) = *(int*)((byte*)h + 4);
			*(int*)h = 0;
			*(int*)((byte*)h + 4) = 0;
		}
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	internal unsafe static std.hm* cea(std.hm* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroes three consecutive words at h and returns h. The tag and _Val1 arguments do not affect
	/// the result.
	/// </summary>
	internal unsafe static std.ih* ceb(std.ih* h, std._One_then_variadic_args_t tag, std.hm* _Val1)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	/// <summary>
	/// Same move-and-zero steps as cdz, applied to the two-word holder type passed as cp.
	/// </summary>
	internal unsafe static void cec(std.cv* _Al, std.cp* _Ptr, std.cp* h)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)h;
			*(int*)((byte*)_Ptr + 4) = *(int*)((byte*)h + 4);
			*(int*)h = 0;
			*(int*)((byte*)h + 4) = 0;
		}
	}

	/// <summary>
	/// Visits each 8-byte pair in the range [_First, _Last) and passes each non-zero control word
	/// (the second word of a pair) to bgv. Pointer words are left as they are. An empty range
	/// (_First equal to _Last) makes no calls.
	/// </summary>
	internal unsafe static void cee(std.ga* _First, std.ga* _Last, std.hm* _Al, std.ab tag)
	{
		if ((nint)_First != (nint)_Last)
		{
			// Starts at the second word of the first pair, so every read below lands on a control
			// word.
			std.ga* ptr = (std.ga*)((byte*)_First + 4);
			do
			{
				uint num = (uint)(*(int*)ptr);
				if (num != 0)
				{
					bgv(num);
				}
				// Steps 8 bytes to the next pair's control word. The loop ends when that word
				// minus 4 equals _Last. Example: _First 0x100 and _Last 0x110 visit 0x104 and
				// 0x10C, then stop at 0x114.
				ptr = (std.ga*)((byte*)ptr + 8);
			}
			while ((nint)ptr - 4 != (nint)_Last);
		}
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	internal unsafe static std.eu* ceg(std.eu* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns h. _Right is not read.
	/// </summary>
	internal unsafe static std.hm* cbb(std.hm* h, std.hm* _Right)
	{
		return h;
	}

	/// <summary>
	/// Same replace steps as cdw for a holder whose object is a PaymentBatchResponse: the old
	/// control word goes to bgv when non-zero, then the new pair is written.
	/// </summary>
	internal unsafe static void cfd(std.ho* h, SageInvoiceIntegrationClientWrapper.Model.PaymentBatchResponse* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// Same replace steps as cdw for a ServiceParameters holder.
	/// </summary>
	internal unsafe static void cfe(std.hp* h, SageInvoiceIntegrationClientWrapper.Model.ServiceParameters* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// Same replace steps as cdw for a Transaction holder.
	/// </summary>
	internal unsafe static void cff(std.hq* h, SageInvoiceIntegrationClientWrapper.Model.Transaction* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// Same replace steps as cdw for a PaymentTransaction holder.
	/// </summary>
	internal unsafe static void cfg(std.hs* h, SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// Same replace steps as cdw for a CommonRequestsPaymentServiceDetails holder.
	/// </summary>
	internal unsafe static void cfi(std.cj* h, SageInvoiceIntegrationClientWrapper.Model.CommonRequestsPaymentServiceDetails* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// Returns h without reading other.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.ik* ccn(std.ik* h, std.ik* other)
	{
		return h;
	}

	/// <summary>
	/// Move-and-zero of a pair from n into _Ptr, skipped when _Ptr is null. The steps match cdz.
	/// </summary>
	internal unsafe static void cfj(std.ik* h, std.ga* _Ptr, std.ga* n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
			*(int*)((byte*)_Ptr + 4) = *(int*)((byte*)n + 4);
			*(int*)n = 0;
			*(int*)((byte*)n + 4) = 0;
		}
	}

	/// <summary>
	/// Move-and-zero of a pair from n into _Ptr, skipped when _Ptr is null. The steps match cec.
	/// </summary>
	internal unsafe static void cfk(std.cv* h, std.cp* _Ptr, std.cp* n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
			*(int*)((byte*)_Ptr + 4) = *(int*)((byte*)n + 4);
			*(int*)n = 0;
			*(int*)((byte*)n + 4) = 0;
		}
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	internal unsafe static std.ga* cfl(std.ga* _Src)
	{
		return _Src;
	}

	/// <summary>
	/// Stores _Src into the slot at _Dest as a 32-bit word and returns _Dest.
	/// </summary>
	internal unsafe static std.ga** cfn(std.ga** _Dest, std.ga* _Src)
	{
		*(int*)_Dest = (int)_Src;
		return _Dest;
	}

	/// <summary>
	/// Passes the control word of the pair at _Ptr to bgv when it is non-zero. Neither word of the
	/// pair is cleared afterwards.
	/// </summary>
	internal unsafe static void cfo(std.hm* h, std.ga* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Same as cfo: passes a non-zero control word at _Ptr + 4 to bgv and leaves the pair in place.
	/// </summary>
	internal unsafe static void cfs(std.ik* _Al, std.ga* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Same as cfo: passes a non-zero control word at _Ptr + 4 to bgv and leaves the pair in place.
	/// </summary>
	internal unsafe static void cfv(std.ik* h, std.ga* _Ptr)
	{
		uint num = *(uint*)((byte*)_Ptr + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Handles the pair's control word, then frees the 8-byte pair itself only when bit 0 of flags
	/// is set. It returns h either way, so a caller that passes flags 0 still owns the memory.
	/// </summary>
	internal unsafe static void* cfw(std.ga* h, uint flags)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		if ((flags & 1) != 0)
		{
			delete(h, 8u);
		}
		return h;
	}

	/// <summary>
	/// Takes two pointers and does nothing.
	/// </summary>
	internal unsafe static void cfx(void* first, void* second)
	{
	}

	/// <summary>
	/// Returns null for any type_info passed.
	/// </summary>
	internal unsafe static void* cga(std._Ref_count_base* h, type_info* info)
	{
		return null;
	}

	/// <summary>
	/// Writes _Value into the counter word.
	/// </summary>
	internal unsafe static void cgb(uint* _Counter, uint _Value)
	{
		*(int*)_Counter = (int)_Value;
	}

	/// <summary>
	/// Takes two containers and does nothing.
	/// </summary>
	internal unsafe static void cgd(std._Container_base0* h, std._Container_base0* other)
	{
	}

	/// <summary>
	/// Returns the number of wide characters needed for _count multibyte bytes, plus one for a
	/// terminator.
	/// </summary>
	internal unsafe static uint cge(sbyte* _str, uint _count)
	{
		// The count is cast to int for the API call, so anything above INT_MAX is rejected before
		// the cast can turn negative.
		if (_count > 2147483647u)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		// Code page 3 is CP_THREAD_ACP. A null destination with size 0 makes MultiByteToWideChar
		// return only the required length.
		uint num = (uint)MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
		// A zero result is a failure only when there was input. An empty input returns 1, which
		// covers just the terminator.
		if (num == 0 && _count != 0)
		{
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}
		// Example: 5 single-byte characters need 5 wide characters, so this returns 6.
		return num + 1;
	}

	/// <summary>
	/// Gets a wide-character buffer of _size characters from ebl and stores the returned pointer in
	/// the first word of h.
	/// </summary>
	internal unsafe static msclr.interop.details.lr* cgf(msclr.interop.details.lr* h, uint _size)
	{
		// Example: _size 6 requests 12 bytes. Sizes above INT_MAX request uint.MaxValue, so the
		// left shift cannot wrap to a small value.
		uint num = ((_size > 2147483647u) ? uint.MaxValue : (_size << 1));
		*(int*)h = (int)ebl(num);
		return h;
	}

	/// <summary>
	/// Passes the buffer pointer stored by cgf to ebm.
	/// </summary>
	internal unsafe static void cgg(msclr.interop.details.lr* h)
	{
		ebm(*(void**)h);
	}

	/// <summary>
	/// Converts _count bytes from _src into _dest, which holds _size wide characters, and
	/// terminates the result.
	/// </summary>
	internal unsafe static void cgh(char* _dest, uint _size, sbyte* _src, uint _count)
	{
		// Both sizes are cast to int for the API call, so either one above INT_MAX is rejected
		// first.
		if (_size > 2147483647u || _count > 2147483647u)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		// Uses the same thread code page as cge, so a buffer sized by cge matches this conversion.
		uint num = (uint)MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
		// Throws when the result leaves no room for the terminator (num >= _size). It also throws
		// when nothing was converted and the buffer had room for more than a terminator. Example:
		// _size 6 with 5 characters converted passes, and the terminator goes at index 5.
		if (num >= _size || (num == 0 && _size != 1))
		{
			throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}
		*(short*)((byte*)_dest + num * 2) = 0;
	}

	/// <summary>
	/// Returns the buffer pointer stored by cgf.
	/// </summary>
	internal unsafe static char* cgi(msclr.interop.details.lr* h)
	{
		return *(char**)h;
	}

	/// <summary>
	/// Returns the length word at offset 16.
	/// </summary>
	internal unsafe static uint cgk(std.bv* h)
	{
		return (uint)(*(int*)((byte*)h + 16));
	}

	/// <summary>
	/// Forwards to the three-argument overload, passing 0 as the third argument.
	/// </summary>
	internal unsafe static void cgp(std.bv* h, uint _Newsize)
	{
		cgp(h, _Newsize, 0);
	}

	/// <summary>
	/// Values that are zero or negative as int are returned unchanged. Others keep their low 16
	/// bits and take 0x80070000. Example: 5 becomes 0x80070005.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		return (int)(((int)x <= 0) ? x : ((x & 0xFFFF) | 0x80070000));
	}

	/// <summary>
	/// Moves the string in _Right into h, then resets _Right through bje.
	/// </summary>
	internal unsafe static void cgu(std.bv* h, std.bv* _Right)
	{
		// A capacity word below 16 means the characters live inside the object. They are copied
		// byte for byte, including the terminator, because the source object will be reset.
		if (*(uint*)((byte*)_Right + 20) < 16)
		{
			// Example: length 5 copies 6 bytes.
			uint num = *(uint*)((byte*)_Right + 16) + 1;
			if (num != 0)
			{
				// Copies starting at the object's own address, so h must not overlap _Right beyond
				// what memmove tolerates.
				memmove(h, _Right, num);
			}
		}
		else
		{
			// For larger capacities, only the buffer pointer is taken. The source pointer word is
			// then zeroed, so the reset that follows does not act on the moved buffer.
			if (h != null)
			{
				*(int*)h = *(int*)_Right;
			}
			*(int*)_Right = 0;
		}
		*(int*)((byte*)h + 16) = *(int*)((byte*)_Right + 16);
		*(int*)((byte*)h + 20) = *(int*)((byte*)_Right + 20);
		// Runs after length and capacity are copied, so h already holds the values that _Right
		// had.
		bje(_Right, false, 0u);
	}

	/// <summary>
	/// Returns its argument unchanged.
	/// </summary>
	internal unsafe static std.bv* cgv(std.bv* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// True when the length word at offset 16 is zero.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool cgx(std.bv* h)
	{
		return (*(int*)((byte*)h + 16) == 0) ? true : false;
	}

	/// <summary>
	/// Runs cha on the object, then frees its 28 bytes only when bit 0 of flags is set. It returns
	/// h in both cases.
	/// </summary>
	internal unsafe static void* chc(SageInvoiceIntegrationClientWrapper.DefaultInvoicePaymentsAPIWrapperFactory* h, uint flags)
	{
		cha(h);
		if ((flags & 1) != 0)
		{
			delete(h, 28u);
		}
		return h;
	}

	/// <summary>
	/// Runs chh on the object, then frees its 52 bytes only when bit 0 of flags is set. It returns
	/// h in both cases.
	/// </summary>
	internal unsafe static void* chj(SageInvoiceIntegrationClientWrapper.ApiWrapper* h, uint flags)
	{
		chh(h);
		if ((flags & 1) != 0)
		{
			delete(h, 52u);
		}
		return h;
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv and leaves both words in place.
	/// </summary>
	internal unsafe static void chn(std.pp* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Zeroes both words before calling cil, so cil starts from an empty pair when it takes _Other.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.pp* cho(std.pp* h, std.pp* _Other)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		cil((std.ps*)h, (std.ps*)_Other);
		return h;
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void chp(std.cc* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Zeroes the pair, then hands it and _Other to cim, following the same order as cho.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.cc* chq(std.cc* h, std.cc* _Other)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		cim((std.cg*)h, (std.cg*)_Other);
		return h;
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void chr(std.bz* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Zeroes the pair, then hands it and _Other to cin.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.bz* chs(std.bz* h, std.bz* _Other)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		cin((std.ci*)h, (std.ci*)_Other);
		return h;
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void cht(std.cb* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Zeroes the pair, then hands it and _Other to cio.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.cb* chu(std.cb* h, std.cb* _Other)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		cio((std.ch*)h, (std.ch*)_Other);
		return h;
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void chv(std.po* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Zeroes the pair, then hands it and _Other to cip.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.po* chw(std.po* h, std.po* _Other)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		cip((std.pr*)h, (std.pr*)_Other);
		return h;
	}

	/// <summary>
	/// Zeroes the pair, then hands it and _Other to ciq.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static std.ca* chx(std.ca* h, std.ca* _Other)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		ciq((std.cj*)h, (std.cj*)_Other);
		return h;
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void chy(std.pn* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void chz(std.pq* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void cia(std.pr* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Zeroes the pointer word and the control word and returns h.
	/// </summary>
	internal unsafe static std.pr* cib(std.pr* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void cic(std.ps* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Zeroes both words and returns h.
	/// </summary>
	internal unsafe static std.ps* cid(std.ps* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void cie(std.cg* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Zeroes both words and returns h.
	/// </summary>
	internal unsafe static std.cg* cif(std.cg* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void cig(std.ci* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Zeroes both words and returns h.
	/// </summary>
	internal unsafe static std.ci* cih(std.ci* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	/// <summary>
	/// Passes a non-zero control word at offset 4 to bgv.
	/// </summary>
	internal unsafe static void cii(std.ch* h)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
	}

	/// <summary>
	/// Zeroes both words and returns h.
	/// </summary>
	internal unsafe static std.ch* cij(std.ch* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	/// <summary>
	/// Zeroes both words first, so cjc receives an empty holder along with the ApiWrapper pointer.
	/// </summary>
	internal unsafe static std.pn* cik(std.pn* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _Px)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		cjc(h, _Px);
		return h;
	}

	/// <summary>
	/// Zeroes both words and returns h.
	/// </summary>
	internal unsafe static std.pq* cir(std.pq* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	/// <summary>
	/// Replaces the pair with an IInvoicePaymentsErrorHandler pointer and its control block. The
	/// old control word goes to bgv when non-zero.
	/// </summary>
	internal unsafe static void cix(std.pr* h, SageInvoiceIntegrationClientWrapper.IInvoicePaymentsErrorHandler* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// Replaces the pair with a LocalAssemblyResolver pointer and its control block, using the same
	/// order as cdw.
	/// </summary>
	internal unsafe static void ciy(std.ps* h, Sage.ManagedCpp.Utils.LocalAssemblyResolver* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// Replaces the pair with an ILogger pointer and its control block, using the same order as
	/// cdw.
	/// </summary>
	internal unsafe static void ciz(std.cg* h, SageInvoiceIntegrationClientWrapper.Interfaces.ILogger* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// Replaces the pair with an IAccessTokenProvider pointer and its control block, using the same
	/// order as cdw.
	/// </summary>
	internal unsafe static void cja(std.ci* h, SageInvoiceIntegrationClientWrapper.Interfaces.IAccessTokenProvider* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// Replaces the pair with an IKeyStorage pointer and its control block, using the same order as
	/// cdw.
	/// </summary>
	internal unsafe static void cjb(std.ch* h, SageInvoiceIntegrationClientWrapper.Interfaces.IKeyStorage* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// Replaces the pair with an ApiWrapper pointer and its control block, using the same order as
	/// cdw.
	/// </summary>
	internal unsafe static void cji(std.pn* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _Px, std._Ref_count_base* _Rx)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Rx;
		*(int*)h = (int)_Px;
	}

	/// <summary>
	/// Replaces the pair with an IApiNativeWrapper pointer and its control block, using the same
	/// order as cdw.
	/// </summary>
	internal unsafe static void cjj(std.pq* h, SageInvoiceIntegrationClientWrapper.IApiNativeWrapper* _Other_ptr, std._Ref_count_base* _Other_rep)
	{
		uint num = *(uint*)((byte*)h + 4);
		if (num != 0)
		{
			bgv(num);
		}
		*(int*)((byte*)h + 4) = (int)_Other_rep;
		*(int*)h = (int)_Other_ptr;
	}

	/// <summary>
	/// True when the word at offset 4 is anything other than 6. This is the exact opposite of cjs.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool cjr(SageInvoiceIntegrationClientWrapper.DefaultRequestContext* h)
	{
		return *(int*)((byte*)h + 4) != 6;
	}

	/// <summary>
	/// True only when the word at offset 4 equals 6.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool cjs(SageInvoiceIntegrationClientWrapper.DefaultRequestContext* h)
	{
		return *(int*)((byte*)h + 4) == 6;
	}

	/// <summary>
	/// Returns the address of the string stored 456 bytes into the object. Nothing is copied.
	/// </summary>
	internal unsafe static std.bv* ckh(SageInvoiceIntegrationClientWrapper.Model.OnboardingRequestsPaymentServiceDetails* h)
	{
		return (std.bv*)((byte*)h + 456);
	}

	/// <summary>
	/// Returns the first int of the parameters object.
	/// </summary>
	internal unsafe static int ckq(SageInvoiceIntegrationClientWrapper.Model.ServiceParameters* h)
	{
		return *(int*)h;
	}

	/// <summary>
	/// Records the ApiWrapper pointer and four argument addresses in consecutive 4-byte words. The
	/// pointed-to values are not copied, so they must outlive h.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.r.__l2.qg* ckw(SageInvoiceIntegrationClientWrapper.r.__l2.qg* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This, std.ft* first, std.fu* second, std.fv* third, std.fw* fourth)
	{
		*(int*)h = (int)_This;
		*(int*)((byte*)h + 4) = (int)first;
		*(int*)((byte*)h + 8) = (int)second;
		*(int*)((byte*)h + 12) = (int)third;
		*(int*)((byte*)h + 16) = (int)fourth;
		return h;
	}

	/// <summary>
	/// Same layout as ckw: the ApiWrapper pointer, then four argument addresses, 4 bytes apart.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.g.__l2.qi* ckz(SageInvoiceIntegrationClientWrapper.g.__l2.qi* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This, std.ft* first, std.fu* second, std.fv* third, std.fw* fourth)
	{
		*(int*)h = (int)_This;
		*(int*)((byte*)h + 4) = (int)first;
		*(int*)((byte*)h + 8) = (int)second;
		*(int*)((byte*)h + 12) = (int)third;
		*(int*)((byte*)h + 16) = (int)fourth;
		return h;
	}

	/// <summary>
	/// Stores the ApiWrapper pointer followed by three argument addresses.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.q.__l2.qk* clc(SageInvoiceIntegrationClientWrapper.q.__l2.qk* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This, std.ft* first, std.fu* second, std.fv* third)
	{
		*(int*)h = (int)_This;
		*(int*)((byte*)h + 4) = (int)first;
		*(int*)((byte*)h + 8) = (int)second;
		*(int*)((byte*)h + 12) = (int)third;
		return h;
	}

	/// <summary>
	/// Stores only the ApiWrapper pointer.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.k.__l2.qm* clf(SageInvoiceIntegrationClientWrapper.k.__l2.qm* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This)
	{
		*(int*)h = (int)_This;
		return h;
	}

	/// <summary>
	/// Stores the ApiWrapper pointer and one argument address.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.u.__l2.qo* clj(SageInvoiceIntegrationClientWrapper.u.__l2.qo* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This, std.fx* first)
	{
		*(int*)h = (int)_This;
		*(int*)((byte*)h + 4) = (int)first;
		return h;
	}

	/// <summary>
	/// Stores the ApiWrapper pointer and one argument address.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.v.__l2.qr* cln(SageInvoiceIntegrationClientWrapper.v.__l2.qr* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This, std.gc* first)
	{
		*(int*)h = (int)_This;
		*(int*)((byte*)h + 4) = (int)first;
		return h;
	}

	/// <summary>
	/// Stores the ApiWrapper pointer and the string's address. The string itself is not copied.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.i.__l2.qs* clq(SageInvoiceIntegrationClientWrapper.i.__l2.qs* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This, std.bv* first)
	{
		*(int*)h = (int)_This;
		*(int*)((byte*)h + 4) = (int)first;
		return h;
	}

	/// <summary>
	/// Stores the ApiWrapper pointer and the string's address.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.m.__l2.qu* clt(SageInvoiceIntegrationClientWrapper.m.__l2.qu* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This, std.bv* first)
	{
		*(int*)h = (int)_This;
		*(int*)((byte*)h + 4) = (int)first;
		return h;
	}

	/// <summary>
	/// Stores the ApiWrapper pointer and the string's address.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.o.__l2.qw* clw(SageInvoiceIntegrationClientWrapper.o.__l2.qw* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This, std.bv* first)
	{
		*(int*)h = (int)_This;
		*(int*)((byte*)h + 4) = (int)first;
		return h;
	}

	/// <summary>
	/// Stores only the ApiWrapper pointer.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.j.__l2.qx* cma(SageInvoiceIntegrationClientWrapper.j.__l2.qx* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This)
	{
		*(int*)h = (int)_This;
		return h;
	}

	/// <summary>
	/// Stores only the ApiWrapper pointer.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.l.__l2.qz* cmd(SageInvoiceIntegrationClientWrapper.l.__l2.qz* h, SageInvoiceIntegrationClientWrapper.ApiWrapper* _This)
	{
		*(int*)h = (int)_This;
		return h;
	}

	/// <summary>
	/// Reinterprets h and forwards it to cqh. The helpers below follow the same pattern, each with
	/// its own target routine.
	/// </summary>
	internal unsafe static void cmf(std.rs* h)
	{
		cqh((std.rt*)h);
	}

	internal unsafe static void cmh(std.rr* h)
	{
		cqm((std.ru*)h);
	}

	internal unsafe static void cmj(std.rq* h)
	{
		cqr((std.rv*)h);
	}

	internal unsafe static void cml(std.rp* h)
	{
		crb((std.rz*)h);
	}

	internal unsafe static void cmn(std.ro* h)
	{
		crj((std.sc*)h);
	}

	internal unsafe static void cmp(std.rn* h)
	{
		cro((std.sd*)h);
	}

	internal unsafe static void cmr(std.rm* h)
	{
		cry((std.sh*)h);
	}

	internal unsafe static void cmt(std.rl* h)
	{
		csd((std.si*)h);
	}

	/// <summary>
	/// Reads the first word as a ReportingAmount pointer.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.Model.ReportingAmount* cmv(std.ey* h)
	{
		return (SageInvoiceIntegrationClientWrapper.Model.ReportingAmount*)(*(int*)h);
	}

	/// <summary>
	/// Reads the first word as a Transaction pointer.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.Model.Transaction* cmw(std.fy* h)
	{
		return (SageInvoiceIntegrationClientWrapper.Model.Transaction*)(*(int*)h);
	}

	/// <summary>
	/// Same read as cmw.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.Model.Transaction* cmx(std.fy* h)
	{
		return (SageInvoiceIntegrationClientWrapper.Model.Transaction*)(*(int*)h);
	}

	/// <summary>
	/// Reads the first word as a ServiceParameters pointer.
	/// </summary>
	internal unsafe static SageInvoiceIntegrationClientWrapper.Model.ServiceParameters* cmy(std.fz* h)
	{
		return (SageInvoiceIntegrationClientWrapper.Model.ServiceParameters*)(*(int*)h);
	}

	/// <summary>
	/// Appends a copy of *_Val to an array of 400-byte records. Word 0 is begin, word 4 is end and
	/// word 8 is capacity end.
	/// </summary>
	internal unsafe static void cmz(std.pz* h, SageInvoiceIntegrationClientWrapper.Model.AccountsTransaction* _Val)
	{
		int num = *(int*)((byte*)h + 4);
		// Detects whether _Val points inside the current records [begin, end). In that case growth
		// could move the source.
		int num2 = ((uint)_Val < (uint)num && (uint)(*(int*)h) <= (uint)_Val) ? 1 : 0;
		if (num2 != 0)
		{
			// Records the index before growing, so the source can be found again. Example: begin
			// 0x1000 and _Val 0x1190 give index 1.
			int num3 = ((int)_Val - *(int*)h) / 400;
			// A full array (end equals capacity end) is grown by at least one record through cpo
			// before constructing.
			if (num == *(int*)((byte*)h + 8))
			{
				cpo(h, 1u);
			}
			SageInvoiceIntegrationClientWrapper.Model.AccountsTransaction* ptr = *(SageInvoiceIntegrationClientWrapper.Model.AccountsTransaction**)((byte*)h + 4);
			SageInvoiceIntegrationClientWrapper.Model.AccountsTransaction* ptr2 = ptr;
			bool flag = false;
			try
			{
				if (ptr == null)
				{
					flag = true;
				}
				else
				{
					// Rebuilds the source address from the possibly new begin. Example: index 1
					// reads from begin + 400.
					ckr(ptr, (SageInvoiceIntegrationClientWrapper.Model.AccountsTransaction*)(num3 * 400 + *(int*)h));
					flag = true;
				}
			}
			finally
			{
				// When copy construction does not complete, delete is called with the slot, and
				// the end word is not advanced.
				if (!flag)
				{
					delete(ptr2, ptr);
				}
			}
			*(int*)((byte*)h + 4) = *(int*)((byte*)h + 4) + 400;
		}
		else
		{
			// For an outside source no index is needed, because growth cannot move it.
			if (num == *(int*)((byte*)h + 8))
			{
				cpo(h, 1u);
			}
			SageInvoiceIntegrationClientWrapper.Model.AccountsTransaction* ptr3 = *(SageInvoiceIntegrationClientWrapper.Model.AccountsTransaction**)((byte*)h + 4);
			SageInvoiceIntegrationClientWrapper.Model.AccountsTransaction* ptr4 = ptr3;
			bool flag2 = false;
			try
			{
				if (ptr3 == null)
				{
					flag2 = true;
				}
				else
				{
					ckr(ptr3, _Val);
					flag2 = true;
				}
			}
			finally
			{
				if (!flag2)
				{
					delete(ptr4, ptr3);
				}
			}
			*(int*)((byte*)h + 4) = *(int*)((byte*)h + 4) + 400;
		}
	}

	/// <summary>
	/// Forwards to cpn.
	/// </summary>
	internal unsafe static void cna(std.pz* h)
	{
		cpn(h);
	}

	/// <summary>
	/// Takes all three words from _Right and zeroes them there, so exactly one object holds the
	/// array.
	/// </summary>
	internal unsafe static std.pz* cnb(std.pz* h, std.pz* _Right)
	{
		*(int*)h = *(int*)_Right;
		*(int*)((byte*)h + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)h + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
		return h;
	}

	/// <summary>
	/// Starts with begin, end and capacity all zero.
	/// </summary>
	internal unsafe static std.pz* cnb(std.pz* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	/// <summary>
	/// Runs cce on every 312-byte record from begin to end, then sets end to begin. Capacity is
	/// kept.
	/// </summary>
	internal unsafe static void cnc(std.gc* h)
	{
		int num = *(int*)((byte*)h + 4);
		int num2 = *(int*)h;
		if (num2 != num)
		{
			do
			{
				cce((SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction*)num2);
				num2 += 312;
			}
			while (num2 != num);
		}
		*(int*)((byte*)h + 4) = *(int*)h;
	}

	/// <summary>
	/// Same in-array-aware append as cmz, for 312-byte PaymentTransaction records, growing through
	/// cpt and copying with bkk.
	/// </summary>
	internal unsafe static void cnd(std.gc* h, SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* _Val)
	{
		int num = *(int*)((byte*)h + 4);
		int num2 = ((uint)_Val < (uint)num && (uint)(*(int*)h) <= (uint)_Val) ? 1 : 0;
		if (num2 != 0)
		{
			// Example: begin 0x2000 and _Val 0x2270 give index 2. After any growth the source is
			// begin + 624.
			int num3 = ((int)_Val - *(int*)h) / 312;
			if (num == *(int*)((byte*)h + 8))
			{
				cpt(h, 1u);
			}
			SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* ptr = *(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction**)((byte*)h + 4);
			SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* ptr2 = ptr;
			bool flag = false;
			try
			{
				if (ptr == null)
				{
					flag = true;
				}
				else
				{
					bkk(ptr, (SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction*)(num3 * 312 + *(int*)h));
					flag = true;
				}
			}
			finally
			{
				if (!flag)
				{
					delete(ptr2, ptr);
				}
			}
			*(int*)((byte*)h + 4) = *(int*)((byte*)h + 4) + 312;
		}
		else
		{
			if (num == *(int*)((byte*)h + 8))
			{
				cpt(h, 1u);
			}
			SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* ptr3 = *(SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction**)((byte*)h + 4);
			SageInvoiceIntegrationClientWrapper.Model.PaymentTransaction* ptr4 = ptr3;
			bool flag2 = false;
			try
			{
				if (ptr3 == null)
				{
					flag2 = true;
				}
				else
				{
					bkk(ptr3, _Val);
					flag2 = true;
				}
			}
			finally
			{
				if (!flag2)
				{
					delete(ptr4, ptr3);
				}
			}
			*(int*)((byte*)h + 4) = *(int*)((byte*)h + 4) + 312;
		}
	}

	/// <summary>
	/// Returns the record count. Example: 936 bytes between begin and end gives 3.
	/// </summary>
	internal unsafe static uint cne(std.gc* h)
	{
		return (uint)((*(int*)((byte*)h + 4) - *(int*)h) / 312);
	}

	/// <summary>
	/// Forwards to cps.
	/// </summary>
	internal unsafe static void cnf(std.gc* h)
	{
		cps(h);
	}

	/// <summary>
	/// Zeroes begin, end and capacity end.
	/// </summary>
	internal unsafe static std.gc* cng(std.gc* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	/// <summary>
	/// Writes the second word of h into _Result and returns _Result.
	/// </summary>
	internal unsafe static std.qp* cnh(std.gb* h, std.qp* _Result)
	{
		*(int*)_Result = *(int*)((byte*)h + 4);
		return _Result;
	}

	/// <summary>
	/// Writes the first word of h into _Result and returns _Result.
	/// </summary>
	internal unsafe static std.qp* cni(std.gb* h, std.qp* _Result)
	{
		*(int*)_Result = *(int*)h;
		return _Result;
	}

	/// <summary>
	/// Forwards to cpx.
	/// </summary>
	internal unsafe static void cnj(std.qa* h)
	{
		cpx(h);
	}
}
