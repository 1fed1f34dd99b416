/*
 * Defines a chat storage node for Skype transfer history that cannot be indexed and also acts as a
 * grid node that supplies its own column headers. The static constructor runs once for the type
 * and builds the header list from a fixed array of property names. PropertiesColumnsNames then
 * hands that shared list to every instance, and no sorting value creator is supplied.
 */
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Skype
{
    [NodeType("CHAT")]
    [NodeType("ContainsNoBinaryData")]
    public class Skype_TransferBaseNode : StorageNode, IGridNode
    {
        public class Skype_TransferBaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Skype_TransferBaseNode(parent, storage);
            }
        }

        static Skype_TransferBaseNode()
        {
            // Column order follows this array. Each name gets the prefix
            // "Properties.Skype.transfer_", so "time" is looked up under the header key
            // "Properties.Skype.transfer_time".
            propertiesNames = new[]
                            {
                                "file_name",
                                "remote_id",
                                "remote_name",
                                "time",
                                "sent_size",
                                "recieved_size",
                                "incoming",
                                "full_path",
                            };
            propertiesColumnsNames = new List<string>();
            foreach (var name in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Skype.transfer_" + name));
            }
        }

        private static readonly string[] propertiesNames;
        private static readonly List<string> propertiesColumnsNames;

        public Skype_TransferBaseNode(INode parent, StorageWrapper storage) : base(parent, storage){}

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        public override string IconName
        {
            get { return "chat_transfer_history"; }
        }

        #region IGridNode Members

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            // Returns the shared static list itself, so every instance exposes the same headers in
            // the same order.
            get { return propertiesColumnsNames; }
        }

        #endregion
    }
}
