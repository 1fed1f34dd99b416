/*
 * Declares managed views of COM types so .NET code can call a native library's menu hooking, HTML
 * rendering, tooltip, tool-list, font and margin objects. The interfaces describe objects that are
 * handed back by other calls. The classes can be created directly with new, which asks COM for the
 * object registered under the class GUID. No member has a managed body. Each call, property access
 * and constructor goes through the runtime's COM wrapper, so all state lives in the native objects
 * and none is kept on the managed side. Enums carry the numeric codes that some of those calls
 * expect.
 */
namespace VXPLibrary {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// TypeLibType 4160 is FDual plus FDispatchable, so the object can be called through its vtable
    /// or late-bound through IDispatch using the DispIds below. The Guid is the interface ID the
    /// runtime sends to QueryInterface when a wrapper is cast to this type, so changing it makes
    /// that cast fail. For a vtable-bound interface, slots follow declaration order, so reordering
    /// members here sends calls to the wrong native method. The other interfaces in this namespace
    /// use the same attributes.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("46013BBD-802D-4FAF-B187-13763454C609")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IVXPMenuHook {
        
        /// <summary>
        /// InternalCall means the member has no managed body and the runtime forwards the call to
        /// the COM object. The DispId is the number a late-bound caller, such as one using dynamic,
        /// uses to invoke it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        bool HookWnd([System.Runtime.InteropServices.In()] int hWnd);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int UnHookWnd();
        
        /// <summary>
        /// Optional values are copied into each caller when the caller is compiled. Override(5)
        /// therefore sends uItem 5, bByPos false, ItemID 0 and -1 for each of Sub1 to Sub9. Editing
        /// a default here changes nothing for callers until they are recompiled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        bool Override([System.Runtime.InteropServices.In()] int uItem, [System.Runtime.InteropServices.In()] bool bByPos = false, [System.Runtime.InteropServices.In()] int ItemID = 0, [System.Runtime.InteropServices.In()] int Sub1 = -1, [System.Runtime.InteropServices.In()] int Sub2 = -1, [System.Runtime.InteropServices.In()] int Sub3 = -1, [System.Runtime.InteropServices.In()] int Sub4 = -1, [System.Runtime.InteropServices.In()] int Sub5 = -1, [System.Runtime.InteropServices.In()] int Sub6 = -1, [System.Runtime.InteropServices.In()] int Sub7 = -1, [System.Runtime.InteropServices.In()] int Sub8 = -1, [System.Runtime.InteropServices.In()] int Sub9 = -1);
        
        /// <summary>
        /// Takes the same list as Override with an extra leading hMenu. Named arguments let a
        /// caller set one slot alone: Sub2: 3 still sends Sub1 as -1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        bool OverrideMenu([System.Runtime.InteropServices.In()] int hMenu, [System.Runtime.InteropServices.In()] int uItem, [System.Runtime.InteropServices.In()] bool bByPos = false, [System.Runtime.InteropServices.In()] int ItemID = 0, [System.Runtime.InteropServices.In()] int Sub1 = -1, [System.Runtime.InteropServices.In()] int Sub2 = -1, [System.Runtime.InteropServices.In()] int Sub3 = -1, [System.Runtime.InteropServices.In()] int Sub4 = -1, [System.Runtime.InteropServices.In()] int Sub5 = -1, [System.Runtime.InteropServices.In()] int Sub6 = -1, [System.Runtime.InteropServices.In()] int Sub7 = -1, [System.Runtime.InteropServices.In()] int Sub8 = -1, [System.Runtime.InteropServices.In()] int Sub9 = -1);
        
        /// <summary>
        /// Has only three Sub slots, so passing Sub4 by name does not compile against this
        /// signature.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        bool OverrideSys([System.Runtime.InteropServices.In()] int uItem, [System.Runtime.InteropServices.In()] bool bByPos = false, [System.Runtime.InteropServices.In()] int ItemID = 0, [System.Runtime.InteropServices.In()] int Sub1 = -1, [System.Runtime.InteropServices.In()] int Sub2 = -1, [System.Runtime.InteropServices.In()] int Sub3 = -1);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        bool DrawItemBackground([System.Runtime.InteropServices.In()] bool bXPSelection = false);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void ResetPalette();
        
