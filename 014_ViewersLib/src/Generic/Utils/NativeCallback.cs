using System;

namespace ViewersLib.Generic.Utils
{
    /// <summary>
    /// Native code hands over a pointer to one structure.
    /// </summary>
    public delegate void NativeCallback(IntPtr ptr);
}
