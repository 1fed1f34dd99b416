namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// _IVXPQuickHTMLEvents_OnDocumentDrawEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPQuickHTMLEvents_OnDocumentDrawEventHandler([In()] [MarshalAs(UnmanagedType.BStr)] string DocumentPath, [In()] [MarshalAs(UnmanagedType.BStr)] string Param, [In()] int hDC, [In()] short X, [In()] short Y, [In()] short W, [In()] short H);
}
