using System;
using dorlafen.Controls.Common;

namespace dorlafen.Controls.Utils
{
    /// <summary>
    /// Wraps an event handler so that an exception it throws goes to ControlManager.ErrorObserver
    /// instead of out of the event; converts to EventHandler where it is attached.
    /// </summary>
    public class SafeEventHandler
    {
        private readonly EventHandler handler;

        public SafeEventHandler(EventHandler handler)
        {
            this.handler = handler;
        }

        private void Invoke(object sender, EventArgs e)
        {
            try
            {
                handler(sender, e);
            }
            catch (Exception err)
            {
                ControlManager.ErrorObserver.OnError(err);
            }
        }

        public static implicit operator EventHandler(SafeEventHandler safe)
        {
            return safe.Invoke;
        }
    }
}
