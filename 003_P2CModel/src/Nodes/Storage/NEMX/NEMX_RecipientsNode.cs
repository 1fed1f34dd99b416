/*
 * Exposes the To, Cc and Bcc recipient groups of a storage node as collections. The constructor
 * calls Read at once, and CreateReader supplies the reader whose ReadNodes scans the child nodes
 * by storage type, reads each recipient group child and keeps that child's own node collection.
 * The three public properties return null while no reader exists, and otherwise pass through what
 * the reader stored, which stays null for any group not found among the children. The nested
 * generator is how the storage layer creates this node type.
 */
using System.Collections;

using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Model;

using dorlafen.Interfaces.Email;

namespace P2CModel.Nodes.Storage.NEMX
{
    [NodeType("NEMX")]
    public class NEMX_RecipientsNode : StorageNode, IRecipients
    {
        #region Constructors

        public NEMX_RecipientsNode(INode parent, StorageWrapper storage)
            : base(parent, storage)
        {
            // Read is called from the constructor so the recipient groups are requested as soon as
            // the node exists rather than on first property access.
            this.Read();
        }

        #endregion // Constructors

        #region Class NEMX_RecipientsNodeGenerator

        public class NEMX_RecipientsNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                // Each call builds a fresh node, and its constructor immediately triggers Read.
                return new NEMX_RecipientsNode(parent, storage);
            }
        }

        #endregion Class NEMX_RecipientsNodeGenerator

        #region Overriden methods

        protected override IReader CreateReader()
        {
            return new NEMX_RecipientsNodeReader(this);
        }

        #endregion // Overriden methods

        #region IRecipients implementation

        public ICollection To
        {
            get
            {
                // Without this check, reading To before a reader exists would throw a
                // NullReferenceException; callers get null instead and must handle it.
                if (reader == null)
                    return null;
                // The cast relies on reader having come from CreateReader above; a reader of any
                // other type would throw InvalidCastException.
                return ((NEMX_RecipientsNodeReader)reader).To;
            }
        }
        public ICollection Cc
        {
            get
            {
				if (reader == null)
					return null;
                return ((NEMX_RecipientsNodeReader)reader).Cc;
            }
        }
        public ICollection Bcc
        {
            get
            {
				if (reader == null)
					return null;
                return ((NEMX_RecipientsNodeReader)reader).Bcc;
            }
        }
        #endregion //IRecipients implementation


        #region Class NEMX_RecipientsNodeReader

        /// <summary>
        /// Collects the three recipient group collections when the node is read; each field stays
        /// null until its group child is found.
        /// </summary>
        internal class NEMX_RecipientsNodeReader : StorageNodeReader
        {
            INodeCollection toNodes;
            INodeCollection ccNodes;
            INodeCollection bccNodes;

            public NEMX_RecipientsNodeReader(StorageNode storageNode)
                : base(storageNode)
            {
            }

            protected override void ReadNodes()
            {
                base.ReadNodes();
                // Only a node whose own storage type is exactly "NEMX/Recipients" is scanned; for
                // any other type all three collections stay null.
                if (this.storageNode.StorageType == "NEMX/Recipients")
                {
                    // The lock is taken on node.Nodes while it is enumerated, so other code
                    // locking the same collection cannot change it mid-loop.
                    lock (node.Nodes)
                    {
                        foreach (StorageNode nd in node.Nodes)
                        {
                            // Each group child is read before its Nodes are taken so that the
                            // stored collection holds that group's entries; if two children share
                            // a type, the later one overwrites the earlier.
                            if (nd.StorageType == "NEMX/Recipients/To")
                            {
                                nd.Read();
                                toNodes = nd.Nodes;
                            }
                            else if (nd.StorageType == "NEMX/Recipients/Cc")
                            {
                                nd.Read();
                                ccNodes = nd.Nodes;
                            }
                            else if (nd.StorageType == "NEMX/Recipients/Bcc")
                            {
                                nd.Read();
                                bccNodes = nd.Nodes;
                            }
                        }
                    }

                }

            }

            public ICollection To
            {
                get { return toNodes; }
            }
            public ICollection Cc
            {
                get { return ccNodes; }
            }
            public ICollection Bcc
            {
                get { return bccNodes; }
            }
        }
        #endregion Class NEMX_RecipientsNodeReader


    }

}
