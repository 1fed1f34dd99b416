/*
 * A registry security node whose entries are its child nodes: the ACEs property exposes the node's
 * own Nodes collection. It turns off both checks and indexing.
 */
using System.Collections.Generic;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;

namespace P2CModel.Nodes.Storage.Registry
{
  [NodeType("Registry")]
  public class RegistrySecurityNode : StorageNode
  {
    List<INode>  listACEs = new List<INode>();

    public RegistrySecurityNode(INode parent, StorageWrapper storage)
      : base(parent, storage)
    {
    }

    public override bool IsUsingChecks
    {
      get { return false; }
    }

    
    /// <summary>
    /// The entries are not held in a separate list: the child collection is returned directly, so
    /// it reflects whatever children the base node has read.
    /// </summary>
    public INodeCollection ACEs { get { return this.Nodes; } }

    public override bool CanBeIndexed { get { return false; } }

    public class RegSecurityNodeGenerator : IStorageNodeGenerator
    {
      public StorageNode CreateNode(INode parent, StorageWrapper storage)
      {
        return new RegistrySecurityNode(parent, storage);
      }
    }
  }
}
