/*
 * Declares a dual COM interface extending ISBDOption, with Name as its default member. It adds
 * InvokeCommand, which passes an ISBDAttributes interface pointer and returns a VARIANT that
 * arrives as a boxed managed value or null.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace NordeLor
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Name")]
    [Guid("A38BE7BE-01F5-4182-9A7B-721215AD003A")]
    public interface IItem : ISBDOption
    {
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object InvokeCommand([MarshalAs(UnmanagedType.Interface), In] ISBDAttributes Attributes);
    }
}
