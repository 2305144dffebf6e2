/*
 * Gives managed code a typed handle on a COM headline-group object. Constructing
 * CHeadlineGroupClass makes the runtime create the COM object by the class ID below. Every member
 * is an extern InternalCall stub whose call the runtime forwards to that object, so none of the
 * behaviour lives here. The setters and let_ methods hand the object a command, a cached data
 * reader, title and subtitle headlines, two related-link buttons, column and row spans and a
 * Visible setting. Render returns a BSTR as a .NET string, and DrillDown exchanges VARIANTs. The
 * same operations are also declared as explicit implementations of IHeadlineGroup, IPanel and
 * IPageItem, and each of these goes through that interface on the COM object.
 */
namespace NordeLor {
    /// <summary>
    /// ComImport with this Guid makes new CHeadlineGroupClass() ask COM to create the object by
    /// this class ID. The coclass must therefore be registered where the code runs, or construction
    /// throws a COMException. FCanCreate records that the type library marks the coclass as
    /// creatable. ClassInterfaceType.None means no class interface is generated, so the object is
    /// used through the interfaces listed on this declaration.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("C28379E2-0974-40E8-9F93-1459650EA11E")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class CHeadlineGroupClass : IHeadlineGroup2, CHeadlineGroup, IHeadlineGroup, IPanel, IPageItem {

        /// <summary>
        /// Returns the rendered output as a COM BSTR, which the marshaler turns into a .NET string
        /// and then frees. DispId(1) is the number that late-bound IDispatch callers use for this
        /// member. A failing HRESULT from the COM side surfaces as a thrown exception rather than
        /// as a return value, and this holds for every stub in this class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern string Render();

