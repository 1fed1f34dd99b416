/*
 * Bridges events from COM connection points to .NET delegates for two event sources. For each
 * source, a provider wraps the container passed to its constructor. On the first handler added, it
 * looks up the connection point for the event interface and creates a list of sink helpers. Each
 * added handler gets its own helper, registered with Advise and stored with its cookie, and the
 * helper forwards incoming events to its one delegate if set. Removing a handler unadvises the
 * matching helper, removing the last one releases the connection point so the next add starts over
 * through Init, and all add and remove calls lock on the provider instance.
 */
namespace VXPLibrary {
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// No class interface is generated, so COM sees this object only through the event interface it
  /// implements, which is the one the connection point calls.
  /// </summary>
  [ClassInterfaceAttribute(ClassInterfaceType.None)]
  public sealed class _IVXPQuickHTMLEvents_SinkHelper : _IVXPQuickHTMLEvents {

    /// <summary>
    /// Each provider add method sets one of these fields on a fresh helper, so a helper normally
    /// carries a single non-null delegate and ignores the other events it receives.
    /// </summary>
    public _IVXPQuickHTMLEvents_OnControlGetSizeEventHandler m_OnControlGetSizeDelegate;

    public _IVXPQuickHTMLEvents_OnGetTextEventHandler m_OnGetTextDelegate;

    public _IVXPQuickHTMLEvents_OnRecalculateEventHandler m_OnRecalculateDelegate;

    public _IVXPQuickHTMLEvents_OnSourceChangedEventHandler m_OnSourceChangedDelegate;

    public _IVXPQuickHTMLEvents_OnSetDefaultsEventHandler m_OnSetDefaultsDelegate;

    public _IVXPQuickHTMLEvents_OnDocumentDrawEventHandler m_OnDocumentDrawDelegate;

    public _IVXPQuickHTMLEvents_OnDocumentGetSizeEventHandler m_OnDocumentGetSizeDelegate;

    /// <summary>
    /// Cookie returned by Advise for this helper; the provider passes it back to Unadvise to end
    /// only this helper's connection.
    /// </summary>
    public int m_dwCookie;

    /// <summary>
    /// The connection point calls this on every advised helper; with no delegate set, RetWidth and
    /// RetHeight go back to the caller unchanged, so the COM side sees the values it passed in.
    /// </summary>
    public void OnControlGetSize(int Index, string Control, ref short RetWidth, ref short RetHeight, string Args) {
      if ((m_OnControlGetSizeDelegate != null)) {
        m_OnControlGetSizeDelegate(Index, Control, ref RetWidth, ref RetHeight, Args);
      }
    }

    /// <summary>
    /// RetText is by reference so a handler can supply the text; when this helper has no OnGetText
    /// handler, the string the caller passed is returned as is.
    /// </summary>
    public void OnGetText(string Control, string id, int XPos, int YPos, ref string RetText) {
      if ((m_OnGetTextDelegate != null)) {
        m_OnGetTextDelegate(Control, id, XPos, YPos, ref RetText);
      }
    }

    /// <summary>
    /// Events without by-reference arguments are dropped when no handler is set, and nothing flows
    /// back to the source.
    /// </summary>
    public void OnRecalculate(bool RelativeSize, bool Pixels) {
      if ((m_OnRecalculateDelegate != null)) {
        m_OnRecalculateDelegate(RelativeSize, Pixels);
      }
    }

    public void OnSourceChanged(bool NotSilent) {
      if ((m_OnSourceChangedDelegate != null)) {
        m_OnSourceChangedDelegate(NotSilent);
      }
    }

    /// <summary>
    /// Like the other forwarders, this runs the delegate synchronously on whatever thread the COM
    /// call arrives on.
    /// </summary>
    public void OnSetDefaults() {
      if ((m_OnSetDefaultsDelegate != null)) {
        m_OnSetDefaultsDelegate();
      }
    }

    /// <summary>
    /// hBitmap arrives as a 32-bit int and x, y, w, h as 16-bit shorts; they are forwarded without
    /// conversion, so a handler works in those widths.
    /// </summary>
    public void OnDocumentDraw(string ID, string Src, int hBitmap, short x, short y, short w, short h) {
      if ((m_OnDocumentDrawDelegate != null)) {
        m_OnDocumentDrawDelegate(ID, Src, hBitmap, x, y, w, h);
      }
    }

