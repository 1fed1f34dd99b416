using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;
using Threading = System.Threading;


namespace P2CModel.Nodes.Smart_Analyser
{
    /// <summary>
    /// Covers one item found by automatic analysis; subclasses add their own properties through the
    /// overridable hooks.
    /// </summary>
    [NodeType("AdvancedSA")]
    public class AdvancedSaBaseDetectedNode : CheckableNode
    {
        protected string name;
        protected DetectedData dataEntry;
        protected DataType detectorType;
        protected string detectorName;
        protected string userName;
        protected PropertyBag propertyBag = new PropertyBag();
        protected List<string> saTypes = new List<string>();
        protected int urlIndex;
        protected Dictionary<string, Dictionary<string, string>> additionalPropertiesMap = new Dictionary<string, Dictionary<string, string>>();

        public AdvancedSaBaseDetectedNode(INode parent, DetectorsDataFound commonDataEntry, DetectedData dataEntry, int urlIndex)
            : base(parent)
        {
            this.dataEntry = dataEntry;
            this.detectorType = commonDataEntry.DetectorType;
            this.detectorName = commonDataEntry.DetectorName;
            this.userName = commonDataEntry.UserName;
            this.urlIndex = urlIndex;
            // The display name is the part after the last backslash; with no backslash the whole
            // path is used.
            this.name = this.dataEntry.P2cPath.Substring(this.dataEntry.P2cPath.LastIndexOf('\\') + 1);
            propertyBag.GetValue += propertyBag_GetPropertyValue;

            // My Documents entries are typed "<DIR>", recent-file entries get no type, and all
            // others use the detector name.
            switch (detectorType)
            {
                case DataType.MyDocuments:
                    saTypes.Add("<DIR>");
                    break;

                case DataType.RecentlyFiles:
                    break;

                default:
                    saTypes.Add(detectorName);
                    break;
            }
        }

        public override NodeCategory Category { get { return NodeCategory.Case; } }

        /// <summary>
        /// Unlisted detector types fall back to the "unknown" icon.
        /// </summary>
        public override string IconName
        {
            get
            {
                switch (detectorType)
                {
                    case DataType.Eudora: return "eudora";

                    case DataType.Exchange: return "Exchange";

                    case DataType.GroupWise: return "Group_Wise";

                    case DataType.LotusNotes: return "Lotus_Notes";

                    case DataType.WinMail: return "winmail";

                    case DataType.Outlook: return "outlookmsg";

                    case DataType.OutlookExpress: return "email";

                    case DataType.TheBat: return "thebat";

                    case DataType.Thunderbird: return "Thunderbird";

                    case DataType.Aol: return "AOL";

                    case DataType.Icq1999: return "chat_isq";

                    case DataType.Icq2003: return "chat_isq2003";

                    case DataType.Icq_6: return "chat_isq";

                    case DataType.Icq_7: return "chat_isq";

                    case DataType.Miranda: return "chat_miranda";

                    case DataType.Msn: return "msn_new";

                    case DataType.Skype: return "chat_skype";

                    case DataType.Trillian: return "chat_trillian";

                    case DataType.Yahoo: return "chat_yahoo";

                    case DataType.Firefox: return "firefox";

                    case DataType.InternetExplorer: return "internet_explorer";

                    case DataType.Chrome: return "chrome";

                    case DataType.MyDocuments: return "folder";

                    default: return "unknown";
                }
            }
        }

        protected override PropertyBag PropertyBag
        {
            get { return this.propertyBag; }
        }

        public override string Name { get { return this.name; } }

        public override string URLName
        {
            // The per-category index is appended so that nodes with the same base URL name still
            // get distinct URLs.
            get { return base.URLName + this.urlIndex.ToString(); }
        }

        /// <summary>
        /// Unhooks the handler added in the constructor so the bag no longer refers to this node.
        /// </summary>
        public override void Dispose()
        {
            if (this.propertyBag != null)
            {
                this.propertyBag.GetValue -= propertyBag_GetPropertyValue;
            }
            base.Dispose();
        }

