/*
 * Declares .NET views of COM dual interfaces for a tool list, a font and margins, and connects two
 * COM event sources, tooltip events and menu-hook events, to .NET delegates. Each event provider
 * wraps a COM connection-point container. When the first handler is added, the provider looks up
 * the connection point for its event interface. Every handler added after that gets its own sink
 * object, advised on that point, and the sink's cookie is kept for the matching remove. COM calls
 * into the sinks, and each sink forwards the call to the one delegate it stores. Add and remove
 * lock the provider and share one connection point and one sink list; when the last sink is
 * removed, the point is released and a later add starts over.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace VXPLibrary
{
    /// <summary>
    /// COM dual interface reached through its IID. Each member is marked InternalCall and carries a
    /// DispId, so calls go through COM interop to the object, and late-bound callers reach a member
    /// by that dispatch number. Strings cross as BSTR, and boolean results come back as 16-bit
    /// VARIANT_BOOL values mapped to bool.
    /// </summary>
    [ComImport, Guid("9EFC14EB-F333-42D7-9B33-50F8F699A0C9"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IVXPCmdToolList
    {
        /// <summary>
        /// The command ID travels as a 32-bit int and the tooltip as a BSTR. Nothing is returned,
        /// so a failure can only surface as an exception raised from the HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Add([In] int CommandID, [MarshalAs(UnmanagedType.BStr), In] string ToolTip);
        /// <summary>
        /// Takes the same arguments as Add but also returns a result, which the marshaler converts
        /// from VARIANT_BOOL to bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Modify([In] int CommandID, [MarshalAs(UnmanagedType.BStr), In] string ToolTip);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Remove([In] int CommandID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void Clear();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool HasTool([In] int CommandID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool IsActive([In] int CommandID);
        /// <summary>
        /// A VARIANT_BOOL goes in as well as coming back, so both directions use the 16-bit COM
        /// boolean form rather than a 32-bit BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool SetActive([In] int CommandID, [MarshalAs(UnmanagedType.VariantBool), In] bool Active);
    }

    /// <summary>
    /// Only dispatch IDs 4, 17 and 20 are declared here. DispIds need not be contiguous, because
    /// late-bound calls look members up by these numbers.
    /// </summary>
    [ComImport, Guid("F198AD96-11AB-4CBB-B1DA-E6893AD7D2C1"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IVXPFont
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void SetDefaults();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool SetFromSystemFont([In] VXPSysFont FontIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool SetFromHandle([In] int hFont);
    }

    /// <summary>
    /// All edge values in this interface are 16-bit shorts, so each must lie between -32768 and
    /// 32767 before the call.
    /// </summary>
    [ComImport, Guid("6E66B1D6-A618-4F8D-9A4E-72FA0749DD9A"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IVXPMargins
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void AdjustMarginsByMin([In] short MinLeft, [In] short MinTop, [In] short MinRight, [In] short MinBottom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void AdjustMarginsByMax([In] short MaxLeft, [In] short MaxTop, [In] short MaxRight, [In] short MaxBottom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void SetDefaults();
    }

    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface. COM therefore
    /// sees this object only through the event interface it implements, which is what the
    /// connection point calls into.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IVXPTooltipManagerEvents_SinkHelper : _IVXPTooltipManagerEvents
    {
        /// <summary>
        /// The handler this sink forwards to. The provider's add accessor sets it after Advise, so
        /// it is null until then.
        /// </summary>
        public _IVXPTooltipManagerEvents_OnActivateCustomTooltipEventHandler m_OnActivateCustomTooltipDelegate;
        /// <summary>
        /// Cookie returned by Advise for this sink. Remove passes it back to Unadvise to end this
        /// one connection.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Forwards one tooltip event to the stored handler. NewToolTip is passed by reference, so
        /// any text the handler writes goes back to the COM caller; with no handler, the incoming
        /// value is left unchanged.
        /// </summary>
        public void OnActivateCustomTooltip(int CommandID, string ToolTip, short x, short y, ref string NewToolTip)
        {
            if(m_OnActivateCustomTooltipDelegate != null)
            {
                this.m_OnActivateCustomTooltipDelegate(CommandID, ToolTip, x, y, ref NewToolTip);
                return;
            }
        }

        /// <summary>
        /// The constructor is internal, so only this assembly creates sinks. A sink starts with a
        /// zero cookie and no handler, and the add accessor fills in both.
        /// </summary>
        internal _IVXPTooltipManagerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnActivateCustomTooltipDelegate = null;
        }
    }

    internal sealed partial class _IVXPTooltipManagerEvents_EventProvider : _IVXPTooltipManagerEvents_Event, IDisposable
    {
        /// <summary>
        /// The COM object passed to the constructor, viewed as a connection-point container. It
        /// stays set for the provider's lifetime and is used only by Init.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One sink per added handler, in add order. The list is null before the first add and
        /// again after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point for the tooltip event interface, found lazily. Null also serves as the
        /// "not initialised" flag that add checks before calling Init.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point and starts an empty sink list. Add calls it under the lock
        /// whenever the point is null.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.UCOMIConnectionPoint pCP = null;
            // IID of the event interface, given in its 16-byte binary form. FindConnectionPoint
            // matches it against the points the container exposes.
            Guid IID__IVXPTooltipManagerEvents = new Guid(new byte[]{157,243,44,72,194,175,168,73,134,59,61,166,122,192,187,192});
            // A failing HRESULT from this call becomes an exception. The exception leaves add with
            // no sink created, and the finally block still releases the lock.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref IID__IVXPTooltipManagerEvents, out pCP);

            this.m_ConnectionPoint = (System.Runtime.InteropServices.UCOMIConnectionPoint)pCP;
            // The list is recreated here, so a provider that cleared everything on its last remove
            // begins again with an empty list.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each handler added gets its own sink and its own COM connection. Adding the same
        /// delegate twice therefore advises twice, and the source calls it once per connection.
        /// </summary>
        public event _IVXPTooltipManagerEvents_OnActivateCustomTooltipEventHandler OnActivateCustomTooltip
        {
            add
            {
                _IVXPTooltipManagerEvents_SinkHelper NewSink;

                // Locks on the provider itself, so adds and removes never interleave while reading
                // or rewriting the shared connection point and list.
                Monitor.Enter(this);
                try
                {
                    if(this.m_ConnectionPoint == null)
                    {
                        // This is either the first handler or the first one since all were
                        // removed, so the connection point has to be found again.
                        this.Init();
                    }

                    NewSink = new _IVXPTooltipManagerEvents_SinkHelper();

                    int Cookie = 0;
                    // Advise hands the sink to the COM source and returns a cookie. The handler is
                    // stored only after this, so an event arriving in between finds a null
                    // delegate and the sink ignores it.
                    this.m_ConnectionPoint.Advise(NewSink, out Cookie);
                    NewSink.m_dwCookie = Cookie;
                    NewSink.m_OnActivateCustomTooltipDelegate = value;
                    // If Advise threw, this line is skipped and the sink never enters the list.
                    this.m_aEventSinkHelpers.Add(NewSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // A null list means nothing was ever added, or the last handler was already
                    // removed. Count is then 0 and remove does nothing.
                    int count = (this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if(0 < count)
                    {
                        do
                        {
                            _IVXPTooltipManagerEvents_SinkHelper Sink = (_IVXPTooltipManagerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            // Delegate.Equals matches by target and method, so a separate delegate
                            // instance built from the same method and object still finds the sink.
                            // Only the first match in list order is removed.
                            if((Sink.m_OnActivateCustomTooltipDelegate != null) && (Sink.m_OnActivateCustomTooltipDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise ends only this sink's connection, using the cookie that
                                // add saved.
                                this.m_ConnectionPoint.Unadvise(Sink.m_dwCookie);
                                // Count is the list size before removal. Example: with sinks A and
                                // B, removing B finds it at index 1 with count 2, so the loop
                                // breaks and A stays advised. Removing A next sees count 1 and
                                // falls through.
                                if(1 < count) break;
                                // The last sink is gone, so the runtime wrapper of the connection
                                // point is released and both fields are cleared. The next add then
                                // runs Init again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            else
                            {
                                // No match at this index. A handler that was never added leaves
                                // the loop once index reaches count, and nothing changes.
                                index++;
                            }
                        }
                        while(index < count);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Keeps the event source only as a container; no connection point is looked up until a
        /// handler is added. The cast queries the COM object for the container interface and throws
        /// InvalidCastException if the object lacks it.
        /// </summary>
        public _IVXPTooltipManagerEvents_EventProvider(object p_ConnectionPointContainer)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)p_ConnectionPointContainer;
        }

        public void Dispose()
        {
            // Invokes Object's Finalize through reflection, which dispatches virtually to this
            // type's override if it has one. SuppressFinalize then stops the garbage collector
            // from running the finalizer a second time.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds a field for every menu-hook event, but each add accessor fills only one. The COM
    /// source calls each method on every advised sink, so on any sink all but one method find a
    /// null field and return.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IVXPMenuHookEvents_SinkHelper : _IVXPMenuHookEvents
    {
        /// <summary>
        /// Exactly one of these eight delegate fields is set per sink, by whichever event's add
        /// accessor created it. Remove checks only that event's field.
        /// </summary>
        public _IVXPMenuHookEvents_OnDrawMenuBarExtenderEventHandler m_OnDrawMenuBarExtenderDelegate;
        public _IVXPMenuHookEvents_OnContextMenuEventHandler m_OnContextMenuDelegate;
        public _IVXPMenuHookEvents_OnSettingsChangedEventHandler m_OnSettingsChangedDelegate;
        public _IVXPMenuHookEvents_OnMenuSelectEventHandler m_OnMenuSelectDelegate;
        public _IVXPMenuHookEvents_OnDrawItemEventHandler m_OnDrawItemDelegate;
        public _IVXPMenuHookEvents_OnMeasureItemEventHandler m_OnMeasureItemDelegate;
        public _IVXPMenuHookEvents_OnMenuDoneEventHandler m_OnMenuDoneDelegate;
        public _IVXPMenuHookEvents_OnMenuInitEventHandler m_OnMenuInitDelegate;
        /// <summary>
        /// Cookie from Advise; it is unique to this sink even when other sinks serve the same
        /// event.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Forwards the extender drawing call, with the menu window handle as a 32-bit int and the
        /// position and size as shorts.
        /// </summary>
        public void OnDrawMenuBarExtender(int hWndMenu, short x, short y, short cx, short cy)
        {
            if(m_OnDrawMenuBarExtenderDelegate != null)
            {
                this.m_OnDrawMenuBarExtenderDelegate(hWndMenu, x, y, cx, cy);
                return;
            }
        }

        /// <summary>
        /// Forwards the window handle and the x and y position only on a sink created for
        /// OnContextMenu.
        /// </summary>
        public void OnContextMenu(int hWnd, short x, short y)
        {
            if(m_OnContextMenuDelegate != null)
            {
                this.m_OnContextMenuDelegate(hWnd, x, y);
                return;
            }
        }

        /// <summary>
        /// Takes no arguments and forwards only when this sink was created for OnSettingsChanged.
        /// </summary>
        public void OnSettingsChanged()
        {
            if(m_OnSettingsChangedDelegate != null)
            {
                this.m_OnSettingsChangedDelegate();
                return;
            }
        }

        /// <summary>
        /// The three flags arrive as bool. A handler stored on another event's sink never sees this
        /// call.
        /// </summary>
        public void OnMenuSelect(int hWndMenu, bool bMDIWindowMenu, bool bSystemMenu, bool bOpen, int nCommandID)
        {
            if(m_OnMenuSelectDelegate != null)
            {
                this.m_OnMenuSelectDelegate(hWndMenu, bMDIWindowMenu, bSystemMenu, bOpen, nCommandID);
                return;
            }
        }

        /// <summary>
        /// hDC and hItem are passed through as raw ints; the sink neither checks nor keeps them.
        /// </summary>
        public void OnDrawItem(int hWndMenu, int hDC, int hItem, VXPMenuItemFlags ItemFlags, short x, short y, short cx, short cy)
        {
            if(m_OnDrawItemDelegate != null)
            {
                this.m_OnDrawItemDelegate(hWndMenu, hDC, hItem, ItemFlags, x, y, cx, cy);
                return;
            }
        }

        /// <summary>
        /// cx and cy are passed by reference. The handler may overwrite the measured size, and the
        /// new values go back to the COM caller; without a handler they return unchanged.
        /// </summary>
        public void OnMeasureItem(int hItem, ref short cx, ref short cy)
        {
            if(m_OnMeasureItemDelegate != null)
            {
                this.m_OnMeasureItemDelegate(hItem, ref cx, ref cy);
                return;
            }
        }

        /// <summary>
        /// Forwards only the menu window handle.
        /// </summary>
        public void OnMenuDone(int hWndMenu)
        {
            if(m_OnMenuDoneDelegate != null)
            {
                this.m_OnMenuDoneDelegate(hWndMenu);
                return;
            }
        }

        /// <summary>
        /// ItemCount arrives as a short, so the source can report at most 32767 items through it.
        /// </summary>
        public void OnMenuInit(int hWndMenu, short ItemCount, bool bSystemMenu)
        {
            if(m_OnMenuInitDelegate != null)
            {
                this.m_OnMenuInitDelegate(hWndMenu, ItemCount, bSystemMenu);
                return;
            }
        }

        /// <summary>
        /// Clears the cookie and all eight handlers. Add then sets the cookie and exactly one
        /// handler.
        /// </summary>
        internal _IVXPMenuHookEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnDrawMenuBarExtenderDelegate = null;
            this.m_OnContextMenuDelegate = null;
            this.m_OnSettingsChangedDelegate = null;
            this.m_OnMenuSelectDelegate = null;
            this.m_OnDrawItemDelegate = null;
            this.m_OnMeasureItemDelegate = null;
            this.m_OnMenuDoneDelegate = null;
            this.m_OnMenuInitDelegate = null;
        }
    }

    internal sealed partial class _IVXPMenuHookEvents_EventProvider : _IVXPMenuHookEvents_Event, IDisposable
    {
        /// <summary>
        /// Event source given to the constructor. Init asks it for the menu-hook connection point.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds the sinks of all eight events together, so the count checked in any remove
        /// includes handlers of the other events.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// One connection point serves all eight events. It is released only when a remove finds a
        /// single sink left in the shared list.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Finds the menu-hook connection point and resets the shared list used by all eight
        /// events.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.UCOMIConnectionPoint pCP = null;
            // The 16 bytes are the IID of the menu-hook event interface in binary form.
            Guid IID__IVXPMenuHookEvents = new Guid(new byte[]{86,252,144,135,88,118,88,73,141,227,255,234,156,231,192,145});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref IID__IVXPMenuHookEvents, out pCP);

            this.m_ConnectionPoint = (System.Runtime.InteropServices.UCOMIConnectionPoint)pCP;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Sinks made here carry only the extender-drawing handler, so COM calls to the other seven
        /// methods on them do nothing.
        /// </summary>
        public event _IVXPMenuHookEvents_OnDrawMenuBarExtenderEventHandler OnDrawMenuBarExtender
        {
            add
            {
                _IVXPMenuHookEvents_SinkHelper NewSink;

                // All eight events lock the same object, because their add and remove paths read
                // and rewrite the same list and connection point.
                Monitor.Enter(this);
                try
                {
                    if(this.m_ConnectionPoint == null)
                    {
                        // Whichever event is subscribed first creates the connection point; later
                        // adds of any event reuse it.
                        this.Init();
                    }

                    NewSink = new _IVXPMenuHookEvents_SinkHelper();

                    int Cookie = 0;
                    // Every add, for any event, is a separate Advise with its own cookie.
                    this.m_ConnectionPoint.Advise(NewSink, out Cookie);
                    NewSink.m_dwCookie = Cookie;
                    NewSink.m_OnDrawMenuBarExtenderDelegate = value;
                    this.m_aEventSinkHelpers.Add(NewSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    int count = (this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if(0 < count)
                    {
                        do
                        {
                            _IVXPMenuHookEvents_SinkHelper Sink = (_IVXPMenuHookEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            // Sinks of other events have this field null, so the null test skips
                            // them before Equals is called.
                            if((Sink.m_OnDrawMenuBarExtenderDelegate != null) && (Sink.m_OnDrawMenuBarExtenderDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(Sink.m_dwCookie);
                                // Example: with one OnMenuInit sink and one sink here, count is 2.
                                // Removing this handler breaks here and keeps the point alive for
                                // OnMenuInit.
                                if(1 < count) break;
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        while(index < count);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers added here are called through the sink's OnContextMenu, with the window handle
        /// and the x and y position.
        /// </summary>
        public event _IVXPMenuHookEvents_OnContextMenuEventHandler OnContextMenu
        {
            add
            {
                _IVXPMenuHookEvents_SinkHelper NewSink;

                Monitor.Enter(this);
                try
                {
                    if(this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    NewSink = new _IVXPMenuHookEvents_SinkHelper();

                    int Cookie = 0;
                    this.m_ConnectionPoint.Advise(NewSink, out Cookie);
                    NewSink.m_dwCookie = Cookie;
                    // Only the context-menu field is set; the other seven stay null from the sink
                    // constructor.
                    NewSink.m_OnContextMenuDelegate = value;
                    this.m_aEventSinkHelpers.Add(NewSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    int count = (this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if(0 < count)
                    {
                        do
                        {
                            _IVXPMenuHookEvents_SinkHelper Sink = (_IVXPMenuHookEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            // Matching uses only m_OnContextMenuDelegate, so this accessor never
                            // removes a sink that belongs to another event.
                            if((Sink.m_OnContextMenuDelegate != null) && (Sink.m_OnContextMenuDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(Sink.m_dwCookie);
                                // If handlers of any event remain, the shared connection point
                                // stays advised.
                                if(1 < count) break;
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        while(index < count);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// The handler takes no parameters, yet each add still creates a full sink with all eight
        /// fields.
        /// </summary>
        public event _IVXPMenuHookEvents_OnSettingsChangedEventHandler OnSettingsChanged
        {
            add
            {
                _IVXPMenuHookEvents_SinkHelper NewSink;

                Monitor.Enter(this);
                try
                {
                    if(this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    NewSink = new _IVXPMenuHookEvents_SinkHelper();

                    int Cookie = 0;
                    this.m_ConnectionPoint.Advise(NewSink, out Cookie);
                    NewSink.m_dwCookie = Cookie;
                    NewSink.m_OnSettingsChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(NewSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // Reading the count under the lock means an add of another event cannot grow
                    // the list during this scan.
                    int count = (this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if(0 < count)
                    {
                        do
                        {
                            _IVXPMenuHookEvents_SinkHelper Sink = (_IVXPMenuHookEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if((Sink.m_OnSettingsChangedDelegate != null) && (Sink.m_OnSettingsChangedDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(Sink.m_dwCookie);
                                // Keeping the point when count exceeds one protects the
                                // connections of the sinks still in the list.
                                if(1 < count) break;
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        while(index < count);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers receive the menu window handle, three flags and the command ID through the
        /// sink's OnMenuSelect.
        /// </summary>
        public event _IVXPMenuHookEvents_OnMenuSelectEventHandler OnMenuSelect
        {
            add
            {
                _IVXPMenuHookEvents_SinkHelper NewSink;

                Monitor.Enter(this);
                try
                {
                    if(this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    NewSink = new _IVXPMenuHookEvents_SinkHelper();

                    int Cookie = 0;
                    this.m_ConnectionPoint.Advise(NewSink, out Cookie);
                    NewSink.m_dwCookie = Cookie;
                    // Stored after Advise, as in the other events, so a selection reported in
                    // between is not forwarded.
                    NewSink.m_OnMenuSelectDelegate = value;
                    this.m_aEventSinkHelpers.Add(NewSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    int count = (this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if(0 < count)
                    {
                        do
                        {
                            _IVXPMenuHookEvents_SinkHelper Sink = (_IVXPMenuHookEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if((Sink.m_OnMenuSelectDelegate != null) && (Sink.m_OnMenuSelectDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Ends this connection before deciding whether the whole point can
                                // be released.
                                this.m_ConnectionPoint.Unadvise(Sink.m_dwCookie);
                                if(1 < count) break;
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        while(index < count);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers receive the device context and item as raw ints, along with the item's
        /// rectangle as four shorts.
        /// </summary>
        public event _IVXPMenuHookEvents_OnDrawItemEventHandler OnDrawItem
        {
            add
            {
                _IVXPMenuHookEvents_SinkHelper NewSink;

                Monitor.Enter(this);
                try
                {
                    if(this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    NewSink = new _IVXPMenuHookEvents_SinkHelper();

                    int Cookie = 0;
                    this.m_ConnectionPoint.Advise(NewSink, out Cookie);
                    NewSink.m_dwCookie = Cookie;
                    NewSink.m_OnDrawItemDelegate = value;
                    this.m_aEventSinkHelpers.Add(NewSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    int count = (this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if(0 < count)
                    {
                        do
                        {
                            _IVXPMenuHookEvents_SinkHelper Sink = (_IVXPMenuHookEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            // The index advances only on a miss, because the loop stops at the
                            // first removal.
                            if((Sink.m_OnDrawItemDelegate != null) && (Sink.m_OnDrawItemDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(Sink.m_dwCookie);
                                if(1 < count) break;
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        while(index < count);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers added here can change the item size through the sink's by-reference cx and cy.
        /// With two handlers there are two connections and two separate callbacks.
        /// </summary>
        public event _IVXPMenuHookEvents_OnMeasureItemEventHandler OnMeasureItem
        {
            add
            {
                _IVXPMenuHookEvents_SinkHelper NewSink;

                Monitor.Enter(this);
                try
                {
                    if(this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    NewSink = new _IVXPMenuHookEvents_SinkHelper();

                    int Cookie = 0;
                    this.m_ConnectionPoint.Advise(NewSink, out Cookie);
                    NewSink.m_dwCookie = Cookie;
                    NewSink.m_OnMeasureItemDelegate = value;
                    this.m_aEventSinkHelpers.Add(NewSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    int count = (this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if(0 < count)
                    {
                        do
                        {
                            _IVXPMenuHookEvents_SinkHelper Sink = (_IVXPMenuHookEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if((Sink.m_OnMeasureItemDelegate != null) && (Sink.m_OnMeasureItemDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(Sink.m_dwCookie);
                                // With a single remaining sink of any event, removing it here
                                // releases the point for all eight events.
                                if(1 < count) break;
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        while(index < count);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers receive only the menu window handle, through the sink's OnMenuDone.
        /// </summary>
        public event _IVXPMenuHookEvents_OnMenuDoneEventHandler OnMenuDone
        {
            add
            {
                _IVXPMenuHookEvents_SinkHelper NewSink;

                Monitor.Enter(this);
                try
                {
                    if(this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    NewSink = new _IVXPMenuHookEvents_SinkHelper();

                    int Cookie = 0;
                    this.m_ConnectionPoint.Advise(NewSink, out Cookie);
                    NewSink.m_dwCookie = Cookie;
                    NewSink.m_OnMenuDoneDelegate = value;
                    this.m_aEventSinkHelpers.Add(NewSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // Null here means the provider is back in its initial state, so remove returns
                    // without touching COM.
                    int count = (this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if(0 < count)
                    {
                        do
                        {
                            _IVXPMenuHookEvents_SinkHelper Sink = (_IVXPMenuHookEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if((Sink.m_OnMenuDoneDelegate != null) && (Sink.m_OnMenuDoneDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(Sink.m_dwCookie);
                                if(1 < count) break;
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        while(index < count);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Handlers receive the menu window handle, the item count and the system-menu flag through
        /// the sink's OnMenuInit.
        /// </summary>
        public event _IVXPMenuHookEvents_OnMenuInitEventHandler OnMenuInit
        {
            add
            {
                _IVXPMenuHookEvents_SinkHelper NewSink;

                Monitor.Enter(this);
                try
                {
                    if(this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }

                    NewSink = new _IVXPMenuHookEvents_SinkHelper();

                    int Cookie = 0;
                    this.m_ConnectionPoint.Advise(NewSink, out Cookie);
                    NewSink.m_dwCookie = Cookie;
                    NewSink.m_OnMenuInitDelegate = value;
                    this.m_aEventSinkHelpers.Add(NewSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    int count = (this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if(0 < count)
                    {
                        do
                        {
                            _IVXPMenuHookEvents_SinkHelper Sink = (_IVXPMenuHookEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if((Sink.m_OnMenuInitDelegate != null) && (Sink.m_OnMenuInitDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(Sink.m_dwCookie);
                                if(1 < count) break;
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Clearing the list together with the point keeps both fields
                                // either set or null, as Init sets them together.
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        while(index < count);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Only stores the container; the first add of any of the eight events triggers the
        /// connection-point lookup. The cast throws InvalidCastException if the object lacks the
        /// container interface.
        /// </summary>
        public _IVXPMenuHookEvents_EventProvider(object p_ConnectionPointContainer)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)p_ConnectionPointContainer;
        }

        public void Dispose()
        {
            // Same reflective call as the tooltip provider, so whatever Finalize this type has
            // runs now.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
