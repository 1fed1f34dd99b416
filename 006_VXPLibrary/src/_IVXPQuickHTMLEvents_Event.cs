namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event interface of the HTML renderer: joins the source interface _IVXPQuickHTMLEvents to _IVXPQuickHTMLEvents_EventProvider,
    /// which advises one sink per handler on the COM object's connection point.
    /// </summary>
    [ComEventInterface(typeof(_IVXPQuickHTMLEvents), typeof(_IVXPQuickHTMLEvents_EventProvider)), ComVisible(false)]
    public interface _IVXPQuickHTMLEvents_Event
    {
    }
}
