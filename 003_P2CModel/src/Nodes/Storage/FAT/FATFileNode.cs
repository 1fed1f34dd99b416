/*
 * Builds the property grid for a file node of the FS and FAT node types and supplies the generator
 * that creates these nodes. When a property comes in, the single-spec override drops
 * "file_attributes", and the array override turns it into one entry per attribute flag. The array
 * override also splits a whitespace-separated hex cluster chain into numbered long entries. Any
 * other property falls through to DetectingFileNode. One static sorting-value creator serves every
 * instance for grid sorting.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using P2CTypes;


using UtilsLib.PropertyUtils;

using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using P2CModel.Utils;

namespace P2CModel.Nodes.Storage.FAT
{/// <summary>
    /// Описывает поведение для Файлов
    /// </summary>
    [NodeType("FS")]
    [NodeType("FAT")]
    public class FATFileNode : DetectingFileNode,  IGridNode
    {
        public class FATFileNodeGenerator : IStorageNodeGenerator

        {
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new FATFileNode(parent, storage);
            }
        }

        public FATFileNode(INode parent, StorageWrapper storage):base(parent,storage)
        {
        }
		
		internal override string PropertyResourcePrefics {
			get { return "Properties.FAT."; }
		}

        #region Overrides
        private static String strClusterChain = resourceManager.GetHeader( "Properties.FAT.cluster_chain");
        private static String strClusterChainItem = resourceManager.GetHeader("Properties.FAT.cluster_chain_item");
		
		protected override PropertySpec CreatePropertySpec(String propertyName, String category, object val)
        {
            // Returning null here leaves "file_attributes" to the array override below, so it
            // shows as its separate flag entries and not as one raw value.
            if (propertyName == "file_attributes")

                return null;
            return base.CreatePropertySpec(propertyName, name, val);
        }

        internal override string DefaultPropertyCategory {
            get { return  resourceManager.GetHeader("Properties.Category.FAT"); }
        }
        
        protected override PropertySpec[] CreatePropertySpecArray(String propertyName, String category, object valu)
        {
            if (propertyName == "file_attributes")
            	return FileAttributesParser.AddToPropertyBag((uint)valu,resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes"),true).ToArray();

            if (propertyName == strClusterChain)
            {
            	
                string val = valu.ToString();
                List<PropertySpec> lst = new List<PropertySpec>();
                int itemnum = 0; 
                // An empty separator array makes Split break on whitespace, and consecutive spaces
                // produce the empty items skipped below.
                foreach(string item in val.Split(new char[0]))
                {					                	
                	if (item!="")
                	{
	                	// Each item is parsed as base 16, so "1A 1B" gives 26 and 27, named with
	                	// item numbers 0 and 1.
	                	long longVal =  Convert.ToInt64(item, 16);
	                	PropertySpec ps = new PropertySpec(String.Format(strClusterChainItem,itemnum++), typeof(long), null, null, longVal);
	                	lst.Add(ps);
                	}
                }
                
                return lst.ToArray();
            }
            return base.CreatePropertySpecArray(propertyName, category, valu);
        }

        #endregion

        #region Grid Node
        static FATSoringValueCreator soringValueCreator = new FATSoringValueCreator(typeof(FATFileNode));

       	public ISortingValueCreator  SortingValueCreator{get { return soringValueCreator; }}

       	/// <summary>
       	/// Null here means this node adds no extra grid columns of its own.
       	/// </summary>
       	public IEnumerable<String> PropertiesColumnsNames {get { return null; }}
        #endregion
    }
}
