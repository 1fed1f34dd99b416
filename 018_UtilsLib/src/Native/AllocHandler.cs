using System;

namespace UtilsLib.Native
{
    /// <summary>
    /// Called by native code with the number of elements it needs; returns a pinned buffer.
    /// </summary>
    public delegate IntPtr AllocHandler(int count);
}
