/*
 * Defines a Yahoo chat contact node that cannot be indexed and is also a grid node with a single
 * column header. The static constructor runs once for the type and fills the shared header list
 * from the property names. Every instance returns that same list, and no sorting value creator is
 * supplied.
 */
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Yahoo
{
    [NodeType("CHAT")]
    [NodeType("ContainsNoBinaryData")]
    public class Yahoo_ContactNode : StorageNode, IGridNode
    {
        public class Yahoo_ContactNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Yahoo_ContactNode(parent, storage);
            }
        }

        private static readonly string[] propertiesNames;
        private static readonly List<string> propertiesColumnsNames;

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }

        public Yahoo_ContactNode(INode parent, StorageWrapper storage) : base(parent, storage){}

        static Yahoo_ContactNode()
        {
            propertiesNames = new[]
                                  {
                                      "yahoo_MessageCounter"
                                  };
            propertiesColumnsNames = new List<string>();
            foreach (var name in propertiesNames)
            {
                // The raw name is passed with no prefix, unlike the Skype transfer headers. The
                // key looked up is therefore exactly "yahoo_MessageCounter", the same stream name
                // Yahoo_DayBaseNode matches for its message count.
                string columnName = resourceManager.GetHeader(name);
                propertiesColumnsNames.Add(columnName);
            }
        }

        public override string IconName
        {
            get { return "chat_contact"; }
        }

        public override bool CanBeIndexed
        {
            get { return false; }
        }
    }
}
