// Stand-in for WeifenLuo.WinFormsUI.Docking.DockContent (DockPanelSuite): a form with a header strip
// that shows its text; a double click on the header (or on the window caption) raises HeaderDoubleClicked.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockContent : Form
    {
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;
        private readonly Label header = new Label { Dock = DockStyle.Top, Height = 20, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText, TextAlign = ContentAlignment.MiddleLeft };

        public event EventHandler HeaderDoubleClicked;

        public DockContent()
        {
            Controls.Add(header);
            header.DoubleClick += delegate { OnHeaderDoubleClicked(); };
        }

        protected override void OnTextChanged(EventArgs e)
        {
            header.Text = Text;
            base.OnTextChanged(e);
        }

        private void OnHeaderDoubleClicked()
        {
            HeaderDoubleClicked?.Invoke(this, EventArgs.Empty);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_NCLBUTTONDBLCLK)
            {
                OnHeaderDoubleClicked();
                return;
            }
            base.WndProc(ref m);
        }
    }
}
