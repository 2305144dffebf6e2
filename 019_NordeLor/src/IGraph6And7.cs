/*
 * Declares two COM interfaces through which managed code talks to a graph object supplied by a COM
 * server. IGraph6 builds on IGraph5 with a string-returning Render call, data-source and series
 * setup, drill-down, layout spans, headlines, links, axis and legend settings. IGraph7 builds on
 * IGraph6 and redeclares a subset of its methods with the same dispatch ids. Neither interface has
 * a managed body: each member is an InternalCall stub that the runtime routes to the COM object.
 * Because both interfaces are dual, callers can reach a member through the vtable or through
 * IDispatch by its DispId.
 */
namespace NordeLor {

  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  
  /// <summary>
  /// ComImport with this Guid lets the runtime match the interface against the COM object by IID
  /// when casting. FDual together with FDispatchable allows both early-bound vtable calls and
  /// late-bound IDispatch calls. Member order matters for the vtable, so reordering or inserting
  /// members changes which native slot each call reaches.
  /// </summary>
  [ComImport()]
  [Guid("C6391308-9B68-4251-9A7F-FE3752585D5E")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  public interface IGraph6 : NordeLor.IGraph5 {
    
    /// <summary>
    /// The result is marshalled from a BSTR, so the runtime converts the native string to a managed
    /// string and frees the BSTR after the call.
    /// </summary>
    [DispId(1)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string Render();
    
    /// <summary>
    /// DispId 2 sits on each accessor rather than on the property, so a late-bound get or set of
    /// Command still resolves to id 2. The object crosses as a COM interface pointer in both
    /// directions.
    /// </summary>
    CalbeTroPlatformUIInterfaces.ISBDCommand Command {
      [DispId(2)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(2)]
      [param: In()]
      [param: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }

    /// <summary>
    /// SpecialName marks let_Command as an accessor-style name rather than an ordinary method. It
    /// shares DispId 2 with the Command property, so it is a second way to assign that same
    /// dispatch member by interface pointer.
    /// </summary>
    [DispId(2)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void let_Command([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
    
    /// <summary>
    /// Like Command, the data source travels as an interface pointer, and its dispatch id is given
    /// only on the accessors. let_DataSource below reaches the same id 3.
    /// </summary>
    CalbeTroDatasource.CCachedDataReader DataSource {
      [DispId(3)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(3)]
      [param: In()]
      [param: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }

    [DispId(3)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void let_DataSource([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
    
    /// <summary>
    /// DataIndex is passed by value. ControlArea is marshalled as a VARIANT by reference, so a
    /// value the COM side writes into it replaces the caller's object after the call returns. The
    /// return value is also a VARIANT and comes back as object, so callers must cast it themselves.
    /// </summary>
    [DispId(4)]
    [return: MarshalAs(UnmanagedType.Struct)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    object DrillDown([In()] int DataIndex, [In()] [MarshalAs(UnmanagedType.Struct)] ref object ControlArea);
    
    /// <summary>
    /// From here on, most properties carry the DispId both on the property and on each accessor,
    /// with the same value in both places. Plain int needs no MarshalAs because it maps directly to
    /// a 32-bit native integer.
    /// </summary>
    [DispId(100)]
    int ColumnSpan {
      [DispId(100)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(100)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(101)]
    int RowSpan {
      [DispId(101)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(101)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    /// <summary>
    /// Title and Subtitle, at ids 102 and 103, both take a CHeadline interface pointer. Each also
    /// has a matching let_ method under the same id.
    /// </summary>
    NordeLor.CHeadline Title {
      [DispId(102)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(102)]
      [param: In()]
      [param: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }

    [DispId(102)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void let_Title([In()] [MarshalAs(UnmanagedType.Interface)] NordeLor.CHeadline pVal);
    
    NordeLor.CHeadline Subtitle {
      [DispId(103)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(103)]
      [param: In()]
      [param: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }

    [DispId(103)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void let_Subtitle([In()] [MarshalAs(UnmanagedType.Interface)] NordeLor.CHeadline pVal);
    
    /// <summary>
    /// The enum value crosses as its underlying integer, so the native side must use the same
    /// numeric members as PanelStyle.
    /// </summary>
    [DispId(104)]
    NordeLor.PanelStyle Visible {
      [DispId(104)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(104)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 {
      [DispId(105)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(105)]
      [param: In()]
      [param: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }

    [DispId(105)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void let_RelatedLink1([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
    
    CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 {
      [DispId(106)]
      [return: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(106)]
      [param: In()]
      [param: MarshalAs(UnmanagedType.Interface)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }

    [DispId(106)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void let_RelatedLink2([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
    
    /// <summary>
    /// The string properties in the 200 range use BSTR for both get and set. On get, a null BSTR
    /// from the COM side arrives as a null managed string.
    /// </summary>
    [DispId(200)]
    string SeriesNameField {
      [DispId(200)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(200)]
      [param: In()]
      [param: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(201)]
    string HintField {
      [DispId(201)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(201)]
      [param: In()]
      [param: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(202)]
    string XAxisTitle {
      [DispId(202)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(202)]
      [param: In()]
      [param: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(203)]
    string YAxisTitle {
      [DispId(203)]
      [return: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(203)]
      [param: In()]
      [param: MarshalAs(UnmanagedType.BStr)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    /// <summary>
    /// bool on a COM interface defaults to VARIANT_BOOL marshalling. In that form true is sent as
    /// -1 and false as 0, and any nonzero value read back becomes true.
    /// </summary>
    [DispId(204)]
    bool Show3D {
      [DispId(204)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(204)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(205)]
    NordeLor.GraphStyle Style {
      [DispId(205)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(205)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(206)]
    bool ShowLegend {
      [DispId(206)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(206)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    /// <summary>
    /// AddSeries takes a series name as a BSTR and its data as an interface pointer, and returns
    /// nothing. Under default HRESULT handling, a failing HRESULT from the COM side is raised as an
    /// exception instead of being returned.
    /// </summary>
    [DispId(207)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void AddSeries([In()] [MarshalAs(UnmanagedType.BStr)] string Name, 
                   [In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data);
    
    /// <summary>
    /// Arrays on COM interface members with no MarshalAs default to SAFEARRAY marshalling. This
    /// string array therefore crosses as a SAFEARRAY of BSTR, copied element by element in each
    /// direction.
    /// </summary>
    [DispId(208)]
    string[] CategoryLabels {
      [DispId(208)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(208)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(300)]
    bool ShowValueHint {
      [DispId(300)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(300)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    /// <summary>
    /// Like CategoryLabels, SeriesColors crosses as a SAFEARRAY, here of 32-bit integers. Changing
    /// the managed array returned by get does not update the COM object until the property is set
    /// again.
    /// </summary>
    [DispId(301)]
    int[] SeriesColors {
      [DispId(301)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(301)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(400)]
    bool ShowPointValueHintsAndXLabels {
      [DispId(400)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(400)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    /// <summary>
    /// The tick-spacing values at ids 500 and 501 cross as 64-bit doubles with no conversion.
    /// </summary>
    [DispId(500)]
    double XAxisTickSpacing {
      [DispId(500)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(500)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(501)]
    double YAxisTickSpacing {
      [DispId(501)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(501)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(600)]
    bool XAxisIntegralTick {
      [DispId(600)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(600)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(601)]
    bool YAxisIntegralTick {
      [DispId(601)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(601)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    /// <summary>
    /// HoleValue at id 700 is a plain double. LegendAnchor at id 701 is an enum passed as its
    /// underlying integer.
    /// </summary>
    [DispId(700)]
    double HoleValue {
      [DispId(700)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(700)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
    
    [DispId(701)]
    NordeLor.LegendStyle LegendAnchor {
      [DispId(701)]
      [MethodImpl(MethodImplOptions.InternalCall)]
      get;
      [DispId(701)]
      [param: In()]
      [MethodImpl(MethodImplOptions.InternalCall)]
      set;
    }
  }

  /// <summary>
  /// IGraph7 has its own IID, so a cast to it succeeds only if the COM object answers
  /// QueryInterface for this Guid, even when it already supports IGraph6.
  /// </summary>
  [ComImport()]
  [Guid("A6D7E20F-7B32-434A-A3B5-93EF477A4511")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  public interface IGraph7 : NordeLor.IGraph6 {
    
    /// <summary>
    /// The new modifier hides the inherited Render and gives IGraph7 its own declaration in its own
    /// vtable layout. Keeping DispId 1 means late-bound calls still reach the same dispatch member
    /// as IGraph6.Render.
    /// </summary>
    [DispId(1)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new string Render();
    
    /// <summary>
    /// Each let_ method redeclared here keeps the DispId of its IGraph6 counterpart: 2, 3, 102,
    /// 103, 105 and 106. A caller holding an IGraph7 reference binds to these declarations rather
    /// than the hidden inherited ones.
    /// </summary>
    [DispId(2)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void let_Command([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
    
    [DispId(3)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void let_DataSource([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
    
    [DispId(4)]
    [return: MarshalAs(UnmanagedType.Struct)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new object DrillDown([In()] int DataIndex, [In()] [MarshalAs(UnmanagedType.Struct)] ref object ControlArea);
    
    [DispId(102)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void let_Title([In()] [MarshalAs(UnmanagedType.Interface)] NordeLor.CHeadline pVal);

    [DispId(103)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void let_Subtitle([In()] [MarshalAs(UnmanagedType.Interface)] NordeLor.CHeadline pVal);
    
    [DispId(105)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void let_RelatedLink1([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
    
    [DispId(106)]
    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void let_RelatedLink2([In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
    
    /// <summary>
    /// AddSeries is redeclared with the same two parameters and the same marshalling as in IGraph6,
    /// under the unchanged DispId 207.
    /// </summary>
    [DispId(207)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void AddSeries([In()] [MarshalAs(UnmanagedType.BStr)] string Name, 
                       [In()] [MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader Data);
  }
}
