/*
 * Declares managed bindings for the COM interfaces of an import engine: error and field-error
 * collections, fields, field and record collections, schema-driven transformations, and two event
 * dispinterfaces with matching delegates. IImportEngine is given a data source, a data sink and an
 * MSXML schema through three setters, and Import then takes a source string and hands back a
 * CErrors through an out parameter. ITransformation loads an MSXML schema, exposes its sink
 * fields, and maps one CRecords into another while adding entries to a caller-supplied CErrors.
 * Every call crosses into COM through these declarations, so each DispId, vtable position and
 * MarshalAs choice must match the engine's type library exactly.
 */
namespace GalvoMex
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Event interface bound only through IDispatch, so the engine reaches a handler by calling
    /// Invoke with DispId 1; member order and name do not matter here, only the DispId and the
    /// parameter type.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C650F5B6-612E-4E15-AEDB-9EAC61E77F99")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IDataSourceEvents
    {
        
        /// <summary>
        /// Receives a progress value as a plain double; changing its type or DispId would make the
        /// engine's Invoke call fail to reach this handler.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Progress([System.Runtime.InteropServices.InAttribute()] double Progress);
    }
    
    /// <summary>
    /// Delegate with the same single-double signature as Progress, marked ComVisible(false) so it
    /// stays a managed-only type and is not exported back to COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void IDataSourceEvents_ProgressEventHandler([System.Runtime.InteropServices.InAttribute()] double Progress);
    
    /// <summary>
    /// Callers bind to a dual interface through its vtable, so the
    /// members below must stay in the same order as the engine's interface. Inserting or reordering
    /// members breaks calls without any compile error.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0DD9CFFB-6D9D-4BB6-9493-72DAC540CD91")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IErrors
    {
        
        /// <summary>
        /// Source is marshalled as IDispatch, so any automation object can be named as the origin
        /// of an error; Description crosses as a BSTR, and ErrorCode and HelpContext as 32-bit
        /// integers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object Source, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Description, [System.Runtime.InteropServices.InAttribute()] int ErrorCode, [System.Runtime.InteropServices.InAttribute()] int HelpContext);
        
        /// <summary>
        /// Adds an error object that already exists rather than building one from separate values
        /// as Add does.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void AddError([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IError error);
    }
    
    /// <summary>
    /// No InterfaceTypeAttribute is given, so the runtime treats this interface as dual; like
    /// IErrors, its members must stay in the engine's vtable order.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E52A7E8D-CD01-48F6-8002-D2177A42A2AF")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IField
    {
        
        /// <summary>
        /// Property getter written as a method; it shares DispId 4 with set_Value, and the
        /// UnmanagedType.Struct return means the value arrives as a VARIANT boxed into an object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_Value();
        
        /// <summary>
        /// Property setter for the same DispId 4; the value is passed by reference as a VARIANT,
        /// and the InAttribute limits marshalling to the inbound direction.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void set_Value([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVal);
        
        /// <summary>
        /// Getter for the default value, paired with set_DefaultValue on DispId 5 in the same
        /// get/set pattern as Value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_DefaultValue();
        
        /// <summary>
        /// Setter paired with get_DefaultValue; it follows the same by-reference VARIANT rule as
        /// set_Value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void set_DefaultValue([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVal);
        
        /// <summary>
        /// Looks up a named setting, with the name crossing as a BSTR and the result returned as a
        /// VARIANT, so callers must cast the object to the type they expect.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetSetting([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string setting);
        
        /// <summary>
        /// Stores a setting under a BSTR name; unlike the Value setters, the new value is passed by
        /// value as a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void SetSetting([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string setting, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object newVal);
        
        /// <summary>
        /// Returns a new field; the recurse flag is handed to the engine unchanged, and how deep
        /// the copy goes is decided on the engine side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        GalvoMex.CField Clone([System.Runtime.InteropServices.InAttribute()] bool recurse);
        
        /// <summary>
        /// Copies this field's settings onto destField, which must be a field object the caller
        /// already holds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void CopySettingsTo([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CField destField);
    }
    
    /// <summary>
    /// Same shape as IErrors.Add, except that Source is a CField marshalled as an interface pointer
    /// rather than IDispatch, so only field objects can be named as the origin.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("4D0AC01D-4219-4B45-8F67-64AE3E646D9F")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IFieldErrors
    {
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CField Source, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Description, [System.Runtime.InteropServices.InAttribute()] int ErrorCode, [System.Runtime.InteropServices.InAttribute()] int HelpContext);
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("F4EB8107-6971-4B68-BB18-DD613BDE2C3D")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IFields
    {
        
        /// <summary>
        /// Adds a field to the collection, marshalled as an interface pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CField Field);
        
        /// <summary>
        /// Finds a field by its ID string, passed as a BSTR; what comes back when no field matches
        /// is decided by the engine.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        GalvoMex.CField Find([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ID);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so any effect it has is visible only through the
        /// collection's state afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void CleanUp();
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("FBF3F1ED-05ED-4638-8DA7-CB968F6F2E12")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IImportEngine
    {
        
        /// <summary>
        /// Write-only property setter for DispId 1; the source is typed as CCSVDataSource and
        /// passed as an interface pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void let_DataSource([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CCSVDataSource pVal);
        
        /// <summary>
        /// Write-only setter for DispId 2 that takes the sink as an IDataSink interface pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void let_DataSink([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.IDataSink pVal);
        
        /// <summary>
        /// Write-only setter for DispId 3 that takes the source schema as an MSXML2
        /// IXMLDOMDocument2.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void let_SourceSchema([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSXML2.IXMLDOMDocument2 pVal);
        
        /// <summary>
        /// Runs the import for the BSTR Source and returns its errors through the out parameter
        /// instead of a return value, so callers read pErrors after the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void Import([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Source, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out GalvoMex.CErrors pErrors);
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("EDFEAC3A-3402-4AF7-BFD2-60342661CDBD")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IRecords
    {
        
        /// <summary>
        /// The only member of this record collection; it adds one CRecord passed as an interface
        /// pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CRecord Record);
    }
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C15AAE84-1CA9-46DD-B491-125A937C58C5")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface ITransformation
    {
        
        /// <summary>
        /// Loads an MSXML2 schema document into the transformation.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Load([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSXML2.IXMLDOMDocument2 Schema);
        
        /// <summary>
        /// Read/write property whose getter and setter share DispId 2 and pass CFields as an
        /// interface pointer in both directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        GalvoMex.CFields SinkFields
        {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Maps the Source records into a returned CRecords; Errors is supplied by the caller, so
        /// problems are added to that collection rather than returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        GalvoMex.CRecords Transform([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CRecords Source, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CErrors Errors);
        
        /// <summary>
        /// Takes one sink field and returns a CField, both as interface pointers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        GalvoMex.CField TransformErrorField([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CField sinkField);
    }
    
    /// <summary>
    /// COM interface inheritance does not carry vtable slots into a managed declaration, so every
    /// ITransformation member is repeated here with new, in the same order and with the same
    /// DispIds, so that slot positions line up with the engine.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("81A5F9DA-5D13-407C-8CFF-2FD1D7C60671")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface ITransformation2 : GalvoMex.ITransformation
    {
        
        /// <summary>
        /// Must stay first, matching ITransformation.Load, so that the vtable slot numbers agree.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        new void Load([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] MSXML2.IXMLDOMDocument2 Schema);
        
        /// <summary>
        /// Repeats the SinkFields get/set pair on DispId 2 so the two accessors sit in the same
        /// slots as in ITransformation.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        new GalvoMex.CFields SinkFields
        {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Same signature and DispId as ITransformation.Transform, kept in third position for
        /// vtable order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new GalvoMex.CRecords Transform([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CRecords Source, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CErrors Errors);
        
        /// <summary>
        /// Same as ITransformation.TransformErrorField, kept last so the slot order matches the
        /// base interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new GalvoMex.CField TransformErrorField([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] GalvoMex.CField sinkField);
    }
    
    /// <summary>
    /// Event dispinterface for the import engine; like IDataSourceEvents it is bound only through
    /// IDispatch, so only DispId 1 and its double parameter must match.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("0860821F-0944-493A-BEE2-7C723B1384C0")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IImportEngineEvents
    {
        
        /// <summary>
        /// Receives progress from the engine as a double on DispId 1.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void ProgressEvent([System.Runtime.InteropServices.InAttribute()] double Progress);
    }
    
    /// <summary>
    /// Managed-only delegate with the same single-double signature as ProgressEvent, hidden from
    /// COM by ComVisible(false).
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IImportEngineEvents_ProgressEventEventHandler([System.Runtime.InteropServices.InAttribute()] double Progress);
}
