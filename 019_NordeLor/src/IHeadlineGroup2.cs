/*
 * Declares a second dual COM interface that extends IHeadlineGroup. It redeclares Render,
 * DrillDown and the by-value let_ puts for command, data source, title, subtitle and both related
 * links, keeping the base DispIds. Calls made through an IHeadlineGroup2 reference bind to these
 * declarations in this order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CalbeTroDatasource;
using CalbeTroPlatformUIInterfaces;

namespace NordeLor
{
    /// <summary>
    /// The Guid differs from IHeadlineGroup's, so a cast to IHeadlineGroup2 succeeds only if the
    /// COM object answers QueryInterface for this identifier.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("40816C94-67AE-4F07-815A-C280E35CF967")]
    public interface IHeadlineGroup2 : IHeadlineGroup
    {
        /// <summary>
        /// These members hide the base members of the same name in C#. Because the DispIds match,
        /// late-bound calls still reach the same COM members.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Render();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        [SpecialName]
        void let_Command([In][MarshalAs(UnmanagedType.Interface)] ISBDCommand pVal);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        void let_DataSource([In][MarshalAs(UnmanagedType.Interface)] CCachedDataReader pVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(4)]
        object DrillDown([In] int DataIndex, [In][MarshalAs(UnmanagedType.Struct)] ref object ControlArea);

        [DispId(102)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_Title([MarshalAs(UnmanagedType.Interface), In] CHeadline pVal);

        [DispId(103)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_Subtitle([In][MarshalAs(UnmanagedType.Interface)] CHeadline pVal);

        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        void let_RelatedLink1([In][MarshalAs(UnmanagedType.Interface)] ISBDCommandButton pVal);

        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(106)]
        void let_RelatedLink2([In][MarshalAs(UnmanagedType.Interface)] ISBDCommandButton pVal);
    }
}
