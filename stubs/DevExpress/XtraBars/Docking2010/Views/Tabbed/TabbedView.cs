// Stand-in for DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView and Document (DevExpress WinForms),
// built on a Windows Forms TabControl: each document is a tab showing its control; a tab closes by its "x"
// or a middle click; a right click raises PopupMenuShowing and, unless cancelled, offers Close / Close All.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class DocumentProperties
    {
        public DefaultBoolean AllowFloat { get; set; } = DefaultBoolean.Default;
    }

    public class Document : BaseDocument
    {
        private Image image;
        internal TabPage Page;

        internal Document(Control control) : base(control) { }

        public DocumentProperties Properties { get; } = new DocumentProperties();

        /// <summary>The image drawn on the document's tab.</summary>
        public Image Image { get { return image; } set { image = value; Page?.Parent?.Invalidate(); } }
    }

    public class TabbedViewController
    {
        private readonly TabbedView view;
        internal TabbedViewController(TabbedView view) { this.view = view; }

        public void Select(BaseDocument document) { view.SelectDocument(document); }

        public void Activate(BaseDocument document)
        {
            view.SelectDocument(document);
            document?.Control?.Focus();
        }

        public void Close(BaseDocument document) { view.CloseDocument(document); }

        public void CloseAll()
        {
            foreach (BaseDocument document in view.Documents.ToList()) view.CloseDocument(document);
        }
    }

    public class TabbedView : Component
    {
        private const int CloseSize = 14;
        private readonly List<BaseDocument> documents = new List<BaseDocument>();
        private readonly TabControl tabs = new TabControl { DrawMode = TabDrawMode.OwnerDrawFixed, Padding = new Point(CloseSize + 6, 4) };
        private readonly ContextMenuStrip menu = new ContextMenuStrip();
        private BaseDocument lastActive;

        public TabbedView()
        {
            Documents = new BaseDocumentCollection(documents);
            Controller = new TabbedViewController(this);
            tabs.DrawItem += DrawTab;
            tabs.MouseUp += OnTabsMouseUp;
            tabs.SelectedIndexChanged += (s, e) => SyncActive();
        }

        public BaseDocumentCollection Documents { get; private set; }
        public TabbedViewController Controller { get; private set; }
        public BaseDocument ActiveDocument { get { return tabs.SelectedTab?.Tag as BaseDocument; } }

        public event DocumentEventHandler DocumentAdded;
        public event DocumentEventHandler DocumentActivated;
        public event DocumentEventHandler DocumentClosed;
        public event DocumentCancelEventHandler DocumentClosing;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        internal Control ViewControl { get { return tabs; } }

        /// <summary>Shows the control in a new tab, named by the control's Text.</summary>
        public BaseDocument AddDocument(Control control)
        {
            var document = new Document(control);
            var page = new TabPage(control.Text) { Tag = document };
            document.Page = page;
            control.Dock = DockStyle.Fill;
            control.TextChanged += (s, e) => page.Text = control.Text;
            page.Controls.Add(control);
            documents.Add(document);
            tabs.TabPages.Add(page);
            DocumentAdded?.Invoke(this, new DocumentEventArgs(document));
            SyncActive();
            return document;
        }

        internal void SelectDocument(BaseDocument document)
        {
            TabPage page = (document as Document)?.Page;
            if (page != null && tabs.TabPages.Contains(page)) tabs.SelectedTab = page;
            SyncActive();
        }

        /// <summary>Closes the document unless DocumentClosing cancels; its control is disposed with the tab.</summary>
        internal void CloseDocument(BaseDocument document)
        {
            if (document == null || !documents.Contains(document)) return;
            var closing = new DocumentCancelEventArgs(document);
            DocumentClosing?.Invoke(this, closing);
            if (closing.Cancel) return;
            documents.Remove(document);
            TabPage page = ((Document)document).Page;
            // Mono's TabControl throws when the page that holds the focus is removed as the last one.
            if (page.ContainsFocus) tabs.Focus();
            tabs.TabPages.Remove(page);
            page.Dispose();
            DocumentClosed?.Invoke(this, new DocumentEventArgs(document));
            SyncActive();
        }

        private void SyncActive()
        {
            BaseDocument active = ActiveDocument;
            if (active == lastActive) return;
            lastActive = active;
            if (active != null) DocumentActivated?.Invoke(this, new DocumentEventArgs(active));
        }

        private Rectangle CloseBox(int index)
        {
            Rectangle r = tabs.GetTabRect(index);
            return new Rectangle(r.Right - CloseSize - 4, r.Top + (r.Height - CloseSize) / 2, CloseSize, CloseSize);
        }

        private void DrawTab(object sender, DrawItemEventArgs e)
        {
            TabPage page = tabs.TabPages[e.Index];
            Rectangle r = e.Bounds;
            int x = r.Left + 4;
            Image image = (page.Tag as Document)?.Image;
            if (image != null)
            {
                e.Graphics.DrawImage(image, x, r.Top + (r.Height - 16) / 2, 16, 16);
                x += 20;
            }
            TextRenderer.DrawText(e.Graphics, page.Text, tabs.Font, new Rectangle(x, r.Top, r.Right - x - CloseSize - 4, r.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            TextRenderer.DrawText(e.Graphics, "\u00d7", tabs.Font, CloseBox(e.Index), SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        private void OnTabsMouseUp(object sender, MouseEventArgs e)
        {
            int index = tabs.TabCount - 1;
            while (index >= 0 && !tabs.GetTabRect(index).Contains(e.Location)) index--;
            BaseDocument document = index >= 0 ? tabs.TabPages[index].Tag as BaseDocument : null;
            if (e.Button == MouseButtons.Middle || (e.Button == MouseButtons.Left && index >= 0 && CloseBox(index).Contains(e.Location)))
            {
                Controller.Close(document);
            }
            else if (e.Button == MouseButtons.Right)
            {
                bool inHeader = tabs.TabCount == 0 || e.Y <= tabs.DisplayRectangle.Top;
                var args = new PopupMenuShowingEventArgs(new BaseViewHitInfo(document, inHeader));
                PopupMenuShowing?.Invoke(this, args);
                if (args.Cancel) return;
                menu.Items.Clear();
                if (document != null) menu.Items.Add("Close", null, (s, a) => Controller.Close(document));
                menu.Items.Add("Close All", null, (s, a) => Controller.CloseAll()).Enabled = documents.Count > 0;
                menu.Show(tabs, e.Location);
            }
        }
    }
}
