/*
 * Node for the root of an HFS file system in the storage tree, registered under both the "HFS" and
 * the generic "FS" node types. The nested generator builds the node from a parent and a storage
 * wrapper. CreateReader pairs the node with a file-counting reader whose only change is how it
 * orders children. Grid columns and sorting are borrowed from HFSPlusFolderNode, but only when
 * this root sits directly under another HFSRootNode.
 */
using System.Collections.Generic;
using System.ComponentModel;

using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage.FS;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.HFS
{
    [NodeType("HFS")]
    [NodeType("FS")]
    public class HFSRootNode : FSRootNode, IGridNode
    {
        // ----------------------------------------------------------------------
        // public class HFSRootNodeGenerator
        // ----------------------------------------------------------------------
        public class HFSRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new HFSRootNode(parent, storage);
            }
        } // class HFSRootNodeGenerator

        /// <summary>
        /// Reuses the file-counting reader unchanged except for how the children it reads are
        /// ordered.
        /// </summary>
        internal class HFSRootNodeReader : FileCounterNode.FileCounterNodeReader
        {
            public HFSRootNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }

            protected override void SortNodes()
            {
                // Children are ordered by the same static routine HFSPlusFolderNode uses, in place
                // of the base reader's ordering.
                HFSPlusFolderNode.SortNodes(node.Nodes);
            }
        } // class HFSRootNodeReader

        // ----------------------------------------------------------------------
        // constants & static members & events
        private static string[] propertiesNames;
        internal static List<string> propertiesColumnsNames;
        private static Dictionary<string, string> categoriesMap;
        // ----------------------------------------------------------------------
        // constructors & destructor
        static HFSRootNode()
        {
            // Each name becomes a localized column header under the "Properties.HFS." prefix; for
            // example, "hfs_block_size" is looked up as "Properties.HFS.hfs_block_size".
            propertiesNames = new string[] { "hfs_block_size", "hfs_type"};

            propertiesColumnsNames = new List<string>();
            // The map starts empty, and nothing in this class adds entries to it.
            categoriesMap = new Dictionary<string, string>();

            foreach (string name in propertiesNames)
                propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.HFS." + name));
        }

        public HFSRootNode(INode parent, StorageWrapper storage) : base(parent,storage)
        {
        }
        // ----------------------------------------------------------------------
        // properties
        //
        protected override IReader CreateReader()
        {
            return new HFSRootNodeReader(this);
        }

        private object sycCurrentNodeRead = new object();

        /// <summary>
        /// This is the same prefix the static constructor uses to build the column headers.
        /// </summary>
        internal override string PropertyResourcePrefics
        {
            get { return "Properties.HFS."; }
        }

        internal override string DefaultPropertyCategory
        {
            get { return BaseContainerNode.resourceManager.GetHeader("Properties.Category.HFS"); }
        }

        public override string IconName
        {
            get
            {
                return "filesystem";
            }
        }
        // ----------------------------------------------------------------------
        // Methods
        //
        protected override UtilsLib.PropertyUtils.PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            string cat = category;
            categoriesMap.TryGetValue(propertyName, out cat);
            return base.CreatePropertySpec(propertyName, cat, val);
        }

        #region IGridNode Members
        public ISortingValueCreator SortingValueCreator
        {
            // Only a root nested under another HFS root behaves as a grid; it gets the folder
            // node's sorting. Any other parent, including null, yields null.
            get { return Parent is HFSRootNode ? HFSPlusFolderNode.sortingValueCreator : null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            // Follows the same parent rule as SortingValueCreator, so columns and sorting are
            // either both present or both null.
            get { return Parent is HFSRootNode ? HFSPlusFolderNode.propertiesColumnsNames : null; }
        }
        #endregion
    } // class HFSRootNode
} // namespace P2CModel.Nodes.Storage.HFS
