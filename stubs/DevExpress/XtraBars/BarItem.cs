// Stand-in for DevExpress.XtraBars.BarItem (DevExpress WinForms): a command item with caption, glyph, state
// and tip. The ribbon and menus show it as Windows Forms tool-strip items that follow its state and run
// ItemClick when clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public class BarItem : Component
    {
        private string caption;
        private Image glyph;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private RibbonItemStyles ribbonStyle = RibbonItemStyles.Default;
        private readonly List<ToolStripItem> views = new List<ToolStripItem>();

        public string Caption { get { return caption; } set { caption = value; UpdateViews(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; UpdateViews(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; UpdateViews(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; UpdateViews(); } }
        public RibbonItemStyles RibbonStyle { get { return ribbonStyle; } set { ribbonStyle = value; UpdateViews(); } }
        public SuperToolTip SuperTip { get; set; }

        public event EventHandler ItemClick;

        internal virtual void PerformClick()
        {
            if (enabled) ItemClick?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A new tool-strip item showing this item; it follows the item until disposed.</summary>
        internal virtual ToolStripItem CreateView(bool large)
        {
            var view = new ToolStripButton();
            Bind(view, large);
            view.Click += (s, e) => PerformClick();
            return view;
        }

        internal void Bind(ToolStripItem view, bool large)
        {
            bool big = large && (ribbonStyle == RibbonItemStyles.Large || ribbonStyle == RibbonItemStyles.Default || ribbonStyle == RibbonItemStyles.All);
            view.TextImageRelation = big ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            view.ImageScaling = big ? ToolStripItemImageScaling.None : ToolStripItemImageScaling.SizeToFit;
            view.AutoToolTip = false;
            view.MouseEnter += (s, e) => view.ToolTipText = ToolTipController.Default.PrepareTip(this, SuperTip) ?? caption;
            view.Disposed += (s, e) => views.Remove(view);
            views.Add(view);
            UpdateView(view);
        }

        internal virtual void UpdateView(ToolStripItem view)
        {
            view.Text = caption;
            view.Image = glyph;
            view.DisplayStyle = glyph != null && ribbonStyle == RibbonItemStyles.SmallWithoutText
                ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            view.Enabled = enabled;
            view.Available = visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing;
        }

        internal void UpdateViews()
        {
            foreach (ToolStripItem view in views.ToArray()) UpdateView(view);
        }
    }

    /// <summary>The items linked into a ribbon group, toolbar or page header; the owner is told of each change.</summary>
    public class BarItemLinkCollection : IEnumerable<BarItem>
    {
        private readonly List<BarItem> items = new List<BarItem>();
        internal event Action Changed;

        public void Add(BarItem item)
        {
            items.Add(item);
            Changed?.Invoke();
        }

        public IEnumerator<BarItem> GetEnumerator() { return items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>Names an item to be shown in a sub-item's drop-down.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    /// <summary>The manager of a ribbon's bar items; only its tip setting is used.</summary>
    public class BarManager : Component
    {
        public bool ShowShortcutInScreenTips { get; set; }
    }

    /// <summary>Shared look-and-feel settings for bars and docking.</summary>
    public class BarAndDockingController : Component
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
    }
}
