/*
 * Storage node for an agent system: it shows the "agent" icon and takes its display name from the
 * connection handed to the base StorageNode.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;


namespace P2CModel.Nodes.Storage
{
	public class AgentSystemNode : StorageNode
	{
		public AgentSystemNode(INode parent, StorageWrapper storage, Connection connection):base(parent,storage,connection)
		{
		}
		
		#region overrides

		public override string IconName {
			get {return "agent"; }
		}

		public override string Name {
			get { return connection.Name ; }
		}
		
		#endregion
	}
}
