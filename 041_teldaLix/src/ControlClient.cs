/*
 * Drives the Data Service's control interface through one of four native admin libraries. Each
 * library serves one major version from 21 to 24 and exports the same seven entry points. Connect
 * records the version only when the native connect succeeds, and every later call dispatches on
 * that stored version. Calls made before a successful Connect therefore run no native code and
 * report UnknownVersion. Each call selects the control connection id in the chosen library,
 * marshals the host as an ANSI string, calls the native function, frees the string, and converts
 * the raw int through AdminClient.ToServiceCallResult. Connected users arrive through a callback
 * that fills a list held by the instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace teldaLix
{
    /// <summary>
    /// Host, the connected flag and the cached service status are plain values that callers set and
    /// read. None of the native calls in this class update them.
    /// </summary>
    public class ControlClient
    {
        //DataService Control rpcs functions
        [DllImport("sg50AdminDll.dll", EntryPoint = "ControlShutdownDataService")]
        extern static int ControlShutdownDataService_v21([In] IntPtr host);
        [DllImport("sg50AdminDll.dll", EntryPoint = "ControlStartDataService")]
        extern static int ControlStartDataService_v21([In] IntPtr host);
        [DllImport("sg50AdminDll.dll", EntryPoint = "ControlGetServiceStatus")]
        extern static int ControlGetServiceStatus_v21([In] IntPtr host, ref uint serviceStatus);
        [DllImport("sg50AdminDll.dll", EntryPoint = "ControlGetConnectedUsers")]
        extern static int ControlGetConnectedUsers_v21([In] IntPtr host, [In] IntPtr callback);
        [DllImport("sg50AdminDll.dll", EntryPoint = "ControlConnect")]
        extern static int ControlConnect_v21([In] IntPtr host, [In] IntPtr appName);
        /// <summary>
        /// SelectConnection takes a connection id rather than a host. Every method below calls it
        /// in the chosen library before making its real call.
        /// </summary>
        [DllImport("sg50AdminDll.dll", EntryPoint = "SelectConnection")]
        extern static void SelectConnection_v21(int id);
        [DllImport("sg50AdminDll.dll", EntryPoint = "UnloadConnection")]
        extern static void UnloadConnection_v21(int id);

        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "ControlShutdownDataService")]
        extern static int ControlShutdownDataService_v22([In] IntPtr host);
        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "ControlStartDataService")]
        extern static int ControlStartDataService_v22([In] IntPtr host);
        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "ControlGetServiceStatus")]
        extern static int ControlGetServiceStatus_v22([In] IntPtr host, ref uint serviceStatus);
        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "ControlGetConnectedUsers")]
        extern static int ControlGetConnectedUsers_v22([In] IntPtr host, [In] IntPtr callback);
        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "ControlConnect")]
        extern static int ControlConnect_v22([In] IntPtr host, [In] IntPtr appName);
        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "SelectConnection")]
        extern static void SelectConnection_v22(int id);
        [DllImport("sg50AdminDll_v22.dll", EntryPoint = "UnloadConnection")]
        extern static void UnloadConnection_v22(int id);

        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "ControlShutdownDataService")]
        extern static int ControlShutdownDataService_v23([In] IntPtr host);
        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "ControlStartDataService")]
        extern static int ControlStartDataService_v23([In] IntPtr host);
        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "ControlGetServiceStatus")]
        extern static int ControlGetServiceStatus_v23([In] IntPtr host, ref uint serviceStatus);
        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "ControlGetConnectedUsers")]
        extern static int ControlGetConnectedUsers_v23([In] IntPtr host, [In] IntPtr callback);
        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "ControlConnect")]
        extern static int ControlConnect_v23([In] IntPtr host, [In] IntPtr appName);
        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "SelectConnection")]
        extern static void SelectConnection_v23(int id);
        [DllImport("sg50AdminDll_v23.dll", EntryPoint = "UnloadConnection")]
        extern static void UnloadConnection_v23(int id);

        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "ControlShutdownDataService")]
        extern static int ControlShutdownDataService_v24([In] IntPtr host);
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "ControlStartDataService")]
        extern static int ControlStartDataService_v24([In] IntPtr host);
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "ControlGetServiceStatus")]
        extern static int ControlGetServiceStatus_v24([In] IntPtr host, ref uint serviceStatus);
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "ControlGetConnectedUsers")]
        extern static int ControlGetConnectedUsers_v24([In] IntPtr host, [In] IntPtr callback);
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "ControlConnect")]
        extern static int ControlConnect_v24([In] IntPtr host, [In] IntPtr appName);
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "SelectConnection")]
        extern static void SelectConnection_v24(int id);
        [DllImport("sg50AdminDll_v24.dll", EntryPoint = "UnloadConnection")]
        extern static void UnloadConnection_v24(int id);

        /// <summary>
        /// Signature the native user enumeration calls once per user. The LPStr marshalling
        /// converts the four ANSI strings to managed strings.
        /// </summary>
        delegate void GetUsersDelegate(uint id,
                                 [MarshalAs(UnmanagedType.LPStr)] String username,
                                 [MarshalAs(UnmanagedType.LPStr)] String ip,
                                 [MarshalAs(UnmanagedType.LPStr)] String loginTime,
                                 [MarshalAs(UnmanagedType.LPStr)] String company);

        /// <summary>
        /// Holding the delegate in a field keeps it reachable for as long as this instance is. A
        /// function pointer from Marshal.GetFunctionPointerForDelegate does not by itself keep the
        /// delegate alive.
        /// </summary>
        private GetUsersDelegate _GetUsersDelegate;

        /// <summary>
        /// Read and written only through GetServiceStatus and SetServiceStatus.
        /// GetDataServiceStatus returns its value through a ref parameter and leaves this field
        /// alone.
        /// </summary>
        int _serviceStatus = -2;
        /// <summary>
        /// Zero until Connect succeeds. The dispatch below compares against 21 to 24, so zero
        /// selects no library, except in SelectControlConnectionActive, which falls back to v24.
        /// </summary>
        int _majorVersion;
        string _host = "";
        bool _connected;
        /// <summary>
        /// Passed to every SelectConnection call. Nothing in this class assigns it, so it stays at
        /// its default of zero.
        /// </summary>
        int _controlConnectionId;
        /// <summary>
        /// Filled by GetUsersCallback and handed to the caller by reference from GetConnectedUsers.
        /// </summary>
        List<User> _users = new List<User>();

        /// <summary>
        /// Create a ControlClient to communicate with the Data Service.
        /// </summary>
        public ControlClient()
        {
            // Created once per instance, so the same delegate, and the same function pointer,
            // serve every GetConnectedUsers call.
            _GetUsersDelegate = new GetUsersDelegate(GetUsersCallback);
        }

        public ServiceCallResult Connect(string host, int majorVersion, string appName)
        {
            // Both strings are copied into unmanaged ANSI memory and freed after the native call.
            // The frees run whether or not a version branch matched.
            IntPtr hostP = Marshal.StringToHGlobalAnsi(host);
            IntPtr appP = Marshal.StringToHGlobalAnsi(appName);

            // Attempt to connect to Data Service - 21
            int result = (int)ServiceCallResult.UnknownVersion;
            // The result starts as UnknownVersion, which is 9. For majorVersion 20 or 25 no branch
            // runs, no native call is made, and 9 is what gets converted and returned.
            if (majorVersion == 21)
            {
                SelectConnection_v21(_controlConnectionId);
                result = ControlConnect_v21(hostP, appP);
            }

            // Attempt to connect to Data Service - 22
            if (majorVersion == 22)
            {
                SelectConnection_v22(_controlConnectionId);
                result = ControlConnect_v22(hostP, appP);
            }

            // Attempt to connect to Data Service - 23
            if (majorVersion == 23)
            {
                SelectConnection_v23(_controlConnectionId);
                result = ControlConnect_v23(hostP, appP);
            }

            // Attempt to connect to Data Service - 24
            if (majorVersion == 24)
            {
                SelectConnection_v24(_controlConnectionId);
                result = ControlConnect_v24(hostP, appP);
            }

            Marshal.FreeHGlobal(hostP);
            Marshal.FreeHGlobal(appP);

            // Only Success, which is 1, commits the version. A failed connect as 23 after a
            // successful connect as 22 leaves later calls going through the v22 library.
            if (result == (int)ServiceCallResult.Success)
            {
                _majorVersion = majorVersion;
            }

            return AdminClient.ToServiceCallResult(result);
        }

        public ServiceCallResult ShutdownDataService(string host)
        {
            IntPtr hostP = Marshal.StringToHGlobalAnsi(host);
            // While _majorVersion is still zero, no branch matches and UnknownVersion is returned
            // without touching a library.
            int result = (int)ServiceCallResult.UnknownVersion;

            if (_majorVersion == 21)
            {
                SelectConnection_v21(_controlConnectionId);
                result = ControlShutdownDataService_v21(hostP);
            }

            if (_majorVersion == 22)
            {
                SelectConnection_v22(_controlConnectionId);
                result = ControlShutdownDataService_v22(hostP);
            }

            if (_majorVersion == 23)
            {
                SelectConnection_v23(_controlConnectionId);
                result = ControlShutdownDataService_v23(hostP);
            }

            if (_majorVersion == 24)
            {
                SelectConnection_v24(_controlConnectionId);
                result = ControlShutdownDataService_v24(hostP);
            }

            Marshal.FreeHGlobal(hostP);

            return AdminClient.ToServiceCallResult(result);
        }

        public ServiceCallResult StartDataService( string host )
        {
            IntPtr hostP = Marshal.StringToHGlobalAnsi(host);


            int result = (int)ServiceCallResult.UnknownVersion;

            if (_majorVersion == 21)
            {
                SelectConnection_v21(_controlConnectionId);
                result = ControlStartDataService_v21(hostP);
            }

            if (_majorVersion == 22)
            {
                SelectConnection_v22(_controlConnectionId);
                result = ControlStartDataService_v22(hostP);
            }

            if (_majorVersion == 23)
            {
                SelectConnection_v23(_controlConnectionId);
                result = ControlStartDataService_v23(hostP);
            }

            if (_majorVersion == 24)
            {
                SelectConnection_v24(_controlConnectionId);
                result = ControlStartDataService_v24(hostP);
            }

            Marshal.FreeHGlobal(hostP);

            return AdminClient.ToServiceCallResult(result);
        }

        public ServiceCallResult GetDataServiceStatus(string host, ref ServiceStatus status)
        {
            // Stays 0 when no branch runs, and 0 casts to ServiceStatus.Unknown.
            uint serviceStatus = 0;
            IntPtr hostP = Marshal.StringToHGlobalAnsi(host);

            int result = (int)ServiceCallResult.UnknownVersion;

            if (_majorVersion == 21)
            {
                SelectConnection_v21(_controlConnectionId);
                result = ControlGetServiceStatus_v21(hostP, ref serviceStatus);
            }

            if (_majorVersion == 22)
            {
                SelectConnection_v22(_controlConnectionId);
                result = ControlGetServiceStatus_v22(hostP, ref serviceStatus);
            }

            if (_majorVersion == 23)
            {
                SelectConnection_v23(_controlConnectionId);
                result = ControlGetServiceStatus_v23(hostP, ref serviceStatus);
            }

            if (_majorVersion == 24)
            {
                SelectConnection_v24(_controlConnectionId);
                result = ControlGetServiceStatus_v24(hostP, ref serviceStatus);
            }

            Marshal.FreeHGlobal(hostP);
            // status is written whatever the call result, so the caller gets a value even on
            // failure. A number returned by the library outside 0 to 7 becomes an unnamed
            // ServiceStatus value.
            status = (ServiceStatus)serviceStatus;

            return AdminClient.ToServiceCallResult(result);
        }

        public ServiceCallResult GetConnectedUsers(string host, ref List<User> users )
        {
            users.Clear(); // We clear because the client might have tried before and the call timed out
            // The native call reports users only through GetUsersCallback, which appends to
            // _users. The list is emptied first so one call's users do not mix with the previous
            // call's.
            _users.Clear();

            // Setup delegate
            System.IntPtr ip = Marshal.GetFunctionPointerForDelegate(_GetUsersDelegate);
            IntPtr hostP = Marshal.StringToHGlobalAnsi(host);

            int result = (int)ServiceCallResult.UnknownVersion;

            if (_majorVersion == 21)
            {
                SelectConnection_v21(_controlConnectionId);
                // _users is read right after this returns, so only users reported through the
                // callback by then are included.
                result = ControlGetConnectedUsers_v21(hostP, ip);
            }

            if (_majorVersion == 22)
            {
                SelectConnection_v22(_controlConnectionId);
                result = ControlGetConnectedUsers_v22(hostP, ip);
            }

            if (_majorVersion == 23)
            {
                SelectConnection_v23(_controlConnectionId);
                result = ControlGetConnectedUsers_v23(hostP, ip);
            }

            if (_majorVersion == 24)
            {
                SelectConnection_v24(_controlConnectionId);
                result = ControlGetConnectedUsers_v24(hostP, ip);
            }

            Marshal.FreeHGlobal(hostP);

            ServiceCallResult status = AdminClient.ToServiceCallResult(result);
            // On success the caller's variable is pointed at the internal _users list itself, so
            // the next GetConnectedUsers on this instance clears the list the caller holds. On
            // failure the caller keeps its own list, already cleared above.
            if (status == ServiceCallResult.Success)
                users = _users;

            return status;
        }

        /// <summary>
        /// Selects through the library of the connected version, and through the v24 library otherwise.
        /// </summary>
        public void SelectControlConnectionActive()
        {
            if (_majorVersion == 21)
                SelectConnection_v21(_controlConnectionId);
            else if (_majorVersion == 22)
                SelectConnection_v22(_controlConnectionId);
            else if (_majorVersion == 23)
                SelectConnection_v23(_controlConnectionId);
            else
                SelectConnection_v24(_controlConnectionId);
        }

        void GetUsersCallback(uint id,
                                 [MarshalAs(UnmanagedType.LPStr)] String username,
                                 [MarshalAs(UnmanagedType.LPStr)] String ip,
                                 [MarshalAs(UnmanagedType.LPStr)] String loginTime,
                                 [MarshalAs(UnmanagedType.LPStr)] String company)
        {
            // User is a struct, so every field must be assigned before the value can be used.
            // DataVersion gets an empty string because the callback supplies none, and the ip
            // argument goes into Client.
            User u;
            u.Id = id;
            u.UserName = username;
            u.Client = ip;
            u.LoginTime = loginTime;
            u.CompanyName = company;
            u.DataVersion = "";

            // Add stores a copy of the struct in the list.
            _users.Add(u);
        }

        public bool IsControlConnected()
        {
            return _connected;
        }

        public void SetControlConnected(bool connected)
        {
            _connected = connected;
        }

        /// <summary>
        /// Returns -2 until SetServiceStatus is called.
        /// </summary>
        public int GetServiceStatus()
        {
            return _serviceStatus;
        }

        public void SetServiceStatus(int status)
        {
            _serviceStatus = status;
        }

        public string GetHost()
        {
            return _host;
        }

        public void SetHost(string host)
        {
            _host = host;
        }

        /// <summary>
        /// Zero before a successful Connect, otherwise the version from 21 to 24 that last
        /// connected successfully.
        /// </summary>
        public int GetMajorVersion()
        {
            return _majorVersion;
        }
    }
}
