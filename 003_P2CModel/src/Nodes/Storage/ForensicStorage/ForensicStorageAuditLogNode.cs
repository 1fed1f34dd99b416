/*
 * Presents a forensic storage as a node in the audit log category. It creates an audit log for the
 * storage at construction and exposes it through an AuditLogProvider. The node opts out of
 * indexing and full text search, and its Dispose releases the audit log before the base cleanup.
 */
using P2CModel.NativeWrappers;
using P2CModel.LogLogic;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.ForensicStorage
{
    [NodeType("FbForensicStorage")]
    public class ForensicStorageAuditLogNode : StorageNode, IFsLogProviderNode
    {
        /* Classes */

        public class ForensicStorageAuditLogNodeGenerator : IStorageNodeGenerator
        {
            /// <summary>
            /// Factory for storage nodes; each call builds a new node and therefore a new audit
            /// log.
            /// </summary>
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new ForensicStorageAuditLogNode(parent, storage);
            }
        }

        /// <summary>
        /// Callers reach the audit log only through this provider, which wraps the log created in
        /// the constructor.
        /// </summary>
        public IFsLogProvider FsLogProvider
        {
            get { return provider; }
        }

        /* Members */
        IAuditLog auditLog;
        AuditLogProvider provider;

        /* Methods */
        public ForensicStorageAuditLogNode(INode parent, StorageWrapper storage) :
            base(parent, storage)
        {
            /* create provider */
            auditLog = Connection.AgentInfoProcessor.CreateAuditLog(storage);
            provider = new AuditLogProvider(auditLog);
            
        }

        /* Properties */
        public override string IconName
        {
            get { return "forensic_container"; }
        }

        public override bool CanBeIndexed => false;

        public override bool CanBeFullTextSearch => false;

        public override bool HasSkipFlag => false;

        public override NodeCategory Category => NodeCategory.AuditLog;
        /// <summary>
        /// Always true here, because HasSkipFlag is fixed to false.
        /// </summary>
        public override bool AcceptBuildNode => !HasSkipFlag;
        /* Methods */
        public override void Dispose()
        {
            // Releases the audit log created in the constructor before the base node's own
            // cleanup.
            if (auditLog != null)
                auditLog.Dispose();

            base.Dispose();
        }
    }
}
