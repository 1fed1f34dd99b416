using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.FilePropertyStorage
{
    /// <summary>
    /// Represents file storage stream with property sets names data
    /// </summary>
    [NodeType("Acquirable")]
    [NodeType("FilePropertyStorage")]
    public class FileStorageStreamNode : DetectingFileNode
    {
        public FileStorageStreamNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        { }

        public override string IconName
        {
            get { return "stream"; }
        }

        /// <summary>
        /// Stream nodes are never offered for cleaning.
        /// </summary>
        protected override bool CanBeCleaned
        {
            get { return false; }
        }

        /// <summary>
        /// Shares the prefix with FilePropertySetsFolderNode, so stream and folder properties use
        /// the same labels.
        /// </summary>
        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.FileProperties.";
            }
        }

        /// <summary>
        /// Stream nodes shouldn't show file type and fsd categories in details view.
        /// </summary>
        /// <returns>False</returns>
        public override bool NeedExtensionCheck()
        {
            return false;
        }

        public class FileStorageStreamNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new FileStorageStreamNode(parent, storage);
            }
        }
    }
}
