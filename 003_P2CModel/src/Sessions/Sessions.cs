/*
 * Session objects that each start one native operation through a connection's processor and track
 * it by a generated id. Every session registers itself with its SessionManager when constructed
 * and unregisters in Dispose. BaseSession routes pause, resume and stop requests to the manager by
 * that id, keeping the paused and stopped flags under locks. Most Start methods raise BeforeStart
 * and then hand the session to a processor, which reports back through the session's observer.
 * DetectSession subscribes to that observer, decodes binary progress data into DetectInfo records,
 * and raises its own result and finished events until disposed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib.Utills;
using P2CModel.PluginContexts;
using UtilsLib.Generic;
using System.Drawing;
using System.IO;
using System.Threading;

namespace P2CModel.Sessions
{
    public class BaseSession : IDisposable
    {
        protected SessionManager sessionManager;
        /// <summary>
        /// Unique per instance; it is the key passed to the manager for pause, resume and stop.
        /// </summary>
        protected string sessionId = Guid.NewGuid().ToString();
        protected string description = "";
        bool paused;
        protected bool stopped;
        /// <summary>
        /// Separate locks let Paused and Stopped be read or changed independently.
        /// </summary>
        protected object synPaused = new object();
        protected object synStopped = new object();

        protected P2CModel.NativeWrappers.ISessionObserver sessionObserver = new SessionObserver();

        /// <summary>
        /// Registration happens here, before derived constructor bodies run, so the manager already
        /// holds the session if a derived constructor throws.
        /// </summary>
        internal BaseSession(SessionManager sessionManager)
        {
            this.sessionManager = sessionManager;
            this.sessionManager.AddSession(this);
            // Defaults to the runtime type name, e.g. "DetectSession", and is passed to the detect
            // and find processors as the session description.
            description = this.GetType().Name;
        }

        public SessionManager SessionManager
        {
            get { return sessionManager; }
        }

        public string SessionId
        {
            get { return sessionId; }
        }

        public ISessionObserver SessionObserver
        {
            get { return sessionObserver; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public bool Paused
        {
            get
            {
                bool b;
                lock (synPaused)
                    b = paused;
                return b;
            }
            protected set
            {
                lock (synPaused)
                    paused = value;
            }
        }

        public bool Stopped
        {
            get
            {
                bool b;
                lock (synStopped)
                    b = stopped;
                return b;
            }
        }

        public virtual void Pause()
        {
            // Does nothing when the connection is no longer alive, so the flag keeps its previous
            // value.
            if (!sessionManager.Connection.IsAlive)
                return;
            
            sessionManager.PauseSession(sessionId);
            Paused = true;
        }

        public virtual void Resume()
        {
            if (!sessionManager.Connection.IsAlive)
                return;

            sessionManager.ResumeSession(sessionId);
            Paused = false;
        }

        public virtual void Stop()
        {
            if (!sessionManager.Connection.IsAlive)
                return;

            // The check and the set happen together under synStopped, so repeated or concurrent
            // calls send StopSession only once while the flag stays set.
            lock (synStopped)
            {
                if (!stopped)
                {
                    sessionManager.StopSession(sessionId);
                    stopped = true;
                }
            }
        }

        /// <summary>
        /// Runs the delegate while holding the same lock Stop uses, so it cannot interleave with a
        /// stop request.
        /// </summary>
        internal void InterlockedSynStopped(ThreadStart del)
        {
            lock (synStopped)
                del();
        }

        #region BeforeStart

        public event BaseSessionDelegate BeforeStart;

        protected void OnBeforeStart()
        {
            // Raised synchronously on the caller's thread, so handlers run before any native work
            // is requested.
            if (BeforeStart != null)
                BeforeStart(this);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Unregisters from the manager and disposes the observer; it does not call Stop.
        /// </summary>
        public virtual void Dispose()
        {
            sessionManager.RemoveSession(this);
            sessionObserver.Dispose();
        }

        #endregion
    }

    public class ClearIndexSession : BaseSession
    {
        P2CModel.NativeWrappers.Connection connection;

        public ClearIndexSession(P2CModel.NativeWrappers.Connection connection)
            : base(connection.SessionManager)
        {
            this.connection = connection;
        }

        public void Start(string indexFullPath, List<string> urls)
        {
            OnBeforeStart();
            connection.IndexProcessor.ClearIndexByStorages(this, indexFullPath, urls);
        }
    }

    public class DataAcquisitionSession : BaseSession
    {
        P2CModel.NativeWrappers.Connection connection;
        public StorageWriter storageWriter;

        public DataAcquisitionSession(P2CModel.NativeWrappers.Connection connection,
            StorageWriter storageWriter)
            : base(connection.SessionManager)
        {
            this.connection = connection;
            this.storageWriter = storageWriter;
        }

        public void Start(StorageNode rootNode, byte[] options)
        {
            // Uses the root node's user context and storage rather than the connection's.
            connection.IndexProcessor.DataAcquisition(rootNode.UserContext, this, rootNode.Storage, options);
        }
    }

    public class DetectSession : BaseSession
    {
        public delegate void DetectResultDelegate(IEnumerable<DetectInfo> detectInfos);
        public delegate void DetectFinishedDelegate();

        public class DetectInfo
        {
            /// <summary>
            /// hasThumbnail is recorded from the data as given, so thumbnail can still be null when
            /// the image bytes were absent or failed to decode.
            /// </summary>
            Image thumbnail;
            bool hasThumbnail;
            string urlName = "";
            List<int> types = new List<int>();
            long size = -1;

            public DetectInfo(string urlName, List<int> types, Image thumbnail, long size, bool hasThumbnail)
            {
                this.urlName = urlName;
                // The list is stored, not copied, and exposed through Types.
                this.types = types;
                this.thumbnail = thumbnail;
                this.size = size;
                this.hasThumbnail = hasThumbnail;
            }
            
            public string UrlName
            {
                get { return urlName; }
            }

            public IEnumerable<int> Types
            {
                get { return types; }
            }

            public Image Thumbnail
            {
                get { return thumbnail; }
            }

            public long Size
            {
                get { return size; }
            }

            public bool HasThumbnail
            {
                get { return hasThumbnail; }
            }
        }

        public event DetectResultDelegate DetectResult;
        public event DetectFinishedDelegate DetectFinished;

        /// <summary>
        /// Serves as both lock object and flag. ParseData checks it and Dispose sets it under the
        /// same lock, so a progress callback that arrives after Dispose returns without raising
        /// DetectResult.
        /// </summary>
        ObjectRef<bool> disposed = new ObjectRef<bool>(false);
        Connection connection;
                
        public DetectSession(Connection connection)
            : base(connection.SessionManager)
        {
            this.connection = connection;
            // Progress payloads go to ParseData and completion goes to sessionObserver_Finished;
            // Dispose removes both.
            sessionObserver.Progress += new ProgressDelegate(ParseData);
            sessionObserver.Finished += new FinishedDelegate(sessionObserver_Finished);
        }

        public void ParseData(byte[] data)
        {
            lock (disposed)
            {
                if (disposed.Value)
                    return;

                // Empty payloads, and payloads arriving with no subscriber, are skipped without
                // being read.
                if (DetectResult != null && data.Length > 0)
                {
                    List<DetectInfo> detectInfos = new List<DetectInfo>();

                    // Layout read here: an Int32 entry count, then for each entry a wide string
                    // name, an Int32 type count and that many Int32 types, a hasThumbnail flag, a
                    // flag saying image bytes follow, the buffer if so, and an Int64 size. E.g. a
                    // count of 2 yields two DetectInfo records in the order they appear.
                    using (MemoryStream stream = new MemoryStream(data))
                    using (BinaryReader br = new BinaryReader(stream, System.Text.Encoding.Unicode))
                    {
                        int size = br.ReadInt32();
                        for (int i = 0; i < size; i++)
                        {
                            string urlName = ParseHelper.ReadWString(br);
                            int cnt = br.ReadInt32();
                            List<int> types = new List<int>();
                            for (int y = 0; y < cnt; y++)
                                types.Add(br.ReadInt32());
                            bool hasThumbnail = br.ReadBoolean();
                            System.Drawing.Image thumbnail = null;
                            // This flag, not hasThumbnail, decides whether a buffer is present to
                            // read.
                            if (br.ReadBoolean())
                            {
                                // The bitmap keeps reading from this stream, so it is left open.
                                MemoryStream m2 = new MemoryStream(ParseHelper.ReadBuffer(br));
                                {
                                    try
                                    {
                                        // Decoding failures are swallowed and leave thumbnail
                                        // null. The buffer has already been read, so the following
                                        // fields stay aligned.
                                        thumbnail = new Bitmap(m2);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            long size2 = br.ReadInt64();

                            detectInfos.Add(new DetectInfo(urlName, types, thumbnail, size2, hasThumbnail));
                        }
                    }

                    // One event per payload, carrying all records parsed from it, raised while the
                    // disposed lock is held.
                    if (DetectResult != null)
                        DetectResult(detectInfos);
                }
            }
        }

        /// <summary>
        /// Ignores the finish state and data and only relays completion.
        /// </summary>
        void sessionObserver_Finished(SessionFinishState state, byte[] data)
        {
            if (DetectFinished != null)
                DetectFinished();
        }

        /// <summary>
        /// Detects over one storage, while Start2 takes a list. Both raise BeforeStart before
        /// calling the detect processor.
        /// </summary>
        public void Start(StorageWrapper ownerStorage, bool createThumbnails)
        {
            OnBeforeStart();
            connection.DetectProcessor.StartDetectSession(
                this, 
                description,
                ownerStorage,
                createThumbnails);
        }

        public void Start2(List<StorageWrapper> storages, bool createThumbnails)
        {
            OnBeforeStart();
            connection.DetectProcessor.StartDetectSession2(
                this,
                description,
                storages,
                createThumbnails);
        }

        #region IDisposable Members

        /// <summary>
        /// Taking the lock waits for any ParseData call in progress to finish before unsubscribing
        /// and marking the session disposed.
        /// </summary>
        public override void Dispose()
        {
            lock (disposed)
            {
                // A new delegate for the same method and target compares equal, so this removes
                // the handler added in the constructor.
                sessionObserver.Progress -= new ProgressDelegate(ParseData);
                sessionObserver.Finished -= new FinishedDelegate(sessionObserver_Finished);
                base.Dispose();
                disposed.Value = true;
            }
        }

        #endregion
    }

    public class ExportSession : BaseSession
    {
        IConnection connection;
        UserContext context;

        /// <summary>
        /// Uses the connection's own user context for the export.
        /// </summary>
        public ExportSession(IConnection connection)
            : this(connection, connection.UserContext) { }

        public ExportSession(IConnection connection, UserContext context)
            : base(connection.SessionManager)
        {
            this.connection = connection;
            this.context = context;
        }

        public void Start(string pluginName, List<string> URLs, StorageWrapper rootStorage, List<string> paths, StorageContainer options, string pathToExport)
        {
            OnBeforeStart();
            connection.ExportProcessor.ExportByURL(
                context,
                this,
                pluginName,
                URLs,
                rootStorage,
                paths,
                options,
                pathToExport);
        }

        /// <summary>
        /// Overload that passes storages and paths to ExportByPath; databaseUrls is handed through
        /// unchanged.
        /// </summary>
        public void Start(string pluginName, List<StorageWrapper> storages, List<string> paths, 
            StorageContainer options, string pathToExport, List<string> databaseUrls)
        {
            OnBeforeStart();
            connection.ExportProcessor.ExportByPath(
                context,
                this,
                pluginName,
                storages,
                paths,
                options,
                pathToExport,
                databaseUrls);
        }
    }

    public class FindSession : BaseSession
    {
        Connection connection;

        public FindSession(P2CModel.NativeWrappers.Connection connection)
            : base(connection.SessionManager)
        {
            this.connection = connection;
        }

        public void Start(List<StorageWrapper> storages, List<UserContext> ctxs, byte[] parameters)
        {
            OnBeforeStart();
            // Passes the session description and the raw parameter bytes along with the storages
            // and user contexts.
            connection.FindProcessor.StartFindSession(this, description, parameters, storages, ctxs);
        }
    }

    public class IndexSession : BaseSession
    {
        Connection connection;

        public IndexSession(Connection connection)
            : base(connection.SessionManager)
        {
            this.connection = connection;
        }

        public void Start(List<StorageNode> rootNodes, string indexFullPath, byte[] options)
        {
            OnBeforeStart();
            connection.IndexProcessor.IndexByStorages(this, rootNodes, indexFullPath, options);
        }
    }
}
