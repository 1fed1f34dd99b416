/*
 * Represents a DSCase grid: a folder whose property column names are read from its own storage
 * stream when it is constructed, and whose item count comes from a "message_count" stream. Child
 * DSCaseGridItemNode instances can narrow the column list through SkipColumns. As a counter
 * container its answers are fixed: it reports itself as read, has no sub-folder count, and
 * ReadMessageCount only notifies listeners. A parent DSCaseDeviceRootNode can therefore fold this
 * grid's count into its own totals.
 */
using System;
using System.Collections.Generic;
using P2CModel.CounterLogic;
using P2CModel.NativeWrappers;
using UtilsLib.Generic;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.DSCaseStorage
{
    [NodeType("DSCaseStorage"), NodeType("FS")]
    public class DSCaseGridRootNode : StorageFolderNode, IGridNode, ICounterContainer
    {
        public class DSCaseGridRootNodeGenerator : IStorageNodeGenerator
        {
            #region INodeGenerator Members

            public StorageNode CreateNode(INode parent, P2CModel.NativeWrappers.StorageWrapper storage)
            {
                return new DSCaseGridRootNode(parent, storage);
            }

            #endregion
        }
        private string iconName=null;
        private List<String> propertiesColumnsNames = new List<string>();

        /// <summary>
        /// The column list is built from the whole storage stream buffer. Every parameter whose
        /// name ends in "_column_property" contributes its string value, in stream order. A missing
        /// buffer or any other failure is reported through OnProcessException, and the node is
        /// still built with whatever columns were collected. Only thread aborts and
        /// GeneralNetworkNativeException propagate to the caller.
        /// </summary>
        public DSCaseGridRootNode(INode parent, StorageWrapper storage)
            :base(parent, storage)

        {
            try
            {
                propertiesColumnsNames.Clear();
                byte[] blob = storage.GetStreamBuffer();
                if (blob == null)
                    throw new Exception("Storage not support GetStreamBuffer");
                // The parsed parameter list is disposed when the scan ends, including when an
                // exception leaves the block.
                using (UtilsLib.Generic.DisposableList<P2CModel.NativeWrappers.IStreamValue> parameters = P2CModel.Parsers.StreamParser.ParseStreamBuffer(blob))
                {
                    foreach (P2CModel.NativeWrappers.IStreamValue parameter in parameters)
                    {
                        if (parameter.Name.EndsWith("_column_property"))
                            propertiesColumnsNames.Add((string)parameter.Value);
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (GeneralNetworkNativeException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Null until an "icon_stream_type" stream is processed; unlike the device root node, there
        /// is no fallback name.
        /// </summary>
        public override string IconName
        {
            get
            {
                return iconName;
            }
        }

        protected override void ProcessStream(P2CModel.NativeWrappers.IStreamValue stream)
        {
            int icon_type;
            switch (stream.Name)
            {
                case "message_count":
                    // The stream value is unboxed directly, so it must already be an int or the
                    // cast throws.
                    itemsCount = (int)stream.Value;
                    break;
                case "icon_stream_type":
                    icon_type = Convert.ToInt32((string)stream.Value);
                    iconName = "DSCase."+Names.GetIconName(icon_type);
                    break;
                default:
                    base.ProcessStream(stream);
                    break;
            }
        }


        #region IGridNode Members


        public ISortingValueCreator SortingValueCreator
        {
            get
            {
                return null;
            }
        }

        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                return propertiesColumnsNames;
            }
        }

        /// <summary>
        /// Removes every column whose name equals one of the ;-separated entries. For example,
        /// "Size;Date" applied to the columns Name, Size, Date, Size leaves only Name. An empty
        /// entry, such as one produced by a trailing ';', removes only columns with empty names.
        /// </summary>
        public void SkipColumns(string columnStr)
        {
            string[] skipColumns = columnStr.Split(new char[]{';'});
            propertiesColumnsNames.RemoveAll(new ColumnsPredicate(skipColumns).Match);
        }

        public class ColumnsPredicate
        {
            string[] skipColumns;

            public ColumnsPredicate(string[] skipColumns)
            {
                this.skipColumns = skipColumns;
            }

            public Predicate<string> Match
            {
                get { return new Predicate<string>(IsMatch); }
            }
            /// <summary>
            /// string.Compare without options is case-sensitive, so "size" does not remove "Size".
            /// </summary>
            private bool IsMatch(string s)
            {
                foreach (string skipCol in skipColumns)
                {
                    if (string.Compare(skipCol, s) == 0)
                        return true;
                }
                return false;
            }
        }

        #endregion

        #region ICounterContainer Members

        /// <summary>
        /// Null until a "message_count" stream arrives; until then MessageCount reports 0.
        /// </summary>
        private int? itemsCount;
        private ICounterContainerDelegate countUpdated;
        /// <summary>
        /// Lock-free subscription: CompareExchange installs the combined list only over the value
        /// it was built from, and the loop retries otherwise.
        /// </summary>
        public event ICounterContainerDelegate CountUpdated
        {
            add
            {
                ICounterContainerDelegate start;
                ICounterContainerDelegate cur = countUpdated;
                do
                {
                    start = cur;
                    ICounterContainerDelegate snapshot =
                        (ICounterContainerDelegate)Delegate.Combine(start, value);
                    cur = System.Threading.Interlocked.CompareExchange(ref this.countUpdated, snapshot, start);
                } while (cur != start);
            }
            remove
            {
                ICounterContainerDelegate start;
                ICounterContainerDelegate cur = countUpdated;
                do
                {
                    start = cur;
                    ICounterContainerDelegate snapshot =
                        (ICounterContainerDelegate)Delegate.Remove(start, value);
                    cur = System.Threading.Interlocked.CompareExchange(ref this.countUpdated, snapshot, start);
                } while (cur != start);
            }
        }

        /// <summary>
        /// Each subscriber is started asynchronously with BeginInvoke on a snapshot of the list;
        /// the caller does not wait.
        /// </summary>
        public void OnCountUpdated()
        {
            if (this.countUpdated != null)
            {
                Delegate[] InvocationList = this.countUpdated.GetInvocationList();
				foreach (Delegate dl in InvocationList)
				{
					ICounterContainerDelegate d = (ICounterContainerDelegate)dl;
					d.BeginInvoke(this, null, null);
				}
            }
        }
        #endregion

        #region ICounterContainer Members

        public int MessageCount
        {
            get
            {
                if (itemsCount.HasValue)
                    return itemsCount.Value;
                else return 0;
            }
        }

        public bool MessagesReaded
        {
            get
            {
                return true;
            }
        }

        public bool HideEmptyFolders
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Nothing is recomputed here, because the count is fixed by the stream; this only raises
        /// CountUpdated.
        /// </summary>
        public void ReadMessageCount()
        {
            OnCountUpdated();
        }

        public int SubFoldersMessageCount
        {
            get
            {
                return 0;
            }
        }

        public bool SubFoldersReaded
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Always false, and ReadFolders and BeginReadFolders below do nothing.
        /// </summary>
        public bool FoldersReaded
        {
            get
            {
                return false;
            }
        }

        public void ReadFolders()
        {
        }

        public void BeginReadFolders()
        {
        }

        public string ProcessedString
        {
            get
            {
                return Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.FilesProcessed");
            }
        }

        /// <summary>
        /// Copying counters into this node has no effect.
        /// </summary>
        public void CopyCounter(ICounterContainer counterContainer)
        {
        }

        #endregion
    }
}
