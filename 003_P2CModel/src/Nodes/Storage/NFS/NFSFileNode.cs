/*
 * Defines the NFS file and drive nodes and a filter that narrows node lists by file extension.
 * NFSFileNode captures the file path and attribute bits from the stream. It uses the attributes to
 * colour compressed files and to expand them into separate property entries, and takes its
 * fallback icon from a native image registered at construction. NFSDriveNode records the start
 * path and sorts its children through NFSFolderNode.SortNodes. NFSNodesFilter keeps non-file nodes
 * and passes file nodes whose extension matches the filter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Threading;

using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Parsers;
using P2CModel.Utils;

using UtilsLib;
using UtilsLib.PropertyUtils;
using System.Runtime;

namespace P2CModel.Nodes.Storage.NFS
{
	[NodeType("FS")]
	[NodeType("NFS")]
	public class NFSFileNode : DetectingFileNode, IFilePath, IGridNode
	{
		#region Constructors

		public class NFSFileNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NFSFileNode(parent, storage);
			}
		}

		/// <summary>
		/// Icon name returned by the native image registration, or "unknown"; IconName uses it only
		/// when the base icon is "unknown".
		/// </summary>
		string iconName;
		/// <summary>
		/// Raw file attribute bits from the file_attributes stream; zero until that stream arrives.
		/// </summary>
		UInt32 attr;

		#endregion // Constructors

		internal static GenSortingValueCreator<NFSFolderNode> soringValueCreator;

		public NFSFileNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
			// Missing native support and a missing file leave the icon unset, so it becomes
			// "unknown" below. Network and abort exceptions propagate so that reading stops. Any
			// other exception is reported to the model and construction continues.
			try
			{
				iconName = Model.Model.MainModel.DoAddNativeImage(this.Storage);
			}
			catch (NotSupportedNativeException)
			{
			}
			catch (NotFoundException) // при проблеме с файлом может быть исключение
			{
			}
			catch (GeneralNetworkNativeException) // ошибка сети
			{
				throw;
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (AbortReadingException)
			{
				throw;
			}
			catch (Exception ex) 
			{
				Model.Model.MainModel.OnProcessException(ex);
			}
			if(iconName == null)
			 iconName = "unknown";
		}


        /// <summary>
        /// Static field initializers run before this body, so propertiesNames and
        /// propertiesColumnsNames, declared further down, are already set. Each name becomes a
        /// header looked up under Properties.NFS.
        /// </summary>
        static NFSFileNode()
		{
			soringValueCreator = new GenSortingValueCreator<NFSFolderNode>(typeof(NFSFileNode));
			// add list of properties columns for grid view
			foreach (string name in propertiesNames)
				propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.NFS." + name));
        }

        string filePath = "";


		#region NFSFileNodeGenerator Override properties

		public override string IconName
		{
			get
			{
				
				if (base.IconName == "unknown")
				{
					return iconName;
				}
				return base.IconName;
			}
		}

        /// <summary>
        /// узел окрашиваес. если файл сжат
        /// </summary>
        public override Color Color
        {
            // FileAttributes.Compressed is bit 0x800. With attr 0x820 the test is nonzero and the
            // compressed colour applies, but only while indexFolderResult is null.
            get
            {
                // atr.FileAttributes.Attributes.Compressed     0x00000800L
                if ((attr & (UInt32)FileAttributes.Compressed) > 0 && indexFolderResult == null)
                    return Model.Model.MainModel.Config.CompressedItemColor;
                else
                    return base.Color;
            }
        }

		internal override string PropertyResourcePrefics
		{
			get { return "Properties.NFS."; }
		}

		internal override string DefaultPropertyCategory
		{
			get { return resourceManager.GetHeader("Properties.Category.NFS"); }
		}

		/// <summary>
		/// Hides the single raw attribute entry; CreatePropertySpecArray shows the attributes as
		/// separate entries instead.
		/// </summary>
		protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
		{
			if (propertyName == "file_attributes")
				return null;
			else
				return base.CreatePropertySpec(propertyName, category, val);
		}

		/// <summary>
		/// The attributes and path are kept here and not passed on, so the base class never sees
		/// these two streams.
		/// </summary>
		protected override void ProcessStream(IStreamValue stream)
		{
			if (stream.Name == "file_attributes")
				attr = (UInt32)stream.Value;
			else if (stream.Name == "file_path")
				filePath = stream.Value.ToString();
			else
				base.ProcessStream(stream);
		}

		/// <summary>
		/// Expands the attribute bits through FileAttributesParser into an array of property
		/// entries under the localized file-attributes category.
		/// </summary>
		protected override PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object val)
		{
			if (propertyName == "file_attributes")
				return FileAttributesParser.AddToPropertyBag((UInt32)val, resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes"), false).ToArray();
			else
				return base.CreatePropertySpecArray(propertyName, category, val);
		}

		/// <summary>
		/// Resets the icon to "unknown" when every detected type equals strUnknown, including when
		/// StrTypes is empty. A single other type keeps the current icon.
		/// </summary>
		protected override void CheckIconName()
		{
			bool unknown = true;
			foreach (string type in StrTypes)
			{
				if (type != strUnknown)
				{
					unknown = false;
					break;
				}
			}
			if (unknown)
				iconName = "unknown";
		}
		#endregion // NFSFileNodeGenerator Override properties

		#region IFilePath implementation
		public string FilePath
		{
			get { return filePath; }
		}
		public bool IsFile
		{
			get { return true; }
		}
		#endregion IFilePath implementation
		
		#region IColumnInfoSource implementation
		public ISortingValueCreator SortingValueCreator
		{
			get { return soringValueCreator; }
		}

		static string[] propertiesNames = new string[]{
				"creation_time",
				"last_access_time",
				"last_change_time",
				"last_modification_time",
				"allocated_length",
				"size"
			};

        internal static List<string> propertiesColumnsNames = new List<string>();
		public IEnumerable<string> PropertiesColumnsNames
		{
			get { return propertiesColumnsNames; }
		}
		#endregion IColumnInfoSource implementation


    
    }

	[NodeType("NFS")]
	[NodeType("FS")]
	public class NFSDriveNode : FileCounterNode, IFilePath
	{
		#region Class NFSDriveFoldericenodeGenerator

		public class NFSDriveNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new NFSDriveNode(parent, storage);
			}
		}

		#endregion Class NFSDriveFoldericenodeGenerator

		#region Constructors

		/// <summary>
		/// Drive reader that orders the child nodes with the same routine NFS folders use.
		/// </summary>
		internal class NFSDriveNodeReader : StorageFolderNode.StorageFolderNodeReader
		{
			public NFSDriveNodeReader(StorageNode storageNode)
				: base(storageNode)
			{
			}
			protected override void SortNodes()
			{
				NFSFolderNode.SortNodes(this.node.Nodes);
			}
		}

		#endregion // Constructors

		string filePath="";
		
		public override string IconName
		{
			get { return "driveunknown"; }
		}

		#region Overriden methods

		public NFSDriveNode(INode parent, StorageWrapper storage)
			: base(parent, storage) { }




		protected override IReader CreateReader()
		{
			return new NFSDriveNodeReader(this);
		}


		/// <summary>
		/// A drive's path comes from the start_path stream, whereas a file's comes from file_path.
		/// </summary>
		protected override void ProcessStream(IStreamValue stream)
		{
			if (stream.Name == "start_path")
				filePath = stream.Value.ToString();
			else
				base.ProcessStream(stream);
		}

		#endregion // Overriden methods

		#region IFilePath implementation
		public string FilePath
		{
			get { return filePath; }
		}
		public bool IsFile
		{
			get { return false; }
		}
		#endregion IFilePath implementation

	}

	public class NFSNodesFilter : INodeFilter
	{
		private FileFilter fileFilter;

		public NFSNodesFilter(FileFilter fileFilter)
		{
			this.fileFilter = fileFilter;
		}

		/// <summary>
		/// Builds a new collection and leaves the input unchanged. Extensions are compared
		/// case-insensitively after adding the dot: a filter extension TXT keeps report.txt but
		/// drops report.doc and a file with no extension. If FileInfo rejects the path, as it does
		/// an empty one, the exception is reported and that node is dropped.
		/// </summary>
		public INodeCollection FilterNodes(INodeCollection nodes)
		{
			INodeCollection filteredNodes = new INodeCollection();
			foreach (INode node in nodes)
			{
				NFSFileNode fsNode = node as NFSFileNode;
				if (fsNode != null)
				{
					try
					{
						FileInfo fileInfo = new FileInfo(fsNode.FilePath);
						if( fileInfo.Extension.ToLower() == "." + fileFilter.Extension.ToLower())
							filteredNodes.Add(node);
					}
					catch (Exception ex)
					{
						Model.Model.MainModel.OnProcessException(ex);
					}
				}
				else
					filteredNodes.Add(node);
			}
			return filteredNodes; 
		}

		public override string ToString()
		{
			return fileFilter.ToString();
		}

	}

}
