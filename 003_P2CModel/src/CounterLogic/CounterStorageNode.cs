/*
 * Extends a storage node with the message counters and read-state flags of ICounterContainer. The
 * counts live in two protected fields that subclasses fill. The virtual defaults report messages
 * as already read, and ReadMessageCount does nothing. Folder reading hands off to the base Read
 * and StartRead, and FoldersReaded reports the base nodesReaded flag under its synchNodesReaded
 * lock.
 */
using dorlafen.Interfaces;
using P2CModel;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Model;


namespace P2CModel.CounterLogic
{
	public class CounterStorageNode : StorageNode, ICounterContainer
	{
		protected int messageCount = 0;
		protected int subFoldersMessageCount = 0;
		/// <summary>
		/// Starts at -1, so SubFoldersReaded stays false until a subclass brings this field to 0.
		/// </summary>
		protected int childFoldersCounter = -1;

		public event ICounterContainerDelegate CountUpdated;
		/// <summary>
		/// Does nothing when no handler is attached to CountUpdated.
		/// </summary>
		protected virtual void OnCountUpdated()
		{
			if (CountUpdated != null)
				CountUpdated(this);
		}

		public CounterStorageNode(INode parent, StorageWrapper storage):base(parent, storage)
		{
		}

		public virtual int MessageCount
		{
			get
			{
				return messageCount;
			}
		}

		public virtual bool MessagesReaded
		{
			get
			{
				return true;
			}
		}
		public virtual void ReadMessageCount()
		{
		}

		public virtual int SubFoldersMessageCount
		{
			get
			{
				return subFoldersMessageCount;
			}
		}

		public virtual bool SubFoldersReaded
		{
			get
			{
				return childFoldersCounter == 0;
			}
		}

		public virtual bool FoldersReaded
		{
			get	//used to identify when reading is finished, not when it is started
			{
                lock (synchNodesReaded)
                {
                    return nodesReaded;
                }
			}
		}

		public virtual void ReadFolders()
		{
			Read();
		}

		public virtual void BeginReadFolders()
		{
			StartRead();
		}

		public virtual string ProcessedString
		{
			get
			{
				return Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.MessagesProcessed");
			}
		}

		public virtual bool b
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Copies only the two totals; childFoldersCounter is left as it is and CountUpdated is not
		/// raised.
		/// </summary>
		public virtual void CopyCounter(ICounterContainer counterContainer)
		{
			messageCount = counterContainer.MessageCount;
			subFoldersMessageCount = counterContainer.SubFoldersMessageCount;
		}
	}
}
