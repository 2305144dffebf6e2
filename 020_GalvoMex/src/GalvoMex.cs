/*
 * Declares the .NET interop surface for a COM import component: creatable classes for a CSV data
 * source, an import engine, a transformation and their field, record and error collections, plus
 * the interfaces, an enum and the connection-point event plumbing they rely on. Every member of
 * the ComImport classes and interfaces is extern, so each call is routed by the runtime to the COM
 * object through the declared interface and DispId. Subscribing to a Progress or ProgressEvent
 * event goes through the interface marked ComEventInterface to its event provider. The provider
 * looks up the connection point on first use, advises one sink helper per handler and stores its
 * cookie. The COM object then calls the helper, which invokes the delegate, and removing the last
 * handler unadvises it and releases the connection point.
 */
namespace GalvoMex
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;
    using MSXML2;

    /// <summary>
    /// The Guid is the class ID that activation uses. ComSourceInterfaces names the event interface
    /// in its null-separated, double-null-terminated string form, which lets add_Progress and
    /// remove_Progress be wired to IDataSourceEvents through IDataSourceEvents_Event.
    /// </summary>
    [ComImport, Guid("818A757F-AF5B-46AA-848B-C47E0A625399")]
    [ComSourceInterfaces("GalvoMex.IDataSourceEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class CCSVDataSourceClass : IDataSource, CCSVDataSource, IDataSourceEvents_Event, IDataSourceError
    {
        // Methods
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetParameter([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.Struct), In] ref object Value);
        /// <summary>
        /// FileName is passed as a BSTR. Any failure comes back from the COM object as an HRESULT,
        /// which the runtime raises as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        public virtual extern void Load([MarshalAs(UnmanagedType.BStr), In] string FileName);
        /// <summary>
        /// The errors collection goes in as an interface pointer and the records come back as one.
        /// Nothing managed takes part between the two.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern CRecords Read([MarshalAs(UnmanagedType.Interface), In] CErrors Errors);
        /// <summary>
        /// Comes from IDataSourceError, so the same COM object serves both the data source and the
        /// error-specialising role.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IError SpecialiseError([MarshalAs(UnmanagedType.Interface), In] IError error);
        /// <summary>
        /// Both event accessors carry DispId 1, matching the Progress entry of
        /// IDataSourceEvents_Event, and the runtime hands them to IDataSourceEvents_EventProvider.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void add_Progress(IDataSourceEvents_ProgressEventHandler handler);
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void remove_Progress(IDataSourceEvents_ProgressEventHandler handler);
    }

    /// <summary>
    /// Add takes the source as an IDispatch pointer plus text and codes, while AddError takes an
    /// existing IError. That gives callers two routes into the same collection.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("BDA2E8B8-976A-4479-B703-1769F47A432D")]
    public class CErrorsClass : IErrors, CErrors
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern void Add([MarshalAs(UnmanagedType.IDispatch), In] object Source, [MarshalAs(UnmanagedType.BStr), In] string Description, [In] int ErrorCode, [In] int HelpContext);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AddError([MarshalAs(UnmanagedType.Interface), In] IError error);
    }

    /// <summary>
    /// The get_ and set_ methods sharing DispId 4 form the Value property, and those sharing DispId
    /// 5 form DefaultValue. SpecialName marks them as property accessors rather than ordinary
    /// methods.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("21D759A1-6047-4C27-85B4-8B0F8376CC82")]
    public class CFieldClass : IField, CField
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(4)]
        public virtual extern void set_Value([MarshalAs(UnmanagedType.Struct), In] ref object pVal);
        [DispId(5), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void set_DefaultValue([MarshalAs(UnmanagedType.Struct), In] ref object pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Value();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(5)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_DefaultValue();
        /// <summary>
        /// Settings are looked up by name and passed as VARIANTs, so any VARIANT-compatible value
        /// can be stored or returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetSetting([MarshalAs(UnmanagedType.BStr), In] string setting);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetSetting([MarshalAs(UnmanagedType.BStr), In] string setting, [MarshalAs(UnmanagedType.Struct), In] object newVal);
        /// <summary>
        /// Returns a new CField interface. The recurse flag is passed straight through to the COM
        /// object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        public virtual extern CField Clone([In] bool recurse);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CopySettingsTo([MarshalAs(UnmanagedType.Interface), In] CField destField);
    }

    /// <summary>
    /// Add takes the failing field itself as the source. The general errors collection, by
    /// contrast, takes an IDispatch.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("9284F572-3D50-4D52-B248-E430D60B1E86")]
    public class CFieldErrorsClass : IFieldErrors, CFieldErrors
    {
        // Methods
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Add([MarshalAs(UnmanagedType.Interface), In] CField Source, [MarshalAs(UnmanagedType.BStr), In] string Description, [In] int ErrorCode, [In] int HelpContext);
    }

    /// <summary>
    /// Find takes the ID as a BSTR and returns a CField interface. What it returns when nothing
    /// matches is decided by the COM object.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("734831B6-BA30-4330-B811-7D4AC468C3F7"), ClassInterface(ClassInterfaceType.None)]
    public class CFieldsClass : IFields, CFields
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern void Add([MarshalAs(UnmanagedType.Interface), In] CField Field);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CField Find([MarshalAs(UnmanagedType.BStr), In] string ID);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CleanUp();
    }

    /// <summary>
    /// Event subscription on this class is bound to _IImportEngineEvents through
    /// _IImportEngineEvents_Event and its provider.
    /// </summary>
    [ComImport, ComSourceInterfaces("GalvoMex._IImportEngineEvents\0\0"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("93A604AF-E1FD-4B56-AB8D-73DC4E9741C6")]
    public class CImportEngineClass : IImportEngine, CImportEngine, _IImportEngineEvents_Event
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(1)]
        public virtual extern void let_DataSource([MarshalAs(UnmanagedType.Interface), In] CCSVDataSource pVal);
        /// <summary>
        /// The let_ accessors are write-only property puts. The data source, sink and schema are
        /// handed to the engine as interface pointers.
        /// </summary>
        [DispId(2), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void let_DataSink([MarshalAs(UnmanagedType.Interface), In] IDataSink pVal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(3)]
        public virtual extern void let_SourceSchema([MarshalAs(UnmanagedType.Interface), In] MSXML2.IXMLDOMDocument2 pVal);
        /// <summary>
        /// Errors come back through the out parameter rather than as a return value, so a caller
        /// inspects pErrors after Import returns.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Import([MarshalAs(UnmanagedType.BStr), In] string Source, [MarshalAs(UnmanagedType.Interface)] out CErrors pErrors);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void add_ProgressEvent(_IImportEngineEvents_ProgressEventEventHandler handler);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void remove_ProgressEvent(_IImportEngineEvents_ProgressEventEventHandler handler);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("70ECF1EC-DA10-4F82-8F3E-979BF9DE05E5"), ClassInterface(ClassInterfaceType.None)]
    public class CRecordsClass : IRecords, CRecords
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern void Add([MarshalAs(UnmanagedType.Interface), In] CRecord Record);
    }

    /// <summary>
    /// Implements both ITransformation2 and ITransformation. The public members serve
    /// ITransformation2, and the explicit members further down serve calls made through an
    /// ITransformation reference.
    /// </summary>
    [ComImport, Guid("9DFB7BD8-867F-43FB-87E2-08884D74755B"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class CTransformationClass : ITransformation2, CTransformation, ITransformation
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern void Load([MarshalAs(UnmanagedType.Interface), In] IXMLDOMDocument2 Schema);
        /// <summary>
        /// SinkFields has an extern getter and setter. Each accessor is routed separately to the
        /// COM property with DispId 2.
        /// </summary>
        [DispId(2)]
        public virtual extern CFields SinkFields { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CRecords Transform([MarshalAs(UnmanagedType.Interface), In] CRecords Source, [MarshalAs(UnmanagedType.Interface), In] CErrors Errors);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CField TransformErrorField([MarshalAs(UnmanagedType.Interface), In] CField sinkField);
        /// <summary>
        /// These explicit implementations are also extern, so calls through ITransformation are
        /// dispatched on that interface's own slots, not through the public members above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void ITransformation.Load([MarshalAs(UnmanagedType.Interface), In] IXMLDOMDocument2 Schema);
        extern CFields ITransformation.SinkFields { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern CRecords ITransformation.Transform([MarshalAs(UnmanagedType.Interface), In] CRecords Source, [MarshalAs(UnmanagedType.Interface), In] CErrors Errors);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern CField ITransformation.TransformErrorField([MarshalAs(UnmanagedType.Interface), In] CField sinkField);
    }

    internal sealed partial class _IImportEngineEvents_EventProvider : _IImportEngineEvents_Event, IDisposable
    {
        // Fields
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null until Init runs and set back to null when the last handler is removed.
        /// add_ProgressEvent uses this null as its signal to initialise.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Set once in the constructor and used only by Init to look up the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        // Methods
        public _IImportEngineEvents_EventProvider(object ConnectionPointContainerObject)
        {
            // The cast throws InvalidCastException if the object passed in does not implement
            // IConnectionPointContainer.
            this.m_ConnectionPointContainer = (IConnectionPointContainer) ConnectionPointContainerObject;
        }

        public void add_ProgressEvent(_IImportEngineEvents_ProgressEventEventHandler handler)
        {
            // Locks on the provider itself, so adds and removes on the same provider cannot
            // interleave with the list and connection point updates.
            Monitor.Enter(this);
            try
            {
                // True on the first subscription and again after the last handler has been
                // removed. In both cases the connection point and list are set up anew.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Creates one helper per add, so adding the same delegate twice advises two
                // separate sinks.
                _IImportEngineEvents_SinkHelper helper = new _IImportEngineEvents_SinkHelper();
                int pdwCookie = 0;
                // If Advise throws, the helper is never added to the list, so the list only holds
                // sinks that hold a valid cookie.
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                // The delegate is assigned after Advise. An event arriving in between finds it
                // null, and ProgressEvent skips the call.
                helper.m_ProgressEventDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Calls Finalize directly and then tells the GC not to run the finalizer, so the same
        /// cleanup is not repeated at collection time.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }

        private void Init()
        {
            IConnectionPoint ppCP = null;
            // The interface ID of the event interface whose connection point is requested, built
            // with the Guid(byte[]) constructor.
            Guid riid = new Guid(new byte[] { 
                0x1f, 130, 0x60, 8, 0x44, 9, 0x3a, 0x49, 190, 0xe2, 0x7c, 0x72, 0x3b, 0x13, 0x84, 0xc0
             });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            this.m_ConnectionPoint = ppCP;
            // The list is created together with the connection point, so after Init both are
            // non-null.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void remove_ProgressEvent(_IImportEngineEvents_ProgressEventEventHandler handler)
        {
            try
            {
                Monitor.Enter(this);
                // A null list means nothing is subscribed, and the method returns without doing
                // anything.
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count is taken before any removal. That is why the count == 1 test below
                    // means the list has just become empty.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IImportEngineEvents_SinkHelper helper = (_IImportEngineEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        // Matches by delegate equality and stops at the first hit. If h was added
                        // twice, one remove leaves the second helper advised, and a second remove
                        // is needed.
                        if ((helper.m_ProgressEventDelegate != null) && helper.m_ProgressEventDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // The cookie saved in add_ProgressEvent identifies exactly this
                            // helper's connection to Unadvise.
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // For example, with one helper the count is 1. After RemoveAt the list
                            // is empty, so the connection point is released and both fields are
                            // nulled, and the next add runs Init again.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Returns after the first match. A handler that was never added falls
                            // through the loop and changes nothing.
                            return;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// ComEventInterface pairs the source interface with the provider type. The runtime uses it to
    /// create _IImportEngineEvents_EventProvider when events are subscribed on the engine class.
    /// </summary>
    [Guid("A1F587F7-E6E6-4488-AFA7-3FA68CBCF717"), TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(_IImportEngineEvents), typeof(_IImportEngineEvents_EventProvider))]
    public interface _IImportEngineEvents_Event
    {
        // Methods
        [DispId(4)]
        void add_ProgressEvent(_IImportEngineEvents_ProgressEventEventHandler handler);
        [DispId(4)]
        void remove_ProgressEvent(_IImportEngineEvents_ProgressEventEventHandler handler);
    }

    /// <summary>
    /// ClassInterface None exposes only _IImportEngineEvents to the COM side. The provider fills in
    /// both public fields after creating the helper.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IImportEngineEvents_SinkHelper : _IImportEngineEvents
    {
        // Fields
        public _IImportEngineEvents_ProgressEventEventHandler m_ProgressEventDelegate;
        /// <summary>
        /// The connection cookie returned by Advise. remove_ProgressEvent needs it to Unadvise this
        /// helper.
        /// </summary>
        public int m_dwCookie;

        // Methods
        internal _IImportEngineEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ProgressEventDelegate = null;
        }

        /// <summary>
        /// Called by the COM object through the connection point, and forwards progress to the
        /// subscribed delegate.
        /// </summary>
        public void ProgressEvent(double progress)
        {
            if (this.m_ProgressEventDelegate != null)
            {
                this.m_ProgressEventDelegate(progress);
            }
        }
    }

    /// <summary>
    /// Values follow declaration order from 0 to 5, so reordering or inserting members changes the
    /// numbers exchanged with the COM side.
    /// </summary>
    [Guid("575B028D-0D3B-44E4-B2BF-4ABD7508BA33")]
    public enum FieldType
    {
        _sbd_ft_String,
        _sbd_ft_Boolean,
        _sbd_ft_Integer,
        _sbd_ft_Decimal,
        _sbd_ft_DateTime,
        _sbd_ft_Fields
    }

    /// <summary>
    /// Declared as dual and dispatchable, so members can be reached through the vtable or through
    /// IDispatch using these DispIds.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("A5994654-A948-4977-92F8-6CFE452B5617")]
    public interface IDataSink
    {
        // Properties
        [DispId(1)]
        string Name { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The schema is returned as an MSXML DOM document interface.
        /// </summary>
        [DispId(2)]
        IXMLDOMDocument2 Schema { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        // Methods
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IError Write([MarshalAs(UnmanagedType.Interface), In] CRecord Record);
    }

    /// <summary>
    /// Redeclares Name, Schema and Write before adding UnusedFields. COM interop interfaces do not
    /// inherit vtable slots from their base, so the full slot order must be repeated here.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("A9EB6C4A-7D61-46C3-936C-C32C6FDDC6E6")]
    public interface IDataSink2 : IDataSink
    {
        [DispId(1)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(2)]
        IXMLDOMDocument2 Schema { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IError Write([MarshalAs(UnmanagedType.Interface), In] CRecord Record);
        /// <summary>
        /// Write-only: only a setter is declared, taking a CFields interface.
        /// </summary>
        [DispId(4)]
        CFields UnusedFields { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)] [param: MarshalAs(UnmanagedType.Interface), In] set; }
    }

    /// <summary>
    /// SetParameter passes its value by reference as a VARIANT, while Load and Read use BSTR and
    /// interface marshalling.
    /// </summary>
    [ComImport, Guid("4848EDC6-3C08-4871-B030-DD4F2F33384B"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDataSource
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void SetParameter([MarshalAs(UnmanagedType.BStr), In] string Name, [In, MarshalAs(UnmanagedType.Struct)] ref object Value);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Load([MarshalAs(UnmanagedType.BStr), In] string FileName);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        CRecords Read([MarshalAs(UnmanagedType.Interface), In] CErrors Errors);
    }

    /// <summary>
    /// Links IDataSourceEvents to IDataSourceEvents_EventProvider, so the runtime routes Progress
    /// subscriptions on the CSV data source class through that provider.
    /// </summary>
    [Guid("96DF9990-3DE0-4C05-BF48-3DB56A51DED2"), TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(IDataSourceEvents), typeof(IDataSourceEvents_EventProvider))]
    public interface IDataSourceEvents_Event
    {
        // Methods
        [DispId(1)]
        void add_Progress(IDataSourceEvents_ProgressEventHandler handler);
        [DispId(1)]
        void remove_Progress(IDataSourceEvents_ProgressEventHandler handler);
    }

    /// <summary>
    /// A separate dual interface with a single method. The CSV data source class implements it
    /// alongside IDataSource.
    /// </summary>
    [ComImport, Guid("EFE14565-D735-449B-8FD7-BB85B96BD6B5"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDataSourceError
    {
        // Methods
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IError SpecialiseError([In, MarshalAs(UnmanagedType.Interface)] IError error);
    }

    internal sealed partial class IDataSourceEvents_EventProvider : IDataSourceEvents_Event, IDisposable
    {
        // Fields
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not yet initialised, or the last handler has been removed. add_Progress
        /// checks this before advising.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        private IConnectionPointContainer m_ConnectionPointContainer;

        // Methods
        public IDataSourceEvents_EventProvider(object ConnectionPointContainerObject)
        {
            // The cast fails with InvalidCastException if the object is not a connection point
            // container.
            this.m_ConnectionPointContainer = (IConnectionPointContainer) ConnectionPointContainerObject;
        }

        public void add_Progress(IDataSourceEvents_ProgressEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // The first subscription, or the first after a full unsubscribe, looks up the
                // connection point again.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IDataSourceEvents_SinkHelper helper = new IDataSourceEvents_SinkHelper();
                int pdwCookie = 0;
                // The helper is only stored after a successful Advise, so every listed helper has
                // a cookie.
                this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                helper.m_dwCookie = pdwCookie;
                // Assigned after Advise, and an early event meets a null delegate that Progress
                // checks for.
                helper.m_ProgressDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void Dispose()
        {
            // Runs the cleanup directly and then stops the GC from running the finalizer a second
            // time.
            this.Finalize();
            GC.SuppressFinalize(this);
        }

        private void Init()
        {
            IConnectionPoint ppCP = null;
            // The interface ID used to find the Progress event connection point, passed as raw
            // bytes to the Guid constructor.
            Guid riid = new Guid(new byte[] { 
                0xb6, 0xf5, 80, 0xc6, 0x2e, 0x61, 0x15, 0x4e, 0xae, 0xdb, 0x9e, 0xac, 0x61, 0xe7, 0x7f, 0x99
             });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            this.m_ConnectionPoint = ppCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void remove_Progress(IDataSourceEvents_ProgressEventHandler handler)
        {
            try
            {
                Monitor.Enter(this);
                if (this.m_aEventSinkHelpers != null)
                {
                    // Snapshot taken before any RemoveAt, so count == 1 below means the only
                    // helper is being removed.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IDataSourceEvents_SinkHelper helper = (IDataSourceEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        // Only the first helper whose delegate equals the handler is removed. A
                        // duplicate subscription stays advised until it is removed too.
                        if ((helper.m_ProgressDelegate != null) && helper.m_ProgressDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // When the last helper goes, the connection point is released and both
                            // fields are reset, so a later add_Progress calls Init again.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// Only the IDataSourceEvents interface is visible to COM. The provider sets the public
    /// delegate and cookie fields.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IDataSourceEvents_SinkHelper : IDataSourceEvents
    {
        // Fields
        public IDataSourceEvents_ProgressEventHandler m_ProgressDelegate;
        public int m_dwCookie;

        // Methods
        internal IDataSourceEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ProgressDelegate = null;
        }

        /// <summary>
        /// Called by the COM source with the completion value and passed on unchanged. It does
        /// nothing while no delegate is set.
        /// </summary>
        public void Progress(double prctComplete)
        {
            if (this.m_ProgressDelegate != null)
            {
                this.m_ProgressDelegate(prctComplete);
            }
        }
    }
}
