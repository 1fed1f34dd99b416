using dorlafen.Interfaces.CaseDB;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Hashes
{
    /// <summary>
    /// A hash database attached to the case. It is connected while its file is open; it is valid
    /// while the file is the one that was attached (same Guid), and changed when the file was
    /// written since the index was last linked with it.
    /// </summary>
    public abstract class DatabaseRootNode : BaseContainerNode
    {
        private readonly AttachedHash attachedHash;
        protected HashProperties hashProperties;

        protected DatabaseRootNode(HashesRootNode parent, AttachedHash attachedHash)
            : base(parent)
        {
            this.attachedHash = attachedHash;
            nodesReaded = true;
        }

        public AttachedHash AttachedHash
        {
            get { return attachedHash; }
        }

        public HashProperties HashProperties
        {
            get { return hashProperties; }
        }

        public abstract bool IsConnected { get; }

        public bool IsValid
        {
            get { return hashProperties != null && hashProperties.Guid == attachedHash.Guid; }
        }

        public bool Changed
        {
            get { return hashProperties != null && hashProperties.LastModified != attachedHash.LastModified; }
        }

        /// <summary>
        /// Reads the Guid and last modification of the database file again.
        /// </summary>
        public abstract void UpdateHashProperties();

        /// <summary>
        /// Closes the database; the node stays in the list, disconnected.
        /// </summary>
        public abstract void DisableProvider();

        /// <summary>
        /// How many records of the database have this MD5.
        /// </summary>
        public abstract int CheckMd5(string md5);

        public override NodeCategory Category
        {
            get { return NodeCategory.Hashes; }
        }

        public override string IconName
        {
            get { return "storages"; }
        }

        public override string Name
        {
            get { return System.IO.Path.GetFileName(attachedHash.Path); }
        }

        protected override PropertyBag PropertyBag
        {
            get { return null; }
        }

        protected override IReader CreateReader()
        {
            return null;
        }

        public override void Dispose()
        {
            DisableProvider();
            base.Dispose();
        }
    }
}
