namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// _IVXPQuickHTMLEvents_OnControlGetSizeEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPQuickHTMLEvents_OnControlGetSizeEventHandler([In()] int ID, [In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] [Out()] ref short W, [In()] [Out()] ref short H, [In()] [MarshalAs(UnmanagedType.BStr)] string Param);
}
