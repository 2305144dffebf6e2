/*
 * Exposes a creatable native workflow control that builds a diagram. AddCommand places an item at
 * the given X and Y and returns it as a CItem. The AddConnector methods join two ends, given
 * either as strings or as CItem objects, and return an IConnector. Each public method has an
 * explicit IWorkflow twin that is forwarded to the same native instance. InfoImageClick surfaces
 * the native _IWorkflowEvents notification as a .NET event.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;

namespace NordeLor {
    [ComImport]
    [Guid("d183d25e-a8e9-4732-a1b1-655db625bc04")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComSourceInterfaces("NordeLor._IWorkflowEvents\0\0")]
    [DefaultMember("Name")]
    public class CWorkflowClass : CWorkflow, IWorkflow2
    {
        /// <summary>
        /// Subscribing goes through the _IWorkflowEvents source named in ComSourceInterfaces above,
        /// and the handler runs when the native control raises InfoImageClick.
        /// </summary>
        public virtual extern event _IWorkflowEvents_InfoImageClickEventHandler InfoImageClick;

        /// <summary>
        /// Dispatch IDs 101 to 105 identify these members to late-bound callers, so changing one
        /// breaks calls made by ID.
        /// </summary>
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        /// <summary>
        /// X and Y are passed by value as ints. The returned CItem is a COM interface pointer that
        /// can later be given to AddConnectorDirect as either end.
        /// </summary>
        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CItem AddCommand([In][MarshalAs(UnmanagedType.BStr)] string Command, [In] int X, [In] int Y);

        /// <summary>
        /// Both ends are plain BSTR strings, and the returned IConnector can then be adjusted
        /// through its FromLocation, ToLocation and Path properties.
        /// </summary>
        [DispId(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IConnector AddConnector([In][MarshalAs(UnmanagedType.BStr)] string From, [In][MarshalAs(UnmanagedType.BStr)] string To);

        /// <summary>
        /// Like AddConnector, but the caller also picks one of the four ConnectorLocation values
        /// for each end instead of setting them afterwards.
        /// </summary>
        [DispId(104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IConnector AddConnectorWithLocation([In][MarshalAs(UnmanagedType.BStr)] string From, [In] ConnectorLocation FromLocation, [In][MarshalAs(UnmanagedType.BStr)] string To, [In] ConnectorLocation ToLocation);

        /// <summary>
        /// Takes the CItem objects themselves instead of strings, so items returned by AddCommand
        /// can be joined directly.
        /// </summary>
        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IConnector AddConnectorDirect([In][MarshalAs(UnmanagedType.Interface)] CItem From, [In] ConnectorLocation FromLocation, [In][MarshalAs(UnmanagedType.Interface)] CItem To, [In] ConnectorLocation ToLocation);

        /// <summary>
        /// The explicit IWorkflow members repeat the public ones for callers holding IWorkflow.
        /// Both forms are forwarded to the same native instance.
        /// </summary>
        extern string IWorkflow.Name { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        extern IntPtr IWorkflow.hWnd {[MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")] get; }

        extern ISBDApplication IWorkflow.Application {[MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IWorkflow.let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern CItem IWorkflow.AddCommand([In][MarshalAs(UnmanagedType.BStr)] string Command, [In] int X, [In] int Y);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IConnector IWorkflow.AddConnector([In][MarshalAs(UnmanagedType.BStr)] string From, [In][MarshalAs(UnmanagedType.BStr)] string To);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IConnector IWorkflow.AddConnectorWithLocation([In][MarshalAs(UnmanagedType.BStr)] string From, [In] ConnectorLocation FromLocation, [In][MarshalAs(UnmanagedType.BStr)] string To, [In] ConnectorLocation ToLocation);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IConnector IWorkflow.AddConnectorDirect([In][MarshalAs(UnmanagedType.Interface)] CItem From, [In] ConnectorLocation FromLocation, [In][MarshalAs(UnmanagedType.Interface)] CItem To, [In] ConnectorLocation ToLocation);
    }
}
