/*
 * Reads an NTFS file node with advanced reading turned on. Every storage child found under its
 * "$DATA" child becomes a new node owned by owner, marked as a "binary_file" stream result. When
 * no such child exists, the method returns null.
 */
using P2CModel.Nodes.Smart_Analyser.DeeperReading;
using P2CModel.NodesLogic;
using UtilsLib.Generic;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NTFS;
using P2CModel.Nodes.Storage.FAT;
using P2CModel.NativeWrappers;
using static P2CModel.Model.Model;

namespace P2CModel.Nodes.Smart_Analyser.DeeperReading
{
	public class NTFSFileDatabaseDeeperReader : IDeeperReader
	{
		public INodeCollection ReadDeeperNodes(INode owner, StorageNode storageNode)
		{
			return ReadNTFSFileDatabaseNodes(owner, storageNode);
		}

		internal static INodeCollection ReadNTFSFileDatabaseNodes(INode owner, StorageNode storageNode)
		{
			INodeCollection result = new INodeCollection();
			// The as cast gives null for a node that does not implement IAdvancedReading. Advanced
			// reading is switched on before Read is called.
			IAdvancedReading advancedReading = storageNode as IAdvancedReading;
			advancedReading.SetAdvancedReading();
			storageNode.Read();
			foreach (INode node in storageNode.Nodes)
			{
				if (node.Name == "$DATA")
				{
					// The "$DATA" node is read only if it has no children yet, so an already
					// populated node is not read again.
					if (node.Nodes.Count == 0) node.Read();
					foreach (INode childNode in node.Nodes)
					{
						if (childNode is StorageNode)
						{
							StorageNode sNode = childNode as StorageNode;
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
				}
			}
			if (result.Count > 0)
				return result;
			return null;
		}
	}
}
