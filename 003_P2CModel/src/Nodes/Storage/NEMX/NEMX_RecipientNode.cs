/*
 * Represents one recipient in an NEMX message. While streams are processed, the "e-mail_address"
 * and "name" values are captured into fields and exposed read-only through the IRecipient
 * properties. All other streams are passed to the base StorageNode handling. A nested generator
 * creates the node from a parent and a StorageWrapper.
 */
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

using dorlafen.Interfaces.Email;

namespace P2CModel.Nodes.Storage.NEMX
{
    [NodeType("NEMX")]
    public class NEMX_RecipientNode : StorageNode, IRecipient
    {
        public class NEMX_RecipientNodeGenerator : IStorageNodeGenerator
        {
            #region Implementation of IStorageNodeGenerator

            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new NEMX_RecipientNode(parent, storage);
            }

            #endregion
        }

        /// <summary>
        /// Both fields remain null until their matching stream is processed.
        /// </summary>
        private string emailAddress;
        private string emailName;

        public NEMX_RecipientNode(INode parent, StorageWrapper storage) 
            : base(parent, storage)
        {}

        #region Overrides

        protected override void ProcessStream(IStreamValue stream)
        {
            switch (stream.Name)
            {
                // Matched streams return early, so the base never receives them. Their values must
                // be strings or null, or the cast throws.
                case "e-mail_address":
                    emailAddress = (string)stream.Value;
                    return;
                case "name":
                    emailName = (string)stream.Value;
                    return;
            }
            base.ProcessStream(stream);
        }

        #endregion

        #region IRecipient Members
        public string EmailAddress
        {
            get { return emailAddress; }
        }

        public string EmailName
        {
            get { return emailName; }
        }
        #endregion
    }
}
