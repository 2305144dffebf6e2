/*
 * Wraps a COM component's connection-point events, border enumerations and creatable coclasses so
 * .NET code can use them. Each event provider takes an object that must implement
 * IConnectionPointContainer and finds the matching connection point only when it is first needed.
 * A sink helper is registered with Advise, and the cookie it gets back is kept so Unadvise can
 * later drop that exact registration. The workflow provider is the one with an event: each added
 * handler gets its own helper. When the last one is removed, the connection point is released and
 * the next add looks it up again.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
namespace NordeLor
{
	/// <summary>
	/// ClassInterfaceType.None means COM sees this object only through the sink interface it
	/// implements, and FHidden keeps the type out of type browsers. It holds no handler delegates,
	/// only the registration cookie.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _ILinkPanelEvents_SinkHelper : _ILinkPanelEvents
	{
		/// <summary>
		/// Cookie returned by IConnectionPoint.Advise for this helper; it stays 0 until the helper
		/// is registered.
		/// </summary>
		public int m_dwCookie;

		internal _ILinkPanelEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
		}
	}

	internal sealed partial class _ILinkPanelEvents_EventProvider : _ILinkPanelEvents_Event, IDisposable
	{
		/// <summary>
		/// Container the provider was built from; Init asks it for the connection point of the link
		/// panel event interface.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// One sink helper per registration. It stays null until Init runs, so code that reads it
		/// must check for null.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Connection point found by Init; null before the first lookup.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Looks up the connection point and creates an empty helper list. If FindConnectionPoint
		/// fails, its error surfaces as an exception before either field is assigned, so both stay
		/// as they were.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// The 16 bytes are the source interface's IID in the byte order the Guid(byte[])
			// constructor expects; the array must be exactly 16 long or the constructor throws.
			Guid guid = new Guid(new byte[]
			{
				135,
				203,
				209,
				160,
				77,
				237,
				20,
				75,
				130,
				90,
				143,
				75,
				212,
				12,
				165,
				194
			});
			// FindConnectionPoint returns no value here, so a failing HRESULT from the container
			// becomes a .NET exception instead of a null result.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
			this.m_ConnectionPoint = connectionPoint;
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Only stores the container and makes no COM calls. The cast throws InvalidCastException
		/// when the object does not expose IConnectionPointContainer.
		/// </summary>
		public _ILinkPanelEvents_EventProvider(object connectionPointContainer)
		{
			this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer;
		}

		/// <summary>
		/// Runs cleanup through Finalize, then GC.SuppressFinalize stops the garbage collector from
		/// running finalization for this object a second time.
		/// </summary>
		public void Dispose()
		{
			this.Finalize();
			GC.SuppressFinalize(this);
		}
	}

	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IHyperlinkEvents_SinkHelper : _IHyperlinkEvents
	{
		/// <summary>
		/// Cookie from Advise, used to identify this registration to Unadvise.
		/// </summary>
		public int m_dwCookie;

		internal _IHyperlinkEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
		}
	}

	internal sealed partial class _IHyperlinkEvents_EventProvider : _IHyperlinkEvents_Event, IDisposable
	{
		/// <summary>
		/// Same lazy lookup scheme as the link panel provider, applied to the hyperlink event
		/// interface.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		private System.Collections.ArrayList m_aEventSinkHelpers;

		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// IID bytes for the hyperlink source interface, in Guid byte-array order.
			Guid guid = new Guid(new byte[]
			{
				114,
				56,
				125,
				13,
				238,
				203,
				240,
				78,
				158,
				198,
				169,
				84,
				57,
				64,
				121,
				159
			});
			this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
			this.m_ConnectionPoint = connectionPoint;
			// Created together with the connection point, so a non-null list means Init has
			// succeeded.
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		public _IHyperlinkEvents_EventProvider(object connectionPointContainer)
		{
			this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer;
		}

		public void Dispose()
		{
			this.Finalize();
			GC.SuppressFinalize(this);
		}
	}

	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IDashboardEvents_SinkHelper : _IDashboardEvents
	{
		public int m_dwCookie;

		internal _IDashboardEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
		}
	}

	internal sealed partial class _IDashboardEvents_EventProvider : _IDashboardEvents_Event, IDisposable
	{
		/// <summary>
		/// Container for the dashboard event source; the connection point is looked up from it only
		/// inside Init.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		private System.Collections.ArrayList m_aEventSinkHelpers;

		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// IID bytes for the dashboard source interface, in Guid byte-array order.
			Guid guid = new Guid(new byte[]
			{
				241,
				172,
				219,
				158,
				61,
				184,
				205,
				73,
				185,
				21,
				189,
				205,
				193,
				35,
				18,
				188
			});
			this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
			this.m_ConnectionPoint = connectionPoint;
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		public _IDashboardEvents_EventProvider(object connectionPointContainer)
		{
			this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer;
		}

		public void Dispose()
		{
			this.Finalize();
			GC.SuppressFinalize(this);
		}
	}

	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IRelatedLinksEvents_SinkHelper : _IRelatedLinksEvents
	{
		public int m_dwCookie;

		internal _IRelatedLinksEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
		}
	}

	internal sealed partial class _IRelatedLinksEvents_EventProvider : _IRelatedLinksEvents_Event, IDisposable
	{
		/// <summary>
		/// Container for the related links event source; lookup waits until Init.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		private System.Collections.ArrayList m_aEventSinkHelpers;

		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// IID bytes for the related links source interface, in Guid byte-array order.
			Guid guid = new Guid(new byte[]
			{
				246,
				143,
				5,
				161,
				251,
				115,
				85,
				72,
				184,
				239,
				189,
				204,
				112,
				25,
				191,
				155
			});
			this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
			this.m_ConnectionPoint = connectionPoint;
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		public _IRelatedLinksEvents_EventProvider(object connectionPointContainer)
		{
			this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer;
		}

		public void Dispose()
		{
			this.Finalize();
			GC.SuppressFinalize(this);
		}
	}

	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _IWorkflowEvents_SinkHelper : _IWorkflowEvents
	{
		/// <summary>
		/// Handler this helper forwards InfoImageClick calls to. Each helper carries exactly one
		/// handler, and the remove accessor finds helpers by comparing it.
		/// </summary>
		public _IWorkflowEvents_InfoImageClickEventHandler m_InfoImageClickDelegate;

		public int m_dwCookie;

		/// <summary>
		/// Called by the COM source when the event fires, and forwards the item to the stored
		/// handler.
		/// </summary>
		public void InfoImageClick(CItem Item)
		{
			// The add accessor calls Advise before it assigns the delegate. An event that arrives
			// in that gap finds the field null and is dropped instead of throwing.
			if (this.m_InfoImageClickDelegate != null)
			{
				this.m_InfoImageClickDelegate(Item);
			}
		}

		internal _IWorkflowEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_InfoImageClickDelegate = null;
		}
	}

	internal sealed partial class _IWorkflowEvents_EventProvider : _IWorkflowEvents_Event, IDisposable
	{
		/// <summary>
		/// Container for the workflow event source, which is the only provider here with an event
		/// accessor.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Helpers currently advised, in the order they were added. The remove accessor sets it to
		/// null along with the connection point when the last helper goes.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;

		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// IID bytes for the workflow source interface, in Guid byte-array order.
			Guid guid = new Guid(new byte[]
			{
				20,
				131,
				80,
				22,
				204,
				9,
				36,
				69,
				128,
				19,
				21,
				114,
				193,
				27,
				222,
				134
			});
			this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
			this.m_ConnectionPoint = connectionPoint;
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Each add makes a separate COM registration, so adding the same delegate twice advises
		/// twice and needs two removes.
		/// </summary>
		public event _IWorkflowEvents_InfoImageClickEventHandler InfoImageClick
		{
			add
			{
				// Locking on the provider serializes add and remove, so Init, the list and the
				// connection point are never changed by two threads at once.
				Monitor.Enter(this);
				try
				{
					// A null connection point means either no handler has been added yet or the
					// last one was removed, so the lookup runs again here.
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					_IWorkflowEvents_SinkHelper iWorkflowEvents_SinkHelper = new _IWorkflowEvents_SinkHelper();
					int dwCookie = 0;
					// If Advise throws, the helper is never added to the list and no cookie is
					// kept.
					this.m_ConnectionPoint.Advise(iWorkflowEvents_SinkHelper, out dwCookie);
					iWorkflowEvents_SinkHelper.m_dwCookie = dwCookie;
					iWorkflowEvents_SinkHelper.m_InfoImageClickDelegate = value;
					this.m_aEventSinkHelpers.Add(iWorkflowEvents_SinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
			remove
			{
				Monitor.Enter(this);
				try
				{
					// A null list means nothing is registered, so removing a handler that was
					// never added does nothing.
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							do
							{
								_IWorkflowEvents_SinkHelper sinkHelper = (_IWorkflowEvents_SinkHelper)this.m_aEventSinkHelpers[num];
								// Only the first helper whose delegate equals the value is
								// removed; if no helper matches, the loop ends and nothing
								// changes.
								if (sinkHelper.m_InfoImageClickDelegate != null && sinkHelper.m_InfoImageClickDelegate.Equals(value))
								{
									this.m_aEventSinkHelpers.RemoveAt(num);
									// Unadvise gets the cookie saved when this helper was advised,
									// so only this registration is dropped.
									this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									// count was read before RemoveAt. For example, count 3 leaves
									// 2 helpers, so the connection point is kept; count 1 means
									// the list is now empty.
									if (count > 1)
									{
										break;
									}
									// With no handlers left, the COM reference to the connection
									// point is released and both fields are cleared, so the next
									// add calls Init.
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								else
								{
									num++;
								}
							}
							while (num < count);
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}

		public _IWorkflowEvents_EventProvider(object connectionPointContainer)
		{
			this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer;
		}

		public void Dispose()
		{
			this.Finalize();
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Values follow declaration order from 0: _sbd_bs_dashed is 0, _sbd_bs_solid is 1, up to
	/// _sbd_bs_outset at 7.
	/// </summary>
	[Guid("756f11d9-30fb-4b29-895d-1dae6ca09551")]
	public enum BorderStyle
	{
		_sbd_bs_dashed,
		_sbd_bs_solid,
		_sbd_bs_dotted,
		_sbd_bs_double,
		_sbd_bs_groove,
		_sbd_bs_ridge,
		_sbd_bs_inset,
		_sbd_bs_outset
	}

	/// <summary>
	/// Values follow declaration order from 0: _sbd_bt_none is 0, up to _sbd_bt_Bevel at 9.
	/// </summary>
	[Guid("3f174c72-5379-4660-9083-eb9f56f88ae9")]
	public enum BorderType
	{
		_sbd_bt_none,
		_sbd_bt_3dOut,
		_sbd_bt_3dIn,
		_sbd_bt_Shadow,
		_sbd_bt_Plain,
		_sbd_bt_EtchedIn,
		_sbd_bt_EtchedOut,
		_sbd_bt_FrameIn,
		_sbd_bt_Out,
		_sbd_bt_Bevel
	}

	/// <summary>
	/// ComImport coclass: creating it with new asks COM for the class with this CLSID, and the
	/// runtime forwards each extern member to that COM object.
	/// </summary>
	[ComImport]
	[Guid("c721af60-1a7f-4243-97c3-2dd5b2df2360")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	public class CConnectorClass : IConnector2, CConnector, IConnector
	{
		/// <summary>
		/// Public entry for dispatch id 1 that sets Target. It takes the value as a COM interface
		/// pointer.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void let_Target([In] [MarshalAs(UnmanagedType.Interface)] CItem pVal);

		/// <summary>
		/// Target, FromLocation, ToLocation and Path are explicit implementations, so they can only
		/// be reached through an IConnector reference, or for Target an IConnector2 one.
		/// </summary>
		extern CItem IConnector.Target
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		/// <summary>
		/// A separate explicit implementation, so IConnector2 and IConnector each have their own
		/// Target accessors even though they share the name.
		/// </summary>
		extern CItem IConnector2.Target
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		extern void IConnector.let_Target([In] [MarshalAs(UnmanagedType.Interface)] CItem pVal);

		/// <summary>
		/// FromLocation, ToLocation and Path pass enum-typed values, so they carry no interface
		/// marshaling attributes.
		/// </summary>
		extern ConnectorLocation IConnector.FromLocation
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}

		extern ConnectorLocation IConnector.ToLocation
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}

		extern ConnectorPath IConnector.Path
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}
	}

	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComImport]
	[Guid("97f97bc8-eb4c-49d4-8b1c-45dca932f12d")]
	public class CConnectorsClass : IConnectors, CConnectors
	{
		/// <summary>
		/// get_Item, let_Item and set_Item all share dispatch id 1 as the get, let and set forms of
		/// one indexed member, keyed by Index.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IConnector get_Item([In] int Index);

		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void let_Item([In] int Index, [In] [MarshalAs(UnmanagedType.Interface)] IConnector pVal);

		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void set_Item([In] int Index, [In] [MarshalAs(UnmanagedType.Interface)] IConnector pVal);

		/// <summary>
		/// Add uses dispatch id 3 and passes the connector as an interface pointer.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Add([In] [MarshalAs(UnmanagedType.Interface)] IConnector Connector);
	}

	/// <summary>
	/// Creatable coclass whose methods are forwarded by the runtime to the COM object; their
	/// dispatch ids are 1 to 5 and 7 to 9.
	/// </summary>
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("8389b3d0-eddd-471b-9f43-fcf955228029")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class CDashboardCallbackClass : IDashboardCallback, CDashboardCallback
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Refresh();

		/// <summary>
		/// ControlArea is marshaled with UnmanagedType.Struct, which sends the object as a VARIANT.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void DrillDown([In] int PageItem, [In] int DataIndex, [In] [MarshalAs(UnmanagedType.Struct)] object ControlArea);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(3)]
		public virtual extern void RelatedLink1([In] int PageItem);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(4)]
		public virtual extern void RelatedLink2([In] int PageItem);

		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Print();

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void StartingPrint();

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void FinishedPrint();

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Cursor();
	}
}
