using System.Collections.Generic;
using System.Windows.Forms;
using dorlafen.Controls.Actions;

namespace dorlafen.Controls.Forms
{
    /// <summary>
    /// A main container that also carries a main menu and tool strips.
    /// </summary>
    public interface IMainControler : IMainContainer
    {
        void AddMainMenu(List<IGUIAction> actions);
        void AddToolStrip(ToolStrip toolStrip);
    }
}
