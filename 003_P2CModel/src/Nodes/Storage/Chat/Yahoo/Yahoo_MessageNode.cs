/*
 * Models one Yahoo chat message as a leaf storage node that is never indexed, reading its time,
 * text and sender nick from named streams. A nested generator builds instances for the storage
 * layer. Whether the message is a system message is fixed once in the constructor from the storage
 * type, and it drives both IsSystem and the icon name.
 */
using System;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.Chat.Yahoo
{
	[NodeType("CHAT")]
	[NodeType("ContainsNoBinaryData")]
	public class Yahoo_MessageNode : StorageNode, IChatMessageNode
	{
		#region INodeGenerator Members

		public class Yahoo_MessageNodeGenerator : IStorageNodeGenerator
		{
			#region INodeGenerator Members

			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new Yahoo_MessageNode(parent, storage);
			}

			#endregion
		}
		#endregion

		private DateTime timeStamp;
		private bool isSystem = false;
		private string messageText = "";
		private string nickName = "";

		public Yahoo_MessageNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
			// storageType is set by the base constructor, which runs first; a type such as
			// ".../system" marks the node as a system message for its whole lifetime.
			if (storageType.EndsWith("system"))
				isSystem = true;
		}

		public override bool CanBeIndexed
		{
			get
			{
				return false;
			}
		}

		protected override bool CanBeCleaned
		{
			get { return true;}
		}

        public override bool IsContainer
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
				if (isSystem)
					return "chat_message_system";
				return "chat_message"; 
			}
		}

		/// <summary>
		/// Any stream not matched here goes to the base class, so base-handled properties keep
		/// working.
		/// </summary>
		protected override void ProcessStream(IStreamValue stream)
		{
			switch (stream.Name)
			{
				case Yahoo_Names.message_time_stamp:
					timeStamp = (DateTimeCaster)stream.Value;
					break;
				case Yahoo_Names.yahoo_message_messagetext:
					messageText = (string)stream.Value;
					// A null text stream becomes "" so MessageText stays non-null, matching the
					// field's initial value.
					if (messageText == null)
						messageText = "";
					break;
				case Yahoo_Names.yahoo_message_nick:
					nickName = (string)stream.Value;
					break;
				default:
					base.ProcessStream(stream);
					break;
			}
		}

		internal override string PropertyResourcePrefics
		{
			get { return @"Properties.Yahoo."; }
		}

		#region IChatMessageNode Members

		public DateTime TimeStamp
		{
			get { return timeStamp; }
		}

		public string MessageText
		{
			get { return messageText; }
		}

		public string NickName
		{
			get { return nickName; }
		}

		public bool IsSystem
		{
			get { return isSystem; }
		}

		#endregion
	}
}
