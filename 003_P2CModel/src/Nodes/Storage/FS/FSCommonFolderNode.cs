using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using P2CModel.Utils;
#if NotWCF
using P2CRegistry = P2CModel.RegistryConfig.Registry;
#endif

namespace P2CModel.Nodes.Storage.FS
{
    [NodeType("FSCOMMON")]
    [NodeType("FS")]
    [NodeType("FSFolder")]
    public class FSCommonFolderNode : FileCounterNode, global::P2CModel.NodesLogic.IGridNode
    {
        internal static FSSoringValueCreator soringValueCreator = new FSSoringValueCreator(typeof (FSCommonFolderNode));
        
        private static string[] propertiesNames = { "size", "allocated_size", "creation_time", "last_access_time", "last_modification_time", "is_deleted", "cluster" };
        internal static List<string> propertiesColumnsNames = new List<string>();
        private static Regex reDigits = new Regex(@"\d+");

        static FSCommonFolderNode()
        {
            foreach (string propertyname in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.FS." + propertyname));
            }
        }

        public class FSCommonFolderNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, global::P2CModel.NativeWrappers.StorageWrapper storage)
            {
                return new global::P2CModel.Nodes.Storage.FS.FSCommonFolderNode(parent, storage);
            }
        }
    
        public FSCommonFolderNode(INode parent, global::P2CModel.NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }
     
        #region ReaderImplmentation
        protected override IReader CreateReader()
        {
            return new FSCOMMONFolderNodeReader(this);
        }

        internal class FSCOMMONFolderNodeReader : FileCounterNodeReader
        {
            public FSCOMMONFolderNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }

            protected override void SortNodes()
            {
                FSCommonFolderNode.SortNodes(node.Nodes);
            }
        }
        
        #endregion

        #region properitesImpl

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.FS.";
            }
        }

        internal override string DefaultPropertyCategory
        {
            get { return resourceManager.GetHeader("Properties.Category.FS"); }
        }

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            if (propertyName == "file_attributes")
            {
                return null;
            }
           
            return base.CreatePropertySpec(propertyName, name, val);
        }

        protected override PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object valu)
        {
            if (propertyName == "file_attributes" && ((uint)valu) != 0)
            {
                return FileAttributesParser.AddToPropertyBag((uint)valu, resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes"), true).ToArray();
            }

            return base.CreatePropertySpecArray(propertyName, category, valu);
        }
        
        #endregion

        #region Overrides IIconName

        public override string IconName
        {
            get
            {
                if (storageType.EndsWith("/FreeSpace"))
                {
                    return "filesystem_free";
                }
                else
                {
                    return base.IconName;
                }

            }
        }
        #endregion

        #region Sorting

        internal static void SortNodes(INodeCollection nodes)
        {
            INodeCollection folders;
            INodeCollection items;
            lock (nodes)
            {
                folders = new INodeCollection();
                items = new INodeCollection();
                foreach (INode node in nodes)
                {
                    if (node is FSCommonFolderNode)
                    {
                        folders.Add(node);
                    }
                    else
                    {
                        items.Add(node);
                    }
                }
                nodes.Clear();
                nodes.AddRange(folders);
                nodes.AddRange(items);
            }
        }
        #endregion

        #region IGridNode Members

        public ISortingValueCreator SortingValueCreator
        {
            get { return soringValueCreator; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }
        #endregion
    }
}
