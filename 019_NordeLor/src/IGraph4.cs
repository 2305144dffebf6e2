/*
 * Declares the managed view of a dual COM interface, so .NET code can call an unmanaged object
 * either early-bound through its vtable or late-bound through IDispatch. Every member is marked
 * InternalCall, so the runtime supplies the body: it forwards each call to the COM object and
 * converts arguments as the attributes direct. Strings cross as BSTR, object references as
 * interface pointers, and object values as VARIANT. The members are a string-returning Render
 * call, a VARIANT-returning DrillDown query, AddSeries, and read-write properties, some with an
 * extra let_ method. The interface holds no state of its own, so every property read or write
 * crosses into the COM object.
 */
namespace NordeLor {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComImport marks this as an existing COM interface, so no managed class implements it. An
    /// instance comes from casting a runtime-callable wrapper, which queries the object for the
    /// GUID below. Changing that GUID makes the cast fail.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("FFBD15E3-C668-4A54-BBED-5B7AD68BA69B")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IGraph4 : IGraph3 {
        
        /// <summary>
        /// Dispatch IDs must match what the COM object reports, so renumbering breaks late-bound
        /// callers. They need not be contiguous, and here they jump in blocks: 1–4, 100–106,
        /// 200–208, 300–301, 400 and 500–501.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string Render();
        
        /// <summary>
        /// Command has a get and a set accessor, both under dispatch ID 2. The setter passes the
        /// reference as an interface pointer, and assigning null hands the object a null pointer.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command { 
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// let_Command shares dispatch ID 2 with Command, so a late-bound caller reaches one member
        /// and the two writes differ only in the kind of property put requested. Early-bound, it is
        /// a separate slot right after the setter. A let_ method appears for each interface-typed
        /// property in this interface and for no other property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void let_Command([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        
        /// <summary>
        /// DataSource mirrors Command under dispatch ID 3. It takes and returns the reader as an
        /// interface pointer rather than a VARIANT, so only objects exposing that interface can be
        /// passed.
        /// </summary>
        CalbeTroDatasource.CCachedDataReader DataSource { 
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// let_DataSource is the second write path for dispatch ID 3, laid out in the slot right
        /// after the DataSource setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void let_DataSource([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        
        /// <summary>
        /// DrillDown sends DataIndex as a 32-bit integer and ControlArea by reference as a VARIANT,
        /// and returns a VARIANT boxed into object, so the caller must check the runtime type. An
        /// empty VARIANT comes back as null, a VARIANT holding a 32-bit integer unboxes as int, and
        /// one holding a BSTR arrives as string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object DrillDown([System.Runtime.InteropServices.InAttribute()] int DataIndex, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object ControlArea);
        
        /// <summary>
        /// On ColumnSpan the ID appears on the property and on both accessors, and all three copies
        /// hold 100. Editing one alone would give the property and its accessors different IDs. The
        /// value crosses as a plain 32-bit signed int with no range check on this side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        int ColumnSpan { 
            [System.Runtime.InteropServices.DispIdAttribute(100)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(100)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// RowSpan marshals like ColumnSpan. Any limit on zero or negative spans would come from
        /// the component, not from this declaration.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        int RowSpan { 
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// Title takes and returns a CHeadline interface pointer under dispatch ID 102. Here the
        /// DispId sits only on the accessors and on let_Title, not on the property itself.
        /// </summary>
        CHeadline Title { 
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// let_Title gives Title the same second write path that Command and DataSource have, again
        /// under ID 102.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void let_Title([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);
        
        /// <summary>
        /// Subtitle repeats the Title layout under ID 103, including its let_ method. The two
        /// therefore occupy consecutive runs of three slots each: getter, setter and let_.
        /// </summary>
        CHeadline Subtitle { 
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void let_Subtitle([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CHeadline pVal);
        
        /// <summary>
        /// Visible is typed PanelStyle rather than bool, so it carries whatever values that type
        /// defines. It has no let_ method, so its getter and setter are the only slots under ID
        /// 104.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        PanelStyle Visible { 
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// RelatedLink1 and RelatedLink2 have the same shape: a command button interface pointer
        /// with get, set and let_ members, under IDs 105 and 106. Swapping their declarations would
        /// swap their slots for early-bound callers, while late-bound callers, which go by ID,
        /// would be unaffected.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 { 
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void let_RelatedLink1([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 { 
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void let_RelatedLink2([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        
        /// <summary>
        /// SeriesNameField takes and returns a BSTR. Assigning null passes a null BSTR, not an
        /// empty one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        string SeriesNameField { 
            [System.Runtime.InteropServices.DispIdAttribute(200)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(200)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// Like every string, number, bool and array property here, HintField has only a getter and
        /// a setter, with no let_ method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        string HintField { 
            [System.Runtime.InteropServices.DispIdAttribute(201)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(201)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// The runtime frees each BSTR returned by a getter after converting it, so the caller owns
        /// only the managed string. XAxisTitle and YAxisTitle sit at consecutive IDs 202 and 203.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(202)]
        string XAxisTitle { 
            [System.Runtime.InteropServices.DispIdAttribute(202)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(202)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(203)]
        string YAxisTitle { 
            [System.Runtime.InteropServices.DispIdAttribute(203)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(203)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// Show3D is a bool, which on a COM interface defaults to VARIANT_BOOL. True crosses as -1
        /// and false as 0, and any nonzero value read back becomes true.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(204)]
        bool Show3D { 
            [System.Runtime.InteropServices.DispIdAttribute(204)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(204)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// Style has no MarshalAs, so under ID 205 the GraphStyle value crosses in that type's
        /// default form.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(205)]
        GraphStyle Style { 
            [System.Runtime.InteropServices.DispIdAttribute(205)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(205)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// ShowLegend marshals like Show3D, as a VARIANT_BOOL under ID 206.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(206)]
        bool ShowLegend { 
            [System.Runtime.InteropServices.DispIdAttribute(206)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(206)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// AddSeries passes a BSTR name and a reader interface pointer in one call and returns
        /// nothing to managed code. A failing HRESULT surfaces as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(207)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddSeries([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data);
        
        /// <summary>
        /// CategoryLabels has no MarshalAs, so the array takes the COM default of a SAFEARRAY, here
        /// of BSTRs. The setter sends the whole array at once, and no per-item member exists, so
        /// changing one label means assigning a full array again.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(208)]
        string[] CategoryLabels { 
            [System.Runtime.InteropServices.DispIdAttribute(208)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(208)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// ShowValueHint is a single VARIANT_BOOL flag under ID 300.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        bool ShowValueHint { 
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// SeriesColors is likewise a SAFEARRAY, this time of 32-bit integers. Nothing in this
        /// declaration ties its length to the number of series added through AddSeries.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        int[] SeriesColors { 
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// ShowPointValueHintsAndXLabels is one VARIANT_BOOL flag under ID 400, not two separate
        /// settings.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        bool ShowPointValueHintsAndXLabels { 
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        /// <summary>
        /// XAxisTickSpacing and YAxisTickSpacing pass as 8-byte doubles without conversion, at IDs
        /// 500 and 501. No range or sign check happens on this side, so a value such as 0 or NaN
        /// reaches the component unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(500)]
        double XAxisTickSpacing { 
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(501)]
        double YAxisTickSpacing { 
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get; 
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; 
        }
        
    }
}
