/*
 * Declares the managed side of a COM type library: one dispatch-only event interface, seven
 * creatable ComImport classes, two event delegates and the enumerations their members take.
 * Writing new VXPMenuHookClass(), or constructing any other class here, makes the runtime create
 * the COM object registered under that class's Guid. Every method and property then forwards into
 * that object through interop, because each is extern with a body the runtime supplies. No managed
 * fields or logic live here, so results, failures and side effects all come from the COM server.
 * Handles travel as 32-bit int, and coordinates and sizes as 16-bit short, throughout.
 */
namespace VXPLibrary
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Delegate class for event _IVXPMenuHookEvents_OnDrawItemEventHandler
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IVXPMenuHookEvents_OnDrawItemEventHandler([System.Runtime.InteropServices.InAttribute()] int hMenu, [System.Runtime.InteropServices.InAttribute()] int hDC, [System.Runtime.InteropServices.InAttribute()] int ItemID, [System.Runtime.InteropServices.InAttribute()] VXPMenuItemFlags Flags, [System.Runtime.InteropServices.InAttribute()] short X, [System.Runtime.InteropServices.InAttribute()] short Y, [System.Runtime.InteropServices.InAttribute()] short W, [System.Runtime.InteropServices.InAttribute()] short H);
    
    /// <summary>
    /// Delegate class for event _IVXPMenuHookEvents_OnContextMenuEventHandler
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IVXPMenuHookEvents_OnContextMenuEventHandler([System.Runtime.InteropServices.InAttribute()] int hWnd, [System.Runtime.InteropServices.InAttribute()] short X, [System.Runtime.InteropServices.InAttribute()] short Y);
    
    /// <summary>
    /// Outgoing interface through which the menu hook object reports events. InterfaceIsIDispatch
    /// means the COM side calls a sink's members only through IDispatch::Invoke, and it picks each
    /// member by its DispId, not by name or vtable slot. The DispIds 1 to 8 below must therefore
    /// stay as they are; renumbering one would make the object's call land on a different method or
    /// on none. Every parameter carries InAttribute, so values flow only into the sink. The one
    /// exception is the pair of ref sizes in OnMeasureItem, which also carry OutAttribute.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("8790FC56-7658-4958-8DE3-FFEA9CE7C091")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IVXPMenuHookEvents
    {
        
        /// <summary>
        /// A bool crossing IDispatch travels as VARIANT_BOOL, where true is -1 and false is 0, and
        /// the marshaler turns it back into a managed bool before the sink sees IsWindowMenu.
        /// ItemPos is a short, so it covers -32768..32767.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnMenuInit([System.Runtime.InteropServices.InAttribute()] int hMenu, [System.Runtime.InteropServices.InAttribute()] short ItemPos, [System.Runtime.InteropServices.InAttribute()] bool IsWindowMenu);
        
        /// <summary>
        /// hMenu arrives as a 32-bit int. A sink comparing it with a handle held as IntPtr must
        /// convert first, for example with ToInt32, which throws OverflowException in a 64-bit
        /// process for a value outside the int range.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnMenuDone([System.Runtime.InteropServices.InAttribute()] int hMenu);
        
        /// <summary>
        /// Both sizes are In/Out by ref. The COM caller passes its current width and height in, the
        /// sink may overwrite them, and the caller reads them back after the call returns; a sink
        /// that assigns nothing hands back the values it received. Being short, a size tops out at
        /// 32767, and an unchecked (short)40000 wraps to -25536, since 40000 - 65536 = -25536.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnMeasureItem(
                    [System.Runtime.InteropServices.InAttribute()] int ItemID, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short ItemWidth, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short ItemHeight);
        
        /// <summary>
        /// Flags holds VXPMenuItemFlags bits, so each one is tested with a mask, for example (Flags
        /// &amp; VXPMenuItemFlags.mfDisabled) != 0. A value of 12 carries both mfDisabled (4) and
        /// mfHiLite (8). The parameter list matches _IVXPMenuHookEvents_OnDrawItemEventHandler one
        /// for one, in the same order and with the same types.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnDrawItem(
                            [System.Runtime.InteropServices.InAttribute()] int hMenu, 
                            [System.Runtime.InteropServices.InAttribute()] int hDC, 
                            [System.Runtime.InteropServices.InAttribute()] int ItemID, 
                            [System.Runtime.InteropServices.InAttribute()] VXPMenuItemFlags Flags, 
                            [System.Runtime.InteropServices.InAttribute()] short X, 
                            [System.Runtime.InteropServices.InAttribute()] short Y, 
                            [System.Runtime.InteropServices.InAttribute()] short W, 
                            [System.Runtime.InteropServices.InAttribute()] short H);
        
        /// <summary>
        /// The selection arrives as three separate bools plus the item id. Each bool is its own
        /// VARIANT_BOOL argument, so they are not packed into one flags value the way OnDrawItem's
        /// Flags is.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnMenuSelect(
                            [System.Runtime.InteropServices.InAttribute()] int hMenu, 
                            [System.Runtime.InteropServices.InAttribute()] bool bOwnerDrawn, 
                            [System.Runtime.InteropServices.InAttribute()] bool bSelected, 
                            [System.Runtime.InteropServices.InAttribute()] bool bPopUp, 
                            [System.Runtime.InteropServices.InAttribute()] int ItemID);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so the notification carries no data, and the
        /// sink cannot report a result back through it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnSettingsChanged();
        
        /// <summary>
        /// Has the same parameter list as _IVXPMenuHookEvents_OnContextMenuEventHandler: a window
        /// handle as int and two short coordinates, each limited to -32768..32767.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnContextMenu(
                            [System.Runtime.InteropServices.InAttribute()] int hWnd, 
                            [System.Runtime.InteropServices.InAttribute()] short X, 
                            [System.Runtime.InteropServices.InAttribute()] short Y);
        
        /// <summary>
        /// Receives a device-context handle and four short values. Like every handle in this file,
        /// hDC is a 32-bit int rather than an IntPtr.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void OnDrawMenuBarExtender(
                            [System.Runtime.InteropServices.InAttribute()] int hDC, 
                            [System.Runtime.InteropServices.InAttribute()] short X, 
                            [System.Runtime.InteropServices.InAttribute()] short Y, 
                            [System.Runtime.InteropServices.InAttribute()] short W, 
                            [System.Runtime.InteropServices.InAttribute()] short H);
    }

    /// <summary>
    /// FCanCreate marks this coclass as creatable, and ComImport makes its constructor ask COM for
    /// the object with this Guid and hold it behind the wrapper. ClassInterfaceType.None means no
    /// class interface is generated, so callers reach the object through the interfaces listed
    /// after the colon. ComSourceInterfacesAttribute names _IVXPMenuHookEvents as the event source.
    /// Its string lists fully qualified interface names separated by nulls, and the closing \0\0
    /// ends the list, so the namespace and name must match the interface declared above exactly.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("51430749-0A53-4DDC-B666-8E25A07FB2DF")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("VXPLibrary._IVXPMenuHookEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class VXPMenuHookClass : VXPLibrary.IVXPMenuHook, VXPMenuHook, _IVXPMenuHookEvents_Event
    {
        
        /// <summary>
        /// HookWnd takes the target window handle as a 32-bit int and returns bool, marshaled as
        /// VARIANT_BOOL. Because the body is runtime-supplied, that result comes straight from the
        /// COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool HookWnd([System.Runtime.InteropServices.InAttribute()] int hWnd);
        
        /// <summary>
        /// Unlike HookWnd, UnHookWnd takes no handle and returns an int rather than a bool; the COM
        /// object decides what that int holds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern int UnHookWnd();
        
        /// <summary>
        /// OptionalAttribute together with DefaultParameterValueAttribute makes the C# compiler
        /// treat every parameter after uItem as optional and fill in the stated default when a
        /// caller leaves it out. So Override(5) compiles as Override(5, false, 0, -1, -1, -1, -1,
        /// -1, -1, -1, -1, -1): bByPos false, ItemID 0 and all nine Sub values -1. A named argument
        /// such as Override(5, Sub2: 7) keeps Sub1 and Sub3 to Sub9 at -1.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool Override(
                    [System.Runtime.InteropServices.InAttribute()] int uItem, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool bByPos, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int ItemID, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub1, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub2, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub3, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub4, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub5, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub6, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub7, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub8, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub9);
        
        /// <summary>
        /// Uses the same defaults as Override, moved one place right by the extra leading hMenu.
        /// Both hMenu and uItem are required, and bByPos, ItemID and Sub1 to Sub9 follow with
        /// false, 0 and -1. OverrideMenu(h, 3) therefore still sends all thirteen arguments, eleven
        /// of them defaults.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool OverrideMenu(
                    [System.Runtime.InteropServices.InAttribute()] int hMenu, 
                    [System.Runtime.InteropServices.InAttribute()] int uItem, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool bByPos, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int ItemID, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub1, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub2, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub3, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub4, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub5, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub6, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub7, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub8, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub9);
        
        /// <summary>
        /// A shorter form that stops at Sub3: OverrideSys(2) sends 2, false, 0, -1, -1, -1. Passing
        /// a Sub4 here does not compile, because this method declares no such parameter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool OverrideSys(
                    [System.Runtime.InteropServices.InAttribute()] int uItem, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool bByPos, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int ItemID, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub1, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub2, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(-1)] int Sub3);
        
        /// <summary>
        /// The only argument defaults to false, so DrawItemBackground() and
        /// DrawItemBackground(false) compile to the same call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool DrawItemBackground([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool bXPSelection);
        
        /// <summary>
        /// Takes nothing and returns nothing, so the caller gets no success indication from
        /// ResetPalette.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern void ResetPalette();
        
        /// <summary>
        /// All three parameters are optional: both margins default to 0 and bXPSelection defaults
        /// to false, so DrawItemBackgroundEx() sends 0, 0, false. Each margin is a short and must
        /// fit in -32768..32767.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool DrawItemBackgroundEx(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(((short)(0)))] short LeftMargin, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(((short)(0)))] short RightMargin, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool bXPSelection);
        
        /// <summary>
        /// Calling DrawMenuBar reaches the COM object's member with DispId 13, not any Win32
        /// function of the same name, because it is an instance extern on this ComImport class.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool DrawMenuBar();
    }

    /// <summary>
    /// Each member is a distinct bit (1, 2, 4, 8), so a value such as 9 can only mean mfChecked |
    /// mfHiLite. The enum has no FlagsAttribute, so ToString on a combination like 9 prints "9"
    /// rather than member names. A value of 0 names no member.
    /// </summary>
    public enum VXPMenuItemFlags
    {
        
        mfChecked = 1,
        
        mfDefault = 2,
        
        mfDisabled = 4,
        
        mfHiLite = 8,
    }

    /// <summary>
    /// Plain values 0 to 3, not bits. mcrNoResponse is 0, so default(VXPMouseClickResponse), like
    /// any unassigned field of this type, equals mcrNoResponse.
    /// </summary>
    public enum VXPMouseClickResponse
    {
        
        mcrNoResponse = 0,
        
        mcrHideWhenShown = 1,
        
        mcrHideAlways = 2,
        
        mcrMoveToCursor = 3,
    }

    /// <summary>
    /// Consecutive values from 0, with osUnknown as 0, so default(VXPOSVersion) is osUnknown. A
    /// comparison such as v &gt;= VXPOSVersion.osWindows2000 compares only these numbers, which
    /// places osWindowsMe (5) below osWindows2000 (6).
    /// </summary>
    public enum VXPOSVersion
    {
        
        osUnknown = 0,
        
        osWindowsNT3 = 1,
        
        osWindows95 = 2,
        
        osWindowsNT4 = 3,
        
        osWindows98 = 4,
        
        osWindowsMe = 5,
        
        osWindows2000 = 6,
        
        osWindowsXP = 7,
        
        osWindows2003Server = 8,
        
        osWindowsLonghorn = 9,
    }

    /// <summary>
    /// Values start at 1, so 0, the default of a field of this type, names no member;
    /// Enum.IsDefined(typeof(VXPPlayFrom), 0) returns false.
    /// </summary>
    public enum VXPPlayFrom
    {
        
        pfGlobal = 1,
        
        pfHeap = 2,
        
        pfStream = 3,
        
        pfResource = 4,
        
        pfFile = 5,
        
        pfVirtualFile = 6,
        
        pfCustom = 7,
    }

    /// <summary>
    /// Creatable coclass declared like VXPMenuHookClass, with _IVXPQuickHTMLEvents as its event
    /// source. Most of its drawing methods take a device context as int and short coordinates.
    /// Three methods return object, each converted from a native VARIANT. Several methods have
    /// optional trailing parameters whose defaults the compiler inserts when they are left out.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("70FFFB75-7D7A-4090-8451-0B174BA7F5B2")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("VXPLibrary._IVXPQuickHTMLEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class VXPQuickHTMLClass : VXPLibrary.IVXPQuickHTML, VXPQuickHTML, _IVXPQuickHTMLEvents_Event
    {
        
        /// <summary>
        /// The marshaler copies the managed string into a newly allocated BSTR for the call and
        /// frees it afterwards. A COM object that needs the text later must therefore make its own
        /// copy during the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern void SetSourceText([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Text);
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool RecalculateLayout();
        
        /// <summary>
        /// X and Y are short, so a target point beyond 32767 in either direction cannot be
        /// expressed, and hDC is carried as a 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool Draw(
                    [System.Runtime.InteropServices.InAttribute()] int hDC, 
                    [System.Runtime.InteropServices.InAttribute()] short X, 
                    [System.Runtime.InteropServices.InAttribute()] short Y);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool SetDefaultRes([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);
        
        /// <summary>
        /// AddFilePath returns a short, unlike the bool of SetDefaultRes, and the COM object
        /// decides its meaning. FilePath is passed as a BSTR, as with SetDefaultRes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern short AddFilePath([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string FilePath);
        
        /// <summary>
        /// Takes the same hDC, X and Y as Draw plus W and H, all passed by value: one 32-bit int
        /// and four 16-bit shorts.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool DrawStretched(
                    [System.Runtime.InteropServices.InAttribute()] int hDC, 
                    [System.Runtime.InteropServices.InAttribute()] short X, 
                    [System.Runtime.InteropServices.InAttribute()] short Y, 
                    [System.Runtime.InteropServices.InAttribute()] short W, 
                    [System.Runtime.InteropServices.InAttribute()] short H);
        
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern void AboutBox();
        
        /// <summary>
        /// DrawBackColor is optional and defaults to true, so DrawBackground(dc, 0, 0, 100, 20)
        /// sends true as its sixth argument.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool DrawBackground(
                    [System.Runtime.InteropServices.InAttribute()] int hDC, 
                    [System.Runtime.InteropServices.InAttribute()] short X, 
                    [System.Runtime.InteropServices.InAttribute()] short Y, 
                    [System.Runtime.InteropServices.InAttribute()] short W, 
                    [System.Runtime.InteropServices.InAttribute()] short H, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(true)] bool DrawBackColor);
        
        /// <summary>
        /// The marshaler copies the returned BSTR into a managed string and frees the native one.
        /// All three parameters are optional. format defaults to VXPSpeechFormat.sfNone, which is
        /// 1, not 0, and both bools default to true, so GetSpeechText() sends sfNone, true, true.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetSpeechText(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(VXPSpeechFormat.sfNone)] VXPSpeechFormat format, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(true)] bool bIncludeComments, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(true)] bool bIncludeText);
        
        /// <summary>
        /// Color is a 32-bit OLE_COLOR. With a zero high byte, its low three bytes hold red, green
        /// and blue as 0x00BBGGRR, so pure red is 0x000000FF (255) and pure blue is 0x00FF0000; the
        /// default 0u is therefore black. dssFlags is a plain int passed by value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool DrawState(
                    [System.Runtime.InteropServices.InAttribute()] int hDC, 
                    [System.Runtime.InteropServices.InAttribute()] short X, 
                    [System.Runtime.InteropServices.InAttribute()] short Y, 
                    [System.Runtime.InteropServices.InAttribute()] int dssFlags, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0u)] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_COLOR")] uint Color);
        
        /// <summary>
        /// Both colors use the OLE_COLOR layout described at DrawState, so white is 0x00FFFFFF. The
        /// four coordinates x1, y1, x2 and y2 are shorts, and bHorizontal is optional with a
        /// default of true.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool GradientFillRect(
                    [System.Runtime.InteropServices.InAttribute()] int hDC, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_COLOR")] uint StartColor, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_COLOR")] uint EndColor, 
                    [System.Runtime.InteropServices.InAttribute()] short x1, 
                    [System.Runtime.InteropServices.InAttribute()] short y1, 
                    [System.Runtime.InteropServices.InAttribute()] short x2, 
                    [System.Runtime.InteropServices.InAttribute()] short y2, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(true)] bool bHorizontal);
        
        /// <summary>
        /// UnmanagedType.Struct on an object return means the native result is a VARIANT. The
        /// marshaler converts it to a boxed managed value whose runtime type follows the VARIANT's
        /// type, and an empty VARIANT arrives as null, so callers must check before casting.
        /// attrType defaults to taText, which is 0.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetBodyAttr(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string attrName, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(VXPTagAttribute.taText)] VXPTagAttribute attrType);
        
        /// <summary>
        /// The four outputs are In/Out ref shorts. C# requires each variable to be assigned before
        /// the call; its value is sent in, and whatever the object writes is copied back after
        /// return. The bool result is returned separately from these outputs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool GetControlPos(
                    [System.Runtime.InteropServices.InAttribute()] int ID, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short X, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Y, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short W, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short H);
        
        /// <summary>
        /// Uses the same VARIANT-to-object conversion and null-on-empty rule as GetBodyAttr, with
        /// an int ID as the first argument. attrType again defaults to taText.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetControlAttr(
                    [System.Runtime.InteropServices.InAttribute()] int ID, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string attrName, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(VXPTagAttribute.taText)] VXPTagAttribute attrType);
        
        /// <summary>
        /// nMaxWidth is optional and defaults to 0. strSource is copied into a BSTR only for the
        /// duration of the call, and the returned BSTR becomes a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string TextToHTML(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strSource, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int nMaxWidth);
        
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern int GetLicenses();
        
        /// <summary>
        /// MinID and MaxID are In/Out by ref, with a recorded default of 0. A caller passes int
        /// variables and, once the call returns, reads the values written back alongside the int
        /// result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern int GetControlsInfo(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] ref int MinID, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] ref int MaxID);
        
        /// <summary>
        /// Shaped like GetControlAttr, but the first argument is named Index rather than ID. It is
        /// a distinct dispatch member (DispId 25 against 21), with the same attrName and an
        /// attrType that defaults to taText.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetControlAttrIdx(
                    [System.Runtime.InteropServices.InAttribute()] int Index, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string attrName, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(VXPTagAttribute.taText)] VXPTagAttribute attrType);
        
        /// <summary>
        /// nRows and bTruncated are In/Out by ref and return extra results next to the string;
        /// bTruncated crosses as VARIANT_BOOL. Unlike in TextToHTML, nMaxWidth is required here.
        /// tthOptions defaults to tthDefault (0), and because the VXPTextToHTML members are single
        /// bits they can be OR-ed together, for example tthTabsAsSpaces | tthIgnoreNewLines = 3.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string TextToHTMLEx(
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strSource, 
                    [System.Runtime.InteropServices.InAttribute()] int nMaxWidth, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref int nRows, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool bTruncated, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(VXPTextToHTML.tthDefault)] VXPTextToHTML tthOptions);
    }
    
    /// <summary>
    /// Creatable coclass with no ComSourceInterfacesAttribute, so it declares no event source,
    /// unlike VXPMenuHookClass, VXPQuickHTMLClass, VXPTooltipClass and VXPTooltipManagerClass.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("C10209E3-81C6-425F-83C7-EC02A0FB8177")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class VXPSettingsClass : VXPLibrary.IVXPSettings, VXPSettings
    {
        
        /// <summary>
        /// SetDefaults uses DispId 2, the same number as VXPSoundClass.SetDefaults. That causes no
        /// clash, because a DispId only has to be unique within one object's dispatch interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern void SetDefaults();
    }
    
    /// <summary>
    /// Declared exactly like VXPSettingsClass apart from its Guid and interfaces; the Guid alone
    /// decides which COM object the constructor creates.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("0B29D166-8335-4B4E-85B5-B644BC643A4C")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class VXPSoundClass : VXPLibrary.IVXPSound, VXPSound
    {
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern void SetDefaults();
    }

    /// <summary>
    /// Values start at 1, so default(VXPSpeechFormat), which is 0, is not sfNone and names no
    /// member. The default that GetSpeechText declares is sfNone, which is 1.
    /// </summary>
    public enum VXPSpeechFormat
    {
        
        sfNone = 1,
        
        sfDefault = 2,
        
        sfMicrosoftTTS = 3,
        
        sfXML = 4,
    }

    /// <summary>
    /// Values start at 1, so a field of this type left at 0 names no member.
    /// </summary>
    public enum VXPSysFont
    {
        
        fontCaption = 1,
        
        fontSmallCaption = 2,
        
        fontMenu = 3,
        
        fontToolTip = 4,
        
        fontStatusBar = 4,
        
        fontMessage = 5,
    }

    /// <summary>
    /// Plain values 0 to 9, passed as attrType to GetBodyAttr, GetControlAttr and
    /// GetControlAttrIdx. taText is 0, so default(VXPTagAttribute) equals taText, the same default
    /// those three methods declare.
    /// </summary>
    public enum VXPTagAttribute
    {
        
        taText = 0,
        
        taColor = 1,
        
        taByte = 2,
        
        taShort = 3,
        
        taLong = 4,
        
        taFloat = 5,
        
        taDouble = 6,
        
        taPercent = 7,
        
        taDateTime = 8,
        
        taBoolean = 9,
    }

    /// <summary>
    /// tthDefault is 0 and the other members are the single bits 1, 2, 4 and 8, so every
    /// combination fits in 0..15; for example, tthAppendNoDots | tthDuplicateGaps = 12.
    /// </summary>
    public enum VXPTextToHTML
    {
        
        tthDefault = 0,
        
        tthTabsAsSpaces = 1,
        
        tthIgnoreNewLines = 2,
        
        tthAppendNoDots = 4,
        
        tthDuplicateGaps = 8,
    }

    /// <summary>
    /// Creatable coclass with _IVXPTooltipEvents as its event source. Besides methods it declares
    /// properties, and each get and set accessor carries its own MethodImplAttribute because every
    /// accessor is a separate extern call into the COM object.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("15EED251-D375-47AA-8EE8-47E966399287")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("VXPLibrary._IVXPTooltipEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class VXPTooltipClass : VXPLibrary.IVXPTooltip, VXPTooltip, _IVXPTooltipEvents_Event
    {
        
        /// <summary>
        /// Show takes no position, whereas ShowAt below takes short X and Y; both return bool from
        /// the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool Show();
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool ShowAt(
                    [System.Runtime.InteropServices.InAttribute()] short X, 
                    [System.Runtime.InteropServices.InAttribute()] short Y);
        
        /// <summary>
        /// NoFadingEffect is optional and defaults to false, so Hide() sends false.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool Hide([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool NoFadingEffect);
        
        /// <summary>
        /// DispIds 5 to 9: the properties of IVXPTooltip.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern VXPTooltipTheme Theme { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)] set; }
        
        /// <summary>
        /// FadeShow is a short, so any value set must fit in -32768..32767. Reading it and writing
        /// it are two separate COM calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern short FadeShow { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)] set; }
        
        /// <summary>
        /// Shaped like FadeShow: a short read and written through two separate extern accessors.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern short FadeHide { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)] set; }
        
        /// <summary>
        /// A bool property that crosses COM as VARIANT_BOOL in both its getter and its setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern bool Autohide { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)] set; }
        
        /// <summary>
        /// Read-only: only a getter is declared, so assigning html does not compile. The getter
        /// receives an interface pointer (UnmanagedType.Interface) and returns it typed as
        /// VXPQuickHTML, and each read is a fresh call into the tooltip object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern VXPQuickHTML html { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)] [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
        
        /// <summary>
        /// uMsg, wParam and lParam are 32-bit ints passed by value, and the int result comes
        /// straight back from the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern int DefWndProc(
                    [System.Runtime.InteropServices.InAttribute()] int uMsg, 
                    [System.Runtime.InteropServices.InAttribute()] int wParam, 
                    [System.Runtime.InteropServices.InAttribute()] int lParam);
        
        /// <summary>
        /// Subscribe and UnSubscribe below take the same single uMsg int, and each returns bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool Subscribe([System.Runtime.InteropServices.InAttribute()] int uMsg);
        
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool UnSubscribe([System.Runtime.InteropServices.InAttribute()] int uMsg);
        
        /// <summary>
        /// Create and Destroy below both take no arguments and return bool from the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool Create();
        
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool Destroy();
    }

    /// <summary>
    /// Creatable coclass with _IVXPTooltipManagerEvents as its event source. Two of its members
    /// take a class name as a BSTR string, and two take a window handle as int.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("C79671D7-8103-4EAB-B443-5043AACED4A0")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("VXPLibrary._IVXPTooltipManagerEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class VXPTooltipManagerClass : VXPLibrary.IVXPTooltipManager, VXPTooltipManager, _IVXPTooltipManagerEvents_Event
    {
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool UpdateContextMenuOwner([System.Runtime.InteropServices.InAttribute()] int hWnd);
        
        /// <summary>
        /// ClassName is copied into a BSTR only for the duration of the call. The method returns
        /// nothing, so the caller gets no success signal; AddToolbarClass below behaves the same
        /// way.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern void AddMenuClass([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ClassName);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern void AddToolbarClass([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ClassName);
        
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern void MarkDirty();
        
        /// <summary>
        /// Unlike AddToolbarClass, which takes a class-name string, this member takes a window
        /// handle as int and returns bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool AddToolbarWndClass([System.Runtime.InteropServices.InAttribute()] int hWnd);
    }

    /// <summary>
    /// Plain values 1 to 4, not bits. Nothing is defined for 0, so default(VXPTooltipState) matches
    /// none of the members.
    /// </summary>
    public enum VXPTooltipState
    {
        
        ttsShown = 1,
        
        ttsShowing = 2,
        
        ttsHidden = 3,
        
        ttsHiding = 4,
    }

    /// <summary>
    /// Plain values from 0 to 11, not flags. ttDefault is 0.
    /// </summary>
    public enum VXPTooltipTheme
    {
        
        ttDefault = 0,
        
        ttCustom = 1,
        
        ttClassic = 2,
        
        ttZephyr = 3,
        
        ttCallout = 4,
        
        ttSlick = 5,
        
        /// <summary>
        /// Names the callers set, from other vocabularies of the theme list; they follow ttSlick.
        /// </summary>
        ttShadow = 6,
        
        /// <summary>
        /// smtNone is 7, one above ttShadow, and the values stay consecutive up to
        /// TooltipTheme_Summer2007 at 11.
        /// </summary>
        smtNone = 7,
        
        USER = 8,
        
        vtThemeYellow = 9,
        
        vxpttAttentionBig = 10,
        
        TooltipTheme_Summer2007 = 11,
    }

    /// <summary>
    /// Creatable coclass with no event source. Every member except Clear takes a window handle as
    /// int first, and Add and Modify also take a ToolTip string as BSTR.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("F6A368F3-18EC-4CB8-9F44-37D47640AB7D")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class VXPWndToolListClass : VXPLibrary.IVXPWndToolList, VXPWndToolList
    {
        
        /// <summary>
        /// Add returns nothing, unlike Modify and Remove, so its outcome can only be checked
        /// afterwards, for instance with HasTool(hWnd).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern void Add(
                    [System.Runtime.InteropServices.InAttribute()] int hWnd, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ToolTip);
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool Modify(
                    [System.Runtime.InteropServices.InAttribute()] int hWnd, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ToolTip);
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool Remove([System.Runtime.InteropServices.InAttribute()] int hWnd);
        
        /// <summary>
        /// Clear is the only member of this class that takes no window handle.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern void Clear();
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool HasTool([System.Runtime.InteropServices.InAttribute()] int hWnd);
        
        /// <summary>
        /// IsActive returns bool for one handle, and SetActive below takes the handle plus a bool
        /// Active and returns bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool IsActive([System.Runtime.InteropServices.InAttribute()] int hWnd);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        public virtual extern bool SetActive(
                    [System.Runtime.InteropServices.InAttribute()] int hWnd, 
                    [System.Runtime.InteropServices.InAttribute()] bool Active);
    }
}
