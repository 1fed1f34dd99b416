namespace VXPLibrary
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// _IVXPTooltipManagerEvents_OnActivateCustomTooltipEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPTooltipManagerEvents_OnActivateCustomTooltipEventHandler([In()] int hWnd, [In()] [MarshalAs(UnmanagedType.BStr)] string ClassName, [In()] short X, [In()] short Y, [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Text);
}
