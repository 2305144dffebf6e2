/*
 * Declares the COM interop interfaces that managed code uses to drive a native dashboard component
 * over dual (vtable and IDispatch) interfaces. A page (the IDashboardPage family) exposes panels,
 * data readers, data sources and grid size, and renders itself to a string. A dashboard (the
 * IDashboard family) holds an application object and a page, refreshes and prints it, and builds
 * headlines from cached data readers. IDashboardCallback declares the methods the dashboard calls
 * back into, such as refresh, drill-down and the print start and finish pair. Numbered versions
 * inherit their predecessor and repeat its members in the same order before adding new ones,
 * because a ComImport interface's vtable slots follow its own declaration order.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace NordeLor
{
	/// <summary>
	/// Summary description for IDashboardCallback.
	/// </summary>
	[Guid("AAA1686C-A646-46D8-AE84-F87C560DC176")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDashboardCallback
	{
		/// <summary>
		/// Late-bound callers reach each method by these DispIds, so a number must match the one
		/// the native side uses; renumbering breaks dispatch calls even when vtable calls still
		/// work.
		/// </summary>
		[DispId(1)]
		void Refresh();

		/// <summary>
		/// ControlArea is marshaled as a VARIANT (UnmanagedType.Struct on object), so any
		/// automation-compatible value can be passed; PageItem and DataIndex are plain 32-bit
		/// integers.
		/// </summary>
		[DispId(2)]
		void DrillDown([In] int PageItem, [In] int DataIndex, [In, MarshalAs(UnmanagedType.Struct)] object ControlArea);

		[DispId(3)]
		void RelatedLink1([In] int PageItem);

		[DispId(4)]
		void RelatedLink2([In] int PageItem);

		[DispId(5)]
		void Print();

		/// <summary>
		/// The ids jump from 5 to 7; dispatch looks ids up by value, not position, so the gap does
		/// not shift any method.
		/// </summary>
		[DispId(7)]
		void StartingPrint();

		[DispId(8)]
		void FinishedPrint();	

		[DispId(9)]
		void Cursor();
	}

	/// <summary>
	/// Summary description for IDashboard4.
	/// </summary>
	[Guid("07BB8217-CF05-438F-930C-A861DB93EAC4")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[DefaultMember("Name")]
	public interface IDashboard4 : IDashboard3
	{
		#region Methods
		#region Inherited from IDashboard
		/// <summary>
		/// DispId 0 is the standard value id; together with DefaultMember("Name") it makes Name the
		/// default member for late-bound callers, and it is repeated here so it keeps its vtable
		/// slot in this interface.
		/// </summary>
		[DispId(0)]
		string Name
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// ComAliasName only records the type-library alias of the handle type; the value still
		/// arrives as a pointer-sized IntPtr.
		/// </summary>
		[ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
		[DispId(1)]
		IntPtr hWnd
		{
			[DispId(1)]
			[return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
			get;
		}

		/// <summary>
		/// The property and let_Application share DispId 101, so dispatch callers see one
		/// Application member while vtable callers get separate slots for the property accessors
		/// and the let method.
		/// </summary>
		CalbeTroPlatformInterfaces.ISBDApplication Application
		{
			[DispId(101)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(101)]
			[param: In, MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(101)]
		void let_Application([MarshalAs(UnmanagedType.Interface), In] CalbeTroPlatformInterfaces.ISBDApplication pVal);

		/// <summary>
		/// Page follows the same pattern as Application, with the property and let_Page sharing
		/// DispId 102.
		/// </summary>
		IDashboardPage Page
		{
			[DispId(102)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(102)]
			[param: In, MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(102)]
		void let_Page([MarshalAs(UnmanagedType.Interface), In] IDashboardPage pVal);

		[DispId(103)]
		void RefreshPage();

		/// <summary>
		/// Headline is a by-reference interface pointer marked [In], which limits marshaling to the
		/// inbound direction.
		/// </summary>
		[DispId(104)]
		void CreateHeadline([MarshalAs(UnmanagedType.BStr), In] string Title, [MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.CCachedDataReader DataSource, [In, MarshalAs(UnmanagedType.Interface)] ref CHeadline Headline);
		#endregion

		/// <summary>
		/// Print, with DispId 200, is the first member that IDashboard2 adds beyond IDashboard.
		/// </summary>
		[DispId(200)]
		void Print();

		/// <summary>
		/// Locale, added by IDashboard3, is an unsigned 32-bit value read and written through
		/// DispId 300.
		/// </summary>
		[DispId(300)]
		uint Locale
		{
			[DispId(300)]
			get;
			[DispId(300)]
			[param: In]
			set;
		}

		/// <summary>
		/// CreateHeadline2 takes the same title and cached reader as CreateHeadline but an
		/// IHeadline2 reference, under the new DispId 400.
		/// </summary>
		[DispId(400)]
		void CreateHeadline2([MarshalAs(UnmanagedType.BStr), In] string Title, [MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.CCachedDataReader DataSource, [In, MarshalAs(UnmanagedType.Interface)] ref IHeadline2 Headline);
		#endregion
	}

	/// <summary>
	/// Summary description for IDashboard3.
	/// </summary>
	[Guid("53E4E668-9083-489A-A49E-E26047017D58")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[DefaultMember("Name")]
	public interface IDashboard3 : IDashboard2
	{
		#region Methods
		#region Inherited from IDashboard
		/// <summary>
		/// IDashboard3 repeats the IDashboard block first so its slots line up with the inherited
		/// layout before Print and Locale.
		/// </summary>
		[DispId(0)]
		string Name
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
		[DispId(1)]
		IntPtr hWnd
		{
			[DispId(1)]
			[return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
			get;
		}		

		CalbeTroPlatformInterfaces.ISBDApplication Application
		{
			[DispId(101)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(101)]
			[param: In, MarshalAs(UnmanagedType.Interface)]
			set;
		}
			
		[DispId(101)]
		void let_Application([MarshalAs(UnmanagedType.Interface), In] CalbeTroPlatformInterfaces.ISBDApplication pVal);

		IDashboardPage Page
		{
			[DispId(102)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(102)]
			[param: In, MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(102)]
		void let_Page([MarshalAs(UnmanagedType.Interface), In] IDashboardPage pVal);

		[DispId(103)]
		void RefreshPage();

		[DispId(104)]
		void CreateHeadline([MarshalAs(UnmanagedType.BStr), In] string Title, [MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.CCachedDataReader DataSource, [In, MarshalAs(UnmanagedType.Interface)] ref CHeadline Headline);
		#endregion

		/// <summary>
		/// Print is repeated here so that it keeps its place between the inherited block and the
		/// newly added Locale.
		/// </summary>
		[DispId(200)]
		void Print();
		#endregion

		#region Properties
		[DispId(300)]
		uint Locale
		{
			[DispId(300)]
			get;
			[DispId(300)]
			[param: In]
			set;
		}
		#endregion
	}

	/// <summary>
	/// Summary description for IDashboard2.
	/// </summary>
	[Guid("9A6A75B8-23C6-46D5-86B9-C882EC6BB242")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[DefaultMember("Name")]
	public interface IDashboard2 : IDashboard
	{
		#region Methods
		#region Inherited from IDashboard
		/// <summary>
		/// IDashboard2 repeats the full IDashboard member list before adding Print.
		/// </summary>
		[DispId(0)]
		string Name
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
		[DispId(1)]
		IntPtr hWnd
		{
			[DispId(1)]
			[return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
			get;
		}		

		CalbeTroPlatformInterfaces.ISBDApplication Application
		{
			[DispId(101)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(101)]
			[param: In, MarshalAs(UnmanagedType.Interface)]
			set;
		}
			
		[DispId(101)]
		void let_Application([MarshalAs(UnmanagedType.Interface), In] CalbeTroPlatformInterfaces.ISBDApplication pVal);

		IDashboardPage Page
		{
			[DispId(102)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(102)]
			[param: In, MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(102)]
		void let_Page([MarshalAs(UnmanagedType.Interface), In] IDashboardPage pVal);

		[DispId(103)]
		void RefreshPage();

		[DispId(104)]
		void CreateHeadline([MarshalAs(UnmanagedType.BStr), In] string Title, [MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.CCachedDataReader DataSource, [In, MarshalAs(UnmanagedType.Interface)] ref CHeadline Headline);
		#endregion

		[DispId(200)]
		void Print();
		#endregion
	}

	/// <summary>
	/// Summary description for IDashboard.
	/// </summary>
	[Guid("7067680C-77D6-4799-9A23-C6F3492FE9D7")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[DefaultMember("Name")]
	public interface IDashboard : ISBDControl
	{
		#region Methods
		#region Inherited from ISBDControl
		/// <summary>
		/// Name and hWnd are repeated from ISBDControl so that they lead this interface's vtable.
		/// </summary>
		[DispId(0)]
		string Name
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
		[DispId(1)]
		IntPtr hWnd
		{
			[DispId(1)]
			[return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
			get;
		}
		#endregion

		/// <summary>
		/// Application is the first member that IDashboard adds after the ISBDControl block.
		/// </summary>
		CalbeTroPlatformInterfaces.ISBDApplication Application
		{
			[DispId(101)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(101)]
			[param: In, MarshalAs(UnmanagedType.Interface)]
			set;
		}
		
		[DispId(101)]
		void let_Application([MarshalAs(UnmanagedType.Interface), In] CalbeTroPlatformInterfaces.ISBDApplication pVal);

		IDashboardPage Page
		{
			[DispId(102)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(102)]
			[param: In, MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(102)]
		void let_Page([MarshalAs(UnmanagedType.Interface), In] IDashboardPage pVal);

		[DispId(103)]
		void RefreshPage();

		[DispId(104)]
		void CreateHeadline([MarshalAs(UnmanagedType.BStr), In] string Title, [MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.CCachedDataReader DataSource, [In, MarshalAs(UnmanagedType.Interface)] ref CHeadline Headline);
		#endregion
	}

	/// <summary>
	/// Summary description for IDataSources.
	/// </summary>
	[Guid("F383DBC8-A987-4C14-9F21-4F08872C6824")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDataSources
	{
		/// <summary>
		/// The DispIds of IDataSources start at 2; Add takes an IDataSource, and Open and Close
		/// take no arguments.
		/// </summary>
		[DispId(2)]
		void Add([MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.IDataSource DataReader);

		[DispId(3)]
		void Open();

		[DispId(4)]
		void Close();
	}

	/// <summary>
	/// Summary description for IDataReaders.
	/// </summary>
	[Guid("18E6DA30-DCA2-4F05-8DEA-23DF3B138C91")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDataReaders
	{
		/// <summary>
		/// Unlike IDataSources.Add, this Add takes a CCachedDataReader, the type that AddDataReader
		/// returns.
		/// </summary>
		[DispId(2)]
		void Add([MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.CCachedDataReader DataReader);

		[DispId(3)]
		void Refresh();
	}

	/// <summary>
	/// Summary description for IDashboardPage3.
	/// </summary>
	[Guid("7136D709-2EC8-4A0E-87A9-4AE0BD002672")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDashboardPage3 : IDashboardPage2
	{
		#region Methods
		#region Inherited from IDashboardPage
		/// <summary>
		/// IDashboardPage3 repeats the first five IDashboardPage members and declares none of its
		/// own.
		/// </summary>
		[DispId(1)]
		CPanels Panels
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(2)]
		CDataReaders DataReaders
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(3)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Render();

		/// <summary>
		/// AddDataReader takes a plain IDataReader and returns a CCachedDataReader, the type
		/// accepted by IDataReaders.Add and by the CreateHeadline methods.
		/// </summary>
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CalbeTroDatasource.CCachedDataReader AddDataReader([MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.IDataReader DataReader);

		[DispId(5)]
		void Refresh();
		#endregion
		#endregion
	}

	/// <summary>
	/// Summary description for IDashboardPage2.
	/// </summary>
	[Guid("E88CF26E-F672-4106-A94F-9EB0B404B5DE")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDashboardPage2 : IDashboardPage
	{
		#region Inherited from IDashboardPage
		[DispId(1)]
		CPanels Panels
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(2)]
		CDataReaders DataReaders
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(3)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Render();

		[DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CalbeTroDatasource.CCachedDataReader AddDataReader([MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.IDataReader DataReader);

		[DispId(5)]
		void Refresh();

		/// <summary>
		/// Columns and Rows are signed integers, and no range is enforced on the managed side.
		/// </summary>
		[DispId(6)]
		int Columns
		{
			[DispId(6)]
			get;
			[DispId(6)]
			[param: In]
			set;
		}

		[DispId(7)]
		int Rows
		{
			[DispId(7)]
			get;
			[DispId(7)]
			[param: In]
			set;
		}

		[DispId(8)]
		CDataSources DataSources
		{
			[DispId(8)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		#endregion

		#region Properties
		/// <summary>
		/// PrintLandscape uses DispId 10, leaving 9 unused in this interface.
		/// </summary>
		[DispId(10)]
		bool PrintLandscape
		{
			[DispId(10)]
			get;
			[DispId(10)]
			[param: In]
			set;
		}
		#endregion
	}

	/// <summary>
	/// Summary description for IDashboardPage.
	/// </summary>
	[Guid("BF4BDE7F-4BA9-4144-8A5F-65F6E873C7D9")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDashboardPage
	{
		/// <summary>
		/// The base page interface numbers its members 1 to 8 in declaration order, and the derived
		/// page interfaces reuse those ids.
		/// </summary>
		[DispId(1)]
		CPanels Panels
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(2)]
		CDataReaders DataReaders
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Render returns a BSTR, which the marshaler converts to a managed string.
		/// </summary>
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string Render();

		[DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CalbeTroDatasource.CCachedDataReader AddDataReader([MarshalAs(UnmanagedType.Interface), In] CalbeTroDatasource.IDataReader DataReader);

		[DispId(5)]
		void Refresh();

		[DispId(6)]
		int Columns
		{
			[DispId(6)]
			get;
			[DispId(6)]
			[param: In]
			set;
		}

		[DispId(7)]
		int Rows
		{
			[DispId(7)]
			get;
			[DispId(7)]
			[param: In]
			set;
		}

		/// <summary>
		/// DataSources has only a getter, so callers change the collection through IDataSources
		/// rather than replacing it.
		/// </summary>
		[DispId(8)]
		CDataSources DataSources
		{
			[DispId(8)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
