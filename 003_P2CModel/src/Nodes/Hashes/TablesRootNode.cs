using System.Collections.Generic;
using System.IO;
using dorlafen.Interfaces.CaseDB;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Hashes
{
    /// <summary>
    /// An NSRL or hash set database, kept open through the case database provider.
    /// </summary>
    public class TablesRootNode : DatabaseRootNode
    {
        internal class TablesRootNodeReader : BaseContainerNodeReader
        {
            public TablesRootNodeReader(BaseContainerNode node) : base(node) { }

            /// <summary>
            /// Lists the database's groups.
            /// </summary>
            protected override void ReadNodes()
            {
                TablesRootNode database = (TablesRootNode)node;
                database.Nodes.Clear();
                foreach (string group in database.provider.GetGroups())
                    database.Nodes.Add(new TableNode(database, group));
            }
        }

        private IDataProvider provider;

        public TablesRootNode(HashesRootNode parent, AttachedHash attachedHash)
            : base(parent, attachedHash)
        {
            if (File.Exists(attachedHash.Path))
            {
                provider = P2CModel.Model.Model.MainModel.DataProviderManager.Open(attachedHash.Path);
                hashProperties = provider.GetHashProperties();
                nodesReaded = false;
            }
        }

        protected override IReader CreateReader()
        {
            return provider == null ? null : new TablesRootNodeReader(this);
        }

        public override bool IsConnected
        {
            get { return provider != null; }
        }

        public override void UpdateHashProperties()
        {
            hashProperties = provider.GetHashProperties();
        }

        public override void DisableProvider()
        {
            if (provider != null)
            {
                provider.Dispose();
                provider = null;
            }
        }

        public override int CheckMd5(string md5)
        {
            return provider.CheckMd5(md5);
        }

        public List<HashMd5Info> GetMD5Info(string md5)
        {
            return provider.GetMD5Info(md5);
        }
    }
}
