using System;
using System.Drawing;
using System.Windows.Forms;
using ViewersLib.Generic;

namespace ViewersLib.Controls.PdfCtl
{
    /// <summary>
    /// Scrollable page area of the PDF viewer. It scrolls over a page of PageSize and lets
    /// PaintControl draw the visible part: view is that part in page coordinates, location where
    /// the page's origin lies in the control.
    /// </summary>
    public class PdfPageViewer : ScrollableControl
    {
        public delegate void PaintControlHandler(object sender, Rectangle view, Point location, Graphics g);

        private IGuiManager guiManager;

        public event PaintControlHandler PaintControl;

        public PdfPageViewer(IGuiManager guiManager)
        {
            this.guiManager = guiManager;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            AutoScroll = true;
            BackColor = SystemColors.AppWorkspace;
        }

        public Size PageSize
        {
            get { return AutoScrollMinSize; }
            set { AutoScrollMinSize = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                Point location = new Point(Math.Max(0, (ClientSize.Width - PageSize.Width) / 2), 0);
                Rectangle view = Rectangle.Intersect(new Rectangle(-AutoScrollPosition.X, -AutoScrollPosition.Y, ClientSize.Width, ClientSize.Height),
                                                     new Rectangle(Point.Empty, PageSize));
                if (PaintControl != null && !view.IsEmpty)
                    PaintControl(this, view, location, e.Graphics);
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }
    }
}
