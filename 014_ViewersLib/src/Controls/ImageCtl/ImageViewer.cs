/*
 * Shows one image in a user control, with zoom, fit modes, rotation and panning by mouse drag. The
 * image is drawn centred, then shifted by offset_x_/offset_y_, but only along an axis where the
 * scaled image is wider or taller than the control. AdjustOffsetW/H clamp those offsets so that no
 * empty margin opens on that axis. Any change of picture, zoom, size or rotation re-clamps the
 * offsets, updates the cursor to show which axes can pan, and then calls Refresh. DoFit and the
 * mouse wheel both change zoom through the Zoom setter, which clamps the factor and rescales the
 * offsets.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ViewersLib.Controls.ImageCtl
{
    public partial class ImageViewer : UserControl
    {
        /// <summary>
        /// Scale factor per wheel delta unit; ZoomMin and ZoomMax bound every value the Zoom setter
        /// stores.
        /// </summary>
        private const float ZoomWheelSpeed = 0.001f;
        private const float ZoomMax = 100;
        private const float ZoomMin = 0.1f;

        /// <summary>
        /// Starts at 1 and is clamped to at least ZoomMin, so it is never zero when the Zoom setter
        /// divides by the old value.
        /// </summary>
        private float zoom_ = 1;
        private Image picture_ = null;
        private FitType fit_;

        /// <summary>
        /// Pixel shift of the image from its centred position; it is kept at 0 on any axis where
        /// the image fits.
        /// </summary>
        private int offset_x_ = 0;
        private int offset_y_ = 0;

        /// <summary>
        /// Set on a left-button press only for axes that overflow, and cleared on any button
        /// release.
        /// </summary>
        private bool pan_x_ = false;
        private bool pan_y_ = false;
        private Point pos_ = new Point();

        public ImageViewer()
        {
            InitializeComponent();
            // Double buffering reduces flicker from the frequent Refresh calls during dragging and
            // zooming.
            this.DoubleBuffered = true;
        }

        #region Show Properties

        public FitType Fit
        {
            get
            {
                return fit_;
            }
            set
            {
                fit_ = value;
                // The fit is applied once here and when a picture is assigned; OnResize only
                // re-clamps offsets and does not recompute the zoom.
                DoFit(fit_);
            }
        }

        public void RotateCW()
        {
            // Rotating by 90 degrees swaps the image's width and height, so the old offsets may
            // now exceed the allowed range or no longer be needed.
            this.picture_.RotateFlip(RotateFlipType.Rotate90FlipNone);
            UpdateOffsets();
            UpdateCursor();

            Refresh();
        }

        public void RotateCCW()
        {
            this.picture_.RotateFlip(RotateFlipType.Rotate270FlipNone);
            UpdateOffsets();
            UpdateCursor();

            Refresh();
        }
        #endregion

        #region Properties

        public Image Picture
        {
            get
            {
                return picture_;
            }
            set
            {
                // Zoom and offsets are reset before DoFit because DoFit goes through the Zoom
                // setter, which scales the current offsets by new/old zoom; starting from 0 keeps
                // them at 0.
                zoom_ = 1;
                offset_x_ = offset_y_ = 0;
                picture_ = value;
                DoFit(fit_);
                UpdateOffsets();
                UpdateCursor();
                
                Refresh();
            }
        }

        public float Zoom
        {
            get
            {
                return zoom_;
            }
            set
            {
                // With no picture the assignment is ignored and zoom_ keeps its old value.
                if (picture_ != null)
                {
                    float old_z = zoom_;
                    zoom_ = value;

                    if (zoom_ < ZoomMin)
                    {
                        zoom_ = ZoomMin;
                    }
                    if (zoom_ > ZoomMax)
                    {
                        zoom_ = ZoomMax;
                    }

                    if (IsPictureFitW())
                    {
                        offset_x_ = 0; ;
                    }
                    else
                    {
                        // Scaling the offset by the zoom ratio keeps the same image point near the
                        // control centre, e.g. offset 100 at zoom 1 becomes 200 at zoom 2, before
                        // clamping.
                        offset_x_ = AdjustOffsetW((int)((float)offset_x_ * (zoom_ / old_z)));
                    }
                    if (IsPictureFitH())
                    {
                        offset_y_ = 0;
                    }
                    else
                    {
                        offset_y_ = AdjustOffsetH((int)((float)offset_y_ * (zoom_ / old_z)));
                    }
                    UpdateCursor();

                    Refresh();
                }
            }
        }
        #endregion Properties


        #region Base methods
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (picture_ != null)
            {
                // Centring example: control 400 wide, image 1000 wide at zoom 1 gives x = -300,
                // and an offset in the range -300..300 moves x between -600 and 0.
                float x = 0.5f * (Width - picture_.Width * zoom_);
                float y = 0.5f * (Height - picture_.Height * zoom_);

                if (!IsPictureFitW())
                {
                    x += offset_x_;
                }
                if (!IsPictureFitH())
                {
                    y += offset_y_;
                }

                // The destination size carries the zoom, so GDI+ does the scaling while drawing.
                e.Graphics.DrawImage(picture_, x, y, picture_.Width * zoom_, picture_.Height * zoom_);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            UpdateCursor();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.Cursor = Cursors.Default;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (picture_ != null)
            {
                if ((e.Button == MouseButtons.Left) && (!IsPictureFitW()))
                {
                    pan_x_ = true;
                }
                if ((e.Button == MouseButtons.Left) && (!IsPictureFitH()))
                {
                    pan_y_ = true;
                }
                // The press position is recorded even when no axis can pan, since OnMouseMove
                // measures deltas from pos_.
                pos_ = e.Location;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            pan_x_ = false;
            pan_y_ = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (pan_x_)
            {
                // This adds the mouse movement to the offset, so the image follows the cursor,
                // e.g. moving right by 10 pixels raises offset_x_ by 10 before clamping.
                offset_x_ = AdjustOffsetW(offset_x_ - (pos_.X - e.Location.X));
                Refresh();
            }
            if (pan_y_)
            {
                offset_y_ = AdjustOffsetH(offset_y_ - (pos_.Y - e.Location.Y));
                Refresh();
            }
            // Updated on every move, whether or not panning, so each drag step is measured from
            // the previous event.
            pos_ = e.Location;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (picture_ != null)
            {                
                UpdateOffsets();
                UpdateCursor();

                Refresh();
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (picture_ != null)
            {
                // A WinForms wheel notch is usually a delta of ±120, which gives a factor of 1.12
                // or 0.88 per notch.
                Zoom *= 1 + e.Delta * ZoomWheelSpeed;

                Refresh();
            }
        }
        #endregion

        private void DoFit(FitType fit)
        {
            if (picture_ != null)
            {
                switch (fit)
                {
                    case FitType.Real:
                        Zoom = 1;
                        break;
                    case FitType.Width:
                        // Fit modes set Zoom to the ratio of control size to image size, e.g. a
                        // control 400 wide and an image 800 wide give 0.5.
                        Zoom = (float)Width / (float)picture_.Width;
                        break;
                    case FitType.Height:
                        Zoom = (float)Height / (float)picture_.Height;
                        break;
                    case FitType.All:
                        {
                            // The smaller ratio makes the whole image visible: for a 400x300
                            // control and an 800x300 image, min(0.5, 1) = 0.5.
                            Zoom = Math.Min((float)Width / (float)picture_.Width, (float)Height / (float)picture_.Height);
                        }
                        break;
                }
            }
        }

        private int AdjustOffsetW(int offset)
        {
            // Half of the overflow is allowed each way: 1000 pixels scaled in a 400-pixel control
            // gives ±300. The value is negative when the image fits, so callers only use this on
            // overflowing axes.
            float allowable_offset = 0.5f * (zoom_ * picture_.Width - Width);
            if (offset < -allowable_offset)
            {
                return -(int)allowable_offset;
            }
            if (offset > allowable_offset)
            {
                return (int)allowable_offset;
            }
            return offset;
        }

        private int AdjustOffsetH(int offset)
        {
            float allowable_offset = 0.5f * (zoom_ * picture_.Height - Height);
            if (offset < -allowable_offset)
            {
                return -(int)allowable_offset;
            }
            if (offset > allowable_offset)
            {
                return (int)allowable_offset;
            }
            return offset;
        }

        private bool IsPictureFitW()
        {
            // True when the scaled width is no greater than the control width; the image is then
            // centred and that axis cannot be panned.
            return picture_.Width * zoom_ - Width < float.Epsilon;
        }

        private bool IsPictureFitH()
        {
            return picture_.Height * zoom_ - Height < float.Epsilon;
        }

        private void UpdateCursor()
        {
            if (picture_ != null)
            {
                bool need_panx = !IsPictureFitW();
                bool need_pany = !IsPictureFitH();

                // Chooses the cursor from the axes that overflow: both, horizontal only, vertical
                // only, or none.
                if (need_panx && need_pany)
                {
                    Cursor = Cursors.SizeAll;
                }
                else if (need_panx || need_pany)
                {
                    if (need_panx)
                    {
                        Cursor = Cursors.SizeWE;
                    }
                    else if (need_pany)
                    {
                        Cursor = Cursors.SizeNS;
                    }
                }
                else
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        private void UpdateOffsets()
        {
            if (picture_ != null)
            {
                if (IsPictureFitW())
                {
                    offset_x_ = 0;
                }
                else
                {
                    offset_x_ = AdjustOffsetW(offset_x_);
                }
                if (IsPictureFitH())
                {
                    offset_y_ = 0;
                }
                else
                {
                    offset_y_ = AdjustOffsetH(offset_y_);
                }
            }            
        }
    }
}
