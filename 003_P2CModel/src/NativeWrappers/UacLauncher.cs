/*
 * Wraps native calls that check for administrator rights and relaunch with elevation, tracing any
 * exception and returning false instead.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Diagnostics;

namespace P2CModel.NativeWrappers
{
  public class UacLauncher
  {
    [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr IsRunAsAdmin(ref bool res);

    [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr TryRunSelfAsAdmin(ref bool res);

    /// <summary>
    /// Set only after a successful native check, so after a failure it stays null and the next call
    /// tries again.
    /// </summary>
    private static bool? isRunAsAdmin = null;

    public static bool IsRunAsAdmin()
    {
      if(isRunAsAdmin.HasValue) return isRunAsAdmin.Value;
      try
      {
        bool UACResult = false;
        BaseNativeException.Dispatch(IsRunAsAdmin(ref UACResult));
        isRunAsAdmin = UACResult;
      }
      catch(Exception ex)
      {
        Trace.WriteLine(ex);
      }
      // Yields false when the check failed and nothing was cached.
      return isRunAsAdmin.GetValueOrDefault();
    }

    public static bool TryRunSelfAsAdmin()
    {
      bool res = false;
      try
      {
        BaseNativeException.Dispatch(TryRunSelfAsAdmin(ref res));
      }
      catch(Exception ex)
      {
        Trace.WriteLine(ex);
      }
      return res;
    }
  }
}
