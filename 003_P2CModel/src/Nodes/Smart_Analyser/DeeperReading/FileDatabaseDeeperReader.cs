/*
 * Sends a file node to the NTFS or FAT reader according to its type. If nodes come back, it
 * appends one PseudoStreamNode labelled "binary_file" that covers them. Any other node type gives
 * null.
 */
using P2CModel.Nodes.Smart_Analyser.DeeperReading;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NTFS;
using P2CModel.Nodes.Storage.FAT;
using UtilsLib.Generic;
using P2CModel.Model;

namespace P2CModel.Nodes.Smart_Analyser.DeeperReading
{
	public class FileDatabaseDeeperReader : IDeeperReader
	{
		public INodeCollection ReadDeeperNodes(INode owner, StorageNode storageNode)
		{
			return ReadFileDatabaseNodes(owner, storageNode);
		}

		internal static INodeCollection ReadFileDatabaseNodes(INode owner, StorageNode storageNode)
		{
			INodeCollection result = null;
			if (storageNode is NTFSFileNode)
			    result = NTFSFileDatabaseDeeperReader.ReadNTFSFileDatabaseNodes(owner, storageNode);
			if (storageNode is FATFileNode)
				result = FATFileDatabaseDeeperReader.ReadFATFileDatabaseNodes(owner, storageNode);
			// The pseudo node is added to the same collection it is given. For example, two NTFS
			// streams come back as three nodes.
			if (result != null && result.Count > 0)
				result.Add(new PseudoStreamNode(owner, "binary_file", result));
			return result;
		}
	}
}
