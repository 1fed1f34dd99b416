using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
#if NotWCF
using P2CRegistry = P2CModel.RegistryConfig.Registry;
#endif

namespace P2CModel.Nodes.Storage.FS
{
    [NodeType("FreeSpace")]
    [NodeType("FS")]
    [NodeType("FSCOMMON")]
    public class FSCommonFreeSpaceContentNode : StorageFileNode
    {
        public FSCommonFreeSpaceContentNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override string IconName
        {
            get
            {
                return "hex";
            }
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

        protected static string strFreeSpacesSearch = resourceManager.GetHeader("Nodes.FreeSpacesSearch");

        public override bool IsContainer
        {
            get
            {
                return false;
            }
        }

        protected override bool CanBeCleaned
        {
            get { return false; }
        }

        protected override bool MinimizeNativeMemory
        {
            get { return false; }
        }

        protected override IReader CreateReader()
        {
            return null;
        }

        public class FSCommonFreeSpaceContentNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, global::P2CModel.NativeWrappers.StorageWrapper storage)
            {
                return new global::P2CModel.Nodes.Storage.FS.FSCommonFreeSpaceContentNode(parent, storage);
            }
        }
    }
}
