/*
 * Builds a settings page with one checkbox, then hands that checkbox to a shared resource helper
 * under the "NEMXPage." prefix.
 */
using System.Windows.Forms;
using Tarpan.Common;

namespace CommanderControlLib.Controls.SettingsPages.NEMXControls
{
    public partial class PSTPageControl : UserControl
    {
        public PSTPageControl()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because the checkbox field is still null until that
            // call creates it.
            Common.GetHeaderFromResources("NEMXPage.", 
                new Control[] { checkBoxPSTScanDeletedMessages });

        }

    }
}
