/*
 * Represents an NEMX contact book as a folder node that is skipped as an item. The static
 * constructor fills a list of seven localized column headers once per type. The nested generator
 * creates instances, and the grid members return that shared list with no sorting value creator.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.NEMX.Contacts
{
    [NodeType(NodeTypeAttribute.Types.NEMX)]
    [NodeType(NodeTypeAttribute.Types.SkipItem)]
    public class NEMX_ContactBookNode : NEMX_FolderNode
    {
        public NEMX_ContactBookNode(INode parent, StorageWrapper storage) : base(parent, storage) { }

        private static List<string> propertiesColumnsNames = new List<string>();
        /// <summary>
        /// The order of the Add calls sets the column order: nick name, email, first name, last
        /// name, country, city, then address.
        /// </summary>
        static NEMX_ContactBookNode()
        {
            propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.NEMX.contacts_nick_name"));
            propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.NEMX.contacts_email"));
            propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.NEMX.contacts_first_name"));
            propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.NEMX.contacts_last_name"));
            propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.NEMX.contacts_country"));
            propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.NEMX.contacts_city"));
            propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.NEMX.contacts_address"));
        }

        public class NEMX_ContactBookNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NEMX_ContactBookNode(parent, storage);
            }
        }

        public override string IconName
        {
            get
            {
                return "mailcontacts";
            }
        }

        #region IGridNode members

        public ISortingValueCreator SortingValueCreator
        {
            // Returns null, so no sorting value creator is supplied for contact book grids.
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            // Every contact book node returns the same static list instance.
            get { return propertiesColumnsNames; }
        }

        #endregion
    }
}
