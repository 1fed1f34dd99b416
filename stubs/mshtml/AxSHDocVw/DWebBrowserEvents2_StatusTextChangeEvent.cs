// Stand-in for AxSHDocVw.DWebBrowserEvents2_StatusTextChangeEvent (Internet Explorer control): the new status text.
namespace AxSHDocVw
{
    public class DWebBrowserEvents2_StatusTextChangeEvent
    {
        public string text;

        public DWebBrowserEvents2_StatusTextChangeEvent(string text)
        {
            this.text = text;
        }
    }
}
