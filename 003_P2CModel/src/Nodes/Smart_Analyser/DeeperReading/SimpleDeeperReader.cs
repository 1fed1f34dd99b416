/*
 * Reads a storage node and re-creates each of its direct storage children as a new node owned by
 * owner. Unlike the file database readers, it sets no stream result and does not call EndInit. It
 * returns null when no child is a storage node.
 */
using P2CModel.Nodes.Smart_Analyser.DeeperReading;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage.FAT;
using P2CModel.Nodes.Storage.NTFS;
using P2CModel.Model;
using UtilsLib.Generic;
using P2CModel.Nodes.Storage;
using P2CModel.NativeWrappers;
using static P2CModel.Model.Model;

namespace P2CModel.Nodes.Smart_Analyser.DeeperReading
{
	public class SimpleDeeperReader : IDeeperReader
	{
		public INodeCollection ReadDeeperNodes(INode owner, StorageNode storageNode)
		{
			return SimpleReadNodes(owner, storageNode);
		}

		internal static INodeCollection SimpleReadNodes(INode owner, StorageNode storageNode)
		{
			storageNode.Read();
			INodeCollection result = new INodeCollection();
			foreach (INode node in storageNode.Nodes)
			{
				if (node is StorageNode)
				{
					StorageNode sNode = node as StorageNode;
					// The new node is built on Storage.Clone() of the child, not on the child's
					// own Storage object.
					using (DisposeGuard<StorageWrapper> guard = new DisposeGuard<StorageWrapper>(sNode.Storage.Clone()))
					{
						StorageNode newNode = MainModel.StorageNodeFactory.CreateNode(guard.Target.StorageType, owner, guard.Target);
						guard.Release();
						result.Add(newNode);
					}
				}
			}
			if (result.Count > 0)
				return result;
			return null;
		}
	}
}
