/*
 * Presents a Trillian chat profile as a storage folder node for tree and grid views. Localized
 * gender labels and grid column headers are loaded once per type from the resource manager, and
 * the nested generator builds instances for a parent and a storage wrapper. When properties are
 * listed, CreatePropertySpec turns the numeric ContactGender value into one of those labels and
 * passes every other property through unchanged.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.Chat.Trillian
{
    [NodeType(NodeTypeAttribute.Types.ContainsNoBinaryData)]
    [NodeType(NodeTypeAttribute.Types.CHAT)]
    public class Trillian_ProfileNode : StorageFolderNode, IGridNode
    {
        /// <summary>
        /// The gender labels come from Skype resource keys, not Trillian ones, and are shared by
        /// every Trillian profile node.
        /// </summary>
        private static string strUnknownGender = BaseContainerNode.resourceManager.GetHeader("Properties.Skype.contact_gender.unknown");
        private static string strMale = BaseContainerNode.resourceManager.GetHeader("Properties.Skype.contact_gender.male");
        private static string strFemale = BaseContainerNode.resourceManager.GetHeader("Properties.Skype.contact_gender.female");

        /// <summary>
        /// The order of these names sets the order of the grid columns built in the static
        /// constructor.
        /// </summary>
        private static string[] propertiesNames = { "ContactUIN", "ContactNickName", "ContactMessagesCounter" };
        private static List<string> propertiesColumnsNames = new List<string>();

        static Trillian_ProfileNode()
        {
            // Each name is prefixed with "Properties.Trillian.", so "ContactUIN" looks up the
            // header for "Properties.Trillian.ContactUIN".
            foreach (string propName in propertiesNames)
            {
                propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.Trillian." + propName));
            }
        }

        public Trillian_ProfileNode(INode parent, StorageWrapper storage) : base(parent, storage) { }

        public class Trillian_ProfileNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Trillian_ProfileNode(parent, storage);
            }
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
                return "chat_profile";
            }
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.Trillian.";
            }
        }

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            object valToDisplay = val;
            // For ContactGender, 1 maps to female, 2 maps to male, and any other number, such as 0
            // or 3, maps to unknown.
            if (propertyName == "ContactGender")
            {
                // The unboxing needs a boxed int: a boxed long throws InvalidCastException, and
                // null throws NullReferenceException.
                int valInt = (int)val;
                if (valInt == 1)
                {
                    valToDisplay = strFemale;
                }
                else if (valInt == 2)
                {
                    valToDisplay = strMale;
                }
                else
                {
                    valToDisplay = strUnknownGender;
                }
            }

            // Every property except ContactGender reaches the base with its raw value.
            return base.CreatePropertySpec(propertyName, category, valToDisplay);
        }

        #region IGridNode members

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
                // The shared static list is returned as is, so every profile node hands out the
                // same instance.
                return propertiesColumnsNames;
            }
        }
        #endregion
    }
}
