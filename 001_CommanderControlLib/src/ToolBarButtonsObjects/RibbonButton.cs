using System;
using DevExpress.XtraBars;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    /// <summary>
    /// Ribbon button bound to a BaseCommand: the command's caption, image, tip and state are copied
    /// here, later changes of its enabled state, visibility and text arrive through its events, and a
    /// click runs the command.
    /// </summary>
    public class RibbonButton : BarItem
    {
        private BaseCommand command;

        public RibbonButton(BaseCommand command)
        {
            this.command = command;
            if (command.ShowHints)
            {
                SuperTip = new DevExpress.Utils.SuperToolTip();
                SuperTip.Setup(command.ToolTipSetupArgs);
            }
            RibbonStyle = command.Style;
            Caption = command.Text;
            Glyph = command.Image;
            Enabled = command.Enabled;
            Visibility = command.Visibility;
            ItemClick += (sender, e) =>
                {
                    command.ClickFunction(sender, e);
                };
            command.RibbonPropertyChanged += new RibbonPropertyChangedDelegate(this.Enable);
            command.RibbonVisiblePropertyChanged += new RibbonVisiblePropertyChangedDelegate(this.Visible);
            command.PropertyTextChanged += new PropertyTextChangedDelegate(this.TextChanged);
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

        private void TextChanged(string text)
        {
            try
            {
                Caption = text;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException(ex);
            }
        }
    }
}
