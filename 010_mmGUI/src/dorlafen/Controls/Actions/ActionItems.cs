using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dorlafen.Controls.Common;

namespace dorlafen.Controls.Actions
{
    /// <summary>
    /// Menu and tool bar items for actions: a separator for a SplitGUIAction, else an item that
    /// follows the action's enabled and checked state and runs it with the argument obj() gives.
    /// </summary>
    internal static class ActionItems
    {
        public static void Fill(ToolStripItemCollection items, IEnumerable<IGUIAction> actions, bool menu, Func<object> obj)
        {
            foreach (IGUIAction action in actions)
            {
                if (action is SplitGUIAction)
                {
                    items.Add(new ToolStripSeparator());
                    continue;
                }
                IGUIAction a = action;
                ToolStripItem item;
                if (menu)
                    item = new ToolStripMenuItem(a.Name) { ShortcutKeys = a.ShortcutKeys, Checked = a.Checked };
                else
                    item = new ToolStripButton(a.Name) { Checked = a.Checked, DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
                int icon = ControlManager.IconsKeeper.GetIndex(a.IconName);
                if (icon >= 0)
                    item.Image = ControlManager.IconsKeeper.ImageList.Images[icon];
                item.Enabled = a.Enable;
                item.Click += delegate { a.Do(obj()); };
                a.EnableChanged += v => Update(item, () => item.Enabled = v);
                a.CheckedChanged += v => Update(item, () =>
                {
                    if (item is ToolStripMenuItem) ((ToolStripMenuItem)item).Checked = v;
                    if (item is ToolStripButton) ((ToolStripButton)item).Checked = v;
                });
                items.Add(item);
            }
        }

        private static void Update(ToolStripItem item, Action change)
        {
            ToolStrip owner = item.Owner;
            if (owner != null && owner.InvokeRequired)
                owner.BeginInvoke(change);
            else
                change();
        }
    }
}
