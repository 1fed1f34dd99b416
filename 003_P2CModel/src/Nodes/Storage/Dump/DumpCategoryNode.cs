/*
 * Represents a dump category as a container node in the storage tree. It picks its icon from the
 * storage type string and exposes one grid column header. The static constructor resolves the
 * column headers once per type, and the nested generator builds instances for a given parent and
 * storage. Indexing and full-text search are both switched off.
 */
using SessionsWrapper;
using System.IO;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Dump
{
    [NodeType("Dump")]
    public class DumpCategoryNode : StorageNode, IGridNode
    {
        /// <summary>
        /// Property keys for the grid columns. Each is appended to "Properties.Dump." to form a
        /// resource key, so "Path" becomes "Properties.Dump.Path".
        /// </summary>
        static string[] propertiesNames = new string[] { "Path" };
        internal static List<string> propertiesColumnsNames;

        public class DumpCategoryNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new DumpCategoryNode(parent, storage);
            }
        }

        public override string IconName
        {
            get
            {
                // These are exact string comparisons: file categories and key categories get
                // different icons, and any other storage type falls through to "unknown".
                if (StorageType == "Dump/FileCategoryStorage")                    
                    return "folder_window";
                if (StorageType == "Dump/KeyCategoryStorage")
                    return "folder_view";
                    return "unknown";
            }
        }

        public override bool IsContainer
        {
            get { return true; }
        }

        internal override string PropertyResourcePrefics { get { return "Properties.Dump."; } }

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        public override bool CanBeFullTextSearch
        {
            get { return false; }
        }

        static DumpCategoryNode()
        {
            propertiesColumnsNames = new List<string>();
            foreach (string propertyName in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Dump." + propertyName));
            }
        }

        public DumpCategoryNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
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
