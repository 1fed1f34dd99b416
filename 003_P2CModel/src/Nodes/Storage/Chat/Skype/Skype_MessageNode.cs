using System;
using dorlafen.Interfaces;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Skype
{
    /// <summary>
    /// Represents a message which was sent in Skype.
    /// <para>Link is to storage path: <b>"chat/skype/message"</b>.</para>
    /// </summary>
    [NodeType("CHAT")]
    [NodeType("ContainsNoBinaryData")]
    public class Skype_MessageNode : StorageNode, IChatMessageNode
    {
        DateTime time;
        string text = ""; //default value if we didn't receive text

        public Skype_MessageNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {

        }

        /// <summary>
        /// Indicates that we can't index this node.
        /// </summary>
        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }

        }

        /// <summary>
        /// Gets name of the icon for this kind of nodes.
        /// </summary>
        public override string IconName
        {
            get
            {
                return "chat_message";
            }
        }

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.Skype.";
            }
        }

        /// <summary>
        /// Streams named by Skype_Names.message_text and message_time are kept here; every other
        /// stream goes to the base class so shared properties still get filled.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            switch (stream.Name)
            {
                case Skype_Names.message_text:
                    // A null value would replace the empty default, so MessageText can return null
                    // for Skype messages.
                    text = (string)stream.Value;
                    break;
                case Skype_Names.message_time:
                    // The cast goes through DateTimeCaster; if no time stream arrives, TimeStamp
                    // stays DateTime.MinValue.
                    time = (DateTimeCaster)stream.Value;
                    break;
                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        #region IChatMessageNode Members

        public DateTime TimeStamp
        {
            get
            {
                return time;
            }
        }

        public string MessageText
        {
            get
            {
                return text;
            }
        }

        /// <summary>
        /// The sender is taken from the inherited name field, not from a dedicated stream.
        /// </summary>
        public string NickName
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Skype messages are never reported as system messages.
        /// </summary>
        public bool IsSystem
        {
            get
            {
                return false;
            }
        }

        #endregion

        protected override bool CanBeCleaned
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the node can have nested nodes.
        /// </summary>
        public override bool IsContainer
        {
            get
            {
                return false;
            }
        }




		#region INodeGenerator Members

        /// <summary>
        /// Factory that the storage layer calls to build a Skype_MessageNode for the
        /// "chat/skype/message" storage path.
        /// </summary>
        public class Skype_MessageNodeGenerator : IStorageNodeGenerator
		{
			#region INodeGenerator Members

			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new Skype_MessageNode(parent, storage);
			}

			#endregion
		}
		#endregion

	}
}
