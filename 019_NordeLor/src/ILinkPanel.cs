/*
 * Declares a dual COM interface extending ISBDControl, with Name as its default member. It adds
 * the by-value let_Application put on DispId 101 and LoadImageA, which passes HInstance as an
 * IntPtr and Resource as an int.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CalbeTroPlatformInterfaces;

namespace NordeLor
{
    [ComImport]
    [DefaultMember("Name")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("3FBD05DA-14D2-4921-880E-B33232FBE74A")]
    public interface ILinkPanel : ISBDControl
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        [DispId(101)]
        void let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void LoadImageA([In] IntPtr HInstance, [In] int Resource);
    }
}
