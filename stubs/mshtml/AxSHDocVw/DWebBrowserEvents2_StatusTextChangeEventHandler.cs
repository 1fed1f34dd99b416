// Stand-in for AxSHDocVw.DWebBrowserEvents2_StatusTextChangeEventHandler (Internet Explorer control).
namespace AxSHDocVw
{
    public delegate void DWebBrowserEvents2_StatusTextChangeEventHandler(object sender, DWebBrowserEvents2_StatusTextChangeEvent e);
}
