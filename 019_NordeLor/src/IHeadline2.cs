/*
 * Extends IHeadline with readable Command and DataSource properties and adds string FormatString
 * and CssClass properties. It restates Render, the let_ entries and DrillDown with the same
 * DispIds 1 to 4, so late-bound calls by number reach the same members. Its vtable follows its own
 * declaration order, with getters and setters placed between those entries, so that order must
 * stay as written.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NordeLor
{
    [ComImport]
    [Guid("0973f65f-4349-4559-8df4-3e34d8bc1b8a")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IHeadline2 : IHeadline
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Render();

        /// <summary>
        /// The getter and setter share DispId 2 with let_Command. The setter performs the
        /// by-reference assignment, and let_Command the plain one.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            [DispId(2)]
            set;
        }

        [SpecialName]
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_Command([In][MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);

        /// <summary>
        /// Follows the Command pattern on DispId 3, passing the reader as an interface pointer in
        /// both directions.
        /// </summary>
        CalbeTroDatasource.CCachedDataReader DataSource
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [param: In]
            [DispId(3)]
            set;
        }

        [SpecialName]
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_DataSource([In][MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);

        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        object DrillDown([In] int DataIndex, [MarshalAs(UnmanagedType.Struct), In] ref object ControlArea);

        /// <summary>
        /// Both accessors use DispId 100 and move the text as BSTRs; a null managed string becomes
        /// a null BSTR.
        /// </summary>
        [DispId(100)]
        string FormatString
        {
            [DispId(100)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            [DispId(100)]
            set;
        }

        /// <summary>
        /// Follows the same BSTR pattern on DispId 101.
        /// </summary>
        [DispId(101)]
        string CssClass
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(101)]
            set;
        }
    }
}
