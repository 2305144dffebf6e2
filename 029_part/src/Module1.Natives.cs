// The native functions 029 calls that its other files do not declare (the rest of the partial class), declared
// as those files declare their others, plus the two managed conversions the callers need (ToManagedString, ToManagedDictionary).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using static System.Runtime.CompilerServices.MethodImplOptions;
using SageInvoiceIntegrationClientWrapper.Model;

internal unsafe partial class Module1
{
	internal static bool ags;

	/// <summary>
	/// std::string to String: the characters sit inline while the reserved size at offset 20 is below 16,
	/// else behind the pointer at offset 0; they are widened from the ANSI code page through the char buffer.
	/// </summary>
	internal static string ToManagedString(std.bv* text)
	{
		// Example: a reserved size of 15 means the characters sit inside the struct itself. At 16
		// or more, offset 0 holds a 4-byte pointer to them, read as int for the 32-bit layout.
		sbyte* chars = *(uint*)((nint)text + 20) < 16u ? (sbyte*)text : (sbyte*)*(int*)text;
		uint count = cgk(text);
		uint size = cge(chars, count);
		msclr.interop.details.lr buffer;
		cgf(&buffer, size);
		try
		{
			cgh(cgi(&buffer), size, chars, count);
			// size counts one char more than the string receives, so it must be at least 1; the
			// last char is left out.
			return new string(cgi(&buffer), 0, (int)size - 1);
		}
		finally
		{
			// Runs even when the copy or the string constructor throws, pairing with cgf above.
			cgg(&buffer);
		}
	}

	/// <summary>
	/// std::map of strings to a dictionary: the tree's nodes in order, each holding the key at +16 and the
	/// value 24 bytes further.
	/// </summary>
	internal static IDictionary<string, string> ToManagedDictionary(std.bw* map)
	{
		var result = new Dictionary<string, string>();
		// The map's first 4 bytes point at the head node. The walk starts at its left link and
		// ends on coming back to head, so a walk that starts at head adds nothing.
		std.db* head = *(std.db**)map;
		std.dg it;
		// 24 is the size of std.bv, so the value string sits right after the key string. The
		// indexer is used rather than Add, so two keys that convert to the same text keep the last
		// value instead of throwing.
		for (ConstructIterator(&it, *GetLeft(head), null); GetNode(&it) != head; bcm(&it))
			result[ToManagedString((std.bv*)GetNodeValue(GetNode(&it)))] = ToManagedString((std.bv*)((nint)GetNodeValue(GetNode(&it)) + 24));
		return result;
	}

	/// <summary>
	/// Unmanaged | PreserveSig calls the native bodies with the signature exactly as declared, with
	/// no HRESULT turned into an exception. SuppressUnmanagedCodeSecurity skips the security stack
	/// walk on each call.
	/// </summary>
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void bgv(uint rep);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void bgp(std.dl* target, std.dl* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void bfh(std.dh* pair, uint flags);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void blq(int hr);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void bgq(std.dh* target, std.dh* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void ebg();
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cpt(std.gc* vector, uint count);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cpo(std.pz* vector, uint count);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void ckr(AccountsTransaction* target, AccountsTransaction* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void bkk(PaymentTransaction* target, PaymentTransaction* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cce(PaymentTransaction* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void bow();
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void bob();
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern int _atexit_m(delegate*<void> function);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern std.db* beq(std.cr* tree);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern std.db* bfw(std.cr* tree, std.dh* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void bcm(std.dg* iterator);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern std.cp* bdz(std.bq first, std.bq last, std.cp* target, std.cm* allocator);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern std.bv* bif(std.bv* text, sbyte* chars, uint count);
	/// <summary>
	/// U1 marshals the bool as one byte; default bool marshalling would pass a 4-byte Win32 BOOL.
	/// </summary>
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void bje(std.bv* text, [MarshalAs(UnmanagedType.U1)] bool built, uint newSize);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void azy(std.cd* text, [MarshalAs(UnmanagedType.U1)] bool built, uint newSize);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cgp(std.bv* text, uint newSize, sbyte fill);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern ATL.CStringData* bvd(ATL.CStringData* data);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cha(SageInvoiceIntegrationClientWrapper.DefaultInvoicePaymentsAPIWrapperFactory* factory);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void chh(SageInvoiceIntegrationClientWrapper.ApiWrapper* wrapper);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cjc(std.pn* pointer, SageInvoiceIntegrationClientWrapper.ApiWrapper* wrapper);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cil(std.ps* target, std.ps* other);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cim(std.cg* target, std.cg* other);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cin(std.ci* target, std.ci* other);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cio(std.ch* target, std.ch* other);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cip(std.pr* target, std.pr* other);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void ciq(std.cj* target, std.cj* other);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cpn(std.pz* vector);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cps(std.gc* vector);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cpx(std.qa* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cqh(std.rt* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cqm(std.ru* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cqr(std.rv* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void crb(std.rz* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void crj(std.sc* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cro(std.sd* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void cry(std.sh* value);
	[MethodImpl(Unmanaged | PreserveSig), SuppressUnmanagedCodeSecurity] internal static extern void csd(std.si* value);
}
