using System;

namespace UtilsLib.Native
{
    /// <summary>
    /// Called by native code once per result, with a descriptor and a name.
    /// </summary>
    public delegate void NativeResultsHandler(IntPtr descriptor, IntPtr name);
}
