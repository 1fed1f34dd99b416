/*
 * Backstage button built from a BaseCommand. Its caption, image and tooltip are copied once, its
 * enabled state follows the command through the RibbonPropertyChanged event, and clicks run the
 * command's handler.
 */
using CommanderControlLib.NodeControls.ContextMenus;
using CommanderControlLib.NodeControls.SelectProcessors;
using DevExpress.XtraBars.Ribbon;
using P2CModel.Model;
using P2CModel.NodesLogic;
using System;
using System.Windows.Forms;
using P2CTypes;
using RennoVia.Controls;
using CommanderControlLib.Forms;
using DevExpress.XtraBars;
using System.Drawing;
namespace CommanderControlLib.ToolBarButtonsObjects
{
    public class RibbonBackstageItem : BackstageViewButtonItem
    {
        private BaseCommand command;

        public RibbonBackstageItem(BaseCommand command)
            : base()
        {
            this.command = command;
            // The tooltip is created only when the command allows hints; otherwise SuperTip stays
            // unset.
            if (command.ShowHints)
            {
                this.SuperTip = new DevExpress.Utils.SuperToolTip();
                this.SuperTip.Setup(command.ToolTipSetupArgs);
            }
            this.Caption = command.Text;
            this.Glyph = command.Image;
            // The initial state is copied here because RibbonPropertyChanged fires only on later
            // changes.
            this.Enabled = command.Enabled;
            this.ItemClick += (sender, e) =>
            {
                command.ClickFunction.Invoke(sender, e);
            };
            command.RibbonPropertyChanged += new RibbonPropertyChangedDelegate(Enable);

        }

        private void Enable(bool enable)
        {
            try
            {
                // Errors from updating the UI item are reported instead of being thrown back into
                // the command's setter.
                this.Enabled = enable;
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }
    }
}
