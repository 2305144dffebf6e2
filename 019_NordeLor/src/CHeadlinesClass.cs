/*
 * Wraps a creatable COM collection of CHeadline items. Constructing it creates the COM object by
 * the Guid below, and each call is forwarded to that object.
 */
namespace NordeLor {
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("BE454E4E-BC06-47B3-96B9-EB150B15D36F")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class CHeadlinesClass : IHeadlines, CHeadlines {

        /// <summary>
        /// Passes the headline as an interface pointer under DispId(2), and a failure surfaces as
        /// an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern void Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline Headline);
    }
}
