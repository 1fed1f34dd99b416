using System;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes.Storage.OLEStorage
{
	/// <summary>
	/// One item of an array property (or of a nested array) of an OLE property set.
	/// </summary>
	[NodeType("OLE")]
	public class OLEPropertyArrayItemNode : StorageNode
	{
		private string varType = "";
		private string strValue = "";

		public OLEPropertyArrayItemNode(INode parent, StorageWrapper storage)
			: base(parent, storage)
		{
		}

		public class OLEPropertyArrayItemNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new OLEPropertyArrayItemNode(parent, storage);
			}
		}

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
				case "property_vartype":
					varType = Convert.ToString(stream.Value);
					break;
				case "property_value":
					strValue = Convert.ToString(stream.Value);
					break;
				default:
					base.ProcessStream(stream);
					break;
			}
		}
	}
}
