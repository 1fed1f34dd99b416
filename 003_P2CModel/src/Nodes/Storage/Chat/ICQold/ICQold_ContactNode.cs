/*
 * Presents a contact from an old ICQ chat storage as a node that cannot be indexed and shows a
 * contact icon. A nested generator builds it from a parent and a storage wrapper. While streams
 * are processed, the message-counter stream sets the inherited message count, and every other
 * stream goes to the base. Before the base builds a property spec, a birth date given as a
 * DateTimeCaster is turned into a short date string.
 */
using P2CModel.CounterLogic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.Chat.ICQold
{
    /// <summary>
    /// Contact node of ICQ old chat
    /// </summary>
    [NodeType("CHAT")]
    [NodeType("ContainsNoBinaryData")]
    public class ICQold_ContactNode : CounterStorageNode
    {
        public class ICQold_ContactNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ICQold_ContactNode(parent, storage);
            }
        }

        public ICQold_ContactNode(INode parent, StorageWrapper storage)
            :base(parent, storage)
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
                return "chat_contact";
            }
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.ICQ_99_2003a.";
            }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            if (stream.Name == "icq99_03a_contact_messageCounter")
            {
                // The base never sees this stream, so the count comes only from here.
                messageCount = (int)stream.Value;
            }
            else
            {
                base.ProcessStream(stream);
            }
        }

        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            switch (propertyName)
            {
                case "icq99_03a_contact_birth":
                    // Values of any other type, including null, reach the base unchanged.
                    DateTimeCaster dtc = val as DateTimeCaster;
                    if (dtc != null)
                    {
                        // ToShortDateString follows the current culture and drops the time part,
                        // so the same UTC date can show differently on other machines.
                        val = dtc.ValueUtc.ToShortDateString();
                    }
                    break;
            }

            return base.CreatePropertySpec(propertyName, category, val);
        }
    }
}
