namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event interface of the tooltip manager: joins the source interface _IVXPTooltipManagerEvents to _IVXPTooltipManagerEvents_EventProvider,
    /// which advises one sink per handler on the COM object's connection point.
    /// </summary>
    [ComEventInterface(typeof(_IVXPTooltipManagerEvents), typeof(_IVXPTooltipManagerEvents_EventProvider)), ComVisible(false)]
    public interface _IVXPTooltipManagerEvents_Event
    {
    }
}
