// Stand-in for DevExpress.XtraNavBar (DevExpress WinForms), built on Windows Forms: a navigation pane with a
// header naming the active group, the active group's control container, and a button per group at the
// bottom. The header's button collapses the pane to its buttons' width and expands it again.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraNavBar
{
    public enum NavPaneState { Expanded, Collapsed }
    public enum NavBarViewKind { Default, ExplorerBar, SideBar, NavigationPane }

    /// <summary>The panel that holds a group's own controls.</summary>
    public class NavBarGroupControlContainer : Panel
    {
    }

    public class NavBarGroup : Component
    {
        private string caption;
        private Image smallImage;
        internal NavBarControl Owner;

        public string Caption { get { return caption; } set { caption = value; Owner?.Rebuild(); } }
        public Image SmallImage { get { return smallImage; } set { smallImage = value; Owner?.Rebuild(); } }
        public NavBarGroupControlContainer ControlContainer { get; set; }
    }

    public class NavBarGroupEventArgs : EventArgs
    {
        public NavBarGroupEventArgs(NavBarGroup group) { Group = group; }
        public NavBarGroup Group { get; private set; }
    }

    public class NavPaneOptions
    {
        private readonly NavBarControl owner;
        private NavPaneState state;
        internal NavPaneOptions(NavBarControl owner) { this.owner = owner; }

        public NavPaneState NavPaneState
        {
            get { return state; }
            set { if (state == value) return; state = value; owner.ApplyPaneState(); }
        }
    }

    public class NavBarAppearances
    {
        internal NavBarAppearances(Action changed) { NavigationPaneHeader = new AppearanceObject(changed); }
        public AppearanceObject NavigationPaneHeader { get; private set; }
    }

    public class NavBarGroupCollection : Collection<NavBarGroup>
    {
        private readonly NavBarControl owner;
        internal NavBarGroupCollection(NavBarControl owner) { this.owner = owner; }

        protected override void InsertItem(int index, NavBarGroup item)
        {
            base.InsertItem(index, item);
            item.Owner = owner;
            owner.Rebuild();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            owner.Rebuild();
        }
    }

    public class NavBarControl : Panel, ISupportInitialize
    {
        private readonly Label header = new Label { Dock = DockStyle.Top, Height = 26, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Button toggle = new Button { Dock = DockStyle.Right, Width = 26, FlatStyle = FlatStyle.Flat };
        private readonly ToolStrip buttons = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow, CanOverflow = false };
        private BorderStyles borderStyle = BorderStyles.Default;
        private NavBarGroup activeGroup;
        private int expandedWidth;
        private int initCount;

        public NavBarControl()
        {
            Groups = new NavBarGroupCollection(this);
            OptionsNavPane = new NavPaneOptions(this);
            Appearance = new NavBarAppearances(() => header.BackColor = Appearance.NavigationPaneHeader.BackColor);
            toggle.FlatAppearance.BorderSize = 0;
            toggle.Click += (s, e) => OptionsNavPane.NavPaneState = OptionsNavPane.NavPaneState == NavPaneState.Expanded ? NavPaneState.Collapsed : NavPaneState.Expanded;
            header.Controls.Add(toggle);
            Controls.Add(header);
            Controls.Add(buttons);
            UpdateToggle();
        }

        public NavBarGroupCollection Groups { get; private set; }
        public NavPaneOptions OptionsNavPane { get; private set; }
        public NavBarAppearances Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public NavBarViewKind PaintStyleKind { get; set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = BorderStylesConverter.ToWinForms(value); }
        }

        public event EventHandler<NavBarGroupEventArgs> ActiveGroupChanged;

        public void BeginInit() { initCount++; SuspendLayout(); }

        public void EndInit()
        {
            if (initCount > 0) initCount--;
            ResumeLayout(false);
            Rebuild();
        }

        /// <summary>The width of the pane when collapsed: the widest group button image plus margins.</summary>
        public int CalcCollapsedPaneWidth()
        {
            int image = Groups.Where(g => g.SmallImage != null).Select(g => g.SmallImage.Width).DefaultIfEmpty(16).Max();
            return Math.Max(image + 16, toggle.Width + 6);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The header and the buttons dock before the groups' containers, which fill the rest.
            if (e.Control != header && e.Control != buttons)
            {
                buttons.SendToBack();
                header.SendToBack();
                if (initCount == 0) ShowActive();
            }
        }

        internal void ApplyPaneState()
        {
            if (OptionsNavPane.NavPaneState == NavPaneState.Collapsed)
            {
                expandedWidth = Width;
                Width = CalcCollapsedPaneWidth();
            }
            else if (expandedWidth > Width)
            {
                Width = expandedWidth;
            }
            UpdateToggle();
            ShowActive();
        }

        internal void Rebuild()
        {
            if (initCount > 0) return;
            foreach (ToolStripItem old in buttons.Items.Cast<ToolStripItem>().ToList()) old.Dispose();
            foreach (NavBarGroup group in Groups)
            {
                NavBarGroup current = group;
                var button = new ToolStripButton(group.Caption, group.SmallImage) { ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleLeft, ToolTipText = group.Caption };
                button.Click += (s, e) => SetActiveGroup(current);
                buttons.Items.Add(button);
            }
            if (activeGroup == null || !Groups.Contains(activeGroup)) activeGroup = Groups.FirstOrDefault();
            ShowActive();
        }

        private void SetActiveGroup(NavBarGroup group)
        {
            if (group == activeGroup) return;
            activeGroup = group;
            ShowActive();
            ActiveGroupChanged?.Invoke(this, new NavBarGroupEventArgs(group));
        }

        private void ShowActive()
        {
            bool expanded = OptionsNavPane.NavPaneState == NavPaneState.Expanded;
            header.Text = expanded && activeGroup != null ? activeGroup.Caption : "";
            foreach (NavBarGroup group in Groups)
            {
                if (group.ControlContainer == null) continue;
                if (group.ControlContainer.Parent != this) Controls.Add(group.ControlContainer);
                group.ControlContainer.Dock = DockStyle.Fill;
                group.ControlContainer.Visible = expanded && group == activeGroup;
            }
            foreach (ToolStripButton button in buttons.Items.OfType<ToolStripButton>())
            {
                button.DisplayStyle = expanded ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
                button.Checked = Groups.Count > buttons.Items.IndexOf(button) && Groups[buttons.Items.IndexOf(button)] == activeGroup;
            }
        }

        private void UpdateToggle()
        {
            toggle.Text = OptionsNavPane.NavPaneState == NavPaneState.Expanded ? "\u00ab" : "\u00bb";
        }
    }
}
