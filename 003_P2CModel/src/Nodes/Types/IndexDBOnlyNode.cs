/*
 * Presents items and folders known only from the active case's index database as browsable nodes.
 * A node built from an IndexResultData is a leaf item. Its constructor asks the case provider for
 * the URL, path and thumbnail, works out type descriptions and decodes the thumbnail, and its
 * property bag is filled on first access. A node built from an IndexFolder is a container, whose
 * reader asks the provider for the folder's indexed items and subfolders and adds child nodes of
 * both kinds. Access to the cached item list is serialized by syncIndex and access to the type
 * lists by syncTypes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using P2CModel.NodesLogic;
using P2CModel.NativeWrappers;
using P2CModel.Model;
using System.ComponentModel;
using dorlafen.Interfaces;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Utils;
using UtilsLib.PropertyUtils;
using System.IO;

namespace P2CModel.Nodes.Types
{
    public class IndexDBOnlyNode : BaseContainerNode, IIndexedFolderNode, IIndexedItemNode, IDetectingNode
    {
        /// <summary>
        /// Cached result of SelectByFolder for this node's URL. Null means it has not been queried
        /// yet, and the reader sets it back to null to force a fresh query.
        /// </summary>
        private List<IndexResultData> indexResults;
        private IndexResultData indexResult;
        private string urlName = "unknown";
        private string url;
        private string name = "unkwnown";
        private List<int> types;
        private List<string> strTypes;
        /// <summary>
        /// Icon of the first non-zero detected type. When it is null, IconName falls back to folder
        /// or docmissing.
        /// </summary>
        private string detectedIconName;
        private IndexFolder indexFolder;
        private object syncIndex = new object();
        private object syncTypes = new object();
        private PropertyBag propertyBag = new PropertyBag();
        private Image thumbnail;
        /// <summary>
        /// Color used by item nodes; folder nodes take the color passed to their constructor.
        /// </summary>
        private System.Drawing.Color color = Model.Model.MainModel.Config.MissingItemColor;

        /// <summary>
        /// URL and path are fetched from the provider before urlName, url and name are copied, so
        /// url holds the value just fetched.
        /// </summary>
        public IndexDBOnlyNode(INode parentNode, IndexResultData indexResult)
                : base(parentNode)
        {
            this.indexResult = indexResult;
            Case _case;
            Model.Model.MainModel.GetActiveCaseThrow(out _case);
            _case.Provider.GetIndexResultParameters(this.indexResult.Id
                                        , out this.indexResult.URL
                                        , out this.indexResult.Path
                                        , out this.indexResult.Thumbnail);
            urlName = indexResult.URLName;
            url = indexResult.URL;
            name = indexResult.Name;
            CheckTypes();
            // The decoded bitmap is copied into a new Bitmap so it no longer depends on the
            // MemoryStream disposed at the end of the using block. A buffer that cannot be decoded
            // is logged as a warning and leaves the node without a thumbnail.
            if (this.indexResult.Thumbnail != null)
            {
                try
                {
                    using (MemoryStream stream = new MemoryStream(this.indexResult.Thumbnail))
                    {
                        using (Bitmap source = new Bitmap(stream))
                        {
                            thumbnail = new Bitmap(source);
                        }
                    }
                }
                catch (Exception exception)
                {
                    System.Diagnostics.Trace.WriteLine(new Exception("Wrong thumbnail buffer for \"" + Name + "\"", exception)
                        , resourceManager.GetHeader("CommonLog.Category.Warning"));
                }
            }
            // Every value read from the bag is answered by propertyBag_GetValue from the spec's
            // default value.
            propertyBag.GetValue += new PropertySpecEventHandler(propertyBag_GetValue);
        }
        public IndexDBOnlyNode(INode parentNode, IndexFolder indexFolder)
            : this(parentNode, indexFolder, Model.Model.MainModel.Config.MissingItemColor)
        { }

        /// <summary>
        /// The URL name is the text after the last slash, so a/b/c gives c. A URL with no slash
        /// leaves urlName as "unknown".
        /// </summary>
        public IndexDBOnlyNode(INode parentNode, IndexFolder indexFolder, Color color)
            : base(parentNode)
        {
            this.indexFolder = indexFolder;
            this.color = color;
            int lastIndexOf = indexFolder.URL.LastIndexOf("/");
            if (lastIndexOf != -1)
            {
                urlName = indexFolder.URL.Substring(lastIndexOf + 1);
            }
            url = indexFolder.URL;
            name = indexFolder.Name;
        }

        protected override IReader CreateReader()
        {
            return new IndexDBOnlyNodeReader(this);
        }

        /// <summary>
        /// Only folder nodes have children.
        /// </summary>
        public override bool IsContainer
        {
            get
            {
                return indexFolder != null;
            }
        }
        public override System.Drawing.Color Color { get { return color; } }
        public override NodeCategory Category { get { return NodeCategory.Case; } }
        /// <summary>
        /// A detected type icon wins, then folder for folder nodes, then docmissing for items with
        /// no detected type.
        /// </summary>
        public override string IconName
        {
            get
            {
                if (detectedIconName != null)
                {
                    return detectedIconName;
                }
                if (indexFolder != null)
                {
                    return "folder";
                }
                return "docmissing";
            }
        }

        /// <summary>
        /// Item nodes fill the bag on the first read while it is still empty. Folder nodes have no
        /// indexResult and keep an empty bag.
        /// </summary>
        protected override PropertyBag PropertyBag
        {
            get
            {
                lock (propertyBag)
                {
                    if (propertyBag.Properties.Count == 0 && indexResult != null)
                    {
                        FillPropertyBag();
                    }
                }
                return propertyBag;
            }
        }


        public override string Name { get { return name; } }
        public override string URLName { get { return urlName; } }
        public override string URL { get { return url; } }

        /// <summary>
        /// Unsubscribing with a new delegate instance works because delegates for the same method
        /// on the same target compare equal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (thumbnail != null)
            {
                thumbnail.Dispose();
                thumbnail = null;
            }
            if (propertyBag != null)
            {
                propertyBag.GetValue -= new PropertySpecEventHandler(propertyBag_GetValue);
                propertyBag.Properties.Clear();
                propertyBag = null;
            }
        }
        /// <summary>
        /// A null value is replaced by an empty string so its runtime type can be taken. The value
        /// is stored as the spec's default, which is what propertyBag_GetValue returns, and the
        /// property is marked read-only.
        /// </summary>
        private void AddProperty(string name, string category, object val)
        {
            if (val == null)
            {
                val = "";
            }
            PropertySpec spec = new PropertySpec(name, val.GetType(), category, "", val);
            spec.Attributes = new Attribute[] { new ReadOnlyAttribute(true) };
            propertyBag.Properties.Add(spec);
        }
        private void FillPropertyBag()
        {
            AddProperty(IndexResultNode.strName, IndexResultNode.strCategory, indexResult.Name);
            AddProperty(IndexResultNode.strPath, IndexResultNode.strCategory, indexResult.Path);
            AddProperty(IndexResultNode.strSize, IndexResultNode.strCategory, indexResult.Size);
            AddProperty(IndexResultNode.strURL, IndexResultNode.strCategory, indexResult.URL);

            // Type descriptions are joined with "; " and the trailing separator is dropped, so A
            // and B give "A; B".
            StringBuilder builder = new StringBuilder();
            foreach (string dTypeVal in StrTypes)
            {
                builder.Append(dTypeVal);
                builder.Append("; ");
            }
            if (builder.Length > 2)
            {
                builder.Remove(builder.Length - 2, 2);
            }
            AddProperty(IndexResultNode.strType, IndexResultNode.strCategory, builder.ToString());
            AddProperty(IndexResultNode.strMD5, IndexResultNode.strCategoryHashes, indexResult.MD5);
            AddProperty(IndexResultNode.strSHA1, IndexResultNode.strCategoryHashes, indexResult.SHA1);

            // Each date is added only when the index holds it, so missing dates leave no empty
            // rows.
            if (indexResult.CreationTime.HasValue)
            {
                AddProperty(IndexResultNode.strCreationTime, IndexResultNode.strCategoryDates, indexResult.CreationTime.Value);
            }
            if (indexResult.LastAccessTime.HasValue)
            {
                AddProperty(IndexResultNode.strLastAccessTime, IndexResultNode.strCategoryDates, indexResult.LastAccessTime.Value);
            }
            if (indexResult.LastModificationTime.HasValue)
            {
                AddProperty(IndexResultNode.strLastModificationTime, IndexResultNode.strCategoryDates, indexResult.LastModificationTime.Value);
            }
            // The attribute flags are added as a group, with a flag telling the parser whether the
            // storage type name starts with FAT.
            propertyBag.Properties.AddRange(FileAttributesParser.AddToPropertyBag(
                                            (uint)indexResult.FileAttributes
                                            , resourceManager.GetHeader("Nodes.Properties.Category.FileAttributes")
                                            , indexResult.StorageType.StartsWith("FAT")).ToArray());
        }
        /// <summary>
        /// Exceptions are reported to the model rather than passed on to whoever reads the bag.
        /// </summary>
        private void propertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            try
            {
                e.Value = e.Property.DefaultValue;
            }
            catch (Exception exc)
            {
                Model.Model.MainModel.OnProcessException(exc);
            }
        }

        internal class IndexDBOnlyNodeReader : BaseContainerNodeReader
        {
            public IndexDBOnlyNodeReader(BaseContainerNode node)
                : base(node)
            { }

            /// <summary>
            /// Holds syncIndex for the whole read. ItemIndexed takes the same lock again, which a
            /// C# lock allows on the same thread. Resetting indexResults makes ItemIndexed query
            /// the provider afresh for this folder.
            /// </summary>
            protected override void ReadNodes()
            {
                IndexDBOnlyNode node = (IndexDBOnlyNode)this.node;
                lock (node.syncIndex)
                {
                    List<IndexDBOnlyNode> indexNodes = new List<IndexDBOnlyNode>();
                    List<IndexDBOnlyNode> indexFolderNodes = new List<IndexDBOnlyNode>();
                    node.indexResults = null;
                    Dictionary<string, IndexResultData> namesDictionary = new Dictionary<string, IndexResultData>();
                    if (node.ItemIndexed)
                    {
                        foreach (IndexResultData item in node.indexResults)
                        {
                            indexNodes.Add(new IndexDBOnlyNode(node, item));
                            // Each item name is recorded so that a subfolder with the same last
                            // URL segment is skipped below. A repeated URL name among the items
                            // keeps the last item recorded.
                            namesDictionary[item.URLName] = item;
                        }
                    }
                    List<IndexFolder> indexFolders = null;
                    // The subfolder query runs only while a case is active. If no case is active,
                    // indexFolders stays null and the read ends with CaseClosedException before
                    // any child is added.
                    Model.Model.MainModel.ActiveCaseInterlockedAccess((_case) =>
                        {
                            if (_case != null)
                            {
                                indexFolders = _case.Provider.GetSubfolders(node.URL);
                            }
                        }
                        );
                    if (indexFolders == null)
                    {
                        throw new CaseClosedException();
                    }
                    if (indexFolders.Count > 0)
                    {
                        foreach (IndexFolder item in indexFolders)
                        {
                            int indexOfLastSlash = item.URL.LastIndexOf("/");
                            // A subfolder is skipped when its URL has no slash or when an item in
                            // this folder has the same name, so that name is not listed again as a
                            // folder. Subfolders keep this node's color.
                            if (indexOfLastSlash != -1 && !namesDictionary.ContainsKey(item.URL.Substring(indexOfLastSlash + 1)))
                            {
                                indexFolderNodes.Add(new IndexDBOnlyNode(node, item, node.color));
                            }
                        }
                    }
                    // Folders are added before items, so they come first in the child list.
                    node.nodes.AddRange(indexFolderNodes);
                    node.nodes.AddRange(indexNodes);
                }
            }
        }

        /// <summary>
        /// Queries the provider only while the cache is null and then reuses the list. Returns true
        /// when the folder has at least one indexed item.
        /// </summary>
        public bool ItemIndexed
        {
            get
            {
                lock (syncIndex)
                {
                    if (indexResults == null)
                    {
                        Case _case;
                        Model.Model.MainModel.GetActiveCaseThrow(out _case);
                        indexResults = _case.Provider.SelectByFolder(URL);
                    }
                    return indexResults.Count > 0;
                }
            }
        }
        public IndexResultData IndexResult { get { return indexResult; } }
        public bool IsPersist
        {
            get { return false; }
        }
        public bool IsP2cStorage
        {
            get { return false; }
        }

        public bool IsDetected
        {
            get { return true; }
        }
        /// <summary>
        /// Builds both type lists once, under syncTypes. Zero entries are kept in types but get no
        /// description, and only the first non-zero type sets the icon. An item with no non-zero
        /// type gets strUnknown, and a folder node gets the Folder header instead.
        /// </summary>
        private void CheckTypes()
        {
            lock (syncTypes)
            {
                if (types == null)
                {
                    types = new List<int>();
                    strTypes = new List<string>();
                    if (indexResult != null)
                    {
                        foreach (int type in indexResult.Types)
                        {
                            types.Add(type);
                            if (type != 0)
                            {
                                strTypes.Add(DetectHelper.GetDescription(type));
                                if (detectedIconName == null)
                                {
                                    detectedIconName = DetectHelper.GetIconName(type);
                                }
                            }
                        }
                        if (strTypes.Count == 0)
                        {
                            strTypes.Add(strUnknown);
                        }
                    }
                    else
                    {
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
            get
            {
                CheckTypes();
                return strTypes;
            }
        }
        public event DetectedDelegate Detected;

        public Image Thumbnail
        {
            get { return thumbnail; }
        }
        public bool HasThumbnail
        {
            get { return thumbnail != null; }
        }


        public void SetDetectData(IDetectManager detectManager, IEnumerable<int> types, Image thumbnail, long size, bool hasThumbnail)
        {
        }
        /// <summary>
        /// Folder nodes report zero.
        /// </summary>
        public long Size
        {
            get
            {
                if (indexResult != null)
                {
                    return indexResult.Size;
                }
                return 0;
            }
        }
        public bool IsIndexFolder
        {
            get { return indexFolder != null; }
        }
        public IndexFolder IndexFolder
        {
            get { return indexFolder; }
        }
    }
}
