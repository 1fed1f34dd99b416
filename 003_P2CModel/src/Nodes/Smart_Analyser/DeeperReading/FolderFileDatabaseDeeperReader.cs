/*
 * Routes a node by type: file nodes go to FileDatabaseDeeperReader, virtual-folder mounters to
 * FolderDatabaseDeeperReader, and anything else gets null.
 */
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Smart_Analyser.DeeperReading;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Smart_Analyser.DeeperReading
{
	public class FolderFileDatabaseDeeperReader : IDeeperReader
	{
		public INodeCollection ReadDeeperNodes(INode owner, StorageNode storageNode)
		{
			return ReadFolderFileDatabaseNodes(owner, storageNode);
		}

		public static INodeCollection ReadFolderFileDatabaseNodes(INode owner, StorageNode storageNode)
		{
			// The StorageFileNode check comes first, so a node that is both kinds is read as a
			// file.
			if (storageNode is StorageFileNode)
				return FileDatabaseDeeperReader.ReadFileDatabaseNodes(owner, storageNode);
			if (storageNode is IVirtualFolderMounter)
				return FolderDatabaseDeeperReader.ReadFolderDatabaseNodes(owner, storageNode);
			return null;
		}
	}
}
