/*
 * A folder storage node that reports detection results and can mount virtual folders, which are
 * child storages that the connection's StorageProcessor produces for named plugins. SetDetectData
 * registers a virtual folder with the NodeDetectManager for each detected type that has a detector
 * plugin, then notifies Detected handlers asynchronously. AddVirtualFolderNodes mounts the folder
 * and wraps each returned storage as a child node tagged "VFM". It adds one PseudoStreamNode that
 * groups them, puts them in front of the other children, and queues the native handle for release.
 * The nested reader keeps "VFM" children across rereads, remounts folders recorded in the evidence
 * context data before storages are read, and refreshes the parent's indexed data when checkpoints
 * change. Its vtfAdded and hasPseuvdoVFM flags are shared with the node, and each is guarded by a
 * lock on its own holder object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using P2CModel.Model;
using P2CModel.NodesLogic;
using dorlafen.Interfaces;
using P2CModel.NativeWrappers;
using UtilsLib.Generic;

namespace P2CModel.Nodes.Storage {
    public class StorageFolderNode : StorageNode, IDetectingNode, IVirtualFolderMounter, IDetectManagerProvider {

        public class StorageFolderNodeGenerator : IStorageNodeGenerator {

            public StorageNode CreateNode(INode parent, StorageWrapper storage) {
                return new StorageFolderNode(parent, storage);
            }
        }

        /// <summary>
        /// Caption shown through OnProgress while AddDetectedVirtualFolder mounts a folder.
        /// </summary>
        protected static string strMountingFolder = resourceManager.GetHeader("Nodes.MountingFolder");

        private NodeDetectManager detectManager;

        /// <summary>
        /// Guards the replacement of types inside SetDetectData.
        /// </summary>
        private object syncTypes = new object();
        private List<int> types = new List<int>();
        /// <summary>
        /// Both flags are set from streams in ProcessStream. They drive IconName and Color, and
        /// deleted takes precedence, so a node with both flags shows as deleted.
        /// </summary>
        protected bool isDeleted;
        protected bool isRecovered;
        public bool freeSpaceFolder;

        public StorageFolderNode(INode parent, StorageWrapper storage)
            : base(parent, storage) {
            detectManager = new NodeDetectManager(this);
        }

        protected override IReader CreateReader() {
            return new StorageFolderNodeReader(this);
        }

        public override string IconName {
            get {
                if (isDeleted) {
                    return "folder_deleted";
                } else if (isRecovered) {
                    return "folder_recovered";
                }                
                return "folder";
            }
        }

        /// <summary>
        /// Handles three stream names itself and passes every other stream to the base class.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream) {
            if (stream.Name == "is_deleted") {
                isDeleted = (bool)stream.Value;
            } else if (stream.Name == "is_recovered") {
                isRecovered = (bool)stream.Value;
            } else if (stream.Name == "free_space_folder") {
                // The stream's value is never read, so the presence of the stream alone marks the
                // folder.
                freeSpaceFolder = true;
            } else {
                base.ProcessStream(stream);
            }
        }

        public override Color Color {
            get {
                if (isDeleted) {
                    return Model.Model.MainModel.Config.DeletedItemColor;
                } else {
                    return base.Color;
                }
            }
        }

        public IDetectManager DetectManager {
            get { return detectManager; }
        }

        public bool IsP2cStorage {
            get { return false; }
        }

        public bool IsDetected {
            get { return true; }
        }

        public virtual IEnumerable<string> StrTypes {
            get {
                return new string[] { resourceManager.GetHeader("Nodes.FileType.Folder") };
            }
        }

        public virtual IEnumerable<int> Types {
            get {
                return new int[0];
            }
        }

        /// <summary>
        /// Calls the handlers synchronously on the caller's thread, unlike SetDetectData, which
        /// starts each handler with BeginInvoke.
        /// </summary>
        public void Detect() {
            if (detected != null) {
                detected(this);
            }
        }

        private DetectedDelegate detected;

        /// <summary>
        /// Lock-free accessors build the combined delegate from a snapshot and retry when
        /// CompareExchange finds that another thread changed detected in the meantime, so
        /// concurrent subscriptions are not lost.
        /// </summary>
        public event DetectedDelegate Detected {
            add {
                DetectedDelegate oldHandler, newHandler;
                do {
                    oldHandler = detected;
                    newHandler = (DetectedDelegate)System.Delegate.Combine(oldHandler, value);
                } while (Interlocked.CompareExchange(ref detected, newHandler, oldHandler) != oldHandler);
            }
            remove {
                DetectedDelegate oldHandler, newHandler;
                do {
                    oldHandler = detected;
                    newHandler = (DetectedDelegate)System.Delegate.Remove(oldHandler, value);
                } while (Interlocked.CompareExchange(ref detected, newHandler, oldHandler) != oldHandler);
            }
        }

        public Image Thumbnail {
            get { return null; }
        }

        public long Size {
            get { return -1; }
        }

        public bool HasThumbnail {
            get { return false; }
        }

        /// <summary>
        /// A null types leaves the previous list in place. Type 0, and any type without a plugin in
        /// StreamDetectorManager, is skipped. For the rest, AllowVFM decides whether the plugin
        /// name is registered as a virtual folder. vfmInterface and manProvider are this node, so
        /// only AllowVFM and the manager's concrete type can stop registration.
        /// </summary>
        public void SetDetectData(IDetectManager detectManager, IEnumerable<int> types, Image thumbnail, long size, bool hasThumbnail) {
            IVirtualFolderMounter vfmInterface = this;
            IDetectManagerProvider manProvider = this;
            lock (syncTypes) {
                if (types != null) {
                    this.types = new List<int>(types);
                    foreach (int tp in this.types) {
                        if (tp != 0) {
                            var plugin = connection.StreamDetectorManager.TryGet(tp);
                            if (plugin != null) {
                                if (vfmInterface != null && vfmInterface.AllowVFM && manProvider != null) {
                                    var nodeDetectManager = manProvider.DetectManager as NodeDetectManager;
                                    if (nodeDetectManager != null) {
                                        nodeDetectManager.AddVirtualFolder(vfmInterface, plugin.PluginName);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (detected != null) {
                // Each handler starts separately with BeginInvoke, so the caller does not wait on
                // any of them.
                foreach (DetectedDelegate handler in detected.GetInvocationList()) {
                    handler.BeginInvoke(this, null, null);
                }
            }
        }

        public bool MountVirtualFolder() {
            return MountVirtualFolder(null);
        }

        /// <summary>
        /// Returns false while the node is being read or when no nodes were produced. Otherwise it
        /// selects nodes[0], which is the first mounted storage because the pseudo node is appended
        /// last.
        /// </summary>
        public bool MountVirtualFolder(List<string> vfmPlugins) {
            if (IsReading){ return false; }
            var nodes = AddVirtualFolderNodes(vfmPlugins);
            if (nodes != null && nodes.Count > 0) {
                OnSelect(nodes[0]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The reader is created or fetched under synchNodesReaded and returns null once the node
        /// is disposed. The storages list owns the wrappers until the end. Clearing it hands them
        /// over to the nodes, and any left in it are disposed in finally, including those already
        /// wrapped when the loop exits early after disposal.
        /// </summary>
        private INodeCollection AddVirtualFolderNodes(List<string> vfmPlugins) {
            StorageFolderNodeReader storageReader;
            var sync = synchNodesReaded;
            lock (sync) {
                if (disposed)
                    return null;
                if (reader == null) {
                    reader = CreateReader();
                }
                storageReader = (StorageFolderNodeReader)reader;
            }

            List<StorageWrapper> storages = null;
            IntPtr data = IntPtr.Zero;
            try {
                // data is filled by the native mount. Whenever it is non-zero, finally queues it
                // in DestroyReceivers, even if an exception is thrown, so the reader's Dispose can
                // release it.
                storages = Connection.StorageProcessor.MountVirtualFolder(UserContext, Storage, vfmPlugins, ref data, URL, null);
                INodeCollection nodes = null;
                if (storages != null && storages.Count > 0) {
                    nodes = new INodeCollection();

                    foreach (StorageWrapper stg in storages) {
                        if (disposed)
                            return null;
                        var node = Model.Model.MainModel.StorageNodeFactory.CreateNode(stg.StorageType, this, stg);
                        // Tags the node with the "VFM" stream name that the reader later compares
                        // against SourceStreamName.
                        node.SetAsStreamResult("VFM");
                        node.EndInit();
                        nodes.Add(node);
                    }

                    // The flag is checked and set under its own lock, so concurrent mounts add
                    // only one pseudo node per reader. The pseudo node also goes into the returned
                    // collection.
                    lock (storageReader.HasPseuvdoVFM) {
                        if (!storageReader.HasPseuvdoVFM.Value) {
                            nodes.Add(new PseudoStreamNode(this, "VFM", nodes));
                            storageReader.HasPseuvdoVFM.Value = true;
                        }
                    }

                    lock (this.nodes) {
                        // AddRangeToBegin places the virtual folders ahead of the regular
                        // children.
                        this.nodes.AddRangeToBegin(nodes);
                    }

                    lock (storageReader.VtfAdded) {
                        // Once this flag is set, BeforeReadStorages reuses the current children
                        // instead of mounting again.
                        storageReader.VtfAdded.Value = true;
                    }

                    storages.Clear();
                }
                storages = null;
                return nodes;
            }
            finally {
                if (storages != null) {
                    foreach (StorageWrapper stg in storages) {
                        stg.Dispose();
                    }
                }
                if (data != IntPtr.Zero) {
                    storageReader.DestroyReceivers.Add(data);
                }
            }
        }

        /// <summary>
        /// Only removes the context data for this URL and leaves already added child nodes in
        /// place.
        /// </summary>
        public void RemoveVirtualFolder() {
            MountPointNode.EvidenceContextData.RemoveContextData(URL);
        }

        public List<string> CheckVFMPlugins(List<string> pluginNames) {
            return MountPointNode.EvidenceContextData.CheckVFMPlugins(URL, pluginNames);
        }

        /// <summary>
        /// Does nothing for an empty list. Mount failures are written to fileListener when it is
        /// set and are not rethrown. Afterwards, checkpoints are updated for each new storage node,
        /// the parent is refreshed if any checkpoint changed, and the first new node is selected.
        /// </summary>
        public void AddDetectedVirtualFolder(List<string> pluginNames) {
            INodeCollection nodes = null;
            try {
                if (pluginNames.Count > 0) {
                    MountPointNode.EvidenceContextData.AddVirtualFolder(URL, pluginNames);
                    OnProgress(new string[] { strMountingFolder, "", "" }, true);
                    nodes = AddVirtualFolderNodes(pluginNames);
                }
            } catch (System.Exception ex) {
                if (fileListener != null)
                    fileListener.WriteLine(new System.Exception(string.Format("Failed to mount virtual folder \"{0}\"", Name), ex));
            } finally {
                if (nodes != null && nodes.Count > 0) {
                    bool updateIndexedData = false;
                    foreach (INode node in nodes) {
                        StorageNode storageNode = node as StorageNode;
                        if (storageNode != null) {
                            if (storageNode.UpdateIndexCheckpointsForVFM()) {
                                updateIndexedData = true;
                            }
                        }
                    }
                    if (updateIndexedData) {
                        // AddVirtualFolderNodes created the reader as a StorageFolderNodeReader,
                        // so the cast matches.
                        StorageFolderNodeReader reader = this.reader as StorageFolderNodeReader;
                        reader.ParentIndexedDataUpdate();                        
                    }

                    OnSelect(nodes[0]);
                }
            }
        }

        public virtual bool AllowVFM {
            get { return true; }
        }

        /// <summary>
        /// Reports false until a reader exists.
        /// </summary>
        public bool VTFAdded {
            get {
                StorageFolderNodeReader reader = this.reader as StorageFolderNodeReader;
                if (reader == null)
                    return false;
                bool vtfAdded;
                lock (reader.VtfAdded) {
                    vtfAdded = reader.VtfAdded.Value;
                }
                return vtfAdded;
            }
        }

        internal class StorageFolderNodeReader : StorageNode.StorageNodeReader {
            /// <summary>
            /// Set in BeforeReadStorages and consumed at the end of CheckPrevNodes, so the parent
            /// refresh runs after the children are rebuilt.
            /// </summary>
            private bool requiredParentIndexedDataUpdate;
            /// <summary>
            /// ObjectRef holders serve both as the value and as the lock object. The node reaches
            /// them through the internal properties.
            /// </summary>
            protected ObjectRef<bool> vtfAdded = new ObjectRef<bool>(false);
            ObjectRef<bool> hasPseuvdoVFM = new ObjectRef<bool>(false);
            /// <summary>
            /// Native handles from mounts, which Dispose passes to OnDestroyVirtualFolderCall.
            /// </summary>
            private readonly List<IntPtr> destroyReceivers = new List<IntPtr>();
            public StorageFolderNodeReader(StorageNode storageNode)
                : base(storageNode) {
            }

            /// <summary>
            /// Iterates over a copy because children are removed during the loop. Storage children
            /// keep their place only if they are "VFM" nodes. Other storage nodes go into the map
            /// by URLName, where Dictionary.Add throws if two share a name, and non-storage
            /// children are simply removed.
            /// </summary>
            protected override void PreparePrevNodes(Dictionary<string, StorageNode> prevNodesMap) {
                lock (node.Nodes) {
                    foreach (INode bNode in new INodeCollection(node.Nodes)) {
                        StorageNode storageNode = bNode as StorageNode;
                        if(storageNode == null || storageNode.SourceStreamName != "VFM") {
                            if (storageNode != null)
                                prevNodesMap.Add(bNode.URLName, storageNode);
                            node.Nodes.Remove(bNode);
                        }
                    }
                }
                // The pseudo "VFM" node, not a storage node, was removed above, so the next
                // CheckPrevNodes adds it again.
                lock (hasPseuvdoVFM) {
                    hasPseuvdoVFM.Value = false;
                }
            }

            /// <summary>
            /// After the base pass, gathers the "VFM" storage children and adds a single pseudo
            /// node that groups them, unless one already exists.
            /// </summary>
            protected override void CheckPrevNodes(Dictionary<string, StorageNode> prevNodesMap) {
                base.CheckPrevNodes(prevNodesMap);
                INodeCollection vtfNodes = new INodeCollection();
                lock (node.Nodes) {
                    foreach (INode bNode in node.Nodes) {
                        StorageNode storageNode = bNode as StorageNode;
                        if(storageNode != null && storageNode.SourceStreamName == "VFM") {
                            vtfNodes.Add(bNode);
                        }
                    }

                    if (vtfNodes.Count > 0) {
                        lock (hasPseuvdoVFM) {
                            if (!hasPseuvdoVFM.Value) {
                                node.Nodes.Add(new PseudoStreamNode(storageNode, "VFM", vtfNodes));
                                hasPseuvdoVFM.Value = true;
                            }
                        }
                    }
                }

                if (requiredParentIndexedDataUpdate) {
                    requiredParentIndexedDataUpdate = false;
                    ParentIndexedDataUpdate();   
                }   
            }

            /// <summary>
            /// Updates the parent's indexed data, then calls OnUpdate(true) on every storage child
            /// of that parent, including this node.
            /// </summary>
            public void ParentIndexedDataUpdate() {
                StorageNode parentNode = storageNode.Parent as StorageNode;
                if (parentNode != null) {
                    parentNode.UpdateIndexedData();
                    foreach (INode node in parentNode.Nodes) {
                        StorageNode storageNode = node as StorageNode;
                        if (storageNode != null) {
                            storageNode.OnUpdate(true);
                        }
                    }
                }
            }

            /// <summary>
            /// Runs only for nodes under a mount point. Each new storage then has its checkpoints
            /// updated and its indexing merged into the running read.
            /// </summary>
            protected override void BeforeReadStorages() {
                if (storageNode.MountPointNode != null) {
                    INodeCollection virtualStorages = null;
                    lock (vtfAdded) {
                        if (vtfAdded.Value) {
                            // Copied so that the loop below doesn't depend on later changes to
                            // node.Nodes.
                            virtualStorages = new INodeCollection(node.Nodes);
                        } else {
                            List<string> vtfPlugins = null;
                            // IsVirtualFolder fills vtfPlugins by ref with the plugin names
                            // recorded for this URL.
                            if (storageNode.MountPointNode.EvidenceContextData.IsVirtualFolder(node.URL, ref vtfPlugins)) {
                                try {
                                    // AddVirtualFolderNodes locks vtfAdded again on this thread.
                                    // Monitor locks are reentrant, so this does not block.
                                    virtualStorages = ((StorageFolderNode)storageNode).AddVirtualFolderNodes(vtfPlugins);
                                } catch (System.Exception ex) {
                                    if (fileListener != null)
                                        fileListener.WriteLine(new System.Exception(string.Format("Failed to mount virtual folder \"{0}\"", node.Name), ex));
                                }
                            }
                        }
                    }

                    if (virtualStorages != null && virtualStorages.Count > 0) {
                        node.OnAddedChilds(virtualStorages);
                        foreach (INode vstorage in virtualStorages) {
                            StorageNode storageNode = vstorage as StorageNode;
                            if (storageNode != null) {
                                if (storageNode.UpdateIndexCheckpointsForVFM()) {
                                    requiredParentIndexedDataUpdate = true;                                
                                }
                                MergeIndexingWhileReading(storageNode);
                            }                            
                        }
                    }
                }
            }

            /// <summary>
            /// Resetting both flags lets a later mount add the pseudo node again. Clearing in
            /// finally empties the handle list even if a destroy call throws.
            /// </summary>
            public override void Dispose() {
                base.Dispose();
                lock (vtfAdded) {
                    vtfAdded.Value = false;
                }

                lock (hasPseuvdoVFM) {
                    hasPseuvdoVFM.Value = false;
                }

                try {
                    foreach (var data in destroyReceivers) {
                        storageNode.Connection.StorageProcessor.OnDestroyVirtualFolderCall(data);
                    }
                } finally {
                    destroyReceivers.Clear();
                }
            }

            internal ObjectRef<bool> VtfAdded { get { return vtfAdded; } }
            internal ObjectRef<bool> HasPseuvdoVFM { get { return hasPseuvdoVFM; } }
            internal List<IntPtr> DestroyReceivers { get { return destroyReceivers; } }
        }
    }
}
