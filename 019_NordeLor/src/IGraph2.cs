/*
 * Declares a COM-imported dual interface that extends IGraph, so managed code can reach an
 * unmanaged graph object either through its vtable or late-bound through IDispatch by the DispId
 * on each member. The runtime supplies every body: each member is an InternalCall forwarded to the
 * COM object, with strings as BSTR, objects as VARIANT, interface pointers and arrays marshalled
 * across. A failing HRESULT from any call surfaces as an exception, since no member uses
 * PreserveSig. Declaration order is the vtable order, so members must keep this sequence: IGraph's
 * members come first, then the added groups numbered from 100, 200 and 300.
 */
namespace NordeLor {

    using CalbeTroDatasource;
    using CalbeTroPlatformUIInterfaces;

    /// <summary>
    /// Provides access to methods and properties used to configure graphs.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("55579D13-2A63-4F5B-A04E-05E5B4AC10F6")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IGraph2 : IGraph {
        /// <summary>
        /// Redeclared with new because a ComImport interface does not take its base's vtable slots
        /// from the inheritance clause; repeating IGraph's members first, in the base order, keeps
        /// the slot numbers aligned with the COM object. Render returns a BSTR that the runtime
        /// converts into a managed string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string Render();

        /// <summary>
        /// Command shares DispId 2 with let_Command below, yet the getter, the setter and
        /// let_Command each occupy their own vtable slot in that order.
        /// </summary>
        new ISBDCommand Command {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get;
        // The [In] attribute marshals the interface pointer only toward the COM object; nothing is
        // copied back to the caller after the set.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [param: System.Runtime.InteropServices.In]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set;
        }

        /// <summary>
        /// SpecialName marks let_Command as the property's second put form rather than an ordinary
        /// method. It holds its own slot after the setter, so it must not be moved or removed even
        /// if managed callers only ever use the property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(2)]
        new void let_Command([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISBDCommand pVal);

        /// <summary>
        /// DataSource follows the same three-slot pattern as Command, with DispId 3 on the getter,
        /// the setter and let_DataSource; the CCachedDataReader is passed as an interface pointer.
        /// </summary>
        new CCachedDataReader DataSource {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [param: System.Runtime.InteropServices.In]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set;
        }

        /// <summary>
        /// Separate vtable entry for the second put form of DataSource; removing it would shift
        /// every later slot, including DrillDown and all added members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(3)]
        new void let_DataSource([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCachedDataReader pVal);

        /// <summary>
        /// ControlArea is a VARIANT passed by reference, so whatever the COM object writes into it
        /// is converted back into the caller's variable after the call. The result is also a
        /// VARIANT unmarshalled to object, so callers must test its runtime type; an empty VARIANT
        /// arrives as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        new object DrillDown([System.Runtime.InteropServices.In] int DataIndex, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);

        /// <summary>
        /// First of the added members: DispIds 100 to 106 form one group. The value is kept
        /// identical on the property and on both accessors. ColumnSpan crosses as a 32-bit integer
        /// with no range check on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispId(100)]
        int ColumnSpan {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(100)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(100)]
        [param: System.Runtime.InteropServices.In]
        set;
        }

        /// <summary>
        /// Same pattern as ColumnSpan, using DispId 101; no getter-to-setter relation between the
        /// two spans is enforced here.
        /// </summary>
        [System.Runtime.InteropServices.DispId(101)]
        int RowSpan {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(101)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(101)]
        [param: System.Runtime.InteropServices.In]
        set;
        }

