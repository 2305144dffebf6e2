/*
 * Declares a managed wrapper for a COM class that renders a headline page item from a command and
 * a cached data reader. Because of ComImport and because every member is extern with InternalCall,
 * nothing here has a managed body. Creating an instance makes the runtime create the COM object
 * named by the Guid attribute, which FCanCreate marks as creatable, and each call is forwarded to
 * that object. ClassInterfaceType.None means no extra class interface is generated. The public
 * virtual members use dispatch IDs 1 to 4. The same operations, plus property getters and setters,
 * are implemented explicitly for IHeadline2 and IPageItem and are reached only after casting to
 * those interfaces.
 */
namespace NordeLor
{
    /// <summary>
    /// CHeadline Class
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.GuidAttribute("197DBB04-4D8D-49F2-A414-542A970E9223")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public class CHeadlineClass : IHeadline, CHeadline, IHeadline2, IPageItem
    {
        /// <summary>
        /// DISPID: 1 
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string Render();
        
        /// <summary>
        /// Assigns the command under dispatch ID 2. SpecialName flags it as a property accessor, so
        /// tools treat it as the write side of a Command property. The class has no public Command
        /// getter, so reading the command back needs a cast to IHeadline2 or IPageItem.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void let_Command([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        
        /// <summary>
        /// Same pattern for the data source under dispatch ID 3: the reader goes in as a COM
        /// interface pointer, in one direction only, and there is no public getter on the class.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void let_DataSource([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::CalbeTroDatasource.CCachedDataReader pVal);
        
        /// <summary>
        /// DISPID: 4 
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object DrillDown([global::System.Runtime.InteropServices.InAttribute()] int DataIndex, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);

        /// <summary>
        /// Explicit IHeadline2 members carry no DispId of their own. A call through an IHeadline2
        /// reference makes the runtime query the COM object for that interface and invoke its slot
        /// there, separately from the public Render declared above.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        extern string global::NordeLor.IHeadline2.Render();

        /// <summary>
        /// Readable and writable Command for IHeadline2 callers. Together with the IPageItem
        /// version, this is the only way shown here to read the assigned command back.
        /// </summary>
        extern global::CalbeTroPlatformUIInterfaces.ISBDCommand global::NordeLor.IHeadline2.Command
        {
            // The command comes back as a COM interface pointer, which the runtime wraps before
            // handing it to managed code.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The setter passes the new command in only. It sits beside let_Command as a second
            // entry point for assigning the same property.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        /// Put-by-value entry for Command on IHeadline2. SpecialName keeps it marked as an accessor
        /// rather than an ordinary method.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::NordeLor.IHeadline2.let_Command([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        
        /// <summary>
        /// Data source property for IHeadline2, typed as the cached reader class, so any value
        /// assigned from managed code must be of that type or derived from it.
        /// </summary>
        extern global::CalbeTroDatasource.CCachedDataReader global::NordeLor.IHeadline2.DataSource
        {
            // The getter returns the reader the COM object currently holds, marshaled as an
            // interface pointer.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // The setter passes the reader in one direction as an interface pointer.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        /// Put-by-value counterpart of the DataSource setter for IHeadline2 callers.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::NordeLor.IHeadline2.let_DataSource([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::CalbeTroDatasource.CCachedDataReader pVal);
        
        /// <summary>
        /// Drill-down through IHeadline2. DataIndex is a plain 32-bit integer, and ControlArea is
        /// passed by reference marshaled as a VARIANT. The result returns as a VARIANT turned into
        /// a managed object, so callers must cast it to the type they expect.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        extern object global::NordeLor.IHeadline2.DrillDown([global::System.Runtime.InteropServices.InAttribute()] int DataIndex, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);

        /// <summary>
        /// Among the interfaces implemented here, FormatString appears only on IHeadline2, so a
        /// reference held as IPageItem cannot reach it.
        /// </summary>
        extern string global::NordeLor.IHeadline2.FormatString
        {
            // The COM side returns a BSTR, which the marshaler converts to a managed string.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The managed string is converted to a BSTR for the duration of the call.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// CSS class name, again only on IHeadline2, with the same BSTR marshaling in both
        /// directions as FormatString.
        /// </summary>
        extern string global::NordeLor.IHeadline2.CssClass
        {
            // The getter converts the returned BSTR into a managed string.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The setter hands the class name in only, as a BSTR.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// IPageItem members repeat the Render, Command, DataSource and DrillDown shape of
        /// IHeadline2 without FormatString or CssClass. Each call goes to the COM object through
        /// the IPageItem interface.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        extern string global::NordeLor.IPageItem.Render();
        
        /// <summary>
        /// Command as seen by IPageItem callers, with both getter and setter, unlike the public
        /// surface of the class.
        /// </summary>
        extern global::CalbeTroPlatformUIInterfaces.ISBDCommand global::NordeLor.IPageItem.Command
        {
            // The command returns as a wrapped COM interface pointer.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // Passes the new command in only, as an interface pointer.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Put-by-value entry for Command through IPageItem, kept as an accessor by SpecialName.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::NordeLor.IPageItem.let_Command([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        
        /// <summary>
        /// Data source as seen by IPageItem callers, typed as the cached reader class.
        /// </summary>
        extern global::CalbeTroDatasource.CCachedDataReader global::NordeLor.IPageItem.DataSource
        {
            // Returns the current reader as an interface pointer.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            // Passes the reader in one direction as an interface pointer.
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        /// Put-by-value counterpart of the DataSource setter for IPageItem.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::NordeLor.IPageItem.let_DataSource([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::CalbeTroDatasource.CCachedDataReader pVal);
        
        /// <summary>
        /// Drill-down through IPageItem, with the same marshaling as the other versions: integer
        /// index, ControlArea by reference as a VARIANT, and a VARIANT result returned as object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        extern object global::NordeLor.IPageItem.DrillDown([global::System.Runtime.InteropServices.InAttribute()] int DataIndex, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);
    }
}
