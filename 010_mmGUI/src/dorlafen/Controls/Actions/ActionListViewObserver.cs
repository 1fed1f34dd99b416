using System.Windows.Forms;
using dorlafen.Controls.ListView;

namespace dorlafen.Controls.Actions
{
    /// <summary>
    /// Gives a list the actions of its items: a right click shows the context menu of the
    /// selected item (a BaseListActions), a double click runs its DoubleClick action when enabled.
    /// </summary>
    public class ActionListViewObserver
    {
        public void Attach(LightListView list)
        {
            list.ItemMouseUp += (item, e) =>
            {
                var actions = item as BaseListActions;
                if (e.Button != MouseButtons.Right || actions == null || actions.ContextMenuActions.Count == 0)
                    return;
                var menu = new ContextMenuStrip();
                ActionItems.Fill(menu.Items, actions.ContextMenuActions, true, () => list.SelectedItem);
                menu.Show(list, e.Location);
            };
            list.ItemDoubleClick += item =>
            {
                var actions = item as BaseListActions;
                if (actions != null && actions.DoubleClick != null && actions.DoubleClick.Enable)
                    actions.DoubleClick.Do(list.SelectedItem);
            };
        }
    }
}
