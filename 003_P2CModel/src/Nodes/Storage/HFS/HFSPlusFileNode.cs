/*
 * Models a file node in an HFS storage tree, registered under both the HFS and FS node types, and
 * shapes how its properties are shown in a grid. A static constructor runs once per process: it
 * fills a shared map from property names to localized category headers, builds the sorting-value
 * creator, and builds the localized column names. CreatePropertySpec then uses that map for each
 * property, drops file_attributes, and turns booleans into text before handing off to the base
 * class. The nested generator lets storage code create these nodes from a parent and a storage
 * wrapper.
 */
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using System.Collections.Generic;

namespace P2CModel.Nodes.Storage.HFS
{
    // HFS file node
    [P2CModel.NodesLogic.NodeType("HFS")]
    [P2CModel.NodesLogic.NodeType("FS")]
    public class HFSPlusFileNode : DetectingFileNode, IGridNode
    {
        /// <summary>
        /// Localized headers for the general and BSD categories, loaded once in the static
        /// constructor.
        /// </summary>
        private static string strGeneral;
        private static string strBSD;

        /// <summary>
        /// Shared by all instances and filled only in the static constructor, where Add throws if a
        /// key is repeated.
        /// </summary>
        private static Dictionary<string, string> categoriesMap = new Dictionary<string, string>();
        /// <summary>
        /// Built with HFSPlusFolderNode as its type argument and this file type as the node type,
        /// and exposed through SortingValueCreator.
        /// </summary>
        private static GenSortingValueCreator<HFSPlusFolderNode> soringValueCreator;

        // HFS file node generator
        public class HFSPlusFileNodeGenerator : IStorageNodeGenerator
        {
            // create new HFS file node
            public StorageNode CreateNode(INode parent, StorageWrapper storage)
            {
                return new HFSPlusFileNode(parent,storage);
            }
        }

        // string properties names
        private static string[] propertiesNames = new string[] {
			"file_id",
            "general_file_size",
			"creation_time",
			"last_access_time"
		};

        // properties columns names
        internal static List<string> propertiesColumnsNames = new List<string>();

        // constructor
        public HFSPlusFileNode(INode parent, StorageWrapper storage)
            : base(parent, storage) {
                // Plugin processing is turned off for every HFS file node when it is created.
                pluginProsessingEnable = false;
        }

        protected override bool MinimizeNativeMemory
        {
            get
            {
                return base.MinimizeNativeMemory;
            }
        }

		// get resource path presfix
		internal override string PropertyResourcePrefics
		{
			get
			{
				return "Properties.HFS.";
			}
		}

		// get property default category
		internal override string DefaultPropertyCategory
        {
            get
            {
                return BaseContainerNode.resourceManager.GetHeader("Properties.Category.HFS");
            }
        }

        // create property spec
        protected override PropertySpec CreatePropertySpec(string propertyName, string category, object val)
        {
            // For file_attributes the method returns null, so that property gets no spec.
            if (propertyName == "file_attributes")
                return null;

            string newCategory = null;

            // Mapped names move to the general or BSD header, and any other name keeps the
            // caller's category; for example, BSD_UID goes to the BSD header, while file_id keeps
            // the category passed in.
            if (!categoriesMap.TryGetValue(propertyName, out newCategory))
                newCategory = category;

            object outVal = val;

            // Booleans become the strings True or False, and other values pass through unchanged.
            if (val is bool) {
                if ((bool)val)
                    outVal = "True";
                else
                    outVal = "False";
            }

            return base.CreatePropertySpec(propertyName, newCategory, outVal);
        }

		// process stream
		protected override void ProcessStream(IStreamValue stream)
		{
			// initial process
			base.ProcessStream(stream);
		}

		static HFSPlusFileNode()
		{
			strGeneral = BaseContainerNode.resourceManager.GetHeader("Properties.HFS.general");
			strBSD = BaseContainerNode.resourceManager.GetHeader("Properties.HFS.BSD_info");

			// standart categories mapping
			categoriesMap.Add("general_file_name", strGeneral);
			categoriesMap.Add("general_file_class", strGeneral);
			categoriesMap.Add("general_file_size", strGeneral);
			categoriesMap.Add("general_phisical_size", strGeneral);
			categoriesMap.Add("general_start_cluster", strGeneral);
			categoriesMap.Add("creation_time", strGeneral);
			categoriesMap.Add("last_access_time", strGeneral);
			categoriesMap.Add("last_modification_time", strGeneral);
			categoriesMap.Add("BSD_security", strBSD);
			categoriesMap.Add("BSD_UID", strBSD);
			categoriesMap.Add("BSD_GID", strBSD);

			soringValueCreator = new GenSortingValueCreator<HFSPlusFolderNode>(typeof(HFSPlusFileNode));

			// Column names follow the order of propertiesNames, each looked up as Properties.HFS.
			// plus the name, for example Properties.HFS.file_id.
			foreach (string name in propertiesNames)
				propertiesColumnsNames.Add(resourceManager.GetHeader("Properties.HFS." + name));
		}



		public ISortingValueCreator SortingValueCreator
		{
			get { return soringValueCreator; }
		}

		public IEnumerable<string> PropertiesColumnsNames
		{
			get { return propertiesColumnsNames; }
		}

    }
}
