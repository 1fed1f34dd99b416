using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Wizards
{
    /// <summary>
    /// Opening or closing page of a wizard: the application's wizard picture down the left side
    /// with the page title under it; the page's own controls stand to the right of it.
    /// </summary>
    public class CompletionPage : BaseWizardPage
    {
        private readonly Label labelTitle = new Label();

        public CompletionPage()
        {
            Panel panelWatermark = new Panel();
            panelWatermark.Dock = DockStyle.Left;
            panelWatermark.Width = 160;
            PictureBox watermark = new PictureBox();
            watermark.Dock = DockStyle.Fill;
            watermark.SizeMode = PictureBoxSizeMode.StretchImage;
            watermark.Image = Common.GetApplicationBigWizardImage();
            labelTitle.Dock = DockStyle.Bottom;
            labelTitle.Height = 50;
            labelTitle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;
            panelWatermark.Controls.Add(watermark);
            panelWatermark.Controls.Add(labelTitle);
            Controls.Add(panelWatermark);
            BackColor = SystemColors.Window;
        }

        public string Title
        {
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }
    }
}
