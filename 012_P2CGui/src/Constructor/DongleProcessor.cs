using System.Drawing;
using System.Windows.Forms;

namespace P2CGui.Constructor
{
    /// <summary>
    /// Takes the engine's dongle callbacks, which come on the engine's threads, to the main form's
    /// thread: a missing dongle shows a warning with the seconds left, a found one closes the warning,
    /// and a forced close closes the main form without asking.
    /// </summary>
    public class DongleProcessor
    {
        private readonly Form parentForm;
        private readonly bool appClosed;
        private Form warningForm;

        public DongleProcessor(Form parentForm, ref bool appClosed)
        {
            this.parentForm = parentForm;
            this.appClosed = appClosed;
        }

        /// <summary>
        /// Set once the engine has forced the close; the closing handler then does not ask the user.
        /// </summary>
        public bool ForceDongleClose { get; private set; }

        public void DongleFail(int seconds)
        {
            OnFormThread(() =>
            {
                CloseWarning();
                var label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter,
                    Text = string.Format(DefaultResourceManager.Default.GetMessage("DongleFail"), seconds) };
                warningForm = new Form { Text = DefaultResourceManager.Default.GetHeader("Warning"), TopMost = true,
                    FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent,
                    ClientSize = new Size(420, 90), ShowInTaskbar = false, MinimizeBox = false, MaximizeBox = false };
                warningForm.Controls.Add(label);
                warningForm.Show(parentForm);
            });
        }

        public void DongleFound()
        {
            OnFormThread(CloseWarning);
        }

        public void DongleForceClose()
        {
            OnFormThread(() =>
            {
                ForceDongleClose = true;
                CloseWarning();
                parentForm.Close();
            });
        }

        private void CloseWarning()
        {
            if (warningForm != null)
            {
                warningForm.Close();
                warningForm = null;
            }
        }

        private void OnFormThread(MethodInvoker action)
        {
            if (appClosed || parentForm.IsDisposed)
                return;
            if (parentForm.InvokeRequired)
                parentForm.BeginInvoke(action);
            else
                action();
        }
    }
}
