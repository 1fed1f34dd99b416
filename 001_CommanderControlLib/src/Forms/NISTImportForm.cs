/*
 * Shows a progress dialog that runs ExportFromNIST on a worker thread, starting from a file offset
 * the user picks in a numeric dialog before the form appears. The constructor hands
 * ExportThreadFunc to the base ProgressForm as its working function. While the call runs, the
 * worker listens to the provider manager's progress, error and exception events. Cancelling is
 * shared through the locked canceled flag, which the progress callback reads. The close paths then
 * wait on waitTillEnd before showing the last offset reached.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using dorlafen.Interfaces.CaseDB;
using P2CModel.Model;

using UtilsLib.Generic;

namespace CommanderControlLib.Forms
{
    public class NISTImportForm : ProgressForm
    {
        private IDataProvider provider;

        private String filePath;

        private Int64 startOffset;

        private Int64 lastOffset;

        private Int64 rowsAdded;

        private Boolean cancelButtonClicked = false;

        private Boolean finishedNormaly = false;

        private Boolean processOk = true;

        private DateTime startTime = DateTime.Now;

        /// <summary>
        /// Written by the UI thread and read by the worker's progress callback, so every access
        /// locks on this object.
        /// </summary>
        private ObjectRef<Boolean> canceled = new ObjectRef<Boolean>(false);
        /// <summary>
        /// The worker sets this in its finally block, and the close paths block on it so that
        /// lastOffset is final before it is shown.
        /// </summary>
        private ManualResetEvent waitTillEnd = new ManualResetEvent(false);

        public NISTImportForm(IDataProvider provider, String filePath)
            : base(null)
        {
            this.provider = provider;
            this.filePath = filePath;

            NumericForm form = new NumericForm(NumericForm.FormType.SelectPos, 0);
            form.ShowDialog(this);

            startOffset = form.Value;

            Common.SetCommonFormOptions(this);

            this.workingFunc = new ThreadStart(ExportThreadFunc);
        }

        private void ExportThreadFunc()
        {
            try
            {
                // The handlers stay attached only for this call. Removing them in finally with new
                // delegate instances works because delegate equality compares the target and the
                // method.
                Model.MainModel.DataProviderManager.ProcessException += new dorlafen.Interfaces.ProcessExceptionDelegate(DataProvider_ProcessException);
                Model.MainModel.DataProviderManager.NISTProgress += new NISTProgressDelegate(DataProvider_NISTProgress);
                Model.MainModel.DataProviderManager.NISTError += new NISTErrorDelegate(DataProvider_NISTError);

                // Reset here so that the remaining-time estimate does not count the time spent in
                // the start-offset dialog.
                startTime = DateTime.Now;
                rowsAdded = provider.ExportFromNIST(filePath, startOffset, Common.Config.NISTProgressIntervalMs);
                // Stays false on abort or exception, and OnClosing reads that as an interrupted
                // run.
                finishedNormaly = true;
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                processOk = false;
                Common.ExplorerManager.OnProcessException(ex);
            }
            finally
            {
                // Signalled before detaching and closing so that a UI thread waiting in
                // OnCloseButtonClick or OnClosing resumes.
                waitTillEnd.Set();

                Model.MainModel.DataProviderManager.ProcessException -= new dorlafen.Interfaces.ProcessExceptionDelegate(DataProvider_ProcessException); ;
                Model.MainModel.DataProviderManager.NISTProgress -= new NISTProgressDelegate(DataProvider_NISTProgress);
                Model.MainModel.DataProviderManager.NISTError -= new NISTErrorDelegate(DataProvider_NISTError);

                lock (sync)
                {
                    SafeClose();
                }
            }
        }

        private void DataProvider_NISTProgress(Int64 pos, Int64 fileSize, ref Boolean _continue)
        {
            // Recorded before the cancel check, so the finish position shown after a cancel is the
            // last position reported.
            lastOffset = pos;

            lock (canceled)
            {
                if (canceled.Value)
                {
                    _continue = false;
                    return;
                }
            }

            // Skips the percentage maths when the size is zero, which would otherwise divide by
            // zero.
            if (fileSize > 0)
            {
                // For example, pos 250 and fileSize 1000 give done = 25. After 5000 ms, speed =
                // 0.005 percent per ms, so forLeft = 75 / 0.005 = 15000 ms, shown as 15 seconds.
                double done = ((double)pos * 100) / fileSize;
                DateTime current = DateTime.Now;

                double speed = done / (current - startTime).TotalMilliseconds;
                double forLeft = (100 - done) / speed;
                // At pos 0 the speed is zero and forLeft becomes infinite or NaN, so the estimate
                // falls back to zero.
                TimeSpan tsForLeft = (Double.IsNaN(forLeft) || Double.IsInfinity(forLeft)) ? TimeSpan.Zero : TimeSpan.FromMilliseconds(forLeft);

                SafeProgress((int)done, String.Format(Common.ResourceManager.GetMessage("ProgressFormStatus"),
                        pos, fileSize, (int)done, tsForLeft.Days, tsForLeft.Hours, tsForLeft.Minutes, tsForLeft.Seconds));
            }
        }

        private void DataProvider_NISTError(String errorMessage)
        {
            Common.ExplorerManager.OnProcessException(new Exception(errorMessage));
        }

        private void DataProvider_ProcessException(Exception ex)
        {
            Common.ExplorerManager.OnProcessException(ex);
        }

        protected override void OnCloseButtonClick()
        {
            if (MessageBox.Show(this, Common.ResourceManager.GetMessage("StopExportConfirmation"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                cancelButtonClicked = true;
                lock (canceled)
                {
                    canceled.Value = true;
                }

                // The form is disabled while the UI thread blocks until the worker notices the
                // flag and finishes.
                this.Enabled = false;
                waitTillEnd.WaitOne();
                ShowFinishPosition();
            }
        }

        protected override void OnClosing(FormClosingEventArgs e)
        {
            // Reached when the window closes without the cancel button and without a normal
            // finish, including the worker's own close after an exception. In that case the event
            // is already set and WaitOne returns at once.
            if (!cancelButtonClicked && !finishedNormaly)  // Aborted
            {            
                lock (canceled)
                {
                    canceled.Value = true;
                }

                processOk = false;
                waitTillEnd.WaitOne();

                ShowFinishPosition();
            }
            else if (finishedNormaly && rowsAdded == 0)
            {
                // A run that completed but added no rows only gets a warning, and the result stays
                // OK.
                MessageBox.Show(null, Common.ResourceManager.GetMessage("NoDataExported"), Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The result is Abort after any exception or interrupted close, and OK otherwise,
            // including after a confirmed cancel.
            if (processOk)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
        }

        private void ShowFinishPosition()
        {
            NumericForm form = new NumericForm(NumericForm.FormType.ShowResult, lastOffset);
            form.ShowDialog(this);
        }
    }
}
