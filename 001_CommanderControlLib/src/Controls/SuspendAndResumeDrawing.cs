using System;
using System.Windows.Forms;

namespace CommanderControlLib.Controls
{
    /// <summary>
    /// Holds back layout and painting of a control (a list view stops updating) until disposed,
    /// then redraws it once.
    /// </summary>
    public sealed class SuspendAndResumeDrawing : IDisposable
    {
        private readonly Control control;

        public SuspendAndResumeDrawing(Control control)
        {
            this.control = control;
            control.SuspendLayout();
            if (control is ListView)
                ((ListView)control).BeginUpdate();
        }

        public void Dispose()
        {
            if (control is ListView)
                ((ListView)control).EndUpdate();
            control.ResumeLayout();
            control.Invalidate(true);
        }
    }
}
