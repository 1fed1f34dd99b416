/*
 * Represents one message from the older ICQ storage format as a leaf chat node. The constructor
 * marks it deleted when the storage type ends in "deleted", and IconName uses that flag.
 * ProcessStream fills the timestamp, text and sender nickname from named streams and passes any
 * other name to the base class. ICQold_Names supplies the keys it matches against.
 */
using System;

namespace P2CModel.Nodes.Storage.Chat.ICQold
{

    using NativeWrappers;
    using NodesLogic;
	[NodeType("CHAT")]
	[NodeType("ContainsNoBinaryData")]
    public class ICQold_MessageNode : StorageNode , IChatMessageNode 
	{

        public class ICQold_MessageNodeGenerator: IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ICQold_MessageNode(parent, storage);
            }
        }
		/// <summary>
		/// All three values stay at their initial values until a matching stream is processed: the
		/// timestamp is default(DateTime), and the text and nickname are "".
		/// </summary>
		private DateTime timeStamp;
		private bool isDeleted;
		private string messageText = "";
        private string nickName = "";


        public ICQold_MessageNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
            // storageType is inherited, and EndsWith here is case-sensitive, so only a type ending
            // in lowercase "deleted" sets the flag.
            if (storageType.EndsWith("deleted"))
                isDeleted = true;
		}
		
		public override bool CanBeIndexed { get { return false; } }

        protected override bool CanBeCleaned
        { get	{ return true;	}	}

        public override string IconName
        {
            get
            {
                // Deleted messages get a separate icon; otherwise the icon is the same as the
                // newer ICQ message node's.
                if (isDeleted)
                    return "chat_message_deleted";
                else
                    return "chat_message";
            }
        }

		public override bool IsContainer { get { return false; }	}
		
	
		#region handling of internal structure
		
		protected override void ProcessStream(IStreamValue stream)
		{
			switch(stream.Name)
			{
                case ICQold_Names.icq_msg_time_stamp:
					timeStamp =	(DateTime)(DateTimeCaster)stream.Value;
					break;

                case ICQold_Names.icq_msg_text:
					// A non-string value throws InvalidCastException, and null is stored as "".
					messageText = (string)stream.Value;
					if(messageText == null)
						messageText = "";
					break;

                case ICQold_Names.icq_msg_sender_nick:
                    // Unlike the text, a null value is stored as is, so NickName can return null
                    // after this stream.
                    nickName = (string)stream.Value;
                    break;

				default:
					base.ProcessStream(stream);
					break;
			}
		}
	
		internal override string PropertyResourcePrefics
		{
            get { return "Properties.ICQ_99_2003a."; }
		}
		#endregion handling of internal structure

		#region IChatMessageNode
	
        public DateTime TimeStamp { get { return timeStamp; } }

        public string MessageText { get { return messageText; } }

        public string NickName  { get { return nickName;  }  }

        public bool IsSystem{   get { return false;  } }
        #endregion IChatMessageNode
	}

    /// <summary>
    /// Most keys carry the icq99_03a_ prefix, but the text and time keys are identical to the ones
    /// in ICQ_Names.
    /// </summary>
    public class ICQold_Names
    {
        public const string icq_contact_nickname = "icq99_03a_contact_nickname";
        public const string icq_contact_uin = "icq99_03a_contact_uin";
        public const string icq_contact_messageCounter = "icq99_03a_contact_messageCounter";


        
        // message info:
        public const string icq_msg_text = "message text";
        public const string icq_msg_received_flag = "icq99_03a_message_if_received";
        public const string icq_msg_time_stamp = "message time";
        public const string icq_msg_sender_nick = "sender nick";
        public const string icq_msg_sender_uin = "sender_uin";
        public const string icq_contact_birth = "icq99_03a_contact_birth";

    }
}
