/*
 * Declares the COM interface of a headline object reached through a runtime callable wrapper. It
 * exposes a string-returning Render, write-only let_ entries for a command and a data reader, and
 * DrillDown, with DispIds 1 to 4.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NordeLor {
    [Guid("628f5c82-c1ac-4a00-9b2f-1fa877e3908c")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IHeadline : IPageItem {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Render();
        /// <summary>
        /// Only the let_ assignment entries appear here for DispIds 2 and 3, so no getter is
        /// declared on this interface.
        /// </summary>
        [DispId(2)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_Command([MarshalAs(UnmanagedType.Interface), In] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        [DispId(3)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_DataSource([MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.CCachedDataReader pVal);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DrillDown([In] int DataIndex, [MarshalAs(UnmanagedType.Struct), In] ref object ControlArea);
    }
}
