/*
 * Defines Skype contact nodes: a grid node that lists contacts under four localized column
 * headers, a profile node that turns raw values into readable ones, and a contact node that adds a
 * deleted flag. Skype_ProfileNode rewrites gender codes as labels, birthdays as short date
 * strings, and numbered email properties as entries with a 1-based index. It also diverts the
 * message-counter stream into the inherited messageCount. Skype_ContactNode intercepts the
 * "deleted" stream before the profile logic sees it and uses the flag to choose its icon.
 */
namespace P2CModel.Nodes.Storage.Chat.Skype
{
    using System;
    using System.Collections.Generic;

    using P2CModel.CounterLogic;
    using P2CModel.Model;
    using P2CModel.NativeWrappers;
    using P2CModel.NodesLogic;

    using UtilsLib.PropertyUtils;

    /// <summary>
    /// Storage node for skype contacts sub-storage
    /// </summary>
    [NodeType("ContainsNoBinaryData"), NodeType("CHAT")]
    public class Skype_ContactBaseNode : StorageNode, IGridNode
    {
        /// <summary>
        /// Column order of the contacts grid; each name is appended to "Properties.Skype.contact_"
        /// to look up its header.
        /// </summary>
        private static string[] propertiesNames =
            new string[]
                {
                    // properties of our primary interest
                    "uid", 
                    "full_name", 
                    "deleted", 
                    "messagesCounter"
                };

        private static List<string> propertiesColumnsNames;

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }

        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                return null;
            }
        }

        public Skype_ContactBaseNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
        }

        /// <summary>
        /// Runs once before first use of the type and builds the list every instance returns, e.g.
        /// "uid" gets its header from "Properties.Skype.contact_uid".
        /// </summary>
        static Skype_ContactBaseNode()
        {
            propertiesColumnsNames = new List<string>();

            foreach (string propName in propertiesNames)
            {
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.Skype.contact_" + propName));
            }
        }

        public override string IconName
        {
            get
            {
                return "chat_conferences";
            }
        }

        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }
        }

        public class Skype_ContactBaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Skype_ContactBaseNode(parent, storage);
            }
        }
    }

    /// <summary>
    /// Storage node for skype profile storage
    /// </summary>
    [NodeType("ContainsNoBinaryData"), NodeType("CHAT")]
    public class Skype_ProfileNode : CounterStorageNode
    {
        /// <summary>
        /// Localized gender labels, resolved once when the type is initialized.
        /// </summary>
        private static string strUnknownGender = BaseContainerNode.resourceManager.GetHeader("Properties.Skype.contact_gender.unknown");
        private static string strMale = BaseContainerNode.resourceManager.GetHeader("Properties.Skype.contact_gender.male");
        private static string strFemale = BaseContainerNode.resourceManager.GetHeader("Properties.Skype.contact_gender.female");

        public Skype_ProfileNode(INode parent, StorageWrapper storage)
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
                return "Properties.Skype.contact_";
            }
        }

        /// <summary>
        /// Converts the raw value for display, then builds the spec: email properties go through
        /// the direct formatted path, everything else through the base class.
        /// </summary>
        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            object propValue = val;
                
            switch (propertyName)
            {
                case "gender":
                    // val must be a boxed int or the cast throws; 1 gives the male label, 2 the
                    // female label, and any other code the unknown label.
                    int gender = (int)val;
                    if (gender == 1)
                        propValue = strMale;
                    else if (gender == 2)
                        propValue = strFemale;
                    else
                        propValue = strUnknownGender;
                    break;

                case "birthday":
                    // If val is not a DateTimeCaster, including null, it passes through unchanged;
                    // otherwise its UTC value is shown as a short date in the current culture.
                    DateTimeCaster date = val as DateTimeCaster;
                    if (date != null)
                        propValue = date.ValueUtc.ToShortDateString();
                    break;

                default:
                    break;
            }

            // Numbered email properties, e.g. "email_0", are shown with a 1-based index: the
            // suffix "0" parses to 0 and becomes 1. A suffix that is not an integer makes
            // int.Parse throw a FormatException.
            if (propertyName.StartsWith("email_"))
            {
                string tmp = propertyName.Substring("email_".Length);
                int index = int.Parse(tmp);
                
                index++;
                
                // This branch returns without calling base.CreatePropertySpec.
                return CreatePropertySpecDirectFormatted("email_", category, propValue, index);
            }

            return base.CreatePropertySpec(propertyName, category, propValue);
        }

        /// <summary>
        /// The message counter goes into the inherited messageCount and stops here; Value must be a
        /// boxed int.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            if (stream.Name == "messagesCounter")
            {
                messageCount = (int)stream.Value;
                return;
            }

            base.ProcessStream(stream);
        }

        public class Skype_ProfileNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Skype_ProfileNode(parent, storage);
            }
        }
    }

	/// <summary>
    /// Storage node for single skype contact
    /// </summary>
    [NodeType("CHAT"), NodeType("ContainsNoBinaryData")]
    public class Skype_ContactNode : Skype_ProfileNode
    {
        public Skype_ContactNode(INode parent, StorageWrapper storage)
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
                // deleted stays false until a "deleted" stream has been processed, so the icon
                // reflects the flag only after that.
                if (!deleted)
                    return "chat_contact";
                else
                    return "chat_contact_deleted";
            }
        }

        private bool deleted;

        protected override void ProcessStream(IStreamValue stream)
        {
            // The flag is consumed here and not passed on, so neither Skype_ProfileNode nor the
            // base class receives it as a stream; Value must be a boxed bool.
            if (stream.Name == "deleted")
            {
                deleted = (bool) stream.Value;
                return;
            }
            base.ProcessStream(stream);
        }

        public class Skype_ContactNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Skype_ContactNode(parent, storage);
            }
        }
    }
}
