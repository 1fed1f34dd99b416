/*
 * Storage tree nodes for SQLite data: a table node that also acts as a counter container, and a
 * table-base node that differs from its base class only in its icon. Each node class has a nested
 * generator that builds it from a parent node and a storage wrapper. The table node caches the
 * count carried by a "message_count" stream and raises CountUpdated so listeners can read it
 * through MessageCount.
 */
using System;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using P2CModel.Model;
using P2CModel.Tasks;
using P2CModel.CounterLogic;
using dorlafen.Interfaces;
using P2CModel.Nodes;

namespace P2CModel.Nodes.Storage.SQLite
{
  [NodeType("SQLiteStorage")]
  public class SQLite_TableNode : StorageFolderNode, ICounterContainer
  {
    public class SQLite_TableNodeGenerator : IStorageNodeGenerator
    {
      public StorageNode CreateNode(INode parent, StorageWrapper storage)
      {
        return new SQLite_TableNode(parent, storage);
      }
    }

    private int itemsCount = 0;

    public SQLite_TableNode(INode parent, StorageWrapper storage)
        : base(parent, storage)
    {
    }

    protected override void ProcessStream(IStreamValue stream)
    {
      // Only the stream named "message_count" updates the cached count, and every stream,
      // including that one, still goes on to the base class's processing.
      if (stream.Name == "message_count")
      {
        itemsCount = (int)stream.Value;
      }
      base.ProcessStream(stream);
    }

    public override string IconName
    {
      get
      {
        return "sqlite_table";
      }
    }

    public event ICounterContainerDelegate CountUpdated;

    /// <summary>
    /// Each subscriber is started separately through BeginInvoke with no completion callback, so
    /// the caller does not wait for any handler to finish.
    /// </summary>
    public void OnCountUpdated()
    {
      if (CountUpdated != null)
      {
        foreach (Delegate del in CountUpdated.GetInvocationList())
        {
          ICounterContainerDelegate es = (ICounterContainerDelegate)del;
          es.BeginInvoke(this, null, null);
        }
      }
    }

    public int MessageCount
    {
      get
      {
        return itemsCount;
      }
    }

    public bool MessagesReaded
    {
      get
      {
        return true;
      }
    }

    public bool HideEmptyFolders
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Nothing new is read here: it only raises CountUpdated with whatever count the last
    /// "message_count" stream left, which is 0 before any such stream arrives.
    /// </summary>
    public void ReadMessageCount()
    {
      OnCountUpdated();
    }

    public int SubFoldersMessageCount
    {
      get
      {
        return 0;
      }
    }

    public bool SubFoldersReaded
    {
      get
      {
        return true;
      }
    }

    public bool FoldersReaded
    {
      get
      {
        return false;
      }
    }

    public void ReadFolders()
    {
    }

    public void BeginReadFolders()
    {
    }

    public string ProcessedString
    {
      get
      {
        return P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("ComputingTask.FilesProcessed");
      }
    }

    public void CopyCounter(ICounterContainer counterContainer)
    {
    }
  }

  [NodeType("SQLiteStorage")]
  public class SQLite_TableBaseNode : StorageFolderNode
  {
    public class SQLite_TableBaseNodeGenerator : IStorageNodeGenerator
    {
      public StorageNode CreateNode(INode parent, StorageWrapper storage)
      {
        return new SQLite_TableBaseNode(parent, storage);
      }
    }

    public SQLite_TableBaseNode(INode parent, StorageWrapper storage)
        : base(parent, storage)
    {
    }

    public override string IconName
    {
      get
      {
        return "sqlite_table_base";
      }
    }
  }

}
