/*
 * Describes a connector between diagram items as a dual COM interface, so it can be called through
 * its vtable or by dispatch ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NordeLor {
    [ComImport]
    [Guid("d3ec996a-9a60-4168-9335-51d8376b49b6")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IConnector
    {
        /// <summary>
        /// In a ComImport interface the declaration order sets the vtable slots. Target's get and
        /// set, then let_Target, then the location and Path accessors must keep this order, or
        /// calls land on the wrong native method.
        /// </summary>
        CItem Target {
            [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get;
            [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set;
        }

        /// <summary>
        /// let_Target shares dispatch ID 1 with Target, giving a by-value put beside the set
        /// accessor.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void let_Target([In] [MarshalAs(UnmanagedType.Interface)] CItem pVal);

        [DispId(2)]
        ConnectorLocation FromLocation {
            [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] get;
            [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set;
        }

        [DispId(3)]
        ConnectorLocation ToLocation {
            [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall)] get;
            [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set;
        }

        [DispId(4)]
        ConnectorPath Path {
            [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] get;
            [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set;
        }
    }
}
