using System;

namespace ViewersLib.Generic.Utils
{
    /// <summary>
    /// Native code hands a string over: a pointer and its length in characters (negative: up to
    /// the terminating null).
    /// </summary>
    public delegate void StringReceiverHandler(IntPtr pStr, int size);
}
