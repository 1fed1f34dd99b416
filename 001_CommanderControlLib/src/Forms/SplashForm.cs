using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Start-up picture shown while the given initialisation runs on a worker thread; it closes
    /// itself when the work ends. An exception of the work is thrown again by ShowDialog, as if the
    /// work had run without the splash.
    /// </summary>
    public class SplashForm : TransparentSplashForm
    {
        private readonly ThreadStart init;
        private readonly Image background;
        private ExceptionDispatchInfo error;

        public SplashForm(ThreadStart init)
        {
            this.init = init;
            background = new Bitmap(Common.GetApplicationBigImage(), new Size(480, 300));
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = background.Size;
            Text = Common.GetApplicationTitleByRegistrationStatus();
        }

        public new DialogResult ShowDialog(IWin32Window owner)
        {
            DialogResult result = base.ShowDialog(owner);
            if (error != null)
                error.Throw();
            return result;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            string version = "v. " + (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            try
            {
                UpdateFormDisplay(background, version, new Point(20, 250), Text, new Point(20, 270));
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No layered windows here: the picture is shown as the plain background.
                BackgroundImage = background;
            }
            Thread worker = new Thread(Run);
            worker.IsBackground = true;
            worker.Start();
        }

        private void Run()
        {
            try
            {
                init();
            }
            catch (Exception ex)
            {
                error = ExceptionDispatchInfo.Capture(ex);
            }
            finally
            {
                BeginInvoke(new MethodInvoker(Close));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                background.Dispose();
            base.Dispose(disposing);
        }
    }
}