        /// <summary>
        /// Unlike the span properties, Title carries no property-level DispId; 102 appears only on
        /// its accessors and on let_Title. CHeadline crosses as an interface pointer, so the
        /// managed side holds a reference to a COM object.
        /// </summary>
        CHeadline Title {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(102)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(102)]
        [param: System.Runtime.InteropServices.In]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set;
        }

        /// <summary>
        /// Second put form for Title, sharing DispId 102; it sits directly after the Title setter
        /// in the vtable and must stay there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(102)]
        void let_Title([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);

        /// <summary>
        /// Subtitle repeats the Title layout with DispId 103, including its own let_Subtitle slot
        /// that follows.
        /// </summary>
        CHeadline Subtitle {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(103)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(103)]
        [param: System.Runtime.InteropServices.In]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set;
        }

        /// <summary>
        /// Separate slot for the second put form of Subtitle; keep it between the Subtitle
        /// accessors and Visible.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(103)]
        void let_Subtitle([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);

        /// <summary>
        /// Visible is typed as PanelStyle, an enum, not a bool. It is marshalled as its underlying
        /// integer, so a value outside the enum's named members still passes through unchecked.
        /// </summary>
        [System.Runtime.InteropServices.DispId(104)]
        PanelStyle Visible {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(104)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(104)]
        [param: System.Runtime.InteropServices.In]
        set;
        }

        /// <summary>
        /// RelatedLink1 and RelatedLink2 each take three slots: getter, setter and a let_ method,
        /// all on one DispId, 105 and 106 respectively.
        /// </summary>
        ISBDCommandButton RelatedLink1 {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(105)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(105)]
        [param: System.Runtime.InteropServices.In]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set;
        }

        /// <summary>
        /// Second put form for RelatedLink1, passing the ISBDCommandButton as an interface pointer
        /// in one direction only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(105)]
        void let_RelatedLink1([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISBDCommandButton pVal);

        /// <summary>
        /// Same layout as RelatedLink1 with DispId 106; the two links are independent properties
        /// with nothing here tying one to the other.
        /// </summary>
        ISBDCommandButton RelatedLink2 {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(106)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(106)]
        [param: System.Runtime.InteropServices.In]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set;
        }

        /// <summary>
        /// Last member of the 100 group; the next declarations start the 200 group.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.DispId(106)]
        void let_RelatedLink2([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISBDCommandButton pVal);

        /// <summary>
        /// DispIds 200 to 208 form the next group. SeriesNameField has no let_ method because it is
        /// a string, not an interface; a null managed string crosses as a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(200)]
        string SeriesNameField {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(200)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(200)]
        [param: System.Runtime.InteropServices.In]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set;
        }

        /// <summary>
        /// HintField uses the same BSTR marshalling as SeriesNameField, with DispId 201.
        /// </summary>
        [System.Runtime.InteropServices.DispId(201)]
        string HintField {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(201)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(201)]
        [param: System.Runtime.InteropServices.In]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set;
        }

        /// <summary>
        /// XAxisTitle and YAxisTitle are plain BSTR properties, DispIds 202 and 203, each with a
        /// getter and setter slot.
        /// </summary>
        [System.Runtime.InteropServices.DispId(202)]
        string XAxisTitle {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(202)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(202)]
        [param: System.Runtime.InteropServices.In]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set;
        }

        /// <summary>
        /// Declared after XAxisTitle; swapping the two would swap their vtable slots while their
        /// DispIds stayed put, so early-bound and late-bound calls would disagree.
        /// </summary>
        [System.Runtime.InteropServices.DispId(203)]
        string YAxisTitle {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(203)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(203)]
        [param: System.Runtime.InteropServices.In]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set;
        }

        /// <summary>
        /// A bool on a COM interface marshals as VARIANT_BOOL by default, so the COM side receives
        /// -1 for true and 0 for false.
        /// </summary>
        [System.Runtime.InteropServices.DispId(204)]
        bool Show3D {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(204)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(204)]
        [param: System.Runtime.InteropServices.In]
        set;
        }

        /// <summary>
        /// GraphStyle is an enum marshalled as its underlying integer, so the setter forwards any
        /// value, named or not.
        /// </summary>
        [System.Runtime.InteropServices.DispId(205)]
        GraphStyle Style {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(205)]
        [param: System.Runtime.InteropServices.In]
        set;
        }

        /// <summary>
        /// ShowLegend marshals as VARIANT_BOOL in the same way as Show3D.
        /// </summary>
        [System.Runtime.InteropServices.DispId(206)]
        bool ShowLegend {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(206)]
        [param: System.Runtime.InteropServices.In]
        set;
        }

        /// <summary>
        /// AddSeries returns nothing, so the only failure signal is an HRESULT, which the runtime
        /// raises as an exception. Both arguments are [In]: the name as a BSTR and the reader as an
        /// interface pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(207)]
        void AddSeries([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CCachedDataReader Data);

        /// <summary>
        /// An array on a COM interface with no MarshalAs defaults to a SAFEARRAY, so CategoryLabels
        /// crosses as a SAFEARRAY of BSTR, and each get or set marshals the whole array.
        /// </summary>
        [System.Runtime.InteropServices.DispId(208)]
        string[] CategoryLabels {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(208)]
        [param: System.Runtime.InteropServices.In]
        set;
        }

        /// <summary>
        /// DispIds 300 and 301 form the last group; ShowValueHint marshals as VARIANT_BOOL like the
        /// other bool properties.
        /// </summary>
        [System.Runtime.InteropServices.DispId(300)]
        bool ShowValueHint {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(300)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(300)]
        [param: System.Runtime.InteropServices.In]
        set;
        }

        /// <summary>
        /// SeriesColors crosses as a SAFEARRAY of 32-bit integers. It is the final vtable slot
        /// pair, so any new member must be appended after it to keep the slots above unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(301)]
        int[] SeriesColors {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(301)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(301)]
        [param: System.Runtime.InteropServices.In]
        set;
        }
    }
}
