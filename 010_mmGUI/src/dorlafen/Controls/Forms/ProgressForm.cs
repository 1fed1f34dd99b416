using System;
using System.Drawing;
using System.Windows.Forms;
using dorlafen.Controls.Common;

namespace dorlafen.Controls.Forms
{
    /// <summary>
    /// Wait form with a progress bar (0..100) that worker threads move through SafeProgress.
    /// Cancel closes the form.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly Button buttonCancel = new Button();

        public ProgressForm(string appIcon)
        {
            Icon = ControlManager.IconsKeeper.GetIcon(appIcon);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 70);
            progressBar.SetBounds(10, 10, 340, 20);
            buttonCancel.SetBounds(275, 38, 75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += delegate { Close(); };
            Controls.Add(progressBar);
            Controls.Add(buttonCancel);
        }

        public bool ButtonCancelVisible
        {
            get { return buttonCancel.Visible; }
            set { buttonCancel.Visible = value; }
        }

        /// <summary>
        /// Sets the progress from any thread; values outside 0..100 are clamped.
        /// </summary>
        public void SafeProgress(int progress)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new Action<int>(SafeProgress), progress);
                return;
            }
            progressBar.Value = Math.Max(0, Math.Min(100, progress));
        }
    }
}
