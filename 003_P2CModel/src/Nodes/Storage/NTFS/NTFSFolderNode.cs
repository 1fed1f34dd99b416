/*
 * Models an NTFS folder in the node tree and derives its look and properties from the storage
 * streams it reads. ProcessStream intercepts the file_attributes, is_link and is_trash streams and
 * sets the attr, isLink and isTrash fields. IconName, Color and the property bag then read those
 * fields. The file_attributes stream is not shown as one property; CreatePropertySpecArray expands
 * it into several. For trash folders, DoSelect runs a storage action whose progress callback
 * delivers the trash path, and FillPropertyBag later adds that path. The nested reader sorts
 * children and turns binary progress records into display text; NTFSTrashNode swaps in its own
 * icon and reader.
 */
namespace P2CModel.Nodes.Storage.NTFS
{
	using System;
	using System.Collections.Generic;
	using System.Collections;
	using System.Drawing;
	using System.Diagnostics;
	using System.IO;
	using System.Text;
	using UtilsLib.PropertyUtils;

	using dorlafen.Interfaces;
	using P2CModel.Model;
	using P2CModel.NativeWrappers;
	using P2CModel.NodesLogic;
	using P2CModel.Utils;
	using P2CTypes;

	[NodeType("FSFolder"), NodeType("FS"), NodeType("NTFS")]
	public class NTFSFolderNode : FileCounterNode, IGridNode, ISelectActionNode
	{
		/// <summary>
		/// Shared by every instance, built once in the static constructor for this type and exposed
		/// through SortingValueCreator.
		/// </summary>
		internal static NTFSSoringValueCreator soringValueCreator;

		public override string IconName
		{
			get
			{
				// Link folders override whatever icon the base class would give.
				if (isLink)
					return "folder_link";
				return base.IconName;
			}
		}

		/// <summary>
		/// Header keys are looked up in this order, so the column order in propertiesColumnsNames
		/// follows this array.
		/// </summary>
		static string[] propertiesNames = new string[] { "creation_time", "last_access_time", "last_change_time", "last_modification_time", "allocated_length", "file_size", "mft_number" };
		internal static List<string> propertiesColumnsNames;

		static NTFSFolderNode()
		{
			soringValueCreator = new NTFSSoringValueCreator(typeof(NTFSFolderNode));
			propertiesColumnsNames = new List<string>();
			foreach (string str in propertiesNames)
				propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.NTFS." + str));
		}

		public NTFSFolderNode(INode parent, StorageWrapper storage) : base(parent, storage) { }

		protected override IReader CreateReader()
		{
			return new NTFSFolderNodeReader(this);
		}

		public override System.Drawing.Color Color
		{
			get
			{
				// Indexed wins over compressed: an indexed item with bit 0x800 set in attr still
				// gets the indexed colour. Before file_attributes is processed, attr is 0, so the
				// default colour applies.
				if (ItemIndexed)
					return Model.MainModel.Config.IndexedItemColor;
				if ((this.attr & 0x800u) > 0)
					return Model.MainModel.Config.CompressedItemColor;
				return Model.MainModel.Config.DefaultItemColor;
			}
		}

		internal override String PropertyResourcePrefics
		{
			get
			{
				return "Properties.NTFS.";
			}
		}

		internal override String DefaultPropertyCategory
		{
			get
			{
				return resourceManager.GetHeader("Properties.Category.NTFS");
			}
		}

		bool isTrash;
		string trashPath;
		uint attr;
		bool isLink;

		protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
		{
			// Returning null suppresses the single spec, and CreatePropertySpecArray shows the
			// attributes instead.
			if (propertyName == "file_attributes")
			{
				return null;
			}
			return base.CreatePropertySpec(propertyName, category, val);
		}

		/// <summary>
		/// The three streams handled here are consumed and never reach the base. For is_link and
		/// is_trash only the stream's presence matters and its value is ignored; nothing here
		/// resets either flag to false.
		/// </summary>
		protected override void ProcessStream(IStreamValue stream)
		{
			if (stream.Name == "file_attributes")
			{
				// Unboxing needs a boxed uint, and any other value type throws
				// InvalidCastException.
				attr = (uint)stream.Value;
				return;
			}
			if (stream.Name == "is_link")
			{
				isLink = true;
				return;
			}
			if (stream.Name == "is_trash")
			{
				isTrash = true;
				return;
			}
			base.ProcessStream(stream);
		}

