/*
 * Declares a dual COM interface with Render, Command, DataSource and DrillDown on DispIds 1 to 4,
 * the same members and DispIds that open IHeadlineGroup. It inherits no other interface, so
 * declaration order here alone fixes its vtable slots after IDispatch's. A late-bound caller can
 * use the same DispIds on either interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CalbeTroDatasource;
using CalbeTroPlatformUIInterfaces;

namespace NordeLor
{
    /// <summary>
    /// A cast from a COM object to IPageItem succeeds only if that object answers QueryInterface
    /// for this Guid.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("6B3A2DA1-F257-4675-9318-AB56E9FEB3AA")]
    public interface IPageItem
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Render();

        /// <summary>
        /// Command and DataSource each have a by-reference set accessor plus a by-value let_ method
        /// on the same DispId, passing interface pointers.
        /// </summary>
        ISBDCommand Command
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.Interface)]
            [DispId(2)]
            [param: In]
            set;
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void let_Command([MarshalAs(UnmanagedType.Interface), In] ISBDCommand pVal);

        CCachedDataReader DataSource
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            get;
            [param: MarshalAs(UnmanagedType.Interface)]
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: In]
            set;
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void let_DataSource([In][MarshalAs(UnmanagedType.Interface)] CCachedDataReader pVal);

        /// <summary>
        /// DrillDown takes an int index and a VARIANT by reference and returns a VARIANT, with the
        /// same signature and DispId as in IHeadlineGroup.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DrillDown([In] int DataIndex, [MarshalAs(UnmanagedType.Struct), In] ref object ControlArea);
    }
}
