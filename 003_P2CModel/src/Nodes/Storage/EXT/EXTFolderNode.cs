/*
 * Represents a folder on an EXT file system. As with EXT files, the raw file_attributes value is
 * hidden as a single spec and expanded through AttributesParser in CreatePropertySpecArray. Grid
 * column headers are built once per type from five property names. The sorting creator and the
 * column list are internal statics, so EXTRootNode can reuse them. SortNodes reorders a child
 * collection so that folders come before everything else, and EXTRootNode's reader calls it.
 */
using System.Collections.Generic;
using System.Linq;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.EXT
{
    [NodeType(NodeTypeAttribute.Types.FSFolder)]
    [NodeType(NodeTypeAttribute.Types.FS)]
    [NodeType(NodeTypeAttribute.Types.EXT)]
    public class EXTFolderNode : FileCounterNode, IGridNode
    {
        public class EXTFolderNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage) { return new EXTFolderNode(parent, storage); }
        }
        public EXTFolderNode(INode parent, StorageWrapper storage) : base(parent, storage) { }
        /// <summary>
        /// Internal so EXTRootNode can return this creator for nested roots.
        /// </summary>
        internal static GenSortingValueCreator<EXTFolderNode> sortingValueCreator = new GenSortingValueCreator<EXTFolderNode>(typeof(EXTFolderNode));
        internal static List<string> propertiesColumnsNames = new List<string>();
        /// <summary>
        /// These names, in this order, become the grid columns once the "Properties.EXT." prefix is
        /// added and the header is resolved.
        /// </summary>
        private static string[] propertiesNames = { "file_size", "allocated_size", "creation_time", "last_access_time", "last_modification_time" };
        private uint attr;
        static EXTFolderNode()
        {
            foreach (string propName in propertiesNames)
            {
                propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.EXT." + propName));
            }
            
        }
        /// <summary>
        /// This is a stable partition. Folder nodes, including any subclass of EXTFolderNode, keep
        /// their relative order and go first, and all other nodes follow in their original order.
        /// For example, [f1, D1, f2, D2] becomes [D1, D2, f1, f2], and an empty collection stays
        /// empty. The lock only holds off other code that locks the same collection object.
        /// </summary>
        internal static void SortNodes(INodeCollection nodes)
        {
                lock (nodes)
                {
                    INodeCollection foldersCol = new INodeCollection();
                    INodeCollection filesCol = new INodeCollection();
                    foreach (INode node in nodes)
                    {
                        if (node is EXTFolderNode)
                        {
                            foldersCol.Add(node);
                        }
                        else
                        {
                            filesCol.Add(node);
                        }
                    }
                    // The collection must be cleared before the two groups are added back, or
                    // every node would appear twice.
                    nodes.Clear();
                    nodes.AddRange(foldersCol);
                    nodes.AddRange(filesCol);
                }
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
                // The category is the folder's own name, while EXT files and roots use the
                // localized EXT category.
                return Name;
            }
        }
        protected override PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object val)
        {
            if (propertyName == "file_attributes")
            {
                uint v = (uint)val;
                // Keeps the raw attribute word for this folder before it is expanded into separate
                // specs.
                attr = v;
                return AttributesParser.AddToPropertyBag((uint)val).ToArray();
            }

            return base.CreatePropertySpecArray(propertyName, category, val);
        }

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            if (propertyName == "file_attributes")
            {
                // No single spec is made for the raw attributes, because CreatePropertySpecArray
                // supplies the expanded entries.
                return null;
            }
            
           
            return base.CreatePropertySpec(propertyName, category, val);
        }

        #region IGridNode members

        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                return sortingValueCreator;
            }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                return propertiesColumnsNames;
            }
        }

        #endregion
    }
}
