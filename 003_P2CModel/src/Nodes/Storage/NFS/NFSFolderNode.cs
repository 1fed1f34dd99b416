using System;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Utils;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.NFS
{
	/// <summary>
	/// Folder of a mounted file system folder; folders sort before files, and the grid shows the
	/// same columns as for its files.
	/// </summary>
	[NodeType("FSFolder")]
	[NodeType("FS")]
	[NodeType("NFS")]
	public class NFSFolderNode : FileCounterNode, IFilePath, IGridNode
	{
		public class NFSFolderNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NFSFolderNode(parent, storage);
			}
		}

		internal class NFSFolderNodeReader : FileCounterNodeReader
		{
			public NFSFolderNodeReader(StorageNode storageNode)
				: base(storageNode)
			{
			}

			protected override void SortNodes()
			{
				NFSFolderNode.SortNodes(this.node.Nodes);
			}
		}

		string filePath = "";

		public NFSFolderNode(INode parent, StorageWrapper storage)
			: base(parent, storage) { }

		/// <summary>
		/// Folders first, then every other node, each group keeping its order.
		/// </summary>
		internal static void SortNodes(INodeCollection nodes)
		{
			lock (nodes)
			{
				INodeCollection foldersCol = new INodeCollection();
				INodeCollection filesCol = new INodeCollection();
				foreach (INode node in nodes)
				{
					if (node is NFSFolderNode)
						foldersCol.Add(node);
					else
						filesCol.Add(node);
				}
				nodes.Clear();
				nodes.AddRange(foldersCol);
				nodes.AddRange(filesCol);
			}
		}

		protected override IReader CreateReader()
		{
			return new NFSFolderNodeReader(this);
		}

		internal override string PropertyResourcePrefics
		{
			get { return "Properties.NFS."; }
		}

		internal override string DefaultPropertyCategory
		{
			get { return resourceManager.GetHeader("Properties.Category.NFS"); }
		}

		protected override void ProcessStream(IStreamValue stream)
		{
			if (stream.Name == "file_path" || stream.Name == "folder_path")
				filePath = stream.Value.ToString();
			else
				base.ProcessStream(stream);
		}

		protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
		{
			if (propertyName == "file_attributes")
				return null;
			return base.CreatePropertySpec(propertyName, category, val);
		}

		protected override PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object val)
		{
			if (propertyName == "file_attributes")
				return FileAttributesParser.AddToPropertyBag((UInt32)val, resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes"), false).ToArray();
			return base.CreatePropertySpecArray(propertyName, category, val);
		}

		public string FilePath
		{
			get { return filePath; }
		}

		public bool IsFile
		{
			get { return false; }
		}

		public ISortingValueCreator SortingValueCreator
		{
			get { return NFSFileNode.soringValueCreator; }
		}

		public IEnumerable<string> PropertiesColumnsNames
		{
			get { return NFSFileNode.propertiesColumnsNames; }
		}
	}
}
