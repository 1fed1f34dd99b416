using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ViewersLib.Generic;
using ViewersLib.Generic.Utils;
using ViewersLib.Controls.Spreadsheet.Xls;

namespace ViewersLib.Controls.Spreadsheet
{
    public class SpreadsheetControl : ViewerBase
    {
        public delegate void LoadWorkbookDelegate(IWorkbook wb);

        private SpreadsheetGrid grid;
        // Tab pages content list
        private TabControl tabs;
        private ViewerType viewType;
        /// <summary>
        /// A reference object so it can act as a lock target while its bool value changes.
        /// </summary>
        private ObjectRef<bool> closed = new ObjectRef<bool>(false);
        /// <summary>
        /// One stopper lives for the whole control; each load clears its flag and each close or
        /// abort sets it.
        /// </summary>
        private ParsingStopperWrapper stopper = new ParsingStopperWrapper();

        public SpreadsheetControl(ViewerType viewType)
        {
            this.viewType = viewType;

            // Create and initalize TabControl (GUI container for tab pages)
            tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            this.Controls.Add(tabs);

            // Create and initialize spreadsheet content (GUI container for workbook)
            grid = new SpreadsheetGrid(this);
            grid.FixedColumns = 1;
            grid.FixedRows = 1;
            grid.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Start loading the file with the following types: xls, xlt, ods, ots, fods, ... .
        /// </summary>
        ///
        /// <param name="input">Spreadsheet data stream</param>
        ///
        public override void LoadFile(Stream input)
        {
            this.RaiseLoadFileStarted(this);

            // Clearing the flag and the stop request together undoes an earlier CloseFile or
            // AbortReadingAsync before the worker starts.
            lock (closed)
            {
                closed.Value = false;
                stopper.SetStopped(false);
            }

            parsingThread = new Thread(new ParameterizedThreadStart(this.LoadSpreadSheetThread));
            parsingThread.Start(input);
        }

        /// <summary>
        /// Completely close contol and deinitialize all resources.
        /// </summary>
        ///
        public override void CloseFile()
        {
            // Same lock as the worker's checks, so no workbook is posted after this block ends.
            lock (closed)
            {
                closed.Value = true;
                if (stopper != null)
                {
                    stopper.SetStopped(true);
                }
            }
            // Joins the worker before the grid's workbook is disposed, so the worker is no longer
            // running.
            this.WaitParsingThread();

            if (grid.Workbook != null)
            {
                grid.Workbook.Dispose();
                grid.Workbook = null;
            }
        }

        /// <summary>
        /// Non-blocking call for stopping spreadsheet document parsing and viewing.
        /// </summary>
        ///
        public override void AbortReadingAsync()
        {
            lock (closed)
            {
                if (stopper != null)
                {
                    stopper.SetStopped(true);
                }
            }
        }

        /// <summary>
        /// Main control thread function. Actually creating and initializing spreadsheet
        /// Format is detected in native code.
        /// </summary>
        ///
        private void LoadSpreadSheetThread(object o)
        {
            IDisposable input = null;
            try
            {
                try
                {
                    Stream strm = (Stream)o;
                    // A cloneable stream is copied so the worker reads from its own position; only
                    // the copy is disposed.
                    ICloneable interfaceClone = strm as ICloneable;
                    if (interfaceClone != null)
                    {
                        strm = (Stream)interfaceClone.Clone();
                        input = strm;
                    }

                    using (CsStreamWrapper csStreamWrapper = new CsStreamWrapper(strm))
                    {
                        // Format detection and parsing happen in native code; the stopper lets
                        // CloseFile or AbortReadingAsync interrupt them.
                        XlsWorkbook wb = new XlsWorkbook(csStreamWrapper.NativeViewerStream, (int)viewType, stopper.Self);

                        // If workbook is created successfully - pass it to control
                        if (wb.IsValid)
                        {
                            lock (closed)
                            {
                                if (!closed.Value)
                                {
                                    this.BeginInvoke(new LoadWorkbookDelegate(this.LoadWorkbook), new object[] { wb });
                                }
                            }
                        }
                        else
                        {
                            ((IWorkbook)wb).Dispose();
                            throw new InvalidDataException("The spreadsheet could not be read.");
                        }
                    }
                }
                catch (Exception excep)
                {
                    lock (closed)
                    {
                        // Failures after a close are dropped, since they are usually caused by the
                        // stop request.
                        if (closed.Value)
                        {
                            return;
                        }
                    }
                    // Unlike the success path, this event is raised on the worker thread.
                    this.RaiseLoadFileError(this, excep);
                }
            }
            finally
            {
                if (input != null)
                {
                    input.Dispose();
                }
            }
        }

        /// <summary>
        /// Actually this is callback function for LoadSpreadSheetThread.
        /// It loads workbook into GUI and notifies the success of operation by RaiseLoadFileCompleted function
        /// </summary>
        ///
        /// <param name="wb">Xls workbook</param>
        ///
        private void LoadWorkbook(IWorkbook wb)
        {
            try
            {
                lock (closed)
                {
                    // The flag is checked again on the UI thread because CloseFile may have run
                    // after the workbook was queued.
                    if (closed.Value)
                    {
                        return;
                    }
                }

                // The old workbook is kept until the new one is attached, then disposed, so the
                // grid never points at a disposed workbook.
                IWorkbook prevWb = grid.Workbook;

                grid.Workbook = wb;

                tabs.TabPages.Clear();
                if (wb != null && wb.SheetCount > 0)
                {
                    // Action to take when page is open
                    EventHandler onOpenPage = (sender, args) =>
                    {
                        // One grid is shared by all tabs; entering a tab moves it into that page
                        // and shows the sheet whose index is stored in Tag.
                        Control tabPage = sender as Control;
                        tabPage.Controls.Add(grid);
                        grid.ShowSheet((int)tabPage.Tag);
                    };

                    // Creating tabs(subpages)
                    for (int i = 0; i < wb.SheetCount; i++)
                    {
                        ISheet wbSheet = wb.GetSheet(i);

                        TabPage newTab = new TabPage(wbSheet.Name);
                        newTab.Tag = i;
                        // Assign action for changing pages
                        newTab.Enter += onOpenPage;
                        // Register added tab
                        tabs.TabPages.Add(newTab);
                    }
                    // Open the first tab
                    onOpenPage(tabs.TabPages[0], new EventArgs());
                }

                if (prevWb != null)
                {
                    prevWb.Dispose();
                }

                this.RaiseLoadFileCompleted(this);
            }
            catch (Exception excep)
            {
                this.RaiseLoadFileError(this, excep);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        ///
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        ///
        protected override void Dispose(bool disposing)
        {
            this.CloseFile();

            // This lock is not the one that the load and close paths use.
            lock (this)
            {
                if (stopper != null)
                {
                    stopper.Dispose();
                    stopper = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
