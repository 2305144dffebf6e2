/*
 * Declares managed wrappers for three COM classes, each bound by its Guid, so that creating one
 * with new makes the runtime instantiate the registered COM object. None of the methods has a
 * body: each is extern and marked as a runtime internal call, so the runtime forwards the call
 * through COM to the object and marshals its arguments as the attributes describe.
 * ClassInterfaceType.None means no class interface is generated, so callers reach the members
 * through the interfaces each class lists.
 */
namespace NordeLor
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing.Design;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.Versioning;
    using System.Security;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using CalbeTroPlatformInterfaces;
    using CalbeTroPlatformUIInterfaces;

    [ComImport, Guid("B0979F54-24B9-453A-A24D-F5CF41AF13DF"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class CItemsClass : IItems, CItems
    {
        /// <summary>
        /// Before and Index are marshalled as VARIANTs, so callers pass any value boxed in an
        /// object; Before is optional and may be left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ISBDOption Add([In, MarshalAs(UnmanagedType.Interface)] ISBDCommand Command, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object Before);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        public virtual extern void Remove([MarshalAs(UnmanagedType.Struct)] ref object Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
        public virtual extern void Clear();
        /// <summary>
        /// Returns the found option and also hands back an ISBDOptions object through Options.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ISBDOption Find([In, MarshalAs(UnmanagedType.Struct)] ref object Index, [MarshalAs(UnmanagedType.Interface)] out ISBDOptions Options);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(6)]
        public virtual extern void AddEx([In, MarshalAs(UnmanagedType.Interface)] ISBDOption Option, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object Before);
    }

    /// <summary>
    /// Events come through the _ILinkPanelEvents source interface, which managed code subscribes to
    /// via _ILinkPanelEvents_Event, and DefaultMember makes Name the default member.
    /// </summary>
    [ComImport, Guid("FEA116C1-0656-4D23-8D9B-A5296267228D"), TypeLibType(TypeLibTypeFlags.FCanCreate), DefaultMember("Name"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("NordeLor._ILinkPanelEvents\0\0")]
    public class CLinkPanelClass : ILinkPanel, CLinkPanel, _ILinkPanelEvents_Event
    {
        /// <summary>
        /// SpecialName with the let_ prefix marks a COM property put that takes the application by
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x65), SpecialName]
        public virtual extern void let_Application([In, MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x69)]
        public virtual extern void LoadImageA([In] IntPtr HInstance, [In] int Resource);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("89EDFED3-0C87-4263-AE59-1F0EC2C56728"), ClassInterface(ClassInterfaceType.None)]
    public class CPanelsClass : IPanels, CPanels
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Add([In, MarshalAs(UnmanagedType.Interface)] IPanel Panel);
    }
}
