/*
 * Shows the child nodes ("attachments") of one current node in a sortable list inside a dockable
 * panel, and offers a context menu to bookmark, export or list them. ShowAttach picks the node,
 * subscribes to its Update and Disposed events, and either fills the list at once or starts an
 * asynchronous read. The node's Update event is marshalled to the UI thread and triggers the
 * refill, and its Disposed event raises SelfHide. After every fill, selection parameters stored by
 * ParseParameters are applied by matching item URL names. The nested AttachControl owns the list
 * view, reports selection and double-click to ExplorerManager, and restyles itself on global
 * colour and font changes until OnFormClose unsubscribes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommanderControlLib.Controls;
using CommanderControlLib.Forms;
using CommanderControlLib.NodeControls;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.ListControls;
using BraviDex.Controls;
using DevExpress.XtraEditors;
using P2CModel;
using P2CModel.Nodes;
using P2CModel.NodesLogic;
using dorlafen.Interfaces;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.SQLite;
using P2CModel.Model;

using static CommanderControlLib.Common;
namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Dock panel wrapper around AttachControl; it tracks one node at a time and implements the
    /// IDockViewer members PanelId, Caption, Image, NotAvailableImage and ParseParameters.
    /// </summary>
    public class AttachContentControl : XtraUserControl, IDockViewer, IDockPanel
    {
        /// <summary>
        /// Raised on the UI thread when the displayed node is disposed, so the host can hide this
        /// panel.
        /// </summary>
        public delegate void SelfHideDelegate();
        public event SelfHideDelegate SelfHide;

        /// <summary>
        /// Raised by ShowAttach before it switches to a different node; the constructor subscribes
        /// a handler that forwards to ExplorerManager.OnHideThumbnails.
        /// </summary>
        public delegate void HideThumbnailsRequestDelegate();
        public event HideThumbnailsRequestDelegate HideThumbnailsRequest;

        /// <summary>
        /// One menu shared by every list item; which entries it contains is fixed at construction
        /// by the license state.
        /// </summary>
        protected readonly ContextMenuStrip contextMenu = new ContextMenuStrip();

        /// <summary>
        /// The node whose children are listed; it stays null until ShowAttach and is reset to null
        /// by Unhook.
        /// </summary>
        private AttachControl attachControl;
        /// <summary>
        /// Taken from the node when it is an IDetectManagerProvider; any previous manager is
        /// stopped before each refill and the new one is restarted afterwards.
        /// </summary>
        private IDetectManager detectManager;
        private INode node;

        private ToolStripMenuItem 
            menuItemAddBookmark,
            menuItemExportAll,
            menuItemAcquireStream,
            menuItemExportMD5,
            menuItemStorageStream;

        private IContainer components;

        private Image image = ImageKeeper.GetIcon("attach").ToBitmap();
        /// <summary>
        /// Pending selection keys such as att0, att1, held until the child list is filled and
        /// cleared once applied.
        /// </summary>
        private Dictionary<string, string> parametersToParse = new Dictionary<string, string>();
        private bool isTrial = true;

        public AttachContentControl()
        {
            InitializeComponent();
            Text = ResourceManager.GetHeader("AttachContent.Attachments");
            Dock = DockStyle.Fill;

            attachControl = new AttachControl();
            attachControl.Dock = DockStyle.Fill;
            // The control subscribes to its own event, so raising HideThumbnailsRequest always
            // reaches ExplorerManager, plus any outside subscribers.
            HideThumbnailsRequest += attachControl_HideThumbnailsRequest;
            SuspendLayout();
            Controls.Add(attachControl);
            ResumeLayout(false);

            // The registration status is read only once; in trial mode the acquire, export-all and
            // MD5 items are never added, so only Add Bookmark is offered.
            isTrial = P2CModel.NativeWrappers.LicenseInfo.RegistrationStatus == P2CModel.NativeWrappers.RegistrationStatus.Trial;

            menuItemAddBookmark = new ToolStripMenuItem(
                ResourceManager.GetHeader("Bookmarks.AddBookmark"),
                ImageKeeper.GetImage("addbookmark"),this.AddBookmark);

            menuItemExportAll = new ToolStripMenuItem(
                ResourceManager.GetHeader("EmailView.menuItemExportAll"),
                ImageKeeper.GetImage("export"),this.ExportAll);

            menuItemAcquireStream = new ToolStripMenuItem(
                ResourceManager.GetHeader("Acquiring.AcquireStream"),
                ImageKeeper.GetImage("export"), this.AcquireStream);

            // Unlike the other items, this one gets no icon, and its Click handler is attached
            // separately.
            menuItemExportMD5 = new ToolStripMenuItem(ResourceManager.GetHeader("EmailView.menuItemExportMD5"));
            menuItemExportMD5.Click += this.ExportMD5;
            // Opening recomputes which file-only items are visible for the current selection each
            // time the menu is shown.
            contextMenu.Opening += this.contextMenu_Opening;

            this.contextMenu.Items.Add(menuItemAddBookmark);
            if (!isTrial)
            {
                this.contextMenu.Items.Add(menuItemAcquireStream);
                this.contextMenu.Items.Add(menuItemExportAll);
                this.contextMenu.Items.Add(menuItemExportMD5);
            }
            // The menu is attached to the inner list view, so it opens when the user right-clicks
            // list rows rather than the panel background.
            this.attachControl.SetContextMenu(this.contextMenu);
        }

        /// <summary>
        /// Detaches the nested control from the static Config events when the window handle goes
        /// away, so the global configuration stops holding references to it.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            attachControl.OnFormClose();

            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Returns null, not an empty collection, when the list has no rows; ExportAll checks for
        /// both null and zero.
        /// </summary>
        private INodeCollection GetAllAttaches()
        {
            if (attachControl.ListView.Items.Count == 0)
            {
                return null;
            }

            INodeCollection nodes = new INodeCollection();
            foreach (BaseListNode item in attachControl.ListView.Items)
            {
                nodes.Add(item.INode);
            }

            return nodes;
        }       


        /// <summary>
        /// Returns null when nothing is selected; otherwise it returns the nodes behind every
        /// selected row, in SelectedItems order.
        /// </summary>
        private INodeCollection GetSelectedAttaches()
        {
            if (attachControl.ListView.SelectedIndices.Count == 0)
            {
                return null;
            }

            INodeCollection nodes = new INodeCollection();
            foreach (BaseListNode item in attachControl.ListView.SelectedItems)
            {
                nodes.Add(item.INode);
            }

            return nodes;
        }

        /// <summary>
        /// Only the first selected row counts, so with a multi-selection this returns that row's
        /// node and ignores the rest.
        /// </summary>
        private INode GetSelectedAttach()
        {
            if (attachControl.ListView.SelectedIndices.Count == 0)
            {
                return null;
            }

            return ((BaseListNode)attachControl.ListView.SelectedItems[0]).INode;
        }

        private void attachControl_HideThumbnailsRequest()
        {
            ExplorerManager.OnHideThumbnails();
        }

        /// <summary>
        /// Paired with Unhook; ShowAttach calls Unhook on the old node before assigning and hooking
        /// the new one, so handlers are never attached twice.
        /// </summary>
        private void Hook()
        {
            if (node != null)
            {
                node.Disposed += this.attach_Disposed;
                node.Update += this.attach_Update;
            }
        }

        /// <summary>
        /// Besides removing both handlers, this clears the node field, which ShowAttach then
        /// overwrites.
        /// </summary>
        private void Unhook()
        {
            if (node != null)
            {
                node.Disposed -= attach_Disposed;
                node.Update -= attach_Update;
                node = null;
            }
        }

        /// <summary>
        /// May be raised on a reader thread; Invoke runs the refill synchronously on the UI thread.
        /// It is skipped when no handle exists yet, and the supress and waitForAll flags are not
        /// used.
        /// </summary>
        private void attach_Update(ICallUpdatable self, bool supress, bool waitForAll)
        {
            if (IsHandleCreated)
            {
                Invoke(new ICallUpdatableDelegate(this.Inv_attach_Update), new object[] { self });
            }
        }

        private void Inv_attach_Update(ICallUpdatable self)
        {
            try
            {
                lock (this)
                {
                    // Drops updates from a node that is no longer the current one, for example
                    // after ShowAttach switched nodes between the raise and the marshalled call.
                    if (self != node)
                    {
                        return;
                    }
                }

                FillAttaches();
            }
            catch (Exception e)
            {
                GuiManager.ProcessException(e);
            }
        }

        /// <summary>
        /// Unhook runs on the raising thread before marshalling, so by the time Inv_attach_Disposed
        /// runs, the node field is already null.
        /// </summary>
        private void attach_Disposed(ICallDisposable self)
        {
            Unhook();
            if (IsHandleCreated)
            {
                Invoke(new ICallDisposableDelegate(this.Inv_attach_Disposed), new object[] { self });
            }
        }

        private void Inv_attach_Disposed(ICallDisposable self)
        {
            try
            {
                if (SelfHide != null)
                {
                    SelfHide();
                }
            }
            catch (Exception e)
            {
                GuiManager.ProcessException(e);
            }
        }

        /// <summary>
        /// Rebuilds both columns and rows for the current node. Order: stop the old detection,
        /// clear the list, add new columns, copy the children under BeginUpdate, apply pending
        /// selection, then start detection on the newly filled list.
        /// </summary>
        private void FillAttaches()
        {
            attachControl.Visible = true;
            ListViewSortedEx listView = attachControl.ListView;

            if (detectManager != null)
            {
                detectManager.StopDetection();
                detectManager = null;
            }

            if (node is IDetectManagerProvider)
            {
                detectManager = ((IDetectManagerProvider)node).DetectManager;
            }

            listView.Items.Clear();

            listView.Columns.Clear();

            // Columns come from the MainFactory generator for this node, so different node types
            // can produce different column sets.
            foreach (BraviDex.Controls.ListViewSorted.ColumnHeaderSorter item in MainFactory
                .GetColumnsGenerator(this.node).Headers)
            {
                listView.Columns.Add(item);
            }

            try
            {
                ExplorerManager.OnShowNotAvailableThumbnails();

                listView.BeginUpdate();
                // Children are copied into a local collection while holding the lock on
                // node.Nodes, and rows are then built from that copy.
                lock (node.Nodes)
                {
                    INodeCollection nodes = new INodeCollection();
                    if (node != null)
                    {
                        nodes.AddRange(node.Nodes);
                    }
                    
                    foreach (INode childNode in nodes)
                    {
                        // CreateListNode can return null; those children are simply not shown.
                        BaseListNode listItem = MainFactory.CreateListNode(childNode);
                        if (listItem != null)
                        {
                            listView.Items.Add(listItem);
                        }
                    }
                }

                ImageKeeper.SyncronizeImageLists();
            }
            finally
            {
                // Runs even if building rows throws, so BeginUpdate is always balanced and pending
                // selection parameters are still applied to whatever rows were added.
                listView.EndUpdate();

                OnParseParameters();
            }

            if (detectManager != null)
            {
                // The true argument is passed through to the manager's StartDetection as given.
                detectManager.StartDetection(true);
            }
        }

        /// <summary>
        /// Serialised with Monitor on this, the same lock Inv_attach_Update uses for its node
        /// check. Passing the current node again does nothing, so repeated calls don't refill.
        /// Passing null unhooks the old node but leaves the existing rows in the list. When
        /// children are not yet read, StartRead is called and the list is filled later by the
        /// node's Update event.
        /// </summary>
        public void ShowAttach(INode node)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(this, ref lockTaken);

                if (this.node == node)
                {
                    return;
                }

                if (this.HideThumbnailsRequest != null)
                {
                    this.HideThumbnailsRequest();
                }

                Unhook();

                this.node = node;
                if (this.node != null)
                {
                    Hook();
                    if( node.NodesReaded )
                    {
                        FillAttaches();
                    }
                    else
                    {
                        node.StartRead();
                    }
                }
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Builds a query-style URL: the parent URL, then item= and the node's URLName, then one
        /// attN parameter per selected child. Example: selected children a and b give
        /// parent?item=node&amp;att0=a&amp;att1=b, and OnParseParameters reads those att keys back
        /// into a selection. With no selection, the bookmark targets the node itself. A node
        /// without a parent throws, and AddBookmark catches and reports the exception.
        /// </summary>
        private AddBookmarkForm GetAddBokmarkFormForSQLiteNode()
        {
            AddBookmarkForm bookmarkForm = new AddBookmarkForm();
            StringBuilder url = new StringBuilder();

            INodeCollection nodes = GetSelectedAttaches();

            if ((nodes == null) || (nodes.Count == 0))
            {
                bookmarkForm.DataNode = node;
                bookmarkForm.BookmarkName = node.Name;

                if (node.Parent != null)
                {
                    bookmarkForm.URL = string.Format("{0}?item={1}", node.Parent.URL, node.URLName);
                }
                else
                {
                    throw new Exception("Add bookmark failed: node has not parent");
                }
                return bookmarkForm;
            }

            int acNo = 0;
            
            foreach (INode item in nodes)
            {
                url.Append(string.Format("&att{0}={1}",acNo++, item.URLName));
            }

            if (node.Parent != null)
            {
                bookmarkForm.URL = string.Format("{0}?item={1}{2}", node.Parent.URL, node.URLName, url);
            }
            else
            {
                throw new Exception("Add bookmark failed: node has not parent");
            }

            // One selected child gives the name "Row/child" and targets that child; several give
            // "Row (3)" and target the row node itself.
            if (nodes.Count == 1)
            {
                bookmarkForm.BookmarkName = string.Format("{0}/{1}", node.Name, nodes[0].Name);
                bookmarkForm.Data = nodes[0].Name;
                bookmarkForm.DataNode = GetSelectedAttach();
            }
            else if (nodes.Count > 1)
            {
                bookmarkForm.BookmarkName = string.Format("{0} ({1})", node.Name, nodes.Count);
                bookmarkForm.Data = node.Name;
                bookmarkForm.DataNode = node;
            }

            return bookmarkForm;
        }

        /// <summary>
        /// Path-style URL parent/node/child built from the first selected child only; with no
        /// selection, it is parent/node. The name is always the literal "attach".
        /// </summary>
        private AddBookmarkForm GetDefaultAddBokmarkForm()
        {
            AddBookmarkForm bookmarkForm = new AddBookmarkForm();
            StringBuilder sb = new StringBuilder();

            bookmarkForm.BookmarkName = "attach";

            INode item = GetSelectedAttach();
            if (item != null)
            {
                sb.Append(item.URLName);
                bookmarkForm.Data = item.Name;
                bookmarkForm.DataNode = item;
                bookmarkForm.URL = string.Format("{0}/{1}/{2}",
                    node.Parent.URL, node.URLName, sb.ToString());
            }
            else
            {
                bookmarkForm.URL = string.Format("{0}/{1}", node.Parent.URL, node.URLName);
                bookmarkForm.DataNode = node;
            }

            return bookmarkForm;
        }


        /// <summary>
        /// SQLite rows use the query-style URL form, and every other node type uses the path form.
        /// The Source text is the localised header plus the node's NamePath. A bookmark is stored
        /// only when the dialog returns OK, in the folder chosen in the dialog, which is cast to
        /// BookmarkFolderNode.
        /// </summary>
        private void AddBookmark(object sender, EventArgs e)
        {
            try
            {
                AddBookmarkForm bookmarkForm = null;

                if (this.node is SQLite_RowNode)
                {
                    bookmarkForm = GetAddBokmarkFormForSQLiteNode();
                }
                else
                {
                    bookmarkForm = GetDefaultAddBokmarkForm();
                }

                StringBuilder sb = new StringBuilder();

                sb.Append(ResourceManager.GetHeader("Bookmark.SourceEmailContent"));
                sb.Append(": ");
                sb.Append(this.node.NamePath);
                bookmarkForm.Source = sb.ToString();
                

                if (bookmarkForm.ShowDialog() == DialogResult.OK)
                {                    
                    BookmarkFolderNode selectedNode = (BookmarkFolderNode)bookmarkForm.SelectedNode;
                    selectedNode.AddBookmark(
                        bookmarkForm.BookmarkName,
                        bookmarkForm.URL,
                        bookmarkForm.Description,
                        bookmarkForm.Data,
                        bookmarkForm.Source,
                        bookmarkForm.DataType,
                        bookmarkForm.GetPropList());
                }
            }
            catch (Exception ex)
            {
                ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Exports every row regardless of selection; nothing happens when the list is empty.
        /// </summary>
        private void ExportAll(object sender, EventArgs e)
        {
            try
            {
                INodeCollection nc = GetAllAttaches();
                if (nc != null) 
                {
                    if (nc.Count > 0)
                    {
                        ExplorerManager.OnExportData(null, nc);
                    }
                }
            }
            catch (Exception ex)
            {
                ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Same export call as ExportAll, but limited to the selected rows.
        /// </summary>
        private void AcquireStream(object sender, EventArgs e)
        {
            try
            {
                INodeCollection nc = this.GetSelectedAttaches();
                if (nc != null)
                {
                    if (nc.Count > 0)
                    {
                        ExplorerManager.OnExportData(null, nc);
                    }
                }
            }
            catch (Exception ex)
            {
                ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// Passes this control as the sender, so the listing handler can identify which panel asked
        /// for it.
        /// </summary>
        private void ExportMD5(object sender, EventArgs e)
        {
            try
            {
                Common.ExplorerManager.OnCreateListingAttach(this, e);
            }
            catch (Exception ex)
            {
                ExplorerManager.OnProcessException(ex);
            }
        }

        /// <summary>
        /// The acquire and MD5 items are shown only when the first selected node is a
        /// StorageFileNode; with no selection both are hidden. Add Bookmark and Export All are
        /// never hidden here. The local node shadows the field.
        /// </summary>
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                INode node = GetSelectedAttach();

                bool isValidNode = (node as P2CModel.Nodes.Storage.StorageFileNode) != null;

                menuItemAcquireStream.Visible = isValidNode;
                menuItemExportMD5.Visible = isValidNode;
            }
            catch (Exception ex)
            {
                ExplorerManager.OnProcessException(ex);
            }
        }        

        #region IDockViewer Members

        /// <summary>
        /// Fixed identifier the dock host uses to recognise this panel type.
        /// </summary>
        public string PanelId
        {
            get { return "d82503eb-3973-4f81-b13a-2108902ad763"; }
        }

        public string Caption
        {
            get { return this.Text; }
        }
        
        public Image Image
        {
            get 
            {
                return image; 
            }
        }

        public Image NotAvailableImage
        {
            get 
            { 
                return null; 
            }
        }

        /// <summary>
        /// Ignored unless the node is the one currently displayed. The parameters are copied and
        /// applied immediately; if the children are not read yet, OnParseParameters leaves them
        /// pending until FillAttaches applies them.
        /// </summary>
        public void ParseParameters(INode node, Dictionary<string, string> parameters)
        {
            if (node != null)
            {
                if (this.node == node)
                {
                    lock (this.parametersToParse)
                    {
                        this.parametersToParse.Clear();
                        foreach (KeyValuePair<string, string> item in parameters)
                        {
                            this.parametersToParse.Add(item.Key, item.Value);
                        }

                        this.OnParseParameters();
                    }
                }
            }
        }

        /// <summary>
        /// Returns early, keeping the parameters, while children are unread. Otherwise it always
        /// clears the current selection first, so a fill with no pending keys leaves nothing
        /// selected. Only keys starting with "att" select rows; a key like "item" is ignored. The
        /// finally block empties the store, so each set of parameters is applied at most once.
        /// </summary>
        private void OnParseParameters()
        {
            if (!node.NodesReaded)
            {
                return;
            }
            lock (this.parametersToParse)
            {
                try
                {
                    this.ResetSelectAttachments();
                    if (this.parametersToParse.Count == 0)
                    {
                        return;
                    }
                    foreach (string key in this.parametersToParse.Keys)
                    {
                        if (key.StartsWith("att"))
                        {                            
                            this.SelectAttach(this.parametersToParse[key]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
                finally
                {
                    this.parametersToParse.Clear();
                }
            }
        }

        /// <summary>
        /// Selects only the first row whose URLName matches and adds it to the existing selection
        /// without clearing others; a null name selects nothing.
        /// </summary>
        private void SelectAttach(string urlName)
        {
            if (urlName != null)
            {
                foreach (BaseListNode item in this.attachControl.ListView.Items)
                {
                    if (urlName == item.INode.URLName)
                    {
                        item.Selected = true;
                        break;
                    }
                }
            }
        }

        private void ResetSelectAttachments()
        {
            foreach (BaseListNode item in this.attachControl.ListView.Items)
            {
                item.Selected = false;
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ClientSize = new System.Drawing.Size(646, 442);
            this.Name = "AttachContentControl";
            this.ResumeLayout(false);
        }

        #region AttachControl

        /// <summary>
        /// Inner list host exposed through IMultiSelectProvider; the outer control fills its
        /// ListView and supplies its context menu.
        /// </summary>
        public class AttachControl : XtraUserControl, IMultiSelectProvider
        {
            private ListViewSortedEx listView;
            
            public AttachControl()
            {
                this.InitListView();

                this.listView.SelectedIndexChanged += this.ListView_SelectedIndexChanged;
                this.listView.DoubleClick += this.ListView_DoubleClick;

                // These static Config subscriptions stay in place until OnFormClose removes them.
                Common.Config.ColorOptionsChanged += this.ColorOptions_Changed;
                Common.Config.FontSizeOptionsChanged += this.FontSizeOptions_Changed;

                this.SetControlColor(this);
                // Calls the handler directly to apply the current font factor at creation time.
                this.FontSizeOptions_Changed();
            }

            private void InitListView()
            {
				this.listView = new ListViewSortedEx();
				this.listView.AllowColumnReorder = true;
				this.listView.BorderStyle = BorderStyle.None;
				this.listView.CanHideFirstColumn = false;
				this.listView.Dock = DockStyle.Fill;
				this.listView.FullRowSelect = true;
				this.listView.HeaderStyle = ColumnHeaderStyle.None;
				this.listView.HideSelection = false;
				this.listView.Location = new System.Drawing.Point(0, 0);
				this.listView.Name = "listView";
				this.listView.Size = new System.Drawing.Size(280, 171);
				this.listView.TabIndex = 1;
				this.listView.UseCompatibleStateImageBehavior = false;
				this.listView.View = View.Details;
                this.listView.SmallImageList = GuiManager.ImageKeeper.SmallIconsList;
                
                // This base font is what the first FontSizeOptions_Changed call scales.
                this.listView.Font = new Font("Arial Unicode MS", 8.25F);

                this.SuspendLayout();
				this.Controls.Add(this.listView);
				this.ResumeLayout(false);
            }

            /// <summary>
            /// One selected row notifies that row and puts focus back on the list; several rows
            /// report a group selection; an empty selection does nothing.
            /// </summary>
            private void ListView_SelectedIndexChanged(object sender, EventArgs e)
            {
                try
                {
                    if (this.listView.SelectedIndices.Count == 1)
                    {
                        BaseListNode attachNode =
                            (BaseListNode)this.listView.SelectedItems[0];

                        attachNode.OnSelected(this, e);
                        this.listView.Focus();
                    }
                    else if (this.listView.SelectedIndices.Count > 1)
                    {
                        Common.ExplorerManager.OnNodeGroupSelected(this);
                    }
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// Opens a URL only for a single selected container node; other nodes ignore
            /// double-clicks.
            /// </summary>
            private void ListView_DoubleClick(object sender, EventArgs e)
            {
                try
                {
                    if (this.listView.SelectedIndices.Count == 1)
                    {
                        INode selectedNode = ((BaseListNode)this.listView.SelectedItems[0]).INode;
                        if (selectedNode != null && selectedNode.IsContainer)
                        {
                            Common.ExplorerManager.OnOpenURL(selectedNode.URL, false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            private void Inv_FontSizeOptions_Changed()
            {
                try
                {
                    foreach (Control control in this.Controls)
                    {
                        // The list view is scaled once, after its items, below.
                        if (control == this.listView)
                        {
                            continue;
                        }

                        control.Font = Common.UpdateFont(control.Font, Common.Config.FontFactor);
                    }

                    // Each row is scaled from its own current font, so rows with custom fonts keep
                    // their relative sizes.
                    foreach (ListViewItem item in this.listView.Items)
                    {
                        item.Font = Common.UpdateFont(item.Font, Common.Config.FontFactor);
                    }

                    this.listView.Font = Common.UpdateFont(this.listView.Font, Common.Config.FontFactor);
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// Text colour comes from Config for every row, while each row's background comes from
            /// its own node's BackgroundColor.
            /// </summary>
            private void Inv_ColorOptions_Changed()
            {
                try
                {
                    this.SetControlColor(this);

                    foreach (ListViewItem item in this.listView.Items)
                    {
                        item.ForeColor = Common.Config.EMailDataViewerTextColor;
                        item.BackColor = ((BaseListNode)item).INode.BackgroundColor;
                    }
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// Config events can fire on any thread; this marshals the restyle onto the control's
            /// thread with a synchronous Invoke.
            /// </summary>
            private void ColorOptions_Changed()
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new ColorOptionsChangedDelegate(this.Inv_ColorOptions_Changed));
                }
                else
                {
                    this.Inv_ColorOptions_Changed();
                }
            }

            private void FontSizeOptions_Changed()
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new FontSizeOptionsChangedDelegate(this.Inv_FontSizeOptions_Changed));
                }
                else
                {
                    this.Inv_FontSizeOptions_Changed();
                }
            }

            /// <summary>
            /// Recurses through all descendants but never recolours the control passed in.
            /// </summary>
            private void SetControlColor(Control control)
            {
                foreach (Control childControl in control.Controls)
                {
                    childControl.BackColor = Common.Config.DefaultBackgroundColor;
                    childControl.ForeColor = Common.Config.EMailDataViewerTextColor;

                    this.SetControlColor(childControl);
                }
            }

            private INodeCollection GetSelectedAttaches()
            {
                if (this.listView.SelectedIndices.Count == 0)
                {
                    return null;
                }

                INodeCollection nodes = new INodeCollection();
                foreach (BaseListNode item in this.listView.SelectedItems)
                {
                    nodes.Add(item.INode);
                }

                return nodes;
            }

            /// <summary>
            /// Must run before the control is discarded, to detach from the static Config events;
            /// the outer control calls it from OnHandleDestroyed.
            /// </summary>
            public void OnFormClose()
            {
                Common.Config.ColorOptionsChanged -= this.ColorOptions_Changed;
                Common.Config.FontSizeOptionsChanged -= this.FontSizeOptions_Changed;
            }

            public void SetContextMenu(ContextMenuStrip contextMenu)
            {
                this.listView.ContextMenuStrip = contextMenu;
            }

            #region IMultiSelectProvider Members

            /// <summary>
            /// Returns null when nothing is selected, otherwise a new collection on every read.
            /// </summary>
            public INodeCollection SelectedNodes
            {
                get
                {
                    return this.GetSelectedAttaches();
                }
            }

            public ListViewSortedEx ListView
            {
                get
                {
                    return this.listView;
                }
            }

            #endregion
        }

        #endregion
    }
}
