using System.Drawing;
using System.Windows.Forms;

namespace CommanderControlLib.Wizards
{
    /// <summary>
    /// Inner page of a wizard: a header across the top with the page title, subtitle and the
    /// application logo; the page's own controls are laid out below it.
    /// </summary>
    public class InteriorPage : BaseWizardPage
    {
        private readonly Header header = new Header();

        public InteriorPage()
        {
            header.Dock = DockStyle.Top;
            header.Icon = Common.GetApplicationLogo();
            Controls.Add(header);
        }

        public string Title
        {
            get { return header.Title; }
            set { header.Title = value; }
        }

        public string Subtitle
        {
            get { return header.Subtitle; }
            set { header.Subtitle = value; }
        }

        /// <summary>Height of the header; 0 hides it (a page shown outside a wizard).</summary>
        public int HeaderHeight
        {
            get { return header.Visible ? header.Height : 0; }
            set
            {
                header.Height = value;
                header.Visible = value > 0;
            }
        }
    }
}
