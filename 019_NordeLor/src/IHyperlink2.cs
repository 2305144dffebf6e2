/*
 * Declares a second dual COM interface over IHyperlink, under its own Guid, that redeclares only
 * the by-value let_Application put on DispId 101.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CalbeTroPlatformInterfaces;

namespace NordeLor
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Name")]
    [Guid("C7D2F1FF-4498-4BB8-9780-8B609A08F37B")]
    public interface IHyperlink2 : IHyperlink
    {
        [DispId(101)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);
    }
}
