using System;
using System.IO;
using System.Windows.Forms;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;

namespace CommanderControlLib.NodeControls.ContextMenus
{
    /// <summary>
    /// The menu of an evidence mount point: point it at a moved source and mount it from there,
    /// reload it from its source (as the program reloads lost evidence), or delete it from the case.
    /// </summary>
    public class MountPointContextMenu : DefaultContextMenu
    {
        private readonly MountPointNode mountPoint;

        public MountPointContextMenu(INode node)
            : base(node)
        {
            mountPoint = (MountPointNode)node;
            contextMenu.Items.Add(new ToolStripSeparator());
            contextMenu.Items.Add(CreateItem("MountPointContextMenu.ChangeSource", delegate { Run(ChangeSource); }));
            contextMenu.Items.Add(CreateItem("MountPointContextMenu.Reload", delegate { Run(Reload); }));
            contextMenu.Items.Add(CreateItem("MountPointContextMenu.Delete", delegate { Run(Delete); }));
        }

        private CaseNode CaseNode
        {
            get { return (CaseNode)mountPoint.Parent; }
        }

        /// <summary>
        /// Asks for the new place of the evidence (a file for an image, else a folder: the command
        /// line mounts folders too as file paths), stores it as the mount point's source and mounts
        /// the evidence from it.
        /// </summary>
        public void ChangeSource()
        {
            string path = null;
            if (mountPoint.MountSourceType == MountSourceType.FilePath && !Directory.Exists(mountPoint.Source))
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Title = Common.ResourceManager.GetHeader("MountPointContextMenu.ChangeSource");
                    dialog.FileName = mountPoint.Source;
                    if (dialog.ShowDialog() == DialogResult.OK)
                        path = dialog.FileName;
                }
            }
            else
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    dialog.Description = Common.ResourceManager.GetHeader("MountPointContextMenu.ChangeSource");
                    if (dialog.ShowDialog() == DialogResult.OK)
                        path = dialog.SelectedPath;
                }
            }
            if (path == null)
                return;
            CaseNode.UpdateMountPointSource(mountPoint, path);
            mountPoint.ReMount();
            mountPoint.OnUpdate();
        }

        private void Reload()
        {
            if (MessageBox.Show(Common.ResourceManager.GetMessage("EvidenceWillBeReloaded"), Common.ResourceManager.GetHeader("Warning"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                Common.Model.OnReloadEvidence(mountPoint);
        }

        private void Delete()
        {
            if (MessageBox.Show(string.Format("{0}: {1}?", Common.ResourceManager.GetHeader("MountPointContextMenu.Delete"), mountPoint.Name),
                    Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                var bookmarks = CaseNode.AssociatedBookmarks(mountPoint);
                if (bookmarks.Count > 0 && MessageBox.Show(Common.ResourceManager.GetMessage("DeleteAssociatedBookmarks"), Common.ResourceManager.GetHeader("Warning"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    CaseNode.DeleteBookmarks(bookmarks);
                CaseNode.DeleteMountPoint(mountPoint);
            }
        }
    }
}
