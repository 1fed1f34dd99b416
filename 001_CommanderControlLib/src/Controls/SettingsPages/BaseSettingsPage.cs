using System.Windows.Forms;

namespace CommanderControlLib.Controls.SettingsPages
{
    /// <summary>
    /// A page of the options window: its title and icon in the page list, and ApplyChanges, which
    /// writes the page's values into the configuration when the user confirms.
    /// </summary>
    public abstract class BaseSettingsPage : UserControl
    {
        public abstract string Title { get; }

        public abstract string IconName { get; }

        /// <summary>Pages that only show information (nothing to write) keep this.</summary>
        public virtual void ApplyChanges()
        {
        }
    }
}
