using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraEditors;
using P2CModel.NativeWrappers;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked view of the text the engine extracts from the selected file (converted documents,
    /// OCR of pictures). The conversion runs off the UI thread; a result for a node no longer
    /// selected is dropped.
    /// </summary>
    public class ExtractedTextViewerControl : XtraUserControl, IDockViewer, IDockPanel, IViewerControl
    {
        private const string Language = "eng";
        private readonly RichTextBox textBox = new RichTextBox();
        private readonly Image image = Common.ImageKeeper.GetImage("Viewers.extractedTextViewer.png");
        private readonly Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.extractedTextViewerDisabled.png");
        private INode node;

        public ExtractedTextViewerControl()
        {
            Text = Common.ResourceManager.GetHeader("ExtractedTextViewerControl.Title");
            Dock = DockStyle.Fill;
            textBox.Dock = DockStyle.Fill;
            textBox.ReadOnly = true;
            textBox.DetectUrls = false;
            textBox.BackColor = SystemColors.Window;
            Controls.Add(textBox);
            textBox.Enter += delegate { OnViewFocus(true); };
            textBox.Leave += delegate { OnViewFocus(false); };
            Common.SetCommonFormOptions(this);
        }

        private void OnViewFocus(bool focused)
        {
            try
            {
                Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.ExtractedText, focused, null);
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
            if (textBox.SelectionLength > 0)
                Clipboard.SetDataObject(textBox.SelectedText);
        }

        private void SelectAll(object sender, EventArgs e)
        {
            textBox.SelectAll();
        }

        /// <summary>
        /// Shows the text extracted from node (a file of a storage).
        /// </summary>
        public void View(INode node)
        {
            if (node == this.node)
                return;
            this.node = node;
            textBox.Clear();
            StorageFileNode file = node as StorageFileNode;
            if (file == null)
                return;
            IDetectingNode detecting = node as IDetectingNode;
            bool isGraphic = detecting != null && detecting.HasThumbnail;
            ThreadPool.QueueUserWorkItem(delegate
            {
                string text = null;
                try
                {
                    IFileStreamNode converted = file.ConvertedTextNode(Language, isGraphic) as IFileStreamNode;
                    if (converted != null)
                        using (RandomStreamWrapper stream = converted.GetFileRandomStream())
                            text = stream.ReadToEndEx();
                }
                catch (Exception ex)
                {
                    Common.ExplorerManager.OnProcessException(ex);
                }
                if (text != null && IsHandleCreated)
                    BeginInvoke((MethodInvoker)delegate
                    {
                        if (this.node == file)
                            textBox.Text = text;
                    });
            });
        }

        public void ClearView()
        {
            node = null;
            textBox.Clear();
        }

        #region IDockPanel Members

        public string PanelId
        {
            get { return "e2f4a6c8-1b3d-4f5e-9a7c-0d2e4f6a8b1c"; }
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
