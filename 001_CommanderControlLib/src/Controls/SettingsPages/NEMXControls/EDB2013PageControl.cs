using System.Windows.Forms;

namespace CommanderControlLib.Controls.SettingsPages.NEMXControls
{
    /// <summary>
    /// Page of an Exchange 2013 database: such a database has no options beyond the raw mode that
    /// the settings window shows itself, so the page holds no controls.
    /// </summary>
    public class EDB2013PageControl : UserControl
    {
    }
}
