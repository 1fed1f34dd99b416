namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// _IVXPQuickHTMLEvents_OnGetTextEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPQuickHTMLEvents_OnGetTextEventHandler([In()] [MarshalAs(UnmanagedType.BStr)] string FilePath, [In()] [MarshalAs(UnmanagedType.BStr)] string Res, [In()] int Size, [In()] int ID, [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Result);
}
