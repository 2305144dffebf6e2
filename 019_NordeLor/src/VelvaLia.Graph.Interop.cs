/*
 * Declares the dual COM interface through which managed code drives a chart panel implemented
 * outside the runtime. Every member is InternalCall with no body, so each call goes through the
 * runtime callable wrapper to the COM object, either early-bound via its vtable or late-bound via
 * IDispatch with the listed dispatch ids. Ids 1 to 4 cover rendering, command binding, the data
 * source and drill-down. Ids 100 to 106 cover panel layout, captions and links, and ids 200 to 208
 * cover chart fields, axes, style and series. Data crosses the boundary only in COM forms: BSTR,
 * VARIANT, VARIANT_BOOL, SAFEARRAY and interface pointers.
 */
namespace NordeLor {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// For a ComImport interface, the declaration order of members, including each property's get
    /// and set accessors, fixes their vtable slots. Inserting, removing or reordering a member
    /// shifts later slots and breaks early-bound calls. The GUID is the interface id used when the
    /// wrapper queries the object, so it must match the one the COM object answers to. FDual allows
    /// both vtable and IDispatch access, and FNonExtensible marks the dispatch member set as fixed.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.GuidAttribute("C096054C-FC3B-4235-BFB9-C5ED66C2489C")]
    public interface IGraph : NordeLor.IPanel {
        
        /// <summary>
        /// The returned BSTR is copied into a managed string, and the marshaler then frees the
        /// native string, so the caller owns only the managed copy. A null BSTR comes back as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Render();
        
        /// <summary>
        /// The getter wraps the returned interface pointer in a runtime callable wrapper. The
        /// setter passes the wrapper's underlying pointer, and a null value passes a null interface
        /// pointer.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Shares dispatch id 2 with Command, so late-bound callers reach one dispatch member
        /// whichever assignment form they use. Early-bound callers reach this method through its
        /// own vtable slot after the Command accessors. SpecialName keeps it from reading as an
        /// ordinary method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Command([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        
        /// <summary>
        /// Holds a reader object as an interface pointer under dispatch id 3. Reading it back
        /// returns a wrapper around whatever pointer the COM object hands out.
        /// </summary>
        CalbeTroDatasource.CCachedDataReader DataSource {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// The second assignment path for DataSource, on the same dispatch id 3. Its vtable slot
        /// sits directly after the DataSource accessors, so its position must not change.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_DataSource([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        
        /// <summary>
        /// DataIndex crosses as a plain 32-bit integer. ControlArea and the result both travel as
        /// VARIANTs; for example, a boxed int becomes a VT_I4 variant, and a returned VT_EMPTY or
        /// VT_BSTR becomes null or a string. ControlArea is by reference but carries only the In
        /// attribute, so its marshaling is declared in one direction.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object DrillDown([System.Runtime.InteropServices.In()] int DataIndex, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);
        
        /// <summary>
        /// No MarshalAs is needed for int, which crosses as a 4-byte integer. The property and both
        /// accessors all carry id 100, so reflection over the property and late-bound calls agree
        /// on the member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        int ColumnSpan {
            [System.Runtime.InteropServices.DispIdAttribute(100)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(100)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Uses the same layout as ColumnSpan under dispatch id 101: one 32-bit integer read and
        /// written directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        int RowSpan {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Title passes a headline object as an interface pointer under dispatch id 102. Assigning
        /// null sends a null pointer rather than an empty headline.
        /// </summary>
        CHeadline Title {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// The value-assignment twin of Title, sharing dispatch id 102. Keep it immediately after
        /// the Title accessors to preserve the vtable layout.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Title([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);
        
        /// <summary>
        /// Mirrors Title under dispatch id 103 with the same interface-pointer marshaling in both
        /// directions.
        /// </summary>
        CHeadline Subtitle {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Shares dispatch id 103 with Subtitle. This is the second route to the same COM member,
        /// so both must keep that id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_Subtitle([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);
        
        /// <summary>
        /// The value crosses as the enum's underlying integer. Changing a PanelStyle member's
        /// numeric value changes what the COM object receives, even if the member name stays the
        /// same.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        NordeLor.PanelStyle Visible {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// A command-button interface under dispatch id 105. The getter returns a wrapper, and the
        /// setter passes the wrapped pointer or null.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Paired with RelatedLink1 on dispatch id 105. Its separate vtable slot follows that
        /// property's two accessors.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_RelatedLink1([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        
        /// <summary>
        /// Identical in shape to RelatedLink1 but on dispatch id 106, so the two links are distinct
        /// members despite sharing a type.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 {
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Paired with RelatedLink2 on dispatch id 106. It is the last let-style member, and the
        /// chart-specific ids start after it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        void let_RelatedLink2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        
        /// <summary>
        /// Both directions use BSTR. A managed null is sent as a null BSTR and an empty string as a
        /// zero-length BSTR, and the COM side may treat these two differently.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        string SeriesNameField {
            [System.Runtime.InteropServices.DispIdAttribute(200)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(200)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Marshals the same way as SeriesNameField under dispatch id 201: a BSTR copied on each
        /// read and each write.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        string HintField {
            [System.Runtime.InteropServices.DispIdAttribute(201)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(201)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// A caption string under dispatch id 202, sent as a BSTR on set and copied into a new
        /// managed string on each get.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(202)]
        string XAxisTitle {
            [System.Runtime.InteropServices.DispIdAttribute(202)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(202)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Same BSTR handling as XAxisTitle, under its own dispatch id 203.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(203)]
        string YAxisTitle {
            [System.Runtime.InteropServices.DispIdAttribute(203)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(203)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Without MarshalAs, bool crosses a COM interface as VARIANT_BOOL. True is sent as -1 and
        /// false as 0, and any nonzero value read back becomes true.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(204)]
        bool Show3D {
            [System.Runtime.InteropServices.DispIdAttribute(204)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(204)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// The GraphStyle value crosses as its underlying integer under dispatch id 205, so the
        /// enum's numeric values must line up with what the COM object expects.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(205)]
        NordeLor.GraphStyle Style {
            [System.Runtime.InteropServices.DispIdAttribute(205)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(205)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Uses the same VARIANT_BOOL marshaling as Show3D, under dispatch id 206.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(206)]
        bool ShowLegend {
            [System.Runtime.InteropServices.DispIdAttribute(206)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(206)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// A method rather than a property, so each call is its own invocation carrying a BSTR name
        /// and an interface pointer to the reader. The shown declaration defines no getter for
        /// reading series back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(207)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddSeries([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data);
        
        /// <summary>
        /// With no MarshalAs, the array crosses as a one-dimensional SAFEARRAY of BSTRs; for
        /// example, {"Q1","Q2"} becomes a two-element SAFEARRAY. The getter builds a new managed
        /// array from the returned SAFEARRAY, so editing that array's elements changes nothing on
        /// the COM side. Assign a whole array through the setter instead.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(208)]
        string[] CategoryLabels {
            [System.Runtime.InteropServices.DispIdAttribute(208)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(208)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
    }
}
