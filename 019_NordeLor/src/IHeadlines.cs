/*
 * Declares a dual COM interface whose one runtime-implemented member adds a CHeadline, passed as
 * an interface pointer, dispatched on DispId 2.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NordeLor
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("9391F9E8-4459-4456-8CB9-E92193E414DF")]
    public interface IHeadlines
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void Add([MarshalAs(UnmanagedType.Interface), In] CHeadline Headline);
    }
}
