using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using dorlafen.Interfaces.CaseDB;
using P2CModel.Nodes.Bookmarks.Tools;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Asks for a new bookmark: name, the folder it goes into, URL, data, source and description.
    /// The bookmarked node (DataNode) gives the data type and the property list kept with it.
    /// </summary>
    public class AddBookmarkForm : Form
    {
        private readonly TextBox textBoxName = new TextBox();
        private readonly BookmarkFolderTree folderTree = new BookmarkFolderTree();
        private readonly TextBox textBoxURL = new TextBox();
        private readonly TextBox textBoxData = new TextBox();
        private readonly TextBox textBoxSource = new TextBox();
        private readonly TextBox textBoxDescription = new TextBox();
        private readonly Button buttonOk = new Button();

        public AddBookmarkForm()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.Bounds = new Rectangle(0, 0, 494, 380);
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            table.Height = 380;
            table.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            AddRow(table, "labelName", textBoxName, 24);
            AddRow(table, "labelParentFolder", folderTree, 140);
            AddRow(table, "labelURL", textBoxURL, 24);
            AddRow(table, "labelData", textBoxData, 60);
            AddRow(table, "labelSource", textBoxSource, 24);
            AddRow(table, "labelDescription", textBoxDescription, 60);
            textBoxData.Multiline = textBoxDescription.Multiline = true;
            textBoxData.ScrollBars = textBoxDescription.ScrollBars = ScrollBars.Vertical;
            folderTree.AfterSelect += delegate { buttonOk.Enabled = folderTree.SelectedNode != null; };
            buttonOk.Enabled = folderTree.SelectedNode != null;

            Button buttonCancel = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonOk.Bounds = new Rectangle(318, 390, 80, 25);
            buttonCancel.Bounds = new Rectangle(406, 390, 80, 25);
            buttonOk.Anchor = buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ClientSize = new Size(494, 424);
            Controls.Add(table);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Text = Common.ResourceManager.GetHeader("AddBookmarkForm.Title");
            Icon = Common.ProductIcon;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            if (!Common.Config.BookmarksFormSize.IsEmpty)
                Size = Common.Config.BookmarksFormSize;
            Common.SetCommonFormOptions(this);
        }

        public string BookmarkName { get { return textBoxName.Text; } set { textBoxName.Text = value; } }
        public string URL { get { return textBoxURL.Text; } set { textBoxURL.Text = value; } }
        public string Data { get { return textBoxData.Text; } set { textBoxData.Text = value; } }
        public string Source { get { return textBoxSource.Text; } set { textBoxSource.Text = value; } }
        public string Description { get { return textBoxDescription.Text; } set { textBoxDescription.Text = value; } }

        /// <summary>The node the bookmark points at; may stay null (a search, several nodes).</summary>
        public INode DataNode { get; set; }

        /// <summary>The bookmark folder chosen for the new bookmark.</summary>
        public INode SelectedNode
        {
            get { return folderTree.SelectedFolder; }
            set { folderTree.SelectedFolder = value; }
        }

        /// <summary>Shows the URL without letting it be edited.</summary>
        public bool UrlInputDisabled
        {
            get { return textBoxURL.ReadOnly; }
            set { textBoxURL.ReadOnly = value; }
        }

        /// <summary>The kind of data bookmarked, taken from DataNode's type (None without a node).</summary>
        public Bookmark.BookmarkDataType DataType
        {
            get
            {
                if (DataNode == null)
                    return Bookmark.BookmarkDataType.None;
                if (DataNode is NEMX_MessageNode)
                    return Bookmark.BookmarkDataType.MessageImage;
                return BookmarkUtils.GetBookmarkDataType(DataNode.GetType().Name);
            }
        }

        /// <summary>The properties of DataNode as name/value pairs (empty without a node).</summary>
        public List<KeyPair> GetPropList()
        {
            List<KeyPair> list = new List<KeyPair>();
            if (DataNode != null)
            {
                DataNode.PropertyBagAccess(delegate(PropertyBag bag)
                {
                    foreach (PropertySpec spec in bag.Properties)
                        list.Add(new KeyPair(spec.Name, Convert.ToString(bag.GetValueDirect(spec))));
                });
            }
            return list;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Common.Config.BookmarksFormSize = Size;
            base.OnFormClosed(e);
        }

        private static void AddRow(TableLayoutPanel table, string labelName, Control control, int height)
        {
            Label label = new Label();
            label.Text = Common.ResourceManager.GetHeader("AddBookmarkForm." + labelName);
            label.Dock = DockStyle.Fill;
            control.Dock = DockStyle.Fill;
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, height + 6));
            table.Controls.Add(label, 0, table.RowStyles.Count - 1);
            table.Controls.Add(control, 1, table.RowStyles.Count - 1);
        }
    }
}
