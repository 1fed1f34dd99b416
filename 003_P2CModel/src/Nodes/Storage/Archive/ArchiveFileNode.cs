/*
 * Represents an archive file as a storage node under both the Archive and FS node types. It
 * supplies a resource prefix for its property labels, a sorting value creator and a list of grid
 * column headers. Headers are resolved once per type in the static constructor, and the nested
 * generator builds new instances from a parent node and a storage wrapper.
 */
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Archive
{
    [NodeType("Archive")]
    [NodeType("FS")]
    public class ArchiveFileNode : DetectingFileNode, IGridNode
    {
        public ArchiveFileNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        { }

        /// <summary>
        /// The static constructor builds header keys with this same prefix followed by a property
        /// name.
        /// </summary>
        internal override string PropertyResourcePrefics
        {
            get { return "Properties.Archive."; }
        }

        #region SortingValueCreator
        /// <summary>
        /// A single static instance is returned for every ArchiveFileNode.
        /// </summary>
        private static GenSortingValueCreator<ArchiveFolderNode> soringValueCreator = new GenSortingValueCreator<ArchiveFolderNode>(typeof(ArchiveFileNode));
        public ISortingValueCreator SortingValueCreator
        {
            get { return soringValueCreator; }
        }
        #endregion SortingValueCreator

        #region IGridNode Members
        #region properties
        /// <summary>
        /// This array is empty, so the static constructor adds no headers and
        /// PropertiesColumnsNames yields an empty sequence.
        /// </summary>
        private static string[] propertiesNames = new string[] {};

        private static List<string> propertiesColumnsNames = new List<string>();
        static ArchiveFileNode()
        {
            foreach (string column in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Archive." + column));
            }
        }
        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                return propertiesColumnsNames;
            }
        }
        #endregion properties

        public class ArchiveFileNodeGenerator : IStorageNodeGenerator
        {
            #region IStorageNodeGenerator Members

            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ArchiveFileNode(parent, storage);
            }
            #endregion IStorageNodeGenerator Members
        }
        #endregion IGridNode Members
    }
}
