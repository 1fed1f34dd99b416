/*
 * Presents ICQ profile and contact storages as grid nodes that carry a counter. A static
 * constructor turns two property-name lists into localized column headers. It also fills a map
 * from owner property keys to per-protocol category headers. CreatePropertySpec rewrites gender
 * codes as localized text, and for storage types starting with "chat/miranda" it regroups
 * properties under those protocol categories before delegating to the base class. ProcessStream
 * diverts the message-counter stream into the inherited messageCount, and PropertiesColumnsNames
 * switches to the longer list with the email column for Miranda storages. ICQ_ContactNode reuses
 * all of this and changes only its icon.
 */
namespace P2CModel.Nodes.Storage.Chat.ICQ
{
    using System;
    using System.Collections.Generic;

    using P2CModel.CounterLogic;
    using P2CModel.Model;
    using P2CModel.NativeWrappers;
    using P2CModel.NodesLogic;

    using UtilsLib.PropertyUtils;

    /// <summary>
    /// Storage node for icq profile storage
    /// </summary>
    [NodeType("ContainsNoBinaryData"), NodeType("CHAT")]
    public class ICQ_ProfileNode : CounterStorageNode, IGridNode
    {
        /// <summary>
        /// Gender labels come from the Skype resource keys, so ICQ and Skype nodes show the same
        /// localized words.
        /// </summary>
        private static string strUnknownGender = BaseContainerNode.resourceManager.GetHeader("Properties.Skype.contact_gender.unknown");
        private static string strMale = BaseContainerNode.resourceManager.GetHeader("Properties.Skype.contact_gender.male");
        private static string strFemale = BaseContainerNode.resourceManager.GetHeader("Properties.Skype.contact_gender.female");

        /// <summary>
        /// Static field initializers run in textual order before the static constructor body, so
        /// the map and the category headers already exist when the constructor fills the map. A
        /// repeated key in those Add calls would throw a TypeInitializationException on first use
        /// of the type.
        /// </summary>
        private static Dictionary<string, string> categoriesMap = new Dictionary<string, string>();

        internal static string ICQCategory = BaseContainerNode.resourceManager.GetHeader("Properties.ICQ.icq_properties");
        internal static string AIMCategory = BaseContainerNode.resourceManager.GetHeader("Properties.ICQ.aim_properties");
        internal static string MSNCategory = BaseContainerNode.resourceManager.GetHeader("Properties.ICQ.msn_properties");
        internal static string IRCCategory = BaseContainerNode.resourceManager.GetHeader("Properties.ICQ.irc_properties");
        internal static string JABBERCategory = BaseContainerNode.resourceManager.GetHeader("Properties.ICQ.jabber_properties");

        /// <summary>
        /// Grid column order for non-Miranda storages; each name is appended to "Properties.ICQ."
        /// to find its header.
        /// </summary>
        private static string[] propertiesNames =
            new string[]
                {
                    // properties of our primary interest
                    "ContactNickName", 
		            "ContactUIN", 
		            "ContactMessagesCounter", 
		            "ContactFirstName", 
		            "ContactLastName",
		            "ContactAge",
                    "ContactGender"
                };

        /// <summary>
        /// The same seven names in the same order, plus ContactEmail, used for Miranda storages.
        /// </summary>
        private static string[] propertiesNamesEx =
            new string[]
                {
                    // properties of our primary interest
                    "ContactNickName", 
		            "ContactUIN", 
		            "ContactMessagesCounter", 
		            "ContactFirstName", 
		            "ContactLastName",
		            "ContactAge",
                    "ContactGender",
                    "ContactEmail"
                };

        /// <summary>
        /// Parallel to the name arrays: entry i is the localized header for name i, e.g.
        /// "ContactUIN" is looked up as "Properties.ICQ.ContactUIN".
        /// </summary>
        private static List<string> propertiesColumnsNames;
        private static List<string> propertiesColumnsNamesEx;

