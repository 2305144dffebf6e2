/*
 * Declares a COM dual interface that managed code uses to drive a native chart panel, extending
 * IGraph4. Data enters through DataSource and AddSeries, layout and appearance through the
 * remaining properties, and Render returns the panel's output as a string. Every member is an
 * InternalCall stub with no managed body, so the runtime's COM interop forwards each call to the
 * native object, either through its vtable or through IDispatch by the member's DispId. Each
 * object-valued property exposes both a property setter and a let_ method under one DispId.
 */
namespace NordeLor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface's IID and must match what the native component registers. FDual
    /// means callers may bind through the vtable or through IDispatch. Declaration order sets the
    /// vtable slot order, so moving or inserting a member here misaligns every later call.
    /// </summary>
    [ComImport, Guid("C2F8E527-4636-44CF-B7FE-83FA2B9AD7DB"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IGraph5 : NordeLor.IGraph4
    {
        /// <summary>
        /// Takes no arguments, so its result depends only on state set earlier through the
        /// properties and AddSeries. The native BSTR is converted to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)][return: MarshalAs(UnmanagedType.BStr)]
        string Render();
        /// <summary>
        /// Both accessors share DispId 2 and pass the value as an interface pointer. The setter is
        /// the by-reference assignment form.
        /// </summary>
        CalbeTroPlatformUIInterfaces.ISBDCommand Command { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)][param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// Property put for the same DispId 2 as Command. SpecialName marks it as an accessor
        /// rather than an ordinary method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(2)]
        void let_Command([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommand pVal);
        CalbeTroDatasource.CCachedDataReader DataSource { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)][param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(3)]
        void let_DataSource([In, MarshalAs(UnmanagedType.Interface)] CalbeTroDatasource.CCachedDataReader pVal);
        /// <summary>
        /// ControlArea is marshalled as a VARIANT passed by reference, so the native side may
        /// replace the caller's value. The result also comes back as a VARIANT boxed in object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)][return: MarshalAs(UnmanagedType.Struct)]
        object DrillDown([In] int DataIndex, [MarshalAs(UnmanagedType.Struct), In] ref object ControlArea);
        /// <summary>
        /// DispIds 100 through 0x6a (106) group the panel's layout and framing members, for example
        /// 0x65 is 101 for RowSpan.
        /// </summary>
        [DispId(100)]
        int ColumnSpan { [MethodImpl(MethodImplOptions.InternalCall), DispId(100)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(100)][param: In] set; }
        [DispId(0x65)]
        int RowSpan { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65)][param: In] set; }
        NordeLor.CHeadline Title { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x66)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x66)][param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x66)]
        void let_Title([In, MarshalAs(UnmanagedType.Interface)] NordeLor.CHeadline pVal);
        NordeLor.CHeadline Subtitle { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x67)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x67)][param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x67)]
        void let_Subtitle([In, MarshalAs(UnmanagedType.Interface)] NordeLor.CHeadline pVal);
        /// <summary>
        /// Typed as the PanelStyle enum rather than bool, so it crosses the boundary as the enum's
        /// integer value.
        /// </summary>
        [DispId(0x68)]
        NordeLor.PanelStyle Visible { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68)][param: In] set; }
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x69)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x69)][param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x69)]
        void let_RelatedLink1([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        CalbeTroPlatformUIInterfaces.ISBDCommandButton RelatedLink2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a)][param: In, MarshalAs(UnmanagedType.Interface)] set; }
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6a)]
        void let_RelatedLink2([In, MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformUIInterfaces.ISBDCommandButton pVal);
        /// <summary>
        /// DispIds 200 through 0xd0 (208) cover chart content. Field-name strings such as this one
        /// travel as BSTRs.
        /// </summary>
        [DispId(200)]
        string SeriesNameField { [MethodImpl(MethodImplOptions.InternalCall), DispId(200)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(200)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xc9)]
        string HintField { [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xca)]
        string XAxisTitle { [MethodImpl(MethodImplOptions.InternalCall), DispId(0xca)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xca)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xcb)]
        string YAxisTitle { [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcb)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcb)][param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0xcc)]
        bool Show3D { [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcc)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcc)][param: In] set; }
        [DispId(0xcd)]
        NordeLor.GraphStyle Style { [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcd)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcd)][param: In] set; }
        [DispId(0xce)]
        bool ShowLegend { [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xce)][param: In] set; }
        /// <summary>
        /// Takes one named series with its own data reader per call, separate from the single
        /// reader held by DataSource.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0xcf)]
        void AddSeries([MarshalAs(UnmanagedType.BStr), In] string Name, [MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.CCachedDataReader Data);
        /// <summary>
        /// No MarshalAs is given, so default interface marshalling applies and the array crosses as
        /// a SAFEARRAY of BSTRs.
        /// </summary>
        [DispId(0xd0)]
        string[] CategoryLabels { [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd0)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xd0)][param: In] set; }
        [DispId(300)]
        bool ShowValueHint { [MethodImpl(MethodImplOptions.InternalCall), DispId(300)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(300)][param: In] set; }
        /// <summary>
        /// DispId 0x12d is 301, pairing with ShowValueHint at 300. The ints cross as a SAFEARRAY.
        /// </summary>
        [DispId(0x12d)]
        int[] SeriesColors { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12d)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12d)][param: In] set; }
        [DispId(400)]
        bool ShowPointValueHintsAndXLabels { [MethodImpl(MethodImplOptions.InternalCall), DispId(400)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(400)][param: In] set; }
        /// <summary>
        /// XAxisTickSpacing uses 500 and YAxisTickSpacing uses 0x1f5, which is 501. Both are
        /// doubles.
        /// </summary>
        [DispId(500)]
        double XAxisTickSpacing { [MethodImpl(MethodImplOptions.InternalCall), DispId(500)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(500)][param: In] set; }
        [DispId(0x1f5)]
        double YAxisTickSpacing { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f5)][param: In] set; }
        /// <summary>
        /// XAxisIntegralTick uses 600 and YAxisIntegralTick uses 0x259, which is 601, mirroring the
        /// spacing pair above.
        /// </summary>
        [DispId(600)]
        bool XAxisIntegralTick { [MethodImpl(MethodImplOptions.InternalCall), DispId(600)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(600)][param: In] set; }
        [DispId(0x259)]
        bool YAxisIntegralTick { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x259)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x259)][param: In] set; }
    }
}
