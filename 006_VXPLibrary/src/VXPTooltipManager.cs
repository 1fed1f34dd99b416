namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the tooltip manager: the default interface IVXPTooltipManager and its events, under the
    /// default interface's Guid. "new VXPTooltipManager()" creates a VXPTooltipManagerClass.
    /// </summary>
    [ComImport, Guid("737C109D-97B2-4657-8C58-0EB2B1A4C6FA"), CoClass(typeof(VXPTooltipManagerClass))]
    public interface VXPTooltipManager : IVXPTooltipManager, _IVXPTooltipManagerEvents_Event
    {
    }
}
