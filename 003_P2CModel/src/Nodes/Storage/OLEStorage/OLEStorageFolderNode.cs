/*
 * An OLE storage folder node, tagged Acquirable and OLE, that turns property streams into
 * read-only, localized property entries. When the base asks for property specs, stream names of
 * the form property(set)_id are intercepted and mapped, by the stream's FMTID attribute, to a
 * resource name and category. Every other name falls back to the base. The nested generator
 * creates the node from a storage wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using System.Text.RegularExpressions;
using UtilsLib.PropertyUtils;
using System.ComponentModel;

namespace P2CModel.Nodes.Storage.OLEStorage
{
	[NodeType("Acquirable"), NodeType("OLE")]
	public class OLEStorageFolderNode : StorageFolderNode
	{
		public OLEStorageFolderNode(INode parent, StorageWrapper storage)
			:base(parent, storage)
		{
		}

		public class OLEStorageFolderNodeGenerator : IStorageNodeGenerator
		{
			public StorageNode CreateNode(INode parent, StorageWrapper storage)
			{
				return new OLEStorageFolderNode(parent, storage);
			}
		}
		
		/// <summary>
		/// Matches whole names such as "property(5)_12", capturing set 5 and id 12; extra text or
		/// non-digits make the match fail.
		/// </summary>
		private static Regex rePropertyStream = new Regex(@"^property\((?<set>\d+)\)_(?<id>\d+)$");

		/// <summary>
		/// Builds a read-only string property whose category is the localized header for
		/// categoryName and whose default value is the stream's value; a value that is not a string
		/// makes the cast throw.
		/// </summary>
		private PropertySpec AddProperty(string propertyName, IStreamValue stream, string categoryName)
		{
			string val = (string)stream.Value;
			PropertySpec spec = new PropertySpec(propertyName, typeof(string), resourceManager.GetHeader(categoryName), null, val);
			spec.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
			return spec;
		}

		protected override PropertySpec[] CreatePropertySpecArray(IStreamValue stream, string propertyName, string category, object val)
		{
			Match match = rePropertyStream.Match(propertyName);
			if(match.Success)
			{
				List<PropertySpec> list = new List<PropertySpec>();
				// The id group holds only digits, so parsing throws only when the number is too
				// large for an int.
				int id = int.Parse(match.Groups["id"].Value);
				// Without both attributes, a matched name yields an empty array rather than the
				// base result.
				if (stream.HasAttribute("PropertySetFMTID") && stream.HasAttribute("PropertyVarType"))
				{
					string propFmt = stream.GetAttribute("PropertySetFMTID");
					string propVarType = stream.GetAttribute("PropertyVarType");
					// Each known FMTID picks a resource-name lookup and a category; an unknown
					// FMTID, or an id whose lookup returns null, also ends in an empty array.
					if (propFmt == "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}")
					{
						string resName = OLEPropertyNode.GetSIPropertyResourceName(id);
						if (resName!=null)
						{
							PropertySpec spec = AddProperty(resourceManager.GetHeader(resName), stream, "SI_PropertySet");
							// The default value is copied out because CheckStrValue takes it by
							// ref and may rewrite it, and the result is then stored back; the flag
							// is true only for id 10.
							string ret = (string)spec.DefaultValue;							
							OLEPropertyNode.CheckStrValue(propVarType, ref ret, id == 10);
							spec.DefaultValue = ret;
							list.Add(spec);
						}
					}
					else if (propFmt == "{D5CDD502-2E9C-101B-9397-08002B2CF9AE}")
					{
						string resName = OLEPropertyNode.GetDSIPropertyResourceName(id);
						if (resName != null)
						{
							list.Add(AddProperty(resourceManager.GetHeader(resName), stream, "DSI_PropertySet"));
						}

					}
					else if (propFmt == "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}")
					{
						// This branch resolves names through the same DSI lookup as the previous
						// one but files them under UD_PropertySet.
						string resName = OLEPropertyNode.GetDSIPropertyResourceName(id);
						if (resName != null)
						{
							list.Add(AddProperty(resourceManager.GetHeader(resName), stream, "UD_PropertySet"));
						}
					}
				}				
				return list.ToArray();
			}
			return base.CreatePropertySpecArray(stream, propertyName, category, val);
		}
		
		public override string IconName
		{
			get
			{
				return "olestorage";
			}
		}
		
	}
}
