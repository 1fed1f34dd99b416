using System.Drawing;
using System.Windows.Forms;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Forms
{
    /// <summary>Asks for the name of a new bookmark folder and the folder it goes into.</summary>
    public class AddBookmarkFolderForm : Form
    {
        private readonly TextBox textBoxName = new TextBox();
        private readonly BookmarkFolderTree folderTree = new BookmarkFolderTree();

        public AddBookmarkFolderForm()
        {
            Label labelName = new Label();
            labelName.Text = Common.ResourceManager.GetHeader("AddBookmarkFolderForm.labelName");
            labelName.Bounds = new Rectangle(8, 8, 360, 16);
            textBoxName.Bounds = new Rectangle(8, 26, 360, 20);
            Label labelParent = new Label();
            labelParent.Text = Common.ResourceManager.GetHeader("AddBookmarkFolderForm.labelParentFolder");
            labelParent.Bounds = new Rectangle(8, 54, 360, 16);
            folderTree.Bounds = new Rectangle(8, 72, 360, 200);
            textBoxName.Anchor = labelName.Anchor = labelParent.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            folderTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonOk.Bounds = new Rectangle(200, 282, 80, 25);
            buttonCancel.Bounds = new Rectangle(288, 282, 80, 25);
            buttonOk.Anchor = buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.Enabled = folderTree.SelectedNode != null;
            folderTree.AfterSelect += delegate { buttonOk.Enabled = folderTree.SelectedNode != null; };

            ClientSize = new Size(376, 315);
            Controls.AddRange(new Control[] { labelName, textBoxName, labelParent, folderTree, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Text = Common.ResourceManager.GetHeader("AddBookmarkFolderForm.Title");
            Icon = Common.ProductIcon;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            if (!Common.Config.BookmarksFolderFormSize.IsEmpty)
                Size = Common.Config.BookmarksFolderFormSize;
            Common.SetCommonFormOptions(this);
        }

        public string FolderName { get { return textBoxName.Text; } set { textBoxName.Text = value; } }

        /// <summary>The folder the new folder goes into.</summary>
        public INode SelectedNode
        {
            get { return folderTree.SelectedFolder; }
            set { folderTree.SelectedFolder = value; }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Common.Config.BookmarksFolderFormSize = Size;
            base.OnFormClosed(e);
        }
    }
}
