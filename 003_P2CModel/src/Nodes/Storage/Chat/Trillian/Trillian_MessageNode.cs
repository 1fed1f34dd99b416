using System;
using  dorlafen;
using  dorlafen.Interfaces;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using  P2CModel.NodesLogic;
using  P2CModel.NativeWrappers;

namespace  P2CModel.Nodes.Storage.Chat.Trillian
{
	/// <summary>
	/// Класс узла, представляющего сообщение из базы данных История переписки с дополнительной информацией о дате, отправителе и др.
	/// </summary>
	[NodeType("CHAT")]
	[NodeType("ContainsNoBinaryData")]
	public class Trillian_MessageNode: StorageNode, IChatMessageNode
	{
        /// <summary>
        /// Text starts empty so MessageText returns a string even if the record has no text stream.
        /// </summary>
        string text = "";
        DateTime time;
        bool   isSystem;

		public Trillian_MessageNode(INode parent, StorageWrapper storage):
			base( parent,  storage)
		{
		}

        #region Properties empirically precalculated

        /// <summary>
        /// Possibility an index to be necessary
        /// </summary>
        public override bool CanBeIndexed
        {
            get
            {
                return false;
            }
        }

        protected override bool CanBeCleaned
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Does the node may have any children
        /// </summary>
        public override bool IsContainer
        {
            get
            {
                return false;
            }
        }

        #endregion



        #region Overriding properties

		/// <summary>
		///Возвращает имя иконки для данного узла
		///</summary>
		public override string	IconName
		{
			get
			{
                // System messages get their own icon so they can be told apart from user messages
                // in the tree.
                if (isSystem)
                    return "chat_message_system";
				else
                    return "chat_message";
			}
		}

        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.Trillian.";
            }
        }

		#endregion

		#region Overriding  functions

        protected override void ProcessStream(IStreamValue stream)
        {
			switch(stream.Name)
			{
				case Trillian_Names.MessageText:
					text = (string)stream.Value;
                    if (text == null) text = "";
					break;
				case Trillian_Names.MessageTimeStamp:
					// The stored value is a DateTimeCaster and is turned into a DateTime by the
					// cast.
					time = (DateTimeCaster)stream.Value;
					break;
                // The stream's value is ignored; just having a system_message stream is enough to
                // mark the message as system.
                case Trillian_Names.SystemMessage:
                    IsSystem = true;
                    break;
				default:
					base.ProcessStream(stream);
					break;
			}
        }
		#endregion

        #region Public Properties - IChatMessageNode Overriding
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

        public string NickName
        {
            get
            {
                // The sender shown is the node's own name, not a value taken from a stream.
                return name;
            }
        }

        public bool IsSystem
        {
            get
            {
                return isSystem;
            }
            set
            {
                isSystem = value;
            }
        }
        #endregion
        #region STORAGE NODE GENERATOR INTERFACE
        public class Trillian_MessageNodeGenerator : IStorageNodeGenerator
        {
            /// <summary>
            /// Реализация интерфейса генератора узлов.
            /// </summary>
            /// <param name="parent">
            /// Родительский узел
            /// </param>
            /// <param name="storage">
            /// Ссылка на хранилище, которое является основой для ссылки.
            /// Данное хранилище хранит теперь таблицу (Table)
            /// </param>
            /// <returns>
            /// </returns>
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new Trillian_MessageNode(parent,storage);
            }
        }
        #endregion
    }
}