    /// <summary>
    /// Same by-reference sizing pattern as OnControlGetSize: the handler writes RetWidth and
    /// RetHeight, and without one the incoming values come back untouched.
    /// </summary>
    public void OnDocumentGetSize(string ID, string Src, ref short RetWidth, ref short RetHeight) {
      if ((m_OnDocumentGetSizeDelegate != null)) {
        m_OnDocumentGetSizeDelegate(ID, Src, ref RetWidth, ref RetHeight);
      }
    }

    /// <summary>
    /// Internal, so only providers in this assembly create helpers; it starts inert with cookie
    /// zero until the provider stores a cookie and one delegate.
    /// </summary>
    internal _IVXPQuickHTMLEvents_SinkHelper() {
      m_dwCookie = 0;
      m_OnControlGetSizeDelegate = null;
      m_OnGetTextDelegate = null;
      m_OnRecalculateDelegate = null;
      m_OnSourceChangedDelegate = null;
      m_OnSetDefaultsDelegate = null;
      m_OnDocumentDrawDelegate = null;
      m_OnDocumentGetSizeDelegate = null;
    }
  }

  internal sealed partial class _IVXPQuickHTMLEvents_EventProvider : _IVXPQuickHTMLEvents_Event, IDisposable {

    /// <summary>
    /// Set once by the constructor; Init asks it for the connection point each time the provider
    /// goes from no handlers to one.
    /// </summary>
    private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;

    /// <summary>
    /// Advised helpers in the order added; null before the first add and again after the last
    /// removal, which the remove methods treat as an empty list.
    /// </summary>
    private System.Collections.ArrayList m_aEventSinkHelpers;

    /// <summary>
    /// Null until the first add and again after the last remove releases it; add methods test it to
    /// decide whether Init must run first.
    /// </summary>
    private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

    /// <summary>
    /// Builds the event interface IID from a fixed 16-byte array and asks the container for the
    /// matching connection point; a failure surfaces as an exception before the field is assigned,
    /// so the next add tries Init again.
    /// </summary>
    private void Init() {
      System.Runtime.InteropServices.UCOMIConnectionPoint tmpConnectionPoint = null;
      System.Guid tmpIID = new System.Guid(new byte[] {
            59, 
            199, 
            82, 
            82, 
            177, 
            81, 
            187, 
            76, 
            140, 
            111, 
            171, 
            3, 
            55, 
            181, 
            84, 
            155});
      m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
      m_ConnectionPoint = ((System.Runtime.InteropServices.UCOMIConnectionPoint)(tmpConnectionPoint));
      // A fresh list each time Init runs; any earlier list was set to null when the last helper
      // was removed.
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }

