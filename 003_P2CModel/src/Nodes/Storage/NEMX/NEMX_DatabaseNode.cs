/*
 * Represents a mail database root in the storage tree and keeps its message counters in a
 * CounterContentHelper. Incoming streams set the message and skipped counts, and the reader
 * records how many child folders were read. EndInit restores counts from the mount point's context
 * data. ReadMessageCount sums the mailbox children, saves the totals back into that context data
 * and raises CountUpdated. The icon is chosen from the plugin id that produced the storage.
 */
using System;
using dorlafen.Interfaces;
using P2CModel.NativeWrappers;
using UtilsLib;
using P2CModel.NodesLogic;
using P2CModel.Model;
using P2CModel.CounterLogic;
using P2CModel.PluginContexts;

namespace P2CModel.Nodes.Storage.NEMX
{
    [NodeType("NEMX")]
    public class NEMX_DatabaseNode : StorageNode, ICounterManager, ICounterContainer
    {
        /// <summary>
        /// Both skipped counts are set only in ProcessStream and stay zero when those streams are
        /// absent.
        /// </summary>
        private int totalSkippedCount;
        private int skippedCount;

        /// <summary>
        /// Shared counter state. The constructor registers this node as its counter manager, and
        /// the nested reader writes to it directly.
        /// </summary>
        CounterContentHelper counterHelper = new CounterContentHelper();

        public NEMX_DatabaseNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
            counterHelper.InitCounterManager(this);
        }

        protected override IReader CreateReader()
        {
            return new NEMX_DatabaseNodeReader(this);
        }


        #region NodeReader
        internal class NEMX_DatabaseNodeReader : StorageNodeReader
        {
            public NEMX_DatabaseNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }

            /// <summary>
            /// This override does nothing, so the base step that adds missing nodes during index
            /// merging does not run for database nodes.
            /// </summary>
            protected override void MergeIndexingAddMissingNodes()
            {
                // this nodes should be indexed
            }

