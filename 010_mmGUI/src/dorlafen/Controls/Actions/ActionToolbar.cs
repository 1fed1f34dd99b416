using System.Collections.Generic;
using System.Windows.Forms;
using dorlafen.Controls.Forms;

namespace dorlafen.Controls.Actions
{
    /// <summary>
    /// Tool bar of actions; each runs on the main container's current selection.
    /// </summary>
    public class ActionToolbar : ToolStrip
    {
        public ActionToolbar(string text, IMainContainer mainContainer, List<IGUIAction> actions)
        {
            Text = text;
            ActionItems.Fill(Items, actions, false, () => mainContainer.SelectedItem);
        }
    }
}
