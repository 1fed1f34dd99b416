/*
 * Models one Internet Explorer cache record as a leaf node. The node takes its name, icon and full
 * text from the streams passed to ProcessStream. It also stores file-type detection results, which
 * SetDetectData replaces under one lock before notifying Detected subscribers asynchronously. The
 * locked getters let readers see either the previous results or the complete new set. Export is
 * allowed only when the record has a binary stream, which is checked once in the constructor. The
 * nested generator gives storage code a way to create instances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using dorlafen.Interfaces;
using UtilsLib.Generic;
using System.Drawing;
using System.Security.Cryptography;
using System.Security;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes.Storage.IECache {
	[NodeType("IECache")]
	public class IECacheRecordNode : StorageFileNode, ITextInfoNode, IDetectingNode {
		private const int thumbnailWidth = 100;
		private const int thumbnailHeight = 100;
		private string filename;
		private string dir;
		private string iconName;
		private string _info;
		private Image thumbnail;
		private bool hasThumbnail;


		protected String detectedIconName;
		protected bool isDeleted;
		private bool fileNotFound;
		private bool hasBinaryStream;
		private DetectedDelegate detected;
		/// <summary>
		/// The ObjectRef instance is both the holder of the detection flag and the lock that guards
		/// it, separate from syncTypes.
		/// </summary>
		private ObjectRef<bool> isDetected = new ObjectRef<bool>(false);
		/// <summary>
		/// Guards the types, strTypes and thumbnail fields, and serializes all of SetDetectData.
		/// </summary>
		private Object syncTypes = new object();
		private List<int> types = new List<int>();
		private List<string> strTypes = new List<string>();
		/// <summary>
		/// Stays -1 until SetDetectData supplies a size.
		/// </summary>
		private long size = -1;
		
		private object syncGenerateBinaryNode = new object();

		public IECacheRecordNode(INode parent, StorageWrapper storage)
			: base(parent, storage) {
			// HasStream is evaluated only once, so HasBinaryStream and IsExportable return this
			// cached answer for the node's whole life.
			this.hasBinaryStream = HasStream();
		}

		public override void Dispose() {
			base.Dispose();
		}

		protected override void ProcessStream(IStreamValue stream) {
			switch (stream.Name) {
				case "Type":
					// The tags must match exactly, including the trailing space in "URL "; any
					// other tag falls back to the base icon. If no Type stream ever arrives,
					// iconName stays null and IconName returns null.
					switch ((String)stream.Value) {
						case "URL ":
							iconName = "url_icon";
							break;
						case "REDR":
							iconName = "redr_icon";
							break;
						case "LEAK":
							iconName = "leak_icon";
							break;
						default:
							iconName = base.IconName;
							break;
					}
					break;
				case "FullTextInfo":
					this._info = (String)stream.Value;			
					break;
				case "Dir":
					this.dir = (String)stream.Value;
					return;
				// The stored filename overrides the base name in Name whenever it is non-empty.
				case "Filename":
					this.filename = (String)stream.Value;
					return;
				default:
					base.ProcessStream(stream);
					break;
			}
			
		}

		/// <summary>
		/// Represents the name of specific instance of node.
		/// </summary>

		public override String Name {
			get {
				if (filename != null && filename != "")
					return filename;
				return base.Name;
			}
			
		}

		/// <summary>
		/// Represents name of icon for this specific instance of node.
		/// </summary>
		public override string IconName {
			get {
				return this.iconName;
			}
		}

		protected override bool MinimizeNativeMemory {
			get {
				return false;
			}
		}
		public class IECacheRecordNodeGenerator : IStorageNodeGenerator {
			public StorageNode CreateNode(INode parent, StorageWrapper storage) {
				return new IECacheRecordNode(parent, storage);
			}
		}

		public override bool IsContainer {
			get {
				return false;
			}
		}

		internal override string PropertyResourcePrefics {
			get {
				return @"Properties.IECacheRecord."; 
			}
		}

		#region CanBeIndexed Members
		public override bool CanBeIndexed {
			get {
				return false;
			}
		}
		#endregion
		#region IHasDataStream Members
		public bool HasBinaryStream {
			get {
				return hasBinaryStream;
			}
		}
		#endregion
		#region ITextInfo Members

		public string TextInfo {
			get {
				return this._info;
			}
		}

		#endregion

		#region IExportable Members
		public override bool IsExportable {
			get {
				return hasBinaryStream;
			}
		}
		#endregion 

		#region IDetectedNode Members

		public bool IsP2cStorage {
			get {
				return false;
			}
		}

		public virtual bool IsDetected {
			get {
				bool takenLock = false;
				bool res;
				try {
					// The ref overload sets takenLock only once the lock is held, so the finally
					// block exits only a lock that was actually entered.
					Monitor.Enter((Object)isDetected, ref takenLock);
					res = isDetected.Value;
				}finally {
					if(takenLock) {
						Monitor.Exit((Object)isDetected);
					}
				}
				return res;
			}
		}
		
		public virtual IEnumerable<int> Types {
			get {
				bool takenLock = false;
				IEnumerable<int> res;
				try {
					Monitor.Enter(syncTypes, ref takenLock);
					// The lock covers only the read of the reference. SetDetectData builds a fresh
					// list under the same lock and never changes the old one again, so a caller
					// sees either the previous list or the complete new one.
					res = types;
				}finally {
					if(takenLock) {
						Monitor.Exit(syncTypes);
					}
				}
				return res;
			}
		}

		public virtual IEnumerable<string> StrTypes {
			get {
				bool takenLock = false;
				IEnumerable<string> res;
				try {
					Monitor.Enter(syncTypes, ref takenLock);
					res = strTypes;
				} finally {
					if (takenLock) {
						Monitor.Exit(syncTypes);
					}
				}
				return res;
			}
		}

		public Image Thumbnail {
			get {
				bool takenLock = false;
				Image res;
				try {
					Monitor.Enter(syncTypes, ref takenLock);
					res = thumbnail;
				}finally {
					if(takenLock) {
						Monitor.Exit(syncTypes);
					}
				}
				return res;
			}
		}

		public long Size {
			get {
				return size;
			}
		}
		public bool HasThumbnail {
			get {
				return hasThumbnail;
			}
		}
		

		/// <summary>
		/// Uses a lock-free add: the loop retries until no other thread has replaced detected
		/// between the read and the swap.
		/// </summary>
		public event DetectedDelegate Detected {
			add {
				DetectedDelegate oldDetected;
				DetectedDelegate newDetected;
				do {
					// A lock-free add: the loop retries until no other thread has replaced detected
					// between the read and the swap.
					oldDetected = detected;
					newDetected = (DetectedDelegate)Delegate.Combine(oldDetected, value);
				} while (Interlocked.CompareExchange<DetectedDelegate>(ref detected, newDetected, oldDetected) != oldDetected);
			}
			// Mirrors add, using Delegate.Remove in the same compare-exchange retry loop.
			remove {
				DetectedDelegate oldDetected;
				DetectedDelegate newDetected;
				do {
					oldDetected = detected;
					newDetected = (DetectedDelegate)Delegate.Remove(oldDetected, value);
				} while (Interlocked.CompareExchange<DetectedDelegate>(ref detected, newDetected, oldDetected) != oldDetected);
			}
		}

		/// <summary>
		/// Lock order is syncTypes first, then the isDetected lock, while the IsDetected getter
		/// takes only the latter.
		/// </summary>
		public virtual void SetDetectData(IDetectManager detectManager, IEnumerable<int> types, Image thumbnail, long size, bool hasThumbnail) {
			bool takenLock = false;
			try {
				Monitor.Enter(syncTypes, ref takenLock);
				this.size = size;
				this.hasThumbnail = hasThumbnail;
				// The caller's sequence is copied into a new list. A null sequence yields an empty
				// list and clears the detected flag.
				this.types = types != null ? new List<int>(types) : new List<int>();
				this.strTypes = new List<string>();
				// The previous thumbnail is disposed before the new one is stored, so the node
				// takes ownership of the image passed in.
				if (this.thumbnail != null) {
					this.thumbnail.Dispose();
				}
				this.thumbnail = thumbnail;
				if (types != null) {
					// For example, types {TYPE_UNKNOWN} produce no descriptions, so strTypes
					// becomes just [strUnknown] and the node is still marked detected.
					foreach (int type in this.types)
						if (type != (int)SubType.TYPE_UNKNOWN)
							strTypes.Add(DetectHelper.GetDescription(type));
					if (strTypes.Count == 0)
						strTypes.Add(BaseContainerNode.strUnknown);
					try {
						Monitor.Enter((Object)isDetected);
						isDetected.Value = true;
					} finally {
						Monitor.Exit((Object)isDetected);
					}
				} else {
					try {
						Monitor.Enter((Object)isDetected);
						isDetected.Value = false;
					} finally {
						Monitor.Exit((Object)isDetected);
					}
				}
			} finally {
				if (takenLock) {
					Monitor.Exit(syncTypes);
				}
			}

			// Handlers start only after both locks are released, and each is started separately
			// with BeginInvoke, so none of them runs under this node's locks.
			if (detected != null) {
				foreach (var item in detected.GetInvocationList()) {
					var del = (DetectedDelegate)item;
					del.BeginInvoke(this, null, null);
				}
			}
		}
		#endregion

		public override System.Drawing.Color Color {
			get {
				// The color depends only on whether IndexFolder is set; both colors come from the
				// main model's configuration.
				if (this.IndexFolder != null) {
					return P2CModel.Model.Model.MainModel.Config.IndexedItemColor;
				} else {
					return P2CModel.Model.Model.MainModel.Config.DefaultItemColor;
				}
			}
		}
	}
}
