/*
 * A wizard header panel whose Title, Subtitle and Icon properties read and write the designer-made
 * labels and picture box, with a divider line painted along its bottom.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RennoVia.Controls.Wizard {
    internal partial class Header : UserControl {
        public Header() {
            InitializeComponent();
        }

		private void Header_Paint(object sender, PaintEventArgs e) {
			int x1 = 0;
			int x2, y1, y2;
			
			x2 = this.Size.Width;
			// The line sits two pixels above the bottom edge and spans the full width; at the
			// designer height of 67 it is drawn at y 65.
			y1 = this.Size.Height-2;
			y2 = this.Size.Height-2;
			e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), x1, y1, x2, y2);
		}

        public string Title {
            get { return labelTitle.Text; }
            set { labelTitle.Text = value; }
        }

        public string Subtitle {
            get { return labelSubtitle.Text; }
            set { labelSubtitle.Text = value; }
        }

        public Image Icon {
            get { return pictureBox.Image; }
            set { pictureBox.Image = value;  }
        }
    }
}
