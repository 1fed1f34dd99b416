/*
 * Shows one image in a scrollable panel below a toolbar of zoom, rotate and EXIF buttons, with a
 * context menu offering actual size and three fit modes. The ImageViewer child draws the picture,
 * and these handlers drive it only through Fit, Zoom and its rotate calls. LoadFile wraps the
 * input stream in a StreamedImage, which owns both the decoded Image and its stream, and swaps it
 * in for the previous one. When enabled, LoadFile also reads EXIF data into a property bag, raises
 * it to listeners and passes it to the side ExifControl. The EXIF panel slides open or shut on a
 * timer that steps an ExifControlEffectContext between a start width and an end width. Whether the
 * EXIF GUI is allowed, whether EXIF is read, the last panel width and whether the EXIF button was
 * left on are all static, so every instance shares them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ViewersLib.ExifLib;
using ViewersLib.Generic.Utils;
using UtilsLib.PropertyUtils;

namespace ViewersLib.Controls.ImageCtl
{
    /// <summary>
    /// This control displays images of some formats. Supports zooming,
    /// fitting, rotation, and showing EXIF info (if any)
    /// </summary>
    public class ImageViewControl : ViewersLib.Generic.ViewerBase
    {
        #region forward declaration
        /// <summary>
        /// Settings holds data needed to display EXIF control's layout effects.
        /// </summary>
        private struct ExifControlEffectContext
        {
            /// <summary>
            /// Start value of the animation; Step returns to it only by walking back to step 0.
            /// </summary>
            public int initialVal; // inclusive
            public int finalVal; // inclusive
            public int effectSteps;
            // private settings
            private double stepDelta;
            /// <summary>
            /// Index of the current step, kept within 0..effectSteps by Step.
            /// </summary>
            private int curStep;
            /// <summary>
            /// Starts at 0, not at initialVal, and changes only on a successful Step, so Current
            /// reads 0 until the first step.
            /// </summary>
            private int curVal;

            /// <summary>
            /// Precomputes the change per step: 0 to 300 over 10 steps gives a stepDelta of 30, and
            /// 250 to 0 gives -25. With zero steps, stepDelta stays 0 and Step never succeeds.
            /// </summary>
            public ExifControlEffectContext(int initialVal, int finalVal, int effectSteps)
            {
                this.initialVal = initialVal;
                this.finalVal = finalVal;
                this.effectSteps = effectSteps;

                curStep = 0;
                curVal = 0;
                this.stepDelta = 0;
                // 0 divisor pre-check
                if (effectSteps != 0)
                    this.stepDelta = ((double)(this.finalVal - this.initialVal)) / this.effectSteps;
            }

            /// <summary>
            /// Gets currently selected setting value.
            /// </summary>
            public int Current { get { return this.curVal; } }

            /// <summary>
            /// Moves 1 step (in specified direction) into 'effectSteps' range. 
            /// </summary>
            /// <param name="dir">Direction. Forward = ++; Backward = --</param>
            /// <returns>True, if result is inside the specified range, false otherwise</returns>
            public bool Step(EffectDirection dir)
            {
                int nextStep = this.curStep;
                // Forward adds one step and Backward removes one.
                nextStep += dir == EffectDirection.Forward ? 1 : -1;

                // Rejects any move that would leave 0..effectSteps, so after step 10 of 10 the
                // next call returns false and Current keeps the final value.
                if ((effectSteps > 0) && (nextStep >= 0) && (nextStep <= effectSteps))
                {
                    this.curStep = nextStep;
                    // The value is recomputed from the start each time rather than accumulated,
                    // and the cast truncates toward zero. For example, 0 to 95 over 10 steps gives
                    // 9 at step 1 and exactly 95 at step 10.
                    this.curVal = this.initialVal + (int)(this.stepDelta * this.curStep);
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Specified direction of a layout effect.
        /// </summary>
        private enum EffectDirection
        {
            /// <summary>
            /// The timer uses Forward for both opening and closing, since each context already runs
            /// from its start width to its end width.
            /// </summary>
            Forward,
            Backward,
        }
        #endregion

        /// <summary>
        /// Multiplied into the current zoom on each click; one zoom in followed by one zoom out
        /// gives 1.5 × 0.666 = 0.999 of the starting zoom, not exactly 1.
        /// </summary>
        const float ZoomInMult = 1.5f;
        const float ZoomOutMult = 0.666f;
        // 10 meg limit for unbuffered streams
        const uint MaxUnbufferedStream = 10485760;

        #region members

        // toolbar buttons
        private System.Windows.Forms.ToolStripButton btnZoomIn, btnZoomOut;
        private System.Windows.Forms.ToolStripButton btnRotateCW, btnRotateCCW;
        private System.Windows.Forms.ToolStripButton btnExifInfo;

        // fit options menu
        private System.Windows.Forms.ToolStripMenuItem menuItemActualSize, menuItemFitSize, menuItemFitWidth, menuItemFitHeight;

        // image object and its stream
        private StreamedImage image = null;

        /// <summary>
        /// Supplies button images, localized menu texts and exception handling; it is set once, at
        /// construction.
        /// </summary>
        private ViewersLib.Generic.IGuiManager guiManager;

        /// <summary>
        /// Side panel listing EXIF properties; timerExifEffect animates its Width, and the show and
        /// hide helpers set its Visible flag.
        /// </summary>
        private ExifControl exifControl;
        /// <summary>
        /// Drives the slide effect; it is created in the constructor and stopped in LocDispose.
        /// </summary>
        private System.Windows.Forms.Timer timerExifEffect;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Child that draws the picture; zoom, fit and rotation are all applied through it.
        /// </summary>
        private ImageViewer pictureBox = new ImageViewer();
        /// <summary>
        /// Hosts pictureBox and scrolls it; ShowBitmap sets its bounds by hand.
        /// </summary>
        private System.Windows.Forms.Panel picturePanel = new System.Windows.Forms.Panel();
        private System.Windows.Forms.ToolStrip toolStripImageActions = new System.Windows.Forms.ToolStrip();
        private System.Windows.Forms.ContextMenuStrip contextMenu = new System.Windows.Forms.ContextMenuStrip();
        #endregion

        #region Constructors
        /// <summary>
        /// Uses the default GUI manager for images, strings and error handling.
        /// </summary>
        public ImageViewControl()
            : this(new ViewersLib.Generic.DefaultGuiManager())
        {
        }

        /// <summary>
        /// Builds the toolbar, the fit menu and the layout. It reads allowExifGui for the EXIF
        /// button's initial visibility, so a later change to AllowExifGui reaches this button only
        /// when ProcessExif next runs.
        /// </summary>
        public ImageViewControl(ViewersLib.Generic.IGuiManager guiManager)
        {
            this.guiManager = guiManager;
            InitializeComponent();
            exifControl = new ExifControl();

            // init toolbar buttons
            btnZoomIn = new System.Windows.Forms.ToolStripButton();
            btnZoomIn.Image = this.guiManager.GetImage("zoomin");
            btnZoomIn.Click += new EventHandler(ZoomIn_Click);

            btnZoomOut = new System.Windows.Forms.ToolStripButton();
            btnZoomOut.Image = this.guiManager.GetImage("zoomout");
            btnZoomOut.Click += new EventHandler(ZoomOut_Click);

            btnRotateCW = new System.Windows.Forms.ToolStripButton();
            btnRotateCW.Image = this.guiManager.GetImage("rotatecw");
            btnRotateCW.Click += new EventHandler(RotateCW_Click);

            btnRotateCCW = new System.Windows.Forms.ToolStripButton();
            btnRotateCCW.Image = this.guiManager.GetImage("rotateccw");
            btnRotateCCW.Click += new EventHandler(RotateCCW_Click);

            btnExifInfo = new System.Windows.Forms.ToolStripButton("EXIF");
            btnExifInfo.CheckOnClick = true;
            btnExifInfo.Click += new EventHandler(btnExifInfo_Click);
            btnExifInfo.Visible = allowExifGui; // hide button if no EXIF support

            // Toolbar order follows this array: zoom in, zoom out, rotate clockwise, rotate
            // counter-clockwise, EXIF.
            this.toolStripImageActions.Items.AddRange(new System.Windows.Forms.ToolStripButton[] { btnZoomIn, btnZoomOut, btnRotateCW, btnRotateCCW, btnExifInfo });

            // init picture fit settings
            pictureBox.BorderStyle = BorderStyle.FixedSingle;
            menuItemActualSize = new ToolStripMenuItem(this.guiManager.GetString("ImageViewControl.menuItemActualSize"));
            menuItemActualSize.Click += new EventHandler(ToActualSize_Click);
            menuItemFitSize = new ToolStripMenuItem(this.guiManager.GetString("ImageViewControl.menuItemFitSize"));
            menuItemFitSize.Click += new EventHandler(FitSize_Click);
            menuItemFitWidth = new ToolStripMenuItem(this.guiManager.GetString("ImageViewControl.menuItemFitWidth"));
            menuItemFitWidth.Click += new EventHandler(FitWidth_Click);
            menuItemFitHeight = new ToolStripMenuItem(this.guiManager.GetString("ImageViewControl.menuItemFitHeignt"));
            menuItemFitHeight.Click += new EventHandler(FitHeight_Click);

            // Actual size stays marked as selected until a fit item is clicked or LoadFile
            // switches to fit-all.
            menuItemActualSize.Checked = true;
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { menuItemActualSize, menuItemFitSize, menuItemFitWidth, menuItemFitHeight });
            pictureBox.ContextMenuStrip = this.contextMenu;

            // picture panel init
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Dock = DockStyle.Fill;
            this.picturePanel.Controls.Add(this.pictureBox);

            // exif control init
            exifControl.Visible = false;

            // image view init
            this.SuspendLayout();
            this.AutoScroll = false;
            this.picturePanel.AutoScroll = true;
            // Removes anything added earlier, before the three children are inserted.
            this.Controls.Clear();
            this.Controls.Add(this.toolStripImageActions);
            this.Controls.Add(this.picturePanel);
            this.Controls.Add(exifControl);
            this.ResumeLayout();

            // Docks the EXIF panel to the right edge; its Width is the value the timer animates.
            exifControl.Dock = DockStyle.Right;

            this.timerExifEffect = new System.Windows.Forms.Timer();
            this.timerExifEffect.Tick += new EventHandler(timerExifEffect_Tick);
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Clones the input if it can be cloned, builds a StreamedImage, switches to fit-all when
        /// the image is larger than the parent, then reads EXIF. In finally it shows whatever image
        /// is current and disposes the replaced one. On failure it raises LoadFileError and
        /// rethrows, so LoadFileCompleted is raised only on success.
        /// </summary>
        public override void LoadFile(Stream input)
        {
            // Held so the previous image stays on screen until the new one is displayed, and is
            // disposed only then.
            StreamedImage oldImage = image;
            RaiseLoadFileStarted(this);

            // while actual data stream is being processed, it's better to make a copy that
            // will be disposed unless it is assigned to image.Stream
            IDisposable localInputStream = null;
            try
            {
                // A cloneable stream is cloned, and the clone is disposed in the finally block
                // unless StreamedImage took it. A
                // stream that cannot be cloned is handed to StreamedImage, which closes it on
                // Dispose.
                ICloneable cl = input as ICloneable;
                if (cl != null)
                {
                    // The clone becomes the stream read from here on, including by the EXIF reader
                    // below.
                    input = (Stream)cl.Clone();
                    localInputStream = input;
                }

                // if stream's length is under specified limit, then the stream
                // is used directly, otherwise it is wrapped into a buffered stream
                if (input.Length < MaxUnbufferedStream)
                {
                    // Streams shorter than MaxUnbufferedStream bytes are decoded directly. A 2 MB
                    // stream is used as is, while a 12 MB stream is first wrapped in a
                    // BufferedStream.
                    image = new StreamedImage(input);
                }
                else
                {
                    image = new StreamedImage(new BufferedStream(input));
                }
                // The StreamedImage now owns the stream, so finally must not dispose it. If the
                // constructor throws, this line is skipped and finally disposes the clone.
                localInputStream = null;

                // Either dimension exceeding the parent is enough; a 2000×100 image in an 800×600
                // parent switches to fit-all.
                if (image.Image.Width > Parent.Width || image.Image.Height > Parent.Height)
                {
                    FitSize_Click(null, null);
                }

                if (allowExifProcessing)
                {
                    // EXIF processing
                    ExifReader reader = new ExifReader(input, this.guiManager);
                    // exifPropertiesBag is replaced on every load and may be null, which the check
                    // below handles.
                    exifPropertiesBag = reader.GetPropertyBag();
                    ProcessExif();

                    // raise parent's event if control has some data to display
                    if (exifPropertiesBag != null)
                    {
                        RaiseLoadFileProperties(this, exifPropertiesBag, "EXIF");
                    }
                }
            }
            catch (System.Exception e)
            {
                RaiseLoadFileError(this, e);
                // Rethrowing after notifying skips RaiseLoadFileCompleted below; finally still
                // runs first.
                throw;
            }
            finally
            {
                // dispose local copy if any
                if (localInputStream != null)
                    localInputStream.Dispose();

                // If the failure came before the assignment, image still holds the old image,
                // which is shown again and not disposed because oldImage equals image. If the
                // failure came after the assignment, the new image is shown and the old one is
                // disposed.
                if (image != null)
                {
                    ShowBitmap(image.Image);
                    if (oldImage != null && oldImage != image)
                        oldImage.Dispose();
                }
            }

            RaiseLoadFileCompleted(this);
        }

        /// <summary>
        /// Hides the EXIF panel at once, without animation, and releases the current image; the
        /// control can load another file afterwards.
        /// </summary>
        public override void CloseFile()
        {
            HideExifControl(false);

            // Detached before disposal so the viewer no longer references the Image about to be
            // disposed.
            pictureBox.Picture = null;

            if (image != null)
            {
                image.Dispose();
                image = null;
            }
        }

        /// <summary>
        /// Resets the EXIF state for the new file and shows the button only if the GUI is allowed
        /// and ExifControl accepted the data.
        /// </summary>
        private void ProcessExif()
        {
            HideExifControl(true);
            isExifPresent = false;
            // Hidden first so it stays hidden when the GUI is not allowed or the bag has nothing
            // to show.
            btnExifInfo.Visible = false;

            if (!allowExifGui)
                return;

            // construct an exif control's data source
            if (exifControl.ShowData(this.exifPropertiesBag))
            {
                isExifPresent = true;

                btnExifInfo.Visible = true;

                // little trick
                if (exifButtonOn)
                {
                    // exifButtonOn is static and survives loads, so a panel the user left open
                    // reopens, without animation, for each later image that has EXIF data.
                    btnExifInfo.Checked = true;
                    ShowExifControl(true);
                }
            }
        }

        private void ShowExifControl(bool disableEffects)
        {
            exifControl.Visible = true;
            // Reuses the saved width when it is above 30 and below 60% of this control's width,
            // otherwise takes a third of the width. With Width 600, a saved 200 is kept, while a
            // saved 400 or 0 becomes 200.
            int maxWidth = oldExifControlWidth > 30 && oldExifControlWidth < (this.Width * 0.6) ? oldExifControlWidth : this.Width / 3;

            if (!disableEffects)
            {
                exifControl.Width = 0;
                // Opens from 0 to maxWidth in 10 steps, one per 30 ms tick.
                exifCtlContext = new ExifControlEffectContext(0, maxWidth, 10);
                this.timerExifEffect.Interval = 30;
                this.timerExifEffect.Enabled = true;
            }
            else
            {
                exifControl.Width = maxWidth;
            }

            // Keeps the panel on top of the picture panel while it is shown.
            exifControl.BringToFront();
        }

        private void ShowExifControl()
        {
            this.ShowExifControl(false);
        }

        /// <summary>
        /// With effects, the width slides to 0 while Visible stays true; without effects, the panel
        /// is hidden at once.
        /// </summary>
        private void HideExifControl(bool disableEffects)
        {
            if (!disableEffects)
            {
                // for not duplicating hide points
                if (!this.timerExifEffect.Enabled)
                {
                    oldExifControlWidth = exifControl.Width;
                }
                // Starts from the current width, so a close that interrupts an opening slides back
                // from wherever the panel had reached.
                exifCtlContext = new ExifControlEffectContext(exifControl.Width, 0, 10);
                this.timerExifEffect.Interval = 30;
                this.timerExifEffect.Enabled = true;
            }
            else
            {
                this.exifControl.Width = 0;
                this.exifControl.Visible = false;
            }
        }

        private void HideExifControl()
        {
            this.HideExifControl(false);
        }

        /// <summary>
        /// Always steps Forward because every context, whether opening or closing, runs from its
        /// start value to its end value.
        /// </summary>
        private void timerExifEffect_Tick(object sender, System.EventArgs e)
        {
            if (!exifCtlContext.Step(EffectDirection.Forward))
            {
                // The failing final Step leaves Current at the end value, and the line below still
                // applies it after the timer stops.
                this.timerExifEffect.Enabled = false;
            }

            this.exifControl.Width = exifCtlContext.Current;
        }

        /// <summary>
        /// Sets the picture and lays out the picture panel below the toolbar, over the rest of the
        /// control.
        /// </summary>
        private void ShowBitmap(Image image)
        {
            // move in the start position
            this.AutoScrollPosition = new Point(0, 0);
            this.pictureBox.Picture = image;

            // Resize picture panel because MS can't do it.
            picturePanel.Location = new System.Drawing.Point(0, toolStripImageActions.Height);
            // The panel fills the control minus the toolbar; a 397×267 control with a 25-pixel
            // toolbar gives a 397×242 panel at y 25.
            picturePanel.Width = this.Width;
            picturePanel.Height = this.Height - toolStripImageActions.Height;
            // Anchoring on all four sides makes the panel follow later resizes of the control.
            picturePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// Every fit handler follows one pattern: set the viewer's Fit, clear all four menu checks,
        /// then check its own item. Failures go to the GUI manager instead of propagating.
        /// </summary>
        private void ToActualSize_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBox.Fit = FitType.Real;
                UncheckMenuItems();
                menuItemActualSize.Checked = true;
            }
            catch (System.Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        /// <summary>
        /// LoadFile also calls this, with null arguments, for images larger than the parent.
        /// </summary>
        private void FitSize_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBox.Fit = FitType.All;
                UncheckMenuItems();
                menuItemFitSize.Checked = true;
            }
            catch (System.Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        private void FitWidth_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBox.Fit = FitType.Width;
                UncheckMenuItems();
                menuItemFitWidth.Checked = true;
            }
            catch (System.Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        private void FitHeight_Click(object sender, EventArgs e)
        {
            try
            {
                pictureBox.Fit = FitType.Height;
                UncheckMenuItems();
                menuItemFitHeight.Checked = true;
            }
            catch (System.Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        private void ZoomIn_Click(object sender, EventArgs e)
        {
            pictureBox.Zoom *= ZoomInMult;
        }

        private void ZoomOut_Click(object sender, EventArgs e)
        {
            pictureBox.Zoom *= ZoomOutMult;
        }

        private void RotateCW_Click(object sender, EventArgs e)
        {
            pictureBox.RotateCW();
        }

        private void RotateCCW_Click(object sender, EventArgs e)
        {
            pictureBox.RotateCCW();
        }

        /// <summary>
        /// Checked already holds the state CheckOnClick gave it, and exifButtonOn records that
        /// state statically so later loads reopen the panel. Nothing happens when the GUI is not
        /// allowed or the current file has no EXIF data.
        /// </summary>
        private void btnExifInfo_Click(object sender, EventArgs e)
        {
            if (allowExifGui && isExifPresent)
            {
                if (btnExifInfo.Checked)
                {
                    exifButtonOn = true;
                    ShowExifControl();
                }
                else
                {
                    exifButtonOn = false;
                    HideExifControl();
                }
            }
        }

        /// <summary>
        /// Called before checking one item so that exactly one fit item ends up checked.
        /// </summary>
        private void UncheckMenuItems()
        {
            menuItemActualSize.Checked = false;
            menuItemFitWidth.Checked = false;
            menuItemFitSize.Checked = false;
            menuItemFitHeight.Checked = false;
        }

        private void ImageViewControl_Resize(object sender, System.EventArgs e)
        {
            // redraw picture by the last selected fit setting
            try
            {
                // Exceptions from reapplying the fit are swallowed, so a resize never throws.
                pictureBox.Fit = pictureBox.Fit;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Stops the EXIF effect timer and stores the EXIF control's width.
        /// </summary>
        private void LocDispose()
        {
            // Stop timer, that is no more needed.
            this.timerExifEffect.Enabled = false;
            // store width of the control to be displayed later.
            if (btnExifInfo.Checked)
            {
                // oldExifControlWidth is static, so the width stored here is where a later opening
                // in any instance starts, if it falls within range.
                oldExifControlWidth = this.exifControl.Width;
            }
        }
        #endregion

        #region static members
        /// <summary>
        /// Static, so one switch covers every instance; false by default, which keeps the EXIF
        /// button and panel hidden.
        /// </summary>
        private static bool allowExifGui = false;
        /// <summary>
        /// When true, LoadFile reads EXIF data and raises it as an "EXIF" property set even while
        /// the GUI is off.
        /// </summary>
        private static bool allowExifProcessing = true;
        #endregion

        #region properties
        /// <summary>
        /// Set this before creating a control so its EXIF button starts in the right state;
        /// ProcessExif reads it again on every load.
        /// </summary>
        public static bool AllowExifGui
        {
            get { return allowExifGui; }
            set { allowExifGui = value; }
        }
        #endregion

        #region members
        /// <summary>
        /// Last width the user left the EXIF panel at; it is 0 until first saved, and
        /// ShowExifControl treats 0 as out of range.
        /// </summary>
        private static int oldExifControlWidth = 0;

        /// <summary>
        /// True only while the current file's EXIF data was accepted by ExifControl; it gates the
        /// EXIF button handler.
        /// </summary>
        private bool isExifPresent = false;
        // used in exif processing
        private static bool exifButtonOn = false;

        // exif control zoom settings
        private ExifControlEffectContext exifCtlContext;
        /// <summary>
        /// Read from the last loaded file and passed both to ExifControl and to listeners.
        /// </summary>
        private PropertyBag exifPropertiesBag;
        #endregion

        /// <summary>
        /// Cleans up resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // LocDispose stops the timer and saves the panel width before the base class tears
            // down the children.
            if (disposing)
            {
                this.LocDispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ImageViewControl";
            this.Size = new System.Drawing.Size(397, 267);
            this.Resize += new System.EventHandler(this.ImageViewControl_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds an image loaded from a stream together with that stream.
        /// </summary>
        public class StreamedImage : IDisposable
        {
            /// <summary>
            /// The stream is kept because an Image created by Image.FromStream needs its stream
            /// open for as long as the image is used.
            /// </summary>
            private Image image_;
            private Stream stream_;

            /// <summary>
            /// Constructor.
            /// Loads the image from the stream.
            /// </summary>
            /// <param name="stream"></param>
            public StreamedImage(Stream stream)
            {
                stream_ = stream;
                // Decodes at construction, so an unreadable stream throws here and the caller
                // still owns the stream.
                image_ = System.Drawing.Image.FromStream(stream_);
            }

            /// <summary>
            /// Gets the loaded image.
            /// </summary>
            public Image Image
            {
                get { return image_; }
            }

            /// <summary>
            /// Gets the underlying stream.
            /// </summary>
            public Stream Stream
            {
                get { return stream_; }
            }

            #region IDisposable Members
            /// <summary>
            /// Disposal function.
            /// </summary>
            public void Dispose()
            {
                // The image is released first since it may still read from the stream; each field
                // is nulled so a second Dispose does nothing.
                if (image_ != null)
                {
                    image_.Dispose();
                    image_ = null;
                }
                if (stream_ != null)
                {
                    stream_.Close();
                    stream_ = null;
                }
            }

            #endregion
        }
    }
}
