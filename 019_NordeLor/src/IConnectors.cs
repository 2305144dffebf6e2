/*
 * Declares an indexed COM collection of IConnector objects with an Add method, callable through
 * its vtable or by dispatch ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NordeLor {
    [ComImport]
    [Guid("55e6c5c4-73cb-4f20-9ee6-ff520e558516")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IConnectors
    {
        /// <summary>
        /// get_Item, let_Item and set_Item all use dispatch ID 1, so late-bound callers see a
        /// single indexed Item. Because the interface is imported, the three must also keep this
        /// order for the vtable.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConnector get_Item([In] int Index);

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_Item([In] int Index, [In][MarshalAs(UnmanagedType.Interface)] IConnector pVal);

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Item([In] int Index, [In][MarshalAs(UnmanagedType.Interface)] IConnector pVal);

        /// <summary>
        /// Add appends a connector supplied as a COM interface pointer under dispatch ID 3.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In][MarshalAs(UnmanagedType.Interface)] IConnector Connector);
    }
}
