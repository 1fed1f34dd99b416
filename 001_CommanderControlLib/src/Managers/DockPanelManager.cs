using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CommanderControlLib.Controls;
using DevExpress.XtraBars.Docking;

namespace CommanderControlLib.Managers
{
    /// <summary>
    /// Docks the main window's panels (each an IDockPanel control) at the sides of the base user
    /// control; panels docked at one side share a tab strip. Shows, hides and activates them,
    /// and saves and loads the layout as XML whose root element is DockManager.
    /// </summary>
    public class DockPanelManager
    {
        private class Entry
        {
            public IDockPanel Panel;
            public TabPage Page;
            public DockingStyle Style;
            public bool CloseButton = true;
        }

        private readonly UserControl baseUserControl;
        private readonly List<IDockPanel> simpleDocuments;
        private readonly Dictionary<string, IDockPanel> known = new Dictionary<string, IDockPanel>();
        private readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();
        private readonly Dictionary<DockingStyle, TabControl> hosts = new Dictionary<DockingStyle, TabControl>();
        private readonly Dictionary<DockingStyle, bool> autoHideButtons = new Dictionary<DockingStyle, bool>();
        private TabControl activeHost;

        public event ActivePanelChangedEventHandler ActivePanelChanged;

        /// <summary>
        /// A panel was shown or hidden (the sender is the panel; IsVisible tells which).
        /// </summary>
        public event EventHandler PanelVisibleChanged;

        public DockPanelManager(UserControl baseUserControl, List<IDockPanel> simpleDocuments, List<IDockPanel> documentList)
        {
            this.baseUserControl = baseUserControl;
            this.simpleDocuments = simpleDocuments;
            foreach (IDockPanel panel in documentList)
                known[panel.PanelId] = panel;
        }

