using System;
using System.Collections.Generic;
using System.Threading;
using  dorlafen;
using  dorlafen.Interfaces;
using P2CModel.CounterLogic;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using  P2CModel.NodesLogic;
using  P2CModel.NativeWrappers;
using System.Drawing;

namespace  P2CModel.Nodes.Storage.Chat.Trillian
{

	/// <summary>
	/// Класс - тип узла, представляющий контакт. В узлы - дети этого типа входят сообщения данного контакта.
	/// </summary>
	[NodeType("ContainsNoBinaryData")]
	[NodeType("CHAT")]
	public class Trillian_ContactNode: DetectingFileNode, ICounterContainer, IChatThumbnailNode
	{
        /// <summary>
        /// Set only from the ContactMessagesCounter stream or from CopyCounter; ReadMessageCount
        /// does not compute it.
        /// </summary>
        int messageCount;
        bool hasThumbnail;

        #region ADDITIONAL DATA SCTRUCTURES

        string extention;

        #endregion

        int subFoldersMessageCount=0;
		/// <summary>
		/// Узел контакта
		/// </summary>
		/// <param name="parent">Родительский узел</param>
		/// <param name="storage">Класс хранилища, узел создается на основании его данных.</param>
        public Trillian_ContactNode(INode parent, StorageWrapper storage) : base(parent, storage)
		{
            // Every contact reports a fixed ".jpg" extension, and NeedExtensionCheck returns
            // false, so this is never read from the system.
            extention=".jpg";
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

        /// <summary>
        /// Can be viewed in Files View
        /// </summary>
        public override bool CanView
        {
            get
            {
                return true;
            }
        }

        public override Color Color
        {
            get
            {
                // Indexed contacts take the configured indexed colour; all others fall back to the
                // base colour.
                if(ItemIndexed)
                    return Model.Model.MainModel.Config.IndexedItemColor;

                return base.Color;
            }
        }

        protected override bool CanBeCleaned
        {
            get
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Иконка для контакта - не общая с сообщениями
        /// </summary>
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
                return "Properties.Trillian.";
            }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            switch(stream.Name)
            {
                case Trillian_Names.ContactMessagesCounter:
                    // The stream value is unboxed straight to int and bool, so a stored value of
                    // any other type throws an InvalidCastException.
                    messageCount=(int)stream.Value;
                    break;
                case Trillian_Names.HasThumbnail:
                    hasThumbnail = (bool)stream.Value;
                    break;
                default:
                    base.ProcessStream(stream);
                    break;
            }
        }

        /// <summary>
        /// Returns true if does not obtain extention from system (structural node)
        /// </summary>
        /// <returns></returns>
        public override bool NeedExtensionCheck()
        {
            return false;
        }

        public bool HasThumbnail
        {
            get
            {
                return hasThumbnail;
            }
        }

        public string Extention
        {
            get
            {
                return extention;
            }
        }

        #region INTERFACE ICounterContainer EVENTS

        /// <summary>
        /// Оголошення події для підрахунку
        /// </summary>
        ICounterContainerDelegate countUpdated = null;
        /// <summary>
        /// Lock-free add and remove: the combined delegate is swapped into countUpdated only if countUpdated has not
        /// changed since it was read, and the loop retries otherwise, so handlers registered at the
        /// same time on several threads are not lost.
        /// </summary>
        public event ICounterContainerDelegate CountUpdated {
            add
            {
                ICounterContainerDelegate cdn;
                ICounterContainerDelegate cdo;
                do
                {
                    cdo = countUpdated;
                    cdn = (ICounterContainerDelegate)Delegate.Combine(cdo, value); 
                }
                while(System.Threading.Interlocked.CompareExchange<ICounterContainerDelegate>(ref countUpdated, cdn, cdo)!=cdo);
            }
            remove
            {
                ICounterContainerDelegate cdn;
                ICounterContainerDelegate cdo;
                do
                {
                    cdo = countUpdated;
                    cdn = (ICounterContainerDelegate)Delegate.Remove(cdo, value); 
                }
                while(System.Threading.Interlocked.CompareExchange<ICounterContainerDelegate>(ref countUpdated, cdn, cdo)!=cdo);
            }
        }

        /// <summary>
        /// Викликається при оновленні події count updated
        /// </summary>
        protected void OnCountUpdated() 
        {
            // Reads countUpdated once per check and call; a handler removed on another thread between the
            // check and the call can still run once.
            if (countUpdated != null)
                countUpdated(this);
        }
        #endregion

        #region INTERFACE ICounterContainer PROPERTIES

        /// <summary>
        /// Повертає значення лічильника який показує кількість повідомлень 
        /// в поточному елементі (контакті). 
        /// </summary>
        public int MessageCount 
        {
            get
            {
                return messageCount ;
            }
        }

        /// <summary>
        /// The count comes ready in the stored record, so it is always reported as read and
        /// ReadMessageCount has nothing to do.
        /// </summary>
        public bool MessagesReaded
        {
            get
            {
                return true;
            }
        }

        public void ReadMessageCount()
        {
        }

        /// <summary>
        /// Повертає значення лічильника який показує кількість повідомлень 
        /// в контактах, що вважаються дочірніми для даного
        /// </summary>
        public int SubFoldersMessageCount 
        {
            get
            {
                return subFoldersMessageCount;
            }
        }

        public bool SubFoldersReaded
        {
            get
            {
                // Starts at -1 and nothing shown here changes it, so this stays false unless the
                // counter is set elsewhere.
                return childFoldersCounter == 0;
            }
        }

        private int childFoldersCounter = -1;


        public bool FoldersReaded
        {
            get
            {
                // nodesReaded is read under synchNodesReaded so its value matches the one written
                // by the reading thread.
                lock(synchNodesReaded)
                {
                    return nodesReaded;
                }
            }
        }

        public void ReadFolders()
        {
            Read();
        }

		public void BeginReadFolders()
		{
			base.StartRead(); 
		}


        public string ProcessedString
        {
            get
            {
                return Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.MessagesProcessed");
            }
        }
        #endregion

        #region INTERFACE ICounterContainer METHODS

        /// <summary>
        /// Копіює значення лічильників з переданого елемента
        /// </summary>
        /// <param name="counterContainer"></param>
        public void CopyCounter(ICounterContainer counterContainer)
        {
            // Takes both counters from another container without raising CountUpdated.
            messageCount = counterContainer.MessageCount;
            subFoldersMessageCount = counterContainer.SubFoldersMessageCount;
        }
        #endregion

        #region STORAGE NODE GENERATOR INTERFACE
        public class Trillian_ContactNodeGenerator : IStorageNodeGenerator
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
                return new Trillian_ContactNode(parent, storage);
			}
		}
		#endregion
	}
}
