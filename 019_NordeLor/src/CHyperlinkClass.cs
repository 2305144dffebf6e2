/*
 * Wraps a creatable COM hyperlink object that also raises events. Its members are extern
 * InternalCall stubs forwarded to the COM object. The object's outgoing _IHyperlinkEvents
 * interface reaches managed code as .NET events through _IHyperlinkEvents_Event. Callers give the
 * object an ISBDApplication, read its Name and window handle, and get or set a Command string.
 */
namespace NordeLor {
    /// <summary>
    /// ComSourceInterfaces names the event interface in a string whose entries are separated by a
    /// null character, with two nulls at the end. DefaultMember marks Name as the member that
    /// late-bound callers reach when they name none.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("3F393F7A-1938-4AEC-99CE-DB3EA85F0E6A")]
    [System.Runtime.InteropServices.ComSourceInterfaces("NordeLor._IHyperlinkEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Reflection.DefaultMember("Name")]
    public class CHyperlinkClass : IHyperlink2, CHyperlink, _IHyperlinkEvents_Event, IHyperlink {

        /// <summary>
        /// Puts the ISBDApplication by value under DispId(101). Through the IHyperlink view below,
        /// the same value is also a settable property with its own let_ method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(101)]
        [System.Runtime.CompilerServices.SpecialName()]
        public virtual extern void let_Application([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal);

        #region IHyperlink Members

        extern string NordeLor.IHyperlink.Name {[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; }
        /// <summary>
        /// A read-only window handle held as a pointer-sized nint, so it is 4 bytes in a 32-bit
        /// process and 8 in a 64-bit one. ComAliasName only records the type-library alias and does
        /// not change the marshaling.
        /// </summary>
        [System.Runtime.InteropServices.ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        extern nint NordeLor.IHyperlink.hWnd {[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        get; }
        /// <summary>
        /// A gettable and settable application reference, marshaled as an interface pointer.
        /// </summary>
        extern CalbeTroPlatformInterfaces.ISBDApplication NordeLor.IHyperlink.Application {[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        get;[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        set; }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        extern void NordeLor.IHyperlink.let_Application([System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal);
        /// <summary>
        /// Unlike the ISBDCommand-typed Command of the headline group, this Command is a BSTR
        /// string. It has no let_ method because a string has only one put form.
        /// </summary>
        extern string NordeLor.IHyperlink.Command {[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get;[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set; }
        #endregion
    }
}
