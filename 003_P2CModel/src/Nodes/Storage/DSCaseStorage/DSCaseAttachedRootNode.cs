/*
 * Models the DSCase folder that holds attached files and can be shown as a grid. The static
 * constructor builds its localized column headers once for the type, and IconName fixes the icon.
 * The nested generator lets storage code create the node from a parent and a storage wrapper.
 */
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.DSCaseStorage
{
    [NodeType("DSCaseStorage")]
    [NodeType("FS")]
    public class DSCaseAttachedRootNode : FileCounterNode, IGridNode
    {
        private static string[] propertiesNames;
        internal static List<string> propertiesColumnsNames;

        public DSCaseAttachedRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        static DSCaseAttachedRootNode()
        {
            propertiesNames = new[] { 
                "file_description",
            };

            propertiesColumnsNames = new List<string>();
            // Each key gets the prefix "Properties.DS.Attached." to form its resource name, so the
            // header list keeps the order and count of propertiesNames, which is one entry here.
            foreach (var prop in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.DS.Attached." + prop));
            }
        }

        public override string IconName
        {
            get { return "folderspecial"; }
        }

        public ISortingValueCreator SortingValueCreator
        {
            // No sorting helper is supplied, so the grid receives null from this property.
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }

        public class DSCaseAttachedRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new DSCaseAttachedRootNode(parent, storage);
            }
        }
    }
}
