using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Picks the folders to search or export in: a tree of the given storages with check boxes
    /// (sub-folders are read when a branch opens), "check all", "clear" and "recursive". With
    /// checkRoots the storages start checked; a nodeToCheckOnly starts as the only checked one.
    /// </summary>
    public class SearchBrowseForm : Form
    {
        private readonly TreeView treeView = new TreeView();
        private readonly CheckBox checkBoxRecursive = new CheckBox();

        public SearchBrowseForm(INode root, bool checkRoots)
            : this(new List<INode> { root }, null, checkRoots)
        {
        }

        public SearchBrowseForm(List<INode> roots, bool checkRoots)
            : this(roots, null, checkRoots)
        {
        }

        public SearchBrowseForm(List<INode> roots, INode nodeToCheckOnly, bool checkRoots)
        {
            InitializeComponent();
            foreach (INode root in roots)
            {
                TreeNode treeNode = CreateTreeNode(root);
                treeNode.Checked = nodeToCheckOnly == null ? checkRoots : root == nodeToCheckOnly;
                treeView.Nodes.Add(treeNode);
            }
        }

        /// <summary>The checked folders.</summary>
        public INodeCollection SelectedNodes
        {
            get
            {
                INodeCollection nodes = new INodeCollection();
                CollectChecked(treeView.Nodes, nodes);
                return nodes;
            }
        }

        /// <summary>Whether the sub-folders of each checked folder are taken too.</summary>
        public bool Recursive
        {
            get { return checkBoxRecursive.Checked; }
        }

        private static TreeNode CreateTreeNode(INode node)
        {
            TreeNode treeNode = new TreeNode(node.Name);
            treeNode.Tag = node;
            // A placeholder child shows the expand mark until the branch is read.
            if (node.IsContainer)
                treeNode.Nodes.Add(new TreeNode());
            return treeNode;
        }

        private static void CollectChecked(TreeNodeCollection treeNodes, INodeCollection into)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                if (treeNode.Tag == null)
                    continue;
                if (treeNode.Checked)
                    into.Add((INode)treeNode.Tag);
                CollectChecked(treeNode.Nodes, into);
            }
        }

        private static void SetChecked(TreeNodeCollection treeNodes, bool value)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                treeNode.Checked = value;
                SetChecked(treeNode.Nodes, value);
            }
        }

        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null)
                return;
            e.Node.Nodes.Clear();
            INode node = (INode)e.Node.Tag;
            Cursor = Cursors.WaitCursor;
            try
            {
                node.Read();
                foreach (INode child in node.Nodes)
                {
                    if (child.IsContainer)
                        e.Node.Nodes.Add(CreateTreeNode(child));
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            treeView.CheckBoxes = true;
            treeView.Bounds = new Rectangle(8, 8, 376, 300);
            treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            treeView.BeforeExpand += treeView_BeforeExpand;
            checkBoxRecursive.Text = Common.ResourceManager.GetHeader("SearchBrowseForm.checkBoxRecursive");
            checkBoxRecursive.Bounds = new Rectangle(8, 314, 376, 22);
            checkBoxRecursive.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            checkBoxRecursive.Checked = true;
            Button buttonCheckAll = new Button();
            Button buttonClear = new Button();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            buttonCheckAll.Text = Common.ResourceManager.GetHeader("SearchBrowseForm.buttonCheckAll");
            buttonClear.Text = Common.ResourceManager.GetHeader("SearchBrowseForm.buttonClear");
            buttonOk.Text = Common.ResourceManager.GetHeader("OK");
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonCheckAll.Click += delegate { SetChecked(treeView.Nodes, true); };
            buttonClear.Click += delegate { SetChecked(treeView.Nodes, false); };
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            Button[] buttons = { buttonCheckAll, buttonClear, buttonOk, buttonCancel };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Bounds = new Rectangle(8 + i * 94, 342, 88, 25);
                buttons[i].Anchor = AnchorStyles.Bottom | (i < 2 ? AnchorStyles.Left : AnchorStyles.Right);
            }
            ClientSize = new Size(392, 375);
            Controls.Add(treeView);
            Controls.Add(checkBoxRecursive);
            Controls.AddRange(buttons);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Text = Common.ResourceManager.GetHeader("SearchBrowseForm.Title");
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
