/*
 * Declares the Excel automation interfaces for a worksheet's horizontal page breaks: a collection
 * and a single break. Both are COM imports bound to fixed GUIDs and marked dispatch-only, so each
 * member is called late through IDispatch by its DispId rather than by vtable position.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CalbeTro.ImportDataMapper.Excel
{
	// Automation Interface
	
    [GuidAttribute("00024404-0000-0000-C000-000000000046")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface HPageBreaks
	{
		[DispId(148)]
		Application Application {[return: MarshalAs(UnmanagedType.Interface)] get;}
		[DispId(149)]
		XlCreator Creator{get;}
		[DispId(150)]
		object Parent {[return: MarshalAs(UnmanagedType.IDispatch)] get;}
		[DispId(118)]
		int Count {get;}
		[DispId(170)]
		HPageBreak this [int Index] {[return: MarshalAs(UnmanagedType.Interface)] get;}
		void VtblGap0_1(); // Skip GET for: IEnumerator _NewEnum
		/// <summary>
		/// GetEnumerator lets foreach walk the breaks in the collection.
		/// </summary>
		[DispId(-4), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "")]
		System.Collections.IEnumerator GetEnumerator();
		[DispId(181)]
		[return: MarshalAs(UnmanagedType.Interface)]
		HPageBreak Add([MarshalAs(UnmanagedType.IDispatch), In] object Before);
	}

    [GuidAttribute("00024401-0000-0000-C000-000000000046")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface HPageBreak
	{
		[DispId(148)]
		 Application Application {[return: MarshalAs(UnmanagedType.Interface)] get;}
		[DispId(149)]
		XlCreator Creator{get;}
		/// <summary>
		/// The collection's Parent is an untyped dispatch object, but a single break reports its
		/// Parent as a Worksheet.
		/// </summary>
		[DispId(150)]
		 Worksheet Parent {[return: MarshalAs(UnmanagedType.Interface)] get;}
		[DispId(117)]
		void Delete();
		[DispId(1420)]
		void DragOff([In] XlDirection Direction, [In] int RegionIndex);
		/// <summary>
		/// Type can be set as well as read, while Extent is read-only.
		/// </summary>
		[DispId(108)]
		XlPageBreak Type {get; [param: In] set;}
		[DispId(1422)]
		XlPageBreakExtent Extent{get;}
		[DispId(1397)]
		 Range Location {[return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set;}
	}

}
