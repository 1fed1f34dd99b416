/*
 * Presents one indexed file record (IndexResultData) as a leaf node whose name, color, icon, type
 * list, dates and read-only property sheet come from that record. The URL, path and thumbnail
 * bytes are not in the record at first. LoadIndexResultData fetches them once from the data
 * provider, and the URL accessor, the detect hook and the first property-sheet request all go
 * through it. Type descriptions and the property bag are each built lazily on first access under
 * their own lock. Dispose drops the thumbnail, property bag, type lists and, unless
 * CanClearIndexResult was set to false, the record itself, after which Name and URLName fall back
 * to the hash code.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using P2CModel.Utils;
using P2CTypes;
using UtilsLib.PropertyUtils;
using UtilsLib.Generic;

namespace P2CModel.Nodes.Types
{
	[NodeType("Index"), NodeType("DuplicateURL")]
	public class IndexResultNode : BaseContainerNode, IDetectingNode, IDatesProperty
	{
		/// <summary>
		/// Source record. It becomes null after Dispose when clearIndexResult is true, which is why
		/// Name, URLName and CheckTypes test it for null.
		/// </summary>
		private IndexResultData indexResult;
		/// <summary>
		/// Lazily built by CheckTypes together with strTypes; both stay null until the first Types
		/// or StrTypes access.
		/// </summary>
		private List<int> types;
		private List<string> strTypes;
		/// <summary>
		/// Icon of the first non-zero detected type; null means IconName falls back to
		/// defaultIconName.
		/// </summary>
		private string detectedIconName;
		private Image thumbnail;

		private IDataProvider provider;

		/// <summary>
		/// When false, Dispose keeps indexResult so the record outlives the node; set through
		/// CanClearIndexResult.
		/// </summary>
		bool clearIndexResult = true;

		object syncTypes = new object();

		//named constants
		private static string defaultIconName = "unknown";
		/// <summary>
		/// Feature mask: ContentAnalysisPropertyBag lists only the FeatureType values whose flags
		/// are all contained in this value.
		/// </summary>
		private const FeatureType ContentFeatureMask = (FeatureType)15;
		private UtilsLib.PropertyUtils.PropertyBag propertyBag = new UtilsLib.PropertyUtils.PropertyBag();

		/// <summary>
		/// Reference-type flag that marks whether URL, Path and Thumbnail have been fetched; it
		/// doubles as the lock object for that load.
		/// </summary>
		ObjectRef<bool> loadedIndexResultData = new ObjectRef<bool>(false);

		public IndexResultNode(INode parentNode, IndexResultData indexResult, IDataProvider provider)
			: base(parentNode)
		{
			this.indexResult = indexResult;
			this.provider = provider;
			// The break fires once an icon is set, so the icon comes from the first non-zero type;
			// for types {0, 7, 9} it is taken from 7.
			foreach (int type in this.indexResult.Types)
				if (type!=0)
				{
					if (detectedIconName != null)
						break;
					detectedIconName = DetectHelper.GetIconName(type);
				}
			// Every property read returns the value stored in its spec (see propertyBag_GetValue).
			propertyBag.GetValue += propertyBag_GetValue;
		}

		protected override IReader CreateReader()
		{
			return null;
		}

		public override Color Color
		{
			get
			{
				// A positive ExternalLink selects the hashed-item color; zero or negative selects
				// the indexed-item color.
				if (indexResult.ExternalLink > 0)
					return Model.Model.MainModel.Config.HashedItemColor;
				return Model.Model.MainModel.Config.IndexedItemColor;
			}
		}

		public override bool IsContainer
		{
			get
			{
				return false;
			}
		}


		public override NodeCategory Category
		{
			get { return NodeCategory.Types; }
		}

		public override string IconName
		{
			get
			{
				if (detectedIconName != null)
					return detectedIconName;
				return defaultIconName;
			}
		}

		protected override PropertyBag PropertyBag
		{
			get
			{
				// Fills the bag once, on the first request while it is empty, and the lock stops
				// two threads from both filling it; this also triggers the provider load.
				lock (propertyBag)
					if (propertyBag.Properties.Count == 0)
						FillPropertyBag();
				return propertyBag;
			}
		}

		public override string Name
		{
			get
			{
				// After Dispose has cleared the record, the node is still named by its hash code
				// instead of throwing.
				if (ReferenceEquals(indexResult, null))
					return GetHashCode().ToString();
				return indexResult.Name;
			}
		}
		public override string URLName
		{
			get
			{
				if (ReferenceEquals(indexResult, null))
					return GetHashCode().ToString();
				// The URL name is the record id, so it identifies the node even when two records
				// share a file name.
				return indexResult.Id.ToString();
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
			if (!ReferenceEquals(propertyBag, null))
			{
				propertyBag.GetValue -= propertyBag_GetValue;
				propertyBag.Properties.Clear();
				propertyBag = null;
			}

			// CanClearIndexResult lets a caller keep the record alive after the node is gone.
			if(clearIndexResult)
				indexResult = null;

			lock (this)
			{
				if (types != null)
				{
					types.Clear();
					types = null;
				}

				if (strTypes != null)
				{
					strTypes.Clear();
					strTypes = null;
				}
			}

			loadedIndexResultData = null;
		}

		public bool IsP2cStorage
		{
			get { return false; }
		}


		public bool IsDetected
		{
			get { return true; }
		}

		private void CheckTypes()
		{
			lock (syncTypes)
			{
				// Both lists are built together in one pass, so a non-null types means strTypes is
				// ready as well.
				if (types == null)
				{
					types = new List<int>();
					strTypes = new List<string>();

					if (!ReferenceEquals(indexResult, null))
					{
						foreach (int type in indexResult.Types)
						{
							// Zero entries are kept in Types but get no description in StrTypes.
							types.Add(type);
							if (type != 0)
							{
								strTypes.Add(DetectHelper.GetDescription(type));
								if (ReferenceEquals(detectedIconName, null))
									detectedIconName = DetectHelper.GetIconName(type);
							}
						}
						// A record with only zero types still shows one entry, the inherited
						// unknown label.
						if (strTypes.Count == 0)
							strTypes.Add(strUnknown);
					}
					else
					{
						// With no record, such as after Dispose, the single description is the
						// folder header.
						strTypes.Add(resourceManager.GetHeader("Nodes.FileType.Folder"));
					}
				}
			}
		}

		public IEnumerable<int> Types
		{
			get
			{
				CheckTypes();
				return types;
			}
		}

		public IEnumerable<string> StrTypes
		{
			get { CheckTypes(); return strTypes; }
		}


		public event DetectedDelegate Detected;

		public Image Thumbnail
		{
			get { return thumbnail; }
		}

		public long Size
		{
			get { return indexResult.Size; }
		}

		public bool HasThumbnail
		{
			get { return (!ReferenceEquals(thumbnail, null)); }
		}

		public void SetDetectData(IDetectManager detectManager, IEnumerable<int> types, Image thumbnail, long size, bool hasThumbnail)
		{
			// Fetches the lazily loaded fields first, because CreateThumbnail reads the thumbnail
			// bytes they bring in.
			LoadIndexResultData();
			CreateThumbnail();
		}

		public void ResetDetectData()
		{
			// Dropping the flag makes the next LoadIndexResultData query the provider again; the
			// decoded thumbnail is disposed, but the byte buffer on the record stays until that
			// reload overwrites it.
			lock (loadedIndexResultData)
				if (loadedIndexResultData.Value)
				{
					if (thumbnail != null)
					{
						thumbnail.Dispose();
						thumbnail = null;
					}
					loadedIndexResultData.Value = false;
				}
		}

		public DateTimeCaster CreationTime
		{
			get
			{
				// Each date accessor returns null when the record has no value for that date.
				if (indexResult.CreationTime.HasValue)
					return new DateTimeCaster(indexResult.CreationTime.Value);
				return null;
			}
		}

		public DateTimeCaster LastAccessTime
		{
			get
			{
				if (indexResult.LastAccessTime.HasValue)
					return new DateTimeCaster(indexResult.LastAccessTime.Value);
				return null;
			}
		}

		public DateTimeCaster LastModificationTime
		{
			get
			{
				if (indexResult.LastModificationTime.HasValue)
					return new DateTimeCaster(indexResult.LastModificationTime.Value);
				return null;
			}
		}

		public DateTimeCaster ChangeTime
		{
			get
			{
				return null;
			}
		}

		public IndexResultData IndexResult
		{
			get { return indexResult; }
		}

		public string URLfromDB
		{
			get
			{
				// The URL is empty on the record until the provider load has run, so reading it
				// forces that load.
				LoadIndexResultData();
				return (indexResult.URL);
			}
		}
		
		public bool CanClearIndexResult
		{
			get { return clearIndexResult; }
			set { clearIndexResult = value; }
		}

		//named constants
		internal static string strCategory = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.Category");
		internal static string strCategoryHashes = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.CategoryHashes");
		internal static string strCategoryDates = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.CategoryDates");
		internal static string strName = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.Name");
		internal static string strURL = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.URL");
		internal static string strSize = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.Size");
		internal static string strMD5 = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.MD5");
		internal static string strSHA1 = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.SHA1");
		internal static string strPath = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.Path");
		internal static string strType = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.Type");
		internal static string strCreationTime = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.CreationTime");
		internal static string strLastAccessTime = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.LastAccessTime");
		internal static string strLastModificationTime = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.LastModificationTime");
		public static string strMalwareSuspicious = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.MalwareSuspicious");
		public static string strMalwareScanResult = resourceManager.GetHeader("Nodes.IndexResultNode.Properties.MalwareScanResult");
		public static int MalwareScanColomnCount = 6;
		public static string strMalwareScanResults = resourceManager.GetHeader("Nodes.Properties.Category.MalwareScanResults");
		internal static string strMalwareSuspiciousHigh = resourceManager.GetHeader("Properties.FS.malware_suspicious_high");
		internal static string strMalwareSuspiciousMedium = resourceManager.GetHeader("Properties.FS.malware_suspicious_medium");
		internal static string strMalwareSuspiciousLow = resourceManager.GetHeader("Properties.FS.malware_suspicious_low");

		protected override PropertyBag ContentAnalysisPropertyBag
		{
			get
			{
				PropertyBag bag = new PropertyBag();

				string category = resourceManager.GetHeader("Properties.FeatureCategory.CategoryName");

				// Walks every FeatureType value and emits a read-only Yes/No property for each one
				// covered by the mask.
				foreach (FeatureType ft in ((FeatureType[])Enum.GetValues(typeof(FeatureType))).ToList())
				{
					if (ContentFeatureMask.HasFlag(ft))
					{
						string name = resourceManager.GetHeader(string.Format("Properties.Feature.{0}", ft.ToString()));
						object val = resourceManager.GetHeader("No");
						// While the record still reports no features, the folder at this node's
						// URL is queried and its features are ORed into the record. Once any
						// feature is set, later calls reuse the record; if the folder also has
						// none, the query repeats for each masked feature.
						if (indexResult != null && indexResult.Features == FeatureType.None)
						{
							var Result = provider.GetFolder(URLfromDB);
							Result.Features.ForEach(x => indexResult.Features |= x);
						}
						if (indexResult != null && indexResult.Features.HasFlag(ft))
						{
							val = resourceManager.GetHeader("Yes");
						}
						PropertySpec psRecovered = new PropertySpec(name, val.GetType(), category, null, val, name);
						psRecovered.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };

						if (psRecovered != null)
							bag.Properties.Add(psRecovered);
					}
				}

				return bag;
			}
		}

		private void AddProperty(string name, string category, object val)
		{
			// A null value becomes an empty string so that val.GetType() can supply the property
			// type.
			if (val == null)
				val = "";
			PropertySpec ps = new PropertySpec(name, val.GetType(), category, "", val);
			ps.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
			propertyBag.Properties.Add(ps);
		}

		private void LoadIndexResultData()
		{
			// The first check skips the provider call once data is loaded. The call itself runs
			// outside the lock, so concurrent first callers may each query the provider, but the
			// second check lets only the first result be stored.
			lock (loadedIndexResultData)
			{
				if (loadedIndexResultData.Value)
					return;
			}

			string URL;
			string Path;
			byte[] Thumbnail;
			provider.GetIndexResultParameters(indexResult.Id, out URL, out Path, out Thumbnail);
			lock (loadedIndexResultData)
			{
				if (!loadedIndexResultData.Value)
				{
					indexResult.URL = URL;
					indexResult.Path = Path;
					indexResult.Thumbnail = Thumbnail;
					loadedIndexResultData.Value = true;
				}
			}
		}

		private void CreateThumbnail()
		{
			if (!ReferenceEquals(indexResult.Thumbnail, null))
			{
				try
				{
					// The decoded image is copied into a new Bitmap so that the stream and the
					// source bitmap can be disposed at once. GDI+ otherwise needs the stream to
					// stay open for the image's lifetime.
					using (var stream = new MemoryStream(indexResult.Thumbnail))
					using (var source = new Bitmap(stream))
					{
						thumbnail = new Bitmap(source);
					}
				}
				catch (Exception ex)
				{
					// A buffer that cannot be decoded is logged as a warning and leaves thumbnail
					// unchanged.
					Trace.WriteLine(
						new Exception("Wrong thumbnail buffer for \"" + Name + "\"", ex), resourceManager.GetHeader("CommonLog.Category.Warning"));
				}
			}
		}

		private void FillPropertyBag()
		{
			// Path and URL are only known after the provider load, so it must run before they are
			// added.
			LoadIndexResultData();

			AddProperty(strName, strCategory, indexResult.Name);
			AddProperty(strPath, strCategory, indexResult.Path);
			AddProperty(strSize, strCategory, indexResult.Size);
			AddProperty(strURL, strCategory, indexResult.URL);
			
			StringBuilder t = new StringBuilder();
			foreach (string s in StrTypes)
			{
				t.Append(s);
				t.Append("; ");
			}
			// Each description is followed by "; ", so the trailing separator is cut: "Image;
			// Text; " becomes "Image; Text".
			if (t.Length > 2)
				t.Remove(t.Length - 2, 2);
			AddProperty(strType,strCategory, t.ToString());
			AddProperty(strMD5, strCategoryHashes, indexResult.MD5);
			AddProperty(strSHA1, strCategoryHashes, indexResult.SHA1);

			// Date properties are added only for dates the record actually has.
			if (indexResult.CreationTime.HasValue)
				AddProperty(strCreationTime, strCategoryDates, indexResult.CreationTime.Value);
			if (indexResult.LastAccessTime.HasValue)
				AddProperty(strLastAccessTime, strCategoryDates, indexResult.LastAccessTime.Value);
			if (indexResult.LastModificationTime.HasValue)
				AddProperty(strLastModificationTime, strCategoryDates, indexResult.LastModificationTime.Value);
			// The malware suspicion level is shown only when at least one scan result exists.
			if (indexResult.MalwareScanResults.Count > 0)
			{
				AddProperty(strMalwareSuspicious, strMalwareScanResults, indexResult.MalwareSuspicious);
			}
			if (indexResult.FileAttributes != 0)
			{
				// Attribute bits are expanded into their own properties, and a storage type
				// beginning with "FAT" tells the parser to use FAT attribute rules.
				propertyBag.Properties.AddRange(FileAttributesParser.AddToPropertyBag((uint)indexResult.FileAttributes, resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes"), indexResult.StorageType.StartsWith("FAT")).ToArray());
			}
		}

		private void propertyBag_GetValue(object sender, PropertySpecEventArgs e)
		{
			try
			{
				// Values are fixed when the bag is built, so each read just returns the spec's
				// default value; failures are passed to the model's exception handler.
				e.Value = e.Property.DefaultValue;
			}
			catch (Exception ex)
			{
				Model.Model.MainModel.OnProcessException(ex);
			}
		}

	}//class IndexResultNode
}
