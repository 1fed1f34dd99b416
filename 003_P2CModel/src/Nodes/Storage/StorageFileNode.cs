/*
 * Represents a file in storage as a node. It exposes the file's stream under MountStreamName,
 * keeps the date and deleted values read from its streams, and picks a display colour from index
 * results, the case and parent state. ConvertedTextNode lazily builds and caches a child node of
 * converted text. Its cancel handle is published under stopperLock so Dispose can stop a
 * conversion that is running. disposeLock keeps the conversion from starting storage work while
 * base.Dispose runs, and convertLock serialises conversion with release of the cached node. The
 * reader adds a pseudo stream node whenever real children exist, which turns the file into a
 * container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using UtilsLib.PropertyUtils;

using dorlafen.Interfaces.CaseDB;

using P2CTypes;

using SessionsWrapper;

using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Types;

namespace P2CModel.Nodes.Storage
{
	public class StorageFileNode : StorageNode, IFileStreamNode, IDatesProperty
	{
		protected bool isDeleted = false;
		protected StorageNode convertedTextNode= null;
		protected string language = null;
		/// <summary>
		/// Default stream name used by the stream, adapter and acquire members unless an overload
		/// gives another name.
		/// </summary>
		protected string MountStreamName = "binary_file";
		protected bool pluginProsessingEnable = true;

		public StorageFileNode(INode parent, StorageWrapper storage)
			: this(parent, storage, true)
		{			
		}

		/// <summary>
		/// pluginProsessingEnable is true when the two-argument constructor is used.
		/// </summary>
		public StorageFileNode(INode parent, StorageWrapper storage, bool pluginProsessingEnable)
			: base(parent, storage)
		{
			this.pluginProsessingEnable = pluginProsessingEnable;
		}

		public bool HasStream()
		{
			return Storage.HasStream(MountStreamName);
		}

		public RandomStreamWrapper GetFileRandomStream()
		{
			return (RandomStreamWrapper)Storage.OpenStream(MountStreamName);
		}

		public IStream GetFileStream()
		{
			using (var file = (RandomStreamWrapper)Storage.OpenStream(MountStreamName))
			{
				return new RandomNStream(file);
			}
		}

		public IStream GetFileStream(string streamName)
		{
			using (var file = (RandomStreamWrapper)Storage.OpenStream(streamName))
			{
				return new RandomNStream(file);
			}
		}

		public StreamAdapterRef GefFileStreamAdapterRef()
		{
			return Storage.CreateStreamAdapterRef(MountStreamName, URL);
		}

		public StreamAdapterRef GefFileStreamAdapterRef(string streamName)
		{
			return Storage.CreateStreamAdapterRef(streamName, URL);
		}

		public virtual string StreamNameForAcquire
		{
			get
			{
				return MountStreamName;
			}
		}

		private object stopperLock = new object();
		private object convertLock = new object();
		private object disposeLock = new object();

		#region propertyes

		private bool insertMode = true;

		public bool InsertMode
		{
			get { return insertMode; }
			set { insertMode = value; }
		}

		private DateTimeCaster creationTime;

		public DateTimeCaster CreationTime
		{
			get { return creationTime; }
		}

		private DateTimeCaster lastAccessTime;

		public DateTimeCaster LastAccessTime
		{
			get { return lastAccessTime; }
		}

		private DateTimeCaster lastModificationTime;

		public DateTimeCaster LastModificationTime
		{
			get { return lastModificationTime; }
		}

		private DateTimeCaster changeTime;

		public DateTimeCaster ChangeTime
		{
			get { return changeTime; }
		}

		#endregion

		private StopperWrapper convertedStopper;

		/// <summary>
		/// The cached node is reused; for graphic nodes a request in another language discards it
		/// and stops any running conversion first.
		/// </summary>
		public StorageNode ConvertedTextNode(string language, bool isGraphicNode)
		{
			lock (convertLock)
			{
				if (isGraphicNode)
				{
					if (convertedTextNode != null)
					{
						if (this.language != language)
						{
							convertedTextNode.Dispose();
							convertedTextNode = null;
							ConverterStop();
						}
					}
				}

				if (convertedTextNode == null)
				{
					StorageWrapper convertedTextStorage = null;
					try
					{
						using (var convertStopper = connection.FindProcessor.CreateConvertStopper())
						try
						{
							lock (stopperLock)
							{
								// Published so ConverterStop, called from Dispose on another
								// thread, can cancel this conversion.
								convertedStopper = convertStopper;
							}

							lock (disposeLock)
							{
								// Checked under disposeLock so the storage is never fetched while
								// or after base.Dispose runs; a disposed node returns null, and
								// the finally still clears the stopper.
								if (!IsDisposed)
								{
									convertedTextStorage = connection.FindProcessor.GetConvertedTextStorage(this, convertedStopper, language);
								}
								else
								{
									return null;
								}
							}

							convertedTextNode = Model.Model.MainModel.StorageNodeFactory.CreateNode(convertedTextStorage.StorageType, this, convertedTextStorage);
							this.language = language;
						}
						finally
						{
							// Cleared on every way out, before the using block disposes the
							// stopper, so ConverterStop never calls Stop on a disposed stopper.
							lock (stopperLock)
							{
								convertedStopper = null;
							}
						}
					}
					catch
					{
						// On any failure the fetched storage is released here, since no node has
						// taken ownership of it, and the exception is rethrown.
						if (convertedTextStorage != null)
							convertedTextStorage.Dispose();

						throw;
					}
				}

				return convertedTextNode;
			}
		}

		public bool HasAlreadyConvertedTextNode(string language, bool isGraphicFile)
		{
			// Mirrors the cache rule above: language matters only for graphic files.
			if (!isGraphicFile)
				return convertedTextNode != null;

			return convertedTextNode != null && this.language == language;
		}

		public class StorageFileNodeGenerator : IStorageNodeGenerator
		{
			#region IStorageNodeGenerator Members

			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new StorageFileNode(parent, storage);
			}

			#endregion
		}

		public virtual bool CanBeCounted
		{
			get
			{
				return true;
			}
		}
		
		public virtual bool IsExportable
		{
			get
			{
				return true;
			}
		}

		public override bool CanContainSortedItems
		{
			get
			{
				return false;
			}
		}

		protected Dictionary<string, ICustomTypeDescriptor> advancedProperties = new Dictionary<string, ICustomTypeDescriptor>();

		public override Dictionary<string, ICustomTypeDescriptor> AdvancedPropertyBags
		{
			get { return advancedProperties; }
		}

		protected override void SetIndexResult(IndexResultData indexResult)
		{
			base.SetIndexResult(indexResult);
		}

		protected override void ProcessStream(IStreamValue stream)
		{
			switch (stream.Name)
			{
				case "creation_time":
					// A value that is not a DateTimeCaster becomes a caster of default(DateTime),
					// so the date properties are never left at a wrong type.
					if (stream.Value is DateTimeCaster)
						creationTime = (stream.Value as DateTimeCaster);
					else
						creationTime = new DateTimeCaster(new DateTime());
					break;
				case "last_access_time":
					if (stream.Value is DateTimeCaster)
						lastAccessTime = (stream.Value as DateTimeCaster);
					else
						lastAccessTime = new DateTimeCaster(new DateTime());
					break;
				case "last_modification_time":
					if (stream.Value is DateTimeCaster)
						lastModificationTime = (stream.Value as DateTimeCaster);
					else
						lastModificationTime = new DateTimeCaster(new DateTime());
					break;
				case "last_change_time":
					if (stream.Value is DateTimeCaster)
						changeTime = (stream.Value as DateTimeCaster);
					else
						changeTime = new DateTimeCaster(new DateTime());
					break;
				case "is_deleted":
					isDeleted = (bool)stream.Value;
					break;
				default:
					base.ProcessStream(stream);
					break;
			}
		}

		public override Color Color
		{
			get
			{
				Case case_ = null;
				Model.Model.MainModel.GetActiveCase(out case_);

				// The folder index result outranks all else: indexed colour, or hashed colour for
				// an external link while the case is closing; IsExternal is queried once and
				// cached.
				if (indexFolderResult != null)
				{
					if (case_ != null && case_.IsClosing && indexFolderResult.Features.Contains(FeatureType.Links))
					{
						if (!indexFolderResult.IsExternal.HasValue)
						{
							bool isExternal = case_.Provider.GetExternalLink(indexFolderResult.Id, URLName) > 0;
							indexFolderResult.IsExternal = isExternal;
						}

						if (indexFolderResult.IsExternal.Value)
						{
							return Model.Model.MainModel.Config.HashedItemColor;
						}
					}

					return Model.Model.MainModel.Config.IndexedItemColor;
				}
				else if (indexResult != null)
				{
					// Empty features are filled by OR-ing in the case folder's features, caching
					// them on indexResult so later calls skip the provider.
					if (indexResult.Features == FeatureType.None && case_ != null && !case_.IsClosing)
					{
						List<FeatureType> features = case_.Provider.GetFolder(indexResult.URL).Features;

						features.ForEach(x => { indexResult.Features |= x; });
					}

					if (indexResult.Features != FeatureType.None)
					{
						return Model.Model.MainModel.Config.IndexedItemColor;
					}
				}

				StorageNode parent = Parent as StorageNode;

				// After index checks, the order is: parent indexed but this node not, then
				// deleted, then default.
				if (parent != null && indexFolderResult == null && parent.ItemIndexed)
					return Model.Model.MainModel.Config.AddedAfterIndexingItemColor;

				if (isDeleted)
					return Model.Model.MainModel.Config.DeletedItemColor;

				return Model.Model.MainModel.Config.DefaultItemColor;
			}
		}

		protected override IReader CreateReader()
		{
			return new StorageFileNodeReader(this);
		}

		internal class StorageFileNodeReader : StorageNodeReader
		{
			public StorageFileNodeReader(StorageNode storageNode)
				: base(storageNode)
			{
			}

			/// <summary>
			/// After the base read, any children get a pseudo node for the file's own stream
			/// appended, and the node becomes a container.
			/// </summary>
			protected override void ReadNodes()
			{
				base.ReadNodes();

				bool isContainerStream = false;

				lock (node.Nodes)
				{
					if (node.Nodes.Count > 0)
					{
						node.Nodes.Add((new PseudoStreamNode(storageNode, ((StorageFileNode)node).MountStreamName)));

						node.SetIsContainer = true;
						isContainerStream = true;
					}
				}

				// The parent is notified outside the Nodes lock, and only in insert mode.
				if (isContainerStream)
				{
					if (((StorageFileNode)node).InsertMode)
					{
						if (node.Parent != null)
						{
							((BaseContainerNode)node.Parent).OnInsert(node);
						}
					}
				}
			}
		}

		public override void Dispose()
		{
			// The stop comes first, so a running conversion ends before Dispose waits on
			// disposeLock and convertLock.
			ConverterStop();

			lock (disposeLock)
			{
				base.Dispose();
			}

			lock (convertLock)
			{
				if (convertedTextNode != null)
				{
					convertedTextNode.Dispose();
					convertedTextNode = null;
				}
			}
		}

		public void ConverterStop()
		{
			// The stopper is non-null only while ConvertedTextNode is converting; otherwise this
			// does nothing.
			lock (stopperLock)
			{
				if (convertedStopper != null)
				{
					convertedStopper.Stop();
				}
			}
		}
	}
}
