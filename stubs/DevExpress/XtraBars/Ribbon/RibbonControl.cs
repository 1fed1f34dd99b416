// Stand-in for DevExpress.XtraBars.Ribbon.RibbonControl (DevExpress WinForms), built on Windows Forms: a strip
// with the application button, the quick-access items and the page-header items, over a TabControl with a
// tab per page whose groups show their items as tool-strip buttons. Clicking an item runs its ItemClick;
// the application button shows ApplicationButtonDropDownControl (the backstage view).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013 }

    public class RibbonQuickAccessToolbar
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    public class RibbonCustomizationFormOptions
    {
        public Icon FormIcon { get; set; }
    }

    public class RibbonControl : Control, ISupportInitialize
    {
        private const int GroupHeight = 92;
        private readonly ToolStrip header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private readonly TabControl tabs = new PageTabs { Dock = DockStyle.Fill, ShowToolTips = true };
        private readonly ToolStripButton appButton = new ToolStripButton { Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private int initCount;
        private List<KeyValuePair<RibbonPage, RibbonPageGroup[]>> defaultLayout;

        /// <summary>The page tabs; like a ribbon they take no focus from the control the commands act on.</summary>
        private sealed class PageTabs : TabControl
        {
            public PageTabs() { SetStyle(ControlStyles.Selectable, false); }
        }

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = GroupHeight + 60;
            appButton.Click += (s, e) => ShowApplicationButtonContentControl();
            header.Items.Add(appButton);
            Controls.Add(tabs);
            Controls.Add(header);
            Pages.Changed += Rebuild;
            PageCategories.Changed += Rebuild;
            Toolbar.ItemLinks.Changed += Rebuild;
            PageHeaderItemLinks.Changed += Rebuild;
        }

        public RibbonCollection<RibbonPage> Pages { get; } = new RibbonCollection<RibbonPage>();
        public RibbonCollection<RibbonPageCategory> PageCategories { get; } = new RibbonCollection<RibbonPageCategory>();
        public RibbonCollection<BarItem> Items { get; } = new RibbonCollection<BarItem>();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public BarItemLinkCollection PageHeaderItemLinks { get; } = new BarItemLinkCollection();
        public BarManager Manager { get; } = new BarManager();
        public RibbonCustomizationFormOptions OptionsCustomizationForm { get; } = new RibbonCustomizationFormOptions();
        public BarAndDockingController Controller { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }

        public VertAlignment ItemsVertAlign { get; set; }

        public string ApplicationButtonText { get { return appButton.Text; } set { appButton.Text = value; } }

        /// <summary>The control the application button shows over the form (a BackstageViewControl).</summary>
        public Control ApplicationButtonDropDownControl { get; set; }

        public void BeginInit() { initCount++; }

        public void EndInit()
        {
            if (initCount > 0) initCount--;
            Rebuild();
        }

        /// <summary>Keeps the pages and their groups as they are now, as the layout to go back to.</summary>
        public void SetCurrentLayoutAsDefault()
        {
            defaultLayout = Pages.Select(p => new KeyValuePair<RibbonPage, RibbonPageGroup[]>(p, p.Groups.ToArray())).ToList();
        }

        public void HideApplicationButtonContentControl()
        {
            if (ApplicationButtonDropDownControl != null) ApplicationButtonDropDownControl.Visible = false;
        }

        private void ShowApplicationButtonContentControl()
        {
            Control content = ApplicationButtonDropDownControl;
            if (content == null) return;
            if (content.Parent == null && FindForm() != null) FindForm().Controls.Add(content);
            if (content.Parent == null) return;
            // Covers the whole client area of the form, ribbon included, until hidden again.
            content.Dock = DockStyle.None;
            content.Bounds = content.Parent.ClientRectangle;
            content.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            content.Visible = true;
            content.BringToFront();
        }

        private void Rebuild()
        {
            if (initCount > 0 || IsDisposed) return;
            SuspendLayout();
            foreach (ToolStripItem old in header.Items.Cast<ToolStripItem>().Where(i => i != appButton).ToList()) old.Dispose();
            foreach (BarItem item in Toolbar.ItemLinks) header.Items.Add(item.CreateView(false));
            foreach (BarItem item in PageHeaderItemLinks.Reverse())
            {
                ToolStripItem view = item.CreateView(false);
                view.Alignment = ToolStripItemAlignment.Right;
                header.Items.Add(view);
            }

            int selected = tabs.SelectedIndex;
            List<TabPage> oldPages = tabs.TabPages.Cast<TabPage>().ToList();
            tabs.TabPages.Clear();
            foreach (TabPage old in oldPages) old.Dispose();
            foreach (RibbonPage page in Pages)
                tabs.TabPages.Add(CreateTab(page));
            if (selected >= 0 && selected < tabs.TabCount) tabs.SelectedIndex = selected;
            ResumeLayout(true);
        }

        private TabPage CreateTab(RibbonPage page)
        {
            RibbonPageCategory category = PageCategories.FirstOrDefault(c => c.Pages.Contains(page));
            var tab = new TabPage(page.Text) { ToolTipText = category != null ? category.Text : null };
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
            foreach (RibbonPageGroup group in page.Groups.Distinct().Where(g => g.Visible))
            {
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false };
                foreach (BarItem item in group.ItemLinks) strip.Items.Add(item.CreateView(true));
                var box = new GroupBox { Text = group.Text, Height = GroupHeight, Width = Math.Max(strip.PreferredSize.Width + 12, 60) };
                box.Controls.Add(strip);
                flow.Controls.Add(box);
            }
            tab.Controls.Add(flow);
            return tab;
        }
    }
}
