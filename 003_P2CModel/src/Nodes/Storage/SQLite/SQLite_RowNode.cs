/*
 * Represents one row of SQLite storage as a leaf storage-folder node, since IsContainer is false.
 * At construction it records whether its storage type marks it as a row with attachments, and
 * HasAttachments returns that flag. The nested generator creates the node from a parent and a
 * storage wrapper. Subscribers to the AttachedRowSelected event are kept in a delegate field that
 * is changed without locks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using dorlafen.Interfaces;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.SQLite
{
    [NodeType("SQLiteStorage")]
    public class SQLite_RowNode : StorageFolderNode, IHasAttachments
    {
        /// <summary>
        /// Backing field of AttachedRowSelected; add and remove change it only through the
        /// compare-and-swap loops below.
        /// </summary>
        private INodeDelegate attachedRowSelected;
        /// <summary>
        /// Defaults to false and is set only once, in the constructor.
        /// </summary>
        private bool hasAttachments;
        /// <summary>
        /// Subscribers are merged in a compare-and-swap loop instead of under a lock. If another
        /// thread changes attachedRowSelected between the read and the swap, the loop retries with the new list, so
        /// a concurrent add or remove is not lost.
        /// </summary>
        public event INodeDelegate AttachedRowSelected
        {
            add
            {
                INodeDelegate temp;
                INodeDelegate oldValue;
                do
                {
                    oldValue = attachedRowSelected;
                    temp = (INodeDelegate)Delegate.Combine(oldValue, value);

                } while (Interlocked.CompareExchange(ref attachedRowSelected, temp, oldValue) != oldValue);
            }
            // Delegate.Remove leaves the list as it is when the handler is absent, and it yields
            // null once the last handler is removed.
            remove
            {
                INodeDelegate temp;
                INodeDelegate oldValue;
                do
                {
                    oldValue = attachedRowSelected;
                    temp = (INodeDelegate)Delegate.Remove(oldValue, value);

                } while (Interlocked.CompareExchange(ref attachedRowSelected, temp, oldValue) != oldValue);
            }
        }
        public class SQLite_RowNodeGenerator : IStorageNodeGenerator
        {
            #region IStorageNodeGenerator Members
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new SQLite_RowNode(parent, storage);
            }
            #endregion
        }
        public SQLite_RowNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
            // StorageType is read after the base constructor has run. The match is exact and
            // case-sensitive, so any other value, such as "sqlite/table_row", leaves the flag
            // false.
            if (StorageType == "sqlite/table_row/with_att")
            {
                hasAttachments = true;
            }
        }
        #region IHasAttachmentsNode Members

        public bool HasAttachments
        {
            get { return hasAttachments; }
        }

        #endregion

        #region traces


        #region INode Members

        public override string IconName
        {
            get { return "empty_icon"; }
        }
        /// <summary>
        /// A row node is reported as holding no children.
        /// </summary>
        public override bool IsContainer
        {
            get { return false; }
        }

        #endregion

        #region StorageFolderNode Members
        /// <summary>
        /// Row nodes always report that they can be cleaned.
        /// </summary>
        protected override bool CanBeCleaned
        {
            get
            {
                return true;
            }
        }

        #endregion
        #endregion
    }
}
