/*
 * Applies the same command-to-item pattern to a ribbon sub-menu item. The constructor copies
 * tooltip, style, caption, image, enabled and visibility from a BaseCommand, then subscribes to
 * its enabled and visibility change events. No click handler or checked state is wired here, and
 * handler exceptions go to OnProcessException.
 */
using System;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraSpreadsheet.UI;
using System.Windows.Forms;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    public class RibbonSubButton : SpreadsheetCommandBarSubItem
    {        
        private BaseCommand command;

        public RibbonSubButton(BaseCommand command)
        {
            this.command = command;
            SuperTip = new DevExpress.Utils.SuperToolTip();
            SuperTip.Setup(command.ToolTipSetupArgs);
            RibbonStyle = command.Style;
            Caption = command.Text;
            Glyph = command.Image;
            Enabled = command.Enabled;
            Visibility = command.Visibility;
            // Only enabled and visibility are mirrored after construction; caption, image and
            // tooltip keep the values read above.
            command.RibbonPropertyChanged += new RibbonPropertyChangedDelegate(this.Enable);
            command.RibbonVisiblePropertyChanged += new RibbonVisiblePropertyChangedDelegate(this.Visible);            
        }

        private void Enable(bool enable)
        {
            try
            {
                Enabled = enable;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }

        private void Visible(BarItemVisibility visibleState)
        {
            try
            {
                Visibility = visibleState;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
