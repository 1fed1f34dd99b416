namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event interface of the tooltip: joins the source interface _IVXPTooltipEvents to _IVXPTooltipEvents_EventProvider,
    /// which advises one sink per handler on the COM object's connection point.
    /// </summary>
    [ComEventInterface(typeof(_IVXPTooltipEvents), typeof(_IVXPTooltipEvents_EventProvider)), ComVisible(false)]
    public interface _IVXPTooltipEvents_Event
    {
    }
}
