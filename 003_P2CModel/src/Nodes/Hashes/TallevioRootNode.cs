using System.Collections.Generic;
using System.IO;
using dorlafen.Interfaces.CaseDB;

namespace P2CModel.Nodes.Hashes
{
    /// <summary>
    /// A TalleVio database: its records tell products and groups for known MD5s.
    /// </summary>
    public class TallevioRootNode : DatabaseRootNode
    {
        private ITalleVioProvider provider;

        public TallevioRootNode(HashesRootNode parent, AttachedHash attachedHash)
            : base(parent, attachedHash)
        {
            if (File.Exists(attachedHash.Path))
            {
                provider = P2CModel.Model.Model.MainModel.DataProviderManager.OpenTallevioDatabase(attachedHash.Path);
                hashProperties = provider.GetHashProperties();
            }
        }

        public override bool IsConnected
        {
            get { return provider != null; }
        }

        public bool HasData
        {
            get { return provider != null && provider.GetHashesCount() > 0; }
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

        public List<TallevioResultInfo> GetResultInfo(string md5)
        {
            return provider.GetRecordInfo(md5);
        }
    }
}
