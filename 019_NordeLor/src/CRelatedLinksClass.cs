/*
 * Exposes a creatable native related-links object whose accessors and methods the runtime forwards
 * to COM. Name and hWnd are read-only. Application, Options and BackGndColor can be both read and
 * written, and the application can also be assigned through let_Application. Name is the default
 * member for late-bound callers, and _IRelatedLinksEvents is declared as its event source.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace NordeLor {
    [ComImport]
    [Guid("cd9640e8-8ef1-487e-8f04-16cb88aebc5b")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("NordeLor._IRelatedLinksEvents\0\0")]
    [DefaultMember("Name")]
    public class CRelatedLinksClass : CRelatedLinks, IRelatedLinks2
    {
        /// <summary>
        /// This public let_Application and the explicit IRelatedLinks.let_Application below both
        /// assign the application. The let_ form is the by-value property put, kept beside the
        /// Application setter.
        /// </summary>
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        extern string IRelatedLinks.Name { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The window handle comes back as an IntPtr tagged with the wireHWND alias and has no
        /// setter.
        /// </summary>
        [ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        extern IntPtr IRelatedLinks.hWnd {[MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")] get; }

        extern ISBDApplication IRelatedLinks.Application {[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IRelatedLinks.let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        extern ISBDOptions IRelatedLinks.Options {[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// BackGndColor is passed as a raw uint with no conversion on the .NET side.
        /// </summary>
        extern uint IRelatedLinks.BackGndColor {[MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
    }
}