            /// <summary>
            /// Records the number of children read as the child folder count before the base marks
            /// the node read. The lock keeps Count consistent with other code that locks Nodes.
            /// </summary>
            protected override void SetNodeIsReaded()
            {
                lock (node.Nodes)
                {
                    ((NEMX_DatabaseNode) node).counterHelper.ChildFoldersCounter = node.Nodes.Count;
                }

                base.SetNodeIsReaded();
            }
        
        }

        #endregion

        /// <summary>
        /// Counters are restored only when a mount point exists and JustGetContextData returns data
        /// for this URL; a null result skips counting. base.EndInit sits inside the mount-point
        /// check, so without a mount point the base initialisation is not called.
        /// </summary>
        internal override void EndInit()
        {
            if (MountPointNode != null)
            {
                ContextData contextData = MountPointNode.EvidenceContextData.JustGetContextData(URL);
                if (contextData != null)
                {
                    counterHelper.CountingMessages(contextData);
                }
                base.EndInit();
            }
        }

        /// <summary>
        /// The three counter streams are consumed here and not passed on; every other stream goes
        /// to the base handler. Their values are cast to int.
        /// </summary>
        protected override void ProcessStream(IStreamValue stream)
        {
            if (stream.Name == Names.messages_count_name)
            {
                counterHelper.MessageCount = (int)stream.Value;
            }
            else if (Names.skip_items_count == stream.Name)
            {
                skippedCount = (int) stream.Value;
            }
            else if (Names.skip_items_count_total == stream.Name)
            {
                totalSkippedCount = (int) stream.Value;
            }
            else base.ProcessStream(stream);
        }

		/// <summary>
		/// Unless totals have been saved, this resets the child folder count to -1 and the
		/// sub-folder message total to 0 before the base clear. Saved totals survive a clear.
		/// </summary>
		public override void Clear()
		{
            if (!counterHelper.SavedTotalCount)
            {
                counterHelper.ChildFoldersCounter = -1;
                counterHelper.SubFoldersMessageCount = 0;
            }
			base.Clear();
		}

        public override string IconName
        {
            get
            {
                // Unknown plugin ids fall back to plugin. An emx storage whose name starts with
                // Google Takeout Storage gets gmail instead of emx.
                switch (PluginId)
                {
                    case "aol_import":
                        return "AOL";
                    case "edb_import":
                    case "edb_5.5_import":
                    case "edb_2013_import":
                        return "Exchange";
                    case "gw_import":
                        return "Group_Wise";
                    case "nsf_import":
                        return "Lotus_Notes";
                    case "pst_import":
                        return "outlookmsg";
                    case "bat_plugin":
                        return "thebat";
                    case "thunderbird_plugin":
                        return "Thunderbird";
                    case "dbx_import":
                        return "email";
                    case "eudora_plugin":
                        return "eudora";
                    case "eml_plugin":
                        return "mail";
                    case "emx_plugin":
                        if (Name.StartsWith("Google Takeout Storage"))
                            return "gmail";
                        return "emx";
                    case "windows_mail_plugin":
                        return "winmail";
                    default:
                        return "plugin";
                }      
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            StopForceCompute();
        }

        #region ICounterManager

        event ICounterContainerDelegate countUpdated;

        public event ICounterContainerDelegate CountUpdated
        {
            // Adds and removes lock on the instance, so concurrent subscriptions do not overwrite
            // each other.
            add { lock (this) countUpdated += value; }

            remove { lock (this) countUpdated -= value; }

        }

        /// <summary>
        /// Raises CountUpdated with this node as the container. Nothing happens when no handler is
        /// attached.
        /// </summary>
        public void OnCountUpdated()
        {
            if (countUpdated != null)
                countUpdated(this);
        }

        public int MessageCount
        {
            get { return counterHelper.MessageCount; }
        }

        /// <summary>
        /// Resets this node's own message count to 0 only if messages were never read. It then sums
        /// message count plus sub-folder count for every mailbox child under the nodes lock; for
        /// example, mailboxes with 10+5 and 3+0 give 18. Finally it saves the totals and notifies
        /// listeners.
        /// </summary>
        public void ReadMessageCount()
        {
            if (!MessagesReaded)
                counterHelper.MessageCount = 0;
            
            lock (nodes)
            {
                counterHelper.SubFoldersMessageCount = 0;
                foreach (INode node in nodes)
                {
                    NEMX_MailboxNode mailbox = node as NEMX_MailboxNode;
                    if (mailbox != null)
                        counterHelper.SubFoldersMessageCount += mailbox.MessageCount + mailbox.SubFoldersMessageCount;
                }
            }

            SaveTotalCounts();

            OnCountUpdated();
        }

        public bool MessagesReaded
        {
            get { return counterHelper.MessagesReaded; }
        }

        public int SubFoldersMessageCount
        {
            get { return counterHelper.SubFoldersMessageCount; }
        }

        public bool SubFoldersReaded
        {
            get { return counterHelper.SubFoldersReaded; }
        }

        public bool FoldersReaded
        {
            get { return NodesReaded; }
        }

        public void ReadFolders()
        {
            Read();
        }

        public void BeginReadFolders()
        {
            StartRead();
        }


        /// <summary>
        /// Marks the totals as saved, so later Clear calls keep them, and replaces the counter
        /// parameters in the context data for this URL. The message count is stored as -1 when
        /// messages have not been read.
        /// </summary>
        private void SaveTotalCounts()
        {
            counterHelper.SavedTotalCount = true;
            int messageCount = -1;
            if (MessagesReaded)
                messageCount = MessageCount;
            MountPointNode.EvidenceContextData.GetContextData(URL).ReplaceParameter(new CounterParams(messageCount, counterHelper.SubFoldersMessageCount));
        }


        public string ProcessedString
        {
            get { return Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.MessagesProcessed"); }
        }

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

        public int SkippedCount
        {
            get { return skippedCount; }
        }

        public int TotalSkippedCount
        {
            get { return totalSkippedCount; }
        }

        #endregion


        #region NodeGenerator

        public class NEMX_DatabaseNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NEMX_DatabaseNode(parent, storage);
            }
        }
        #endregion
    }
}
