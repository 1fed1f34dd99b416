using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Modal "please wait" window that runs the given work on a worker thread once it is shown. The
    /// work closes the window through SafeClose (from any thread) when it ends.
    /// </summary>
    public class WaitingForm : Form
    {
        private readonly Thread worker;
        private readonly object argument;
        private readonly bool parameterized;
        private readonly ManualResetEvent closed = new ManualResetEvent(false);
        private readonly object sync = new object();
        private bool closeRequested;
        private Label labelMessage;
        private ProgressBar progressBar;

        public WaitingForm(ThreadStart work)
        {
            worker = new Thread(work);
            InitializeComponent();
        }

        public WaitingForm(ParameterizedThreadStart work, object argument)
        {
            worker = new Thread(work);
            this.argument = argument;
            parameterized = true;
            InitializeComponent();
        }

        /// <summary>The text shown above the progress bar.</summary>
        public string Message
        {
            get { return labelMessage.Text; }
            set { SafeMessage(value); }
        }

        /// <summary>Sets the message from any thread.</summary>
        public void SafeMessage(string message)
        {
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(new Action<string>(SafeMessage), message);
            else
                labelMessage.Text = message;
        }

        /// <summary>Closes the window from any thread; a close asked before the window shows closes it at once when shown.</summary>
        public void SafeClose()
        {
            lock (sync)
            {
                closeRequested = true;
                if (IsHandleCreated && !closed.WaitOne(0))
                    BeginInvoke(new MethodInvoker(EndWait));
            }
        }

        // Ends the modal loop by its result: Mono drops a Close that runs while another window's
        // modal loop is on (the work's error message shown meanwhile), and the window stayed open.
        private void EndWait()
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>Blocks the calling (worker) thread until the window has closed.</summary>
        public void WaitForClose()
        {
            closed.WaitOne();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            worker.IsBackground = true;
            if (parameterized)
                worker.Start(argument);
            else
                worker.Start();
            lock (sync)
            {
                if (closeRequested)
                    BeginInvoke(new MethodInvoker(EndWait));
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only the work ends the wait; the user cannot close the window while it runs.
            if (e.CloseReason == CloseReason.UserClosing && !closeRequested)
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            closed.Set();
        }

        private void InitializeComponent()
        {
            labelMessage = new Label();
            progressBar = new ProgressBar();
            SuspendLayout();
            labelMessage.Location = new Point(12, 12);
            labelMessage.Size = new Size(360, 36);
            labelMessage.Text = Common.ResourceManager.GetHeader("WaitingForm.Message");
            progressBar.Location = new Point(12, 54);
            progressBar.Size = new Size(360, 18);
            progressBar.Style = ProgressBarStyle.Marquee;
            ClientSize = new Size(384, 86);
            Controls.Add(labelMessage);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Common.ResourceManager.GetHeader("WaitingForm.Title");
            ResumeLayout(false);
        }
    }
}
