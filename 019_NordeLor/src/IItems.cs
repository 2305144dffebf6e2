/*
 * Declares a dual COM interface extending ISBDOptions with add, remove, clear and find members.
 * Index and Before travel as VARIANTs, so any boxed managed value is converted to a VARIANT for
 * the call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CalbeTroPlatformUIInterfaces;

namespace NordeLor
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("E7102B92-93FF-400E-8ECE-FAAAAB0BF8AC")]
    public interface IItems : ISBDOptions
    {
        /// <summary>
        /// Add takes a command and returns an ISBDOption, whereas AddEx on DispId 6 takes an
        /// existing option and returns nothing. Before is marked Optional in both, so C# callers of
        /// this COM interface may leave it out.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ISBDOption Add([In][MarshalAs(UnmanagedType.Interface)] ISBDCommand Command, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Before);

        /// <summary>
        /// Remove's Index is a ref VARIANT without In, so it is marshaled in both directions and
        /// may come back changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        void Remove([MarshalAs(UnmanagedType.Struct)] ref object Index);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Clear();

        /// <summary>
        /// Find returns an ISBDOption and also hands back an ISBDOptions through the out parameter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ISBDOption Find([MarshalAs(UnmanagedType.Struct), In] ref object Index, [MarshalAs(UnmanagedType.Interface), Out] out ISBDOptions Options);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        void AddEx([MarshalAs(UnmanagedType.Interface), In] ISBDOption Option, [In][MarshalAs(UnmanagedType.Struct), Optional] ref object Before);
    }
}
