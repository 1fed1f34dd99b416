/*
 * Wraps a BaseCommand as a spreadsheet ribbon check item. The constructor copies the command's
 * tooltip, style, caption, image, enabled, visibility and check state onto the item and forwards
 * clicks to the command's ClickFunction. It then subscribes to three command events, so later
 * enabled, checked and visibility changes are pushed onto the item. An exception raised while
 * applying a pushed value goes to Common.ExplorerManager.OnProcessException instead of back to the
 * code that raised the event.
 */
using System;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraSpreadsheet.UI;
using P2CTypes;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    public class RibbonCheckButton : SpreadsheetCommandBarCheckItem
    {
        /// <summary>
        /// Held for the item's lifetime; the command's events keep references to this item through
        /// the handlers attached below.
        /// </summary>
        private BaseCommand command;

        public RibbonCheckButton(BaseCommand command) 
        {
            this.command = command;
            SuperTip = new DevExpress.Utils.SuperToolTip();
            SuperTip.Setup(command.ToolTipSetupArgs);
            RibbonStyle = command.Style;
            Caption = command.Text;
            Glyph = command.Image;
            Enabled = command.Enabled;
            Visibility = command.Visibility;
            ItemClick += (sender, e) =>
                {
                    command.ClickFunction(sender, e);
                };
            Checked = command.CheckState;
            // The values set above are only the starting state; from here on the command drives
            // Enabled, Checked and Visibility through these three handlers.
            command.RibbonPropertyChanged += new RibbonPropertyChangedDelegate(this.Enable);
            command.CheckStateChanged += new CheckStateChangedDelegate(this.Check);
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

        private void Check(bool isCheck)
        {
            try
            {
                Checked = isCheck;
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
