namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the HTML renderer: the default interface IVXPQuickHTML and its events, under the
    /// default interface's Guid. "new VXPQuickHTML()" creates a VXPQuickHTMLClass.
    /// </summary>
    [ComImport, Guid("4FDCE48F-F3C7-4E2F-B79C-A468340C7DED"), CoClass(typeof(VXPQuickHTMLClass))]
    public interface VXPQuickHTML : IVXPQuickHTML, _IVXPQuickHTMLEvents_Event
    {
    }
}
