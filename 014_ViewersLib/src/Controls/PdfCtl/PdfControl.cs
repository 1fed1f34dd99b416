/*
 * Displays a PDF document in a scrollable page viewer, with a toolbar for page navigation and
 * zoom. LoadFile parses the stream on a background thread through PDFWrapper, then posts the
 * wrapper back to the UI thread, which fills the page list and enables the toolbar. Choosing a
 * page in the combo box calls RedisplayPage, which renders on the thread pool; OnRenderFinished
 * then resizes and invalidates the viewer so that page_Paint draws the result. Every asynchronous
 * callback locks and checks disposed_ so that work finishing after CloseFile or Dispose is
 * dropped, and syncClearResouces keeps painting and resource release from overlapping.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using ViewersLib.Generic;
using PDFLibNet;
using ViewersLib.Generic.Utils;

namespace ViewersLib.Controls.PdfCtl
{
    public class PdfControl : ViewerBase
    {
        private PDFWrapper pdf_;
        private PdfPageViewer page_;
        private ToolStripComboBox cbPages_ = new ToolStripComboBox();
        private ToolStripLabel labelStatus_ = new ToolStripLabel();
        private ToolStrip toolStrip_ = new ToolStrip();
        private string pageNumFormat_;
        private string updatingMessage_;

        private IGuiManager guiManager;

        private Stream currStream_;

        /// <summary>
        /// Serves as both the closed flag and the lock object; a bare bool cannot be locked, so it
        /// is wrapped in a reference type.
        /// </summary>
        ObjectRef<bool> disposed_ = new ObjectRef<bool>(false);
        /// <summary>
        /// Held by page_Paint and ClearResources so the wrapper is never disposed while a paint is
        /// drawing with it.
        /// </summary>
        object syncClearResouces = new object();

        public PdfControl() : this(new DefaultGuiManager())
        {
        }

        /// <summary>
        /// Builds the viewer and toolbar; the toolbar stays disabled until a document has finished
        /// loading.
        /// </summary>
        public PdfControl(IGuiManager guiManager)
        {
            this.guiManager = guiManager;
            cbPages_.SelectedIndexChanged += new EventHandler(cbPages_SelectedIndexChanged);
            cbPages_.KeyDown += new KeyEventHandler(cbPages__KeyDown);

            page_ = new PdfPageViewer(this.guiManager);
            page_.PaintControl += page_Paint;
            page_.Dock = DockStyle.Fill;
            Controls.Add(page_);

            toolStrip_.Items.AddRange(new ToolStripItem[] {
                new ToolStripButton(this.guiManager.GetString("PdfControl.FirstPage"), this.guiManager.GetImage("button_first"), new EventHandler(OnFirstPage)),
                new ToolStripButton(this.guiManager.GetString("PdfControl.PrevPage"), this.guiManager.GetImage("button_prev"), new EventHandler(OnPrevPage)),
                cbPages_,
                new ToolStripButton(this.guiManager.GetString("PdfControl.NextPage"), this.guiManager.GetImage("button_next"), new EventHandler(OnNextPage)),
                new ToolStripButton(this.guiManager.GetString("PdfControl.LastPage"), this.guiManager.GetImage("button_last"), new EventHandler(OnLastPage)),
                new ToolStripSeparator(),
                new ToolStripButton(this.guiManager.GetString("PdfControl.ZoomIn"), this.guiManager.GetImage("zoomin"), new EventHandler(OnZoomIn)),
                new ToolStripButton(this.guiManager.GetString("PdfControl.ZoomOut"), this.guiManager.GetImage("zoomout"), new EventHandler(OnZoomOut)),
                new ToolStripButton(this.guiManager.GetString("PdfControl.FitWidth"), this.guiManager.GetImage("imagefile"), new EventHandler(OnFitWidth)),
                new ToolStripSeparator(),
                labelStatus_ });
            page_.KeyDown += new KeyEventHandler(page__KeyDown);

            // All toolbar items show icons only; the status label is switched back to text because
            // it carries the rendering message.
            foreach (ToolStripItem tsi in toolStrip_.Items)
                tsi.DisplayStyle = ToolStripItemDisplayStyle.Image;
            labelStatus_.DisplayStyle = ToolStripItemDisplayStyle.Text;
            
            Controls.Add(toolStrip_);
            toolStrip_.Enabled = false;

            // pageNumFormat_ receives the page number as {0} and the page count as {1}, so page 3
            // of 10 is formatted with (3, 10).
            pageNumFormat_ = this.guiManager.GetString("PdfControl.PdfPageNumber");
            updatingMessage_ = this.guiManager.GetString("PdfControl.PdfPageUpdate");
        }

        /// <summary>
        /// PageUp (Keys.Prior) and PageDown (Keys.Next) turn pages, and are ignored when no
        /// document is loaded.
        /// </summary>
        void page__KeyDown(object sender, KeyEventArgs e)
        {
            if (pdf_ == null)
                return;
            if (e.KeyCode == Keys.Prior) {
                OnPrevPage(null, null);
            } else if (e.KeyCode == Keys.Next) {
                OnNextPage(null, null);
            }
        }

        /// <summary>
        /// Pressing Enter jumps to the typed page; setting SelectedIndex fires
        /// SelectedIndexChanged, which renders it. With 10 pages, "4" selects index 3, while "12"
        /// or non-numeric text throws and resets the box to the current page.
        /// </summary>
        void cbPages__KeyDown(object sender, KeyEventArgs e)
        {
            int page = pdf_.CurrentPage;
            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    page = int.Parse(cbPages_.Text);
                    if (page > 0 && page <= pdf_.PageCount)
                    {
                        cbPages_.SelectedIndex = page - 1;
                    }
                    else
                        throw new Exception();
                }
                catch (Exception)
                {
                    cbPages_.SelectedIndex = pdf_.CurrentPage - 1;
                }
            }
        }

        /// <summary>
        /// Clears the closed flag so that a load after CloseFile is not discarded, then parses on a
        /// new thread.
        /// </summary>
        public override void LoadFile(Stream input)
        {
            lock (disposed_)
            {
                disposed_.Value = false;
            }
            toolStrip_.Enabled = false;
            RaiseLoadFileStarted(this);
            parsingThread = new Thread(new ParameterizedThreadStart(LoadFileImpl));
            parsingThread.Start(input);
        }
        
        /// <summary>
        /// Sets the flag before stopping the thread so that results already posted to the UI thread
        /// dispose themselves instead of being shown.
        /// </summary>
        public override void CloseFile()
        {
            lock (disposed_)
            {
                disposed_.Value = true;
            }
            AbortWaitParsingThread();
            ClearResources();
            toolStrip_.Enabled = false;
        }

        public override void AbortReadingAsync()
        {
            AbortWaitParsingThread();
        }

        /// <summary>
        /// A cloneable stream is copied so that the control owns its own instance. Nulling pdf and
        /// disposableClone after the post hands ownership to the UI callback; otherwise the finally
        /// block disposes them on any failure. A stream that is not cloneable is passed on as is
        /// and later closed by ClearResources.
        /// </summary>
        private void LoadFileImpl(object arg)
        {
            IDisposable disposableClone = null;
            PDFWrapper pdf = null;
            try
            {
                Stream input = (Stream)arg;

                ICloneable cloneableStream = input as ICloneable;
                if (cloneableStream != null)
                {
                    input = (Stream)cloneableStream.Clone();
                    disposableClone = input;
                }

                if (input != null)
                {
                    lock (disposed_)
                    {
                        if (disposed_.Value)
                            return;

                        // The previous document is released under the same lock that checks the
                        // flag, so a close cannot slip in between.
                        ClearResources();

                        pdf = new PDFWrapper();

                        pdf.LoadPDF(input);

                        // BeginInvoke only posts the call and does not wait, so it is made while
                        // the lock is still held.
                        BeginInvoke(new LoadFileImpl_InvokeRes_delegate(LoadFileImpl_InvokeRes), pdf, input);
                        
                        pdf = null;
                        disposableClone = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported only if the control has not been closed in the meantime.
                lock (disposed_)
                {
                    if (!disposed_.Value)
                        BeginInvoke(new EventHandler(LoadFileImpl_InvokeResFail), new object[] { ex, EventArgs.Empty });
                }     
            }
            finally
            {
                if (pdf != null)
                    pdf.Dispose();
                if (disposableClone != null)
                    disposableClone.Dispose();
            }
        }

        public delegate void LoadFileImpl_InvokeRes_delegate(PDFWrapper pdf, Stream stream);
        /// <summary>
        /// Runs on the UI thread. If the control was closed while the message was queued, nothing
        /// else owns the wrapper and stream, so they are disposed here. Selecting index 0 triggers
        /// the first render; a document with no pages leaves nothing selected and nothing rendered.
        /// </summary>
        void LoadFileImpl_InvokeRes(PDFWrapper pdf, Stream stream)
        {
            try
            {
                lock (disposed_)
                {
                    if (disposed_.Value)
                    {
                        if (pdf != null)
                            pdf.Dispose();
                        if (stream != null)
                            stream.Dispose();
                        return;
                    }
                }

                pdf_ = pdf;
                currStream_ = stream;
                cbPages_.Items.Clear();
                for (int i = 1; i <= pdf_.PageCount; ++i)
                {
                    cbPages_.Items.Add(string.Format(pageNumFormat_, i, pdf_.PageCount));
                }
                if (pdf_.PageCount > 0)
                    cbPages_.SelectedIndex = 0;
                toolStrip_.Enabled = true;

                RaiseLoadFileCompleted(this);
            }
            catch (Exception ex)
            {
                RaiseLoadFileError(this, ex);
            }
        }

        /// <summary>
        /// The exception travels in the sender argument, as posted by LoadFileImpl.
        /// </summary>
        void LoadFileImpl_InvokeResFail(object o, EventArgs a)
        {
            lock (disposed_)
            {
                if (disposed_.Value)
                    return;
            }

            RaiseLoadFileError(this, (Exception)o);
        }

        /// <summary>
        /// index is a 1-based page number. The window handle, the page and the stream current at
        /// call time are handed to the worker. The worker renders only if that stream is still
        /// currStream_, so a render queued before another document loaded is skipped.
        /// </summary>
        void RedisplayPage(int index)
        {
            labelStatus_.Text = updatingMessage_;            

            ThreadPool.QueueUserWorkItem(arg =>
                {
                    try
                    {
                        object[] args = (object[])arg;
                        lock (disposed_)
                        {
                            if (disposed_.Value)
                                return;
                            if ((Stream)args[2] == currStream_)
                            {
                                pdf_.CurrentPage = (int)args[1];
                                pdf_.RenderPage((IntPtr)(args[0]), false);
                                BeginInvoke(new EventHandler(OnRenderFinished));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        guiManager.ProcessException(ex);
                    }
                }, new object[] { page_.Handle, index, currStream_ });

            // Returns focus to the viewer so that PageUp and PageDown work again after a toolbar
            // click.
            page_.Focus();
        }

        /// <summary>
        /// Takes the page size from the wrapper after rendering, then invalidates so that
        /// page_Paint draws the new bitmap.
        /// </summary>
        private void OnRenderFinished(object o, EventArgs a)
        {
            try
            {
                lock (disposed_)
                {
                    if (disposed_.Value)
                        return;
                }

                page_.PageSize = new Size(pdf_.PageWidth, pdf_.PageHeight);
                page_.Invalidate();
                labelStatus_.Text = String.Empty;
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
        }

        /// <summary>
        /// CurrentPage is 1-based and SelectedIndex is 0-based; changing the index fires the
        /// render.
        /// </summary>
        private void OnNextPage(object o, EventArgs a)
        {
            if (pdf_.CurrentPage < pdf_.PageCount)
                cbPages_.SelectedIndex++;
        }

        private void OnPrevPage(object o, EventArgs a)
        {
            if (pdf_.CurrentPage > 1)
                cbPages_.SelectedIndex--;
        }

        private void OnFirstPage(object o, EventArgs a)
        {
            if (pdf_.PageCount > 0)
                cbPages_.SelectedIndex = 0;
        }

        private void OnLastPage(object o, EventArgs a)
        {
            if (pdf_.PageCount > 0)
                cbPages_.SelectedIndex = pdf_.PageCount - 1;
        }

        /// <summary>
        /// Changes the wrapper's zoom, then re-renders the selected page, converting its index to a
        /// page number.
        /// </summary>
        private void OnZoomIn(object o, EventArgs a)
        {
            pdf_.ZoomIN();
            RedisplayPage(cbPages_.SelectedIndex + 1);
        }

        private void OnZoomOut(object o, EventArgs a)
        {
            pdf_.ZoomOut();
            RedisplayPage(cbPages_.SelectedIndex + 1);
        }

        private void OnFitWidth(object o, EventArgs a)
        {
            pdf_.FitToWidth(page_.Handle);
            RedisplayPage(cbPages_.SelectedIndex + 1);
        }

        /// <summary>
        /// The size is taken from the view's right and bottom edges, so a view at (50, 100) of
        /// 400×300 gives 450×400. CurrentX and CurrentY carry the scroll offset. The HDC must be
        /// released before the Graphics object is used again.
        /// </summary>
        private void page_Paint(object sender, Rectangle view, Point location, Graphics g)
        {
            lock (syncClearResouces)
            {
                if (pdf_ != null)
                {
                    Size size = new Size(view.Right, view.Bottom);
                    Rectangle bounds = new Rectangle(location, size);

                    pdf_.ClientBounds = bounds;

                    pdf_.CurrentX = view.X;
                    pdf_.CurrentY = view.Y;

                    pdf_.DrawPageHDC(g.GetHdc());
                    g.ReleaseHdc();
                }
            }
        }

        private void cbPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            RedisplayPage(cbPages_.SelectedIndex + 1);
        }

        /// <summary>
        /// Nulling each field after disposing it means repeated calls do nothing. Called from the
        /// loading thread as well as from the UI thread.
        /// </summary>
        private void ClearResources()
        {
            lock (syncClearResouces)
            {
                if (pdf_ != null)
                {
                    pdf_.Dispose();
                    pdf_ = null;
                }

                if (currStream_ != null)
                {
                    currStream_.Close();
                    currStream_.Dispose();
                    currStream_ = null;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            lock (disposed_)
            {
                page_.KeyDown -= page__KeyDown;

                // Setting the flag makes any queued callbacks return. ClearResources does nothing
                // once the resources are released, so a later call is harmless.
                disposed_.Value = true;
            }

            // Runs outside the disposed_ lock; it takes only syncClearResouces.
            ClearResources();
                
            base.Dispose(disposing);
        }

    }
}
