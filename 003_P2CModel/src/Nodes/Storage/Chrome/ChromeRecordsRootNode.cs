using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chrome
{
    /// <summary>
    /// A list of Chrome records of one kind (history, searches, logins, autofill, cookies), shown
    /// as a grid whose columns are the record fields.
    /// </summary>
    [NodeType("Chrome")]
    public abstract class ChromeRecordsRootNode : StorageNode, IGridNode
    {
        private readonly List<string> propertiesColumnsNames = new List<string>();

        protected ChromeRecordsRootNode(INode parent, StorageWrapper storage, params string[] fields)
            : base(parent, storage)
        {
            foreach (string field in fields)
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Chrome." + field));
        }

        public override bool CanBeIndexed { get { return false; } }
        internal override string PropertyResourcePrefics { get { return "Properties.Chrome."; } }
        internal override string DefaultPropertyCategory { get { return resourceManager.GetHeader("Properties.Category.Chrome"); } }
        public override string IconName { get { return "chrome"; } }

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }
    }
}
