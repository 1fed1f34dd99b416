/*
 * Application-menu label that shows a BaseCommand's image, text and description in a font 3 size
 * units larger than its default, and runs the command's click handler when clicked. These values
 * are copied once, so later changes to the command do not reach the label.
 */
using DevExpress.XtraBars.Ribbon;
using System.Windows.Forms;
using System.Drawing;

namespace CommanderControlLib.ToolBarButtonsObjects
{
    public class RibbonAppMenuFileLabel : AppMenuFileLabel
    {
        private BaseCommand command;
        public RibbonAppMenuFileLabel(BaseCommand command)
            : base()
        {
            this.command = command;
            var f = this.Font;
            var nf = new Font(f.FontFamily, f.Size + 3, FontStyle.Regular);
            this.Font = nf;

            this.Glyph = command.Image;
            this.Text = command.Text;
            this.ShowCheckButton = false;
            this.Description = command.Description;
            this.Click += (sender, e) =>
            {
                command.ClickFunction.Invoke(sender, e);
            };
        }
    }
}
