/*
 * Connects managed code to the P2CNative library and tracks its connections. Init starts the
 * native side with log, error, exception and dongle callbacks, registers six per-connection
 * callbacks and builds the local connection. GetConnection then returns either that local
 * connection or a remote one, found or created by address and port, after raising its reference
 * count. Native callbacks name a connection by its native pointer, which is looked up in
 * connectionsMap. Disconnect, session-close and agent-destroy notifications unregister the
 * connection, run its handler and dispose it on another thread. Dispose releases the remote
 * connections, then the local one, then the native global state.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using P2CModel.Model;
using UtilsLib;
using UtilsLib.Native;
using System.Collections.Generic;

namespace P2CModel.NativeWrappers
{
    /// <summary>
    /// Everywhere the connection list and its map are both locked, the list is locked first and the
    /// map second, so the two locks are always taken in the same order.
    /// </summary>
    public class ConnectionManager : IDisposable
    {
        /// <summary>
        /// Receives the log text and its category, both decoded from native UTF-16 strings by
        /// OnInternalLog.
        /// </summary>
        public delegate void LogDelegate(string message, string category);
        public delegate void ErrorDelegate(string message);

        /// <summary>
        /// Backing field for Log; OnInternalLog reads it directly to raise the event.
        /// </summary>
        private LogDelegate logHandler;

        /// <summary>
        /// Subscriptions use a lock-free loop. The current list is combined with the new handler,
        /// and the result is stored only if the field still holds the list that was read; otherwise
        /// the loop retries with the newer list.
        /// </summary>
        public event LogDelegate Log
        {
            add
            {
                LogDelegate logDelegate;
                LogDelegate current = this.logHandler;
                do
                {
                    logDelegate = current;
                    LogDelegate logDelegate1 = (LogDelegate)Delegate.Combine(logDelegate, value);
                    // CompareExchange returns the value it found. If that differs from the
                    // snapshot, another thread changed the field in between, and the loop repeats.
                    current = Interlocked.CompareExchange<LogDelegate>(ref this.logHandler, logDelegate1, logDelegate);
                }
                while ((object)current != (object)logDelegate);
            }
            // Mirrors add. Delegate.Remove returns the list unchanged when the handler is not in
            // it, and returns null when the last handler is removed.
            remove
            {
                LogDelegate logDelegate;
                LogDelegate current = this.logHandler;
                do
                {
                    logDelegate = current;
                    LogDelegate logDelegate1 = (LogDelegate)Delegate.Remove(logDelegate, value);
                    current = Interlocked.CompareExchange<LogDelegate>(ref this.logHandler, logDelegate1, logDelegate);
                }
                while ((object)current != (object)logDelegate);
            }
        }

        private ErrorDelegate errorHandler;

        /// <summary>
        /// Uses the same compare-exchange subscription loop as Log. OnInternalError raises it.
        /// </summary>
        public event ErrorDelegate Error
        {
            add
            {
                ErrorDelegate errorDelegate;
                ErrorDelegate current = this.errorHandler;
                do
                {
                    errorDelegate = current;
                    ErrorDelegate errorDelegate1 = (ErrorDelegate)Delegate.Combine(errorDelegate, value);
                    current = Interlocked.CompareExchange<ErrorDelegate>(ref this.errorHandler, errorDelegate1, errorDelegate);
                }
                while ((object)current != (object)errorDelegate);
            }
            remove
            {
                ErrorDelegate errorDelegate;
                ErrorDelegate current = this.errorHandler;
                do
                {
                    errorDelegate = current;
                    ErrorDelegate errorDelegate1 = (ErrorDelegate)Delegate.Remove(errorDelegate, value);
                    current = Interlocked.CompareExchange<ErrorDelegate>(ref this.errorHandler, errorDelegate1, errorDelegate);
                }
                while ((object)current != (object)errorDelegate);
            }
        }

        private ReconnectionErrorDelegate reconnectionErrorHandler;

        /// <summary>
        /// Uses the same compare-exchange subscription loop as Log.
        /// </summary>
        public event ReconnectionErrorDelegate ReconnectionError
        {
            add
            {
                ReconnectionErrorDelegate reconnectionErrorDelegate;
                ReconnectionErrorDelegate current = this.reconnectionErrorHandler;
                do
                {
                    reconnectionErrorDelegate = current;
                    ReconnectionErrorDelegate reconnectionErrorDelegate1 = (ReconnectionErrorDelegate)Delegate.Combine(reconnectionErrorDelegate, value);
                    current = Interlocked.CompareExchange<ReconnectionErrorDelegate>(ref this.reconnectionErrorHandler, reconnectionErrorDelegate1, reconnectionErrorDelegate);
                }
                while ((object)current != (object)reconnectionErrorDelegate);
            }
            remove
            {
                ReconnectionErrorDelegate reconnectionErrorDelegate;
                ReconnectionErrorDelegate current = this.reconnectionErrorHandler;
                do
                {
                    reconnectionErrorDelegate = current;
                    ReconnectionErrorDelegate reconnectionErrorDelegate1 = (ReconnectionErrorDelegate)Delegate.Remove(reconnectionErrorDelegate, value);
                    current = Interlocked.CompareExchange<ReconnectionErrorDelegate>(ref this.reconnectionErrorHandler, reconnectionErrorDelegate1, reconnectionErrorDelegate);
                }
                while ((object)current != (object)reconnectionErrorDelegate);
            }
        }

        private UseLocalConnectionDelegate useLocalConnectionHandler;

        /// <summary>
        /// Uses the same compare-exchange subscription loop as Log.
        /// </summary>
        public event UseLocalConnectionDelegate UseLocalConnection
        {
            add
            {
                UseLocalConnectionDelegate useLocalConnectionDelegate;
                UseLocalConnectionDelegate current = this.useLocalConnectionHandler;
                do
                {
                    useLocalConnectionDelegate = current;
                    UseLocalConnectionDelegate useLocalConnectionDelegate1 = (UseLocalConnectionDelegate)Delegate.Combine(useLocalConnectionDelegate, value);
                    current = Interlocked.CompareExchange<UseLocalConnectionDelegate>(ref this.useLocalConnectionHandler, useLocalConnectionDelegate1, useLocalConnectionDelegate);
                }
                while ((object)current != (object)useLocalConnectionDelegate);
            }
            remove
            {
                UseLocalConnectionDelegate useLocalConnectionDelegate;
                UseLocalConnectionDelegate current = this.useLocalConnectionHandler;
                do
                {
                    useLocalConnectionDelegate = current;
                    UseLocalConnectionDelegate useLocalConnectionDelegate1 = (UseLocalConnectionDelegate)Delegate.Remove(useLocalConnectionDelegate, value);
                    current = Interlocked.CompareExchange<UseLocalConnectionDelegate>(ref this.useLocalConnectionHandler, useLocalConnectionDelegate1, useLocalConnectionDelegate);
                }
                while ((object)current != (object)useLocalConnectionDelegate);
            }
        }

        /// <summary>
        /// Set on the first Dispose, so later calls, including the one from the finalizer, do
        /// nothing.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The callback delegates passed to native code are kept in fields for the manager's
        /// lifetime. Native code holds only function pointers, and these become invalid if the
        /// garbage collector frees the delegates behind them.
        /// </summary>
        private ConnectionManager.InternalLogDelegate internalLogCallback;

        private ConnectionManager.InternalErrorDelegate internalErrorCallback;

        private ConnectionManager.InternalExceptionDelegate internalExceptionCallback;

        private ConnectionManager.InternalConnectionDelegate internalOnConnected;

        private ConnectionManager.InternalConnectionDelegate internalOnDisconnected;

        private ConnectionManager.InternalNotifyDelegate internalOnCreateSession;

        private ConnectionManager.InternalNotifyDelegate internalOnCloseSession;

        private ConnectionManager.InternalNotifyDelegate internalOnNewAgentNotify;

        private ConnectionManager.InternalNotifyDelegate internalOnDestroyAgentNotify;

        /// <summary>
        /// Set only after Init has completed global init and callback registration; Dispose calls
        /// P2cGlobalUninit only when it is true.
        /// </summary>
        private bool callbacksInitilized;

        private string appInstanceMutexName;

        private bool useSeparateProcess;

        /// <summary>
        /// Remote connections in creation order. connectionsMap indexes the same objects by their
        /// Self pointer, and CreateConnection and RemoveConnection keep the two in step.
        /// </summary>
        private List<Connection> connections = new List<Connection>();

        private Dictionary<IntPtr, Connection> connectionsMap = new Dictionary<IntPtr, Connection>();

        /// <summary>
        /// Guarded by syncLocalConnection. It is null before Init and after Dispose.
        /// </summary>
        private Connection localConnection;

        private object syncLocalConnection = new object();

        /// <summary>
        /// Passed unchanged to P2cGlobalInit; the fields keep these delegates reachable while
        /// native code may call them.
        /// </summary>
        private DongleFailDelegate dongleFailCallback;

        private DongleForceCloseDelegate dongleForceCloseCallback;

        private DongleForceCloseDelegate dongleFoundCallback;

        private TrialManager trialManager = new TrialManager();

        private TextCache textCache = new TextCache();

        /// <summary>
        /// Recorded by Init together with the two pool sizes.
        /// </summary>
        private string pluginsPath;

        private int priorityPoolSize;

        private int workPoolSize;

        /// <summary>
        /// Returns a copy, so callers can enumerate it while connections are added or removed.
        /// </summary>
        public IEnumerable<Connection> Connections
        {
            get
            {
                return new List<Connection>(this.connections);
            }
        }

        /// <summary>
        /// Reads the field under syncLocalConnection. The Monitor.Enter pattern with lockTaken is
        /// what a lock statement expands to.
        /// </summary>
        public Connection LocalConnection
        {
            get
            {
                bool lockTaken = false;
                Connection connection;
                object lockObject = null;
                try
                {
                    Monitor.Enter(lockObject = this.syncLocalConnection, ref lockTaken);
                    connection = this.localConnection;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lockObject);
                    }
                }
                return connection;
            }
        }

        /// <summary>
        /// The same instance is handed to the local connection in Init.
        /// </summary>
        public ITrialManager TrialManager
        {
            get
            {
                return this.trialManager;
            }
        }

        /// <summary>
        /// Only stores settings and creates the callback delegates. No native call happens until
        /// Init.
        /// </summary>
        public ConnectionManager(string appInstanceMutexName, bool useSeparateProcess, DongleFailDelegate dongleFailCallback, DongleForceCloseDelegate dongleForceCloseCallback, DongleForceCloseDelegate dongleFoundCallback)
        {
            this.appInstanceMutexName = appInstanceMutexName;
            this.useSeparateProcess = useSeparateProcess;
            this.internalLogCallback = new ConnectionManager.InternalLogDelegate(this.OnInternalLog);
            this.internalErrorCallback = new ConnectionManager.InternalErrorDelegate(this.OnInternalError);
            this.internalExceptionCallback = new ConnectionManager.InternalExceptionDelegate(this.OnInternalException);
            this.internalOnConnected = new ConnectionManager.InternalConnectionDelegate(this.OnInternalConnected);
            this.internalOnDisconnected = new ConnectionManager.InternalConnectionDelegate(this.OnInternalDisconnected);
            this.internalOnCreateSession = new ConnectionManager.InternalNotifyDelegate(this.OnInternalCreateSession);
            this.internalOnCloseSession = new ConnectionManager.InternalNotifyDelegate(this.OnInternalCloseSession);
            this.internalOnNewAgentNotify = new ConnectionManager.InternalNotifyDelegate(this.OnInternalNewAgentNotify);
            this.internalOnDestroyAgentNotify = new ConnectionManager.InternalNotifyDelegate(this.OnInternalDestroyAgentNotify);
            this.dongleFailCallback = dongleFailCallback;
            this.dongleForceCloseCallback = dongleForceCloseCallback;
            this.dongleFoundCallback = dongleFoundCallback;
        }

        /// <summary>
        /// Returns a native exception pointer, which the caller hands to
        /// BaseNativeException.Dispatch.
        /// </summary>
        [DllImport("P2CNative", CallingConvention=CallingConvention.Cdecl, EntryPoint="P2cGlobalInit")]
        private static extern IntPtr P2cGlobalInit(ConnectionManager.InternalLogDelegate logCallback, ConnectionManager.InternalErrorDelegate errorCallback, ConnectionManager.InternalExceptionDelegate exceptionCallback, DongleFailDelegate dongleFailCallback, DongleForceCloseDelegate dongleForceCloseCallback, DongleForceCloseDelegate dongleFoundCallback);

        [DllImport("P2CNative", CallingConvention=CallingConvention.Cdecl, EntryPoint="P2cGlobalUninit")]
        private static extern IntPtr P2cGlobalUninit();

        /// <summary>
        /// Each registered callback receives the native pointer of the connection concerned, and
        /// some also receive a 32-bit id.
        /// </summary>
        [DllImport("P2CNative", CallingConvention=CallingConvention.Cdecl, EntryPoint="RegisterConnectionCallbacks")]
        private static extern void RegisterConnectionCallbacks(ConnectionManager.InternalConnectionDelegate onConnected, ConnectionManager.InternalConnectionDelegate onDisconnected, ConnectionManager.InternalNotifyDelegate onCreateSession, ConnectionManager.InternalNotifyDelegate onCloseSession, ConnectionManager.InternalNotifyDelegate onNewAgentNotify, ConnectionManager.InternalNotifyDelegate onDestroyAgentNotify);

        /// <summary>
        /// Both pointers are decoded as UTF-16. Any exception from a subscriber goes to the main
        /// model instead of escaping into the native caller.
        /// </summary>
        private void OnInternalLog(IntPtr message, IntPtr category)
        {
            try
            {
                if (this.logHandler != null)
                {
                    this.logHandler(Marshal.PtrToStringUni(message), Marshal.PtrToStringUni(category));
                }
            }
            catch (Exception exception)
            {
                Model.Model main = Model.Model.MainModel;
                main.OnProcessException(exception);
            }
        }

        /// <summary>
        /// Same pattern as OnInternalLog, with a single message string.
        /// </summary>
        private void OnInternalError(IntPtr message)
        {
            try
            {
                if (this.errorHandler != null)
                {
                    this.errorHandler(Marshal.PtrToStringUni(message));
                }
            }
            catch (Exception exception)
            {
                Model.Model main = Model.Model.MainModel;
                main.OnProcessException(exception);
            }
        }

        /// <summary>
        /// Hands the native exception pointer to BaseNativeException.Dispatch. Whatever Dispatch
        /// throws is routed to the main model.
        /// </summary>
        private void OnInternalException(IntPtr ptrEx)
        {
            try
            {
                BaseNativeException.Dispatch(ptrEx);
            }
            catch (Exception exception)
            {
                Model.Model main = Model.Model.MainModel;
                main.OnProcessException(exception);
            }
        }

        /// <summary>
        /// Runs OnConnected on the matching connection while both locks are held. Pointers not
        /// found in the map are ignored.
        /// </summary>
        private void OnInternalConnected(IntPtr conPtr)
        {
            try
            {
                Connection connection = null;
                lock (this.connections)
                {
                    lock (this.connectionsMap)
                    {
                        if (this.connectionsMap.TryGetValue(conPtr, out connection))
                        {
                            connection.OnConnected();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Model.Model main = Model.Model.MainModel;
                main.OnProcessException(exception);
            }
        }

        /// <summary>
        /// The disconnect handler runs through OnConnectionClosed. By the time it runs, the
        /// connection has already been unregistered, and its disposal is queued right after.
        /// </summary>
        private void OnInternalDisconnected(IntPtr conPtr)
        {
            try
            {
                Connection connection = null;
                lock (this.connections)
                {
                    lock (this.connectionsMap)
                    {
                        if (this.connectionsMap.TryGetValue(conPtr, out connection))
                        {
                            this.OnConnectionClosed(connection, new ThreadStart(connection.OnDisconnected));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Model.Model main = Model.Model.MainModel;
                main.OnProcessException(exception);
            }
        }

        /// <summary>
        /// A new session leaves the connection registered; only the id is forwarded.
        /// </summary>
        private void OnInternalCreateSession(IntPtr conPtr, uint id)
        {
            try
            {
                Connection connection = null;
                lock (this.connections)
                {
                    lock (this.connectionsMap)
                    {
                        if (this.connectionsMap.TryGetValue(conPtr, out connection))
                        {
                            connection.OnCreateSession(id);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Model.Model main = Model.Model.MainModel;
                main.OnProcessException(exception);
            }
        }

        /// <summary>
        /// Closing a session is handled like closing the connection. The lambda captures the
        /// connection and id so the handler can still run after the connection is removed from the
        /// map.
        /// </summary>
        private void OnInternalCloseSession(IntPtr conPtr, uint id)
        {
            try
            {
                lock (this.connections)
                {
                    lock (this.connectionsMap)
                    {
                        ThreadStart threadStart = null;
                        Connection connection = null;
                        if (this.connectionsMap.TryGetValue(conPtr, out connection))
                        {
                            Connection conId = connection;
                            // threadStart was just set to null above, so the lambda is always
                            // created here.
                            if (threadStart == null)
                            {
                                threadStart = () => conId.OnCloseSession(id);
                            }
                            this.OnConnectionClosed(conId, threadStart);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Model.Model main = Model.Model.MainModel;
                main.OnProcessException(exception);
            }
        }

        /// <summary>
        /// Forwards the agent id; the connection stays registered.
        /// </summary>
        private void OnInternalNewAgentNotify(IntPtr conPtr, uint id)
        {
            try
            {
                Connection connection = null;
                lock (this.connections)
                {
                    lock (this.connectionsMap)
                    {
                        if (this.connectionsMap.TryGetValue(conPtr, out connection))
                        {
                            connection.OnNewAgentNotify(id);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Model.Model main = Model.Model.MainModel;
                main.OnProcessException(exception);
            }
        }

        /// <summary>
        /// Treated like a close: the connection is unregistered, its handler runs, and it is then
        /// disposed on another thread.
        /// </summary>
        private void OnInternalDestroyAgentNotify(IntPtr conPtr, uint id)
        {
            try
            {
                lock (this.connections)
                {
                    lock (this.connectionsMap)
                    {
                        ThreadStart threadStart = null;
                        Connection connection = null;
                        if (this.connectionsMap.TryGetValue(conPtr, out connection))
                        {
                            Connection conId = connection;
                            if (threadStart == null)
                            {
                                threadStart = () => conId.OnDestroyAgentNotify(id);
                            }
                            this.OnConnectionClosed(conId, threadStart);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Model.Model main = Model.Model.MainModel;
                main.OnProcessException(exception);
            }
        }

        /// <summary>
        /// Must run before GetConnection is asked for a local address, because that path calls
        /// IncRefCounter on localConnection, which is null until the last line here. Global init
        /// comes first, then callback registration, then creation of the local connection.
        /// </summary>
        public void Init(string pluginsPath, string logPath, int priorityPoolSize, int workPoolSize)
        {
            // The returned pointer goes to Dispatch. Callbacks are registered and the flag is set
            // only if Dispatch returns normally.
            BaseNativeException.Dispatch(ConnectionManager.P2cGlobalInit(this.internalLogCallback, this.internalErrorCallback, this.internalExceptionCallback, this.dongleFailCallback, this.dongleForceCloseCallback, this.dongleFoundCallback));
            ConnectionManager.RegisterConnectionCallbacks(this.internalOnConnected, this.internalOnDisconnected, this.internalOnCreateSession, this.internalOnCloseSession, this.internalOnNewAgentNotify, this.internalOnDestroyAgentNotify);
            this.callbacksInitilized = true;
            this.pluginsPath = pluginsPath;
            this.priorityPoolSize = priorityPoolSize;
            this.workPoolSize = workPoolSize;
            this.localConnection = new LocalConnection(this, pluginsPath, this.appInstanceMutexName, logPath, priorityPoolSize, workPoolSize, this.trialManager, this.textCache);
        }

        /// <summary>
        /// The RemoteConnection is built outside the locks, then added to both collections under
        /// them. If its Self pointer is already a key, Dictionary.Add throws and the connection
        /// stays in the list but not in the map.
        /// </summary>
        private Connection CreateConnection(string address, int port)
        {
            Connection connection;
            Connection connection1 = new RemoteConnection(this, address, port);
            lock (this.connections)
            {
                this.connections.Add(connection1);
                lock (this.connectionsMap)
                {
                    this.connectionsMap.Add(connection1.Self, connection1);
                }
                connection = connection1;
            }
            return connection;
        }

        /// <summary>
        /// Unregisters first, so later callbacks for the same pointer find nothing. Then it runs
        /// the handler and disposes the connection through BeginInvoke on a thread-pool thread,
        /// outside the native callback. Callers already hold both locks, and Monitor is reentrant,
        /// so RemoveConnection can take them again.
        /// </summary>
        private void OnConnectionClosed(Connection connection, ThreadStart action)
        {
            this.RemoveConnection(connection, connection.Self);
            if (action != null)
            {
                action();
            }
            (new ConnectionDelegate(this.DestroyConnection)).BeginInvoke(connection, null, null);
        }

        /// <summary>
        /// The pointer is passed separately from the connection object. Removing an entry that is
        /// absent from either collection does nothing.
        /// </summary>
        internal void RemoveConnection(Connection connection, IntPtr connPtr)
        {
            lock (this.connections)
            {
                this.connections.Remove(connection);
                lock (this.connectionsMap)
                {
                    this.connectionsMap.Remove(connPtr);
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so exceptions are sent to the main model because there is
        /// no caller to catch them.
        /// </summary>
        private void DestroyConnection(Connection connection)
        {
            try
            {
                connection.Dispose();
            }
            catch (Exception exception)
            {
                Model.Model main = Model.Model.MainModel;
                main.OnProcessException(exception);
            }
        }

        public Connection GetConnection(string address, int port)
        {
            if (address == "" || address == "local" || address == "localhost" || address == "127.0.0.1")
            {
                lock (this.syncLocalConnection)
                {
                    this.localConnection.IncRefCounter();
                    return this.localConnection;
                }
            }
            string ipAddress = "";
            string uintAddress = "";
            Connection.GetUintAddr(address, ref ipAddress, ref uintAddress);
            lock (this.connections)
            {
                // Iterates over a copy because RemoveConnection changes this.connections, and
                // changing a list while enumerating it throws InvalidOperationException.
                foreach (Connection connection in new List<Connection>(this.connections))
                {
                    if (!connection.IsAlive)
                    {
                        // Dead connections are dropped from the list and the map here but are not
                        // disposed.
                        this.RemoveConnection(connection, connection.Self);
                    }
                    else if (connection.IpAddress == ipAddress && connection.Port == port)
                    {
                        connection.IncRefCounter();
                        return connection;
                    }
                }
            }
            // With no live match, the new connection is created from the raw address string, not
            // the normalized ipAddress.
            return this.CreateConnection(address, port);
        }

        /// <summary>
        /// Clears agent sessions on every remote connection, then on the local one. The two locks
        /// are taken one after the other, not nested.
        /// </summary>
        public void ClearAllSession()
        {
            lock (this.connections)
            {
                foreach (Connection connection in this.connections)
                {
                    connection.SessionManager.ClearAgentSessions();
                }
            }
            lock (this.syncLocalConnection)
            {
                if (this.localConnection != null)
                {
                    this.localConnection.SessionManager.ClearAgentSessions();
                }
            }
        }

        /// <summary>
        /// Same traversal as ClearAllSession, but calls FreeLocalSystemNode on each remote
        /// connection and then on the local one.
        /// </summary>
        internal void FreeFreeLocalSystemNodes()
        {
            lock (this.connections)
            {
                foreach (Connection connection in this.connections)
                {
                    connection.FreeLocalSystemNode();
                }
            }
            lock (this.syncLocalConnection)
            {
                if (this.localConnection != null)
                {
                    this.localConnection.FreeLocalSystemNode();
                }
            }
        }

        /// <summary>
        /// Locks on the instance so concurrent calls run the teardown once. The order is: text
        /// cache, remote connections, local connection, and native global uninit last, after every
        /// connection is gone.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (!this.disposed)
                {
                    this.disposed = true;
                    this.textCache.Dispose();
                    List<Connection> connections = new List<Connection>();
                    // The list is copied and cleared under its lock; each connection is then
                    // disposed after the lock is released.
                    lock (this.connections)
                    {
                        connections.AddRange(this.connections);
                        this.connections.Clear();
                    }
                    // No lock is held here, so callbacks arriving on other threads that take the
                    // connections lock are not blocked while each connection shuts down.
                    foreach (Connection connection in connections)
                    {
                        connection.Dispose(true);
                    }
                    lock (this.syncLocalConnection)
                    {
                        if (this.localConnection != null)
                        {
                            // For a PipeConnection, the main model's disconnect handler is
                            // detached first so disposal does not call back into it.
                            if (this.localConnection is PipeConnection)
                            {
                                this.localConnection.Disconnected -= new ConnectionDelegate(Model.Model.MainModel.OnPipeConnectionDisconnected);
                            }
                            this.localConnection.Dispose(true);
                            this.localConnection = null;
                        }
                    }
                    // Without a successful Init, the native side was never initialized, so uninit
                    // is skipped.
                    if (this.callbacksInitilized)
                    {
                        BaseNativeException.Dispatch(ConnectionManager.P2cGlobalUninit());
                    }
                }
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~ConnectionManager()
        {
            this.Dispose();
        }

        /// <summary>
        /// The private delegates below match the signatures of the native callbacks; the pointer
        /// arguments are read by the handlers above.
        /// </summary>
        private delegate void InternalConnectionDelegate(IntPtr conPtr);

        private delegate void InternalErrorDelegate(IntPtr message);

        private delegate void InternalExceptionDelegate(IntPtr ptrEx);

        private delegate void InternalLogDelegate(IntPtr message, IntPtr category);

        /// <summary>
        /// Carries the native connection pointer and the 32-bit session or agent id that is
        /// forwarded to the connection.
        /// </summary>
        private delegate void InternalNotifyDelegate(IntPtr conPtr, uint id);
    }
}
