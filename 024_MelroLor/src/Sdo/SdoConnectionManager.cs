/*
 * Pools SDO workspaces so that callers using the same version, data path, username, password and
 * unique value share one workspace and one live connection. Building a Connection registers a key
 * with the singleton and raises its reference count. Connect opens the shared workspace once, and
 * Dispose lowers the count and records the release time. A background thread checks every second
 * and disconnects and drops entries that are unreferenced and idle past the timeout. Engines are
 * cached per version in a static map and created through COM on first use.
 */
using Sage.Accounts.SdoInterfaces;
using System;
using System.Collections.Generic;
using System.Threading;

namespace MelroLor.Sdo
{
    public class SdoConnectionManager : ISdoConnectionManager
    {
        //
        // singleton interface
        //
        private static readonly string _defaultVersion = "24";
        public static string DefaultVersion { get { return _defaultVersion; } }

        /// <summary>
        /// This is the idle grace period. An entry released at time T survives each cleanup pass
        /// until more than ten seconds have passed, so a quick re-registration reuses the open
        /// workspace.
        /// </summary>
        private TimeSpan _connectionTimeout = TimeSpan.FromSeconds(10);
        private string _workspaceName = "SageOverDrive";

        /// <summary>
        /// This map is static and shared by all versions. SetEngine and GetEngine guard it by
        /// locking the map itself.
        /// </summary>
        private static Dictionary<string, ISDOEngine> _engineMap = new Dictionary<string, ISDOEngine>();

        #region internal connection state
        private class InternalConnection
        {
            public InternalConnection()
            {
                IsConnected = false;
                ReferenceCount = 0;
                LastUnregisterTime = DateTime.Now;
            }

            public string DataPath { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public string Unique { get; set; }
            public ISDOWorkspace SdoWorkspace { get; set; }
            public bool IsConnected { get; set; }
            private Object _stateLock = new Object();

            public void IncReferenceCount()
            {
                lock (_stateLock)
                {
                    ReferenceCount = ReferenceCount + 1;
                }
            }
            public void DecReferenceCount()
            {
                lock (_stateLock)
                {
                    ReferenceCount = ReferenceCount - 1;
                }
            }

            /// <summary>
            /// The count reaches zero after one Dispose per registration. A second Dispose drives
            /// it negative, and KillConnections treats a negative count as idle too.
            /// </summary>
            public int ReferenceCount { get; private set; }
            public DateTime LastUnregisterTime { get; set; }
        }
        #endregion

        /// <summary>
        /// Entries are keyed by the hash from GenerateConnectionId. Every access locks this
        /// dictionary, so registering, connecting, releasing and cleanup never interleave.
        /// </summary>
        private Dictionary<int, InternalConnection> Connections { get; set; }

        private SdoConnectionManager()
        {
            Connections = new Dictionary<int, InternalConnection>();
            cleanupThread = new Thread(CleanupThreadFunc);
            // A background thread, so it does not keep the process alive when nothing calls StopThread.
            cleanupThread.IsBackground = true;
            cleanupThread.Start();
        }

        private static SdoConnectionManager _instance;
        public static SdoConnectionManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SdoConnectionManager();
                }