        /// <summary>
        /// SpecialName marks let_Command as the by-value put accessor of Command. It is kept as a
        /// separate method because, for an interface-typed property, the property's own set
        /// accessor maps to the by-reference put. The ISBDCommand crosses as a COM interface
        /// pointer, and null crosses as a null pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.CompilerServices.SpecialName()]
        public virtual extern void let_Command([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);

        /// <summary>
        /// Follows the same by-value put pattern as let_Command, under DispId(3), and passes the
        /// CCachedDataReader as a COM interface pointer. What the object does with a null reader is
        /// decided on the COM side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.SpecialName()]
        public virtual extern void let_DataSource([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);

        /// <summary>
        /// DataIndex crosses as a 4-byte int, while UnmanagedType.Struct makes ControlArea and the
        /// result travel as VARIANTs. For example, a boxed int in ControlArea becomes VT_I4 and
        /// null becomes VT_EMPTY. The returned VARIANT comes back as a boxed .NET value, or as null
        /// for VT_EMPTY.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispId(4)]
        public virtual extern object DrillDown([System.Runtime.InteropServices.In] int DataIndex, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);

        /// <summary>
        /// The DispIds jump from 4 to 102 here because the numbers mirror the type library rather
        /// than being counted in order. Late-bound callers must use these exact values. This method
        /// puts a CHeadline by value as the title.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(102)]
        [System.Runtime.CompilerServices.SpecialName()]
        public virtual extern void let_Title([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);

        /// <summary>
        /// Works like let_Title, but sets the subtitle headline under DispId(103).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(103)]
        [System.Runtime.CompilerServices.SpecialName()]
        public virtual extern void let_Subtitle([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);

        /// <summary>
        /// Puts the first related-link button by value, as an ISBDCommandButton interface pointer,
        /// under DispId(105).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(105)]
        [System.Runtime.CompilerServices.SpecialName()]
        public virtual extern void let_RelatedLink1([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);

        /// <summary>
        /// Works like let_RelatedLink1, but sets the second button under DispId(106).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(106)]
        [System.Runtime.CompilerServices.SpecialName()]
        public virtual extern void let_RelatedLink2([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);

        #region IHeadlineGroup Members

        /// <summary>
        /// Explicit implementation used when the caller holds an IHeadlineGroup reference. The
        /// runtime forwards the call through that interface on the COM object rather than through
        /// the public Render above. Unlike the public members, these explicit members carry no
        /// DispId. The BSTR-to-string marshaling is the same as for the public Render.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        extern string NordeLor.IHeadlineGroup.Render();
        /// <summary>
        /// Readable and writable ISBDCommand, with each accessor its own InternalCall stub. The
        /// getter returns whatever interface pointer the COM object hands back, wrapped for managed
        /// use.
        /// </summary>
        extern CalbeTroPlatformUIInterfaces.ISBDCommand NordeLor.IHeadlineGroup.Command { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        /// <summary>
        /// The by-value put form of Command as seen through IHeadlineGroup. A caller holding this
        /// interface can use either this method or the property setter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IHeadlineGroup.let_Command([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        /// <summary>
        /// The cached data reader, as both a gettable and a settable interface pointer through
        /// IHeadlineGroup.
        /// </summary>
        extern CalbeTroDatasource.CCachedDataReader NordeLor.IHeadlineGroup.DataSource { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        /// <summary>
        /// The by-value put counterpart of the DataSource setter above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IHeadlineGroup.let_DataSource([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);

        /// <summary>
        /// Uses the same marshaling as the public DrillDown: a 4-byte index, a by-ref VARIANT for
        /// ControlArea, and a VARIANT result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        extern object NordeLor.IHeadlineGroup.DrillDown([System.Runtime.InteropServices.InAttribute()] int DataIndex, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);
        /// <summary>
        /// A plain int that needs no MarshalAs and crosses as a 32-bit integer in both directions.
        /// No managed check sits in front of it, so a value such as 0 or -1 reaches the COM object
        /// unchanged.
        /// </summary>
        extern int NordeLor.IHeadlineGroup.ColumnSpan { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In]
        set; }

        /// <summary>
        /// Same int marshaling as ColumnSpan, for the number of rows.
        /// </summary>
        extern int NordeLor.IHeadlineGroup.RowSpan { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In]
        set; }

        /// <summary>
        /// The title headline, which can be read and set through IHeadlineGroup as an interface
        /// pointer.
        /// </summary>
        extern CHeadline NordeLor.IHeadlineGroup.Title { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        /// <summary>
        /// The by-value put form of Title, matching the public let_Title.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IHeadlineGroup.let_Title([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);
        /// <summary>
        /// The subtitle headline, marshaled the same way as Title.
        /// </summary>
        extern CHeadline NordeLor.IHeadlineGroup.Subtitle { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        /// <summary>
        /// The by-value put form of Subtitle.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IHeadlineGroup.let_Subtitle([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);

        /// <summary>
        /// Typed as PanelStyle rather than bool, so setting it takes a PanelStyle value, not true
        /// or false.
        /// </summary>
        extern NordeLor.PanelStyle NordeLor.IHeadlineGroup.Visible { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In]
        set; }

        /// <summary>
        /// The first related-link button, which can be read and set as an ISBDCommandButton
        /// interface pointer.
        /// </summary>
        extern CalbeTroPlatformUIInterfaces.ISBDCommandButton NordeLor.IHeadlineGroup.RelatedLink1 { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        /// <summary>
        /// The by-value put form of RelatedLink1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IHeadlineGroup.let_RelatedLink1([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        /// <summary>
        /// The second related-link button, marshaled the same way as RelatedLink1.
        /// </summary>
        extern CalbeTroPlatformUIInterfaces.ISBDCommandButton NordeLor.IHeadlineGroup.RelatedLink2 { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        /// <summary>
        /// The by-value put form of RelatedLink2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IHeadlineGroup.let_RelatedLink2([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        /// <summary>
        /// Get-only, so the group hands out its CHeadlines collection but accepts no replacement.
        /// CHeadlines is also the interface that CHeadlinesClass implements alongside its Add
        /// method. Of the three explicit interfaces here, only IHeadlineGroup carries this member.
        /// </summary>
        extern CHeadlines NordeLor.IHeadlineGroup.Headlines { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; }
        #endregion

        #region IPanel Members

        /// <summary>
        /// The IPanel members repeat those of IHeadlineGroup except Headlines, and each is
        /// forwarded through IPanel on the COM object. A caller holding only an IPanel reference
        /// can therefore set up and render the same object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        extern string NordeLor.IPanel.Render();
        /// <summary>
        /// The command property through IPanel, with the same interface-pointer marshaling as under
        /// IHeadlineGroup.
        /// </summary>
        extern CalbeTroPlatformUIInterfaces.ISBDCommand NordeLor.IPanel.Command { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        /// <summary>
        /// The by-value put of Command through IPanel.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IPanel.let_Command([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        /// <summary>
        /// The cached data reader through IPanel.
        /// </summary>
        extern CalbeTroDatasource.CCachedDataReader NordeLor.IPanel.DataSource { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        /// <summary>
        /// The by-value put of DataSource through IPanel.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IPanel.let_DataSource([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);

        /// <summary>
        /// Uses the same VARIANT in/out marshaling as the other DrillDown declarations.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        extern object NordeLor.IPanel.DrillDown([System.Runtime.InteropServices.InAttribute()] int DataIndex, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);
        /// <summary>
        /// Span values through IPanel, which pass as unchecked 32-bit ints.
        /// </summary>
        extern int NordeLor.IPanel.ColumnSpan { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In]
        set; }

        extern int NordeLor.IPanel.RowSpan { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In]
        set; }

        /// <summary>
        /// The title headline through IPanel.
        /// </summary>
        extern CHeadline NordeLor.IPanel.Title { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IPanel.let_Title([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);
        extern CHeadline NordeLor.IPanel.Subtitle { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IPanel.let_Subtitle([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);

        /// <summary>
        /// Through IPanel, Visible is typed as PanelStyle, just as it is under IHeadlineGroup.
        /// </summary>
        extern NordeLor.PanelStyle NordeLor.IPanel.Visible { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In]
        set; }

        /// <summary>
        /// The first related-link button through IPanel.
        /// </summary>
        extern CalbeTroPlatformUIInterfaces.ISBDCommandButton NordeLor.IPanel.RelatedLink1 { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IPanel.let_RelatedLink1([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        extern CalbeTroPlatformUIInterfaces.ISBDCommandButton NordeLor.IPanel.RelatedLink2 { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IPanel.let_RelatedLink2([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        #endregion

        #region IPageItem Members

        /// <summary>
        /// IPageItem exposes only six members: Render, Command and its let_ put, DataSource and its
        /// let_ put, and DrillDown. Spans, titles, visibility and links cannot be reached through
        /// an IPageItem reference.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        extern string NordeLor.IPageItem.Render();
        /// <summary>
        /// The command property through IPageItem.
        /// </summary>
        extern CalbeTroPlatformUIInterfaces.ISBDCommand NordeLor.IPageItem.Command { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IPageItem.let_Command([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        /// <summary>
        /// The cached data reader through IPageItem, marshaled as an interface pointer.
        /// </summary>
        extern CalbeTroDatasource.CCachedDataReader NordeLor.IPageItem.DataSource { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IPageItem.let_DataSource([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);

        /// <summary>
        /// The IPageItem view of DrillDown, with VARIANT marshaling for ControlArea and the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        extern object NordeLor.IPageItem.DrillDown([System.Runtime.InteropServices.InAttribute()] int DataIndex, [System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);
        #endregion
    }
}
