namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the tooltip: the default interface IVXPTooltip and its events, under the
    /// default interface's Guid. "new VXPTooltip()" creates a VXPTooltipClass.
    /// </summary>
    [ComImport, Guid("BFE53359-1E5C-4DE3-A2A2-F853256832E0"), CoClass(typeof(VXPTooltipClass))]
    public interface VXPTooltip : IVXPTooltip, _IVXPTooltipEvents_Event
    {
    }
}
