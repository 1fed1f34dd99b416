/*
 * Wraps a storage node found by the analyzer in a detected-data node, so one tree entry holds both
 * the analyzer's record and the real file-system node. The constructor stores the storage node
 * under several interface views. Detection, grid, stream and naming members forward to those
 * views, and fall back to false, null or 0 when the storage node lacks the interface. Properties
 * combine the base analyzer properties with selected file-system properties copied from the
 * storage node. Children are read once, lazily, by the nested reader, which asks the
 * deeper-reading service for nodes matching the entry's DataType.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SessionsWrapper;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using UtilsLib.Generic;
using ecmn = dorlafen.Interfaces;

namespace P2CModel.Nodes.Smart_Analyser
{
    [NodeType("AdvancedSA")]
    public class AdvancedSaAvailableNode : AdvancedSaBaseDetectedNode, IDecoratedNode, IDetectingNode, IGridNode, IFileStreamNode, IDeterminatedNode
    {
        /// <summary>
        /// These fields all refer to the same storage node. The interface-typed ones stay null when
        /// it does not implement that interface, and the members below test for that null, except
        /// the Detected event accessors.
        /// </summary>
        protected INode decoratedNode;
        protected BaseContainerNode decoratedBaseContainerNode;
        protected StorageNode storageNode;
        protected IDetectingNode decoratedDetectingNode;
        protected IGridNode decoratedGridNode;
        protected IFileStreamNode decoratedFileStreamNode;

        /// <summary>
        /// The decorated views must be set before the three calls at the end, because
        /// FillProperties reads decoratedNode and uses the property names registered just before
        /// it.
        /// </summary>
        public AdvancedSaAvailableNode(INode parentNode, StorageNode storageNode, DetectorsDataFound commonDataEntry, DetectedData dataEntry, int urlIndex)
            : base(parentNode, commonDataEntry, dataEntry, urlIndex)
        {
            decoratedNode = storageNode;
            decoratedBaseContainerNode = storageNode;
            this.storageNode = storageNode;
            if (storageNode is IDetectingNode)
                decoratedDetectingNode = storageNode as IDetectingNode;
            if (storageNode is IGridNode)
                decoratedGridNode = storageNode as IGridNode;
            if (storageNode is IFileStreamNode)
                decoratedFileStreamNode = storageNode as IFileStreamNode;

            BuildFullP2cPath();
            AddAdditionalPropertyNames();
            FillProperties();
        }


        /// <summary>
        /// Joins the URL three levels up with the entry's own Url, for example "root" and "a.txt"
        /// give "root/a.txt", so three ancestor levels must exist.
        /// </summary>
        public override string RealUrl
        {
            get
            {
                return Parent.Parent.Parent.URL + '/' + dataEntry.Url;
            }
        }

        /// <summary>
        /// Runs under the property bag lock. It first adds the base analyzer properties. Then,
        /// inside the storage node's bag callback, it adds one string property for each storage
        /// property whose name is a key in the GetAdditionalPropertyNames lookup. That property is
        /// named by the key's value, filed under the file-system category header and given the
        /// storage property's default value. A null storage bag or lookup leaves only the base
        /// properties.
        /// </summary>
        protected override void FillProperties()
        {
            lock (propertyBag)
            {
                base.FillProperties();
                decoratedNode.PropertyBagAccess(
                    (propBag) =>
                    {
                        if (propBag != null)
                        {
                            var addprop = GetAdditionalPropertyNames(decoratedNode);
                            if (addprop != null)
                            {
                                foreach (var prop in propBag.Properties)
                                {
                                    if (addprop.ContainsKey(prop.Name))
                                        propertyBag.Properties.Add(new PropertySpec(addprop[prop.Name], typeof(string), resourceManager.GetHeader("Properties.AdvancedSa.FSCategory"), null, prop.DefaultValue));
                                }
                            }
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Clears and rebuilds the bag after reloading saTypes from StrTypes. The as-cast gives
        /// null for any sequence that is not a List, and the nested lock in FillProperties is
        /// re-entrant on the same thread.
        /// </summary>
        public void RefillProperies()
        {
            lock (propertyBag)
            {
                propertyBag.Properties.Clear();
                saTypes = StrTypes as List<string>;
                FillProperties();
            }
        }

        /// <summary>
        /// Registers name pairs per file-system label before FillProperties uses them. Size is left
        /// out for virtual folder mounters, while last access time is added for both NTFS and FAT
        /// in every case.
        /// </summary>
        protected void AddAdditionalPropertyNames()
        {
            if (!(storageNode is IVirtualFolderMounter))
            {
                AddAdditionalProperty("NTFS", "file_size", "Size");
                AddAdditionalProperty("FAT", "size", "Size");
            }
            AddAdditionalProperty("NTFS", "last_access_time", "LastAccessTime");
            AddAdditionalProperty("FAT", "last_access_time", "LastAccessTime");
        }

        #region IDecoratedNode Members

        public INode Node
        {
            get { return decoratedNode; }
        }
        public StorageNode StorageNode
        {
            get { return storageNode; }
        }
        #endregion

        #region IDetectingNode
        
        /// <summary>
        /// Handlers are forwarded straight to the storage node, so adding or removing one requires
        /// decoratedDetectingNode to be set.
        /// </summary>
        public event DetectedDelegate Detected
        {
            add
            {
                decoratedDetectingNode.Detected += value;
            }
            remove
            {
                decoratedDetectingNode.Detected -= value;
            }
        }
        
        /// <summary>
        /// A mounted virtual folder counts as storage for every DataType except MyDocuments.
        /// Otherwise the answer comes from the storage node, or false when it has no detection
        /// support.
        /// </summary>
        public bool IsP2cStorage
        {
            get
            {
                if (storageNode is IVirtualFolderMounter && DataType!=DataType.MyDocuments)
                    return true;
                return (decoratedDetectingNode != null) ? decoratedDetectingNode.IsP2cStorage : false;
            }
        }

        public bool IsDetected
        {
            get { return (decoratedDetectingNode != null) ? decoratedDetectingNode.IsDetected : false; }
        }

        /// <summary>
        /// A virtual folder mounter reports the saTypes kept in this node rather than the storage
        /// node's types. Without detection support the result is null, even for a mounter.
        /// </summary>
        public IEnumerable<string> StrTypes
        {
            get
            {
                if (decoratedDetectingNode != null)
                {
                    if (storageNode is IVirtualFolderMounter)
                        return saTypes;
                    else
                        return decoratedDetectingNode.StrTypes;
                }
                return null;
            }
        }

        public IEnumerable<int> Types
        {
            get { return (decoratedDetectingNode != null) ? decoratedDetectingNode.Types : null; }
        }

        public Image Thumbnail
        {
            get { return (decoratedDetectingNode != null) ? decoratedDetectingNode.Thumbnail : null; }
        }

        public long Size
        {
            get { return (decoratedDetectingNode != null) ? decoratedDetectingNode.Size : 0; }
        }

        /// <summary>
        /// Derived from the forwarded Thumbnail rather than a stored flag, so it is true only while
        /// the storage node returns an image.
        /// </summary>
        public bool HasThumbnail
        {
            get { return (decoratedDetectingNode != null) ? (decoratedDetectingNode.Thumbnail!=null) : false; }
        }

        /// <summary>
        /// Ignored without error when the storage node lacks detection support.
        /// </summary>
        public void SetDetectData(ecmn.IDetectManager detectManager, IEnumerable<int> types, Image thumbnail, long size, bool hasThumbnail)
        {
            if (decoratedDetectingNode != null)
                decoratedDetectingNode.SetDetectData(detectManager, types, thumbnail, size, hasThumbnail);
        }


        #endregion

        #region IGridDetailsNode

        public ISortingValueCreator SortingValueCreator
        {
            get { return (decoratedGridNode != null) ? decoratedGridNode.SortingValueCreator : null; }
        }

        /// <summary>
        /// Column names come from the storage node only for MyDocuments and RecentlyFiles entries.
        /// Any other type, or missing grid support, yields null.
        /// </summary>
        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                if (decoratedGridNode != null)
                {
                    if ((detectorType == DataType.MyDocuments) || (detectorType == DataType.RecentlyFiles))
                        return decoratedGridNode.PropertiesColumnsNames;
                    return null;
                }
                return null;
            }
        }

        #endregion

        #region Node

        /// <summary>
        /// URL, Path and URLName append urlIndex to the storage node's value, so entries with
        /// different indices over one storage node get different values, for example "a/b" with
        /// index 3 gives "a/b3". Name and NamePath are not suffixed.
        /// </summary>
        public override string URL
        {
            get { return decoratedNode.URL + urlIndex.ToString(); }
        }

        public override string Path
        {
            get { return decoratedNode.Path + urlIndex.ToString(); }
        }

        public override string Name
        {
            get { return decoratedNode.Name; }
        }

        public override string URLName
        {
            get { return decoratedNode.URLName + urlIndex.ToString(); }
        }

        public override string NamePath
        {
            get { return decoratedNode.NamePath; }
        }

        public override bool IsContainer
        {
            get { return decoratedBaseContainerNode.IsContainer; }
        }

        /// <summary>
        /// RecentlyFiles entries show the storage node's icon, and all others keep the analyzer
        /// icon from the base class.
        /// </summary>
        public override string IconName
        {
            get
            {
                if (decoratedDetectingNode != null && DataType == DataType.RecentlyFiles)
                    return decoratedNode.IconName;
                return base.IconName;
            }
        }

        #endregion Node

        protected override IReader CreateReader()
        {
            return new AdvancedSaAvailableNodeReader(this);
        }

        public override bool HasSkipFlag
        {
            get { return decoratedNode.HasSkipFlag; }
        }

        /// <summary>
        /// The storage node built for this entry is disposed first unless it is already disposed.
        /// </summary>
        public override void Dispose()
        {
            if ((storageNode != null) && !storageNode.IsDisposed)
                storageNode.Dispose();
            base.Dispose();
        }

        #region IFileStreamNode Members

        /// <summary>
        /// Each stream member forwards to the storage node and returns null when it cannot supply
        /// streams.
        /// </summary>
        public P2CModel.NativeWrappers.RandomStreamWrapper GetFileRandomStream()
        {
            if (decoratedFileStreamNode != null)
                return decoratedFileStreamNode.GetFileRandomStream();
            return null;
        }

        public SessionsWrapper.IStream GetFileStream()
        {
            if (decoratedFileStreamNode != null)
                return decoratedFileStreamNode.GetFileStream();
            return null;
        }

        public P2CModel.NativeWrappers.StreamAdapterRef GefFileStreamAdapterRef()
        {
            if (decoratedFileStreamNode != null)
                return decoratedFileStreamNode.GefFileStreamAdapterRef();
            return null;
        }

        public SessionsWrapper.IStream GetFileStream(string streamName)
        {
            if (decoratedFileStreamNode != null)
                return decoratedFileStreamNode.GetFileStream(streamName);
            return null;
        }

        public P2CModel.NativeWrappers.StreamAdapterRef GefFileStreamAdapterRef(string streamName)
        {
            if (decoratedFileStreamNode != null)
                return decoratedFileStreamNode.GefFileStreamAdapterRef(streamName);
            return null;
        }
        #endregion


        /// <summary>
        /// The first caller creates the reader and reads the children synchronously while holding
        /// synchNodesReaded, so callers arriving meanwhile wait. Later calls reuse that reader, and
        /// the children are passed to childsSender outside the lock.
        /// </summary>
        public void DeterminatedRead(DeterminatedReadDelegate childsSender)
        {
            lock (synchNodesReaded)
            {
                if (reader == null)
                {
                    reader = CreateReader();
                    reader.Read();
                }
            }
            ((AdvancedSaAvailableNodeReader)reader).DeterminatedRead(childsSender);
        }

        #region Reader

        internal class AdvancedSaAvailableNodeReader : BaseContainerNodeReader
        {
            public AdvancedSaAvailableNodeReader(BaseContainerNode node)
                : base(node)
            {
            }

            /// <summary>
            /// Holds the children lock for the whole read. Deeper-reader failures are traced and
            /// treated as no children. Only a non-empty result is added, followed by a parent
            /// update, the added-children and read-finished notifications and selection of the
            /// first child. An empty result raises none of these.
            /// </summary>
            protected override void ReadNodes()
            {
                AdvancedSaAvailableNode advanced_sa_node = node as AdvancedSaAvailableNode;
                INodeCollection collection;
                lock (node.Nodes)
                {
                    collection = null;
                    try
                    {
                        collection = DeeperReading.MainDeeperReader.ReadDeeperNodes(advanced_sa_node.DataType, node, advanced_sa_node.StorageNode);
                    }
                    catch (Exception e)
                    { System.Diagnostics.Trace.WriteLine(e, "Smart Analyzer"); }
                    if ((collection != null) && (collection.Count > 0))
                    {
                        node.Nodes.AddRange(collection);
                        ((BaseContainerNode)node.Parent).OnUpdate(true, true);
                        node.OnAddedChilds(collection);
                        node.OnReadFinished();
                        node.OnSelect(collection[0]);
                    }
                }
            }

            /// <summary>
            /// Runs only when children exist. It resets the storage node's index checkpoint,
            /// updates indexed data recursively when the storage reader is a StorageNodeReader,
            /// then raises an update. A CaseClosedException ends it quietly.
            /// </summary>
            public override void UpdateIndexedData()
            {
                try
                {
                    if (node.Nodes.Count > 0)
                    {
                        var decorated_node = node as IDecoratedNode;
                        var storage_node = decorated_node.StorageNode;
                        storage_node.ResetIndexCheckPoint();
                        if (storage_node != null)
                        {
                            var storage_reader = storage_node.Reader as StorageNode.StorageNodeReader;
                            if (storage_reader != null)
                            {
                                storage_reader.RecursiveUpdateIndexedData();
                            }
                        }
                        node.OnUpdate(true);
                    }
                }
                catch (P2CModel.Model.CaseClosedException)
                {
                }
            }

            /// <summary>
            /// Passes each child to the callback along with one shared flag, and the callback
            /// clears the flag to stop early. Children that are not IDeterminatedNode arrive as
            /// null.
            /// </summary>
            public void DeterminatedRead(DeterminatedReadDelegate childsSender)
            {
                ObjectRef<bool> cont = new ObjectRef<bool>(true);
                foreach (INode o in node.Nodes)
                {
                    childsSender(o as IDeterminatedNode, cont);
                    if (!cont)
                        break;
                }
            }
        }

        #endregion
    }
}
