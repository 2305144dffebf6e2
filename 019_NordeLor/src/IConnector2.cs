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
        /// interface's vtable. Reach Target and the locations through IConnector.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void let_Target([In][MarshalAs(UnmanagedType.Interface)] CItem pVal);
    }
}
