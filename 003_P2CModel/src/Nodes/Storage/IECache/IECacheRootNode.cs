/*
 * Turns one piece of storage into a grid node for Internet Explorer cache records, with a column
 * set that depends on which generator built it. Each of the three nested generators fills a static
 * list of resource keys once in its static constructor and passes that list to the constructor for
 * every node it creates. The constructor translates each key through the shared resource manager
 * into a display header and keeps the results in a list owned by that node. The node also creates
 * its detect manager lazily and turns off indexing and custom sort values.
 */
using System;
using System.Collections.Generic;

using dorlafen.Interfaces;

using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.IECache
{
  [NodeType("IECache")]
  public class IECacheRootNode : StorageNode, IGridNode, IDetectManagerProvider
  {
    private IEDetectManager detectManager = null;
    /// <summary>
    /// Per-node translated headers, in the same order as the generator's keys, so grid columns
    /// appear in that order.
    /// </summary>
    private List<string> propertiesColumnsNames = new List<string>();

    public IECacheRootNode(INode parent, StorageWrapper storage, List<string> _propertiesColumnsNames)
      : base(parent, storage)
    {
      // The headers are copied rather than the passed list being kept, so a node never shares or
      // changes the generator's static key list.
      foreach (string columnName in _propertiesColumnsNames)
        propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader(columnName));
    }

    public IDetectManager DetectManager
    {
      get
      {
        // The manager is created on first access and the same instance is returned after that.
        if (detectManager == null)
          detectManager = new IEDetectManager(this);
        return detectManager;
      }
    }
    public override string IconName { get { return "internet_explorer"; } }

    #region IEHistoryNodeGenerator
    /// <summary>
    /// Builds nodes with seven columns: the common Type, URL, User, HitCount, Modified and Access
    /// fields plus Title.
    /// </summary>
    public class IEHistoryNodeGenerator : IStorageNodeGenerator
    {
      public StorageNode CreateNode(INode parent, StorageWrapper storage)
      {
        return new IECacheRootNode(parent, storage, propertiesColumnsNames);
      }

      /// <summary>
      /// Filled once per type by the static constructor below, before CreateNode can run, and then
      /// shared by every node this generator creates.
      /// </summary>
      static List<string> propertiesColumnsNames;
      static IEHistoryNodeGenerator()
      {
        propertiesColumnsNames = new List<string>();
        propertiesColumnsNames.Add("Properties.IECacheRecord.Type");
        propertiesColumnsNames.Add("Properties.IECacheRecord.URL");
        propertiesColumnsNames.Add("Properties.IECacheRecord.User");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Title");
        propertiesColumnsNames.Add("Properties.IECacheRecord.HitCount");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Modified");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Access");
      }
    }
    #endregion

    #region IECookiesNodeGenerator
    /// <summary>
    /// Builds nodes with seven columns, listing Filename where the history generator lists Title.
    /// </summary>
    public class IECookiesNodeGenerator : IStorageNodeGenerator
    {
      public StorageNode CreateNode(INode parent, StorageWrapper storage)
      {
        return new IECacheRootNode(parent, storage, propertiesColumnsNames);
      }

      static List<string> propertiesColumnsNames;
      static IECookiesNodeGenerator()
      {
        propertiesColumnsNames = new List<string>();
        propertiesColumnsNames.Add("Properties.IECacheRecord.Type");
        propertiesColumnsNames.Add("Properties.IECacheRecord.URL");
        propertiesColumnsNames.Add("Properties.IECacheRecord.User");
        propertiesColumnsNames.Add("Properties.IECacheRecord.HitCount");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Filename");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Modified");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Access");
      }
    }
    #endregion

    #region IECacheNodeGenerator
    /// <summary>
    /// Builds nodes with the widest set, nine columns, adding Header, Dir and Size and leaving out
    /// User.
    /// </summary>
    public class IECacheNodeGenerator : IStorageNodeGenerator
    {
      public StorageNode CreateNode(INode parent, StorageWrapper storage)
      {
        return new IECacheRootNode(parent, storage, propertiesColumnsNames);
      }

      static List<string> propertiesColumnsNames;
      static IECacheNodeGenerator()
      {
        propertiesColumnsNames = new List<string>();
        propertiesColumnsNames.Add("Properties.IECacheRecord.Type");
        propertiesColumnsNames.Add("Properties.IECacheRecord.URL");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Header");
        propertiesColumnsNames.Add("Properties.IECacheRecord.HitCount");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Filename");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Dir");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Size");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Modified");
        propertiesColumnsNames.Add("Properties.IECacheRecord.Access");
      }

    }
    #endregion


    protected override bool MinimizeNativeMemory { get { return false; } }

    /// <summary>
    /// Returning null supplies no custom sort value creator for the grid.
    /// </summary>
    public ISortingValueCreator SortingValueCreator { get { return null; } }

    public IEnumerable<string> PropertiesColumnsNames
    {
      get { return propertiesColumnsNames; }
    }

    public override bool CanBeIndexed
    {
      get
      {
        return false;
      }
    }

  }

}
