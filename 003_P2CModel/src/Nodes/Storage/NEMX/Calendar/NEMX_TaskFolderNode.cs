/*
 * Models a task folder in NEMX storage: all folder behaviour is inherited from the NEMX folder
 * node and only the icon changes.
 */
using System;

using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using UtilsLib;

namespace P2CModel.Nodes.Storage.NEMX.Calendar
{
	[NodeType("NEMX"), NodeType("SkipItem")]
	public class NEMX_TaskFolderNode : NEMX_FolderNode
	{
		public NEMX_TaskFolderNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
		}

		#region Icon methods

		public override String IconName
		{
			get { return "mailtasks"; }
		}

		#endregion //Icon methods

		#region Generator

		/// <summary>
		/// Builds a task folder node from the parent and storage wrapper it receives, passing both
		/// straight to the constructor.
		/// </summary>
		public class NEMX_TaskFolderNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NEMX_TaskFolderNode(parent, storage);
			}
		}

		#endregion //Generator
	}
}
