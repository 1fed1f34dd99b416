using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using dorlafen.Interfaces;
using P2CModel.Utils;
#if NotWCF
using P2CRegistry = P2CModel.RegistryConfig.Registry;
#endif

namespace P2CModel.Nodes.Storage.FS
{
    [NodeType("FS")]
    [NodeType("FSCOMMON")]
    [NodeType("FreeSpace")]
    public class FSCommonFreeSpaceNode : DetectingFileNode
    {
        public FSCommonFreeSpaceNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.FS.";
            }
        }

        internal override string DefaultPropertyCategory
        {
            get { return resourceManager.GetHeader("Properties.Category.FSCOMMON"); }
        }

        public override bool NeedExtensionCheck()
        {
            return false;
        }

        public class FSCommonFreeSpaceNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, global::P2CModel.NativeWrappers.StorageWrapper storage)
            {
                return new global::P2CModel.Nodes.Storage.FS.FSCommonFreeSpaceNode(parent, storage);
            }
        }
    }
}
