/*
 * Represents one chat message from storage as a leaf node that holds no binary data. The nested
 * generator builds it from a parent node and a StorageWrapper. ProcessStream then receives named
 * stream values: it keeps the message text and timestamp and hands every other name to the base
 * class. The IChatMessageNode members expose what was captured. The nickname comes from the
 * inherited name field, and IsSystem always returns false. ICQ_Names holds the string keys that
 * stream names are matched against, covering message fields as well as contact and owner details
 * for several messengers.
 */
using System;
namespace P2CModel.Nodes.Storage.Chat.ICQ
{

    using NativeWrappers;
    using NodesLogic;
    [NodeType("CHAT")]
	[NodeType("ContainsNoBinaryData")]
    public	class ICQ_MessageNode : StorageNode, IChatMessageNode 
	{

        /// <summary>
        /// Factory reached through IStorageNodeGenerator; it keeps no state and only forwards
        /// parent and storage to the constructor.
        /// </summary>
        public class ICQ_MessageNodeGenerator: IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ICQ_MessageNode(parent, storage);
            }
        }


		/// <summary>
		/// Starts as an empty string, so MessageText returns "" when no text stream is processed;
		/// the null check in ProcessStream keeps it non-null afterwards too.
		/// </summary>
		private	string text	=	"";
		/// <summary>
		/// Stays default(DateTime) if no stream named ICQ_Names.MessageTimeStamp is processed.
		/// </summary>
		private	DateTime    time;
		

        public ICQ_MessageNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
		}

        public override bool CanBeIndexed
        {
            get { return false; }
        }

        protected override bool CanBeCleaned
        {
            get { return true; }
        }

		public override bool IsContainer
		{
			get	{ return false;	}
		}

        public override string IconName { get	{ return "chat_message";	}	}

        internal override string PropertyResourcePrefics
        {
            get	{ return "Properties.ICQ.";	}
        }

        /// <summary>
        /// Dispatches on the stream name with exact, case-sensitive string matches against the
        /// ICQ_Names constants.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            switch(stream.Name)
            {
                case ICQ_Names.MessageText:
                    // The cast throws InvalidCastException if the value is not a string, while a
                    // null value is turned into "" so the text field never holds null.
                    text = (string)stream.Value;
                    if(text == null)
                        text = "";
                    break;
                case ICQ_Names.MessageTimeStamp:
                    // The value must hold a DateTimeCaster, which is then converted to DateTime;
                    // any other type fails the first cast with InvalidCastException.
                    time = (DateTime)(DateTimeCaster)stream.Value;
                    break;
                default:
                    // Every name not matched above goes to the base class, including other
                    // ICQ_Names keys such as MessageUIN and MessageSentFlag.
                    base.ProcessStream(stream);;
                    break;
            }
        }


        #region IChatMessageNode
		
        public DateTime TimeStamp { get { return time; } }

        public string MessageText { get {	return text; } }

        /// <summary>
        /// Returns the inherited name field; no sender stream is read for this format.
        /// </summary>
        public string NickName  {	get { return name;  }  }

        public bool IsSystem{   get { return false;  } }
        #endregion IChatMessageNode
    }

    /// <summary>
    /// Only MessageText and MessageTimeStamp are matched in ProcessStream here; the other keys are
    /// constants for code elsewhere that reads those streams.
    /// </summary>
    public class ICQ_Names
    {
        public const string ContactNickName = "ContactNickName";
        public const string ContactFirstName = "ContactFirstName";
        public const string ContactLastName = "ContactLastName";
        public const string ContactAge = "ContactAge";
        public const string ContactGender = "ContactGender";
        public const string ContactEmail = "ContactEmail";
        public const string ContactUIN = "ContactUIN";
        public const string ContactMessagesCounter = "ContactMessagesCounter";

        /// <summary>
        /// These two values are the same strings as ICQold_Names.icq_msg_text and
        /// icq_msg_time_stamp, while the other keys here use different spellings.
        /// </summary>
        public const string MessageText = "message text";
        public const string MessageUIN = "MessageUIN";
        public const string MessageSentFlag = "MessageSentFlag";
        public const string MessageTimeStamp = "message time";

        #region owner information:
        /// <summary>
        /// Keys for the account owner's profile, grouped by messenger; ICQ has the most fields, and
        /// MSN and IRC have no UIN key.
        /// </summary>
        public const string OwnerIcqUIN = "owner_icq_uin";
        public const string OwnerIcqNick = "owner_icq_nick";
        public const string OwnerIcqFirstName = "owner_icq_first_name";
        public const string OwnerIcqLastName = "owner_icq_last_name";
        public const string OwnerIcqEmail = "owner_icq_email";
        public const string OwnerIcqAge = "owner_icq_age";
        public const string OwnerIcqGender = "owner_icq_gender";
        public const string OwnerIcqExternalIP = "owner_icq_external_ip";
        public const string OwnerIcqInternalIP = "owner_icq_internal_ip";
        public const string OwnerIcqRegisterTime = "owner_icq_register_time";
        public const string OwnerIcqBirthDay = "owner_icq_birth_day";
        public const string OwnerIcqBirthMonth = "owner_icq_birth_month";
        public const string OwnerIcqBirthYear = "owner_icq_birth_year";
        public const string OwnerIcqCity = "owner_icq_city";
        public const string OwnerIcqLanguage1 = "owner_icq_language1";
        public const string OwnerIcqLanguage2 = "owner_icq_language2";
        public const string OwnerIcqLanguage3 = "owner_icq_language3";



        public const string OwnerAimUIN = "owner_aim_uin";
        public const string OwnerAimNick = "owner_aim_nick";
        public const string OwnerAimFirstName = "owner_aim_first_name";
        public const string OwnerAimLastName = "owner_aim_last_name";

        public const string OwnerIrcNick = "owner_irc_nick";
        public const string OwnerIrcFirstName = "owner_irc_first_name";
        public const string OwnerIrcLastName = "owner_irc_last_name";

        public const string OwnerMsnNick = "owner_msn_nick";
        public const string OwnerMsnFirstName = "owner_msn_first_name";
        public const string OwnerMsnLastName = "owner_msn_last_name";

        public const string OwnerJabberUIN = "owner_jabber_uin";
        public const string OwnerJabberNick = "owner_jabber_nick";
        public const string OwnerJabberFirstName = "owner_jabber_first_name";
        public const string OwnerJabberLastName = "owner_jabber_last_name";




        #endregion

    }

}
