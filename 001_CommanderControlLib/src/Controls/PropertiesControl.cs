using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraEditors;
using P2CModel.NativeWrappers;
using P2CModel.NodesLogic;
using UtilsLib.PropertyUtils;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Docked property sheets of the selected node: its general properties, its content analysis
    /// and, for a picture, its EXIF data, each on a tab shown when it has any; any other object
    /// given is shown on the general tab.
    /// </summary>
    public class PropertiesControl : XtraUserControl, IDockViewer, IDockPanel, IViewerControl
    {
        private readonly TabControl tabs = new TabControl();
        private readonly PropertyGrid grid = new PropertyGrid();
        private readonly PropertyGrid contentGrid = new PropertyGrid();
        private readonly PropertyGrid exifGrid = new PropertyGrid();
        private readonly TabPage generalPage = new TabPage();
        private readonly TabPage contentPage = new TabPage();
        private readonly TabPage exifPage = new TabPage();
        private readonly Image image = Common.ImageKeeper.GetImage("Viewers.properties.png");
        private readonly Image notAvailableImage = Common.ImageKeeper.GetImage("Viewers.propertiesDisabled.png");
        private object shown;

        public PropertiesControl() : this("Properties.Title")
        {
        }

        protected PropertiesControl(string titleKey)
        {
            Text = Common.ResourceManager.GetHeader(titleKey);
            Dock = DockStyle.Fill;
            tabs.Dock = DockStyle.Fill;
            AddPage(generalPage, grid, "PropertiesControl.Tabs.General");
            AddPage(contentPage, contentGrid, "PropertiesControl.Tabs.ContentAnalysis");
            AddPage(exifPage, exifGrid, "PropertiesControl.Tabs.EXIF");
            Controls.Add(tabs);
            Common.SetCommonFormOptions(this);
        }

        private void AddPage(TabPage page, PropertyGrid pageGrid, string titleKey)
        {
            page.Text = Common.ResourceManager.GetHeader(titleKey);
            pageGrid.Dock = DockStyle.Fill;
            pageGrid.ToolbarVisible = false;
            pageGrid.PropertySort = PropertySort.Categorized;
            pageGrid.Enter += delegate { Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.PropertiesControl, true, null); };
            pageGrid.Leave += delegate { Common.ExplorerManager.OnViewerFocusChange(SelectViewerMenu.PropertiesControl, false, null); };
            page.Controls.Add(pageGrid);
            tabs.TabPages.Add(page);
        }

        private void ShowPage(TabPage page, bool show)
        {
            if (show && page.Parent == null)
                tabs.TabPages.Add(page);
            else if (!show && page.Parent != null)
                tabs.TabPages.Remove(page);
        }

        /// <summary>
        /// The EXIF data of a picture file, or null.
        /// </summary>
        private static ICustomTypeDescriptor ReadExif(INode node)
        {
            IFileStreamNode file = node as IFileStreamNode;
            IDetectingNode detecting = node as IDetectingNode;
            if (file == null || detecting == null || !detecting.HasThumbnail)
                return null;
            try
            {
                using (RandomStreamWrapper stream = file.GetFileRandomStream())
                using (CsRandomStream data = new CsRandomStream(stream, false))
                    return Common.ExifProvider.GetExifProperties(data);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                return null;
            }
        }

        /// <summary>
        /// Shows the properties of toShow (a node shows its property bag; null shows nothing);
        /// the object already shown is read again only when refresh is set.
        /// </summary>
        public void SetData(object toShow, bool refresh)
        {
            if (toShow == shown && !refresh)
                return;
            shown = toShow;
            INode node = toShow as INode;
            PropertyBag bag = null, content = null;
            ICustomTypeDescriptor exif = null;
            if (node != null)
            {
                node.PropertyBagAccess(delegate (PropertyBag propBag) { bag = propBag; });
                node.GetContentAnalysisPropertyBag(delegate (PropertyBag propBag) { content = propBag; });
                exif = ReadExif(node);
            }
            grid.SelectedObject = node != null ? bag : toShow;
            contentGrid.SelectedObject = content;
            exifGrid.SelectedObject = exif;
            ShowPage(contentPage, content != null && content.Properties.Count > 0);
            ShowPage(exifPage, exif != null && exif.GetProperties().Count > 0);
        }

        /// <summary>
        /// Selects the EXIF property labelled property in category.
        /// </summary>
        public void SelectExifItem(string category, string property)
        {
            if (exifPage.Parent != null)
                tabs.SelectedTab = exifPage;
            GridItem root = exifGrid.SelectedGridItem;
            while (root != null && root.Parent != null)
                root = root.Parent;
            if (root == null)
                return;
            foreach (GridItem group in root.GridItems)
                if (group.Label == category)
                    foreach (GridItem item in group.GridItems)
                        if (item.Label == property)
                        {
                            item.Select();
                            return;
                        }
        }

        public void ClearView()
        {
            shown = null;
            grid.SelectedObject = null;
            contentGrid.SelectedObject = null;
            exifGrid.SelectedObject = null;
        }

        #region IDockPanel Members

        public virtual string PanelId
        {
            get { return "b7d9f1a3-5c2e-4b6d-8a0f-4e6c8a0b2d5f"; }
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
