// Stand-in for DevExpress.XtraBars.Ribbon.BackstageViewControl and its items (DevExpress WinForms): the
// application menu shown over the form. A vertical strip lists the items; a button item runs its ItemClick
// and closes the view, a tab item shows its ContentControl beside the strip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public enum BackstageViewStyle { Default, Office2010, Office2013 }

    public class BackstageViewItemEventArgs : EventArgs
    {
        public BackstageViewItemEventArgs(BackstageViewItem item) { Item = item; }
        public BackstageViewItem Item { get; private set; }
    }

    public delegate void BackstageViewItemEventHandler(object sender, BackstageViewItemEventArgs e);

    public abstract class BackstageViewItem : Component
    {
        private string caption;
        private Image glyph;
        private bool enabled = true;
        internal ToolStripButton View;

        public string Caption { get { return caption; } set { caption = value; UpdateView(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; UpdateView(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; UpdateView(); } }

        internal void UpdateView()
        {
            if (View == null) return;
            View.Text = caption;
            View.Image = glyph;
            View.Enabled = enabled;
        }
    }

    public class BackstageViewButtonItem : BackstageViewItem
    {
        public SuperToolTip SuperTip { get; set; }
        public event BackstageViewItemEventHandler ItemClick;

        internal void PerformClick()
        {
            if (Enabled) ItemClick?.Invoke(this, new BackstageViewItemEventArgs(this));
        }
    }

    public class BackstageViewTabItem : BackstageViewItem
    {
        public Control ContentControl { get; } = new Panel { Dock = DockStyle.Fill };
    }

    public class BackstageViewControl : Control
    {
        private readonly ToolStrip menu = new ToolStrip
        {
            Dock = DockStyle.Left, Width = 200, GripStyle = ToolStripGripStyle.Hidden,
            LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow, AutoSize = false
        };
        private readonly Panel content = new Panel { Dock = DockStyle.Fill };
        private BackstageViewTabItem selectedTab;

        public BackstageViewControl()
        {
            Visible = false;
            Controls.Add(content);
            Controls.Add(menu);
            Items.Changed += Rebuild;
            VisibleChanged += (s, e) =>
            {
                if (Visible && selectedTab == null) Select(Items.OfType<BackstageViewTabItem>().FirstOrDefault(t => t.Enabled));
            };
        }

        public RibbonCollection<BackstageViewItem> Items { get; } = new RibbonCollection<BackstageViewItem>();
        public RibbonControl Ribbon { get; set; }
        public BackstageViewStyle Style { get; set; }

        private void Close()
        {
            if (Ribbon != null) Ribbon.HideApplicationButtonContentControl();
            else Visible = false;
        }

        private void Select(BackstageViewTabItem tab)
        {
            selectedTab = tab;
            content.Controls.Clear();
            if (tab != null) content.Controls.Add(tab.ContentControl);
            foreach (BackstageViewItem item in Items)
                if (item.View != null) item.View.Checked = item == tab;
        }

        private void Rebuild()
        {
            foreach (ToolStripItem old in menu.Items.Cast<ToolStripItem>().ToList()) old.Dispose();
            var back = new ToolStripButton("\u2190") { Font = new Font(Control.DefaultFont.FontFamily, 14f) };
            back.Click += (s, e) => Close();
            menu.Items.Add(back);
            foreach (BackstageViewItem item in Items)
            {
                BackstageViewItem current = item;
                var view = new ToolStripButton { TextImageRelation = TextImageRelation.ImageBeforeText, ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleLeft };
                view.Click += (s, e) =>
                {
                    if (current is BackstageViewTabItem tab) Select(tab);
                    else { Close(); ((BackstageViewButtonItem)current).PerformClick(); }
                };
                if (item is BackstageViewButtonItem button)
                {
                    view.AutoToolTip = false;
                    view.MouseEnter += (s, e) => view.ToolTipText = ToolTipController.Default.PrepareTip(button, button.SuperTip);
                }
                item.View = view;
                item.UpdateView();
                menu.Items.Add(view);
            }
            if (selectedTab != null && !Items.Contains(selectedTab)) Select(null);
        }
    }
}
