using System.Collections.Generic;

namespace dorlafen.Controls.Actions
{
    /// <summary>
    /// A list item with the actions of its context menu and the action its double click runs.
    /// </summary>
    public class BaseListActions
    {
        public readonly List<IGUIAction> ContextMenuActions = new List<IGUIAction>();
        public IGUIAction DoubleClick;
    }
}
