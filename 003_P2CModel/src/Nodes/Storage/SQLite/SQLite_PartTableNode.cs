/*
 * Represents a table in SQLite storage as a storage-folder node. It collects the table's column
 * names and item count from the streams passed to ProcessStream and reports them through the grid
 * and counter interfaces. The nested generator builds the node from a parent and a storage
 * wrapper. MessageCount only holds the value set by the latest "message_count" stream:
 * ReadMessageCount reads nothing again and just raises CountUpdated, whose handlers are started
 * asynchronously. Most of the folder-reading members return fixed values or do nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.CounterLogic;
using dorlafen.Interfaces;

namespace P2CModel.Nodes.Storage.SQLite
{
    [NodeType("SQLiteStorage")]
    public class SQLite_PartTableNode : StorageFolderNode, IGridNode, ICounterContainer
    {
        /// <summary>
        /// Stays 0 until a "message_count" stream arrives, and MessageCount returns it unchanged.
        /// </summary>
        private int itemsCount = 0;
        /// <summary>
        /// Holds column names in the order their streams arrive; each "column_" stream adds one
        /// entry, and repeats are kept.
        /// </summary>
        private List<string> propertiesColumnsNames = new List<string>();
        private ICounterContainerDelegate countUpdated;
        public class SQLite_PartTableNodeGenerator : IStorageNodeGenerator
        {
            #region IStorageNodeGenerator Members

            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new SQLite_PartTableNode(parent, storage);
            }

            #endregion
        }

        public SQLite_PartTableNode(INode parent, StorageWrapper storage) : base(parent, storage)
        {
        }

        #region traces


        public override string IconName
        {
            get { return "sqlite_table"; }
        }

        protected override void ProcessStream(IStreamValue stream)
        {
            if (stream.Name.StartsWith("column_"))
            {
                // The stream value must be a string, or the cast throws InvalidCastException.
                propertiesColumnsNames.Add((string)(stream.Value));
            }
            else if (stream.Name == "message_count")
            {
                // This is an unboxing cast, so the value must be a boxed int; a boxed long, for
                // example, throws InvalidCastException.
                itemsCount = (int)stream.Value;
            }
            // Base processing runs for every stream, including the two kinds handled above.
            base.ProcessStream(stream);
        }

        public ISortingValueCreator SortingValueCreator
        {
            get { return null; }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get { return propertiesColumnsNames; }
        }
        #endregion

        #region ICounterContainer Members

        public event ICounterContainerDelegate CountUpdated
        {
            // This compare-and-swap loop retries whenever countUpdated changed between the read
            // and the swap, so a subscription made at the same time on another thread is not lost.
            add
            {
                ICounterContainerDelegate temp;
                ICounterContainerDelegate oldValue;
                do
                {
                    oldValue = countUpdated;
                    temp = (ICounterContainerDelegate)Delegate.Combine(oldValue, value);

                } while (Interlocked.CompareExchange(ref countUpdated, temp, oldValue) != oldValue);
            }
            // Removing a handler that was never added leaves the list unchanged, and removing the
            // last handler sets the field to null.
            remove
            {
                ICounterContainerDelegate temp;
                ICounterContainerDelegate oldValue;
                do
                {
                    oldValue = countUpdated;
                    temp = (ICounterContainerDelegate)Delegate.Remove(oldValue, value);

                } while (Interlocked.CompareExchange(ref countUpdated, temp, oldValue) != oldValue);
            }
        } 

       public void OnCountUpdated()
        {
            if (countUpdated != null)
            {
                // Each handler is started on its own with BeginInvoke, so OnCountUpdated returns
                // without waiting for any of them.
                foreach (Delegate d in countUpdated.GetInvocationList())
                {
                    ICounterContainerDelegate eh = (ICounterContainerDelegate)d;
                    eh.BeginInvoke(this, null, null);
                }
            }
        }

        public int MessageCount
        {
            get { return itemsCount; }
        }

        public bool MessagesReaded
        {
            get { return true; }
        }
        public bool HideEmptyFolders
        {
            get { return false; }
        }
        /// <summary>
        /// Raises CountUpdated with the count already stored; no new count is read here.
        /// </summary>
        public void ReadMessageCount()
        {
            OnCountUpdated();
        }

        public int SubFoldersMessageCount
        {
            get { return 0; }
        }

        public bool SubFoldersReaded
        {
            get { return true; }
        }

        public bool FoldersReaded
        {
            get { return false; }
        }

        public void ReadFolders()
        {
        }

        public void BeginReadFolders()
        {
        }

        public string ProcessedString
        {
            // The text is looked up in the main model's resource manager under the key
            // "ComputingTask.FilesProcessed".
            get { return Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.FilesProcessed"); }
        }

        public void CopyCounter(ICounterContainer counterContainer)
        {
        }

        #endregion
    }
}
