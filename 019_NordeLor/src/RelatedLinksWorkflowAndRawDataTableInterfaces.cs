/*
 * Declares managed views of COM interfaces so .NET code can drive hosted controls: a related-links
 * control, a workflow diagram, a raw data table with its columns and formatter. Every interface is
 * ComImport and dual, so calls go either through the vtable or by DispId through IDispatch, and no
 * member has a managed body. Workflow callers build a diagram by adding commands and then joining
 * them with connectors. Table callers set the data, title and links and then call Render for the
 * output string. For vtable binding, member order within each interface fixes its slot layout.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CalbeTroDatasource;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace NordeLor
{
    /// <summary>
    /// Name carries DispId 0, the IDispatch default value, and DefaultMember lets late-bound
    /// callers reach it without naming it.
    /// </summary>
    [DefaultMember("Name")]
    [Guid("4A97EAF0-3C95-4624-AE15-F7A4B63986B0")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IRelatedLinks : ISBDControl
    {
        /// <summary>
        /// Read-only BSTR, so the marshaller frees the native string after copying it into a
        /// managed string.
        /// </summary>
        [DispId(0)]
        string Name
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The accessors carry DispId 101 and the property carries none, so late-bound get and set
        /// of Application both resolve to dispatch member 101.
        /// </summary>
        ISBDApplication Application { [DispId(101)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(101)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// wireHWND is the type library's alias for a window handle, surfaced here as a plain
        /// IntPtr; it is read-only, so the control owns the window.
        /// </summary>
        [DispId(1)]
        [ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        IntPtr hWnd { [DispId(1)] [return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        /// <summary>
        /// A separate vtable slot that also uses DispId 101, so by name it reaches the same
        /// dispatch member as the Application setter; it is a by-value put taking the application
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        [DispId(101)]
        void let_Application(
          [In] [MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        /// <summary>
        /// Both accessors marshal the options as an interface pointer under DispId 102.
        /// </summary>
        [DispId(102)]
        ISBDOptions Options { [DispId(102)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(102)] [param: MarshalAs(UnmanagedType.Interface)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// The colour is an unsigned 32-bit value here, while the table interfaces below pass
        /// colours as signed int.
        /// </summary>
        [DispId(103)]
        uint BackGndColor { [DispId(103)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(103)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
    }

    /// <summary>
    /// Adds nothing new by name; it restates let_Application under a new interface identity so
    /// callers can query for the newer GUID.
    /// </summary>
    [Guid("FED3F0E2-3EDB-4183-BB8E-765CEA9BE1D7")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [DefaultMember("Name")]
    [ComImport]
    public interface IRelatedLinks2 : IRelatedLinks
    {
        /// <summary>
        /// `new` hides the inherited member; the slot it occupies follows the interop layout rules
        /// for this derived interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        [DispId(101)]
        new void let_Application(
          [In] [MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);
    }

    /// <summary>
    /// Same control shape as IRelatedLinks under a different GUID, plus methods that build a
    /// diagram of items and the connectors between them.
    /// </summary>
    [DefaultMember("Name")]
    [Guid("FA1C5E9D-4C7D-48FE-B516-C1B043D096B1")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IWorkflow : ISBDControl
    {
        [DispId(0)]
        string Name
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Shares DispId 101 with let_Application, exactly as in IRelatedLinks.
        /// </summary>
        ISBDApplication Application { [DispId(101)] [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(101)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(1)]
        [ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        IntPtr hWnd { [DispId(1)] [return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [SpecialName]
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_Application(
          [In] [MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        /// <summary>
        /// Places a command at integer coordinates X and Y and returns the created item, which
        /// AddConnectorDirect can later take as an endpoint.
        /// </summary>
        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CItem AddCommand(
          [In] [MarshalAs(UnmanagedType.BStr)] string Command,
          [In] int X,
          [In] int Y);

        /// <summary>
        /// Names both endpoints by string and gives no attach points, unlike the two overloads
        /// below.
        /// </summary>
        [DispId(103)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        IConnector AddConnector(
          [In] [MarshalAs(UnmanagedType.BStr)] string From,
          [In] [MarshalAs(UnmanagedType.BStr)] string To);

        /// <summary>
        /// Also names endpoints by string, but pins each end to a ConnectorLocation.
        /// </summary>
        [DispId(104)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConnector AddConnectorWithLocation(
          [In] [MarshalAs(UnmanagedType.BStr)] string From,
          [In] ConnectorLocation FromLocation,
          [In] [MarshalAs(UnmanagedType.BStr)] string To,
          [In] ConnectorLocation ToLocation);

        /// <summary>
        /// Takes the CItem objects themselves instead of strings, so a caller can join items it
        /// holds from AddCommand without any lookup by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(105)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConnector AddConnectorDirect(
          [In] [MarshalAs(UnmanagedType.Interface)] CItem From,
          [In] ConnectorLocation FromLocation,
          [In] [MarshalAs(UnmanagedType.Interface)] CItem To,
          [In] ConnectorLocation ToLocation);
    }

    /// <summary>
    /// Extends IRawDataTable3 and adds the members below, which use their own DispIds from 1 to
    /// 526; renumbering them breaks late-bound callers.
    /// </summary>
    [Guid("5CEF22A4-BC6F-4961-A9ED-EBFBCD9437C1")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IRawDataTable4 : IRawDataTable3
    {
        /// <summary>
        /// Returns the rendered table as one BSTR, so the data and formatting setters below need to
        /// run first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Render();

        /// <summary>
        /// Write-only put with no getter here, so the command cannot be read back through this
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        [DispId(2)]
        void let_Command([In] [MarshalAs(UnmanagedType.Interface)] ISBDCommand pVal);

        /// <summary>
        /// Supplies the whole table's data as a CCachedDataReader, where AddDataGroup below adds
        /// named groups one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [SpecialName]
        [DispId(3)]
        void let_DataSource([In] [MarshalAs(UnmanagedType.Interface)] CCachedDataReader pVal);

        /// <summary>
        /// Returns a VARIANT, and ControlArea is an in/out VARIANT because of ref, so the callee
        /// may replace the caller's object.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DrillDown(
          [In] int DataIndex,
          [In] [MarshalAs(UnmanagedType.Struct)] ref object ControlArea);

        /// <summary>
        /// Title and Subtitle both take a CHeadline, under DispIds 102 and 103.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(102)]
        [SpecialName]
        void let_Title([In] [MarshalAs(UnmanagedType.Interface)] CHeadline pVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(103)]
        [SpecialName]
        void let_Subtitle([In] [MarshalAs(UnmanagedType.Interface)] CHeadline pVal);

        /// <summary>
        /// Two separate fixed slots for command-button links, DispIds 105 and 106.
        /// </summary>
        [SpecialName]
        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void let_RelatedLink1([In] [MarshalAs(UnmanagedType.Interface)] ISBDCommandButton pVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(106)]
        [SpecialName]
        void let_RelatedLink2([In] [MarshalAs(UnmanagedType.Interface)] ISBDCommandButton pVal);

        /// <summary>
        /// Adds a named group of rows from its own reader.
        /// </summary>
        [DispId(201)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void AddDataGroup(
          [In] [MarshalAs(UnmanagedType.BStr)] string Name,
          [In] [MarshalAs(UnmanagedType.Interface)] CCachedDataReader Data);

        /// <summary>
        /// Same as AddDataGroup plus ShowCount; by COM interop default the bool crosses as
        /// VARIANT_BOOL.
        /// </summary>
        [DispId(300)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void AddDataGroup2(
          [In] [MarshalAs(UnmanagedType.BStr)] string Name,
          [In] [MarshalAs(UnmanagedType.Interface)] CCachedDataReader Data,
          [In] bool ShowCount);

        /// <summary>
        /// Colours and font size are plain ints, with no conversion on the managed side.
        /// </summary>
        [DispId(508)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void HighlightRow(
          [In] int TextColor,
          [In] int BackColor,
          [In] int FontSize);

        [DispId(516)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void DataFontAndColor(
          [In] int TextColor,
          [In] int BackColor,
          [In] int FontSize);

        /// <summary>
        /// Both int arrays marshal as SAFEARRAYs by the default COM array rules.
        /// </summary>
        [DispId(523)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void IndividualDrilldown(
          [In] int[] RowIndex,
          [In] int[] FieldIndex);

        /// <summary>
        /// Takes two colours as ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(525)]
        void AlternatingRowColors(
          [In] int FirstColor,
          [In] int SecondColor);

        /// <summary>
        /// Takes a header gradient start and end colour plus header text colour and font size, all
        /// as ints.
        /// </summary>
        [DispId(526)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void HeaderGradientColorsAndFontSize(
          [In] int StartColor,
          [In] int EndColor,
          [In] int TextColor,
          [In] int FontSize);
    }

    /// <summary>
    /// Describes one column: title, field, alignment, format flags, CSS classes and format string,
    /// each readable and writable by DispIds 1 to 7.
    /// </summary>
    [Guid("7E70BBF3-6386-4B41-922E-CAD652CDB719")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IRawDataTableColumn
    {
        /// <summary>
        /// Both accessors keep DispId 1, so late-bound get and put use one member.
        /// </summary>
        [DispId(1)]
        string Title { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(2)]
        string Field { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// Alignment and FormatFlags use the enum types from the referenced libraries and are
        /// marshalled as integers.
        /// </summary>
        [DispId(3)]
        TableAlignment Alignment { [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(3)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(4)]
        TableFormatFlags FormatFlags { [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(4)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(5)]
        string NegativeCssClass { [DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(5)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(6)]
        string CssClass { [DispId(6)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(6)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(7)]
        string FormatString { [DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(7)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
    }

    /// <summary>
    /// Extends the column with a drill-down image.
    /// </summary>
    [Guid("4B121D90-E7B6-4FE7-87F0-DAADA3F97FA0")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IRawDataTableColumn2 : IRawDataTableColumn
    {
        /// <summary>
        /// The base properties are redeclared with `new` in the same order, so they take this
        /// interface's first slots and DrillDownImage comes after them; reordering shifts every
        /// slot.
        /// </summary>
        [DispId(1)]
        new string Title { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(2)]
        new string Field { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(3)]
        new TableAlignment Alignment { [DispId(3)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(3)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(4)]
        new TableFormatFlags FormatFlags { [DispId(4)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(4)] [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(5)]
        new string NegativeCssClass { [DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(5)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(6)]
        new string CssClass { [DispId(6)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(6)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        [DispId(7)]
        new string FormatString { [DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(7)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }

        /// <summary>
        /// The one new member, DispId 8, follows the seven redeclared properties.
        /// </summary>
        [DispId(8)]
        string DrillDownImage { [DispId(8)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; [DispId(8)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] set; }
    }

    /// <summary>
    /// Only Add is declared here, under DispId 2, so this view cannot enumerate or remove columns.
    /// </summary>
    [Guid("6D6310C7-171D-4D5D-ABF9-E6DD9DAA7A0A")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IRawDataTableColumns
    {
        /// <summary>
        /// Accepts the base column interface, so a column exposed as IRawDataTableColumn2 can also
        /// be passed.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Add([In] [MarshalAs(UnmanagedType.Interface)] IRawDataTableColumn Column);
    }

    /// <summary>
    /// A row and cell formatting hook that receives the current data reader plus a late-bound
    /// property object.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("EB246DAD-7446-41A3-9789-F4650CF1D8FD")]
    [ComImport]
    public interface IRawDataTableFormatter
    {
        /// <summary>
        /// Properties is marshalled as IDispatch, so any settings on it are reached by late
        /// binding.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void FormatRow(
          [In] [MarshalAs(UnmanagedType.Interface)] CCachedDataReader Data,
          [In] [MarshalAs(UnmanagedType.IDispatch)] object Properties);

        /// <summary>
        /// Like FormatRow, but also receives the column being formatted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void FormatCell(
          [In] [MarshalAs(UnmanagedType.Interface)] CCachedDataReader Data,
          [In] [MarshalAs(UnmanagedType.Interface)] IRawDataTableColumn Column,
          [In] [MarshalAs(UnmanagedType.IDispatch)] object Properties);
    }
}
