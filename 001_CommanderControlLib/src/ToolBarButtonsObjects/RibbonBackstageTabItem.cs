/*
 * Backstage tab built from a BaseTabCommand. It takes the tab's name and image, hosts the
 * command's control as its page content, and keeps its enabled state in step with the command.
 */
using System;
using DevExpress.XtraBars.Ribbon;
using P2CModel.Model;
using DevExpress.XtraBars;

namespace CommanderControlLib.ToolBarButtonsObjects
{
	public class RibbonBackstageTabItem : BackstageViewTabItem
	{
        private BaseTabCommand tabCommand;
        public RibbonBackstageTabItem(BaseTabCommand tabCommand)
			:base()
        {
            this.tabCommand = tabCommand;
            this.Caption = tabCommand.TabName;
            this.Glyph = tabCommand.Image;
            this.ContentControl.Controls.Add(tabCommand.Control);
            // The initial state is copied here because the command raises RibbonPropertyChanged
            // only on later changes.
            this.Enabled = tabCommand.Enabled;
            this.tabCommand.RibbonPropertyChanged += new RibbonPropertyChangedDelegate(this.Enable);

        }

        private void Enable(bool enable)
        {
            try
            {
                this.Enabled = enable;
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

	}
}
