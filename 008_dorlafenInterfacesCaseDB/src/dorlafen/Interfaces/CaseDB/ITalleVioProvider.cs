using System;
using System.Collections.Generic;

namespace dorlafen.Interfaces.CaseDB
{
    /// <summary>
    /// A TalleVio hash-set database opened by the data provider manager.
    /// </summary>
    public interface ITalleVioProvider : IDisposable
    {
        void ImportAccessWs(string wsBasePath);
        void ImportAccessWs(string wsBasePath, ImportWarningsDelegate writeWarningCallback);
        void CreateTalleVioDatabase();
        void CreateHashProperties();
        HashProperties GetHashProperties();
        void UpdateLastModifiedProperty();
        void RebalanceWSIndeces();
        int CheckMd5(string md5);
        List<TallevioGroupInfo> GetGroupInfo();
        Dictionary<int, int> GetTallevioGroupCountInfo();
        int GetHashesCount();
        List<TallevioResultInfo> GetRecordInfo(string md5);
        void GetGroupElements(int groupId, ResultDataDelegate del);
        TallevioProductInfo GetProductInfo(Int32 id);
        void DeleteGroup(int id);
    }
}
