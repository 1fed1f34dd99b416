using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.Utils;
using UtilsLib.PropertyUtils;

#if NotWCF
using P2CRegistry = P2CModel.RegistryConfig.Registry;
#endif

namespace P2CModel.Nodes.Storage.FS
{
    [NodeType("FSCOMMON")]
    [NodeType("FS")]
    public class FSCommonFileNode : DetectingFileNode, global::P2CModel.NodesLogic.IGridNode
    {
        public FSCommonFileNode(INode parent, global::P2CModel.NativeWrappers.StorageWrapper storage)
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

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            object v1 = val;

            switch (propertyName)
            {
                case "file_attributes":
                    return null;
                case "EXT4.file_type":
                    string v = resourceManager.GetHeader("Properties.FS.EXT4.file_type_" + val);
                    v1 = v;
                    break;

                default:
                    break;
            }
            return base.CreatePropertySpec(propertyName, name, v1);
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                return resourceManager.GetHeader("Properties.Category.FS");
            }
        }

        protected override PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object valu)
        {
            if (propertyName == "file_attributes" && ((uint)valu) != 0)
            {
                return FileAttributesParser.AddToPropertyBag((uint)valu, resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes"), true).ToArray();
            }

            return base.CreatePropertySpecArray(propertyName, category, valu);
        }

        private static FSSoringValueCreator soringValueCreator = new FSSoringValueCreator(typeof (FSCommonFileNode));

        #region IGridNode Members

        public ISortingValueCreator SortingValueCreator
        {
            get { return soringValueCreator; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return null; }
        }

        #endregion

        public class FSCommonFileNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, global::P2CModel.NativeWrappers.StorageWrapper storage)
            {
                return new global::P2CModel.Nodes.Storage.FS.FSCommonFileNode(parent, storage);
            }
        }
    }
}
