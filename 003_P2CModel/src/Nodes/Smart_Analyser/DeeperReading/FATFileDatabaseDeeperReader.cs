/*
 * Reads a FAT file node and re-creates each of its direct storage children as a new node owned by
 * owner. Each new node is marked as a "binary_file" stream result and finished with EndInit. When
 * no child is a storage node, the method returns null rather than an empty collection.
 */
using UtilsLib.Generic;

using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using static P2CModel.Model.Model;

namespace P2CModel.Nodes.Smart_Analyser.DeeperReading
{
	public class FATFileDatabaseDeeperReader : IDeeperReader
	{
		public INodeCollection ReadDeeperNodes(INode owner, StorageNode storageNode)
		{
			return ReadFATFileDatabaseNodes(owner, storageNode);
		}

		internal static INodeCollection ReadFATFileDatabaseNodes(INode owner, StorageNode storageNode)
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
						newNode.SetAsStreamResult("binary_file");
						newNode.EndInit();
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
