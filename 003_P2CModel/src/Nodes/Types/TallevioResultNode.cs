/*
 * Node types that show Tallevio hash-database matches for an indexed item. TallevioResultNode
 * looks through the active case's hash root nodes for the Tallevio root whose hash id bit is set
 * in the item's link mask, then asks that root for result info by the item's MD5.
 * TallevioViewNodeCollection wraps a list of view records as TallevioViewNode children numbered
 * from 1. Each TallevioViewNode lazily builds a read-only property bag from its record and, where
 * the record's data provider has them, from the product details.
 */
using System;
using System.Collections.Generic;
using P2CModel.NodesLogic;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Nodes.Hashes;
using UtilsLib.PropertyUtils;
using P2CModel.Model;
using dorlafen.Interfaces;

namespace P2CModel.Nodes.Types
{
    [NodeType("Index")]
    public class TallevioResultNode : IndexResultNode
    {
        public TallevioResultNode(INode parentNode, IndexResultData indexResult, IDataProvider provider)
            : base(parentNode, indexResult, provider)
        { }

        /// <summary>
        /// Returns the result info of the first TallevioRootNode whose attached hash id is flagged
        /// in IndexResult.ExternalLink, looked up by this item's MD5. Example: an id of 3 tests
        /// mask 8, so an ExternalLink of 10 (binary 1010) matches while 5 (binary 0101) does not.
        /// </summary>
        public List<TallevioResultInfo> GetTallevioResultInfo()
        {
            Case caseObj;
            Model.Model.MainModel.GetActiveCaseThrow(out caseObj);

            // Read is called before walking Nodes so that the hash root's children are loaded.
            caseObj.HashesRootNode.Read();

            // The foreach casts every child to DatabaseRootNode, so a child of any other type
            // throws InvalidCastException; the as-test below then skips roots that are not
            // Tallevio roots.
            foreach (DatabaseRootNode rootNode in caseObj.HashesRootNode.Nodes)
            {
                TallevioRootNode wsRootNode = rootNode as TallevioRootNode;
                if (wsRootNode != null)
                {
                    if (((1 << wsRootNode.AttachedHash.Id) & IndexResult.ExternalLink) != 0)
                    {
                        return wsRootNode.GetResultInfo(IndexResult.MD5);
                    }
                }
            }
            // Reached when no TallevioRootNode has its bit set, so callers must handle null.
            return null;
        }
    }

    /// <summary>
    /// Leaf node for one view record: it has no reader and no children, and its properties come
    /// only from the property bag.
    /// </summary>
    [NodeType("Index")]
    [NodeType("DuplicateURL")]
    public class TallevioViewNode : BaseContainerNode
    {
        /// <summary>
        /// Starts empty and is filled on first access through PropertyBag; Dispose sets it to null.
        /// </summary>
        PropertyBag propertyBag = new PropertyBag();

        private TallevioViewRecord viewRecord;

        /// <summary>
        /// Number given by the owning collection; in this class it is read only by URLName, to make
        /// the name distinct.
        /// </summary>
        private int uniqueId;

        public TallevioViewNode(INode parentNode, TallevioViewRecord viewRecord, int uniqueId)
            : base(parentNode)
        {
            this.uniqueId = uniqueId;
            this.viewRecord = viewRecord;
            // Every property read is answered by propertyBag_GetValue, which hands back the value
            // that AddProperty stored as the spec's default.
            propertyBag.GetValue += new PropertySpecEventHandler(propertyBag_GetValue);
        }

        public override void Dispose()
        {
            base.Dispose();

            // After this block propertyBag is null, so the PropertyBag getter must not run
            // afterwards, because lock on a null reference throws ArgumentNullException.
            if (propertyBag != null)
            {
                // Removing a fresh delegate instance works because delegates compare equal by
                // target and method.
                propertyBag.GetValue -= new PropertySpecEventHandler(propertyBag_GetValue);
                propertyBag.Properties.Clear();
                propertyBag = null;
            }
        }

        protected override IReader CreateReader()
        {
            return null;
        }

        public override bool IsContainer
        {
            get { return false; }
        }

        public override NodeCategory Category
        {
            get { return NodeCategory.Types; }
        }

        public override string IconName
        {
            get { return "document"; }
        }

        protected override PropertyBag PropertyBag
        {
            get
            {
                // Checking the count and filling inside the same lock keeps two threads from both
                // filling the bag and adding each property twice.
                lock(propertyBag)
                {
                    if (propertyBag.Properties.Count == 0)
                    {
                        FillPropertyBag();
                    }
                }
                return propertyBag;
            }
        }

