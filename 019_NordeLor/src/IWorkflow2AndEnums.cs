/*
 * Declares the COM interop surface of a workflow component: a dual interface that extends
 * IWorkflow with calls to set the host application, add command items at coordinates and link
 * items with connectors, a dispatch-only event interface with a matching delegate for info-image
 * clicks, and enums for item, legend, panel, line, symbol and table styles. COM binds these types
 * by their Guid values and the methods by their DispId values, so those must stay as declared.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("14.0.0.0")]

namespace NordeLor
{

	/// <summary>
	/// FDual lets callers reach the methods through the vtable or late-bound through IDispatch, and
	/// DefaultMember names Name as the member used when no member is given.
	/// </summary>
	[ComImport, Guid("6EE08C74-3E95-4286-B350-D13B7AA064B2"), DefaultMember("Name"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IWorkflow2 : IWorkflow
	{
		/// <summary>
		/// SpecialName marks this as a property accessor rather than an ordinary method; it assigns
		/// the host application object.
		/// </summary>
		[DispId(0x65), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
		void let_Application([MarshalAs(UnmanagedType.Interface), In] CalbeTroPlatformInterfaces.ISBDApplication pVal);
		/// <summary>
		/// Creates an item for the given command string, places it at X, Y and returns it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x66)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CItem AddCommand([MarshalAs(UnmanagedType.BStr), In] string Command, [In] int X, [In] int Y);
		/// <summary>
		/// Links two items given by string; the next two overloads also take endpoint locations,
		/// and AddConnectorDirect takes the CItem objects instead of strings.
		/// </summary>
		[DispId(0x67), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IConnector AddConnector([MarshalAs(UnmanagedType.BStr), In] string From, [MarshalAs(UnmanagedType.BStr), In] string To);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x68)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IConnector AddConnectorWithLocation([MarshalAs(UnmanagedType.BStr), In] string From, [In] ConnectorLocation FromLocation, [MarshalAs(UnmanagedType.BStr), In] string To, [In] ConnectorLocation ToLocation);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x69)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IConnector AddConnectorDirect([MarshalAs(UnmanagedType.Interface), In] CItem From, [In] ConnectorLocation FromLocation, [MarshalAs(UnmanagedType.Interface), In] CItem To, [In] ConnectorLocation ToLocation);
	}

	[ComImport, Guid("16508314-09CC-4524-8013-1572C11BDE86"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _IWorkflowEvents
	{
		/// <summary>
		/// Raised with the clicked item; sinks must answer at DispId 1.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void InfoImageClick([MarshalAs(UnmanagedType.Interface), In] CItem Item);
	}

	[Guid("871C7A25-C4BE-4389-807E-4E5B0F89521D")]
	public enum ItemStyle
	{
		_sbd_is_Button = 0,
		_sbd_is_Terminator = 1,
		_sbd_is_StaticCircle = 2,
	}

	[Guid("82A067BA-B55B-45A5-B1F9-3A17A25A3C8D")]
	public enum LegendStyle
	{
		/// <summary>
		/// East (1) and west (2) use the low bits and north (16) and south (32) the high bits, so
		/// each diagonal is their OR, e.g. northeast 17 = 16 | 1 and southwest 34 = 32 | 2.
		/// </summary>
		_sbd_ls_north = 16,
		_sbd_ls_south = 32,
		_sbd_ls_east = 1,
		_sbd_ls_west = 2,
		_sbd_ls_northeast = 17,
		_sbd_ls_northwest = 18,
		_sbd_ls_southeast = 33,
		_sbd_ls_southwest = 34,
	}

	[Guid("C754A746-2CB2-43DF-A9BC-EAF3A55BD547")]
	public enum PanelStyle
	{
		_sbd_ps_Normal = 0,
		_sbd_ps_RolledUp = 1,
		_sbd_ps_Hidden = 2,
	}

	[Guid("7712756A-C877-4464-985A-6B1F7879F66A")]
	public enum Pattern
	{
		/// <summary>
		/// Members start at 1, so a zero value, such as a field left at its default, matches no
		/// named pattern.
		/// </summary>
		_sbd_p_none = 1,
		_sbd_p_Solid = 2,
		_sbd_p_LongDash = 3,
		_sbd_p_Dotted = 4,
		_sbd_p_ShortDash = 5,
		_sbd_p_LslDash = 6,
		_sbd_p_DashDot = 7,
	}

	[Guid("38CF75A3-114D-4498-B7C1-78D9A9743F4C")]
	public enum RotationType
	{
		_sbd_rt_none = 1,
		_sbd_rt_ninety = 2,
		_sbd_rt_twohundredseventy = 3,
	}

	[Guid("132321D5-2343-426B-8B1C-99F05C40E1B5")]
	public enum SymbolStyle
	{
		_sbd_ss_none = 1,
		_sbd_ss_Dot = 2,
		_sbd_ss_Box = 3,
		_sbd_ss_Tri = 4,
		_sbd_ss_Diamond = 5,
		_sbd_ss_Star = 6,
		_sbd_ss_VertLine = 7,
		_sbd_ss_HorizLine = 8,
		_sbd_ss_Cross = 9,
		_sbd_ss_Circle = 10,
		_sbd_ss_Square = 11,
		_sbd_ss_InvertTri = 12,
		_sbd_ss_DiagCross = 13,
		_sbd_ss_OpenTri = 14,
		_sbd_ss_OpenDiamond = 15,
		_sbd_ss_OpenInvertTri = 16,
	}

	[Guid("CA56828A-5BC9-4507-B363-C5A6E5939F16")]
	public enum TableAlignment
	{
		_sbd_tal_Left = 0,
		_sbd_tal_Centre = 1,
		_sbd_tal_Right = 2,
	}

	[Guid("4AAE25AB-245F-440B-B672-7D71833DAFC4")]
	public enum TableFormatFlags
	{
		/// <summary>
		/// Each value is a distinct power of two, so values can be combined with bitwise OR, e.g.
		/// 0x11 shows negatives in brackets plus a total.
		/// </summary>
		_sbd_tff_NegativeInBrackets = 1,
		_sbd_tff_Hyperlink = 2,
		_sbd_tff_DateOnly = 4,
		_sbd_tff_TimeOnly = 8,
		_sbd_tff_ShowTotal = 0x10,
		_sbd_tff_NegativeInColor = 0x20,
	}

	/// <summary>
	/// Matches the InfoImageClick signature so handlers can subscribe to that event, and
	/// ComVisible(false) keeps the delegate out of what COM sees.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IWorkflowEvents_InfoImageClickEventHandler([MarshalAs(UnmanagedType.Interface), In] CItem Item);
}
