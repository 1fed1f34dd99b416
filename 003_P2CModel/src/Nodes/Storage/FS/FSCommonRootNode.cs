/*
 * Represents the root node of a common file system and decides, once and lazily, whether it holds
 * a Windows system volume by looking for the file windows\system32\config\system beneath it. Its
 * reader uses that answer while merging indexed nodes, adding one Smart Analyzer child when the
 * root sits under a mount point. An "icon" stream can replace the default icon with a key from the
 * main model's native image cache. Grid sorting and columns are borrowed from FSCommonFolderNode
 * only when this root is nested inside another FSCommonRootNode.
 */
using System;
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Smart_Analyser;
using System.IO;
using UtilsLib.Generic;
using System.Diagnostics;
using P2CModel.Model;

namespace P2CModel.Nodes.Storage.FS
{
    [NodeType("FSCOMMON")]
    [NodeType("FS")]
    public class FSCommonRootNode : FSRootNode, IGridNode, IHasSmartAnalyzerNode
    {
        public class FSCommonRootNodeGenerator : IStorageNodeGenerator
        {
            #region IStorageNodeGenerator Members

            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new FSCommonRootNode(parent, storage);
            }

            #endregion
        }

        internal class FSCommonRootNodeReader : FileCounterNode.FileCounterNodeReader
        {
            public FSCommonRootNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }

            protected override void SortNodes()
            {
                FSCommonFolderNode.SortNodes(node.Nodes);
            }

            /// <summary>
            /// The lock on the child list is held for both the duplicate check and the insert, so
            /// against other code locking the same list they happen as one step. An existing
            /// AdvancedSaRootNode of any kind stops the add. The base merge runs after the lock is
            /// released.
            /// </summary>
            protected override void MergeIndexingAddMissingNodes()
            {
                bool flag=false;

                lock (node.Nodes)
                {
                    foreach (INode n in node.Nodes)
                    {
                        if (n is AdvancedSaRootNode)
                        {
                            flag = true;
                            break;
                        }
                    }
                    IHasSmartAnalyzerNode hsm = node as IHasSmartAnalyzerNode;
                    // A child is added only if none exists, the node reports a Smart Analyzer, and
                    // the storage node's parent is a MountPointNode. It is merged with the
                    // indexing state before it becomes visible through Nodes and OnInsert.
                    if (!flag && hsm!=null && hsm.HasSmartAnalyzer && storageNode.Parent is MountPointNode)
                    {
                        AdvancedSaRootNode arn = new AdvancedSaRootNode(node, storageNode, AdvancedSaType.Windows);
                        base.MergeIndexingWhileReading(arn);
                        node.Nodes.Add(arn);
                        node.OnInsert(arn);
                    }
                }
                base.MergeIndexingAddMissingNodes();
            }
        }

        /// <summary>
        /// Null means not yet computed. The value is wrapped in a reference object so that the same
        /// object can serve as the lock target.
        /// </summary>
        private ObjectRef<bool?> hasSmartAnalyzer = new ObjectRef<bool?>(null);
        private string iconName = "filesystem";

        public FSCommonRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {

        }

        #region IHasSmartAnalyzerNode Members

        /// <summary>
        /// Computes the answer on first read and caches it; later reads return the cached value. A
        /// node whose parent is an FS_PartitionNode gets false without searching the tree.
        /// </summary>
        public bool HasSmartAnalyzer
        {
            get
            {
                lock (hasSmartAnalyzer)
                {
                    if (hasSmartAnalyzer.Value == null)
                    {
                        if (this.Parent is FS_PartitionNode)
                        {
                            hasSmartAnalyzer.Value = false;
                        }
                        else
                        {
                            hasSmartAnalyzer.Value = IsSystemDisc();
                        }
                    }
                }
                return hasSmartAnalyzer.Value.Value;
            }
        }

        #endregion

        protected override IReader CreateReader()
        {
            return new FSCommonRootNodeReader(this);
        }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.FS."; }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                return resourceManager.GetHeader("Properties.Category.FS");
            }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            switch(stream.Name)
            {
                case ("icon"):
                    {
                        MemoryStream bytes = stream.Value as MemoryStream;
                        if (bytes != null)
                        {
                            try
                            {
                                string key = null;
                                bool onCache = false;
                                Byte[] pic = bytes.ToArray();
                                // The model reports through the ref arguments whether the image
                                // landed in its cache and under which key. Only a cached,
                                // non-empty key replaces the icon; otherwise "filesystem" stays.
                                // Exceptions are traced and swallowed.
                                P2CModel.Model.Model.MainModel.OnAddNativeImage(pic, null, ref key, ref onCache);

                                if (onCache && key != null && key.Length > 0)
                                {
                                    iconName = key;
                                }
                            }
                            catch (System.Exception ex)
                            {
                                Trace.WriteLine(ex);
                            }
                        }
                    }
                    break;

                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        public override string IconName
        {
            get { return iconName; }
        }

        #region IGridNode Members

        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                // Only a root nested inside another common file system root shares the folder
                // node's sorting; a top-level root returns null.
                if (this.Parent is FSCommonRootNode)
                {
                    return FSCommonFolderNode.soringValueCreator;
                }
                return null;
            }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                if (this.Parent is FSCommonRootNode)
                {
                    return P2CModel.Nodes.Storage.FS.FSCommonFolderNode.propertiesColumnsNames;
                }
                return null;
            }
        }

        #endregion


        public bool IsSystemDisc()
        {
            if (SARootNode.OpenNodeByPath(this, "windows\\system32\\config\\system", this) != null)
            {
                return true;
            }
            return false;
        }
    }
}
