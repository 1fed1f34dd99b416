using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using dorlafen.Interfaces;
using dorlafen.Interfaces.Email;
using CommanderControlLib.Forms;
using CommanderControlLib.NodeControls;
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.ListControls;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraEditors;
using P2CModel;
using P2CModel.Model;
using P2CModel.NativeWrappers;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using Tarpan;
using UtilsLib.Utills;
using Control = System.Windows.Forms.Control;
using BraviDex.Controls;
using BraviDex.Controls.Email;
using static BraviDex.Controls.ListViewSorted;

namespace CommanderControlLib.Controls
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Text;
    using UtilsLib;

    /// <summary>
    /// Dock-panel wrapper that owns exactly one EmailControl and passes its public display and
    /// parameter calls to it.
    /// </summary>
    public class EmailContentControl : XtraUserControl, IDockViewer, IDockPanel
    {
        /// <summary>
        /// The child viewer that does all the email work; it is created in the constructor and
        /// never replaced.
        /// </summary>
        private EmailControl emailControl;

        /// <summary>
        /// Both panel images are loaded once per instance and returned unchanged by
        /// NotAvailableImage and Image.
        /// </summary>
        private System.Drawing.Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.emailViewerDisabled.png");
        private System.Drawing.Image image = Common.ImageKeeper.GetImage("Viewers.emailViewer.png");
        /// <summary>
        /// Designer component container; Dispose disposes it only when it is not null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// InitializeComponent runs first so the designer settings (size, back color, scale mode)
        /// are in place before the child is added. The caption comes from resources and is also
        /// what Caption returns.
        /// </summary>
        public EmailContentControl()
        {
            this.InitializeComponent();

            Dock = DockStyle.Fill;

            Text = Common.ResourceManager.GetHeader("EmailContent.EmailData");
            emailControl = new EmailControl();
            emailControl.Dock = DockStyle.Fill;
            // The child's request to hide thumbnails is passed straight to the explorer manager by
            // the handler below.
            emailControl.HideThumbnailsRequest += new EmailBaseControl.HideThumbnailsRequestDelegate(emailControl_HideThumbnailsRequest);
            // SuspendLayout and ResumeLayout(false) around the add batch the layout work, and
            // false means no layout pass is forced at once.
            SuspendLayout();

            Controls.Add(emailControl);

            ResumeLayout(false);
        }
        private void emailControl_HideThumbnailsRequest()
        {

            Common.ExplorerManager.OnHideThumbnails();
        }
        /// <summary>
        /// Hands the message to the child viewer; cleanThumbnails is passed through unchanged.
        /// </summary>
        public void ShowEmail(IEmailMessage messageNode, bool cleanThumbnails)
        {
            emailControl.ShowEmail(messageNode, cleanThumbnails);
        }
        /// <summary>
        /// The node must be an NEMX_MessageNode or null, because another IEmailMessage
        /// implementation makes the cast throw InvalidCastException. A null node passes the cast
        /// and is then ignored by the child.
        /// </summary>
        public void ParseParameters(IEmailMessage node, Dictionary<string, String> parameters)
        {
            emailControl.ParseParameters((NEMX_MessageNode)node, parameters);
        }


        /// <summary>
        /// Returns the message the child is currently showing, cast to NEMX_MessageNode; a null
        /// message stays null.
        /// </summary>
        public P2CModel.Nodes.Storage.NEMX.NEMX_MessageNode MessageNode
        {
            get
            {
                return (P2CModel.Nodes.Storage.NEMX.NEMX_MessageNode)emailControl.MessageNode;
            }
        }

        /// <summary>
        /// Email viewer with context-menu actions, attachment list handling and URL-parameter
        /// navigation on top of EmailBaseControl. It also exposes the selected attachments as a
        /// node collection for multi-select consumers.
        /// </summary>
        public class EmailControl : EmailBaseControl, IMultiSelectProvider
        {
            private ToolStripMenuItem menuItemAddBookmark;
            private ToolStripMenuItem menuItemExport;
            private ToolStripMenuItem menuItemExportAll;
            private ToolStripMenuItem menuItemAcquireStream;
            private ToolStripMenuItem menuItemOpenEmbeddedEmail;
            private ToolStripMenuItem menuItemPrint;
            private ToolStripMenuItem menuItemExportMD5;
            /// <summary>
            /// Detection manager of the current message's attachment collection. It is stopped and
            /// cleared before each refill and when a new email is shown, so only one manager runs
            /// at a time.
            /// </summary>
            private IDetectManager detectManager;
            /// <summary>
            /// Read once in the constructor; it decides which menu items are added and is not
            /// rechecked afterwards.
            /// </summary>
            private bool isTrial;
            private object sync = new object();

            /// <summary>
            /// Buffer of URL parameters waiting to be applied. All access is under a lock on the
            /// dictionary itself.
            /// </summary>
            private Dictionary<string, string> parametersToParse =
                new Dictionary<string, string>();

            /// <summary>
            /// Maps each attachment node that implements IDetectingNode to its list item. It is
            /// rebuilt under a lock on the dictionary in OnFillAttaches.
            /// </summary>
            private Dictionary<INode, BaseListNode> itemsMap =
                new Dictionary<INode, BaseListNode>();

            #region Contructors
            /// <summary>
            /// Creates the context-menu items with their click handlers, adds them to the menu,
            /// wires the list and configuration events, applies the current color and font
            /// settings, and subscribes Enter on the sub-controls.
            /// </summary>
            public EmailControl()
                : base(Common.GuiManager)
            {
                isTrial = LicenseInfo.RegistrationStatus == RegistrationStatus.TRIAL;

                menuItemAddBookmark = new ToolStripMenuItem(Common.ResourceManager.GetHeader("Bookmarks.AddBookmark"), Common.ImageKeeper.GetImage("addbookmark"), AddBookmark);
                menuItemExport = new ToolStripMenuItem(Common.ResourceManager.GetHeader("EmailExportWizard.menuItemExport"), Common.ImageKeeper.GetImage("export"), ExportEmbedded);
                menuItemExportAll = new ToolStripMenuItem(Common.ResourceManager.GetHeader("EmailView.menuItemExportAll"), Common.ImageKeeper.GetImage("export"), ExportAll);
                menuItemAcquireStream = new ToolStripMenuItem(Common.ResourceManager.GetHeader("Acquiring.AcquireStream"), Common.ImageKeeper.GetImage("export"), AcquireStream);
                menuItemOpenEmbeddedEmail = new ToolStripMenuItem(Common.ResourceManager.GetHeader("EmailView.menuItemOpenEmbeddedEmail"), Common.ImageKeeper.GetImage("document"), OpenEmbedded);
                menuItemPrint = new ToolStripMenuItem(Common.ResourceManager.GetHeader("menuItemPrint"), Common.ImageKeeper.GetImage("print"), PrintEmbed);
                // This item is created without an image, so its click handler is attached on the
                // next line instead of through the constructor.
                menuItemExportMD5 = new ToolStripMenuItem(Common.ResourceManager.GetHeader("EmailView.menuItemExportMD5"));
                menuItemExportMD5.Click += new EventHandler(ExportMD5);

                // Full menu order is open embedded email, add bookmark, acquire stream, export,
                // export all, print and export MD5. In trial mode only open embedded email, add
                // bookmark and print are added.
                contextMenu.Items.Add(menuItemOpenEmbeddedEmail);
                contextMenu.Items.Add(menuItemAddBookmark);
                if (!isTrial)
                {
                    contextMenu.Items.Add(menuItemAcquireStream);
                    contextMenu.Items.Add(menuItemExport);
                    contextMenu.Items.Add(menuItemExportAll);
                }

                contextMenu.Items.Add(menuItemPrint);

                if (!isTrial)
                {
                    contextMenu.Items.Add(menuItemExportMD5);
                }

                // Selection and double-click on the attachment list drive node selection and the
                // opening of embedded content.
                emailAttachControl.ListView.SelectedIndexChanged += new EventHandler(this.ListView_SelectedIndexChanged);
                emailAttachControl.ListView.DoubleClick += new EventHandler(this.ListView_DoubleClick);

                // These subscriptions hold a reference to this control in Common.Config until
                // OnFormClose removes them.
                Common.Config.ColorOptionsChanged += new ColorOptionsChangedDelegate(this.ColorOptions_Changed);
                Common.Config.FontSizeOptionsChanged += new FontSizeOptionsChangedDelegate(this.FontSizeOptions_Changed);

                // Applying the colors and fonts now makes the control match the current settings
                // before the first change event arrives.
                SetControlColor(this);
                FontSizeOptions_Changed();
                Hook();
            }
            #endregion

            #region Main Control Handlers
            /// <summary>
            /// UnHook removes one Enter subscription per sub-control and Hook adds one back, so the
            /// number of subscriptions Hook made is unchanged after the base call. The
            /// explorer-manager wiring that follows is undone by control_Leave, so Enter and Leave
            /// must stay paired or the global handlers would pile up.
            /// </summary>
            protected override void control_Enter(object sender, EventArgs e)
            {
                UnHook();
                base.control_Enter(sender, e);
                Hook();
                // EmailRTFControl is tested before the general TextBoxBase case. Both text cases
                // wire Select All, while the attachment control gets only copy and bookmark.
                if (sender is EmailRTFControl)
                {
                    Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.EmailControl, true, null);

                    Common.ExplorerManager.ViewerSelectAllClick += base.SelectAll;

                }
                else if (sender is TextBoxBase)
                {
                    Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.EmailRichBox, true, null);

                    Common.ExplorerManager.ViewerSelectAllClick += base.SelectAll;
                }

                // Copy and bookmark commands are wired for every sender, including the attachment
                // control.
                Common.ExplorerManager.ViewerCopyClick += base.Copy;
                Common.ExplorerManager.ViewerAddBookmarsData += AddBookmark;
            }

            /// <summary>
            /// Mirrors control_Enter. Select All is removed only for the text senders, and copy and
            /// bookmark are removed for every sender, matching what Enter added.
            /// </summary>
            protected override void control_Leave(object sender, EventArgs e)
            {
                if (sender is EmailRTFControl)
                {
                    Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.EmailControl, false, null);
                    Common.ExplorerManager.OnViewerTextChange(SelectViewerMenu.EmailControl, false);

                    Common.ExplorerManager.ViewerSelectAllClick -= base.SelectAll;
                }
                else if (sender is TextBoxBase)
                {
                    Common.ExplorerManager.OnViewerTextChange(SelectViewerMenu.EmailRichBox, false);
                    Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.EmailRichBox, false, null);


                    Common.ExplorerManager.ViewerSelectAllClick -= base.SelectAll;
                }
                else if (sender is EmailAttachControl)
                {
                    Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.EmailControl, false, null);
                }

                Common.ExplorerManager.ViewerCopyClick -= base.Copy;
                Common.ExplorerManager.ViewerAddBookmarsData -= AddBookmark;

            }

            /// <summary>
            /// The sender is cast to TextBoxBase, so this handler must only be attached to text
            /// controls or the cast throws. A selection length of zero reports no text, which turns
            /// off the text-dependent commands for that viewer.
            /// </summary>
            protected override void control_SelectionChanged(object sender, EventArgs e)
            {
                TextBoxBase tbx = (TextBoxBase)sender;
                bool isChange = tbx.SelectionLength > 0;
                if (isChange)
                {
                    if (sender is EmailRTFControl)
                    {
                        Common.ExplorerManager.OnViewerTextChange(SelectViewerMenu.EmailControl, true);
                    }
                    else
                    {
                        Common.ExplorerManager.OnViewerTextChange(SelectViewerMenu.EmailRichBox, true);
                    }
                }
                else
                {
                    if (sender is EmailRTFControl)
                    {
                        Common.ExplorerManager.OnViewerTextChange(SelectViewerMenu.EmailControl, false);
                    }
                    else
                    {
                        Common.ExplorerManager.OnViewerTextChange(SelectViewerMenu.EmailRichBox, false);
                    }
                }
            }
            #endregion

            #region AttachControl Handlers
            /// <summary>
            /// Handles three cases. With exactly one item selected, the item is told it was
            /// selected, an attachment without content gets an information box, and focus goes back
            /// to the list. With several items selected, the whole group is reported through this
            /// provider. With nothing selected and an empty list, the message node itself becomes
            /// the selected node. Nothing selected in a non-empty list does nothing.
            /// </summary>
            private void ListView_SelectedIndexChanged(object sender, EventArgs e)
            {
                try
                {
                    if (emailAttachControl.ListView.SelectedIndices.Count == 1)
                    {
                        Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.EmailControl, true, null);

                        BaseListNode selectNode = (BaseListNode)emailAttachControl.ListView.SelectedItems[0];
                        selectNode.OnSelected(this, e);
                        if (selectNode.INode is NEMX_AttachmentNode)
                        {
                            NEMX_AttachmentNode node1 = selectNode.INode as NEMX_AttachmentNode;
                            if (node1.NoContent)
                            {
                                MessageBox.Show(
                                    Common.ResourceManager.GetHeader("NEMX_AttachmentNode.NoContent"),
                                    Common.ResourceManager.GetHeader("Information"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            }
                        }
                        // Focus goes back to the list, which the information box above may have
                        // taken.
                        emailAttachControl.ListView.Focus();
                    }
                    else if (emailAttachControl.ListView.SelectedIndices.Count > 1)
                    {
                        Common.ExplorerManager.OnNodeGroupSelected(this);
                    }
                    else if (emailAttachControl.ListView.Items.Count == 0)
                    {
                        Common.ExplorerManager.OnNodeSelected((INode)emailMessage);
                    }
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// A double-clicked embedded message opens in the mail content view, and a container
            /// attachment opens through its URL. Any other attachment, or a multiple selection, is
            /// ignored.
            /// </summary>
            private void ListView_DoubleClick(object sender, EventArgs e)
            {
                try
                {
                    if (emailAttachControl.ListView.SelectedIndices.Count == 1)
                    {
                        INode node1 = ((BaseListNode)emailAttachControl.ListView.SelectedItems[0]).INode;
                        if (node1 is NEMX_MessageNode)
                        {
                            Common.ExplorerManager.OnShowMailContent(this, (NEMX_MessageNode)node1);
                        }
                        else
                        {
                            NEMX_AttachmentNode node2 = node1 as NEMX_AttachmentNode;
                            if (node2 != null && node2.IsContainer)
                            {
                                Common.ExplorerManager.OnOpenURL(node1.URL, false);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }
            #endregion
            #region Handlers

            /// <summary>
            /// Recolors every descendant of the given control but not the control itself, and skips
            /// the whole subtree under panelForLine. For example, calling it with this colors all
            /// nested text boxes and lists except panelForLine and its children.
            /// </summary>
            private void SetControlColor(Control control)
            {
                if (control == panelForLine)
                {
                    return;
                }
                foreach (Control c in control.Controls)
                {
                    c.BackColor = Common.Config.DefaultBackgroundColor;
                    c.ForeColor = Common.Config.EMailDataViewerTextColor;
                    SetControlColor(c);
                }
            }

            /// <summary>
            /// Applies Config.FontFactor through Common.UpdateFont to the direct child controls,
            /// the attachment items and list, the HTML and RTF views and the From, To and Subject
            /// boxes. Those three boxes are also scaled by the same factor, which changes their
            /// bounds as well as their text. Any exception is passed to the explorer manager, so a
            /// partial update is possible.
            /// </summary>
            private void Inv_FontSizeOptions_Changed()
            {
                try
                {
                    foreach (Control c in Controls)
                    {
                        c.Font = Common.UpdateFont(c.Font, Common.Config.FontFactor);
                    }

                    foreach (ListViewItem item in emailAttachControl.ListView.Items)
                    {
                        item.Font = Common.UpdateFont(item.Font, Common.Config.FontFactor);
                    }

                    emailAttachControl.ListView.Font = Common.UpdateFont(emailAttachControl.ListView.Font, Common.Config.FontFactor);

                    emailHTMLControl.Font = Common.UpdateFont(emailHTMLControl.Font, Common.Config.FontFactor);

                    emailRTFControl.Font = Common.UpdateFont(emailRTFControl.Font, Common.Config.FontFactor);
                    textBoxFrom.Font = Common.UpdateFont(textBoxFrom.Font, Common.Config.FontFactor);
                    textBoxTo.Font = Common.UpdateFont(textBoxTo.Font, Common.Config.FontFactor);
                    textBoxSubject.Font = Common.UpdateFont(textBoxSubject.Font, Common.Config.FontFactor);

                    textBoxFrom.Scale(Common.Config.FontFactor);
                    textBoxTo.Scale(Common.Config.FontFactor);
                    textBoxSubject.Scale(Common.Config.FontFactor);
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// Recolors the control tree, then gives each attachment item the configured text color
            /// and its node's own background color. Every list item must be a BaseListNode for the
            /// cast to work.
            /// </summary>
            private void Inv_ColorOptions_Changed()
            {
                try
                {
                    SetControlColor(this);
                    foreach (ListViewItem item in emailAttachControl.ListView.Items)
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
            #endregion

            /// <summary>
            /// When called from a thread other than the one that owns the handle, Invoke runs the
            /// update synchronously on the UI thread. Otherwise the update runs directly.
            /// </summary>
            private void ColorOptions_Changed()
            {
                if (InvokeRequired)
                {
                    Invoke(new ColorOptionsChangedDelegate(Inv_ColorOptions_Changed));
                    return;
                }
                Inv_ColorOptions_Changed();
            }

            /// <summary>
            /// Same thread marshalling as the color handler, here for font-size changes; the
            /// constructor also calls it once directly.
            /// </summary>
            private void FontSizeOptions_Changed()
            {
                if (InvokeRequired)
                {
                    Invoke(new FontSizeOptionsChangedDelegate(Inv_FontSizeOptions_Changed));
                    return;
                }
                Inv_FontSizeOptions_Changed();
            }

            /// <summary>
            /// Subscribes control_Enter on the eight sub-controls; UnHook must list the same eight
            /// so the pair stays balanced.
            /// </summary>
            private void Hook()
            {
                textBoxSubject.Enter += control_Enter;
                textBoxFrom.Enter += control_Enter;
                textBoxTo.Enter += control_Enter;
                textBoxCC.Enter += control_Enter;
                textBoxBCC.Enter += control_Enter;
                emailHTMLControl.Enter += control_Enter;
                emailAttachControl.Enter += control_Enter;
                emailRTFControl.Enter += control_Enter;
            }

            private void UnHook()
            {
                textBoxSubject.Enter -= control_Enter;
                textBoxFrom.Enter -= control_Enter;
                textBoxTo.Enter -= control_Enter;
                textBoxCC.Enter -= control_Enter;
                textBoxBCC.Enter -= control_Enter;
                emailHTMLControl.Enter -= control_Enter;
                emailAttachControl.Enter -= control_Enter;
                emailRTFControl.Enter -= control_Enter;
            }

            /// <summary>
            /// Selects every list item whose node URLName equals the given name, deselects the rest
            /// and returns the last matching node. A null name clears the whole selection and
            /// returns null, as does a name with no match. Every item must be a BaseListNode, or
            /// the as-cast yields null and the next access throws.
            /// </summary>
            private INode SelectAttach(string URLName)
            {
                INode selNode = null;
                if (URLName != null)
                {
                    foreach (ListViewItem item in emailAttachControl.ListView.Items)
                    {
                        BaseListNode node = item as BaseListNode;
                        if (URLName == node.INode.URLName)
                        {
                            node.Selected = true;
                            selNode = node.INode;
                        }
                        else
                        {
                            node.Selected = false;
                        }
                    }
                }
                else
                {
                    foreach (ListViewItem item in emailAttachControl.ListView.Items)
                    {
                        BaseListNode node = item as BaseListNode;
                        node.Selected = false;
                    }
                }

                return selNode;
            }

            /// <summary>
            /// Returns the first selected attachment node, or null when nothing is selected; with
            /// several selected, the others are ignored.
            /// </summary>
            private INode GetSelectedAttach()
            {
                if (emailAttachControl.ListView.SelectedIndices.Count == 0)
                {
                    return null;
                }
                return ((BaseListNode)emailAttachControl.ListView.SelectedItems[0]).INode;
            }

            /// <summary>
            /// Returns null rather than an empty collection when nothing is selected, so callers
            /// must check for null before using Count.
            /// </summary>
            private INodeCollection GetSelectedAttaches()
            {
                if (emailAttachControl.ListView.SelectedIndices.Count == 0)
                {
                    return null;
                }

                INodeCollection nodes = new INodeCollection();
                foreach (BaseListNode item in emailAttachControl.ListView.SelectedItems)
                {
                    nodes.Add(item.INode);
                }

                return nodes;
            }

            /// <summary>
            /// Multi-select view of the attachment list; it has the same null-when-empty result as
            /// GetSelectedAttaches.
            /// </summary>
            public INodeCollection SelectedNodes
            {
                get
                {
                    return GetSelectedAttaches();
                }
            }

            /// <summary>
            /// A new delegate with the same target and method compares equal to the one added in
            /// the constructor, so these lines do remove the original subscriptions.
            /// </summary>
            public void OnFormClose()
            {
                Common.Config.ColorOptionsChanged -= new ColorOptionsChangedDelegate(this.ColorOptions_Changed);
                Common.Config.FontSizeOptionsChanged -= new FontSizeOptionsChangedDelegate(this.FontSizeOptions_Changed);
            }

            /// <summary>
            /// Rebuilds the attachment list for the current message. The old detection is stopped,
            /// the list, columns and detection map are cleared, the columns come from the message's
            /// generator, and then attachments and embedded messages are read and turned into list
            /// items. Detection starts only after the list is filled, with the manager taken from
            /// the attachment collection. That collection must implement IDetectManagerProvider or
            /// the cast throws.
            /// </summary>
            protected override void OnFillAttaches()
            {
                NEMX_MessageNode node = (NEMX_MessageNode)emailMessage;
                ListViewSortedEx list = emailAttachControl.ListView;

                if (detectManager != null)
                {
                    detectManager.StopDetection();
                    detectManager = null;
                }

                if (node.Attachments != null)
                {
                    detectManager = ((IDetectManagerProvider)node.Attachments).DetectManager;
                }

                // Clearing items, columns and the map together means no item from the previous
                // message can stay linked to a detecting node.
                list.Items.Clear();
                list.Columns.Clear();

                lock (itemsMap)
                {
                    itemsMap.Clear();
                }

                foreach (ColumnHeaderSorter column in MainFactory.GetColumnsGenerator(node).Headers)
                {
                    list.Columns.Add(column);
                }

                try
                {
                    Common.ExplorerManager.OnShowNotAvailableThumbnails();

                    list.BeginUpdate();

                    INodeCollection nCol;
                    // Locking the message's node collection keeps other threads that lock the same
                    // collection from changing it while attachments are read and combined.
                    lock (node.Nodes)
                    {
                        nCol = new INodeCollection();


                        if (node.Attachments != null)
                        {
                            // Attachments are read only once; later refills reuse the nodes
                            // already read.
                            if (!node.Attachments.NodesReaded)
                            {
                                node.Attachments.Read();
                            }

                            nCol.AddRange(node.Attachments.Nodes);
                        }

                        nCol.AddRange(node.AttachedMessages);

                        // StartRead is called for every node, even one for which the factory then
                        // returns no list item, and such a node is left out of the list. A node
                        // that appears twice in the combined collection and implements
                        // IDetectingNode would make the map's Add throw ArgumentException.
                        foreach (INode n in nCol)
                        {
                            n.StartRead();

                            BaseListNode item = MainFactory.CreateListNode(n);
                            if (item != null)
                            {
                                list.Items.Add(item);

                                if (n is IDetectingNode)
                                {
                                    lock (itemsMap)
                                    {
                                        itemsMap.Add(n, item);
                                    }
                                }
                            }
                        }
                    }

                    // Images registered while creating items are synchronized before EndUpdate
                    // lets the list repaint.
                    Common.ImageKeeper.SyncronizeImageLists();
                }
                finally
                {
                    // EndUpdate in finally keeps the list from staying frozen when reading or item
                    // creation throws.
                    list.EndUpdate();
                }

                if (detectManager != null)
                {
                    detectManager.StartDetection(true);
                }
            }

            /// <summary>
            /// Stops detection for the previous message as soon as a new email is shown, before any
            /// refill creates a new manager.
            /// </summary>
            protected override void OnNewEmailShow()
            {
                if (detectManager != null)
                {
                    detectManager.StopDetection();
                    detectManager = null;
                }
            }

            /// <summary>
            /// Stores a boolean in the Tag of each menu item for the part of the viewer that has
            /// focus. Items not set in this call keep their previous Tag. For the attachment list,
            /// acquire stream and MD5 need a storage file node, export and open embedded need an
            /// embedded message node, and print needs the message to have at least one attached
            /// message. With no selection, every node-based flag is false.
            /// </summary>
            protected override void OnContextMenuOpenning()
            {
                NEMX_MessageNode node = (NEMX_MessageNode)emailMessage;

                if (currentSelectedControl is TextBoxBase)
                {
                    menuItemAddBookmark.Tag = true;
                }
                else if (currentSelectedControl == emailRTFControl)
                {
                    menuItemAddBookmark.Tag = true;
                }
                else if (currentSelectedControl == emailHTMLControl)
                {
                    menuItemAddBookmark.Tag = true;
                }
                else if (currentSelectedControl == emailAttachControl)
                {
                    INode attachedNode = GetSelectedAttach();

                    bool acquireStream = (attachedNode as StorageFileNode) != null;

                    menuItemExportMD5.Tag = (attachedNode as StorageFileNode) != null;

                    menuItemAcquireStream.Tag =
                        acquireStream;

                    bool isOpenEmbedededEmailItemEnabled = (attachedNode as NEMX_MessageNode) != null;
                    menuItemExport.Tag = isOpenEmbedededEmailItemEnabled;
                    menuItemOpenEmbeddedEmail.Tag = isOpenEmbedededEmailItemEnabled;

                    menuItemPrint.Tag = node.AttachedMessages.Count > 0;

                    menuItemAddBookmark.Tag = true;
                    menuItemExportAll.Tag = true;
                }
            }

            #region Handlers
            /// <summary>
            /// Builds a bookmark for the focused part of the viewer as a query string and opens the
            /// bookmark dialog. For a text box tagged subject with a selection at 5 of length 3,
            /// the parameters are "ctrl=subject&amp;start=5&amp;len=3". The RTF view gives
            /// "page=&lt;active page&gt;&amp;start=..&amp;len=..", the attachment list gives
            /// "page=attach&amp;att=&lt;URLName&gt;", plus "&amp;attType=embedded" for embedded
            /// messages, and the HTML view gives "page=html". A bookmark is added only when the
            /// dialog returns OK.
            /// </summary>
            private void AddBookmark(object sender, EventArgs e)
            {
                try
                {
                    NEMX_MessageNode node = (NEMX_MessageNode)emailMessage;

                    StringBuilder paramBuilder = new StringBuilder();
                    string data = "";
                    string pageName = GetActivePageName();

                    string ctrl = null;
                    AddBookmarkForm bookmarkForm = new AddBookmarkForm();

                    // With no focused sub-control the method returns before any dialog is shown.
                    if (currentSelectedControl == null)
                    {
                        return;
                    }

                    // The TextBoxBase test comes before the emailRTFControl test. The inner rich
                    // text control of the RTF view is therefore handled here, recorded by page
                    // name instead of by control tag.
                    if (currentSelectedControl is TextBoxBase)
                    {
                        TextBoxBase control = (TextBoxBase)currentSelectedControl;

                        if (control == emailRTFControl.RTFControl)
                        {
                            paramBuilder.Append("page=" + pageName);
                        }
                        else
                        {
                            // Other text boxes are identified by their Tag string, which
                            // CtrlParsing later matches after lowercasing the value.
                            ctrl = (string)control.Tag;
                            paramBuilder.Append("ctrl=" + ctrl);
                        }

                        if (control.SelectionLength > 0)
                        {
                            paramBuilder.Append("&start=" + control.SelectionStart);
                            paramBuilder.Append("&len=" + control.SelectionLength);
                            data = control.SelectedText;
                        }
                    }
                    else if (currentSelectedControl == emailRTFControl)
                    {
                        paramBuilder.Append("page=" + pageName);

                        if (emailRTFControl.RTFControl.SelectionLength > 0)
                        {
                            paramBuilder.Append("&start=" + emailRTFControl.RTFControl.SelectionStart);
                            paramBuilder.Append("&len=" + emailRTFControl.RTFControl.SelectionLength);
                            // Bare line feeds in the selected rich text are turned into CR LF
                            // pairs before being stored as bookmark data.
                            data = emailRTFControl.RTFControl.SelectedText.Replace("\n", "\r\n");
                        }
                    }
                    else if (currentSelectedControl == emailAttachControl)
                    {
                        paramBuilder.Append("page=attach");
                        INode attachedNode = GetSelectedAttach();

                        if (attachedNode != null)
                        {
                            paramBuilder.Append("&att=" + attachedNode.URLName);
                            data = attachedNode.Name;
                            bookmarkForm.DataNode = attachedNode;

                            StorageNode node1 = attachedNode as StorageNode;
                            if (node1 != null && node1.StorageType == "NEMX/Message/Embedded")
                            {
                                paramBuilder.Append("&attType=embedded");
                            }
                        }
                    }
                    else if (currentSelectedControl == emailHTMLControl)
                    {
                        paramBuilder.Append("page=html");
                    }

                    string rParams = paramBuilder.ToString();
                    StringBuilder sourceBuilder = new StringBuilder();
                    sourceBuilder.Append(Common.ResourceManager.GetHeader("Bookmark.SourceEmailContent"));
                    sourceBuilder.Append(": ");
                    sourceBuilder.Append(node.NamePath);
                    bookmarkForm.Source = sourceBuilder.ToString();

                    // The bookmark name is the message subject followed by the control tag, or by
                    // the active page name when no control tag was recorded.
                    if (ctrl != null)
                    {
                        bookmarkForm.BookmarkName = string.Format("{0}/{1}", node.Subject, ctrl);
                    }
                    else
                    {
                        bookmarkForm.BookmarkName = string.Format("{0}/{1}", node.Subject, pageName);
                    }

                    // The URL is the parent's URL with item=<message URLName> and the parameters
                    // appended. Without a parent, the root is the message URL cut before its last
                    // "/fld#", so "a/b/fld#7" gives "a/b". A URL without that marker makes
                    // Substring throw, and the catch below reports it.
                    if (node.Parent != null)
                    {
                        bookmarkForm.URL = string.Format("{0}?item={1}&{2}", node.Parent.URL, node.URLName, rParams);
                    }
                    else
                    {
                        string root = node.URL.Substring(0, node.URL.LastIndexOf("/fld#"));
                        bookmarkForm.URL = string.Format("{0}?item={1}&{2}", root, node.URLName, rParams);
                    }
                    bookmarkForm.Data = data;
                    bookmarkForm.DataNode = node;
                    // The selected node must be a BookmarkFolderNode, or the cast throws and is
                    // reported by the catch.
                    if (bookmarkForm.ShowDialog(this) == DialogResult.OK)
                    {
                        BookmarkFolderNode parentNode = (BookmarkFolderNode)bookmarkForm.SelectedNode;
                        parentNode.AddBookmark(bookmarkForm.BookmarkName, bookmarkForm.URL,
                            bookmarkForm.Description, bookmarkForm.Data, bookmarkForm.Source,
                            bookmarkForm.DataType, bookmarkForm.GetPropList());
                    }
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// Exports every embedded message of the current message through the explorer manager.
            /// </summary>
            private void ExportEmbeddedAll(object sender, EventArgs e)
            {
                try
                {
                    Common.ExplorerManager.OnExportData((NEMX_MessageNode)emailMessage, ((NEMX_MessageNode)emailMessage).AttachedMessages);
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// Exports the selected attachments; when nothing is selected, null is passed on to the
            /// export.
            /// </summary>
            private void ExportEmbedded(object sender, EventArgs e)
            {
                try
                {
                    Common.ExplorerManager.OnExportData((NEMX_MessageNode)emailMessage, GetSelectedAttaches());
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// Exports all attachments of the current message, whatever is selected in the list.
            /// </summary>
            private void ExportAll(object sender, EventArgs e)
            {
                try
                {
                    Common.ExplorerManager.OnExportAllAttachments((NEMX_MessageNode)emailMessage);
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// Does nothing unless the message has an attachment collection and at least one
            /// attachment is selected, and then exports the selection.
            /// </summary>
            private void AcquireStream(object sender, EventArgs e)
            {
                NEMX_MessageNode msg = (NEMX_MessageNode)emailMessage;
                INodeCollection sel = GetSelectedAttaches();

                if (msg.Attachments != null && sel != null && sel.Count > 0)
                {
                    Common.ExplorerManager.OnExportData(msg, sel);
                }
            }

            /// <summary>
            /// Printing is handled by the explorer manager with the menu item as sender.
            /// </summary>
            private void PrintEmbed(object sender, EventArgs e)
            {
                try
                {
                    Common.ExplorerManager.OnPrint(sender, e);
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// Opens the selected attachment in the mail content view only when it is an embedded
            /// message; any other selection is ignored.
            /// </summary>
            private void OpenEmbedded(object sender, EventArgs e)
            {
                try
                {
                    NEMX_MessageNode node = GetSelectedAttach() as NEMX_MessageNode;
                    if (node != null)
                    {
                        Common.ExplorerManager.OnShowMailContent(this, node);
                    }
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }

            /// <summary>
            /// Asks the explorer manager to create a listing, passing this control as sender.
            /// </summary>
            private void ExportMD5(object sender, EventArgs e)
            {
                try
                {
                    Common.ExplorerManager.OnCreateListing(this, e);
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
            }
            #endregion

            /// <summary>
            /// Ignores the call when the node is null or is not the message currently shown. The
            /// parameters are copied into the buffer and applied while the lock is still held.
            /// Monitor locks can be re-entered by the same thread, so the nested lock on the same
            /// dictionary in OnParseParameters does not block.
            /// </summary>
            public void ParseParameters(NEMX_MessageNode node, Dictionary<string, String> parameters)
            {
                if (node != null && emailMessage == node)
                {
                    lock (parametersToParse)
                    {
                        parametersToParse.Clear();
                        foreach (KeyValuePair<string, string> kvp in parameters)
                        {
                            parametersToParse.Add(kvp.Key, kvp.Value);
                        }
                        OnParseParameters();
                    }
                }
            }

            /// <summary>
            /// Applies buffered URL parameters once the message content is filled; before that it
            /// returns and leaves the buffer untouched. The order of precedence is ctrl, then page,
            /// then stream. Any other buffered call empties the buffer in finally, so parameters
            /// that throw are not retried.
            /// </summary>
            protected override void OnParseParameters()
            {
                lock (dataFilled)
                {
                    if (dataFilled.Value == false)
                    {
                        return;
                    }
                }

                lock (parametersToParse)
                {
                    if (parametersToParse.Count == 0)
                    {
                        return;
                    }

                    try
                    {
                        // reset all selections
                        foreach (TextBoxBase tbox in textControls)
                        {
                            tbox.SelectionLength = 0;
                        }

                        // The RTF view's inner control is reset apart from the text boxes, so no
                        // old selection stays visible next to the new one.
                        emailRTFControl.RTFControl.SelectionLength = 0;

                        if (parametersToParse.TryGetValue("ctrl", out string ctrl))
                        {
                            CtrlParsing(ctrl);
                        }
                        else if (parametersToParse.TryGetValue("page", out string page))
                        {
                            // The page name is lowercased and matched against each page button's
                            // Tag, only among enabled buttons. When several match the last one
                            // wins, and no match throws InvalidDataException.
                            page = page.ToLower();

                            ToolStripButton pageButton = null;
                            foreach (ToolStripButton pb in toolStripPages.Items)
                            {
                                if ((string)pb.Tag == page && pb.Enabled)
                                {
                                    pageButton = pb;
                                }
                            }

                            if (pageButton == null)
                            {
                                throw new InvalidDataException(string.Format("Invalid URL parameters: page={0}", page));
                            }

                            // Views are switched only when the target page is not already active:
                            // all buttons are unchecked, the views are updated, and then the
                            // chosen button is checked.
                            if (!pageButton.Checked)
                            {
                                foreach (ToolStripButton pb in toolStripPages.Items)
                                {
                                    pb.Checked = false;
                                }
                                UpdateViews(pageButton);
                                pageButton.Checked = true;
                            }

                            // Text-like pages select a range in the RTF view. With start=10 and
                            // len=4, characters 10 to 13 are selected and scrolled into view.
                            // Start and len must both be present, and non-numeric values throw
                            // InvalidDataException with the raw values in the message.
                            if (page == "rfc" || page == "text" || page == "rtf" || page == "rawhtml")
                            {
                                // "start" + "len"
                                if (parametersToParse.TryGetValue("start", out string _startS) &&
                                    parametersToParse.TryGetValue("len", out string _lenS))
                                {
                                    int start, len;
                                    try
                                    {
                                        start = int.Parse(_startS);
                                        len = int.Parse(_lenS);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new InvalidDataException(string.Format("Invalid URL parameters: start={0}, len={1}", _startS, _lenS), ex);
                                    }
                                    //// MessagePositionFix
                                    if (parametersToParse.ContainsKey("stream"))
                                    {
                                        // When a stream parameter is present, the start offset is
                                        // corrected against the original text before selecting;
                                        // the length is used as given.
                                        start = NameChecker.FixMessagePosition(start, emailRTFControl.OriginalText);
                                    }

                                    emailRTFControl.RTFControl.Focus();
                                    emailRTFControl.RTFControl.Select(start, len);
                                    emailRTFControl.RTFControl.ScrollToCaret();
                                }
                            }
                            else if (page == "html")
                            {
                                // For the HTML page, index and count must both parse as integers,
                                // or InvalidDataException is thrown.
                                if (parametersToParse.TryGetValue("index", out string _indexS) &&
                                    parametersToParse.TryGetValue("count", out string _countS))
                                {
                                    int index, count;
                                    try
                                    {
                                        index = int.Parse(_indexS);
                                        count = int.Parse(_countS);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new InvalidDataException(
                                            string.Format("Invalid URL parameters: index={0}, count={1}", _indexS, _countS), ex);
                                    }
                                }
                            }
                            else if (page == "attach")
                            {
                                // The attachment named by att is selected in the list. A missing
                                // att or an attachment with no match ends processing here, with
                                // the previous list selection cleared.
                                if (parametersToParse.TryGetValue("att", out string att))
                                {
                                    INode attNode = SelectAttach(att);

                                    if (attNode != null)
                                    {
                                        string stream;
                                        // For stream=binary_file, offsets are parsed as long so
                                        // ranges beyond the int range can be shown. With an enc
                                        // parameter the range is shown as text in that encoding,
                                        // otherwise in the hex viewer.
                                        if (parametersToParse.TryGetValue("stream", out stream) && stream == "binary_file")
                                        {
                                            if (parametersToParse.TryGetValue("start", out string _startS) &&
                                                parametersToParse.TryGetValue("len", out string _lenS))
                                            {
                                                long start, len;
                                                try
                                                {
                                                    start = long.Parse(_startS);
                                                    len = long.Parse(_lenS);
                                                }
                                                catch (Exception ex)
                                                {
                                                    throw new InvalidDataException(string.Format("Invalid URL parameters: start={0}, len={1}", _startS, _lenS), ex);
                                                }

                                                string encoding = null;
                                                if (parametersToParse.TryGetValue("enc", out encoding))
                                                {
                                                    Common.ExplorerManager.OnShowTextInBinary(
                                                        attNode,
                                                        encoding,
                                                        start,
                                                        len);
                                                }
                                                else
                                                {
                                                    Common.ExplorerManager.OnShowHexViewer(
                                                        attNode,
                                                        start,
                                                        len);
                                                }
                                            }
                                        }
                                        else if (parametersToParse.TryGetValue("stream", out stream) && stream.StartsWith("exift."))
                                        {
                                            if (parametersToParse.TryGetValue("exifCategory", out string exifCategory))
                                            {
                                                Common.ExplorerManager.OnShowFileViewer(attNode);

                                                exifCategory = Common.Model.ResourceManager.GetHeader(
                                                    "SearchControl.Results." + exifCategory);

                                                string tagName = Common.Model.ResourceManager.GetHeader(
                                                    "SearchControl.Results." + stream);

                                                Common.ExplorerManager.OnPropertiesSelectExifItem(
                                                    exifCategory,
                                                    tagName);
                                            }
                                            else
                                            {
                                                throw new Exception("EXIF category is absent.");
                                            }
                                        }
                                        else
                                        {
                                            // Any other attachment parameters are handed, with the
                                            // selected node and the whole buffer, to the explorer
                                            // manager's node processing.
                                            Common.ExplorerManager.OnProcessNodeParameters(
                                                this,
                                                attNode,
                                                parametersToParse);
                                        }
                                    }
                                }
                            }
                        }
                        else if (parametersToParse.TryGetValue("stream", out string ctrlName))
                        {
                            // A stream parameter with no ctrl or page targets a header field. With
                            // rectype and recid it selects inside a recipient list, otherwise it
                            // picks the subject or a sender field by name.
                            if (parametersToParse.TryGetValue("rectype", out string recType) &&
                                parametersToParse.TryGetValue("recid", out string recId))
                            {
                                RecipientsParsing(recType, recId, ctrlName);
                            }
                            else
                            {
                                switch (ctrlName)
                                {
                                    case "subject":
                                        CtrlParsing((string)textBoxSubject.Tag);
                                        break;
                                    case "sender_email":
                                        // Sender fields use their recorded start offset inside the
                                        // From box, and -1 means the field has no position, so
                                        // nothing is selected. With senderEmailStart 12 and
                                        // start=0, len=5, characters 12 to 16 of the From box are
                                        // selected. Unknown stream names are ignored.
                                        if (senderEmailStart != -1)
                                        {
                                            CtrlParsing((string)textBoxFrom.Tag, senderEmailStart);
                                        }
                                        break;
                                    case "sender_name":
                                        if (senderNameStart != -1)
                                        {
                                            CtrlParsing((string)textBoxFrom.Tag, senderNameStart);
                                        }
                                        break;
                                    case "represent_sender_email":
                                        if (representSenderEmailStart != -1)
                                        {
                                            CtrlParsing((string)textBoxFrom.Tag, representSenderEmailStart);
                                        }
                                        break;
                                    case "represent_sender_name":
                                        if (representSenderNameStart != -1)
                                        {
                                            CtrlParsing((string)textBoxFrom.Tag, representSenderNameStart);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    finally
                    {
                        parametersToParse.Clear();
                    }
                }
            }

            /// <summary>
            /// Finds the text box and recipient index for To, Cc or Bcc, with case-sensitive
            /// matching; an unknown type only writes a trace entry. The stream "name" uses the
            /// recipient's NameIndex, and "e-mail_address" uses EmailIndex, falling back to
            /// NameIndex when that is -1. The start parameter is relative to the recipient's
            /// position: NameIndex 20 with start=2 and len=6 selects characters 22 to 27. An
            /// unknown recipient id, or a missing start or len, selects nothing.
            /// </summary>
            private void RecipientsParsing(string recType, string recId, string streamName)
            {
                TextBoxBase tbox = null;
                Dictionary<string, RecipientData> rDict = null;

                if (recType == "To")
                {
                    tbox = textBoxTo;
                    rDict = recToIndexes;
                }
                else if (recType == "Cc")
                {
                    tbox = textBoxCC;
                    rDict = recCcIndexes;
                }
                else if (recType == "Bcc")
                {
                    tbox = textBoxBCC;
                    rDict = recBccIndexes;
                }
                else
                {
                    Trace.WriteLine(
                        Common.ResourceManager.GetHeader("Warning"),
                        string.Format("Unknown recipient type \"{0}\"", recType));

                    return;
                }

                RecipientData recData = null;
                if (rDict.TryGetValue(recId, out recData))
                {
                    int start = -1;
                    if (streamName == "name")
                    {
                        start = recData.NameIndex;
                    }
                    else if (streamName == "e-mail_address")
                    {
                        start = recData.EmailIndex;

                        if (start == -1)
                        {
                            start = recData.NameIndex;
                        }
                    }
                    else
                    {
                        Trace.WriteLine(
                            Common.ResourceManager.GetHeader("Warning"),
                            string.Format("Unknown recipient stream \"{0}\"", streamName));

                        return;
                    }

                    // A start still at -1 means neither index was recorded for this recipient, so
                    // the selection is skipped with a trace entry.
                    if (start == -1)
                    {
                        Trace.WriteLine(
                            Common.ResourceManager.GetHeader("Warning"),
                            string.Format("Could not find start index for selection recipient \"{0}\"", recData.Recipient.EmailName));

                        return;
                    }

                    if (
                        parametersToParse.TryGetValue("start", out string startS) &&
                        parametersToParse.TryGetValue("len", out string lenS))
                    {
                        int innerStart, select;
                        try
                        {
                            innerStart = int.Parse(startS);
                            select = int.Parse(lenS);
                        }
                        catch (Exception ex)
                        {
                            throw new InvalidDataException(string.Format("Invalid URL parameters: start={0}, len={1}", startS, lenS), ex);
                        }

                        tbox.Focus();
                        tbox.Select(start + innerStart, select);
                        tbox.ScrollToCaret();
                    }
                }
            }

            /// <summary>
            /// Selects inside the named control with no extra offset.
            /// </summary>
            private void CtrlParsing(string value)
            {
                CtrlParsing(value, 0);
            }

            /// <summary>
            /// Finds the text control whose Tag equals the lowercased value, so tags must be
            /// lowercase to match; no match throws InvalidDataException, and a null value throws on
            /// ToLower. With start and len the range is selected after adding additionalOffset,
            /// otherwise the whole text is selected. The control is focused first so the selection
            /// is shown.
            /// </summary>
            private void CtrlParsing(string value, int additionalOffset)
            {
                TextBoxBase control = null;

                value = value.ToLower();
                foreach (TextBoxBase tbox in textControls)
                {
                    if ((string)tbox.Tag == value)
                    {
                        control = tbox;
                        break;
                    }
                }

                if (control == null)
                {
                    throw new InvalidDataException(string.Format("Invalid URL parameters: ctrl={0}", value));
                }

                if (parametersToParse.TryGetValue("start", out string startS) &&
                    parametersToParse.TryGetValue("len", out string lenS))
                {
                    int start, len;
                    try
                    {
                        start = int.Parse(startS);
                        len = int.Parse(lenS);
                    }
                    catch (Exception ex)
                    {
                        throw new InvalidDataException(string.Format("Invalid URL parameters: start={0}, len={1}", startS, lenS), ex);
                    }
                    control.Focus();
                    control.Select(start + additionalOffset, len);
                    control.ScrollToCaret();
                }
                else
                {
                    control.Focus();
                    control.SelectAll();
                }
            }
        }
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed, and only when disposing is true; the base
            // class then releases the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // EmailContentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ClientSize = new System.Drawing.Size(646, 442);
            this.Name = "EmailContentControl";
            this.ResumeLayout(false);

        }
        #endregion

        #region IDockViewer Members

        /// <summary>
        /// Fixed identifier for this dock panel, the same for every instance.
        /// </summary>
        public string PanelId
        {
            get
            {
                return "4c6a36b8-e8a9-4fcf-aa1f-7ae5612321b5";
            }
        }

        public System.Drawing.Image Image
        {
            get { return image; }
        }

        /// <summary>
        /// The caption is the control's Text, which the constructor sets from resources.
        /// </summary>
        public string Caption
        {
            get { return Text; }
        }

        /// <summary>
        /// Image shown for the panel when email content is not available.
        /// </summary>
        public System.Drawing.Image NotAvailableImage
        {
            get
            {
                return notAvailableImage;
            }
        }

        /// <summary>
        /// Removes the child's configuration subscriptions before the base handling, so
        /// Common.Config stops calling into a control whose handle is gone.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            emailControl.OnFormClose();
            base.OnHandleDestroyed(e);
        }

        #endregion
    }
}
