using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked panel of picture thumbnails of the items shown; an item not yet detected gets its
    /// thumbnail when detection ends. A double click opens the item.
    /// </summary>
    public class ThumbnailsControl : XtraUserControl, IDockPanel, IViewerControl
    {
        private const int ThumbnailSize = 96;
        private readonly ListView listView = new ListView();
        private readonly ImageList images = new ImageList();
        private readonly Dictionary<IDetectingNode, ListViewItem> items = new Dictionary<IDetectingNode, ListViewItem>();
        private readonly Image image = Common.ImageKeeper.GetImage("Viewers.thumbnails.png");
        private readonly Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.thumbnailsDisabled.png");

        public ThumbnailsControl()
        {
            Text = Common.ResourceManager.GetHeader("Thumbnails.Title");
            Dock = DockStyle.Fill;
            images.ColorDepth = ColorDepth.Depth32Bit;
            images.ImageSize = new Size(ThumbnailSize, ThumbnailSize);
            listView.Dock = DockStyle.Fill;
            listView.View = System.Windows.Forms.View.LargeIcon;
            listView.LargeImageList = images;
            listView.MultiSelect = false;
            listView.DoubleClick += OnDoubleClick;
            Controls.Add(listView);
            Common.SetCommonFormOptions(this);
        }

        public bool HasThumbnails
        {
            get { return items.Count > 0; }
        }

        /// <summary>
        /// Adds node's thumbnail (a blank one until a node still being detected is detected).
        /// </summary>
        public void AddThumbnail(IDetectingNode node)
        {
            if (items.ContainsKey(node))
                return;
            ListViewItem item = new ListViewItem(node.Name);
            item.Tag = node;
            items[node] = item;
            SetImage(item, node);
            listView.Items.Add(item);
            if (!node.IsDetected)
                node.Detected += OnDetected;
        }

        private void SetImage(ListViewItem item, IDetectingNode node)
        {
            Bitmap thumbnail = new Bitmap(ThumbnailSize, ThumbnailSize);
            Image source = node.HasThumbnail ? node.Thumbnail : null;
            if (source != null)
                using (Graphics g = Graphics.FromImage(thumbnail))
                {
                    float scale = Math.Min((float)ThumbnailSize / source.Width, (float)ThumbnailSize / source.Height);
                    int w = (int)(source.Width * scale), h = (int)(source.Height * scale);
                    g.DrawImage(source, (ThumbnailSize - w) / 2, (ThumbnailSize - h) / 2, w, h);
                }
            images.Images.Add(thumbnail);
            item.ImageIndex = images.Images.Count - 1;
        }

        private void OnDetected(IDetectingNode node)
        {
            node.Detected -= OnDetected;
            if (!IsHandleCreated)
                return;
            BeginInvoke((MethodInvoker)delegate
            {
                ListViewItem item;
                if (items.TryGetValue(node, out item))
                    SetImage(item, node);
            });
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (listView.SelectedItems.Count > 0)
                    Common.ExplorerManager.OnThumbnailDoubleClicked((INode)listView.SelectedItems[0].Tag);
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        public void ClearView()
        {
            foreach (IDetectingNode node in items.Keys)
                node.Detected -= OnDetected;
            items.Clear();
            listView.Items.Clear();
            images.Images.Clear();
        }

        #region IDockPanel Members

        public string PanelId
        {
            get { return "a8c0e2f4-6b1d-4c3e-9f5a-7d9b1c3e5f70"; }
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
