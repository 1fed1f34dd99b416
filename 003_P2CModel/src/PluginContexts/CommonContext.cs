/*
 * Managed side of a native common context: the constructor creates the native object, hands it two
 * callbacks and keeps its handle in self. When native code asks for SQLite settings or reports a
 * corrupted base, the callbacks raise GetSQLiteParams or CommonBaseCorrupted and turn the outcome
 * back into plain integers. Dispose, called directly or from the finalizer, destroys the native
 * object once and clears the handle.
 */
using System;
using System.Text;
using P2CModel.NativeWrappers;
using System.Runtime.InteropServices;
using P2CModel.Model;

namespace P2CModel.PluginContexts
{
  public class CommonContext : IDisposable, IContext
  {
    [Serializable]
    public class SQLiteParams
    {
      public bool rawMode;

      public override string ToString()
      {
        StringBuilder sb = new StringBuilder();
        sb.Append(String.Format(P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("Common.SQLite.Context"), rawMode));
        return sb.ToString();
      }
    }

    /// <summary>
    /// The native-facing signature writes rawMode back through the reference and returns the status
    /// code produced by InternalGetSQLiteParams.
    /// </summary>
    protected delegate int InternalGetSQLiteParamsDelegate(ref int rawMode);

    protected delegate void InternalCommonBaseCorruptedDelegate([MarshalAs(UnmanagedType.LPWStr)] string name, bool messageFromNative);

    public delegate void GetSQLiteParamsDelegate(CommonContext commonContext, out SQLiteParams param);

    public delegate void CommonBaseCorruptedDelegate(CommonContext commonContext, string name, bool messageFromNative);

    public event GetSQLiteParamsDelegate GetSQLiteParams;

    public event CommonBaseCorruptedDelegate CommonBaseCorrupted;

    [DllImport("P2CNative", EntryPoint = "ctor_CommonContextCaller", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr ctor_CommonContextCaller(InternalGetSQLiteParamsDelegate GetSQLiteParamsCallback,
       InternalCommonBaseCorruptedDelegate OnCommonBaseCorruptedCallback, ref IntPtr self);

    [DllImport("P2CNative", EntryPoint = "dtor_CommonContextCaller", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr dtor_CommonContextCaller(IntPtr self);

    public CommonContext(UserContext userContext)
      : this(userContext, null, false)
    {
    }

    protected IntPtr self = IntPtr.Zero;
    /// <summary>
    /// Both callback delegates are kept in fields so they stay reachable while this object lives,
    /// because native code holds only function pointers to them and could otherwise call into
    /// collected delegates.
    /// </summary>
    protected InternalGetSQLiteParamsDelegate getSQLiteParamsCallback;
    protected InternalCommonBaseCorruptedDelegate commonBaseCorruptedCallback;
    protected UserContext userContext;
    private String url;
    private bool passiveMode = false;

    public CommonContext(UserContext userContext, String url, bool passiveMode)
    {
      this.userContext = userContext;
      this.url = url;
      this.passiveMode = passiveMode;

      this.getSQLiteParamsCallback = new InternalGetSQLiteParamsDelegate(InternalGetSQLiteParams);
      this.commonBaseCorruptedCallback = new InternalCommonBaseCorruptedDelegate(InternalOnCommonBaseCorrupted);
      BaseNativeException.Dispatch(ctor_CommonContextCaller(getSQLiteParamsCallback, 
          commonBaseCorruptedCallback, ref self));
    }

    public bool PassiveMode
    {
      get
      {
        return passiveMode;
      }
    }

    public String URL
    {
      get
      {
        return url;
      }
    }

    public UserContext UserContext
    {
      get
      {
        return userContext;
      }
    }

    public IntPtr Self
    {
      get
      {
        return self;
      }
    }

    protected int InternalGetSQLiteParams(ref int rawMode)
    {
      // Result codes are -1 when no handler is attached or a handler throws, 0 when the handler
      // leaves param null, and 1 when rawMode was filled in; for example, rawMode true gives
      // rawMode = 1 and a result of 1.
      int result = -1;
      try
      {
        if (GetSQLiteParams != null)
        {
          SQLiteParams param = null;
          GetSQLiteParams(this, out param);

          if (param != null)
          {
            rawMode = param.rawMode ? 1 : 0;
            result = 1;
          }
          else
          {
            result = 0;
          }
        }
      }
      catch (Exception e)
      {
        // Exceptions are reported to the main model rather than let out, so they never unwind into
        // the native caller.
        P2CModel.Model.Model.MainModel.OnProcessException(e);
      }
      return result;
    }

    protected void InternalOnCommonBaseCorrupted([MarshalAs(UnmanagedType.LPWStr)] string name, bool messageFromNative)
    {
      try
      {
        if (CommonBaseCorrupted != null)
        {
          CommonBaseCorrupted(this, name, messageFromNative);
        }
      }
      catch (Exception e)
      {
        P2CModel.Model.Model.MainModel.OnProcessException(e);
      }
    }

    public void Dispose()
    {
      // The lock and the zero check make repeated or concurrent calls destroy the native object
      // only once, and resetting self afterwards marks it as released.
      lock (this)
      {
        if (self != IntPtr.Zero)
        {
          BaseNativeException.Dispatch(dtor_CommonContextCaller(self));

          self = IntPtr.Zero;
        }
      }
      // After an explicit release the finalizer is suppressed, so it does not run Dispose again.
      GC.SuppressFinalize(this);
    }

    ~CommonContext()
    {
      Dispose();
    }
  }
}
