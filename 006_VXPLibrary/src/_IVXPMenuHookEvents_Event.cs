namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event interface of the menu hook: joins the source interface _IVXPMenuHookEvents to _IVXPMenuHookEvents_EventProvider,
    /// which advises one sink per handler on the COM object's connection point.
    /// </summary>
    [ComEventInterface(typeof(_IVXPMenuHookEvents), typeof(_IVXPMenuHookEvents_EventProvider)), ComVisible(false)]
    public interface _IVXPMenuHookEvents_Event
    {
    }
}