                return _instance;
            }
        }

        //
        // internal methods
        //
        private int GenerateConnectionId(string version, string dataPath, string username, string password, string unique)
        {
            // The trailing separators keep the fields apart. For example, version "24", path "D",
            // user "u", password "p" and unique "x" give "24;D;u;p;x;". The resulting int only
            // identifies entries within this process.
            string str = $"{version};{dataPath};{username};{password};{unique};";
            return str.GetHashCode();
        }
        private int RegisterConnection(string version, string dataPath, string username, string password, string unique)
        {
            int connectionId = GenerateConnectionId(version, dataPath, username, password, unique);
            lock (Connections)
            {
                // An existing entry is shared. Only its count rises, no new workspace is created,
                // and the credentials stored first are kept.
                if (Connections.ContainsKey(connectionId))
                {
                    Connections[connectionId].IncReferenceCount();
                }
                else
                {
                    InternalConnection conn = new InternalConnection();
                    conn.DataPath = dataPath;
                    conn.Username = username;
                    conn.Password = password;
                    conn.Unique = unique;
                    conn.IncReferenceCount();

                    // This adds a workspace to the engine for this version and creates the engine
                    // on first use. The workspace stays unconnected until Connect runs.
                    ISDOWorkspace newWorkspace = (ISDOWorkspace)GetEngine(version).Workspaces.Add(_workspaceName);
                    conn.SdoWorkspace = newWorkspace;

                    Connections[connectionId] = conn;
                }
            }

            return connectionId;
        }
        private ISDOWorkspace Connect(int connectionId)
        {
            lock (Connections)
            {
                // An unknown id, such as one whose entry was already removed by cleanup, yields
                // null. The Connection then reports this as a failed connect.
                if (!Connections.ContainsKey(connectionId)) { return null; }

                var conn = Connections[connectionId];
                if (conn.IsConnected)
                {
                    return conn.SdoWorkspace;
                }

                // A failed connect leaves IsConnected false, so the next call tries again.
                if (!conn.SdoWorkspace.Connect(conn.DataPath, conn.Username, conn.Password, conn.Unique))
                {
                    return null;
                }

                conn.IsConnected = true;

                return conn.SdoWorkspace;
            }

        }
        private void UnregisterConnection(int connectionId)
        {
            lock (Connections)
            {
                if (!Connections.ContainsKey(connectionId)) { return; }

                Connections[connectionId].DecReferenceCount();
                // The entry stays in the map after its release time is recorded. A new
                // registration with the same key can reuse it before cleanup removes it.
                Connections[connectionId].LastUnregisterTime = DateTime.Now;
            }
        }

        private Thread cleanupThread;
        private volatile bool _shouldStopThread = false;
        private void CleanupThreadFunc()
        {
            while (!_shouldStopThread)
            {
                // Because the check runs about once a second, an idle entry is removed roughly ten
                // to eleven seconds after its last release.
                Thread.Sleep(1000);
                KillConnections(false);
            }
        }
        /// <summary>
        /// This only sets the flag. The loop notices it after its current sleep and cleanup pass,
        /// and this method does not wait for the thread to end.
        /// </summary>
        public void StopThread() { _shouldStopThread = true; }

        //
        // external interface
        //
        public ISdoConnection CreateConnection(string version, string dataPath, string username, string password, string unique)
        {
            return new Connection(version, dataPath, username, password, unique);
        }

        public class Connection : ISdoConnection, IDisposable
        {
            private ISDOWorkspace _sdoWorkspace;
            private int _connectionId;
            ISDOWorkspace ISdoConnection.SdoWorkspace { get { return _sdoWorkspace; } }

            public Connection(string version, string dataPath, string username, string password, string unique)
            {
                // Each Connection holds one reference from construction until Dispose.
                _connectionId = Instance.RegisterConnection(version, dataPath, username, password, unique);
            }

            bool ISdoConnection.Connect()
            {
                _sdoWorkspace = Instance.Connect(_connectionId);
                return _sdoWorkspace != null;
            }

            public void Dispose()
            {
                Instance.UnregisterConnection(_connectionId);
            }
        }

        public void KillConnections(bool killImmediately)
        {
            lock (Connections)
            {
                List<int> connectionsToRemove = new List<int>();

                foreach (var kv in Connections)
                {
                    int connectionId = kv.Key;
                    InternalConnection connection = kv.Value;

                    // killImmediately skips only the timeout check. Entries that are still
                    // referenced survive in either case.
                    if (connection.ReferenceCount <= 0
                        && (DateTime.Now - connection.LastUnregisterTime > _connectionTimeout
                        || killImmediately))
                    {
                        connection.SdoWorkspace.Disconnect();
                        connectionsToRemove.Add(connectionId);
                    }
                }

                // Removal happens in a second loop because the dictionary cannot be changed while
                // it is being enumerated.
                foreach (int id in connectionsToRemove)
                {
                    Connections.Remove(id);
                }
            }
        }

        public static void SetEngine(string version, ISDOEngine engine)
        {
            lock (_engineMap)
            {
                _engineMap[version] = engine;
            }
        }

        public static ISDOEngine GetEngine()
        {
            return GetEngine(DefaultVersion);
        }

        public static ISDOEngine GetEngine(string version)
        {
            lock (_engineMap)
            {
                // A null stored through SetEngine counts as absent and triggers creation of a new
                // engine.
                if (_engineMap.ContainsKey(version) && _engineMap[version] != null)
                {
                    return _engineMap[version];
                }

                // This builds the COM ProgID from the version, for example SDOEngine.24 for the
                // default, and then instantiates it.
                Type engineType = Type.GetTypeFromProgID($"SDOEngine.{version}");

                ISDOEngine result = (ISDOEngine)Activator.CreateInstance(engineType);
                _engineMap[version] = result;

                return result;
            }
        }
    }
}
