using System.Windows.Forms;
using dorlafen.Controls.Utils;

namespace dorlafen.Controls.Actions
{
    /// <summary>
    /// A command shown in menus and tool bars: its name, icon, group, shortcut, whether it can run
    /// now and whether it is checked; Do runs it.
    /// </summary>
    public interface IGUIAction
    {
        string Name { get; }
        string IconName { get; }
        string GroupName { get; }
        Keys ShortcutKeys { get; }
        bool Enable { get; }
        bool Checked { get; }
        event BoolHandler EnableChanged;
        event BoolHandler CheckedChanged;
        void Do(object obj);
    }
}
