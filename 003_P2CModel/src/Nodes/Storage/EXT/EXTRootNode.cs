/*
 * Serves as the root node of an EXT file system, built on FSRootNode. It plugs in its own reader,
 * whose sort step calls EXTFolderNode.SortNodes so that folders come before files. Its grid
 * members borrow EXTFolderNode's sorting creator and column headers only when the parent is also
 * an EXTRootNode, and otherwise return null. Properties use the EXT resource prefix and the
 * localized EXT category.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib.PropertyUtils;
using P2CModel.Nodes.Storage.FS;
using System.Collections.Generic;

namespace P2CModel.Nodes.Storage.EXT
{
    [NodeType(NodeTypeAttribute.Types.FS)]
    [NodeType(NodeTypeAttribute.Types.EXT)]
    public class EXTRootNode : FSRootNode, IGridNode
    {
        public class EXTRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage) { return new EXTRootNode(parent, storage); }
        }
        public EXTRootNode(INode parent, StorageWrapper storage) : base(parent, storage) { }

        protected override IReader CreateReader()
        {
            // The base calls this to get the reader, so the EXT-specific sort step runs while
            // children are read.
            return new EXTRootNodeReader(this);
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.EXT.";
            }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                return BaseContainerNode.resourceManager.GetHeader("Properties.Category.EXT");
            }
        }

        public override string IconName
        {
            get
            {
                return "filesystem";
            }
        }

        #region IGridNode members

        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                // Only a root nested directly under another EXT root sorts like a folder, for
                // example a nested volume. A top-level root returns null.
                if (Parent is EXTRootNode)
                {
                    return EXTFolderNode.sortingValueCreator;
                }
                return null;
            }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                if (Parent is EXTRootNode)
                {
                    // The same parent test applies to the columns, so a nested root shows the five
                    // folder columns.
                    return EXTFolderNode.propertiesColumnsNames;
                }
                return null;
            }
        }

        #endregion

        internal class EXTRootNodeReader : FileCounterNode.FileCounterNodeReader
        {
            public EXTRootNodeReader(StorageNode storageNode) : base(storageNode) { }
            /// <summary>
            /// Replaces the file-counter sort with the folders-first partition on the children of
            /// the node being read.
            /// </summary>
            protected override void SortNodes()
            {
                EXTFolderNode.SortNodes(node.Nodes);
            }
        }
    }
}
