/*
 * Represents a Firefox places or history store as a storage node that shows its entries in a grid.
 * Column headers are resolved once, in the static constructor, through the shared resource
 * manager; every instance then exposes that same list. A nested generator builds nodes for a given
 * parent and storage, and the node reports that it cannot be indexed.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Firefox
{
    /////==================================================================================================================================
    /////
    /////  FirefoxPlacesRootNode
    /////

    [NodeType("Firefox")]
    [NodeType("FirefoxHistory")]
    public class FirefoxPlacesRootNode : StorageNode, IGridNode
    {
        private static string[] propertiesNames;
        internal static List<string> propertiesColumnsNames;

        static FirefoxPlacesRootNode()
        {
            // The order of these names sets the order of the grid column headers built below.
            propertiesNames = new string[] { "Title", "visit_date", "visit_count", "URL", "from_visit", "visit_id", "visit_type" };
            propertiesColumnsNames = new List<string>();
            foreach (string property in propertiesNames)
            {
                // For example, "Title" is looked up under the key "Properties.Firefox.Title".
                propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.Firefox." + property));
            }
        }

        public FirefoxPlacesRootNode(INode parent, P2CModel.NativeWrappers.StorageWrapper storage) : base(parent, storage)
        {
        }

        public class FirefoxPlacesRootNodeGenerator : IStorageNodeGenerator
        {
            /// <summary>
            /// Wraps the given parent and storage in a new node without further checks.
            /// </summary>
            public StorageNode CreateNode(INode parent, P2CModel.NativeWrappers.StorageWrapper storage)
            {
                return new FirefoxPlacesRootNode(parent, storage);
            }
        }

        public override string IconName
        {
            get
            {
                return "firefox";
            }
        }

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        #region IGridNode Members

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            // Returns the static list itself, so all instances share one header list.
            get { return propertiesColumnsNames; }
        }

        #endregion
    }
}
