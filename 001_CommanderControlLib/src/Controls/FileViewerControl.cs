using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraEditors;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using ViewersLib.Controls;
using ViewersLib.Generic;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked document viewer (PDF, pictures, HTML, RTF, Word, Excel, ...) of the selected file:
    /// the viewer is chosen by the file's detected type; a file of no viewable type leaves the
    /// view empty.
    /// </summary>
    public class FileViewerControl : XtraUserControl, IDockViewer, IDockPanel, IViewerControl
    {
        private readonly UniViewCtl viewer = new UniViewCtl();
        private readonly Image image = Common.ImageKeeper.GetImage("Viewers.fileViewer.png");
        private readonly Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.fileViewerDisabled.png");
        private INode node;
        private Stream stream;

        public FileViewerControl()
        {
            Text = Common.ResourceManager.GetHeader("FileViewerControl.Title");
            Dock = DockStyle.Fill;
            viewer.Dock = DockStyle.Fill;
            Controls.Add(viewer);
            viewer.Enter += delegate { OnViewFocus(true); };
            viewer.Leave += delegate { OnViewFocus(false); };
            viewer.LoadFileError += delegate (UniViewCtl sender, IViewer v, Exception e) { Common.ExplorerManager.OnProcessException(e); };
            Common.SetCommonFormOptions(this);
        }

        private void OnViewFocus(bool focused)
        {
            try
            {
                Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.FileViewerRichBox, focused, null);
                Common.ExplorerManager.ViewerCopyClick -= Copy;
                Common.ExplorerManager.ViewerSelectAllClick -= SelectAll;
                if (focused)
                {
                    Common.ExplorerManager.ViewerCopyClick += Copy;
                    Common.ExplorerManager.ViewerSelectAllClick += SelectAll;
                }
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void Copy(object sender, EventArgs e)
        {
            viewer.Copy();
        }

        private void SelectAll(object sender, EventArgs e)
        {
            viewer.SelectAll();
        }

        /// <summary>
        /// The viewer for the first detected type of node that one exists for.
        /// </summary>
        private static ViewerType ViewerTypeOf(INode node)
        {
            IDetectingNode detecting = node as IDetectingNode;
            if (detecting != null && detecting.Types != null)
                foreach (int type in detecting.Types)
                {
                    ViewerType viewerType = ViewFactory.GetDetectedViewerType(type);
                    if (viewerType != ViewerType.None)
                        return viewerType;
                }
            return ViewerType.None;
        }

        public void View(INode node)
        {
            if (node == this.node)
                return;
            ClearView();
            this.node = node;
            IFileStreamNode file = node as IFileStreamNode;
            ViewerType viewerType = ViewerTypeOf(node);
            if (file == null || viewerType == ViewerType.None)
                return;
            stream = new CsRandomStream(file.GetFileRandomStream(), true);
            viewer.ShowData(stream, viewerType, node);
        }

        public void ClearView()
        {
            node = null;
            viewer.Clear();
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }

        #region IDockPanel Members

        public string PanelId
        {
            get { return "9c1e3a5b-7d2f-4e6a-8b0c-1f3e5a7c9d2b"; }
        }

        public string Caption
        {
            get { return Text; }
        }

        public Image Image
        {
            get { return image; }
        }

        public Image NotAvailableImage
        {
            get { return notAvailableImage; }
        }

        #endregion
    }
}
