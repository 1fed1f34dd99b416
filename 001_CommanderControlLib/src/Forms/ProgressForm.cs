using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Runs a piece of work on a worker thread while it shows a progress bar and a status line. The
    /// work reports through SafeProgress and ends the window through SafeClose. Cancel (or the close
    /// box) aborts the work; the abort waits while the work holds ThreadAbortingSync.
    /// </summary>
    public class ProgressForm : Form
    {
        protected ThreadStart workingFunc;
        protected readonly object sync = new object();
        private readonly object threadAbortingSync = new object();
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly Label labelStatus = new Label();
        private Thread worker;
        private bool closeRequested;

        public ProgressForm(ThreadStart workingFunc)
        {
            this.workingFunc = workingFunc;
            labelStatus.Bounds = new Rectangle(8, 8, 400, 36);
            progressBar.Bounds = new Rectangle(8, 48, 400, 20);
            Button buttonCancel = new Button();
            buttonCancel.Text = Common.ResourceManager.GetHeader("Cancel");
            buttonCancel.Bounds = new Rectangle(328, 78, 80, 25);
            buttonCancel.Click += delegate { OnCloseButtonClick(); };
            ClientSize = new Size(416, 111);
            Controls.AddRange(new Control[] { labelStatus, progressBar, buttonCancel });
            Text = Common.ResourceManager.GetHeader("ProgressForm.Title");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>Held by the work around steps an abort must not cut through.</summary>
        public object ThreadAbortingSync
        {
            get { return threadAbortingSync; }
        }

        /// <summary>Shows the percentage done and a status text; callable from any thread.</summary>
        public void SafeProgress(int percent, string status)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int, string>(SafeProgress), percent, status);
                return;
            }
            progressBar.Value = Math.Max(0, Math.Min(100, percent));
            labelStatus.Text = status;
        }

        /// <summary>Closes the window from any thread once the work is over.</summary>
        public void SafeClose()
        {
            lock (sync)
            {
                closeRequested = true;
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(Close));
            }
        }

        /// <summary>Cancel button: aborts the work by default.</summary>
        protected virtual void OnCloseButtonClick()
        {
            AbortWork();
        }

        /// <summary>Runs on every close; a close that the work did not ask for aborts the work.</summary>
        protected virtual void OnClosing(FormClosingEventArgs e)
        {
            if (!closeRequested)
                AbortWork();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            worker = new Thread(workingFunc);
            worker.IsBackground = true;
            worker.Start();
            lock (sync)
            {
                if (closeRequested)
                    BeginInvoke(new MethodInvoker(Close));
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            OnClosing(e);
            base.OnFormClosing(e);
        }

        private void AbortWork()
        {
            lock (threadAbortingSync)
            {
                if (worker != null && worker.IsAlive)
                    worker.Abort();
            }
        }
    }
}
