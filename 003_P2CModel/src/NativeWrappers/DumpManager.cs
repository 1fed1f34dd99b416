/*
 * Exposes the native CreateDump entry point, which takes no arguments.
 */
using System.Runtime.InteropServices;

namespace P2CModel.NativeWrappers
{
  public class DumpManager
  {
    [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateDump();

  }
}
