using System;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.OLEStorage
{
	/// <summary>
	/// One property of an OLE property set: its id, name, variant type and value as text. An
	/// array property holds its items as OLEPropertyArrayItemNode children.
	/// </summary>
	[NodeType("OLE")]
	public class OLEPropertyNode : StorageNode
	{
		/// <summary>
		/// Resource names of the SummaryInformation properties, by property id.
		/// </summary>
		private static readonly string[] siNames = {
			null, null, "PIDSI_TITLE", "PIDSI_SUBJECT", "PIDSI_AUTHOR", "PIDSI_KEYWORDS", "PIDSI_COMMENTS",
			"PIDSI_TEMPLATE", "PIDSI_LASTAUTHOR", "PIDSI_REVNUMBER", "PIDSI_EDITTIME", "PIDSI_LASTPRINTED",
			"PIDSI_CREATE_DTM", "PIDSI_LASTSAVE_DTM", "PIDSI_PAGECOUNT", "PIDSI_WORDCOUNT", "PIDSI_CHARCOUNT",
			"PIDSI_THUMBNAIL", "PIDSI_APPNAME", "PIDSI_SECURITY" };

		/// <summary>
		/// Resource names of the DocumentSummaryInformation properties, by property id.
		/// </summary>
		private static readonly string[] dsiNames = {
			null, null, "PIDDSI_CATEGORY", "PIDDSI_PRESFORMAT", "PIDDSI_BYTECOUNT", "PIDDSI_LINECOUNT",
			"PIDDSI_PARCOUNT", "PIDDSI_SLIDECOUNT", "PIDDSI_NOTECOUNT", "PIDDSI_HIDDENCOUNT", "PIDDSI_MMCLIPCOUNT",
			"PIDDSI_SCALE", "PIDDSI_HEADINGPAIR", "PIDDSI_DOCPARTS", "PIDDSI_MANAGER", "PIDDSI_COMPANY",
			"PIDDSI_LINKSDIRTY", null, null, null, null, null, null, null, null, null,
			"PIDDSI_CONTENTTYPE", "PIDDSI_CONTENTSTATUS" };

		private const string VT_FILETIME = "64";

		private string propertyId = "";
		private string propertyName = "";
		private string varType = "";
		private string strValue = "";

		public OLEPropertyNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
		}

		public class OLEPropertyNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new OLEPropertyNode(parent, storage);
			}
		}

		public static string GetSIPropertyResourceName(int id)
		{
			return id >= 0 && id < siNames.Length ? siNames[id] : null;
		}

		public static string GetDSIPropertyResourceName(int id)
		{
			return id >= 0 && id < dsiNames.Length ? dsiNames[id] : null;
		}

		/// <summary>
		/// The editing time (PIDSI_EDITTIME) is stored as a FILETIME that counts a duration in
		/// 100 ns units; it is shown as that duration. Other values stay as they are.
		/// </summary>
		public static void CheckStrValue(string varType, ref string value, bool isEditTime)
		{
			long ticks;
			if (isEditTime && varType == VT_FILETIME && long.TryParse(value, out ticks))
				value = TimeSpan.FromTicks(ticks).ToString();
		}

		public string PropertyId { get { return propertyId; } }
		public string PropertyName { get { return propertyName; } }
		public string VarType { get { return varType; } }
		public string StrValue { get { return strValue; } }

		public override string IconName
		{
			get { return "properties"; }
		}

		protected override void ProcessStream(IStreamValue stream)
		{
			switch (stream.Name)
			{
				case "property_id":
					propertyId = Convert.ToString(stream.Value);
					break;
				case "property_name":
					propertyName = Convert.ToString(stream.Value);
					break;
				case "property_vartype":
					varType = Convert.ToString(stream.Value);
					break;
				case "property_value":
					strValue = Convert.ToString(stream.Value);
					CheckStrValue(varType, ref strValue, propertyId == "10");
					break;
				default:
					base.ProcessStream(stream);
					break;
			}
		}
	}
}
