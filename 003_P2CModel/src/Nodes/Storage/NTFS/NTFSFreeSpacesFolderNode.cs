/*
 * Presents an NTFS free-space area as a folder node whose children are read by a nested reader
 * that reports search progress. The static constructor resolves the progress label and the three
 * column headers once for the whole type. Each instance checks its storage type when it is built,
 * and that single flag decides both the icon and whether grid columns are offered.
 */
using System;
using System.Collections.Generic;

using dorlafen.Interfaces;

using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.NTFS
{
  [NodeType("FS")]
  [NodeType("NTFS")]
  [NodeType("FreeSpace")]
  public class NTFSFreeSpacesFolderNode : StorageFolderNode, IGridNode
  {
    private static string[] propertiesNames = { "file_size", "cluster", "sector" };
    /// <summary>
    /// Translated headers for file_size, cluster and sector, kept in the same order as
    /// propertiesNames.
    /// </summary>
    internal static List<string> propertiesColumnsNames = new List<string>();
    protected static string strFreeSpacesSearch = "";
    private bool detectedItems;

    static NTFSFreeSpacesFolderNode()
    {
      strFreeSpacesSearch = BaseContainerNode.resourceManager.GetHeader("Nodes.FreeSpacesSearch");      
      foreach (string propertyName in propertiesNames)
        propertiesColumnsNames.Add(BaseContainerNode.resourceManager.GetHeader("Properties.NTFS." + propertyName));
    }

    public NTFSFreeSpacesFolderNode(INode parent, StorageWrapper storage)
      : base(parent, storage)
    {
      // A storage type that ends in "Detected" marks a folder of detected items rather than plain
      // free space.
      detectedItems = storageType.EndsWith("Detected");
    }

    #region ReadChildNodes
    /// <summary>
    /// Child nodes are read through the nested reader so that its own progress text is used.
    /// </summary>
    protected override IReader CreateReader() 
    {
      return new NTFSFreeSpacesFolderNodeReader(this);
    }
    #endregion

    #region Not Allowed methods
    public override bool AllowVFM
    {
      get
      {
        return false;
      }
    }

    internal override string PropertyResourcePrefics { get { return "Properties.NTFS."; } }
    internal override string DefaultPropertyCategory
    { get { return BaseContainerNode.resourceManager.GetHeader("Properties.Category.NTFS"); } }

    public override string IconName { get { if (detectedItems) return "types"; return "filesystem_free"; } }

    #endregion

    public class NTFSFreeSpacesFolderNodeGenerator : IStorageNodeGenerator
    {
      #region IStorageNodeGenerator Members
      public StorageNode CreateNode(INode parent, StorageWrapper storage)
      {
        return new NTFSFreeSpacesFolderNode(parent, storage);
      }

      #endregion
    }

    #region IGridNode Members

    public ISortingValueCreator SortingValueCreator
    {
      get { return null; }
    }

    public IEnumerable<string> PropertiesColumnsNames
    {
      get 
      {
        // For plain free-space folders no column list is returned, so only detected-item folders
        // get the three NTFS columns.
        if (!detectedItems)
          return null;        
        return propertiesColumnsNames;
      }
    }

    #endregion

    internal class NTFSFreeSpacesFolderNodeReader : StorageFolderNode.StorageFolderNodeReader
    {
      public NTFSFreeSpacesFolderNodeReader(StorageNode storageNode)
        : base(storageNode)
      { }

      protected override string[] CreateProgress(long current, long maximum)
      {
        // A zero maximum takes this branch and prints current as it is, which avoids dividing by
        // zero.
        if (maximum == 0)
          return new string[] { StorageNode.strProcessingItems, "", string.Format("{0} %", current) };
        // The percentage is truncated: current 250 with maximum 1000 gives "25 %", and 999 of 1000
        // gives "99 %".
        return new string[] { NTFSFreeSpacesFolderNode.strFreeSpacesSearch, "", string.Format("{0} %", (int)(100.0 * current / maximum)) };
      }
    }
  }
}
