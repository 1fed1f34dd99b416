using System;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraEditors;
using P2CModel.NodesLogic;
using Tarpan.Common;
using TarpanViewManager;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked hex view of the selected node's stream; the view manager it shares with the text
    /// viewer opens the stream.
    /// </summary>
    public class HexViewerControl : XtraUserControl, IDockViewer, IDockPanel, IViewerControl
    {
        private readonly StreamHexViewEx streamHexView = new StreamHexViewEx();
        private readonly Image image = Common.ImageKeeper.GetImage("Viewers.hexViewer.png");
        private readonly Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.hexViewerDisabled.png");
        private ViewManager viewManager;

        public HexViewerControl() : this("HexViewerControl.Title")
        {
        }

        protected HexViewerControl(string titleKey)
        {
            Text = Common.ResourceManager.GetHeader(titleKey);
            Dock = DockStyle.Fill;
            streamHexView.Dock = DockStyle.Fill;
            streamHexView.Reader = new EmptyReader();
            Controls.Add(streamHexView);
            streamHexView.Enter += delegate { OnViewFocus(true); };
            streamHexView.Leave += delegate { OnViewFocus(false); };
            Common.SetCommonFormOptions(this);
        }

        /// <summary>
        /// While the view has the focus, the ribbon's Copy and Select All act on it.
        /// </summary>
        private void OnViewFocus(bool focused)
        {
            try
            {
                Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.Hex, focused, null);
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
            streamHexView.CopyToClipboard();
        }

        private void SelectAll(object sender, EventArgs e)
        {
            if (streamHexView.Length > 0)
                streamHexView.SelectText(0, streamHexView.Length - 1);
        }

        public StreamHexViewEx StreamHexView
        {
            get { return streamHexView; }
        }

        public void SetViewManager(ViewManager viewManager)
        {
            this.viewManager = viewManager;
        }

        public void View(INode node)
        {
            viewManager.View(streamHexView, node, null, -1, 0);
        }

        /// <summary>
        /// Shows node with len bytes from start selected.
        /// </summary>
        public void View(INode node, long start, long len)
        {
            viewManager.View(streamHexView, node, null, start, len);
        }

        public void ClearView()
        {
            if (viewManager != null)
                viewManager.Clear(streamHexView);
        }

        #region IDockPanel Members

        public virtual string PanelId
        {
            get { return "6a0c1f0e-5d43-4c4e-9d0b-2f3a8c6b9e11"; }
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
