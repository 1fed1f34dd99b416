using System.Windows.Forms;
using dorlafen.Controls.Utils;

namespace dorlafen.Controls.Actions
{
    /// <summary>
    /// An action whose enabled and checked state come from IsEnable and IsChecked; a subclass
    /// calls OnEnableChanged or OnCheckedChanged when they may have changed.
    /// </summary>
    public abstract class BaseGUIAction : IGUIAction
    {
        private readonly string name;
        private readonly string iconName;
        private readonly string groupName;
        private readonly Keys shortcutKeys;

        protected BaseGUIAction(string name, string iconName, string groupName) : this(name, iconName, groupName, Keys.None) { }

        protected BaseGUIAction(string name, string iconName, string groupName, Keys shortcutKeys)
        {
            this.name = name;
            this.iconName = iconName;
            this.groupName = groupName;
            this.shortcutKeys = shortcutKeys;
        }

        public string Name { get { return name; } }
        public string IconName { get { return iconName; } }
        public string GroupName { get { return groupName; } }
        public Keys ShortcutKeys { get { return shortcutKeys; } }
        public bool Enable { get { return IsEnable(); } }
        public bool Checked { get { return IsChecked(); } }

        public event BoolHandler EnableChanged;
        public event BoolHandler CheckedChanged;

        protected virtual bool IsEnable() { return true; }

        protected virtual bool IsChecked() { return false; }

        protected void OnEnableChanged()
        {
            BoolHandler handler = EnableChanged;
            if (handler != null)
                handler(Enable);
        }

        protected void OnCheckedChanged()
        {
            BoolHandler handler = CheckedChanged;
            if (handler != null)
                handler(Checked);
        }

        public abstract void Do(object obj);
    }
}
