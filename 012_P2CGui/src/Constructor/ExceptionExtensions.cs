/*
 * Follows an exception's InnerException chain recursively and returns the innermost exception, or
 * the given one when it has none.
 */
using System;

namespace P2CGui.Constructor
{
    public static class ExceptionExtensions
    {
        public static Exception GetOriginalException(this Exception ex)
        {
            if (ex.InnerException == null) return ex;

            return ex.InnerException.GetOriginalException();
        }
    }
}
