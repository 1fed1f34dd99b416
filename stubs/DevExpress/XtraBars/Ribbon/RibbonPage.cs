// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPage, RibbonPageGroup and RibbonPageCategory (DevExpress
// WinForms): a ribbon tab, a captioned group of item links on it, and a named category of pages.
using System;
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage : Component, IRibbonPart
    {
        private string text;

        public RibbonPage() { Groups.Changed += OnChanged; }

        public string Text { get { return text; } set { text = value; OnChanged(); } }
        public RibbonCollection<RibbonPageGroup> Groups { get; } = new RibbonCollection<RibbonPageGroup>();

        internal event Action Changed;
        private void OnChanged() { Changed?.Invoke(); }
        event Action IRibbonPart.Changed { add { Changed += value; } remove { Changed -= value; } }
    }

    public class RibbonPageGroup : Component, IRibbonPart
    {
        private string text;
        private bool visible = true;

        public RibbonPageGroup() { ItemLinks.Changed += OnChanged; }

        public string Text { get { return text; } set { text = value; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public bool ShowCaptionButton { get; set; } = true;
        public bool AllowTextClipping { get; set; } = true;
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        internal event Action Changed;
        private void OnChanged() { Changed?.Invoke(); }
        event Action IRibbonPart.Changed { add { Changed += value; } remove { Changed -= value; } }
    }

    /// <summary>A named set of pages; the ribbon names the category in its pages' tab tips.</summary>
    public class RibbonPageCategory : Component, IRibbonPart
    {
        private string text;

        public RibbonPageCategory() { Pages.Changed += OnChanged; }

        public string Text { get { return text; } set { text = value; OnChanged(); } }
        public RibbonCollection<RibbonPage> Pages { get; } = new RibbonCollection<RibbonPage>();

        internal event Action Changed;
        private void OnChanged() { Changed?.Invoke(); }
        event Action IRibbonPart.Changed { add { Changed += value; } remove { Changed -= value; } }
    }
}
