/*
 * Hooks a caller-supplied delegate into the v24 admin library's discovery notifications. The
 * constructor registers its function pointer at once, and Unregister removes the registration.
 * Only the v24 library is used here, whatever version a ControlClient connected with.
 */
using System;
using System.Runtime.InteropServices;

namespace teldaLix
{
    public class DiscoveryClient
    {
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "RegisterDiscoveryCallback")]
        extern static void RegisterDiscoveryCallback_v24( [In] IntPtr callback );
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "UnregisterDiscoveryCallback")]
        extern static void UnregisterDiscoveryCallback_v24();

        public DiscoveryClient( DiscoveryMessageDelegate discoveryMessageDelegate )
        {
            // Only the function pointer is handed to the library. This class keeps no field
            // referring to the delegate object.
            RegisterDiscoveryCallback_v24( Marshal.GetFunctionPointerForDelegate(discoveryMessageDelegate) );
        }

        public void Unregister()
        {
            UnregisterDiscoveryCallback_v24();
        }

        /// <summary>
        /// Each string arrives as ANSI text. The parameters match DiscoveryMessage, where
        /// messageType and param are typed as enums.
        /// </summary>
        public delegate void DiscoveryMessageDelegate([MarshalAs(UnmanagedType.LPStr)] String sourceIp,
                                   uint messageType,
                                   uint param,
                                   uint startupFlags,
                                   uint flags,
                                   [MarshalAs(UnmanagedType.LPStr)] String version,
                                   [MarshalAs(UnmanagedType.LPStr)] String connectedToIp,
                                   short dsHostedCompanies,
                                   uint processUpTimeMins,
                                   [MarshalAs(UnmanagedType.LPStr)] String machineName);
    }
}
