using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
#if NotWCF
using P2CRegistry = P2CModel.RegistryConfig.Registry;
#endif

namespace P2CModel.Nodes.Storage.ForensicStorage
{
    [NodeType("FS")]
    [NodeType("FbForensicStorage")]
    public class ForensicStorageRootNode : StorageNode
    {
        public ForensicStorageRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName
        {
            get
            {
                return "forensic_container";
            }
        }

        public class ForensicStorageRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ForensicStorageRootNode(parent, storage);
            }
        }
    }
}
