/*
 * Represents a node in a mail hierarchy that reads its child folders and its messages in separate
 * passes and tracks message counts for itself and its subfolders. ReadFolders, BeginReadFolders
 * and StartRead set a ReadMethods mode on the nested reader. PrepareForReading and ReadNodes may
 * change that mode depending on what was already read, ReaderHelper supplies the parameter bytes,
 * and SetNodeIsReaded records progress. A CounterContentHelper holds the counts: ReadMessageCount
 * sums the children, SaveTotalCounts stores totals in the mount point's context data, ReReadCounts
 * restores them, and CountUpdated announces changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

using dorlafen.Interfaces;

using P2CModel.CounterLogic;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;

using UtilsLib;
using UtilsLib.Utills;

namespace P2CModel.Nodes.Storage.NEMX
{
	[ NodeType( "NEMX" ) ]
    [ NodeType( "SkipItem" ) ]
	[ NodeType( "GridOptions", Data=typeof(NEMX_Config) ) ]
	public class NEMX_MailboxNode : StorageNode, ICounterContainer, ICallUpdatable, ICounterManager
	{
        /// <summary>
        /// Builds the parameter buffers once per reader. ReadFull maps to null and the other two
        /// modes map to bytes from CreateSourceParameters for the given plugin id, so every
        /// ReadMethods value has an entry for the indexer.
        /// </summary>
        public class ReaderHelper
        {
            #region Fields

            Dictionary<ReadMethods, byte[]> sourceParams = new Dictionary<ReadMethods, byte[]>();

            #endregion

            public ReaderHelper(string pluginId)
            {
                sourceParams.Add(ReadMethods.ReadFull, null);
                sourceParams.Add(ReadMethods.ReadFolders, CreateSourceParameters(ReadMethods.ReadFolders, pluginId));
                sourceParams.Add(ReadMethods.ReadMessages, CreateSourceParameters(ReadMethods.ReadMessages, pluginId));
            }

            #region Property

            public byte[] this[ReadMethods readMethod]
            {
                get
                {
                    return sourceParams[readMethod];
                }
            }

            #endregion
        }
        
        #region Fields
		/// <summary>
		/// Shared by the count methods and the reader: holds own and subfolder message counts, the
		/// saved flag and the child folder counter.
		/// </summary>
		private CounterContentHelper counterHelper = new CounterContentHelper();
		
        /// <summary>
        /// When true, a folder whose counts show it empty removes itself through OnRemove after its
        /// counts are restored or saved.
        /// </summary>
        bool hideEmptyFolders = false;

        /// <summary>
        /// Set from the can_enumerate_* streams; the reader skips the pass for anything that cannot
        /// be enumerated and falls back to a full read when neither can.
        /// </summary>
        bool canEmumerateFolder = true;
        bool canEmumerateMessages = true;

        /// <summary>
        /// Taken from the skip_items_count stream and exposed as SkippedCount.
        /// </summary>
        int skippedCount = 0;

        private ICounterContainerDelegate countUpdated;
        #endregion

        public NEMX_MailboxNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
                counterHelper.InitCounterManager(this);
        }

        protected override IReader CreateReader()
        {
            return new NEMX_MailboxNodeReader(this);
        }
        #region EndInit
        internal override void EndInit()
        {
            // Saved counts are restored before the base finishes initialization.
            ReReadCounts();
            base.EndInit();
        }
        /// <summary>
        /// Returns whether totals are saved. When a mount point exists and returns context data for
        /// this URL, that data goes to the counter helper; otherwise nothing changes and the
        /// current saved flag is returned.
        /// </summary>
        internal bool ReReadCounts()
        {
            if (MountPointNode != null)
            {
                ContextData cd = MountPointNode.JustGetContextDataForCounterNode(this.URL);
                if (cd != null)
                {
                    this.counterHelper.CountingMessages(cd);
                    if (hideEmptyFolders && IsEmpty())
                        this.OnRemove(this);
                }
            }
            return counterHelper.SavedTotalCount;
        }
        #endregion

        public override void Clear()
        {
            // Saved totals survive a clear. Otherwise the child folder counter goes back to -1
            // (not counted), so SetNodeIsReaded counts the children again after the next folder
            // pass.
            if (!this.counterHelper.SavedTotalCount)
            {
                this.counterHelper.ChildFoldersCounter = -1;
                this.counterHelper.SubFoldersMessageCount = 0;
            }

            base.Clear();
        }

        protected override void AfterClearing()
        {
            // Resets both pass flags and nodesReaded under the same lock the reader uses, so later
            // reads treat folders and messages as not yet read.
            lock (synchNodesReaded)
            {
                if (reader != null)
                {
                    ((NEMX_MailboxNodeReader)reader).readedMessages = false;
                    ((NEMX_MailboxNodeReader)reader).readedFolders = false;
                }

                nodesReaded = false;
            }
        }

        public override string IconName
        {
            get { return "mailbox"; }
        }

        #region Node

        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion

        #region Stream parsing

		/// <summary>
		/// The four names handled here are not passed on to the base; every other stream is.
		/// </summary>
		protected override void ProcessStream( IStreamValue stream )
		{
			if ( stream.Name == "messages_count" )
			{
				counterHelper.MessageCount = (int)stream.Value;
			}
            else if (stream.Name == "can_enumerate_folders")
			{
				canEmumerateFolder = (bool)stream.Value;
			}
            else if (stream.Name == "can_enumerate_messages")
			{
				canEmumerateMessages = (bool)stream.Value;
			}
			else if( "skip_items_count" == stream.Name )
			{
				skippedCount = (int)stream.Value;
			}
            else
                base.ProcessStream(stream);
		}
		#endregion

        #region get/set

        /// <summary>
        /// Marks totals as saved and stores them for this URL. Own count is -1 while messages are
        /// unread, so 12 subfolder messages with unread messages store (-1, 12). Expects
        /// MountPointNode to be set.
        /// </summary>
        private void SaveTotalCounts()
        {
            counterHelper.SavedTotalCount = true;

            int count = -1;

            if (MessagesReaded)
            {
                count = counterHelper.MessageCount;
            }

            ContextData cd = MountPointNode.GetContextDataForCounterNode(URL);
            cd.ReplaceParameter(new CounterParams(count, counterHelper.SubFoldersMessageCount));

            if (hideEmptyFolders && this.IsEmpty())
                this.OnRemove(this);
        }
        #endregion

        #region Source Parameters

        /// <summary>
        /// Layout: one byte for the mode (ReadFull 0, ReadFolders 1, ReadMessages 2), followed by
        /// the plugin id as written by ParseHelper.WriteWString.
        /// </summary>
        public static byte[] CreateSourceParameters(ReadMethods readMethod, string pluginId)
		{
			using (MemoryStream source = new MemoryStream())
			{
                using (BinaryWriter sourceWriter = new BinaryWriter(source, Encoding.Unicode))
                {
                    sourceWriter.Write((byte)readMethod);
                    ParseHelper.WriteWString(sourceWriter, pluginId);

                    // GetBuffer returns the whole backing array, which can be longer than the
                    // data, so only the first Position bytes are copied.
                    byte[] paramsBuffer = new byte[source.Position];
                    Array.Copy(source.GetBuffer(), paramsBuffer, source.Position);
                    return paramsBuffer;
                }
            }
        }
        #endregion

        /// <summary>
        /// Counts still unknown after a reread count as not empty, so hideEmptyFolders never
        /// removes a folder without saved totals. Otherwise a folder is empty only when its own
        /// messages and all its subfolder messages are zero.
        /// </summary>
        public bool IsEmpty()
        {
            if (!counterHelper.SavedTotalCount)
            {
                if (!ReReadCounts())
                    return false;
            }

            return (counterHelper.SubFoldersMessageCount == 0) && (MessageCount == 0);
        }

        #region ICount Members

        #region CountUpdated
		/// <summary>
		/// Lock-free add and remove: the combined delegate is swapped in with CompareExchange and
		/// retried whenever another thread changed countUpdated in between.
		/// </summary>
		public event ICounterContainerDelegate CountUpdated
		{
			add
			{
				ICounterContainerDelegate prev = countUpdated;
				ICounterContainerDelegate newD, current;
				do
				{
					current = prev;
					newD = (ICounterContainerDelegate)Delegate.Combine(current, value);
					prev = Interlocked.CompareExchange(ref countUpdated, newD , current);
				} while (prev != current);
			}
			remove
			{
				ICounterContainerDelegate prev = countUpdated;
				ICounterContainerDelegate newD, current;
				do
				{
					current = prev;
					newD = (ICounterContainerDelegate)Delegate.Remove(current, value);
					prev = Interlocked.CompareExchange(ref countUpdated, newD , current);
				} while (prev != current);
			}
		}

		public void OnCountUpdated()
		{
			if (countUpdated != null) {
				// countUpdated is read again after the null check. A concurrent remove between the two reads
				// can leave it null.
				foreach (Delegate current in countUpdated.GetInvocationList())
				{
					ICounterContainerDelegate temp = (ICounterContainerDelegate) current;
					// BeginInvoke starts each handler without waiting, so handlers may run
					// concurrently and after this method returns.
					temp.BeginInvoke(this, null, null);
				}
			}
		}
        #endregion

        public int MessageCount
        {
            get { return this.counterHelper.MessageCount; }
        }

        public bool MessagesReaded
        {
            get { return this.counterHelper.MessagesReaded; }
        }

        public bool HideEmptyFolders
        {
            get { return hideEmptyFolders; }
            set { hideEmptyFolders = value; }
        }

        /// <summary>
        /// Reads the folder's own count only while messages are not marked read, but always
        /// recomputes the subfolder total, then saves and notifies. Thread aborts and
        /// AbortReadingException pass through; a missing or unsupported stream means 0; any other
        /// failure sets 0 and is rethrown before anything is saved.
        /// </summary>
        public void ReadMessageCount()
        {
            if (!MessagesReaded)
            {
                try
                {
                    using (StreamWrapper stream = this.Storage.OpenStream("messages_count"))
                    {
                        this.counterHelper.MessageCount = (int)stream.Value;
                    }
                }
                catch (ThreadAbortException) { throw; }
                catch (AbortReadingException) { throw; }
                catch (NotFoundException)
                {
                    this.counterHelper.MessageCount = 0;
                }
                catch (NotSupportedNativeException)
                {
                    this.counterHelper.MessageCount = 0;
                }
                catch
                {
                    this.counterHelper.MessageCount = 0;
                    throw;
                }
            }

            lock (nodes)
            {
                this.counterHelper.SubFoldersMessageCount = 0;
                // Sums each direct child's own and subfolder counts as they stand now, so the
                // total is complete only if the children were counted first. For example, children
                // holding 5 (plus 10 below) and 3 give 18.
                foreach (INode node in nodes)
                {
                    NEMX_MailboxNode mailboxNode = node as NEMX_MailboxNode;
                    if (mailboxNode != null)
                        this.counterHelper.SubFoldersMessageCount += mailboxNode.MessageCount + mailboxNode.SubFoldersMessageCount;
                }
            }

            SaveTotalCounts();

            OnCountUpdated();
        }

        public int SubFoldersMessageCount
        {
            get { return this.counterHelper.SubFoldersMessageCount; }
        }

        /// <summary>
        /// -1 means not counted since the last clear. SetNodeIsReaded sets the counter to the
        /// number of child mailbox nodes, so this is true at once for a folder with no child
        /// folders.
        /// </summary>
        public bool SubFoldersReaded { get { return this.counterHelper.ChildFoldersCounter == 0; } }

        public bool FoldersReaded
        {
            get
            {
                // False until a reader has been created.
                lock (synchNodesReaded)
                {
                    if (reader != null)
                        return ((NEMX_MailboxNodeReader)reader).readedFolders;
                    else return false;
                }
            }
        }

        public enum ReadMethods
        {
            ReadFull,
            ReadFolders,
            ReadMessages
        }

        /// <summary>
        /// Runs a folders-only read unless folders were already read; the reader is created lazily
        /// under synchNodesReaded.
        /// </summary>
        public void ReadFolders()
        {
            lock (synchNodesReaded)
            {
                if (reader == null)
                    reader = CreateReader();
            }

            if (!((NEMX_MailboxNodeReader)reader).readedFolders)
            {
                ((NEMX_MailboxNodeReader)reader).readMode = ReadMethods.ReadFolders;
                reader.Read();
            }
        }

        /// <summary>
        /// Unlike ReadFolders, this does not check readedFolders first, and PrepareForReading may
        /// still change the mode set here.
        /// </summary>
        public void BeginReadFolders()
        {
            lock (synchNodesReaded)
            {
                if (reader == null)
                    reader = CreateReader();
            }
            ((NEMX_MailboxNodeReader)reader).readMode = ReadMethods.ReadFolders;
            reader.StartRead();
        }

        /// <summary>
        /// Requests a full read; if folders were already read, PrepareForReading narrows it to
        /// messages.
        /// </summary>
        public override void StartRead()
        {
            lock (synchNodesReaded)
            {
                if (reader == null)
                    reader = CreateReader();
            }

            ((NEMX_MailboxNodeReader)reader).readMode = ReadMethods.ReadFull;
            reader.StartRead();
        }

        #endregion

        #region ICountManager Members

        public string ProcessedString
        {
            get
            {
                return Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.MessagesProcessed");
            }
        }

        /// <summary>
        /// This and the force-compute members below forward directly to the counter helper.
        /// </summary>
        public void CopyCounter(ICounterContainer counterContainer)
        {
            counterHelper.CopyCounter(counterContainer);
        }

        public bool ForceComputingCompleted
        {
            get { return counterHelper.ForceComputingCompleted; }
        }

        public bool ForceComputingRunning
        {
            get { return counterHelper.ForceComputingRunning; }
        }

        public void StartForceCompute()
        {
            counterHelper.StartForceCompute();
        }

        public void StopForceCompute()
        {
            counterHelper.StopForceCompute();
        }
        #region Skip info
        public int SkippedCount
        {
            get { return skippedCount; }
        }
        #endregion   
        #endregion

        #region NEMX_MailboxNodeGenerator
        public class NEMX_MailboxNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NEMX_MailboxNode(parent, storage);
            }
        }
        #endregion

        #region class NEMX_MailboxNodeReader
        internal class NEMX_MailboxNodeReader : StorageNodeReader
        {
            internal bool readedFolders = false;
            internal bool readedMessages = false;
            internal ReadMethods readMode = ReadMethods.ReadFull;
            internal readonly ReaderHelper readerHelper;

            /// <summary>
            /// Uses the parent's plugin id when the parent is a storage node that has one, and the
            /// node's own id otherwise.
            /// </summary>
            public NEMX_MailboxNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
                StorageNode parentNode = node.Parent as StorageNode;

                if (parentNode != null && parentNode.PluginId != null)
                    readerHelper = new ReaderHelper(parentNode.PluginId);
                else
                    readerHelper = new ReaderHelper(this.storageNode.PluginId);
            }

            #region Read methods
            /// <summary>
            /// Sets the effective mode under the node's lock. Once folders are read and messages
            /// are not, any request becomes ReadMessages, so only the missing half is read. When
            /// folders are unread and the node can enumerate neither, the request becomes ReadFull.
            /// </summary>
            protected override void PrepareForReading()
            {
                lock (node.SynchNodesReaded)
                {
                    if (readedFolders)
                    {
                        if (!readedMessages)
                            readMode = ReadMethods.ReadMessages;
                    }
                    else
                    {
                        NEMX_MailboxNode mailboxNode = (NEMX_MailboxNode)storageNode;
                        if (!mailboxNode.canEmumerateFolder && !mailboxNode.canEmumerateMessages)
                        {
                            readMode = ReadMethods.ReadFull;
                        }
                    }
                }
                base.PrepareForReading();
            }

            protected override void ReadNodes()
            {
                try
                {
                    // Index maps are started only on the first pass, before either half has been
                    // read.
                    if ((!readedFolders) && (!readedMessages))
                    {
                        StartUpdateIndexMaps();
                    }

                    NEMX_MailboxNode mailboxNode = (NEMX_MailboxNode)storageNode;
                    // A pass for a half that cannot be enumerated returns without reading; the
                    // finally block still runs.
                    if (!mailboxNode.canEmumerateFolder && readMode == ReadMethods.ReadFolders)
                        return;
                    if (!mailboxNode.canEmumerateMessages && readMode == ReadMethods.ReadMessages)
                        return;
                    if (!mailboxNode.canEmumerateFolder && !mailboxNode.canEmumerateMessages)
                        readMode = ReadMethods.ReadFull;

                    // ReadFull passes null parameters; the other modes pass their prepared bytes.
                    base.ReadNodes(readerHelper[readMode]);
                }
                finally
                {
                    // Set on every exit, including early returns and exceptions, so anything
                    // waiting on this event is released.
                    waitNavigateTillFound.Set();
                }
            }

            /// <summary>
            /// Empty override, so the base implementation of this step is not run for mailbox
            /// readers.
            /// </summary>
            protected override void MergeIndexingAddMissingNodes()
            {
            }

            /// <summary>
            /// In a messages-only pass, only message children are removed and handed over as
            /// previous nodes keyed by URLName, so folders from an earlier folder pass stay in
            /// place; other modes use the base behaviour.
            /// </summary>
            protected override void PreparePrevNodes(Dictionary<string, StorageNode> prevNodesMap)
            {
                if (readMode == ReadMethods.ReadMessages)
                {
                    foreach (INode node in new INodeCollection(node.Nodes))
                    {
                        NEMX_MessageNode messageNode = node as NEMX_MessageNode;
                        if (messageNode != null)
                        {
                            prevNodesMap.Add(node.URLName, messageNode);
                            this.node.Nodes.Remove(messageNode);
                        }
                    }
                }
                else base.PreparePrevNodes(prevNodesMap);
            }

            /// <summary>
            /// nodesReaded becomes true only when both halves are read. For example, ReadFolders
            /// then ReadMessages leaves it false after the first pass and true after the second,
            /// and the mode then returns to ReadFull.
            /// </summary>
            protected override void SetNodeIsReaded()
            {
                NEMX_MailboxNode mailboxNode = (NEMX_MailboxNode)storageNode;
                lock (node.SynchNodesReaded)
                {
                    switch (readMode)
                    {
                        case ReadMethods.ReadFull:
                            readedFolders = readedMessages = node.nodesReaded = true;
                            break;

                        case ReadMethods.ReadFolders:
                            readedFolders = true;
                            node.nodesReaded =
                                readedMessages;
                            break;

                        case ReadMethods.ReadMessages:
                            readedMessages = true;
                            node.nodesReaded =
                                readedFolders;
                            break;
                    }

                    if ((node.nodesReaded) && readMode != ReadMethods.ReadFull)
                        readMode = ReadMethods.ReadFull;

                    if (readedFolders)
                    {
                        // Child folders are counted once, on the first folder result after a clear
                        // with no saved totals. A folder with no child mailbox nodes raises its
                        // count update immediately.
                        if (!mailboxNode.counterHelper.SavedTotalCount && mailboxNode.counterHelper.ChildFoldersCounter == -1)
                        {
                            mailboxNode.counterHelper.ChildFoldersCounter = 0;
                            lock (node.Nodes)
                                foreach (INode n in node.Nodes)
                                    if (n is NEMX_MailboxNode)
                                        mailboxNode.counterHelper.ChildFoldersCounter++;

                            if (mailboxNode.counterHelper.ChildFoldersCounter <= 0)
                                mailboxNode.OnCountUpdated();
                        }
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
