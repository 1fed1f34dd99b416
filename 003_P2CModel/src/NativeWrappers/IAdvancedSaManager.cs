/*
 * Declares a disposable analyzer over system storages: run the analysis with an observer and a
 * list of data types to skip, then read the found data in full or by detector category.
 */
using System;
using System.Collections.Generic;

namespace P2CModel.NativeWrappers
{
    public interface IAdvancedSaManager : IDisposable
    {
        bool HasSystemPartitions { get; }
        bool Analyzed { get; set; }
        List<KeyValuePair<string, StorageWrapper>> PullRootSystemStorages();
        void RunAnalysis(EnumObserver enumObserver, List<DataType> skipList);
        List<DetectorsDataFound> SaFoundDataList { get; set; }
        List<DetectorsDataFound> GetCategorizedFoundData(DetectorCategory category);
        StorageWrapper PullSaStorage(string saPath);
    }
}