        private TabControl Host(DockingStyle style)
        {
            TabControl host;
            if (hosts.TryGetValue(style, out host))
                return host;
            host = new TabControl();
            host.Dock = style == DockingStyle.Float ? DockStyle.Right : (DockStyle)Enum.Parse(typeof(DockStyle), style.ToString());
            host.Width = 300;
            host.Height = 200;
            host.Visible = false;
            host.SelectedIndexChanged += (s, e) => SetActive(host);
            host.Enter += (s, e) => SetActive(host);
            ContextMenu menu = new ContextMenu();
            menu.MenuItems.Add(Common.ResourceManager.GetHeader("Close"), (s, e) => CloseSelected(host));
            // On the tab strip only: as the host's ContextMenu it also took the right clicks in the panels.
            host.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) menu.Show(host, e.Location); };
            Splitter splitter = new Splitter();
            splitter.Dock = host.Dock;
            baseUserControl.Controls.Add(splitter);
            baseUserControl.Controls.Add(host);
            host.VisibleChanged += (s, e) => splitter.Visible = host.Visible;
            hosts[style] = host;
            return host;
        }

        private void SetActive(TabControl host)
        {
            Control old = GetActivePanelContent() as Control;
            activeHost = host;
            ActivePanelChangedEventHandler handler = ActivePanelChanged;
            if (handler != null)
                handler(this, new ActivePanelChangedEventArgs(GetActivePanelContent() as Control, old));
        }

        private void CloseSelected(TabControl host)
        {
            if (host.SelectedTab == null)
                return;
            Entry entry = (Entry)host.SelectedTab.Tag;
            if (entry.CloseButton)
                HidePanel(entry.Panel.PanelId);
        }

        private Entry GetEntry(IDockPanel panel, DockingStyle style)
        {
            Entry entry;
            if (!entries.TryGetValue(panel.PanelId, out entry))
            {
                TabPage page = new TabPage(panel.Caption);
                entry = new Entry { Panel = panel, Page = page, Style = style };
                page.Tag = entry;
                entries[panel.PanelId] = entry;
            }
            return entry;
        }

        private void SetContent(Entry entry, Control content)
        {
            entry.Page.Controls.Clear();
            content.Dock = DockStyle.Fill;
            entry.Page.Controls.Add(content);
        }

        private void Show(Entry entry, bool visible)
        {
            TabControl host = Host(entry.Style);
            bool shown = entry.Page.Parent == host;
            if (visible && !shown)
            {
                if (entry.Page.Controls.Count == 0)
                    SetContent(entry, (Control)entry.Panel);
                host.TabPages.Add(entry.Page);
            }
            else if (!visible && shown)
                host.TabPages.Remove(entry.Page);
            host.Visible = host.TabPages.Count > 0;
            EventHandler handler = PanelVisibleChanged;
            if (visible != shown && handler != null)
                handler(entry.Panel, EventArgs.Empty);
        }

        private void Create(IDockPanel panel, DockingStyle style, DockVisibility visibility, TabsPosition? tabsPosition)
        {
            Entry entry = GetEntry(panel, style);
            entry.Style = style;
            if (tabsPosition.HasValue)
                Host(style).Alignment = (TabAlignment)Enum.Parse(typeof(TabAlignment), tabsPosition.Value.ToString());
            Show(entry, visibility != DockVisibility.Hidden);
        }

        public void CreateDockPanel(IDockPanel panel, DockingStyle style, DockVisibility visibility)
        {
            Create(panel, style, visibility, null);
        }

        public void CreateDockPanel(IDockPanel panel, DockingStyle style, DockVisibility visibility, TabsPosition tabsPosition)
        {
            Create(panel, style, visibility, tabsPosition);
        }

        public void CreateDockPanelAsTab(IDockPanel panel, string parentPanelId, DockVisibility visibility)
        {
            Create(panel, entries[parentPanelId].Style, visibility, null);
        }

        public void CreateDockPanelAsTab(IDockPanel panel, string parentPanelId, DockVisibility visibility, TabsPosition tabsPosition)
        {
            Create(panel, entries[parentPanelId].Style, visibility, tabsPosition);
        }

        /// <summary>
        /// Shows the panel with its content; a panel that was hidden comes up in front of the
        /// panels it shares a place with (so its controls are made, as a shown panel's are). A
        /// panel never laid out goes to the bottom when it is a simple document, else to the right.
        /// </summary>
        public void ShowPanel(IDockPanel panel)
        {
            Entry entry = GetEntry(panel, simpleDocuments.Contains(panel) ? DockingStyle.Bottom : DockingStyle.Right);
            bool hidden = entry.Page.Parent != Host(entry.Style);
            SetContent(entry, (Control)panel);
            Show(entry, true);
            if (hidden)
                Host(entry.Style).SelectedTab = entry.Page;
        }

        /// <summary>
        /// Shows the panel with its "not available" image in place of its content; a panel that
        /// was hidden comes up in front, as with ShowPanel.
        /// </summary>
        public void SetEmptyControl(IDockPanel panel)
        {
            Entry entry = GetEntry(panel, simpleDocuments.Contains(panel) ? DockingStyle.Bottom : DockingStyle.Right);
            bool hidden = entry.Page.Parent != Host(entry.Style);
            PictureBox empty = new PictureBox();
            empty.Image = panel.NotAvailableImage;
            empty.SizeMode = PictureBoxSizeMode.CenterImage;
            SetContent(entry, empty);
            Show(entry, true);
            if (hidden)
                Host(entry.Style).SelectedTab = entry.Page;
        }

        public void HidePanel(string panelId)
        {
            Entry entry;
            if (entries.TryGetValue(panelId, out entry))
                Show(entry, false);
        }

        public bool IsVisible(string panelId)
        {
            Entry entry;
            return entries.TryGetValue(panelId, out entry) && entry.Page.Parent != null;
        }

        public void ActivateDockPanel(IDockPanel panel)
        {
            Entry entry;
            if (!entries.TryGetValue(panel.PanelId, out entry) || entry.Page.Parent == null)
                return;
            TabControl host = (TabControl)entry.Page.Parent;
            host.SelectedTab = entry.Page;
            SetActive(host);
        }

        public object GetActivePanelContent()
        {
            if (activeHost == null || activeHost.SelectedTab == null)
                return null;
            return ((Entry)activeHost.SelectedTab.Tag).Panel;
        }

        public void ShowCloseButton(string panelId, bool show)
        {
            Entry entry;
            if (entries.TryGetValue(panelId, out entry))
                entry.CloseButton = show;
        }

        public void ShowAutoHideButtonForParent(DockingStyle style, bool show)
        {
            autoHideButtons[style] = show;
        }

        public void ShowAutoHideButtonForParent(string panelId, bool show)
        {
            Entry entry;
            if (entries.TryGetValue(panelId, out entry))
                autoHideButtons[entry.Style] = show;
        }

        /// <summary>
        /// Takes every panel out of the layout without disposing its control.
        /// </summary>
        public void RemoveOnlyAllPanels()
        {
            CloseAllPanels();
            entries.Clear();
        }

        public void CloseAllPanels()
        {
            foreach (Entry entry in entries.Values)
                Show(entry, false);
        }

        public void SaveLayoutToXML(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartElement("DockManager");
                foreach (KeyValuePair<DockingStyle, TabControl> host in hosts)
                {
                    writer.WriteStartElement("Side");
                    writer.WriteAttributeString("Style", host.Key.ToString());
                    writer.WriteAttributeString("Size", (host.Value.Dock == DockStyle.Left || host.Value.Dock == DockStyle.Right ? host.Value.Width : host.Value.Height).ToString());
                    writer.WriteAttributeString("Tabs", host.Value.Alignment.ToString());
                    writer.WriteEndElement();
                }
                foreach (Entry entry in entries.Values)
                {
                    writer.WriteStartElement("Panel");
                    writer.WriteAttributeString("Id", entry.Panel.PanelId);
                    writer.WriteAttributeString("Style", entry.Style.ToString());
                    writer.WriteAttributeString("Visible", (entry.Page.Parent != null).ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        public void LoadLayout(string fileName)
        {
            using (Stream stream = File.OpenRead(fileName))
                LoadLayout(stream);
        }

        /// <summary>
        /// Replaces the layout by the one read; a malformed layout throws before anything changes.
        /// </summary>
        public void LoadLayout(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "DockManager")
                throw new XmlException("Not a dock layout");
            RemoveOnlyAllPanels();
            foreach (XmlElement side in doc.DocumentElement.SelectNodes("Side"))
            {
                TabControl host = Host((DockingStyle)Enum.Parse(typeof(DockingStyle), side.GetAttribute("Style")));
                host.Width = host.Height = int.Parse(side.GetAttribute("Size"));
                host.Alignment = (TabAlignment)Enum.Parse(typeof(TabAlignment), side.GetAttribute("Tabs"));
            }
            foreach (XmlElement element in doc.DocumentElement.SelectNodes("Panel"))
            {
                IDockPanel panel;
                if (known.TryGetValue(element.GetAttribute("Id"), out panel))
                    Create(panel, (DockingStyle)Enum.Parse(typeof(DockingStyle), element.GetAttribute("Style")),
                        bool.Parse(element.GetAttribute("Visible")) ? DockVisibility.Visible : DockVisibility.Hidden, null);
            }
        }
    }
}
