/*
 * Wraps one stored Bookmark record and the IDataProvider that persists it as a tree node that
 * creates no reader of its own. The constructor fills a property bag with read-only specs and
 * hooks a GetValue handler that answers each lookup from the current bookmark fields, so shown
 * values track later edits. UpdateBookmark writes to the provider first, then copies the changed
 * fields into the in-memory record, logs the differences and raises an update. DeleteSelf deletes
 * the row, detaches the node from its parent, notifies the parent and then disposes, which unhooks
 * the handler and empties the bag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using dorlafen.Interfaces.CaseDB;
using P2CModel.NodesLogic;
using P2CModel.Utils;
using UtilsLib.PropertyUtils;

namespace P2CModel.Nodes
{
    /// <summary>
    /// Bookmark
    /// </summary>
    public class BookmarkNode : BaseContainerNode
    {
        #region BaseContainerNode Overrides

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            // Base disposal runs first; the bag is then unhooked, because the GetValue delegate
            // holds a reference to this node, and the null field makes a second Dispose skip this
            // block and PropertyBag return null.
            base.Dispose();
            if (propertyBag != null)
            {
                propertyBag.GetValue -= new PropertySpecEventHandler(propertyBag_GetValue);
                propertyBag.Properties.Clear();
                propertyBag = null;
            }
        }

        /// <summary>
        /// Create line reader class
        /// </summary>
        /// <returns>Reader class</returns>
        protected override IReader CreateReader()
        {
            // No reader is supplied, unlike BookmarkFolderNode, whose reader lists child folders
            // and bookmarks from the provider.
            return null;
        }

        #endregion
        #region CTORs

        /// <summary>
        /// Bookmark
        /// </summary>
        Bookmark bookmark;

        /// <summary>
        /// DB provider
        /// </summary>
        IDataProvider provider;

        /// <summary>
        /// Current property bag
        /// </summary>
        PropertyBag propertyBag = new PropertyBag();

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="parentNode">Parent Node</param>
        public BookmarkNode(NodesLogic.INode parentNode, IDataProvider provider, Bookmark bookmark) : base(parentNode)
        {
            this.provider = provider;
            // The bookmark must be assigned before FillPropertyBag, because the Name, URL and
            // Description getters it calls read straight from this record.
            this.bookmark = bookmark;
            // The handler is attached before the specs are added, so every spec is answered from
            // live data from the start.
            propertyBag.GetValue += new PropertySpecEventHandler(propertyBag_GetValue);
            FillPropertyBag();
            // The node starts unchecked, and only then is the parent, cast to BaseContainerNode
            // (null if it is another node type), passed to UpdateParentChecks.
            checkState = NodeCheckState.Unchecked;
            UpdateParentChecks(parentNode as BaseContainerNode);
        }

        #endregion
        #region INode Overrides

        /// <summary>
        /// Get node visibility flag
        /// </summary>
        public override bool CanView
        {
            get { return false; }
        }

        /// <summary>
        /// Get node category type
        /// </summary>
        public override NodesLogic.NodeCategory Category
        {
            get { return NodesLogic.NodeCategory.Case; }
        }

        /// <summary>
        /// Get node icon name
        /// </summary>
        public override string IconName
        {
            get { return "bookmark"; }
        }

        /// <summary>
        /// Get property bag
        /// </summary>
        protected override PropertyBag PropertyBag
        {
            get { return propertyBag; }
        }

        /// <summary>
        /// Get name of line
        /// </summary>
        public override string Name
        {
            get { return bookmark.Name; }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return bookmark.Description; }
        }

        /// <summary>
        /// Data
        /// </summary>
        public string Data
        {
            get { return bookmark.AttachedData; }
        }

        /// <summary>
        /// Get Source
        /// </summary>
        public string Source
        {
            get { return bookmark.Source; }
        }

        /// <summary>
        /// Get URL, overrides
        /// </summary>
        public override string URL
        {
            get { return bookmark.URL; }
        }

        /// <summary>
        /// Get list of source URLs in this node
        /// </summary>
        public List<string> SourceURL
        {
            // The list is built from the stored URL by URLHelper.GetFullURLs on every read;
            // nothing is cached here.
            get { return URLHelper.GetFullURLs(bookmark.URL); }
        }

        /// <summary>
        /// URL datatype
        /// </summary>
        public Bookmark.BookmarkDataType Datatype
        {
            get 
            { 
                return bookmark.DataType; 
            }
        }

        #endregion
        #region Bookmark Methods

        /// <summary>
        /// Delete self
        /// </summary>
        public void DeleteSelf()
        {
            // remove self
            provider.DeleteBookmark(bookmark.Id);
            // The database row is deleted before the node leaves the tree; the parent's Nodes
            // collection is locked for the removal, the same object that BookmarkFolderNode locks
            // when it adds or moves nodes.
            Trace.WriteLine(string.Format(
                "Bookmark \"{0}\" was deleted", bookmark.Name), strCategoryBookmarks);
            lock (Parent.Nodes)
                Parent.Nodes.Remove(this);

            BaseContainerNode bNode = Parent as BaseContainerNode;
            // Only a BaseContainerNode parent gets the OnRemove notification.
            if (bNode != null)
            {
                bNode.OnRemove(this);
            }

            // Disposal comes last, so the parent is notified while the property bag is still
            // attached.
            this.Dispose();
        }

        /// <summary>
        /// Update bookmark values
        /// </summary>
        public void UpdateBookmark(int folderId, string name, string url, string description, string source)
        {
            // All four flags are taken before any field changes, because the new values are copied
            // into the record only inside the logging block below.
            bool nameChange = bookmark.Name != name;
            bool urlChange = bookmark.URL != url;
            bool sourceChange = bookmark.Source != source;
            bool descriptionChange = bookmark.Description != description;

            // BookmarkModified is refreshed on every call, even when nothing differs, while the
            // provider receives the existing attached data, creation time and data type unchanged;
            // folderId goes to the provider only and is not copied into the in-memory record.
            bookmark.BookmarkModified = System.DateTime.Now;
            provider.UpdateBookmark(bookmark.Id, folderId, name, url, description, source, bookmark.AttachedData, bookmark.BookmarkCreated, bookmark.DataType);

            if (nameChange || urlChange || sourceChange || descriptionChange)
            {
                System.Text.StringBuilder logMsg = new System.Text.StringBuilder();
                // The header uses the old name, since Name is reassigned further down; renaming
                // "A" to "B" logs Bookmark ":A" was updated: followed by a tab-indented Name: B
                // line.
                logMsg.Append("Bookmark \":");
                logMsg.Append(this.bookmark.Name);
                logMsg.Append("\" was updated:");
                if (nameChange)
                {
                    logMsg.Append("\r\n\tName: ");
                    logMsg.Append(name);
                    this.bookmark.Name = name;
                }
                if (urlChange)
                {
                    logMsg.Append("\r\n\tURL: ");
                    logMsg.Append(url);
                    this.bookmark.URL = url;
                }
                if (sourceChange)
                {
                    logMsg.Append("\r\n\tSource: ");
                    logMsg.Append(source);
                    this.bookmark.Source = source;
                }
                if (descriptionChange)
                {
                    logMsg.Append("\r\n\tDescription: ");
                    // Line breaks are flattened to spaces so the description stays on one log
                    // line; the tabs become four spaces at the Trace call.
                    logMsg.Append(description.Replace("\r\n", " ").Replace("\n", " "));
                    this.bookmark.Description = description;
                }
                Trace.WriteLine(logMsg.Replace("\t", "    ").ToString(), strCategoryBookmarks);
                
            }
            // Listeners are told of an update even when no field changed.
            OnUpdate();
        }

        #endregion
        #region PropertyBag handling

        /// <summary>
        /// Fill in properties
        /// </summary>
        void FillPropertyBag()
        {
            // Each spec's default value is a snapshot taken at fill time; displayed values come
            // from propertyBag_GetValue, and ReadOnlyAttribute keeps a property grid from editing
            // them.
            PropertySpec name = new PropertySpec(strName, typeof(string), strCategory, null, Name);
            name.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
            propertyBag.Properties.Add(name);

            PropertySpec urlSpec = new PropertySpec(strURL, typeof(string), strCategory, null, URL);
            urlSpec.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
            propertyBag.Properties.Add(urlSpec);

            PropertySpec descriptionSpec = new PropertySpec(strDescription, typeof(string), strCategory, null, Description);
            descriptionSpec.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
            propertyBag.Properties.Add(descriptionSpec);

            PropertySpec createdSpec = new PropertySpec(strCreated, typeof(System.DateTime), strCategoryTime, null, bookmark.BookmarkCreated);
            createdSpec.Attributes = new System.Attribute[] { new System.ComponentModel.ReadOnlyAttribute(true) };
            propertyBag.Properties.Add(createdSpec);

            PropertySpec modifiedSpec = new PropertySpec(strModified, typeof(System.DateTime), strCategoryTime, null, bookmark.BookmarkModified);
            modifiedSpec.Attributes = new System.Attribute[] { new System.ComponentModel.ReadOnlyAttribute(true) };
            propertyBag.Properties.Add(modifiedSpec);

            // An attached-data entry appears only when the data is not the empty string.
            if (bookmark.AttachedData != "")
            {
                PropertySpec dataSpec = new PropertySpec(strData, typeof(string), strCategoryAdditional, null, bookmark.AttachedData);
                dataSpec.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
                propertyBag.Properties.Add(dataSpec);
            }

            PropertySpec sourceSpec = new PropertySpec(strSource, typeof(string), strCategory, null, bookmark.Source);
            sourceSpec.Attributes = new System.Attribute[] { new System.ComponentModel.ReadOnlyAttribute(true) };
            propertyBag.Properties.Add(sourceSpec);

            // Each data property becomes its own spec under the strCategoryDates header, keyed by
            // its Key; two pairs with the same key give two specs that both resolve to the first
            // pair's value.
            if (bookmark.DataProperties != null)
            {
                foreach (KeyPair kp in bookmark.DataProperties)
                {
                    PropertySpec dsl = new PropertySpec(kp.Key, typeof(string), strCategoryDates, null, kp.Value);
                    dsl.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
                    propertyBag.Properties.Add(dsl);
                }
            }
        }

        /// <summary>
        /// Lookups match the property's display name against the resource headers in a fixed order,
        /// so a data property whose key equals one of those headers receives the fixed field's
        /// value, not its own.
        /// </summary>
        void propertyBag_GetValue(object sender, PropertySpecEventArgs e)
        {
            if (e.Property.Name == strName)
            {
                e.Value = this.Name;
            }
            else if (e.Property.Name == strURL)
            {
                e.Value = this.URL;
            }
            else if (e.Property.Name == strDescription)
            {
                e.Value = this.Description;
            }
            else if (e.Property.Name == strCreated)
            {
                e.Value = this.bookmark.BookmarkCreated;
            }
            else if (e.Property.Name == strModified)
            {
                e.Value = this.bookmark.BookmarkModified;
            }
            else if (e.Property.Name == strData)
            {
                e.Value = this.bookmark.AttachedData;
            }
            else if (e.Property.Name == strSource)
            {
                e.Value = this.bookmark.Source;
            }
            else
            {
                // Any other name is searched among the data properties; the first matching key
                // wins, and e.Value is left untouched when no key matches.
                foreach (KeyPair kp in this.bookmark.DataProperties)
                {
                    if (kp.Key == e.Property.Name)
                    {
                        e.Value = kp.Value;
                        break;
                    }
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Get record Id
        /// </summary>
        public int Id
        {
            get
            {
                return this.bookmark.Id;
            }
        }

        /// <summary>
        /// Get bookmark
        /// </summary>
        public Bookmark Bookmark
        {
            get { return bookmark; }
        }

        /// <summary>
        /// Category
        /// </summary>
        static string strCategory = resourceManager.GetHeader("Bookmark.PropertiesCategory.CommonInfo");

        /// <summary>
        /// Category for time
        /// </summary>
        static string strCategoryTime = resourceManager.GetHeader("Bookmark.PropertiesCategory.AccessTimes");

        /// <summary>
        /// Category for dates
        /// </summary>
        static string strCategoryDates = resourceManager.GetHeader("Bookmark.FileProperties");

        /// <summary>
        /// Category for additional info
        /// </summary>
        static string strCategoryAdditional = resourceManager.GetHeader("Bookmark.PropertiesCategory.AdditionalInfo");

        /// <summary>
        /// Property name
        /// </summary>
        static string strName = resourceManager.GetHeader("Bookmark.Name");

        /// <summary>
        /// Property name
        /// </summary>
        static string strURL = resourceManager.GetHeader("Bookmark.URL");

        /// <summary>
        /// Property name
        /// </summary>
        static string strDescription = resourceManager.GetHeader("Bookmark.Description");

        /// <summary>
        /// Property name
        /// </summary>
        static string strData = resourceManager.GetHeader("Bookmark.Data");

        /// <summary>
        /// Property name
        /// </summary>
        static string strCreated = resourceManager.GetHeader("Bookmark.Created");

        /// <summary>
        /// Property name
        /// </summary>
        static string strModified = resourceManager.GetHeader("Bookmark.Modified");


        /// <summary>
        /// Property name
        /// </summary>
        static string strSource = resourceManager.GetHeader("Bookmark.Source");

        /// <summary>
        /// Category for logging
        /// </summary>
        private static string strCategoryBookmarks = resourceManager.GetHeader("Bookmarks");

        #endregion
    }
}