        protected virtual void FillProperties()
        {
            // Locks on the bag so property lists are not filled while another thread reads or
            // fills them.
            Threading.Monitor.Enter(this.propertyBag);
            try
            {
                this.propertyBag.Properties.Add(new PropertySpec("Name", typeof(string), BaseContainerNode.resourceManager.GetHeader("Properties.AdvancedSa.SACategory"), null, this.name));
                // Falls back to an empty string when the constructor added no type, as for recent
                // files.
                this.propertyBag.Properties.Add(new PropertySpec("Type", typeof(string), BaseContainerNode.resourceManager.GetHeader("Properties.AdvancedSa.SACategory"), null, (this.saTypes.Count > 0) ? this.saTypes[0] : ""));
                this.propertyBag.Properties.Add(new PropertySpec(BaseContainerNode.resourceManager.GetHeader("Properties.AdvancedSa.Path"), typeof(string), BaseContainerNode.resourceManager.GetHeader("Properties.AdvancedSa.SACategory"), null, this.dataEntry.P2cPath));
                this.propertyBag.Properties.Add(new PropertySpec(BaseContainerNode.resourceManager.GetHeader("Properties.AdvancedSa.UserName"), typeof(string), BaseContainerNode.resourceManager.GetHeader("Properties.AdvancedSa.SACategory"), null, this.userName));
                // The status label is looked up by the ExistStatus name, so each enum value needs
                // a matching resource header.
                this.propertyBag.Properties.Add(new PropertySpec(BaseContainerNode.resourceManager.GetHeader("Properties.AdvancedSa.Status"), typeof(string), BaseContainerNode.resourceManager.GetHeader("Properties.AdvancedSa.SACategory"), null,
                    BaseContainerNode.resourceManager.GetHeader("Properties.AdvancedSa." + this.dataEntry.ExistStatus.ToString())));
            }
            finally
            {
                Threading.Monitor.Exit(this.propertyBag);
            }
        }

        protected virtual void GetPropertyValue(object sender, PropertySpecEventArgs e)
        {
            e.Value = e.Property.DefaultValue;
        }

        /// <summary>
        /// Exceptions from subclass overrides are passed to the model instead of escaping into the
        /// property grid.
        /// </summary>
        private void propertyBag_GetPropertyValue(object sender, PropertySpecEventArgs e)
        {
            try
            {
                GetPropertyValue(sender, e);
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
        }


        protected void AddAdditionalProperty(string fsName, string fsPropertyName, string saPropertyName)
        {
            if (!this.additionalPropertiesMap.ContainsKey(fsName))
            {
                this.additionalPropertiesMap.Add(fsName, new Dictionary<string, string>());
            }
            // Dictionary.Add throws if the same file-system property is mapped twice for one file
            // system.
            additionalPropertiesMap[fsName].Add(BaseContainerNode.resourceManager.GetHeader("Properties." + fsName + "." + fsPropertyName), BaseContainerNode.resourceManager.GetHeader("Properties.AdvancedSa." + saPropertyName));
        }

        /// <summary>
        /// Returns null when the node is neither NTFS nor FAT or when nothing was mapped for its
        /// file system.
        /// </summary>
        protected Dictionary<string, string> GetAdditionalPropertyNames(INode node)
        {
            Dictionary<string, string> addPropertyNames = null;

            string fsType = this.GetFSNodeType(node);
            if (fsType != null)
            {
                additionalPropertiesMap.TryGetValue(fsType, out addPropertyNames);
            }
            return addPropertyNames;
        }

        private string GetFSNodeType(INode node)
        {
            // NTFS is checked before FAT, so a node tagged with both counts as NTFS.
            if (NodeTypeAttribute.ContainsNodeType(node, "NTFS"))
                return "NTFS";
            if (NodeTypeAttribute.ContainsNodeType(node, "FAT"))
                return "FAT";
            return null;
        }

        /// <summary>
        /// Changes dataEntry.P2cPath in place, so a second call would prefix it again.
        /// </summary>
        protected void BuildFullP2cPath()
        {
            Model.Case currentCase;
            Model.Model.MainModel.GetActiveCaseThrow(out currentCase);
            // Takes the path of the great-grandparent node, switches it to backslashes and removes
            // the case name plus its separator, e.g. "Case1/Disk/Vol" becomes "Disk\Vol" before
            // the entry path is added.
            StringBuilder fullPath = new StringBuilder(this.Parent.Parent.Parent.NamePath);
            fullPath.Replace('/', '\\');
            string name = currentCase.CaseNode.Name;
            fullPath.Remove(0, name.Length + 1);
            fullPath.Append('\\');
            fullPath.Append(this.dataEntry.P2cPath);
            this.dataEntry.P2cPath = fullPath.ToString();
        }

        public DataType DataType { get { return this.detectorType; } }

        public virtual string RealUrl
        {
            get
            {
                return null;
            }
        }
    }
}
