namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the window tool list: the default interface IVXPWndToolList, under the
    /// default interface's Guid. "new VXPWndToolList()" creates a VXPWndToolListClass.
    /// </summary>
    [ComImport, Guid("036427A8-1E3C-4533-B223-59E1F090C251"), CoClass(typeof(VXPWndToolListClass))]
    public interface VXPWndToolList : IVXPWndToolList
    {
    }
}
