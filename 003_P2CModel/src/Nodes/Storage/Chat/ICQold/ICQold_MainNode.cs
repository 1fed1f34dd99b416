/*
 * Main node for old ICQ data, shown as a grid of thirteen contact columns whose headers are looked
 * up once per type from "Properties.ICQ_99_2003a." resources. Properties are read under the same
 * prefix. The birth property is turned into a short date string before the base builds its
 * property spec, and all other values pass through unchanged. The node is not indexed, is tagged
 * "ContainsNoBinaryData" and "CHAT", and is built by a nested generator.
 */
using System.Collections.Generic;

using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.Chat.ICQold;
using P2CModel.NativeWrappers;
using UtilsLib;
using System.Resources;

namespace P2CModel.Nodes.Storage.Chat.ICQold
{
    [NodeType("ContainsNoBinaryData")]
    [NodeType("CHAT")]
    public class ICQold_MainNode : StorageNode, IGridNode
    {
        /// <summary>
        /// Built once in the static constructor and shared by every instance; the
        /// PropertiesColumnsNames getter hands out this list itself.
        /// </summary>
        private static List<string> propertiesColumnsNames;

        static ICQold_MainNode()
        {
            // Full keys are written out here instead of being built from a suffix array, and the
            // order of these calls is the column order, from uin first to countrycode last.
            propertiesColumnsNames = new List<string>();
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_uin"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_nickname"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_messageCounter"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_firstname"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_lastname"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_emailaddress"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_phonenumber"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_age"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_maritalstatus"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_gender"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_birth"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_update"));
            propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ_99_2003a.icq99_03a_contact_countrycode"));
        }

        public ICQold_MainNode(INode parent, NativeWrappers.StorageWrapper storage)
            : base(parent, storage)
        {
        }

        public override bool CanBeIndexed { get { return false; } }

        public override string IconName { get { return "chat_isq"; } }

        internal override string PropertyResourcePrefics
        {
            get { return "Properties.ICQ_99_2003a."; }
        }

        /// <summary>
        /// Only "icq99_03a_contact_birth" is rewritten, and only when its value is a
        /// DateTimeCaster; any other type, including null, is passed on as it was.
        /// </summary>
        protected override UtilsLib.PropertyUtils.PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            var v = val;
            switch (propertyName)
            {
                case "icq99_03a_contact_birth":
                    var dateVal = val as DateTimeCaster;
                    if (dateVal != null)
                        v = dateVal.ValueUtc.ToShortDateString();
                    break;
            }
            return base.CreatePropertySpec(propertyName, category, v);
        }

        public class ICQold_MainNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new ICQold_MainNode(parent, storage);
            }
        }

        public ISortingValueCreator SortingValueCreator { get { return null; } }
        public IEnumerable<string> PropertiesColumnsNames { get { return propertiesColumnsNames; } }
    }
}
