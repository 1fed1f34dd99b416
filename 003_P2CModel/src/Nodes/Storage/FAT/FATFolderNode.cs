/*
 * Models a folder node in a FAT file-system storage tree, supplying grid columns, an icon choice
 * and property-grid entries for its FAT attributes. The static constructor fills the localized
 * column headers once, and static header strings are shared by the cluster-chain helpers. The
 * nested reader reorders child nodes so folders come before files. A cluster_chain value arrives
 * as whitespace-separated hexadecimal text: CheckClusterChainProperty turns it into a ClusterChain
 * bag, FixClusterChainProperty makes that property expandable, and CreatePropertySpecArray can
 * split it into one long-valued entry per cluster.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Text.RegularExpressions;

using P2CModel.Utils;
using P2CModel.Model;

using System.Resources;
using P2CModel.NodesLogic;

using UtilsLib.PropertyUtils;


namespace P2CModel.Nodes.Storage.FAT
{
    /// <summary>
    /// The three NodeType attributes tie this one class to the FAT, FSFolder and FS type names.
    /// </summary>
    [NodeType("FAT")]
    [NodeType("FSFolder")]
    [NodeType("FS")]
    public class FATFolderNode : FileCounterNode, IGridNode
    {         
        /// <summary>
        /// This single shared instance is what SortingValueCreator hands to the grid.
        /// </summary>
        internal static FATSoringValueCreator soringValueCreator = new FATSoringValueCreator(typeof(FATFolderNode));
        /// <summary>
        /// Raw resource keys; the static constructor appends their headers in this order, so this
        /// order is the column order.
        /// </summary>
        static string[] propertiesNames = { 
                                              "short_name", 
                                              "long_name", 
                                              "size", 
                                              "allocated_size", 
                                              "creation_time", 
                                              "last_access_time", 
                                              "last_modification_time", 
                                              "is_deleted",                                               
                                              "cluster",                                               
                                              "check_sum",                  
                                              "cluster_chain",
                                          };

        /// <summary>
        /// Filled only by the static constructor, with one localized header per key in
        /// propertiesNames.
        /// </summary>
        internal static List<string> propertiesColumnsNames = new List<string>();

        /// <summary>
        /// The cluster-chain property is recognised by this localized header text, not by the raw
        /// key, and the item string is used as a format with one index argument.
        /// </summary>
        static string strClusterChain = resourceManager.GetHeader("Properties.FAT.cluster_chain");
        static string strClusterChainItem = resourceManager.GetHeader("Properties.FAT.cluster_chain_item");

        /// <summary>
        /// Lets ClusterChain.OnGetValue recover an item's index from its display name.
        /// </summary>
        static Regex reDigits = new Regex(@"\d+");
        static FATFolderNode()
        {
            foreach (string x in propertiesNames)
                propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.FAT." + x));
        }

        #region NodeGenerator
        /// <summary>
        /// Creates a FATFolderNode for the given parent and storage.
        /// </summary>
        public class FATFolderNodeGenerator : IStorageNodeGenerator
        {
            public StorageNode CreateNode(INode parent, NativeWrappers.StorageWrapper storage)
            {
                return new FATFolderNode(parent, storage);
            }
        }
        #endregion

        #region IGridNode
        public ISortingValueCreator SortingValueCreator { get { return soringValueCreator; } }
        public IEnumerable<string> PropertiesColumnsNames
        {
            get
            {
                return propertiesColumnsNames;
            }
        }
	    #endregion

        #region ctor & CreateReader

        public FATFolderNode(INode parent, P2CModel.NativeWrappers.StorageWrapper storage) :
            base(parent, storage) { }

        /// <summary>
        /// Reuses the base reader and changes only how children are ordered after reading.
        /// </summary>
        internal class FATFolderNodeReader : FileCounterNode.FileCounterNodeReader
        {
            public FATFolderNodeReader(StorageNode storageNode) : base(storageNode) { }
            protected override void SortNodes()
            {
                FATFolderNode.SortNodes(node.Nodes);
            }
        }

        protected override IReader CreateReader()
        {
            return new FATFolderNodeReader(this);
        }
        #endregion

        #region properties utilities
        internal override string PropertyResourcePrefics { get { return "Properties.FAT."; } }
        internal override string DefaultPropertyCategory { get { return resourceManager.GetHeader("Properties.Category.FAT"); } }
        #endregion

        #region PropertySpec
        /// <summary>
        /// Returns null for file_attributes, whose value is expanded into several entries by
        /// CreatePropertySpecArray; other names go to the base method.
        /// </summary>
        protected override UtilsLib.PropertyUtils.PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            if (propertyName == "file_attributes")
                return null;

            return base.CreatePropertySpec(propertyName, name, val);
        }

        protected override PropertySpec[] CreatePropertySpecArray(string propertyName, string category, object valu)
        {
            // The value must be a uint or the cast throws; its attribute bits become entries under
            // the FileAttributes category.
            if (propertyName == "file_attributes")
            {                
                return FileAttributesParser.AddToPropertyBag((uint)valu, 
                    resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes"), true).ToArray();
            }

            // Matched against the localized header, the same text FixClusterChainProperty and
            // CheckClusterChainProperty look for.
            if (propertyName == strClusterChain)
            {
                string val = valu.ToString();
                List<PropertySpec> ar = new List<PropertySpec>();
                int i = 0;
                PropertySpec ps;
                // Split() with no arguments splits on whitespace, and repeated spaces yield empty
                // tokens that are skipped; "1A  2B" gives items 0 and 1 with values 26 and 43.
                foreach (string o in val.Split())
                {
                    if (o == "")
                        continue;
                    // Parses the token as base 16 and throws on a non-hex token, which is not
                    // caught here.
                    long num = Convert.ToInt64(o, 16);
                    ps = new PropertySpec(string.Format(strClusterChainItem, i++), typeof(long), null, null, num);
                    ar.Add(ps);                  
                }
                return ar.ToArray();  
            }
            return base.CreatePropertySpecArray(propertyName, category, valu);
        }
        #endregion

        #region IconName
        public override string IconName
        {
            get
            {
 	            // Storage types ending in /FreeSpace get a separate free-space icon; all others
 	            // use the base icon.
 	            if (storageType.EndsWith("/FreeSpace")) return "filesystem_free";
                return base.IconName;
	        }
        }
        #endregion

        #region cluster chain property 
        /// <summary>
        /// Adds an ExpandableObjectConverter to the cluster-chain spec so a grid can open it into
        /// its items; only the first matching spec is changed.
        /// </summary>
        internal static void FixClusterChainProperty(PropertyBag propertyBag)
        {
            foreach (PropertySpec ps in propertyBag.Properties)
            {
                if (ps.Name == strClusterChain)
                {
                    List<Attribute> ar = new List<Attribute>(ps.Attributes);
                    ar.Add(new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
                    ps.Attributes = ar.ToArray();
                    break;
                }
            }
        }

        /// <summary>
        /// Holds a lock on the collection while it is emptied and refilled, keeping folders first
        /// and files after, each in their original relative order.
        /// </summary>
        internal static void SortNodes(INodeCollection nodes)
        {
            lock (nodes)
            {
                INodeCollection folders = new INodeCollection();
                INodeCollection files = new INodeCollection();
                foreach (INode node in nodes)
                    if (node is FATFolderNode)
                        folders.Add(node);
                    else
                        files.Add(node);
                nodes.Clear();
                nodes.AddRange(folders);
                nodes.AddRange(files);
            }
        }
        #endregion

        #region ClusterChain
        /// <summary>
        /// A property bag with one long entry per cluster; entries hold no value themselves, and
        /// values are supplied on request by OnGetValue.
        /// </summary>
        public class ClusterChain : PropertyBag, IComparable
        {
            List<long> vals;
            public ClusterChain(List<long> vals)
            {
                this.vals = vals;
                PropertySpec ps = null;
                for (int i = 0; i < vals.Count; i++)
                {
                    // Item names are numbered from 1, which OnGetValue undoes by subtracting 1.
                    ps = new PropertySpec(string.Format(strClusterChainItem, i+1), typeof(long));
                    Properties.Add(ps);
                }
            }

            public override string ToString()
            {
                // The shown text is the header and the count, e.g. three clusters give "header
                // (3)".
                return string.Format("{0} ({1})", strClusterChain, vals.Count);
            }

            protected override void OnGetValue(PropertySpecEventArgs e)
            {
                Match m = reDigits.Match(e.Property.Name);
                if (m.Success)
                {
                    // Takes the first run of digits in the name minus one as the index, so a name
                    // containing 3 reads vals[2].
                    int num = int.Parse(m.Value) - 1;
                    e.Value = vals[num];
                }
            }

            public int CompareTo(object obj)
            {
                ClusterChain o = obj as ClusterChain;
                if (o != null)
                {
                    // Compares element by element over the shorter length only; chains 5 7 and 5 7
                    // 9 compare as 0.
                    int count = Math.Min(this.vals.Count, o.vals.Count);
                    for (int i = 0; i < count; i++)
                    {
                        if (this.vals[i] > o.vals[i])
                            return 1;
                        else if (this.vals[i] < o.vals[i])
                            return -1;
                    }
                    return 0;
                }
                else
                    return ToString().CompareTo(obj.ToString());
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                // Equality uses the display text, meaning header and count, so two three-cluster
                // chains with different clusters are equal.
                return ToString().Equals(obj.ToString());
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Replaces a matching property's hexadecimal text with a ClusterChain; on any exception
        /// the model's handler is called and e.Value stays as it was, because it is assigned only
        /// after all tokens parse.
        /// </summary>
        internal static void CheckClusterChainProperty(PropertySpecEventArgs e)
        {
            try
            {
                if (e.Property.Name == strClusterChain)
                {
                    string val = e.Value.ToString();
                    List<long> vals = new List<long>();
                    foreach (string o in val.Split())
                    {
                        if (o == "")
                            continue;
                        long num = Convert.ToInt64(o, 16);
                        vals.Add(num);
                    }
                    e.Value = new ClusterChain(vals);

                }
            }
            catch (Exception x)
            {
                P2CModel.Model.Model.MainModel.OnProcessException(x);
            }
        }
        #endregion
    }
}
