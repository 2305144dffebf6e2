/*
 * Wraps a creatable COM item object with a group-start flag, width and height, a read-only
 * Children collection of ISBDOptions, and an InvokeCommand call. Each member is an extern stub
 * forwarded to the COM object.
 */
namespace NordeLor {
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("7E263A98-26F0-4B81-B698-CE767577DCB5")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Reflection.DefaultMember("Name")]
    public class CItemClass : IItem, CItem {

        /// <summary>
        /// Passes an ISBDAttributes interface pointer under DispId(8) and returns the COM object's
        /// VARIANT result as a boxed value, or as null for VT_EMPTY.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual extern object InvokeCommand([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDAttributes Attributes);

        /// <summary>
        /// A bool without MarshalAs crosses COM interop as a VARIANT_BOOL, so true travels as -1
        /// and false as 0.
        /// </summary>
        public virtual extern bool BeginGroup { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Width and Height are plain 32-bit ints passed unchanged, with no managed range check.
        /// </summary>
        public virtual extern int Width { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }

        public virtual extern int Height { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Get-only, so callers can read the child options but cannot replace the collection.
        /// </summary>
        public virtual extern CalbeTroPlatformUIInterfaces.ISBDOptions Children { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; }
    }
}
