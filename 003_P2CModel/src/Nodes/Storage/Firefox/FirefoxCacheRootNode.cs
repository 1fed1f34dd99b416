/*
 * Represents the root of a Firefox cache as a folder node whose contents can be shown in a grid.
 * The static constructor builds fifteen column headers once per type by adding the
 * "Properties.Firefox." prefix to each cache property name. This is the same prefix that
 * PropertyResourcePrefics returns, so headers and property keys line up. PropertiesColumnsNames
 * returns that one shared list to every instance, and the nested generator creates instances.
 */
using System;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Firefox
{
    [NodeType("Firefox")][NodeType("FirefoxCache")][NodeType("BrowserRoot")]
    public class FirefoxCacheRootNode : StorageFolderNode, IGridNode
    {
        public class FirefoxCacheRootNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new FirefoxCacheRootNode(parent, storage);
            }
        }

        public FirefoxCacheRootNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        #region PropertiesGrid
        static FirefoxCacheRootNode()
        {
            // The array order sets the grid column order, and each name becomes a header resource
            // key once the prefix is added.
            propertiesNames = new string[]           {"content_type", "URL", "file_size", "fetch_count", "last_modified", "last_fetched", "expiration_time", "server_name", "server_response", "server_time", "server_last_modified", "content_encoding", "cache_file_name", 
                                                    "cache_control", "etag"};

            propertiesColumnsNames = new List<string>();
            foreach (string str in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Firefox." + str));
            }
        }


        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.Firefox.";
            }
        }

        internal override string DefaultPropertyCategory
        {
            get
            {
                return resourceManager.GetHeader("Properties.Category.FirefoxCache");
            }
        }

        private static string[] propertiesNames;

        /// <summary>
        /// Because the list is internal, other classes in the assembly can read or change it, and
        /// any change affects every instance and every grid that uses it.
        /// </summary>
        internal static List<String> propertiesColumnsNames;

        #endregion

        public override string IconName
        {
            get
            {
                return "firefox";
            }
        }

        #region IGridNode Members

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }

        #endregion
    }
}
