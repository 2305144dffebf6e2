/*
 * Declares COM interop views of panel objects so managed code can drive an external component
 * through its dual dispatch interfaces. IPanel carries rendering, a command, a data source,
 * drill-down, layout spans, headings, a Visible value and two related-link buttons. IRawDataTable
 * repeats that member list and adds column access and named data groups. IPanels accepts panels
 * one at a time. The runtime forwards each call to the underlying COM object, so each Guid, DispId
 * and the member order must keep matching the component's type library.
 */
namespace NordeLor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identity the runtime queries on the COM object. FDual lets callers
    /// bind either through the vtable, whose slots follow the declaration order below, or by DispId
    /// through IDispatch. Reordering or renumbering members therefore breaks one binding path or
    /// both.
    /// </summary>
    [ComImport, Guid("3695BA5B-9E67-4B6B-B061-412E7F6CD3F9"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IPanel : IPageItem
    {
        /// <summary>
        /// The component returns its output as a BSTR, and the marshaller converts it to a managed
        /// string.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Render();
        /// <summary>
        /// Object-typed properties come as a set accessor plus a let_ method under the same DispId.
        /// Under the type library import convention, the accessor is the by-reference assignment
        /// (propputref) and let_ is the by-value assignment (propput). Callers pick the one whose
        /// semantics the component expects.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command { [return: MarshalAs(UnmanagedType.Interface)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void let_Command([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        /// <summary>
        /// The data source crosses the boundary as an interface pointer in both directions, so the
        /// component holds a reference to the caller's reader rather than a snapshot.
        /// </summary>
        CalbeTroDatasource.CCachedDataReader DataSource { [return: MarshalAs(UnmanagedType.Interface)] [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void let_DataSource([In, MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        /// <summary>
        /// DataIndex selects the item to drill into. ControlArea travels by reference as a VARIANT
        /// marked In, and the result is also a VARIANT that the marshaller turns into whatever
        /// managed object matches its variant type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        object DrillDown([In] int DataIndex, [In, MarshalAs(UnmanagedType.Struct)] ref object ControlArea);

        /// <summary>
        /// DispIds from 100 upward hold the layout and presentation members. ColumnSpan and RowSpan
        /// are plain ints with no range check on the managed side, so any limits are enforced by
        /// the component.
        /// </summary>
        [DispId(100)]
        int ColumnSpan { [DispId(100), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(100), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(101)]
        int RowSpan { [DispId(101), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(101), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        NordeLor.CHeadline Title { [return: MarshalAs(UnmanagedType.Interface)] [DispId(102), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(102), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(102), SpecialName]
        void let_Title([In, MarshalAs(UnmanagedType.Interface)] NordeLor.CHeadline pVal);
        NordeLor.CHeadline Subtitle { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(103)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(103), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(103), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void let_Subtitle([In, MarshalAs(UnmanagedType.Interface)] NordeLor.CHeadline pVal);
        /// <summary>
        /// 0x68 is 104, continuing directly after Subtitle's 103. RelatedLink1 and RelatedLink2
        /// follow at 0x69 (105) and 0x6a (106), keeping the block contiguous.
        /// </summary>
        [DispId(0x68)]
        NordeLor.PanelStyle Visible { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void let_RelatedLink1([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a), SpecialName]
        void let_RelatedLink2([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
    }

    /// <summary>
    /// A collection interface that exposes only Add, at DispId 2. Each panel is handed over as an
    /// interface pointer, so the collection refers to the caller's objects rather than copies.
    /// </summary>
    [ComImport, Guid("2A35483C-8DEA-4551-B3D8-256DD3EA996D"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IPanels
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] IPanel Panel);
    }

    /// <summary>
    /// Imported COM interfaces do not inherit their base's vtable slots. That is why every IPanel
    /// member is redeclared here in the same order and with the same DispIds, ahead of the
    /// table-specific members. Dropping or reordering any of them would shift the slots that
    /// Columns and AddDataGroup occupy.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), Guid("B0200A31-CA21-4690-BFFA-C6FF0F598C85"), ComImport]
    public interface IRawDataTable : IPanel
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Render();
        /// <summary>
        /// Each by-value let_ method shares its property's DispId, exactly as in IPanel, so both
        /// interfaces dispatch identically for these members.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command { [return: MarshalAs(UnmanagedType.Interface)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void let_Command([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        CalbeTroDatasource.CCachedDataReader DataSource { [return: MarshalAs(UnmanagedType.Interface)] [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void let_DataSource([In, MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        object DrillDown([In] int DataIndex, [In, MarshalAs(UnmanagedType.Struct)] ref object ControlArea);

        [DispId(100)]
        int ColumnSpan { [DispId(100), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(100), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(101)]
        int RowSpan { [DispId(101), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(101), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        NordeLor.CHeadline Title { [return: MarshalAs(UnmanagedType.Interface)] [DispId(102), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(102), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(102), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void let_Title([In, MarshalAs(UnmanagedType.Interface)] NordeLor.CHeadline pVal);
        NordeLor.CHeadline Subtitle { [return: MarshalAs(UnmanagedType.Interface)] [DispId(103), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(103), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [SpecialName, DispId(103), MethodImpl(MethodImplOptions.InternalCall)]
        void let_Subtitle([In, MarshalAs(UnmanagedType.Interface)] NordeLor.CHeadline pVal);
        [DispId(0x68)]
        NordeLor.PanelStyle Visible { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        void let_RelatedLink1([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.Interface)] [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6a)]
        void let_RelatedLink2([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);

        /// <summary>
        /// Columns starts a new numbering block at 200 for table-only members. It is read-only and
        /// has no let_ counterpart, since only a getter is exposed.
        /// </summary>
        [DispId(200)]
        NordeLor.CRawDataTableColumns Columns { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(200)] get; }
        /// <summary>
        /// 0xc9 is 201, directly after Columns. Each call passes a BSTR name and a data reader
        /// interface to the component. How duplicate names, an empty name or a null reader are
        /// treated is decided on the COM side, not here.
        /// </summary>
        [DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall)]
        void AddDataGroup([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data);
    }
}