        /// <summary>
        /// The margins are shorts, so each must lie between -32768 and 32767. Margins can be passed
        /// by name and bXPSelection left at false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        bool DrawItemBackgroundEx([System.Runtime.InteropServices.In()] short LeftMargin = 0, [System.Runtime.InteropServices.In()] short RightMargin = 0, [System.Runtime.InteropServices.In()] bool bXPSelection = false);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        bool DrawMenuBar();
    }
    
    /// <summary>
    /// Rendering object with its own interface ID. It is the same type the tooltip exposes through
    /// its html property.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("4FDCE48F-F3C7-4E2F-B79C-A468340C7DED")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IVXPQuickHTML {
        
        /// <summary>
        /// The managed string is copied into a BSTR for the duration of the call. A null string
        /// reaches the native side as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void SetSourceText([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        bool RecalculateLayout();
        
        /// <summary>
        /// The device context is passed as a 32-bit int and the position as shorts. Coordinates
        /// outside the short range do not compile without an explicit cast, and an unchecked cast
        /// would wrap them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        bool Draw([System.Runtime.InteropServices.In()] int hDC, [System.Runtime.InteropServices.In()] short X, [System.Runtime.InteropServices.In()] short Y);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        bool SetDefaultRes([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        short AddFilePath([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);
        
        /// <summary>
        /// Takes the same origin as Draw plus a width and height, all limited to the short range.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        bool DrawStretched([System.Runtime.InteropServices.In()] int hDC, [System.Runtime.InteropServices.In()] short X, [System.Runtime.InteropServices.In()] short Y, [System.Runtime.InteropServices.In()] short W, [System.Runtime.InteropServices.In()] short H);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void AboutBox();
        
        /// <summary>
        /// Unlike most flags in this interface, DrawBackColor defaults to true, so leaving it out
        /// still paints the back color.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        bool DrawBackground([System.Runtime.InteropServices.In()] int hDC, [System.Runtime.InteropServices.In()] short X, [System.Runtime.InteropServices.In()] short Y, [System.Runtime.InteropServices.In()] short W, [System.Runtime.InteropServices.In()] short H, [System.Runtime.InteropServices.In()] bool DrawBackColor = true);
        
        /// <summary>
        /// The returned BSTR is copied into a managed string and the native copy is freed by the
        /// marshaler. Calling it with no arguments sends sfNone, true and true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSpeechText([System.Runtime.InteropServices.In()] VXPSpeechFormat format = VXPSpeechFormat.sfNone, [System.Runtime.InteropServices.In()] bool bIncludeComments = true, [System.Runtime.InteropServices.In()] bool bIncludeText = true);
        
        /// <summary>
        /// dssFlags is a plain int, so VXPDrawState values must be cast, as in
        /// (int)VXPDrawState.dssDisabled, which sends 32. Color is an OLE_COLOR. Its default of 0u
        /// has every red, green and blue byte at zero, which is black.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        bool DrawState([System.Runtime.InteropServices.In()] int hDC, [System.Runtime.InteropServices.In()] short X, [System.Runtime.InteropServices.In()] short Y, [System.Runtime.InteropServices.In()] int dssFlags, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("stdole.OLE_COLOR")] System.UInt32 Color = 0u);
        
        /// <summary>
        /// OLE_COLOR packs a color as 0x00BBGGRR. Pure red is therefore 0x000000FF and pure blue
        /// 0x00FF0000, which is what ColorTranslator.ToOle produces. When the high byte is 0x80,
        /// the low bytes name a system color instead. The rectangle is given by two corners in the
        /// short range.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        bool GradientFillRect([System.Runtime.InteropServices.In()] int hDC, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("stdole.OLE_COLOR")] System.UInt32 StartColor, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.ComAliasName("stdole.OLE_COLOR")] System.UInt32 EndColor, [System.Runtime.InteropServices.In()] short x1, [System.Runtime.InteropServices.In()] short y1, [System.Runtime.InteropServices.In()] short x2, [System.Runtime.InteropServices.In()] short y2, [System.Runtime.InteropServices.In()] bool bHorizontal = true);
        
        /// <summary>
        /// UnmanagedType.Struct on an object return means the native side hands back a VARIANT. The
        /// runtime converts it to a boxed value whose type depends on what was stored. Callers
        /// should test the runtime type before casting rather than assume it from attrType.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetBodyAttr([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string attrName, [System.Runtime.InteropServices.In()] VXPTagAttribute attrType = VXPTagAttribute.taText);
        
        /// <summary>
        /// Each [In, Out] ref short sends the variable's current value and copies back whatever the
        /// native side writes. C# requires each variable to be assigned before the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        bool GetControlPos([System.Runtime.InteropServices.In()] int ID, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short X, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short Y, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short W, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short H);
        
        /// <summary>
        /// Looks a control up by ID, whereas GetControlAttrIdx looks one up by Index. The result is
        /// a VARIANT-backed object, as with GetBodyAttr.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetControlAttr([System.Runtime.InteropServices.In()] int ID, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string attrName, [System.Runtime.InteropServices.In()] VXPTagAttribute attrType = VXPTagAttribute.taText);
        
        /// <summary>
        /// nMaxWidth defaults to 0 here. TextToHTMLEx has no default for it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string TextToHTML([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strSource, [System.Runtime.InteropServices.In()] int nMaxWidth = 0);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        System.Int32 GetLicenses();
        
        /// <summary>
        /// Because the interface is ComImport, C# lets callers leave out the ref keyword and, with
        /// Optional, leave out the arguments entirely. The compiler then passes temporaries set to
        /// the default of 0 and discards what comes back. MinID and MaxID are both 32-bit ints
        /// despite the different spelling.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        System.Int32 GetControlsInfo([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(0)] ref System.Int32 MinID, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.DefaultParameterValue(0)] ref int MaxID);
        
        /// <summary>
        /// Takes a position Index rather than the control ID used by GetControlAttr. Its attrType
        /// default and VARIANT return behave the same way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetControlAttrIdx([System.Runtime.InteropServices.In()] int Index, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string attrName, [System.Runtime.InteropServices.In()] VXPTagAttribute attrType = VXPTagAttribute.taText);
        
        /// <summary>
        /// On COM interfaces a bool travels as a VARIANT_BOOL by default, so bTruncated is
        /// converted in both directions. nRows and bTruncated must be assigned before the call, and
        /// both hold the native values afterwards. nMaxWidth must always be given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string TextToHTMLEx([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string strSource, [System.Runtime.InteropServices.In()] int nMaxWidth, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int nRows, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref bool bTruncated, [System.Runtime.InteropServices.In()] VXPTextToHTML tthOptions = VXPTextToHTML.tthDefault);
    }
    
    /// <summary>
    /// Exposes only SetDefaults, at DispId 2.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("3065620A-F954-491E-B64C-0F75F186691D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IVXPSettings {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void SetDefaults();
    }
    
    /// <summary>
    /// Has the same shape as IVXPSettings but a different interface ID. Casting one to the other
    /// succeeds only if the native object answers QueryInterface for both; otherwise the cast
    /// throws InvalidCastException.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("17E963F7-B9C7-400F-8945-A0C4664DCF89")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IVXPSound {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void SetDefaults();
    }
    
    /// <summary>
    /// Tooltip window object. Its property accessors are bound one by one, each as its own
    /// InternalCall.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("BFE53359-1E5C-4DE3-A2A2-F853256832E0")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IVXPTooltip {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        bool Show();
        
        /// <summary>
        /// Positions are shorts, so screen coordinates beyond 32767 cannot be passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        bool ShowAt([System.Runtime.InteropServices.In()] short X, [System.Runtime.InteropServices.In()] short Y);
        
        /// <summary>
        /// Leaving the argument out sends false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        bool Hide([System.Runtime.InteropServices.In()] bool NoFadingEffect = false);
        
        /// <summary>
        /// Look and fade times of the tooltip, whether it hides by itself, and the HTML renderer
        /// that holds its text. DispIds 5 to 9 fill the gap between Hide and DefWndProc.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        VXPTooltipTheme Theme { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        /// Setting the property calls the native put accessor at once, and reading it calls the get
        /// accessor each time. No value is cached on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        short FadeShow { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        short FadeHide { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        bool Autohide { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
        
        /// <summary>
        /// Read-only. The returned interface pointer is wrapped in a runtime callable wrapper, and
        /// the runtime reuses one wrapper per COM object identity. Releasing it with
        /// Marshal.ReleaseComObject therefore affects every managed holder of that wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        VXPQuickHTML html { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
        
        /// <summary>
        /// The message and both parameters are 32-bit ints.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        int DefWndProc([System.Runtime.InteropServices.In()] int uMsg, [System.Runtime.InteropServices.In()] int wParam, [System.Runtime.InteropServices.In()] int lParam);
        
        /// <summary>
        /// Takes a single message number. UnSubscribe takes the same kind of value to undo it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        bool Subscribe([System.Runtime.InteropServices.In()] int uMsg);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        bool UnSubscribe([System.Runtime.InteropServices.In()] int uMsg);
        
        /// <summary>
        /// Create and Destroy take no arguments and each reports its result as a bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        bool Create();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        bool Destroy();
    }
    
    /// <summary>
    /// Manager interface whose members all take a window handle as an int, a class-name string, or
    /// nothing.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("737C109D-97B2-4657-8C58-0EB2B1A4C6FA")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IVXPTooltipManager {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        bool UpdateContextMenuOwner([System.Runtime.InteropServices.In()] int hWnd);
        
        /// <summary>
        /// The class name is sent as a BSTR. Nothing comes back to say whether it was accepted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void AddMenuClass([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ClassName);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void AddToolbarClass([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ClassName);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void MarkDirty();
        
        /// <summary>
        /// Takes a window handle rather than the class-name string used by AddToolbarClass, and
        /// returns a bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        bool AddToolbarWndClass([System.Runtime.InteropServices.In()] int hWnd);
    }
    
    /// <summary>
    /// Has the same seven members and DispIds 1 to 7 as VXPCmdToolListClass, but keys each entry by
    /// window handle instead of command ID.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("036427A8-1E3C-4533-B223-59E1F090C251")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IVXPWndToolList {
        
        /// <summary>
        /// Returns nothing, while Modify, Remove, HasTool, IsActive and SetActive each return a
        /// bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Add([System.Runtime.InteropServices.In()] int hWnd, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ToolTip);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        bool Modify([System.Runtime.InteropServices.In()] int hWnd, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ToolTip);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        bool Remove([System.Runtime.InteropServices.In()] int hWnd);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void Clear();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        bool HasTool([System.Runtime.InteropServices.In()] int hWnd);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        bool IsActive([System.Runtime.InteropServices.In()] int hWnd);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        bool SetActive([System.Runtime.InteropServices.In()] int hWnd, [System.Runtime.InteropServices.In()] bool Active);
    }
    
    /// <summary>
    /// The values equal the Win32 GDI character-set codes used in a font's charset field, such as 0
    /// for ANSI, 128 for Shift-JIS and 255 for OEM. They are declared out of numeric order and are
    /// not bit flags, so combining them with | gives no meaningful code.
    /// </summary>
    public enum VXPCharSet {
        
        csANSI = 0,
        
        csBALTIC = 186,
        
        csCHINESEBIG5 = 136,
        
        csDEFAULT = 1,
        
        csEASTEUROPE = 238,
        
        csGB2312 = 134,
        
        csGREEK = 161,
        
        csHANGUL = 129,
        
        csMAC = 77,
        
        csOEM = 255,
        
        csRUSSIAN = 204,
        
        csSHIFTJIS = 128,
        
        csSYMBOL = 2,
        
        csTURKISH = 162,
        
        csHEBREW = 177,
        
        csARABIC = 178,
        
        csTHAI = 222,
        
        csVIETNAMESE = 163,
        
        csJOHAB = 130,
    }
    
    /// <summary>
    /// TypeLibType 2 is FCanCreate, and the Guid is the class ID. new VXPCmdToolListClass() asks
    /// COM to create the object registered under it and throws COMException if no server is
    /// registered. ClassInterfaceType.None means no class interface is generated, so calls go
    /// through the interfaces the class lists.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("4BD83600-869B-4443-A407-5A5AED969E37")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(((short)(0)))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class VXPCmdToolListClass : IVXPCmdToolList, VXPCmdToolList {
        
        /// <summary>
        /// virtual extern with InternalCall has no managed body. The runtime forwards the call to
        /// the matching member of the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void Add([System.Runtime.InteropServices.In()] int CommandID, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ToolTip);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern bool Modify([System.Runtime.InteropServices.In()] int CommandID, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ToolTip);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern bool Remove([System.Runtime.InteropServices.In()] int CommandID);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern void Clear();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern bool HasTool([System.Runtime.InteropServices.In()] int CommandID);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern bool IsActive([System.Runtime.InteropServices.In()] int CommandID);
        
        /// <summary>
        /// Takes the same CommandID key as the other members of this class, plus the new active
        /// state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern bool SetActive([System.Runtime.InteropServices.In()] int CommandID, [System.Runtime.InteropServices.In()] bool Active);
    }
    
    /// <summary>
    /// The values match the Win32 DrawState flags and each non-zero one is a distinct bit. At the
    /// int level they can be combined, for example dssUnion | dssMono gives 16 + 128 = 144. ORing
    /// in dssNormal changes nothing because it is 0.
    /// </summary>
    public enum VXPDrawState {
        
        dssNormal = 0,
        
        dssUnion = 16,
        
        dssDisabled = 32,
        
        dssMono = 128,
    }
    
    /// <summary>
    /// Creatable font class with its own class ID. Creating it with new needs the same COM
    /// registration as the other classes here.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("42EC6F33-DCC9-4D89-8564-862C03A7DD71")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(((short)(0)))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class VXPFontClass : IVXPFont, VXPFont {
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern void SetDefaults();
        
        /// <summary>
        /// VXPSysFont selects which system font is copied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        public virtual extern bool SetFromSystemFont([System.Runtime.InteropServices.In()] VXPSysFont FontIndex);
        
        /// <summary>
        /// Takes a font handle as a 32-bit int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern bool SetFromHandle([System.Runtime.InteropServices.In()] int hFont);
    }
    
    /// <summary>
    /// The values match the Win32 font weights from 100 to 900. Several names share a value, so
    /// fwExtraLight == fwUltraLight is true. Calling ToString on a weight of 200 may return either
    /// name. Parsing either name yields 200.
    /// </summary>
    public enum VXPFontWeight {
        
        fwDontCare = 0,
        
        fwThin = 100,
        
        fwExtraLight = 200,
        
        fwUltraLight = 200,
        
        fwLight = 300,
        
        fwNormal = 400,
        
        fwRegular = 400,
        
        fwMedium = 500,
        
        fwSemiBold = 600,
        
        fwDemiBold = 600,
        
        fwBold = 700,
        
        fwExtraBold = 800,
        
        fwUltraBold = 800,
        
        fwHeavy = 900,
        
        fwBlack = 900,
    }
    
    /// <summary>
    /// Creatable margins class. Its four adjusting parameters are shorts.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("3D444399-1FB4-47E1-870A-B68838308C92")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(((short)(0)))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class VXPMarginsClass : IVXPMargins, VXPMargins {
        
        /// <summary>
        /// Takes one minimum per side, in left, top, right, bottom order. AdjustMarginsByMax takes
        /// its maximums in the same order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void AdjustMarginsByMin([System.Runtime.InteropServices.In()] short MinLeft, [System.Runtime.InteropServices.In()] short MinTop, [System.Runtime.InteropServices.In()] short MinRight, [System.Runtime.InteropServices.In()] short MinBottom);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void AdjustMarginsByMax([System.Runtime.InteropServices.In()] short MaxLeft, [System.Runtime.InteropServices.In()] short MaxTop, [System.Runtime.InteropServices.In()] short MaxRight, [System.Runtime.InteropServices.In()] short MaxBottom);
        
        /// <summary>
        /// Each COM type has its own DispId space, so SetDefaults is 7 here but 4 on VXPFontClass
        /// and 2 on IVXPSettings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern void SetDefaults();
    }
}
