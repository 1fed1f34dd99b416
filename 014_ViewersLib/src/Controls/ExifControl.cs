/*
 * Shows a PropertyBag of image metadata in a categorized PropertyGrid docked to the right. A thin
 * label on the left edge works as a drag handle that resizes the whole control from its left side,
 * and the Resize handler keeps the grid filling the width left over beside that label.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ViewersLib.Generic.Utils;
using UtilsLib.PropertyUtils;

namespace ViewersLib.Controls
{
    public partial class ExifControl : UserControl
    {
        public ExifControl()
        {
            InitializeComponent();
            propGrid.ViewForeColor = Color.FromArgb(1);
        }

        public bool ShowData(PropertyBag exifProps)
        {
            if (exifProps != null)
            {
                this.propGrid.SelectedObject = exifProps;
                return true;
            }
            // A blank object clears any bag shown before.
            propGrid.SelectedObject = new object();
            return false;
        }
        private int mouseOldX;

        private void labSplitterLeft_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseOldX = e.X;
            }
        }

        private void labSplitterLeft_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int deltaX = e.X - mouseOldX;
                if (deltaX < 0)
                {
                    // Widening (negative deltaX) is refused once the new width would pass 60% of
                    // the parent's client width; for example, a 500-wide parent allows at most
                    // 300.
                    if (this.Parent.ClientSize.Width * 0.6 < this.Width - deltaX)
                        return;
                }
                if (deltaX > 0 && this.Width - deltaX < deltaX * 3)
                    return;
                this.Left += deltaX;
                this.Width -= deltaX;
            }
        }

        private void ExifControl_Resize(object sender, EventArgs e)
        {
            propGrid.Width = this.ClientSize.Width - labSplitterLeft.Width;
        }
    }
}
