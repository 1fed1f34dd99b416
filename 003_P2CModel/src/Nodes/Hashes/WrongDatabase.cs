using dorlafen.Interfaces.CaseDB;

namespace P2CModel.Nodes.Hashes
{
    /// <summary>
    /// An attached hash database whose file is not a hash database the program can open: it stays
    /// listed, disconnected, so that it can be detached. It holds no records.
    /// </summary>
    public class WrongDatabase : DatabaseRootNode
    {
        public WrongDatabase(HashesRootNode parent, AttachedHash attachedHash)
            : base(parent, attachedHash)
        {
        }

        public override bool IsConnected
        {
            get { return false; }
        }

        /// <summary>
        /// The file gives no properties, so the node keeps none.
        /// </summary>
        public override void UpdateHashProperties()
        {
            hashProperties = null;
        }

        /// <summary>
        /// Nothing is open.
        /// </summary>
        public override void DisableProvider()
        {
        }

        public override int CheckMd5(string md5)
        {
            return 0;
        }
    }
}
