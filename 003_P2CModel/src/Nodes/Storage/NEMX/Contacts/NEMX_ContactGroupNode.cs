/*
 * Represents an NEMX contact group as a leaf storage node. It takes its property labels from the
 * contact book record resources and shows a conference icon. A nested generator creates it for a
 * given parent and storage wrapper.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib;

namespace P2CModel.Nodes.Storage.NEMX.Contacts
{
    [NodeType("SkipItem")]
    [NodeType("NEMX")]
    public class NEMX_ContactGroupNode : StorageNode
    {
        public NEMX_ContactGroupNode (INode parent, StorageWrapper storage) :
            base (parent, storage)
        {
        }

        /// <summary>
        /// Reported as a leaf, unlike the folder-based NEMX calendar node.
        /// </summary>
        public override bool IsContainer
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Reuses the contact book record prefix, so group properties get the same labels as
        /// contact entries.
        /// </summary>
        internal override string PropertyResourcePrefics
        {
            get
            {
                return "Properties.ContactBookRecord.";
            }
        }

        public override string IconName
        {
            get
            {
                return "chat_conferences";
            }
        }

        /// <summary>
        /// Each CreateNode call returns a new group node bound to the given parent and storage.
        /// </summary>
        public class NEMX_ContactGroupNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode (INode parent, StorageWrapper storage)
            {
                return new NEMX_ContactGroupNode (parent, storage);
            }
        };
    }
}
