/*
 * Wraps the creatable native column collection. Its one shown member, Add, hands a column across
 * as a COM interface pointer under dispatch ID 2.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NordeLor {
    [ComImport]
    [Guid("7095a35a-36c9-44b0-8b1b-c98ad2becc9b")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CRawDataTableColumnsClass : IRawDataTableColumns, CRawDataTableColumns
    {
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add([In][MarshalAs(UnmanagedType.Interface)] IRawDataTableColumn Column);
    }
}
