/*
 * Declares a dual COM interface for a control that extends ISBDControl with a read-only name and
 * window handle, an application reference and a command string. Every member is a
 * runtime-implemented interop call, and declaration order fixes the vtable slots.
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
    [Guid("F4DE34F1-DE9E-483D-9830-A9FED4A329C8")]
    [DefaultMember("Name")]
    public interface IHyperlink : ISBDControl
    {
        /// <summary>
        /// Name sits on DispId 0, the IDispatch default value, and DefaultMember also makes it the
        /// default member for managed late binding.
        /// </summary>
        [DispId(0)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// hWnd is get-only and returns a raw IntPtr handle, aliased to wireHWND in the type
        /// library.
        /// </summary>
        [DispId(1)]
        [ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        IntPtr hWnd
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1)]
            [return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
            get;
        }

        /// <summary>
        /// Application has a by-reference set accessor and a by-value let_Application put, both on
        /// DispId 101.
        /// </summary>
        ISBDApplication Application
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(101)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(101)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        void let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        /// <summary>
        /// Here Command is a string marshaled as a BSTR, not an interface pointer as on the panels.
        /// Because a string has no by-reference put, it has only get and set and no let_ method.
        /// </summary>
        [DispId(102)]
        string Command
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(102)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(102)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }
    }
}
