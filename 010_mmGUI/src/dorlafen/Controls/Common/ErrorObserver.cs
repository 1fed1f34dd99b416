using System;
using System.Windows.Forms;
using log4net;

namespace dorlafen.Controls.Common
{
    /// <summary>
    /// Logs an error that a control caught and shows its message to the user.
    /// </summary>
    public class ErrorObserver
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ErrorObserver));

        public void OnError(Exception err)
        {
            log.Error(err.Message, err);
            MessageBox.Show(err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