        static ICQ_ProfileNode()
        {
            propertiesColumnsNames = new List<string>();

            propertiesColumnsNamesEx = new List<string>();

            foreach (string propName in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.ICQ." + propName));
            }

            foreach (string propName in propertiesNamesEx)
            {
                propertiesColumnsNamesEx.Add(resourceManager.GetHeader("Properties.ICQ." + propName));
            }

            // Only these owner keys get a protocol category; any other property of a Miranda
            // storage gets a null category from TryGetValue in CreatePropertySpec.
            categoriesMap.Add("owner_icq_age", ICQCategory);
            categoriesMap.Add("owner_icq_city", ICQCategory);
            categoriesMap.Add("owner_icq_email", ICQCategory);
            categoriesMap.Add("owner_icq_external_ip", ICQCategory);
            categoriesMap.Add("owner_icq_first_name", ICQCategory);
            categoriesMap.Add("owner_icq_gender", ICQCategory);
            categoriesMap.Add("owner_icq_internal_ip", ICQCategory);
            categoriesMap.Add("owner_icq_language1", ICQCategory);
            categoriesMap.Add("owner_icq_language2", ICQCategory);
            categoriesMap.Add("owner_icq_language3", ICQCategory);
            categoriesMap.Add("owner_icq_last_name", ICQCategory);
            categoriesMap.Add("owner_icq_nick", ICQCategory);
            categoriesMap.Add("owner_icq_register_time", ICQCategory);
            categoriesMap.Add("owner_icq_uin", ICQCategory);
            categoriesMap.Add("owner_icq_birth_day", ICQCategory);
            categoriesMap.Add("owner_icq_birth_month", ICQCategory);
            categoriesMap.Add("owner_icq_birth_year", ICQCategory);
            
            categoriesMap.Add("owner_aim_uin", AIMCategory);
            categoriesMap.Add("owner_aim_nick", AIMCategory);
            categoriesMap.Add("owner_aim_first_name", AIMCategory);
            categoriesMap.Add("owner_aim_last_name", AIMCategory);

            categoriesMap.Add("owner_msn_nick", MSNCategory);
            categoriesMap.Add("owner_msn_first_name", MSNCategory);
            categoriesMap.Add("owner_msn_last_name", MSNCategory);
            
            categoriesMap.Add("owner_irc_nick", IRCCategory);
            categoriesMap.Add("owner_irc_first_name", IRCCategory);
            categoriesMap.Add("owner_irc_last_name", IRCCategory);

            categoriesMap.Add("owner_jabber_uin", JABBERCategory);
            categoriesMap.Add("owner_jabber_nick", JABBERCategory);
            categoriesMap.Add("owner_jabber_first_name", JABBERCategory);
            categoriesMap.Add("owner_jabber_last_name", JABBERCategory);
        }

        public ICQ_ProfileNode(INode parent, StorageWrapper storage)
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
                return "chat_profile";
            }
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.ICQ.";
            }
        }

        /// <summary>
        /// Converts the raw value into a display value and picks its category, then lets the base
        /// class build the PropertySpec.
        /// </summary>
        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            object propValue = val;

            string newCategory = category;

            if (propertyName == "owner_icq_gender" || propertyName == "ContactGender")
            {
                // val must be a boxed int; any other type, or null, makes this cast throw. Code 1
                // becomes the female label, 2 the male label, and anything else, such as 0, the
                // unknown label.
                int gender = (int)val;
                if (gender == 1)
                    propValue = strFemale;
                else if (gender == 2)
                    propValue = strMale;
                else
                    propValue = strUnknownGender;
            }

            // storageType comes from the base node; only Miranda storages are regrouped, and all
            // others keep the caller's category.
            if (storageType.StartsWith("chat/miranda"))
            {
                // TryGetValue sets newCategory to null when the key is absent, so unmapped Miranda
                // properties reach the base class with a null category rather than the original
                // one.
                categoriesMap.TryGetValue(propertyName, out newCategory);
                
                return base.CreatePropertySpec(propertyName, newCategory, propValue);
            }

            return base.CreatePropertySpec(propertyName, category, propValue);
        }

        /// <summary>
        /// The message counter is stored in the inherited messageCount and the method returns
        /// early, so it never reaches the base class as an ordinary stream; Value must be a boxed
        /// int.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            if (stream.Name == "ContactMessagesCounter")
            {
                messageCount = (int)stream.Value;
                return;
            }

            base.ProcessStream(stream);
        }

        /// <summary>
        /// Always null: this node supplies no sorting value creator to the grid.
        /// </summary>
        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Miranda storages get eight headers ending with the email column; all others get seven.
        /// </summary>
        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                if (storageType.StartsWith("chat/miranda"))
                {
                    return propertiesColumnsNamesEx;
                }

                return propertiesColumnsNames;
            }
        }

        /// <summary>
        /// Stateless factory; each call returns a fresh ICQ_ProfileNode bound to the given parent
        /// and storage.
        /// </summary>
        public class ICQ_ProfileNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ICQ_ProfileNode(parent, storage);
            }
        }
    }

    /// <summary>
    /// Storage node for single icq contact
    /// </summary>
    [NodeType("CHAT"), NodeType("ContainsNoBinaryData")]
    public class ICQ_ContactNode : ICQ_ProfileNode
    {
        public ICQ_ContactNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        /// <summary>
        /// Only the icon differs from ICQ_ProfileNode; gender conversion, Miranda categories,
        /// counter handling and columns are all inherited.
        /// </summary>
        public override string IconName
        {
            get
            {
                return "chat_contact";
            }
        }

        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }
        }

        public class ICQ_ContactNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ICQ_ContactNode(parent, storage);
            }
        }
    }
}
