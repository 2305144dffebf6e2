/*
 * Gives .NET code a typed handle on a COM object that implements a dual interface extending
 * IGraph2. Its members cover rendering to a string, drill-down, layout spans, headings, related
 * links, series and axis settings, and display flags. Every member is an InternalCall stub, so the
 * runtime's COM interop layer routes each call to the object and marshals the arguments: strings
 * as BSTR, interface-typed values as COM interface pointers, object values as VARIANT and arrays
 * as SAFEARRAY. Late-bound callers reach the same members through IDispatch by their DispId
 * numbers, which fall in the bands 1–4, 100–106, 200–208, 300–301 and 400. The declaration holds
 * no state of its own.
 */
namespace NordeLor {
    /// <summary>
    /// ComImport together with the Guid makes a cast of a COM object to IGraph3 call QueryInterface
    /// for this IID, so the GUID must match the one the COM object answers to or the cast throws
    /// InvalidCastException. The FDual and FDispatchable flags record that the interface supports
    /// both vtable calls and IDispatch. With no InterfaceType attribute the runtime treats the
    /// interface as dual, so the vtable slots for the members below follow the IUnknown and
    /// IDispatch methods in declaration order. Reordering, inserting or removing members shifts
    /// every later slot and makes early-bound calls land on the wrong method.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("809F585F-8893-4F12-B179-C8370FF1A7AB")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IGraph3 : NordeLor.IGraph2 {
        /// <summary>
        /// InternalCall tells the runtime there is no managed body, so the COM interop layer
        /// performs the call. Because PreserveSig is not set, the native method returns an HRESULT
        /// with the string as its out value, and a failure HRESULT surfaces here as an exception.
        /// The marshaler converts the returned BSTR to a managed string and frees the native
        /// buffer, so callers handle only the managed string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Render();
        /// <summary>
        /// The get and set accessors of Command share DispId 2, as the accessors of a COM property
        /// do. The value crosses as a COM interface pointer, so assigning null hands the
        /// implementation a null pointer.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(2)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(2)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] set; }
        /// <summary>
        /// let_Command also uses DispId 2 and is flagged SpecialName, so it is a second assignment
        /// accessor for the Command property rather than a separate operation. COM distinguishes
        /// by-value (let) from by-reference (set) property assignment, and this entry carries the
        /// by-value form. C# callers normally go through the property setter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(2)]
        void let_Command([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        /// <summary>
        /// DataSource follows the same pattern as Command: a property at DispId 3 plus the
        /// let_DataSource by-value form below, both carrying the reader as an interface pointer.
        /// </summary>
        CalbeTroDatasource.CCachedDataReader DataSource { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(3)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(3)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] set; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(3)]
        void let_DataSource([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        /// <summary>
        /// DrillDown sends a 32-bit index and a VARIANT by reference, and its result returns as a
        /// VARIANT converted to a managed object. The object's runtime type therefore depends on
        /// what the implementation stores: a BSTR becomes a string and VT_EMPTY becomes null.
        /// Because ControlArea is ref, the caller must pass an assignable variable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object DrillDown([System.Runtime.InteropServices.In] int DataIndex, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);
        /// <summary>
        /// The DispId on the property declaration repeats the one on each accessor, and both must
        /// stay at 100 for late-bound callers. ColumnSpan and RowSpan are plain 32-bit values, so
        /// unlike the interface-typed properties they have no let_ counterpart.
        /// </summary>
        [System.Runtime.InteropServices.DispId(100)]
        int ColumnSpan { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(100)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(100)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(101)]
        int RowSpan { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(101)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(101)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// Title and Subtitle carry CHeadline objects as interface pointers. Like Command, each
        /// pairs its property setter with a let_ accessor at the same DispId, 102 and 103
        /// respectively.
        /// </summary>
        NordeLor.CHeadline Title { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(102)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(102)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] set; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(102)]
        void let_Title([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NordeLor.CHeadline pVal);
        NordeLor.CHeadline Subtitle { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(103)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(103)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] set; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(103)]
        void let_Subtitle([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] NordeLor.CHeadline pVal);
        /// <summary>
        /// Visible is typed as PanelStyle rather than bool, so it takes whatever values that type
        /// defines, not a simple on/off flag.
        /// </summary>
        [System.Runtime.InteropServices.DispId(104)]
        NordeLor.PanelStyle Visible { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(104)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(104)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// RelatedLink1 and RelatedLink2, at DispIds 105 and 106, each hold a command button
        /// interface pointer and each has its own let_ accessor alongside the property setter.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(105)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(105)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] set; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(105)]
        void let_RelatedLink1([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(106)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(106)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] set; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(106)]
        void let_RelatedLink2([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        /// <summary>
        /// The four string properties at DispIds 200–203 marshal as BSTR in both directions.
        /// Assigning null passes a null BSTR, which by COM convention stands for an empty string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(200)]
        string SeriesNameField { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(200)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(200)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
        [System.Runtime.InteropServices.DispId(201)]
        string HintField { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(201)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(201)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
        [System.Runtime.InteropServices.DispId(202)]
        string XAxisTitle { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(202)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(202)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
        [System.Runtime.InteropServices.DispId(203)]
        string YAxisTitle { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(203)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(203)] [param: System.Runtime.InteropServices.In] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
        /// <summary>
        /// The bool properties Show3D, ShowLegend, ShowValueHint and ShowPointValueHintsAndXLabels
        /// marshal by default as VARIANT_BOOL, where true is -1 and false is 0. The marshaler
        /// performs that conversion in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(204)]
        bool Show3D { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(204)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(204)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(205)]
        NordeLor.GraphStyle Style { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(205)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(205)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(206)]
        bool ShowLegend { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(206)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(206)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// AddSeries is a method rather than a property, so each call is a separate request to the
        /// object, with the name sent as a BSTR and the reader as an interface pointer. The
        /// interface itself puts no limit on how often it is called and no check on duplicate
        /// names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        void AddSeries([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data);
        /// <summary>
        /// With no MarshalAs attribute, arrays on a COM interface marshal as SAFEARRAY by default,
        /// so CategoryLabels crosses as a one-dimensional SAFEARRAY of BSTR elements.
        /// </summary>
        [System.Runtime.InteropServices.DispId(208)]
        string[] CategoryLabels { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(208)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(208)] [param: System.Runtime.InteropServices.In] set; }
        [System.Runtime.InteropServices.DispId(300)]
        bool ShowValueHint { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(300)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(300)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// SeriesColors marshals as a SAFEARRAY of 32-bit integers. The declaration does not fix
        /// how each int encodes a color or how entries line up with the added series.
        /// </summary>
        [System.Runtime.InteropServices.DispId(301)]
        int[] SeriesColors { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(301)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(301)] [param: System.Runtime.InteropServices.In] set; }
        /// <summary>
        /// DispId 400 is the only entry in its band. As with every DispId here, late-bound clients
        /// that call it by this number stop working if it changes.
        /// </summary>
        [System.Runtime.InteropServices.DispId(400)]
        bool ShowPointValueHintsAndXLabels { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(400)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(400)] [param: System.Runtime.InteropServices.In] set; }
    }
}
