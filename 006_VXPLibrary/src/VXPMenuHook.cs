namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the menu hook: the default interface IVXPMenuHook and its events, under the
    /// default interface's Guid. "new VXPMenuHook()" creates a VXPMenuHookClass.
    /// </summary>
    [ComImport, Guid("46013BBD-802D-4FAF-B187-13763454C609"), CoClass(typeof(VXPMenuHookClass))]
    public interface VXPMenuHook : IVXPMenuHook, _IVXPMenuHookEvents_Event
    {
    }
}
