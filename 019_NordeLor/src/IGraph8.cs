/*
 * Declares a COM graph object's interface so that .NET code can call it through a runtime callable
 * wrapper. No member has a managed body: the runtime forwards each call to the COM object, either
 * by vtable slot or by its DispId number. DispIds 1 to 4 carry Render, Command, DataSource and
 * DrillDown, the same numbers IHeadline uses. The rest set layout, titles, links, axes, legend,
 * series, colours and areas. Data arrives as CCachedDataReader interface pointers through
 * DataSource or AddSeries. Declaration order fixes the vtable layout, so reordering or inserting
 * members breaks early-bound callers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NordeLor {
    /// <summary>
    /// The Guid must equal the COM interface's IID, because the wrapper asks the object for exactly
    /// this IID. The dual and dispatchable flags let callers reach members both through vtable
    /// slots and through IDispatch.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("faf1131f-f9f2-47c5-854e-575ac7a9dda8")]
    public interface IGraph8 : IGraph7 {
        /// <summary>
        /// InternalCall with Runtime code type means the runtime routes the call into the COM
        /// object. The BStr return is converted into a managed string, and the marshaler frees the
        /// native copy.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Render();
        /// <summary>
        /// The getter and setter share DispId 2, and the command crosses the boundary as a COM
        /// interface pointer.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// Shares DispId 2 with Command as a separate assignment entry. COM distinguishes this
        /// plain assignment from the by-reference assignment that the property setter performs.
        /// </summary>
        [DispId(2), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_Command([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        CalbeTroDatasource.CCachedDataReader DataSource { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(3), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_DataSource([In, MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        /// <summary>
        /// Both the result and ControlArea travel as COM VARIANTs; ControlArea is passed by
        /// reference. DataIndex goes as a 32-bit integer.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DrillDown([In] int DataIndex, [In, MarshalAs(UnmanagedType.Struct)] ref object ControlArea);
        /// <summary>
        /// DispIds here are grouped by hundreds. Late-bound callers look members up by these
        /// numbers, so a changed or duplicated number sends calls to the wrong member.
        /// </summary>
        [DispId(100)]
        int ColumnSpan { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(100)] get; [DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In] set; }
        [DispId(101)]
        int RowSpan { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(101)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(101)] [param: In] set; }
        /// <summary>
        /// Although CHeadline is a class type, it is marshaled as an interface pointer; Subtitle
        /// follows the same pattern with DispId 103.
        /// </summary>
        CHeadline Title { [DispId(102), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(102), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(102)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_Title([MarshalAs(UnmanagedType.Interface), In] CHeadline pVal);
        CHeadline Subtitle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(103)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(103)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(103), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_Subtitle([In, MarshalAs(UnmanagedType.Interface)] CHeadline pVal);
        /// <summary>
        /// Typed as the PanelStyle enum, so the value crosses as its underlying integer.
        /// </summary>
        [DispId(104)]
        PanelStyle Visible { [DispId(104), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(104)] [param: In] set; }
        /// <summary>
        /// RelatedLink1 and RelatedLink2 each pair a property with a let_ entry on the same DispId,
        /// 105 and 106, in the same way as Command.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 { [DispId(105), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(105)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(105), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_RelatedLink1([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 { [DispId(106), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(106)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(106), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_RelatedLink2([MarshalAs(UnmanagedType.Interface), In] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        /// <summary>
        /// String properties cross as BSTRs, and a null managed string becomes a null BSTR.
        /// </summary>
        [DispId(200)]
        string SeriesNameField { [DispId(200), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(200), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(201)]
        string HintField { [DispId(201), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(201)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(202)]
        string XAxisTitle { [DispId(202), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(202), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(203)]
        string YAxisTitle { [DispId(203), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(203), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// COM-interface bool members default to VARIANT_BOOL, where true is -1 and false is 0.
        /// </summary>
        [DispId(204)]
        bool Show3D { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(204)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(204)] [param: In] set; }
        [DispId(205)]
        GraphStyle Style { [DispId(205), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(205), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In] set; }
        [DispId(206)]
        bool ShowLegend { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(206)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(206)] [param: In] set; }
        /// <summary>
        /// Takes a series name as a BSTR and its data as a reader interface pointer, the same
        /// reader type that DataSource accepts.
        /// </summary>
        [DispId(207), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void AddSeries([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data);
        /// <summary>
        /// Without MarshalAs, arrays on COM interfaces default to SAFEARRAYs. Here that is a
        /// SAFEARRAY of BSTRs, and for SeriesColors a SAFEARRAY of 32-bit integers.
        /// </summary>
        [DispId(208)]
        string[] CategoryLabels { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(208)] get; [DispId(208), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In] set; }
        [DispId(300)]
        bool ShowValueHint { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(300)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(300)] [param: In] set; }
        [DispId(301)]
        int[] SeriesColors { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(301)] get; [DispId(301), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In] set; }
        [DispId(400)]
        bool ShowPointValueHintsAndXLabels { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(400)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(400)] [param: In] set; }
        [DispId(500)]
        double XAxisTickSpacing { [DispId(500), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(500)] [param: In] set; }
        [DispId(501)]
        double YAxisTickSpacing { [DispId(501), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(501), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In] set; }
        [DispId(600)]
        bool XAxisIntegralTick { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(600)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(600)] [param: In] set; }
        [DispId(601)]
        bool YAxisIntegralTick { [DispId(601), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(601), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In] set; }
        [DispId(700)]
        double HoleValue { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(700)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(700)] [param: In] set; }
        [DispId(701)]
        LegendStyle LegendAnchor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(701)] get; [DispId(701), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In] set; }
        [DispId(800)]
        bool AllowFlexibleHintPositions { [DispId(800), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(800), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// Parameters run Top, Bottom, Left, Right, unlike ChartArea's Left, Top, Width, Height.
        /// For example, PlotArea(20, 220, 10, 310) and ChartArea(10, 20, 300, 200) put their
        /// numbers in different slots, so copying an argument list between them swaps coordinates.
        /// </summary>
        [DispId(917), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void PlotArea([In] int Top, [In] int Bottom, [In] int Left, [In] int Right);
        /// <summary>
        /// Takes an origin plus a size rather than four edges.
        /// </summary>
        [DispId(930), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ChartArea([In] int Left, [In] int Top, [In] int Width, [In] int Height);
    }
}
