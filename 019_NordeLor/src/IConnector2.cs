using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NordeLor {
    [ComImport]
    [Guid("373a58df-2c6a-43a6-bd41-5cbcc3f848d2")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IConnector2 : IConnector
    {
        /// <summary>
        /// For an imported COM interface, base members that are not redeclared are not in this
        /// interface's vtable, so Target is redeclared to keep let_Target in its slot after the
        /// Target accessors. Reach the locations through IConnector.
        /// </summary>
        new CItem Target {
            [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get;
            [DispId(1)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set;
        }

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void let_Target([In][MarshalAs(UnmanagedType.Interface)] CItem pVal);
    }
}
