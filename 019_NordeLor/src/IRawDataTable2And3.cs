/*
 * Declares managed views of two COM dual interfaces for a raw data table object, so .NET code can
 * drive a component implemented outside the runtime. IRawDataTable3 extends IRawDataTable2,
 * repeats every member in the same order, and then adds HoleValue. Calls reach the object either
 * early-bound, through vtable slots in declaration order, or late-bound through IDispatch using
 * the DispId numbers. Neither interface holds state: every property and method forwards to the COM
 * object behind the runtime callable wrapper.
 */
namespace NordeLor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The runtime never implements a ComImport interface. Casting a COM object to it queries the
    /// object for this GUID, so the GUID must match the type library exactly or the cast fails.
    /// </summary>
    [ComImport]
    [Guid("75CC8B4F-DD99-495E-A8E4-2D3599FA6973")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IRawDataTable2 : NordeLor.IRawDataTable
    {
        /// <summary>
        /// InternalCall leaves the body to the runtime, which forwards the call to the COM object.
        /// The returned BSTR is converted into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Render();
        
        /// <summary>
        /// The get and set share DispId 2, as COM property accessors do. The setter hands over an
        /// interface pointer rather than a copied value.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        /// <summary>
        /// Type library import gives a property that has both a put and a putref accessor one form
        /// as the C# setter and the other as a let_ method under the same DispId. Assigning Command
        /// and calling let_Command therefore invoke different accessors of one member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(2)]
        void let_Command([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        
        /// <summary>
        /// Uses the same setter and let_ pairing as Command, under DispId 3, for a
        /// CCachedDataReader interface.
        /// </summary>
        CalbeTroDatasource.CCachedDataReader DataSource { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(3)]
        void let_DataSource([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        
        /// <summary>
        /// ControlArea is a VARIANT passed by reference, so the callee may replace its contents and
        /// the caller's variable holds the new value afterwards. The result also arrives as a
        /// VARIANT, boxed into object. DataIndex crosses as a 32-bit integer and nothing on this
        /// side checks its range.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DrillDown([In()] int DataIndex, [In()] [MarshalAs(UnmanagedType.Struct)] ref object ControlArea);
        
        /// <summary>
        /// ColumnSpan and RowSpan are plain ints passed by value, so they have no let_ counterpart.
        /// Nothing in this declaration limits their values.
        /// </summary>
        [DispId(100)]
        int ColumnSpan { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(100)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(100)] [param: In()] set; }
        
        [DispId(101)]
        int RowSpan { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(101)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(101)] [param: In()] set; }
        
        /// <summary>
        /// Title and Subtitle each carry a CHeadline interface and pair with let_ methods at
        /// DispIds 102 and 103.
        /// </summary>
        CHeadline Title { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(102)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(102)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(102)]
        void let_Title([In()] [MarshalAs(UnmanagedType.Interface)] CHeadline pVal);
        
        CHeadline Subtitle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(103)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(103)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(103)]
        void let_Subtitle([In()] [MarshalAs(UnmanagedType.Interface)] CHeadline pVal);
        
        /// <summary>
        /// Visible is typed as the PanelStyle enum rather than bool, so the enum's underlying
        /// integer is what crosses to the COM side.
        /// </summary>
        [DispId(104)]
        NordeLor.PanelStyle Visible { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(104)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(104)] [param: In()] set; }
        
        /// <summary>
        /// RelatedLink1 and RelatedLink2 are separate button slots at DispIds 105 and 106. Each has
        /// its own let_ method.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(105)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(105)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(105)]
        void let_RelatedLink1([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(106)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(106)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(106)]
        void let_RelatedLink2([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        
        /// <summary>
        /// Only a getter is declared. Callers can read the collection reference but cannot replace
        /// the collection through this interface.
        /// </summary>
        [DispId(200)]
        CRawDataTableColumns Columns { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(200)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        /// <summary>
        /// Name is marshaled as a BSTR, so a null managed string arrives as a null BSTR. Data is
        /// passed as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(201)]
        void AddDataGroup([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data);
        
        /// <summary>
        /// Takes the same arguments as AddDataGroup plus ShowCount. With no MarshalAs on a COM
        /// interface method, the bool is marshaled as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(300)]
        void AddDataGroup2([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data, [In()] bool ShowCount);
        
        /// <summary>
        /// Unlike the other interface-typed properties, Formatter has a setter but no let_ method,
        /// so it offers only one assignment accessor.
        /// </summary>
        [DispId(301)]
        NordeLor.IRawDataTableFormatter Formatter { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(301)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(301)] [param: In()] [param: MarshalAs(UnmanagedType.Interface)] set; }
    }

    /// <summary>
    /// A ComImport interface does not inherit its base's vtable slots. Every IRawDataTable2 member
    /// is therefore declared again here in identical order before HoleValue. Dropping or reordering
    /// one would shift the slots, and early-bound calls would reach the wrong method.
    /// </summary>
    [ComImport]
    [Guid("FF3FD545-F7AC-4686-B941-90B31B42BD74")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IRawDataTable3 : NordeLor.IRawDataTable2
    {
        /// <summary>
        /// The redeclared members keep the DispIds they have in IRawDataTable2, so late-bound calls
        /// resolve the same way through either interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Render();
        
        CalbeTroPlatformUIInterfaces.ISBDCommand Command { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(2)]
        void let_Command([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        
        CalbeTroDatasource.CCachedDataReader DataSource { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(3)]
        void let_DataSource([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        
        /// <summary>
        /// Has the same VARIANT semantics as in IRawDataTable2: ControlArea may come back changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DrillDown([In()] int DataIndex, [In()] [MarshalAs(UnmanagedType.Struct)] ref object ControlArea);
        
        [DispId(100)]
        int ColumnSpan { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(100)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(100)] [param: In()] set; }
        
        [DispId(101)]
        int RowSpan { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(101)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(101)] [param: In()] set; }
        
        CHeadline Title { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(102)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(102)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(102)]
        void let_Title([In()] [MarshalAs(UnmanagedType.Interface)] CHeadline pVal);
        
        CHeadline Subtitle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(103)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(103)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(103)]
        void let_Subtitle([In()] [MarshalAs(UnmanagedType.Interface)] CHeadline pVal);
        
        [DispId(104)]
        NordeLor.PanelStyle Visible { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(104)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(104)] [param: In()] set; }
        
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(105)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(105)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(105)]
        void let_RelatedLink1([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(106)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(106)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(106)]
        void let_RelatedLink2([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        
        /// <summary>
        /// Still read-only here. The slot holds only a getter, and that count must stay the same
        /// for the later slots to line up.
        /// </summary>
        [DispId(200)]
        CRawDataTableColumns Columns { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(200)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(201)]
        void AddDataGroup([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(300)]
        void AddDataGroup2([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data, [In()] bool ShowCount);
        
        /// <summary>
        /// Formatter's accessors are the last inherited slots, and HoleValue's accessors follow
        /// them.
        /// </summary>
        [DispId(301)]
        NordeLor.IRawDataTableFormatter Formatter { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(301)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(301)] [param: In()] [param: MarshalAs(UnmanagedType.Interface)] set; }
        
        /// <summary>
        /// HoleValue is the only member IRawDataTable2 lacks. A caller holding an IRawDataTable2
        /// must cast to IRawDataTable3 to reach it, and that cast throws InvalidCastException if
        /// the object does not answer for this interface's GUID.
        /// </summary>
        [DispId(400)]
        double HoleValue { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(400)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(400)] [param: In()] set; }
    }
}
