// Stand-in for DevExpress.XtraBars.Ribbon.AppMenuFileLabel (DevExpress WinForms): an application-menu entry
// drawing its glyph, its text (Font) and, below, its description; clicks are the control's Click.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class AppMenuFileLabel : Control
    {
        private Image glyph;
        private string description;
        private bool showCheckButton = true;

        public AppMenuFileLabel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Height = 48;
            Cursor = Cursors.Hand;
        }

        public Image Glyph { get { return glyph; } set { glyph = value; Invalidate(); } }
        public string Description { get { return description; } set { description = value; Invalidate(); } }

        /// <summary>Whether a pin box is drawn at the right.</summary>
        public bool ShowCheckButton { get { return showCheckButton; } set { showCheckButton = value; Invalidate(); } }

        protected override void OnTextChanged(System.EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 4;
            if (glyph != null)
            {
                e.Graphics.DrawImage(glyph, x, (Height - glyph.Height) / 2, glyph.Width, glyph.Height);
                x += glyph.Width + 6;
            }
            int right = showCheckButton ? Width - 20 : Width;
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(x, 2, right - x, Font.Height + 2), ForeColor, TextFormatFlags.EndEllipsis);
            if (!string.IsNullOrEmpty(description))
                TextRenderer.DrawText(e.Graphics, description, DefaultFont, new Rectangle(x, Font.Height + 4, right - x, Height - Font.Height - 4), SystemColors.GrayText, TextFormatFlags.EndEllipsis | TextFormatFlags.WordBreak);
            if (showCheckButton)
                e.Graphics.DrawRectangle(SystemPens.ControlDark, Width - 16, (Height - 12) / 2, 12, 12);
        }
    }
}