		protected override PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object val)
		{
			if (propertyName == "file_attributes")
				return FileAttributesParser.AddToPropertyBag((uint)val, resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes"), false).ToArray();
			return base.CreatePropertySpecArray(propertyName, category, val);
		}

		internal static void SortNodes(INodeCollection nodes)
		{
			// Locking the collection itself keeps other code that locks it from seeing it between
			// Clear and the AddRange calls. Order inside each group is kept, so [file, attrA,
			// folder, attrB] becomes [attrA, attrB, folder, file].
			lock (nodes)
			{
				INodeCollection NTFSAttributes = new INodeCollection();
				INodeCollection NTFSFolders = new INodeCollection();
				INodeCollection NTFSOthers = new INodeCollection();

				foreach (INode node in nodes)
					if (node is NTFSAttributeNode)
						NTFSAttributes.Add(node);
					else if (node is NTFSFolderNode)
						NTFSFolders.Add(node);
					else
						NTFSOthers.Add(node);

				nodes.Clear();
				nodes.AddRange(NTFSAttributes);
				nodes.AddRange(NTFSFolders);
				nodes.AddRange(NTFSOthers);
			}
		}

		public ISortingValueCreator SortingValueCreator { get { return soringValueCreator; } }
		public IEnumerable<string> PropertiesColumnsNames { get { return propertiesColumnsNames; } }

		public void DoSelect()
		{
			// Runs only for trash folders and only until a path is known. If no non-empty buffer
			// arrives, trashPath stays null and the next selection tries again.
			if (isTrash && trashPath == null)
			{
				EnumObserver enumObserver = null;
				try
				{
					enumObserver = new EnumObserver();
					enumObserver.ProgressExtended += new EnumObserver.ProgressExtendedDelegate(BuildTrashPath_ProgressExtended);
					Storage.DoAction(enumObserver, null);
				}
				catch (Exception e)
				{
					// Errors are only traced, so selection goes on without a path.
					Trace.WriteLine(e);
				}
				finally
				{
					if (enumObserver != null)
					{
						// A new delegate for the same target and method compares equal, so this
						// removes the handler added above.
						enumObserver.ProgressExtended -= new EnumObserver.ProgressExtendedDelegate(BuildTrashPath_ProgressExtended);
						enumObserver.Dispose();
					}
				}
			}
		}

		void BuildTrashPath_ProgressExtended(byte[] buffer, ref bool continue_)
		{
			try
			{
				// The bytes are decoded as UTF-16 little-endian, and an empty buffer leaves the
				// earlier value in place.
				if (buffer != null && buffer.Length > 0)
					this.trashPath = UnicodeEncoding.Unicode.GetString(buffer);
			}
			catch (Exception e)
			{
				Trace.WriteLine(e);
			}
		}

		protected override void FillPropertyBag(IEnumerable<IStreamValue> streams, PropertyBag propertyBag)
		{
			base.FillPropertyBag(streams, propertyBag);
			// The path is present only after DoSelect has obtained one.
			if (this.trashPath != null)
				propertyBag.Properties.Add(CreatePropertySpecDirect("path", DefaultPropertyCategory, trashPath));
		}

		public class NTFSFolderNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NTFSFolderNode(parent, storage);
			}
		}

		internal class NTFSFolderNodeReader : FileCounterNodeReader
		{
			public NTFSFolderNodeReader(StorageNode storageNode) : base(storageNode) { }

			protected override void SortNodes()
			{
				NTFSFolderNode.SortNodes(node.Nodes);
			}

			protected override void enumObserver_ProgressExtended(byte[] buffer, ref bool continue_)
			{
				if (CanProgress(ref continue_))
					using (MemoryStream streamReader = new MemoryStream(buffer))
					using (BinaryReader binaryReader = new BinaryReader(streamReader))
					{
						// A record is a 4-byte code followed by two 8-byte counts, read
						// little-endian; a shorter buffer makes BinaryReader throw
						// EndOfStreamException.
						Int32 code = binaryReader.ReadInt32();
						long current = binaryReader.ReadInt64();
						long maximum = binaryReader.ReadInt64();
						String[] progress = null;

						// With no known maximum, the raw item count is shown instead of a
						// percentage.
						if (maximum == 0)
							progress = new string[] { strProcessingItems, "", current.ToString() };
						else
						{
							// Computed in double and then truncated: a current of 999 against a
							// maximum of 1000 gives 99.9 and shows "99 %".
							int percents = (Int32)((100.0 * current) / maximum);
							String percentsString = String.Format("{0} %", percents);
							// Code 1 picks the folder-structure recovery label from NTFSRootNode.
							if (code == 1)
								progress = new string[] { NTFSRootNode.strRecoveringFoldersStructProc, "", percentsString };
							else
								progress = new string[] { strProcessingProc, "", percentsString };
						}

						node.OnProgress(progress);
					}
			}

			protected override void ReadNodes(byte[] sourceParameters)
			{
				// For a folder directly under an NTFS root that has its own parent, the mount
				// point's selection is reset to that grandparent's URL before reading.
				if (node.Parent is NTFSRootNode && node.Parent.Parent != null)
					storageNode.MountPointNode.ResetSelection(node.Parent.Parent.URL);

				base.ReadNodes(sourceParameters);
			}
		}
	}

	[NodeType("FS"), NodeType("NTFS")]
	public class NTFSTrashNode : NTFSFolderNode
	{
		public NTFSTrashNode(INode parent, StorageWrapper storage) : base(parent, storage) { }

		protected override IReader CreateReader()
		{
			return new NTFSTrashNodeReader(this);
		}

		public override string IconName
		{
			get
			{
				return "trash";
			}
		}

		public override bool AllowVFM { get { return false; } }

		public class NTFSTrashNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NTFSTrashNode(parent, storage);
			}
		}

		protected static string strBuildingTrashPathes = resourceManager.GetHeader("Nodes.BuildingTrashPathes");

		internal class NTFSTrashNodeReader : NTFSFolderNodeReader
		{
			public NTFSTrashNodeReader(StorageNode storageNode) : base(storageNode) { }

			protected override string[] CreateProgress(long current, long maximum)
			{
				if (maximum == 0)
					return new string[] { strProcessingItems, "", string.Format("{0} %", current) };

				// Example: a current of 3 against a maximum of 12 gives "25 %" under the
				// building-trash-paths label.
				return new string[] { strBuildingTrashPathes, "", string.Format("{0} %", (Int32)((100.0 * current) / maximum)) };
			}
		}
	}
}