    /// <summary>
    /// Subscribes one handler: connect if needed, advise a new helper, record its cookie and
    /// delegate, then list it. Because Advise runs before the delegate is stored, an event raised
    /// in between reaches a helper whose null check simply drops it.
    /// </summary>
    public void add_OnControlGetSize(_IVXPQuickHTMLEvents_OnControlGetSizeEventHandler value) {
      // Locking on this keeps two add or remove calls from interleaving their changes to the list
      // and the connection point.
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = new _IVXPQuickHTMLEvents_SinkHelper();
        int tmpCookie = 0;
        // If Advise throws, the helper is never listed, the finally block still releases the lock,
        // and the list is left as it was.
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnControlGetSizeDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Scans helpers from the front and removes only the first whose OnControlGetSize delegate
    /// equals value, so adding the same handler twice needs two removes; an unknown value or an
    /// empty provider changes nothing.
    /// </summary>
    public void remove_OnControlGetSize(_IVXPQuickHTMLEvents_OnControlGetSizeEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        // A null list, as before the first add or after the last removal, counts as empty and
        // skips the loop.
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = ((_IVXPQuickHTMLEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            // Delegate equality compares target and method, so a newly created delegate for the
            // same method on the same object still matches.
            if (((tmpSinkHelper.m_OnControlGetSizeDelegate != null) 
                        && tmpSinkHelper.m_OnControlGetSizeDelegate.Equals(value))) {
              // count still holds the size from before this removal, so count > 1 means other
              // helpers remain. Example: with three helpers the loop stops leaving two; with one,
              // the connection point is released.
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              // Last helper gone: release the runtime wrapper's reference to the connection point
              // and clear both fields, so the next add runs Init and builds a new list.
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            // No match at this index; if index reaches count, the loop ends without touching the
            // connection point.
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// A helper made here can be removed only by remove_OnGetText, since each remove method looks
    /// only at its own delegate field.
    /// </summary>
    public void add_OnGetText(_IVXPQuickHTMLEvents_OnGetTextEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = new _IVXPQuickHTMLEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnGetTextDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Only helpers whose m_OnGetTextDelegate is set are candidates; helpers carrying other events
    /// are skipped even though they share the list.
    /// </summary>
    public void remove_OnGetText(_IVXPQuickHTMLEvents_OnGetTextEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = ((_IVXPQuickHTMLEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnGetTextDelegate != null) 
                        && tmpSinkHelper.m_OnGetTextDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Every add opens its own connection: two OnRecalculate handlers yield two helpers and two
    /// cookies, and the source calls OnRecalculate on both.
    /// </summary>
    public void add_OnRecalculate(_IVXPQuickHTMLEvents_OnRecalculateEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = new _IVXPQuickHTMLEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnRecalculateDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Removing one OnRecalculate handler leaves any other OnRecalculate helpers advised; the
    /// connection point is released only when the list held just this one helper.
    /// </summary>
    public void remove_OnRecalculate(_IVXPQuickHTMLEvents_OnRecalculateEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = ((_IVXPQuickHTMLEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnRecalculateDelegate != null) 
                        && tmpSinkHelper.m_OnRecalculateDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Adding a null value still advises a helper; its OnSourceChanged forwarder then finds a null
    /// delegate and does nothing.
    /// </summary>
    public void add_OnSourceChanged(_IVXPQuickHTMLEvents_OnSourceChangedEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = new _IVXPQuickHTMLEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnSourceChangedDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// A null value never matches, because the test requires a non-null stored delegate before
    /// calling Equals.
    /// </summary>
    public void remove_OnSourceChanged(_IVXPQuickHTMLEvents_OnSourceChangedEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = ((_IVXPQuickHTMLEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnSourceChangedDelegate != null) 
                        && tmpSinkHelper.m_OnSourceChangedDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Init runs under the lock, so first adds for different events racing each other still share
    /// one connection point and one list.
    /// </summary>
    public void add_OnSetDefaults(_IVXPQuickHTMLEvents_OnSetDefaultsEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = new _IVXPQuickHTMLEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnSetDefaultsDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The break right after RemoveAt keeps the loop from reading the shifted list with a stale
    /// index and count.
    /// </summary>
    public void remove_OnSetDefaults(_IVXPQuickHTMLEvents_OnSetDefaultsEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = ((_IVXPQuickHTMLEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnSetDefaultsDelegate != null) 
                        && tmpSinkHelper.m_OnSetDefaultsDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The order connect, advise, store matters: Init must have created m_aEventSinkHelpers before
    /// Add can list the helper.
    /// </summary>
    public void add_OnDocumentDraw(_IVXPQuickHTMLEvents_OnDocumentDrawEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = new _IVXPQuickHTMLEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnDocumentDrawDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Example: helpers [A with OnDocumentDraw = h, B with OnGetText = g], remove h: count is 2,
    /// index 0 matches, A is removed and unadvised, and since 2 &gt; 1 the connection point stays
    /// for B.
    /// </summary>
    public void remove_OnDocumentDraw(_IVXPQuickHTMLEvents_OnDocumentDrawEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = ((_IVXPQuickHTMLEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnDocumentDrawDelegate != null) 
                        && tmpSinkHelper.m_OnDocumentDrawDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The lock covers only the bookkeeping here; the handler itself runs later when the event
    /// arrives, outside this lock.
    /// </summary>
    public void add_OnDocumentGetSize(_IVXPQuickHTMLEvents_OnDocumentGetSizeEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = new _IVXPQuickHTMLEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnDocumentGetSizeDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Example: one helper holding this handler: count 1, match at index 0, Unadvise, then release
    /// and null both fields, returning the provider to its just-constructed state.
    /// </summary>
    public void remove_OnDocumentGetSize(_IVXPQuickHTMLEvents_OnDocumentGetSizeEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPQuickHTMLEvents_SinkHelper tmpSinkHelper = ((_IVXPQuickHTMLEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnDocumentGetSizeDelegate != null) 
                        && tmpSinkHelper.m_OnDocumentGetSizeDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Only stores the container; the cast throws InvalidCastException if the object lacks the
    /// connection point container interface, and no COM call happens until the first add.
    /// </summary>
    public _IVXPQuickHTMLEvents_EventProvider(object container) {
      m_ConnectionPointContainer = ((System.Runtime.InteropServices.UCOMIConnectionPointContainer)(container));
    }

    /// <summary>
    /// Looks up Finalize on object and invokes it on this instance through reflection, which
    /// dispatches to the most derived override (doing nothing if there is none); SuppressFinalize
    /// then keeps the garbage collector from finalizing it again.
    /// </summary>
    public void Dispose() {
      typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
      System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Exposed to COM the same way as the QuickHTML helper: only the tooltip event interface is
  /// visible to the source.
  /// </summary>
  [ClassInterfaceAttribute(ClassInterfaceType.None)]
  public sealed class _IVXPTooltipEvents_SinkHelper : _IVXPTooltipEvents {

    /// <summary>
    /// One helper per subscription; the provider sets just one of these fields.
    /// </summary>
    public _IVXPTooltipEvents_OnMouseClickEventHandler m_OnMouseClickDelegate;

    public _IVXPTooltipEvents_OnWndMsgEventHandler m_OnWndMsgDelegate;

    public _IVXPTooltipEvents_OnSoundStopEventHandler m_OnSoundStopDelegate;

    public _IVXPTooltipEvents_OnSoundAdjustEventHandler m_OnSoundAdjustDelegate;

    public _IVXPTooltipEvents_OnSoundPlayEventHandler m_OnSoundPlayDelegate;

    public _IVXPTooltipEvents_OnStateChangedEventHandler m_OnStateChangedDelegate;

    /// <summary>
    /// Zero until the provider stores the value Advise returned; Unadvise needs it to drop this
    /// connection.
    /// </summary>
    public int m_dwCookie;

    /// <summary>
    /// Cancel is by reference: whatever value the handler leaves is returned to the COM caller, and
    /// with no handler it comes back as passed.
    /// </summary>
    public void OnMouseClick(int X, int Y, int Button, int DoubleClick, int Transition, ref bool Cancel) {
      if ((m_OnMouseClickDelegate != null)) {
        m_OnMouseClickDelegate(X, Y, Button, DoubleClick, Transition, ref Cancel);
      }
    }

    /// <summary>
    /// Both Cancel and ReturnCode flow back to the caller; Msg, wParam and lParam arrive as 32-bit
    /// ints and are forwarded unchanged.
    /// </summary>
    public void OnWndMsg(int Msg, int wParam, int lParam, ref bool Cancel, ref int ReturnCode) {
      if ((m_OnWndMsgDelegate != null)) {
        m_OnWndMsgDelegate(Msg, wParam, lParam, ref Cancel, ref ReturnCode);
      }
    }

    /// <summary>
    /// The VXPSound argument is passed straight through; the helper neither keeps nor releases it.
    /// </summary>
    public void OnSoundStop(VXPSound Sound) {
      if ((m_OnSoundStopDelegate != null)) {
        m_OnSoundStopDelegate(Sound);
      }
    }

    /// <summary>
    /// Volume is forwarded as the float the source sent, with no range check here.
    /// </summary>
    public void OnSoundAdjust(VXPSound Sound, float Volume) {
      if ((m_OnSoundAdjustDelegate != null)) {
        m_OnSoundAdjustDelegate(Sound, Volume);
      }
    }

    /// <summary>
    /// Another by-reference Cancel: the handler's value is what the source gets back.
    /// </summary>
    public void OnSoundPlay(VXPSound Sound, ref bool Cancel) {
      if ((m_OnSoundPlayDelegate != null)) {
        m_OnSoundPlayDelegate(Sound, ref Cancel);
      }
    }

    /// <summary>
    /// NewState is passed on as received, with no check of its value here.
    /// </summary>
    public void OnStateChanged(VXPTooltipState NewState) {
      if ((m_OnStateChangedDelegate != null)) {
        m_OnStateChangedDelegate(NewState);
      }
    }

    /// <summary>
    /// Created only by the tooltip provider in this assembly; starts with no delegate and cookie
    /// zero.
    /// </summary>
    internal _IVXPTooltipEvents_SinkHelper() {
      m_dwCookie = 0;
      m_OnMouseClickDelegate = null;
      m_OnWndMsgDelegate = null;
      m_OnSoundStopDelegate = null;
      m_OnSoundAdjustDelegate = null;
      m_OnSoundPlayDelegate = null;
      m_OnStateChangedDelegate = null;
    }
  }

  internal sealed partial class _IVXPTooltipEvents_EventProvider : _IVXPTooltipEvents_Event, IDisposable {

    /// <summary>
    /// Container passed to the constructor; asked for the tooltip event connection point whenever
    /// Init runs.
    /// </summary>
    private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;

    /// <summary>
    /// Advised tooltip helpers; null outside the span between the first add and the last remove.
    /// </summary>
    private System.Collections.ArrayList m_aEventSinkHelpers;

    /// <summary>
    /// Checked by every add to decide whether Init must run first.
    /// </summary>
    private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

    /// <summary>
    /// Same lookup as the QuickHTML provider's Init, but with its own fixed IID bytes, so it asks
    /// the container for a different connection point.
    /// </summary>
    private void Init() {
      System.Runtime.InteropServices.UCOMIConnectionPoint tmpConnectionPoint = null;
      System.Guid tmpIID = new System.Guid(new byte[] {
            4, 
            225, 
            212, 
            248, 
            58, 
            26, 
            49, 
            65, 
            155, 
            254, 
            45, 
            131, 
            55, 
            25, 
            73, 
            174});
      m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
      m_ConnectionPoint = ((System.Runtime.InteropServices.UCOMIConnectionPoint)(tmpConnectionPoint));
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }

    /// <summary>
    /// Tooltip subscriptions follow the same steps: lazy Init, one new helper per handler, cookie
    /// and delegate stored, then the helper is listed.
    /// </summary>
    public void add_OnMouseClick(_IVXPTooltipEvents_OnMouseClickEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPTooltipEvents_SinkHelper tmpSinkHelper = new _IVXPTooltipEvents_SinkHelper();
        int tmpCookie = 0;
        // If the connection point rejects the sink, the exception leaves the list unchanged and
        // the lock is released in finally.
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnMouseClickDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// First-match removal by delegate equality; the remaining helpers, including other
    /// OnMouseClick helpers, stay advised.
    /// </summary>
    public void remove_OnMouseClick(_IVXPTooltipEvents_OnMouseClickEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPTooltipEvents_SinkHelper tmpSinkHelper = ((_IVXPTooltipEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnMouseClickDelegate != null) 
                        && tmpSinkHelper.m_OnMouseClickDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              // count is the size before removal, so a value of 1 means this was the last helper.
              if ((count > 1)) {
                break;
              }
              // Releases the wrapper and clears state so the next add reconnects through Init.
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// A helper created here answers only OnWndMsg; for the other tooltip events its null checks
    /// make it do nothing.
    /// </summary>
    public void add_OnWndMsg(_IVXPTooltipEvents_OnWndMsgEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPTooltipEvents_SinkHelper tmpSinkHelper = new _IVXPTooltipEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnWndMsgDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Does nothing when value was never added or the provider has no helpers.
    /// </summary>
    public void remove_OnWndMsg(_IVXPTooltipEvents_OnWndMsgEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPTooltipEvents_SinkHelper tmpSinkHelper = ((_IVXPTooltipEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnWndMsgDelegate != null) 
                        && tmpSinkHelper.m_OnWndMsgDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Each OnSoundStop subscription advises a new helper, so N handlers mean N connections and N
    /// calls per event.
    /// </summary>
    public void add_OnSoundStop(_IVXPTooltipEvents_OnSoundStopEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPTooltipEvents_SinkHelper tmpSinkHelper = new _IVXPTooltipEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnSoundStopDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Searches only m_OnSoundStopDelegate fields; a match is unadvised with its own cookie,
    /// leaving other connections in place.
    /// </summary>
    public void remove_OnSoundStop(_IVXPTooltipEvents_OnSoundStopEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPTooltipEvents_SinkHelper tmpSinkHelper = ((_IVXPTooltipEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnSoundStopDelegate != null) 
                        && tmpSinkHelper.m_OnSoundStopDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Runs Init only when no connection point is held, which is the case before the first add and
    /// after the last remove.
    /// </summary>
    public void add_OnSoundAdjust(_IVXPTooltipEvents_OnSoundAdjustEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPTooltipEvents_SinkHelper tmpSinkHelper = new _IVXPTooltipEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnSoundAdjustDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Example: helpers [A and B, both with OnSoundAdjust = h]: one call removes A only; a second
    /// call finds B at index 0 and, with count 1, releases the connection point.
    /// </summary>
    public void remove_OnSoundAdjust(_IVXPTooltipEvents_OnSoundAdjustEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPTooltipEvents_SinkHelper tmpSinkHelper = ((_IVXPTooltipEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnSoundAdjustDelegate != null) 
                        && tmpSinkHelper.m_OnSoundAdjustDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The stored handler receives OnSoundPlay calls with a by-reference Cancel it may set.
    /// </summary>
    public void add_OnSoundPlay(_IVXPTooltipEvents_OnSoundPlayEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPTooltipEvents_SinkHelper tmpSinkHelper = new _IVXPTooltipEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnSoundPlayDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The lock keeps this scan from running while another thread adds or removes, so index and
    /// count stay valid for the list read here.
    /// </summary>
    public void remove_OnSoundPlay(_IVXPTooltipEvents_OnSoundPlayEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPTooltipEvents_SinkHelper tmpSinkHelper = ((_IVXPTooltipEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnSoundPlayDelegate != null) 
                        && tmpSinkHelper.m_OnSoundPlayDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The last tooltip add method; state-change handlers run when the event arrives, outside this
    /// lock.
    /// </summary>
    public void add_OnStateChanged(_IVXPTooltipEvents_OnStateChangedEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        if ((m_ConnectionPoint == null)) {
          Init();
        }
        _IVXPTooltipEvents_SinkHelper tmpSinkHelper = new _IVXPTooltipEvents_SinkHelper();
        int tmpCookie = 0;
        m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
        tmpSinkHelper.m_dwCookie = tmpCookie;
        tmpSinkHelper.m_OnStateChangedDelegate = value;
        m_aEventSinkHelpers.Add(tmpSinkHelper);
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// The shared connection point is released when the final helper of any event type is removed,
    /// not only an OnStateChanged helper.
    /// </summary>
    public void remove_OnStateChanged(_IVXPTooltipEvents_OnStateChangedEventHandler value) {
      System.Threading.Monitor.Enter(this);
      try {
        int index = 0;
        int count = ((m_aEventSinkHelpers == null) ? 0 : m_aEventSinkHelpers.Count);
        if ((0 < count)) {
          do {
            _IVXPTooltipEvents_SinkHelper tmpSinkHelper = ((_IVXPTooltipEvents_SinkHelper)(m_aEventSinkHelpers[index]));
            if (((tmpSinkHelper.m_OnStateChangedDelegate != null) 
                        && tmpSinkHelper.m_OnStateChangedDelegate.Equals(value))) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
              if ((count > 1)) {
                break;
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
              break;
            }
            index = (index + 1);
          }
          while ((index < count));
        }
      }
      finally {
        System.Threading.Monitor.Exit(this);
      }
    }

    /// <summary>
    /// Stores the container only; an object lacking the container interface fails the cast here,
    /// before any handler is added.
    /// </summary>
    public _IVXPTooltipEvents_EventProvider(object container) {
      m_ConnectionPointContainer = ((System.Runtime.InteropServices.UCOMIConnectionPointContainer)(container));
    }

    /// <summary>
    /// Same reflective Finalize call followed by SuppressFinalize as the QuickHTML provider's
    /// Dispose.
    /// </summary>
    public void Dispose() {
      typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
      System.GC.SuppressFinalize(this);
    }
  }
}