        public override string Name
        {
            get {return viewRecord.FileName;}
        }

        // Add unique id to the name to load view
        public override string URLName
        {
            // For FileName "a.exe" and uniqueId 3 this gives "a.exe_3".
            get { return String.Format("{0}_{1}", viewRecord.FileName, uniqueId); }
        }

        /// <summary>
        /// A null value becomes an empty string so that val.GetType() has an object to work on;
        /// each property is added read-only, with its value held as the spec's default value.
        /// </summary>
        private void AddProperty(string name, string category, object val)
        {
            if (val == null)
            {
                val = "";
            }
            PropertySpec propSpec = new PropertySpec(name, val.GetType(), category, "", val);
            propSpec.Attributes = new Attribute[] {new System.ComponentModel.ReadOnlyAttribute(true)};
            propertyBag.Properties.Add(propSpec);
        }

        internal static string strFileCategory      = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.FileCategory");
        internal static string strProductCategory   = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.ProductCategory");
        internal static string strCategoryHashes    = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.CategoryHashes");
        internal static string strName              = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.FileName");
        internal static string strSize              = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.FileSize");
        internal static string strMD5               = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.MD5");
        internal static string strSHA1              = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.SHA1");
        internal static string strProductName       = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.ProductName");
        internal static string strProductVersion    = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.ProductVersion");
        internal static string strProductSystem     = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.ProductSystem");
        internal static string strProductManufacturer=resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.ProductManufacturer");
        internal static string strProductDescription= resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.ProductDescription");
        internal static string strProductHomepage   = resourceManager.GetHeader("Nodes.TallevioViewNode.Properties.ProductHomepage");

        /// <summary>
        /// Adds the name, the size and the hashes first, then looks up product fields through the
        /// record's data provider by ProductId. When the provider returns no info, only the
        /// record's own ProductName is shown, and it goes under the file category instead of the
        /// product one.
        /// </summary>
        private void FillPropertyBag()
        {
            AddProperty(strName, strFileCategory, viewRecord.FileName);
            AddProperty(strSize, strFileCategory, viewRecord.FileSize.ToString());

            AddProperty(strMD5, strCategoryHashes, viewRecord.Md5);
            AddProperty(strSHA1, strCategoryHashes, viewRecord.Sha1);

            TallevioProductInfo productInfo = viewRecord.DataProvider.GetProductInfo(viewRecord.ProductId);
            if (productInfo == null)
            {
                AddProperty(strProductName, strFileCategory, viewRecord.ProductName);
                return;
            }

            AddProperty(strProductName, strProductCategory, productInfo.Name);
            AddProperty(strProductVersion, strProductCategory, productInfo.Version);
            AddProperty(strProductSystem, strProductCategory, productInfo.OpSystem);
            AddProperty(strProductDescription, strProductCategory, productInfo.Description);
            AddProperty(strProductManufacturer, strProductCategory, productInfo.Manufacturer);
            AddProperty(strProductHomepage, strProductCategory, productInfo.Homepage);
        }

        private void propertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            try
            {
                // Any failure here goes to the model's exception handler instead of propagating to
                // the caller.
                e.Value = e.Property.DefaultValue;
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
        }

        public TallevioViewRecord RecordData
        {
            get { return viewRecord; }
        }
    }

    /// <summary>
    /// Root container built directly from a list of view records; it has no parent, no reader and
    /// no properties.
    /// </summary>
    [NodeType("Index")]
    public class TallevioViewNodeCollection : BaseContainerNode
    {
        private bool hasThumbnails = false;

        static string strName = resourceManager.GetHeader("Nodes.ReportResultsNode.Name");

        public TallevioViewNodeCollection(System.Collections.ArrayList viewRecords)
            : base(null)
        {
            int count = 0;

            // Each element is cast to TallevioViewRecord, and the pre-increment numbers the
            // children from 1, so the first node gets id 1.
            foreach (TallevioViewRecord record in viewRecords)
            {
                nodes.Add(new TallevioViewNode(this, record, ++count));
            }

            // Set once nodes holds a node for every record.
            nodesReaded = true;
        }

        public bool HasThumbnails
        {
            get { return hasThumbnails; }
        }

        protected override IReader CreateReader()
        {
            return null;
        }
     
        public override NodeCategory Category
        {
            get { return NodeCategory.Types; }
        }

        public override string IconName
        {
            get { return "indexreport"; }
        }
        protected override PropertyBag PropertyBag
        {
            get { return null; }
        }
        public override string Name
        {
            get { return strName; }
        }
    }
}
