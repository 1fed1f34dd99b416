/*
 * Shows a contact group storage as a grid node. Its five column headers are resolved once, in a
 * static constructor, from "Properties.ICQ_99_2003a." resource keys, and every instance returns
 * that shared list. The node cannot be indexed and supplies no sorting value creator.
 */
namespace P2CModel.Nodes.Storage.Chat.ICQold
{
    using System.Collections.Generic;

    using P2CModel.CounterLogic;
    using P2CModel.Model;
    using P2CModel.NativeWrappers;
    using P2CModel.NodesLogic;

    using UtilsLib.PropertyUtils;

    /// <summary>
    /// Storage node for icq contact group storage
    /// </summary>
    [NodeType("ContainsNoBinaryData"), NodeType("CHAT")]
    public class ICQold_GroupNode : StorageNode, IGridNode
    {
        /// <summary>
        /// Shared by all instances and filled once. The order here is UIN, nickname, message
        /// counter, first name, last name, and that is the column order.
        /// </summary>
        private static List<string> propertiesColumnsNames;
        
        static ICQold_GroupNode()
        {
            propertiesColumnsNames = new List<string>();

            // Headers are read through Model.MainModel.ResourceManager rather than the
            // resourceManager field used by the other chat nodes here.
            propertiesColumnsNames.Add(Model.MainModel.ResourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_uin"));
            propertiesColumnsNames.Add(Model.MainModel.ResourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_nickname"));
            propertiesColumnsNames.Add(Model.MainModel.ResourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_messageCounter"));
            propertiesColumnsNames.Add(Model.MainModel.ResourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_firstname"));
            propertiesColumnsNames.Add(Model.MainModel.ResourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_lastname"));
        }

        public ICQold_GroupNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }
        }

        public override string IconName
        {
            get
            {
                return "chat_conferences";
            }
        }

        /// <summary>
        /// Always null, so this grid has no sorting value creator.
        /// </summary>
        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                return null;
            }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                return propertiesColumnsNames;
            }
        }

        public class ICQold_GroupNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ICQold_GroupNode(parent, storage);
            }
        }
    }
}
