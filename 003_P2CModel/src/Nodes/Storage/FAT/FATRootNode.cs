/*
 * Represents a FAT file-system root in the node tree and decides, once per node, whether a Windows
 * smart-analysis subtree belongs under it. HasSmartAnalyzer is worked out lazily and cached in a
 * locked ObjectRef. The nested reader checks it while merging indexed children. When it is true
 * and the storage sits under a MountPointNode, the reader swaps in a fresh AdvancedSaRootNode
 * before the base merge runs. Grid sorting and column names come from FATFolderNode, but only when
 * this root is nested inside another FATRootNode.
 */
using System.Collections.Generic;
using dorlafen.Interfaces;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Smart_Analyser;
using P2CModel.Nodes.Storage.FS;
using P2CModel.NodesLogic;
using SessionsWrapper;
using UtilsLib.Generic;

namespace P2CModel.Nodes.Storage.FAT
{
    [NodeType("FAT")]
    [NodeType("FS")]
    public class FATRootNode : FSRootNode, IGridNode, IHasSmartAnalyzerNode
    {
        /// <summary>
        /// Null means not yet determined; locking on this holder keeps concurrent first callers
        /// from computing the answer twice.
        /// </summary>
        private readonly ObjectRef<bool?> hasSmartAnalyzer = new ObjectRef<bool?>(null);
        public FATRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        #region IHasSmartAnalyzerNode Members
        public bool HasSmartAnalyzer
        {
            get
            {
                lock (hasSmartAnalyzer)
                {
                    // Once a value is stored it is reused, so the path probe in IsSystemDisc is
                    // not repeated after it succeeds.
                    if (hasSmartAnalyzer.Value == null)
                    {
                        // A root under a partition node never gets an analyzer; any other parent
                        // falls back to probing the file system.
                        if (Parent is FS_PartitionNode)
                            hasSmartAnalyzer.Value = false;
                        else
                            hasSmartAnalyzer.Value = this.IsSystemDisc();
                    }
                }
                return hasSmartAnalyzer.Value.Value;
            }
        }

        protected override IReader CreateReader()
        {
            return new FATRootNodeReader(this);
        }
        #endregion

        #region StorageNode Overrides
        internal override string PropertyResourcePrefics
        {
            get { return "Properties.FAT."; }
        }
        internal override string DefaultPropertyCategory
        {
            get { return BaseContainerNode.resourceManager.GetHeader("Properties.Category.FAT"); }
        }
        public override string IconName
        {
            get { return "filesystem"; }
        }
        #endregion
        #region IGridNode Members

        public ISortingValueCreator SortingValueCreator
        {
            // A top-level root returns null here and in PropertiesColumnsNames, so only a FAT root
            // nested in another FAT root sorts and shows columns like a folder.
            get { return Parent is FATRootNode ? (ISortingValueCreator)FATFolderNode.soringValueCreator : null; }
        }


        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return Parent is FATRootNode ? FATFolderNode.propertiesColumnsNames : null; }
        }

        #endregion
        #region private
        /// <summary>
        /// True only when the path windows\system32\config\system opens from this node.
        /// </summary>
        public bool IsSystemDisc()
        {
            if (SARootNode.OpenNodeByPath(this, "windows\\system32\\config\\system", this) != null)
                return true;
            return false;
        }

        public class FATRootNodeGenerator : P2CModel.NodesLogic.IStorageNodeGenerator
        {
            public P2CModel.NodesLogic.StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new FATRootNode(parent, storage);
            }
        }
        #endregion
        internal class FATRootNodeReader : FileCounterNode.FileCounterNodeReader
        {
            public FATRootNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }
            protected override void SortNodes()
            {
                FATFolderNode.SortNodes(node.Nodes);
            }
            protected override void MergeIndexingAddMissingNodes()
            {
                IHasSmartAnalyzerNode analyzer;
                analyzer = node as IHasSmartAnalyzerNode;
                AdvancedSaRootNode fsSaNode = null;
                // HasSmartAnalyzer is evaluated before the MountPointNode test, so its path probe
                // runs even for roots that then skip this block.
                if (analyzer != null && analyzer.HasSmartAnalyzer && storageNode.Parent is MountPointNode)
                {
                    fsSaNode = new AdvancedSaRootNode(node, storageNode, AdvancedSaType.Windows);
                    MergeIndexingWhileReading(fsSaNode);
                    // Under the collection lock, at most one earlier AdvancedSaRootNode is
                    // removed, so repeated merges keep a single analyzer child; the break also
                    // stops enumeration right after the collection changes.
                    lock (node.Nodes)
                    {
                        foreach (INode n in node.Nodes)
                        {
                            if (n is AdvancedSaRootNode)
                            {
                                node.Nodes.Remove(n);
                                break;
                            }
                        }
                        node.Nodes.Add(fsSaNode);
                        node.OnInsert(fsSaNode);
                    }
                }
                // The base merge runs whether or not an analyzer node was added.
                base.MergeIndexingAddMissingNodes();
            }
        }
    }
}
