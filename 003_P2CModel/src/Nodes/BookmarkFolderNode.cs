using System;
using System.Collections.Generic;
using System.Diagnostics;
using dorlafen.Interfaces.CaseDB;
using P2CModel.NodesLogic;

namespace P2CModel.Nodes
{
    /// <summary>
    /// Folder for bookmarks
    /// </summary>
    public class BookmarkFolderNode : BaseContainerNode
    {

        /// <summary>
        /// Category for logging
        /// </summary>
        private static string strCategoryBookmarks = resourceManager.GetHeader("Bookmarks");


        #region BookmarkFolderNodeReader

        /// <summary>
        /// Bookmark folder reader
        /// </summary>
        internal class BookmarkFolderNodeReader : BaseContainerNode.BaseContainerNodeReader
        {
            public BookmarkFolderNodeReader(BaseContainerNode node)
                : base(node)
            {
            }

            /// <summary>
            /// Read bookmark folders and bookmarks
            /// </summary>
            protected override void ReadNodes()
            {
                // The reader is built only by CreateReader on a BookmarkFolderNode, so this cast
                // holds.
                BookmarkFolderNode bfNode = (BookmarkFolderNode)node;
                // Clearing first makes a re-read replace the children instead of appending
                // duplicates.
                node.Nodes.Clear();

                // get list of folders
                List<BookmarkFolder> bookmarkFolders = bfNode.provider.GetBookmarkFolders(bfNode.id);
                foreach (BookmarkFolder bookmarkFolder in bookmarkFolders)
                {
                    // Children share this folder's provider, so a provider change reaches the
                    // whole subtree on the next read.
                    node.Nodes.Add(new BookmarkFolderNode(bfNode, bfNode.provider, bookmarkFolder));
                }

                // get list of bookmarks
                List<Bookmark> bookmarks = bfNode.provider.GetBookmarks(bfNode.id);
                foreach (Bookmark bookmark in bookmarks)
                {
                    node.Nodes.Add(new BookmarkNode(bfNode, bfNode.provider, bookmark));
                }
            }
        }

        #endregion
        #region CTORs

        /// <summary>
        /// Set from the folder record, or to a fixed root label when there is no record.
        /// </summary>
        private string name = "";

        /// <summary>
        /// Data provider
        /// </summary>
        IDataProvider provider;

        /// <summary>
        /// Bookmark folder
        /// </summary>
        BookmarkFolder bookmarkFolder;

        /// <summary>
        /// Folder Id
        /// </summary>
        int id;

        /// <summary>
        /// CTOR for root bookmark folder
        /// </summary>
        /// <param name="parentNode">Parent node</param>
        public BookmarkFolderNode(NodesLogic.INode parentNode, IDataProvider provider)
            : this(parentNode, provider, null)
        { }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="parentNode">Parent Node</param>
        /// <param name="bookmarkFolder">Bookmark folder</param>
        public BookmarkFolderNode(NodesLogic.INode parentNode, IDataProvider provider, BookmarkFolder bookmarkFolder)
            : base(parentNode)
        {
            // A null folder marks the root; its id then stays 0, and that 0 is the parent id
            // passed to the provider for top-level folders and bookmarks.
            this.bookmarkFolder = bookmarkFolder;
            this.provider = provider;
            if (this.bookmarkFolder != null)
            {
                this.name = this.bookmarkFolder.Name;
                this.id = this.bookmarkFolder.Id;
            }
            else
            {
                // The root has no record, so UpdateBookmarkFolder would throw on it when it writes
                // to bookmarkFolder.
                this.name = "<ROOT>";
            }
        }

        /// <summary>
        /// Update data provider
        /// </summary>
        internal void UpdateProvider(IDataProvider provider)
        {
            // Children built earlier keep the old provider until the re-read builds them again.
            this.provider = provider;
            BeginReRead();
        }

        #endregion
        #region INode Members

        /// <summary>
        /// Create line reader class
        /// </summary>
        /// <returns>Reader class</returns>
        protected override P2CModel.NodesLogic.IReader CreateReader()
        {
            return new BookmarkFolderNodeReader(this);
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
            get { return "bookmarkfolder"; }
        }

        /// <summary>
        /// Get property bag
        /// </summary>
        protected override UtilsLib.PropertyUtils.PropertyBag PropertyBag
        {
            get { return null; }
        }

