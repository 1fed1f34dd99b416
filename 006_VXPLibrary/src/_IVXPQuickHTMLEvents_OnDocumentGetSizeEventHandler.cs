namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// _IVXPQuickHTMLEvents_OnDocumentGetSizeEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPQuickHTMLEvents_OnDocumentGetSizeEventHandler([In()] [MarshalAs(UnmanagedType.BStr)] string DocPath, [In()] [MarshalAs(UnmanagedType.BStr)] string Param, [In()] [Out()] ref short W, [In()] [Out()] ref short H);
}
