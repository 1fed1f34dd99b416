using System.Windows.Forms;

namespace StickTools
{
    /// <summary>
    /// The application's message filters, for the drive detector that watches the message loop.
    /// </summary>
    public static class NativeMethods
    {
        public interface IMessageFilter : System.Windows.Forms.IMessageFilter
        {
        }

        public static void AddMessageFilter(IMessageFilter filter)
        {
            Application.AddMessageFilter(filter);
        }
    }
}
