/*
 * Wraps a stored file as a node that takes on detected file-type results. It sets the node's icon
 * and description text, and marks the node as a container when the type can be mounted in place.
 * Detection data arrives two ways: one at a time through ProcessStream's "detect_type" values, or
 * all at once through SetDetectData, which also makes the thumbnail, the malware text and the
 * extension check. For mountable types, ProcessType records the mount in the active case and can
 * register a virtual folder on an ancestor. syncTypes guards the type lists and thumbnail,
 * syncExtCheck guards the extension result, and Detected subscribers are notified after
 * SetDetectData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

using UtilsLib;
using UtilsLib.Generic;
using UtilsLib.PropertyUtils;

using P2CTypes;

using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;

using SessionsWrapper;

using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Model;
using System.Threading;

namespace P2CModel.Nodes.Storage
{
	public class DetectingFileNode : StorageFileNode, IDetectingNode, IDetectManagerProvider
	{
		const int thumbnailWidth  = 100;
		const int thumbnailHeight = 100;

		#region fields

		/// <summary>
		/// Boxed flag so it can serve as its own lock object; it is read under that lock and also
		/// tested inside syncTypes by the reader.
		/// </summary>
		private ObjectRef<bool> isDetected = new ObjectRef<bool>(false);
		private string malwareSuspicious = null;

		private object syncTypes = new object();
		private List<int> types = new List<int>();
		private List<string> strTypes = new List<string>();

		private NodeDetectManager detectManager = null;

		private Image thumbnail = null;
		private long size = -1;
		private bool hasThumbnail = false;

		protected string detectedIconName = null;

		private bool isRecovered = false;
		private bool bExtensionValid = true;

		private object syncExtCheck = new object();

		private PropertySpec correctExtensionProperty;
		
		private bool isP2cStorage = false;

		#endregion

		public DetectingFileNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
			SetIsContainer = false;

			detectManager = new NodeDetectManager(this);
		}

		protected override IReader CreateReader()
		{
			return new DetectingFileNodeReader(this);
		}

		/// <summary>
		/// Reader that passes the first detected type to the storage read as its parameters, so
		/// children are read as that type.
		/// </summary>
		internal class DetectingFileNodeReader : StorageFileNodeReader
		{
			public DetectingFileNodeReader(StorageNode storageNode)
				: base(storageNode)
			{
			}

			protected override byte[] GetReadParams()
			{
				lock (((DetectingFileNode)storageNode).syncTypes)
				{
					// Only a positive first type of a detected node is sent; otherwise the base
					// parameters are used.
					if ((bool)((DetectingFileNode)storageNode).isDetected && ((DetectingFileNode)storageNode).types.Count > 0 && ((DetectingFileNode)storageNode).types[0] > 0)
					{
						// Capacity 4 exactly fits the one Int32 written, so GetBuffer returns just
						// those 4 bytes.
						using (MemoryStream paramsStream = new MemoryStream(4))
						using (BinaryWriter paramsWriter = new BinaryWriter(paramsStream))
						{
							paramsWriter.Write(((DetectingFileNode)storageNode).types[0]);
							return paramsStream.GetBuffer();
						}
					}
				}

				return base.GetReadParams();
			}
		}

		protected override bool CanBeCleaned
		{
			get
			{
				// Cleanable only while no children are loaded and they have not been read yet.
				return (nodes.Count == 0 && !nodesReaded);
			}
		}
		
		public override bool CanContainSortedItems
		{
			get
			{
				return IsContainer;
			}
		}

		public override string IconName
		{
			get
			{
				// Icon name is the detected one, else the base one, followed by "_deleted" and
				// then "_recovered" as flags apply; a base name "x" on a deleted, recovered node
				// gives "x_deleted_recovered".
				string iconNameLoc = "";
				if (detectedIconName != null)
				{
					iconNameLoc = detectedIconName;
				}
				else
				{
					iconNameLoc = base.IconName;
				}

				if (isDeleted)
				{
					iconNameLoc += "_deleted";
				}

				if (isRecovered)
				{
					iconNameLoc += "_recovered";
				}

				return iconNameLoc;
			}
		}


		protected override void ProcessStream(IStreamValue stream)
		{
			switch (stream.Name)
			{
				case "is_recovered":
					isRecovered = (bool)stream.Value;
					break;
				// Each "detect_type" value is appended; here the latest value's icon wins, and
				// TYPE_UNKNOWN is still listed but not mounted.
				case "detect_type":
					int type = (int)stream.Value;
					{
						types.Add(type);

						strTypes.Add(DetectHelper.GetDescription(type));

						detectedIconName = DetectHelper.GetIconName(type);

						if (type != (int)SubType.TYPE_UNKNOWN)
						{
							ProcessType(type, false);
						}

						isDetected.Value = true;
					}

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
				// A container that has no folder index result and is not deleted is shown as
				// embedded evidence.
				if (IsContainer && indexFolderResult == null && !isDeleted)
				{
					return Model.Model.MainModel.Config.EmbeddedEvidenceItemColor;
				}

				return base.Color;
			}
		}

		public bool IsP2cStorage
		{
			get
			{
				return isP2cStorage;
			}
		}

		public virtual bool IsDetected
		{
			get
			{
				lock (isDetected)
				{
					return isDetected.Value;
				}
			}
		}

		public virtual IEnumerable<int> Types
		{
			get
			{
				lock (syncTypes)
				{
					return types;
				}
			}
		}

		public virtual IEnumerable<string> StrTypes
		{
			get
			{
				lock (syncTypes)
				{
					return strTypes;
				}
			}
		}
		
		public Image Thumbnail
		{
			get
			{
				lock (syncTypes)
				{
					return thumbnail;
				}
			}
		}

		public long Size
		{
			get { return size; }
		}

		public bool HasThumbnail
		{
			get { return hasThumbnail; }
		}

		public string MalwareSuspicious
		{
			get
			{
				// Computed lazily; RefreshContentAnalysisData stores "" when no result is found,
				// so a failed lookup is not retried on every read.
				if (malwareSuspicious == null)
				{
					RefreshContentAnalysisData();
				}

				return malwareSuspicious;
			}
		}

		#region detect

		private DetectedDelegate detectedHandlers = null;

		/// <summary>
		/// Handlers are combined with a compare-and-swap loop, so adds and removes from several
		/// threads do not lose each other without taking a lock.
		/// </summary>
		public event DetectedDelegate Detected
		{
			add
			{
				DetectedDelegate oldValue;

				do
				{
					oldValue = detectedHandlers;
				}
				while (oldValue != Interlocked.CompareExchange<DetectedDelegate>(ref detectedHandlers, oldValue + value, oldValue));
			}
			remove
			{
				DetectedDelegate oldValue;

				do
				{
					oldValue = detectedHandlers;
				}
				while (oldValue != Interlocked.CompareExchange<DetectedDelegate>(ref detectedHandlers, oldValue - value, oldValue));
			}
		}

		public void RefreshContentAnalysisData()
		{
			string mas_suss_str = "";
			int mas_suss;
			List<int> types;
			if (GetMalwareSuspiciousResults(out mas_suss, out types))
			{
				mas_suss_str = GetMalwareSuspiciousStr(mas_suss);
			}

			malwareSuspicious = mas_suss_str;
		}

		/// <summary>
		/// Replaces all detection state under syncTypes; a null types list resets the node to
		/// undetected and non-container.
		/// </summary>
		public virtual void SetDetectData(IDetectManager detectManager, IEnumerable<int> types, Image thumbnail, long size, bool hasThumbnail)
		{
			lock (syncTypes)
			{
				this.size = size;
				this.hasThumbnail = hasThumbnail;

				// The earlier thumbnail is disposed before being replaced, because the node owns
				// the image it holds.
				if (this.thumbnail != null)
				{
					this.thumbnail.Dispose();
					this.thumbnail = null;
				}

				if (types != null)
				{
					// New lists are built, not mutated, so enumerables handed out earlier by Types
					// and StrTypes stay as they were.
					this.types = new List<int>(types);
					strTypes = new List<string>();

                    foreach (int type in this.types)
                        if (type != (int)SubType.TYPE_UNKNOWN)
                        {
                            strTypes.Add(DetectHelper.GetDescription(type));

                            // Unlike ProcessStream, the first known type sets the icon and later
                            // ones do not change it.
                            if (detectedIconName == null)
                            {
                                detectedIconName = DetectHelper.GetIconName(type);
                            }

                            ProcessType(type, true);
                        }

					// With no known type, the description falls back to the shared unknown text.
					if (strTypes.Count == 0)
					{
						strTypes.Add(BaseContainerNode.strUnknown);
					}
					this.thumbnail = thumbnail;
					RefreshContentAnalysisData();

					lock (syncExtCheck)
					{

						// The extension check runs once per node: once correctExtensionProperty is
						// set, later calls skip it, and bExtensionValid keeps its last value.
						if (Model.Model.MainModel.Config.UseExtensionChecker && this.types.Count > 0 && this.types[0] != (int)SubType.TYPE_UNKNOWN && NeedExtensionCheck() && correctExtensionProperty == null)
						{
							// "photo.JPG" yields "jpg"; a name with no dot is checked with an
							// empty extension.
							int dot_pos = this.Name.LastIndexOf(".");
							string file_ext;

							if (-1 == dot_pos)
							{
								file_ext = "";
							}
							else
							{
								file_ext = Name.Substring(dot_pos + 1).ToLower();
							}

							int fileType = this.types[0];
							string correctExt;
							
							bExtensionValid = Model.Model.MainModel.ExtensionChecker.CheckExtensionByType(fileType, file_ext, out correctExt);

							if (!bExtensionValid && correctExt.Length > 0)
							{
								// If correctExt were "|jpg|jpeg|", this makes ", jpg, jpeg, " (12
								// chars), and Substring(2, 8) gives "JPG, JPEG"; strings of 4
								// chars or fewer are left lowercase.
								string extList = correctExt.Replace("|", ", ");
								if (extList.Length > 4)
								{
									extList = extList.ToUpper().Substring(2, extList.Length - 4);
								}

								correctExtensionProperty = new PropertySpec(resourceManager.GetHeader("ExtensionChecker.CorrectExtensionsList"), correctExt.GetType(), resourceManager.GetHeader("ExtensionChecker.Category"), null, extList);
								correctExtensionProperty.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
							}
						}
					}

					lock (isDetected)
					{
						isDetected.Value = true;
					}
				}
				else
				{
					this.types = new List<int>();
					strTypes = new List<string>();

					lock (isDetected)
					{
						isDetected.Value = false;
					}

					SetIsContainer = false;
				}
			}

			CheckIconName();

			// Handlers are started asynchronously with BeginInvoke, after the locks are released,
			// so a slow subscriber does not block the caller.
			if (detectedHandlers != null)
			{
				foreach (Delegate d in detectedHandlers.GetInvocationList())
				{
					DetectedDelegate dd = (DetectedDelegate)d;
					dd.BeginInvoke(this, null, null);
				}
			}
		}

		public virtual bool NeedExtensionCheck()
		{
			return true;
		}

		/// <summary>
		/// Same container test as ProcessType's first branch, without side effects.
		/// </summary>
		public bool CheckIsContainer(int type)
		{
			StreamDetectorManager.MountPluginInfo mountInfo = connection.StreamDetectorManager.TryGet(type);

			if (mountInfo != null)
			{
				if (mountInfo.MountLevel < 0 || mountInfo.DualMount)
				{
					return true;
				}
			}

			return false;
		}

		private void ProcessType(int type, bool insert)
		{
			StreamDetectorManager.MountPluginInfo mountInfo = connection.StreamDetectorManager.TryGet(type);

			if (mountInfo != null)
			{
				Case case_ = null;
				Model.Model.MainModel.GetActiveCase(out case_);

				// Negative mount level or dual mount: this file itself is mounted as a container,
				// and the case records it if the pair is new.
				if (mountInfo.MountLevel < 0 || mountInfo.DualMount)
				{
					isP2cStorage = true;

					SetIsContainer = true;

					if (case_ != null && !case_.IsClosing)
					{
						if (case_.Info.VfsDetected.AddPair(URLforVFSDetected, new List<string>() { mountInfo.PluginName }))
							case_.Provider.UpdateCaseInfo(case_.Info);
					}
				}

				// Non-negative level or dual mount: climb MountLevel ancestors from Parent; level
				// 0 keeps Parent, and level 2 reaches Parent.Parent.Parent. If the chain ends
				// early, node is null and nothing is recorded.
				if (mountInfo.MountLevel >= 0 || mountInfo.DualMount)
				{
					INode node = Parent;

					int lvl;

					for (lvl = mountInfo.MountLevel; node != null && lvl > 0; node = node.Parent, lvl--) ;

					if (case_ != null && !case_.IsClosing)
					{
						if (node != null && case_.Info.VfsDetected.AddPair(((BaseContainerNode)node).URLforVFSDetected, new List<string>() { mountInfo.PluginName }))
							case_.Provider.UpdateCaseInfo(case_.Info);
					}

					IVirtualFolderMounter vfmParentNode = node as IVirtualFolderMounter;

					if (vfmParentNode != null && vfmParentNode.AllowVFM)
					{
						// The virtual folder is added to the ancestor found above, through the
						// detect manager of the immediate Parent.
						IDetectManagerProvider detectManagerProviderParent = Parent as IDetectManagerProvider;
						if (detectManagerProviderParent != null)
						{
							NodeDetectManager parentNodeDetectManager = detectManagerProviderParent.DetectManager as NodeDetectManager;
							if (parentNodeDetectManager != null)
							{
								parentNodeDetectManager.AddVirtualFolder(vfmParentNode, mountInfo.PluginName);
							}
						}
					}
				}
			}
		}

		#endregion

		public void OnDetected()
		{
			// Unlike SetDetectData, this calls handlers synchronously on the caller's thread.
			if (detectedHandlers != null)
			{
				detectedHandlers.Invoke(this);
			}
		}

		public override void Dispose()
		{
			base.Dispose();

			if (thumbnail != null)
			{
				thumbnail.Dispose();
				thumbnail = null;
			}
		}

		public bool IsExtensionValid
		{
			get
			{
				lock(syncExtCheck)
				{
					return bExtensionValid;
				}
			}
		}

		protected override void FillPropertyBag(IEnumerable<IStreamValue> streams, PropertyBag propertyBag)
		{
			base.FillPropertyBag(streams, propertyBag);
			// The correct-extensions row appears only when the check found a mismatch with known
			// alternatives.
			if (correctExtensionProperty != null)
			{
				propertyBag.Properties.Add(correctExtensionProperty);
			}
		}

		protected virtual void CheckIconName()
		{
		}

		#region IDetectManagerProvider Members

		public IDetectManager DetectManager
		{
			get { return detectManager; }
		}

		#endregion
	}
}
