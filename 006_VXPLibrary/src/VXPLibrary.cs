#pragma warning disable CS1591

namespace VXPLibrary {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// _IVXPTooltipEvents_OnStateChangedEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPTooltipEvents_OnStateChangedEventHandler([In()] VXPTooltipState NewState);
    
    /// <summary>
    /// _IVXPTooltipEvents Interface
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    [global::System.Runtime.InteropServices.GuidAttribute("F8D4E104-1A3A-4131-9BFE-2D83371949AE")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    public interface _IVXPTooltipEvents {
        /// <summary>
        /// OnStateChanged Method
        /// </summary>
        /// <param name="NewState">[VXPLibrary.VXPTooltipState]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnStateChanged([global::System.Runtime.InteropServices.InAttribute()] VXPTooltipState NewState);
        
        /// <summary>
        /// OnSoundPlay Method
        /// </summary>
        /// <param name="bgsound">[VXPLibrary.VXPSound]</param>
        /// <param name="StartedPlaying">[bool]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnSoundPlay([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] VXPSound bgsound, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref bool StartedPlaying);
        
        /// <summary>
        /// OnSoundAdjust Method
        /// </summary>
        /// <param name="bgsound">[VXPLibrary.VXPSound]</param>
        /// <param name="FadingPercent">[float]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnSoundAdjust([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] VXPSound bgsound, [global::System.Runtime.InteropServices.InAttribute()] float FadingPercent);
        
        /// <summary>
        /// OnSoundStop Method
        /// </summary>
        /// <param name="bgsound">[VXPLibrary.VXPSound]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnSoundStop([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] VXPSound bgsound);
        
        /// <summary>
        /// OnWndMsg Method
        /// </summary>
        /// <param name="uMsg">[int]</param>
        /// <param name="wParam">[int]</param>
        /// <param name="lParam">[int]</param>
        /// <param name="bCallDefWndProc">[bool]</param>
        /// <param name="Result">[int]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnWndMsg([global::System.Runtime.InteropServices.InAttribute()] int uMsg, [global::System.Runtime.InteropServices.InAttribute()] int wParam, [global::System.Runtime.InteropServices.InAttribute()] int lParam, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref bool bCallDefWndProc, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref int Result);
        
        /// <summary>
        /// OnMouseClick Method
        /// </summary>
        /// <param name="X">[int]</param>
        /// <param name="Y">[int]</param>
        /// <param name="uMsg">[int]</param>
        /// <param name="hWnd">[int]</param>
        /// <param name="wHitTestCode">[int]</param>
        /// <param name="bProcessed">[bool]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnMouseClick([global::System.Runtime.InteropServices.InAttribute()] int X, [global::System.Runtime.InteropServices.InAttribute()] int Y, [global::System.Runtime.InteropServices.InAttribute()] int uMsg, [global::System.Runtime.InteropServices.InAttribute()] int hWnd, [global::System.Runtime.InteropServices.InAttribute()] int wHitTestCode, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref bool bProcessed);
    }

    /// <summary>
    /// _IVXPTooltipEvents_OnSoundPlayEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPTooltipEvents_OnSoundPlayEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] VXPSound bgsound, [In()] [Out()] ref bool StartedPlaying);
    
    /// <summary>
    /// _IVXPTooltipEvents_OnSoundAdjustEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPTooltipEvents_OnSoundAdjustEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] VXPSound bgsound, [In()] float FadingPercent);
    
    /// <summary>
    /// _IVXPTooltipEvents_OnSoundStopEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPTooltipEvents_OnSoundStopEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] VXPSound bgsound);
    
    /// <summary>
    /// _IVXPTooltipEvents_OnMouseClickEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPTooltipEvents_OnMouseClickEventHandler([In()] int X, [In()] int Y, [In()] int uMsg, [In()] int hWnd, [In()] int wHitTestCode, [In()] [Out()] ref bool bProcessed);
    
    /// <summary>
    /// _IVXPTooltipEvents_OnWndMsgEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPTooltipEvents_OnWndMsgEventHandler([In()] int uMsg, [In()] int wParam, [In()] int lParam, [In()] [Out()] ref bool bCallDefWndProc, [In()] [Out()] ref int Result);
    
    /// <summary>
    /// _IVXPTooltipManagerEvents Interface
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    [global::System.Runtime.InteropServices.GuidAttribute("482CF39D-AFC2-49A8-863B-3DA67AC0BBC0")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    public interface _IVXPTooltipManagerEvents {
        /// <summary>
        /// OnActivateCustomTooltip Method
        /// </summary>
        /// <param name="hWnd">[int]</param>
        /// <param name="ClassName">[string]</param>
        /// <param name="X">[short]</param>
        /// <param name="Y">[short]</param>
        /// <param name="Text">[string]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnActivateCustomTooltip([global::System.Runtime.InteropServices.InAttribute()] int hWnd, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string ClassName, [global::System.Runtime.InteropServices.InAttribute()] short X, [global::System.Runtime.InteropServices.InAttribute()] short Y, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Text);
    }

    /// <summary>
    /// _IVXPMenuHookEvents_OnMenuInitEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPMenuHookEvents_OnMenuInitEventHandler([In()] int hMenu, [In()] short ItemPos, [In()] bool IsWindowMenu);
    
    /// <summary>
    /// _IVXPMenuHookEvents_OnMenuSelectEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPMenuHookEvents_OnMenuSelectEventHandler([In()] int hMenu, [In()] bool bOwnerDrawn, [In()] bool bSelected, [In()] bool bPopUp, [In()] int ItemID);
    
    /// <summary>
    /// _IVXPMenuHookEvents_OnMeasureItemEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPMenuHookEvents_OnMeasureItemEventHandler([In()] int ItemID, [In()] [Out()] ref short ItemWidth, [In()] [Out()] ref short ItemHeight);
    
    /// <summary>
    /// _IVXPMenuHookEvents_OnMenuDoneEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPMenuHookEvents_OnMenuDoneEventHandler([In()] int hMenu);
    
    /// <summary>
    /// _IVXPMenuHookEvents_OnDrawMenuBarExtenderEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPMenuHookEvents_OnDrawMenuBarExtenderEventHandler([In()] int hDC, [In()] short X, [In()] short Y, [In()] short W, [In()] short H);
    
    /// <summary>
    /// _IVXPMenuHookEvents_OnSettingsChangedEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPMenuHookEvents_OnSettingsChangedEventHandler();

    /// <summary>
    /// _IVXPQuickHTMLEvents Interface
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    [global::System.Runtime.InteropServices.GuidAttribute("5252C73B-51B1-4CBB-8C6F-AB0337B5549B")]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    public interface _IVXPQuickHTMLEvents {
        /// <summary>
        /// OnDocumentGetSize Method
        /// </summary>
        /// <param name="DocPath">[string]</param>
        /// <param name="Param">[string]</param>
        /// <param name="W">[short]</param>
        /// <param name="H">[short]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnDocumentGetSize([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string DocPath, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Param, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref short W, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref short H);
        
        /// <summary>
        /// OnDocumentDraw Method
        /// </summary>
        /// <param name="DocumentPath">[string]</param>
        /// <param name="Param">[string]</param>
        /// <param name="hDC">[int]</param>
        /// <param name="X">[short]</param>
        /// <param name="Y">[short]</param>
        /// <param name="W">[short]</param>
        /// <param name="H">[short]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnDocumentDraw([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string DocumentPath, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Param, [global::System.Runtime.InteropServices.InAttribute()] int hDC, [global::System.Runtime.InteropServices.InAttribute()] short X, [global::System.Runtime.InteropServices.InAttribute()] short Y, [global::System.Runtime.InteropServices.InAttribute()] short W, [global::System.Runtime.InteropServices.InAttribute()] short H);
        
        /// <summary>
        /// OnSetDefaults Method
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnSetDefaults();
        
        /// <summary>
        /// OnSourceChanged Method
        /// </summary>
        /// <param name="IsEmpty">[bool]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnSourceChanged([global::System.Runtime.InteropServices.InAttribute()] bool IsEmpty);
        
        /// <summary>
        /// OnRecalculate Method
        /// </summary>
        /// <param name="Begin">[bool]</param>
        /// <param name="SourceChanged">[bool]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(5)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnRecalculate([global::System.Runtime.InteropServices.InAttribute()] bool Begin, [global::System.Runtime.InteropServices.InAttribute()] bool SourceChanged);
        
        /// <summary>
        /// OnGetText Method
        /// </summary>
        /// <param name="FilePath">[string]</param>
        /// <param name="Res">[string]</param>
        /// <param name="Size">[int]</param>
        /// <param name="ID">[int]</param>
        /// <param name="Result">[string]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnGetText([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Res, [global::System.Runtime.InteropServices.InAttribute()] int Size, [global::System.Runtime.InteropServices.InAttribute()] int ID, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string Result);
        
        /// <summary>
        /// OnControlGetSize Method
        /// </summary>
        /// <param name="ID">[int]</param>
        /// <param name="Name">[string]</param>
        /// <param name="W">[short]</param>
        /// <param name="H">[short]</param>
        /// <param name="Param">[string]</param>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnControlGetSize([global::System.Runtime.InteropServices.InAttribute()] int ID, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Name, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref short W, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.OutAttribute()] ref short H, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Param);
    }

    /// <summary>
    /// _IVXPQuickHTMLEvents_OnRecalculateEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPQuickHTMLEvents_OnRecalculateEventHandler([In()] bool Begin, [In()] bool SourceChanged);
    
    /// <summary>
    /// _IVXPQuickHTMLEvents_OnSetDefaultsEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPQuickHTMLEvents_OnSetDefaultsEventHandler();
    
    /// <summary>
    /// _IVXPQuickHTMLEvents_OnSourceChangedEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IVXPQuickHTMLEvents_OnSourceChangedEventHandler([In()] bool IsEmpty);
}
#pragma warning restore CS1591
