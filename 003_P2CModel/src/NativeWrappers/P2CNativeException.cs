/*
 * Exception type for failures reported by the native P2C layer, carrying an optional message and
 * inner exception.
 */
using System;

namespace P2CModel.NativeWrappers
{
    public class P2CNativeException : Exception
    {
        public P2CNativeException() : base() { }
        public P2CNativeException(string message) : base(message) { }
        public P2CNativeException(string message, Exception innerException) : base(message, innerException) { }
    }
}
