/*
 * Defines the node for a file's folder of property sets, marked as acquirable and as bookmarkable
 * with the drive forensic bookmark data type. Its property headers use the file properties key
 * prefix, as the stream node for the same storage does. A nested generator creates it for a given
 * parent and storage wrapper.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;


namespace P2CModel.Nodes.Storage.FilePropertyStorage
{
    [NodeType("FilePropertyStorage")]
    [NodeType("Acquirable")]
    [NodeType("Bookmarkable", Data = dorlafen.Interfaces.CaseDB.Bookmark.BookmarkDataType.DriveForensic)]
    public class FilePropertySetsFolderNode : StorageNode
    {
        public FilePropertySetsFolderNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        { }

        public override string IconName
        {
            get { return "propertysetsfolder"; }
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.FileProperties.";
            }
        }

        public class FilePropertySetsFolderNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new FilePropertySetsFolderNode(parent, storage);
            }
        }
    }
}
