// The declarations of the NordeLor type library that the other files name but no file holds: the
// coclass interfaces (each under the IID of its coclass's default interface), IRawDataTableColumn3,
// the event interfaces of the five event providers, and the providers' Finalize cleanup.
// ISBDControl is the desktop's control interface.
global using ISBDControl = CalbeTroPlatformUIInterfaces.ISBDControl;

using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NordeLor
{
    /// <summary>
    /// CoClass lets "new CGraph()" create CGraphClass and cast it to this interface, so the GUID
    /// must be one the coclass answers QueryInterface for.
    /// </summary>
    [ComImport, Guid("A6D7E20F-7B32-434A-A3B5-93EF477A4511"), CoClass(typeof(CGraphClass))]
    public interface CGraph : IGraph7 { }

    [ComImport, Guid("628F5C82-C1AC-4A00-9B2F-1FA877E3908C"), CoClass(typeof(CHeadlineClass))]
    public interface CHeadline : IHeadline { }

    [ComImport, Guid("40816C94-67AE-4F07-815A-C280E35CF967"), CoClass(typeof(CHeadlineGroupClass))]
    public interface CHeadlineGroup : IHeadlineGroup2 { }

    [ComImport, Guid("9391F9E8-4459-4456-8CB9-E92193E414DF"), CoClass(typeof(CHeadlinesClass))]
    public interface CHeadlines : IHeadlines { }

    /// <summary>
    /// Deriving from _IHyperlinkEvents_Event gives the coclass interface its events. Adding a
    /// handler goes to the event provider named on that interface.
    /// </summary>
    [ComImport, Guid("C7D2F1FF-4498-4BB8-9780-8B609A08F37B"), CoClass(typeof(CHyperlinkClass))]
    public interface CHyperlink : IHyperlink2, _IHyperlinkEvents_Event { }

    [ComImport, Guid("A38BE7BE-01F5-4182-9A7B-721215AD003A"), CoClass(typeof(CItemClass))]
    public interface CItem : IItem { }

    [ComImport, Guid("E7102B92-93FF-400E-8ECE-FAAAAB0BF8AC"), CoClass(typeof(CItemsClass))]
    public interface CItems : IItems { }

    [ComImport, Guid("3FBD05DA-14D2-4921-880E-B33232FBE74A"), CoClass(typeof(CLinkPanelClass))]
    public interface CLinkPanel : ILinkPanel, _ILinkPanelEvents_Event { }

    [ComImport, Guid("2A35483C-8DEA-4551-B3D8-256DD3EA996D"), CoClass(typeof(CPanelsClass))]
    public interface CPanels : IPanels { }

    /// <summary>
    /// The third column interface, CRawDataTableColumnClass's default; its own members and IID are not
    /// in the files, so neither it nor the coclass interface can be an imported COM type.
    /// </summary>
    public interface IRawDataTableColumn3 : IRawDataTableColumn2 { }

    /// <summary>
    /// With no ComImport or CoClass, "new CRawDataTableColumn()" does not compile, and a cast to it
    /// is not a COM QueryInterface.
    /// </summary>
    public interface CRawDataTableColumn : IRawDataTableColumn3 { }

    [ComImport, Guid("6D6310C7-171D-4D5D-ABF9-E6DD9DAA7A0A"), CoClass(typeof(CRawDataTableColumnsClass))]
    public interface CRawDataTableColumns : IRawDataTableColumns { }

    [ComImport, Guid("FED3F0E2-3EDB-4183-BB8E-765CEA9BE1D7"), CoClass(typeof(CRelatedLinksClass))]
    public interface CRelatedLinks : IRelatedLinks2, _IRelatedLinksEvents_Event { }

    [ComImport, Guid("6EE08C74-3E95-4286-B350-D13B7AA064B2"), CoClass(typeof(CWorkflowClass))]
    public interface CWorkflow : IWorkflow2, _IWorkflowEvents_Event { }

    [ComImport, Guid("373A58DF-2C6A-43A6-BD41-5CBCC3F848D2"), CoClass(typeof(CConnectorClass))]
    public interface CConnector : IConnector2 { }

    [ComImport, Guid("55E6C5C4-73CB-4F20-9EE6-FF520E558516"), CoClass(typeof(CConnectorsClass))]
    public interface CConnectors : IConnectors { }

    [ComImport, Guid("AAA1686C-A646-46D8-AE84-F87C560DC176"), CoClass(typeof(CDashboardCallbackClass))]
    public interface CDashboardCallback : IDashboardCallback { }

    /// <summary>The dashboard's collections; the native side hands them out, no class creates them.</summary>
    [ComImport, Guid("F383DBC8-A987-4C14-9F21-4F08872C6824")]
    public interface CDataSources : IDataSources { }

    [ComImport, Guid("18E6DA30-DCA2-4F05-8DEA-23DF3B138C91")]
    public interface CDataReaders : IDataReaders { }

    // Event source interfaces; the IIDs are those the providers look up. Only the workflow's event is known.
    [ComImport, Guid("A0D1CB87-ED4D-4B14-825A-8F4BD40CA5C2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _ILinkPanelEvents { }

    [ComImport, Guid("0D7D3872-CBEE-4EF0-9EC6-A9543940799F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IHyperlinkEvents { }

    [ComImport, Guid("9EDBACF1-B83D-49CD-B915-BDCDC12312BC"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IDashboardEvents { }

    [ComImport, Guid("A1058FF6-73FB-4855-B8EF-BDCC7019BF9B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IRelatedLinksEvents { }

    /// <summary>
    /// ComEventInterface pairs the source interface with its provider. The runtime creates that
    /// provider on first subscription, and ComVisible(false) keeps the interface off COM.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(_ILinkPanelEvents), typeof(_ILinkPanelEvents_EventProvider))]
    public interface _ILinkPanelEvents_Event { }

    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(_IHyperlinkEvents), typeof(_IHyperlinkEvents_EventProvider))]
    public interface _IHyperlinkEvents_Event { }

    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(_IDashboardEvents), typeof(_IDashboardEvents_EventProvider))]
    public interface _IDashboardEvents_Event { }

    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(_IRelatedLinksEvents), typeof(_IRelatedLinksEvents_EventProvider))]
    public interface _IRelatedLinksEvents_Event { }

    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(_IWorkflowEvents), typeof(_IWorkflowEvents_EventProvider))]
    public interface _IWorkflowEvents_Event
    {
        event _IWorkflowEvents_InfoImageClickEventHandler InfoImageClick;
    }

    // Dispose's cleanup: unadvise every sink and release the connection point, errors ignored.
    internal sealed partial class _ILinkPanelEvents_EventProvider
    {
        /// <summary>
        /// The cookie passed to Unadvise is the one each sink helper kept from its Advise; a wrong
        /// cookie would detach nothing.
        /// </summary>
        private void Finalize() { EventProviders.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, s => ((_ILinkPanelEvents_SinkHelper)s).m_dwCookie); }
    }

    internal sealed partial class _IHyperlinkEvents_EventProvider
    {
        private void Finalize() { EventProviders.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, s => ((_IHyperlinkEvents_SinkHelper)s).m_dwCookie); }
    }

    internal sealed partial class _IDashboardEvents_EventProvider
    {
        private void Finalize() { EventProviders.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, s => ((_IDashboardEvents_SinkHelper)s).m_dwCookie); }
    }

    internal sealed partial class _IRelatedLinksEvents_EventProvider
    {
        private void Finalize() { EventProviders.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, s => ((_IRelatedLinksEvents_SinkHelper)s).m_dwCookie); }
    }

    internal sealed partial class _IWorkflowEvents_EventProvider
    {
        private void Finalize() { EventProviders.Release(this, ref m_ConnectionPoint, m_aEventSinkHelpers, s => ((_IWorkflowEvents_SinkHelper)s).m_dwCookie); }
    }

    internal static class EventProviders
    {
        /// <summary>
        /// Unadvises every sink, releases the connection point, and nulls the caller's field. Any
        /// exception ends the work where it occurred and is swallowed.
        /// </summary>
        internal static void Release(object provider, ref System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint, System.Collections.ArrayList sinks, Func<object, int> cookie)
        {
            // Locks the provider object, so code locking the same object cannot see the connection
            // point half released.
            Monitor.Enter(provider);
            try
            {
                // Null means never advised or already released, so a second call does nothing.
                if (connectionPoint == null)
                    return;
                foreach (object sink in sinks)
                    connectionPoint.Unadvise(cookie(sink));
                Marshal.ReleaseComObject(connectionPoint);
                // Nulling the field through ref makes any later Release return at the check above.
                connectionPoint = null;
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(provider);
            }
        }
    }
}
