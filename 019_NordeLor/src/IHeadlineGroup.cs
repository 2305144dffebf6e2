/*
 * Declares the managed view of a dual COM interface for a panel. The panel renders to a string and
 * holds a command, a cached data reader, row and column spans, a title and a subtitle headline,
 * two related-link buttons and a headline collection. The runtime's COM interop implements every
 * member. Early-bound calls go through the vtable, and late-bound clients reach the members
 * through IDispatch using the DispIds shown. Declaration order sets the vtable slot order, so
 * reordering, inserting or removing members would send calls to the wrong COM methods.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CalbeTroDatasource;
using CalbeTroPlatformUIInterfaces;

namespace NordeLor
{
    /// <summary>
    /// ComImport with a fixed Guid means this type is only obtained from COM objects. Casting such
    /// an object to IHeadlineGroup performs QueryInterface for this Guid, and the cast fails if the
    /// object does not expose that interface.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("C6860BCF-415B-4622-89B2-E5855835C51B")]
    public interface IHeadlineGroup : IPanel
    {
        /// <summary>
        /// Render comes back as a BSTR that interop converts to a managed string and frees; a null
        /// BSTR arrives as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1)]
        string Render();

        /// <summary>
        /// Command has get and set accessors plus a separate let_Command method, all on DispId 2.
        /// The set accessor is the by-reference put (propputref) and let_Command is the by-value
        /// put (propput). Both pass the command as an interface pointer.
        /// </summary>
        ISBDCommand Command
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(2)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// let_Command fills its own vtable slot right after the Command accessors, so it must keep
        /// this position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        [DispId(2)]
        void let_Command([In][MarshalAs(UnmanagedType.Interface)] ISBDCommand pVal);

        /// <summary>
        /// DataSource follows the same get, set and let_ pattern as Command, on DispId 3, with the
        /// CCachedDataReader passed as an interface pointer.
        /// </summary>
        CCachedDataReader DataSource
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(3)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void let_DataSource([In][MarshalAs(UnmanagedType.Interface)] CCachedDataReader pVal);

        /// <summary>
        /// DrillDown takes DataIndex by value and ControlArea by reference as a VARIANT, so
        /// whatever managed value is boxed in ControlArea is converted to a VARIANT for the call.
        /// The result also comes back as a VARIANT, as a boxed managed value or null.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DrillDown([In] int DataIndex, [In][MarshalAs(UnmanagedType.Struct)] ref object ControlArea);

        /// <summary>
        /// ColumnSpan and RowSpan are plain ints with only get and set, and no range is declared on
        /// them.
        /// </summary>
        [DispId(100)]
        int ColumnSpan
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(100)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(100)]
            [param: In]
            set;
        }

        [DispId(101)]
        int RowSpan
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(101)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(101)]
            [param: In]
            set;
        }

        /// <summary>
        /// Title and Subtitle each pair a by-reference set accessor with a by-value let_ method on
        /// the same DispId, 102 and 103, and pass a CHeadline interface pointer.
        /// </summary>
        CHeadline Title
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(102)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(102)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(102)]
        void let_Title([In][MarshalAs(UnmanagedType.Interface)] CHeadline pVal);

        CHeadline Subtitle
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(103)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(103)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        [DispId(103)]
        void let_Subtitle([In][MarshalAs(UnmanagedType.Interface)] CHeadline pVal);

        /// <summary>
        /// Visible reads and writes a PanelStyle value on DispId 104 and, like the spans, has no
        /// let_ method.
        /// </summary>
        [DispId(104)]
        PanelStyle Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(104)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(104)]
            [param: In]
            set;
        }

        /// <summary>
        /// RelatedLink1 and RelatedLink2 hold ISBDCommandButton interface pointers on DispIds 105
        /// and 106, each with a by-reference set and a by-value let_ put.
        /// </summary>
        ISBDCommandButton RelatedLink1
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(105)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(105)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [SpecialName]
        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_RelatedLink1([In][MarshalAs(UnmanagedType.Interface)] ISBDCommandButton pVal);

        ISBDCommandButton RelatedLink2
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(106)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(106)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(106)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_RelatedLink2([In][MarshalAs(UnmanagedType.Interface)] ISBDCommandButton pVal);

        /// <summary>
        /// Headlines has only a getter, so callers can read the CHeadlines collection but cannot
        /// replace it through this interface.
        /// </summary>
        [DispId(200)]
        CHeadlines Headlines
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(200)]
            get;
        }
    }
}