        /// <summary>
        /// Get name of line
        /// </summary>
        public override string Name
        {
            get { return name; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Add new node
        /// </summary>
        /// <param name="newNode">Node to add</param>
        private void AddNode(INode newNode)
        {
            // Locks the same collection that the delete and move paths lock before changing it.
            lock (nodes)
            {
                // Keeps every folder ahead of every bookmark. Example: with [F1, B1, B2], a new
                // folder F2 goes in at index 1, giving [F1, F2, B1, B2]; a new bookmark is
                // appended.
                if (newNode is BookmarkFolderNode)
                {
                    // add folders first
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        if (nodes[i] is BookmarkNode)
                        {
                            nodes.Insert(i, newNode);
                            return;
                        }
                    }
                }

                // Reached for bookmarks, or for a folder when there are no bookmarks yet.
                nodes.Add(newNode);
            }
        }

        /// <summary>
        /// Move node to this one from its old parent
        /// </summary>
        /// <param name="node">Node that moved</param>
        /// <param name="oldParent">The old parent node</param>
        public void MoveNode(INode node, BookmarkFolderNode oldParent)
        {
            // The node is taken out of its old parent before it is disposed, so that parent never
            // keeps a disposed child.
            lock (oldParent.Nodes)
            {
                oldParent.Nodes.Remove(node);
            }
            oldParent.OnRemove(node);
            ((IDisposable)node).Dispose();

            // insert node as child
            INode newNode = null;
            if (node is BookmarkFolderNode)
            {
                // Only the record is carried over. The new folder node starts without children and
                // gets them on its own read.
                newNode = new BookmarkFolderNode(this, provider, ((BookmarkFolderNode)node).BookmarkFolder);
            }
            else
            {
                // Anything that is not a folder is cast as a bookmark node; any other node type
                // throws here.
                newNode = new BookmarkNode(this, provider, ((BookmarkNode)node).Bookmark);
            }
            AddNode(newNode);
            OnInsert(newNode);
        }

        /// <summary>
        /// Add bookmark folder
        /// </summary>
        /// <param name="name">Name of folder</param>
        public void AddBookmarkFolder(string name)
        {
            // update database
            int folderId = provider.AddBookmarkFolder(id, name);

            // The log entry is written after the database insert, so a failed insert leaves no
            // trace line and adds no node.
            Trace.WriteLine(string.Format(
                "New bookmark folder \"{0}\" added", name), strCategoryBookmarks);

            // insert node as child
            INode newNode = new BookmarkFolderNode(this, provider, new BookmarkFolder(folderId, id, name));
            this.AddNode(newNode);
            OnInsert(newNode);
        }

        /// <summary>
        /// Update bookmark folder
        /// </summary>
        /// <param name="folderId">Parent folder Id</param>
        /// <param name="name">Name of folder</param>
        public void UpdateBookmarkFolder(int folderId, string name)
        {
            // update database
            provider.UpdateBookmarkFolder(id, folderId, name);
            // Only a real rename is logged, and the old name is logged before it is overwritten.
            if (this.name != name)
            {
                Trace.WriteLine(string.Format(
                    "Bookmark folder \"{0}\" was renamed to \"{1}\"", this.name, name), strCategoryBookmarks);

                this.name = name;
            }
            // Throws on the root folder, because its record is null.
            this.bookmarkFolder.FolderId = folderId;
            this.bookmarkFolder.Name = name;

            // Called even when the name did not change, since the parent id may have changed.
            OnUpdate();
        }

        /// <summary>
        /// Add new bookmark
        /// </summary>
        /// <param name="name">Name of bookmark</param>
        /// <param name="url">URL address</param>
        /// <param name="description">Description</param>
        /// <param name="source">Source </param>
        public void AddBookmark(string name, string url, string description, string data, string source)
        {
            // These overloads pass an empty property list, not null, so the handler for unknown
            // property names can loop over it without a null check.
            AddBookmark(name, url, description, data, source, Bookmark.BookmarkDataType.None, new List<KeyPair>());
        }

        /// <summary>
        /// Add new bookmark
        /// </summary>
        /// <param name="name">Name of bookmark</param>
        /// <param name="url">URL address</param>
        /// <param name="description">Description</param>
        /// <param name="source">Source </param>
        public void AddBookmark(string name, string url, string description, string data, string source, string nodeType)
        {
            AddBookmark(name, url, description, data, source, Bookmarks.Tools.BookmarkUtils.GetBookmarkDataType(nodeType), new List<KeyPair>());
        }

        /// <summary>
        /// Add new bookmark
        /// </summary>
        /// <param name="name">Name of bookmark</param>
        /// <param name="url">URL address</param>
        /// <param name="description">Description</param>
        /// <param name="source">Bookmark source (module name that created this bookmark)</param>
        public void AddBookmark(string name, string url, string description, string data, string source, Bookmark.BookmarkDataType dataType)
        {
            AddBookmark(name, url, description, data, source, dataType, new List<KeyPair>());
        }

        /// <summary>
        /// Add new bookmark
        /// </summary>
        /// <param name="name">Name of bookmark</param>
        /// <param name="url">URL address</param>
        /// <param name="description">Description</param>
        /// <param name="source">Bookmark source (module name that created this bookmark)</param>
        public void AddBookmark(string name, string url, string description, string data, string source, Bookmark.BookmarkDataType dataType, List<KeyPair> dataProperties)
        {
            // update database
            int bookmarkId = provider.AddBookmark(id, name, url, description, data, source, dataType, dataProperties);

            System.Text.StringBuilder logMsg = new System.Text.StringBuilder();
            logMsg.Append(string.Format(resourceManager.GetMessage("Bookmark.Added"), name, url, source));
            // Description and data must not be null; an empty value just leaves that part out.
            // Line breaks are replaced with spaces so each detail stays on one indented log line.
            if (description.Length > 0)
            {
                logMsg.Append("\r\n\t" + resourceManager.GetMessage("Bookmark.Added.Description"));
                logMsg.Append(description.Replace("\r\n", " ").Replace("\n", " "));
            }
            if (data.Length > 0)
            {
                logMsg.Append("\r\n\t" + resourceManager.GetMessage("Bookmark.Added.Data"));
                logMsg.Append(data.Replace("\r\n", " ").Replace("\n", " "));
            }
            // Tabs are turned into four spaces only after the whole message is built.
            Trace.WriteLine(logMsg.Replace("\t", "    ").ToString(), strCategoryBookmarks);

            // insert node as child
            Bookmark bookmark = new Bookmark();
            bookmark.Id = bookmarkId;
            bookmark.Name = name;
            bookmark.URL = url;
            bookmark.Description = description;
            bookmark.AttachedData = data;
            bookmark.FolderId = id;
            bookmark.Source = source;
            bookmark.DataType = dataType;
            // These times are local, from this machine, not values read back from the database.
            bookmark.BookmarkCreated = System.DateTime.Now;
            bookmark.BookmarkModified = System.DateTime.Now;
            bookmark.DataProperties = dataProperties;

            INode newNode = new BookmarkNode(this, provider, bookmark);
            lock (nodes)
            {
                // Appended directly rather than through AddNode; bookmarks always belong after the
                // folders, so the result is the same.
                nodes.Add(newNode);
            }

            OnInsert(newNode);
        }

        /// <summary>
        /// Delete self
        /// </summary>
        public void DeleteSelf()
        {
            // remove self
            provider.DeleteBookmarkFolder(id);
            // The database row is deleted before the tree changes, so if the provider throws, the
            // node stays in the tree.
            Trace.WriteLine(string.Format(
                "Bookmark folder \"{0}\" was deleted", name), strCategoryBookmarks);
            if (Parent != null)
            {
                lock (Parent.Nodes)
                {
                    Parent.Nodes.Remove(this);
                }
                BaseContainerNode bNode = Parent as BaseContainerNode;
                if (bNode != null)
                {
                    bNode.OnRemove(this);
                }
            }

            // Child nodes are not deleted one by one here; call DeleteChilds first if each child
            // should be logged and removed.
            this.Dispose();
        }

        /// <summary>
        /// Delete childs
        /// </summary>
        /// <param name="recursive">Delete subfolders recursively</param>
        public void DeleteChilds(bool recursive)
        {
            // Iterates over a copy, because each DeleteSelf removes the child from the live
            // collection.
            NodesLogic.INodeCollection childs = new NodesLogic.INodeCollection(nodes);
            foreach (INode node in childs)
            {
                // update database
                if (node is BookmarkFolderNode)
                {
                    // When not recursive, subfolders are skipped and only the bookmarks directly
                    // in this folder are deleted.
                    if (recursive)
                    {
                        ((BookmarkFolderNode)node).DeleteSelf();
                    }
                }
                if (node is BookmarkNode)
                {
                    ((BookmarkNode)node).DeleteSelf();
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get folder Id
        /// </summary>
        public int Id
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>
        /// Get bookmark folder
        /// </summary>
        public BookmarkFolder BookmarkFolder
        {
            get { return bookmarkFolder; }
        }

        #endregion
    }
}
