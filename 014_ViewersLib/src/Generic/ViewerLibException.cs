/*
 * Turns error pointers returned by ConverterLib.dll functions into managed exceptions. A zero
 * pointer means success; otherwise the native error type chooses which subclass is thrown. Each
 * exception keeps its native pointer, queries its type from it, and releases it through
 * DestroyException on Dispose or finalization.
 */
using System;
using System.Runtime.InteropServices;
using ViewersLib.Generic.Utils;

namespace ViewersLib.Generic
{
    public abstract class ViewerLibException : System.Exception, IDisposable
    {
        private IntPtr self; 
        [DllImport("ConverterLib.dll")]
        static extern void DestroyException(IntPtr e);
        [DllImport("ConverterLib.dll")]
        static extern int GetExceptionType(IntPtr e);
        [DllImport("ConverterLib.dll")]
        static extern void GetExceptionMessage(IntPtr e, StringReceiverHandler recv);


        /// <summary>
        /// Throws for every non-zero pointer, and unknown or unlisted type codes become
        /// UnknownException. Only GenericError reads a message from native code, through an ANSI
        /// string receiver, before throwing.
        /// </summary>
        public static void Dispatch(IntPtr nativeException)
        {
            if(nativeException != IntPtr.Zero)
            {
                ViewerLibExceptionType exT = (ViewerLibExceptionType)GetExceptionType(nativeException);
                switch(exT)  {
                    case ViewerLibExceptionType.Unknown:                        
                        throw new UnknownException(nativeException);                        
                    case ViewerLibExceptionType.GenericError:
                        using (AnsiStringReceiver AnsiReceiver = new AnsiStringReceiver())
                        {
                            GetExceptionMessage(nativeException, AnsiReceiver.ReceiveHandler);
                            throw new GenericErrorException(nativeException, AnsiReceiver.String);
                        }
                    case ViewerLibExceptionType.IncorrectFormat:
                        throw new IncorrectFormatException(nativeException);
                    case ViewerLibExceptionType.IncorrectArgs:
                        throw new IncorrectArgsException(nativeException);
                    case ViewerLibExceptionType.NotSupported:
                        throw new NotSupportedException(nativeException);
                    case ViewerLibExceptionType.PasswordProtected:
                        throw new PasswordProtectedException(nativeException);
                    default:
                        throw new UnknownException(nativeException);
                }
            }
        }

        protected ViewerLibException(IntPtr self)
        {
            this.self = self;
        }

        protected ViewerLibException(IntPtr self, string message)
            : base(message)
        {
            this.self = self;
        }

        public ViewerLibExceptionType ExceptionType
        {
            get
            {
                // Asks native code on each read instead of storing the type.
                return (ViewerLibExceptionType)GetExceptionType(self);
            }
        }

        /// <summary>
        /// Destroys the native error once and zeroes the pointer, so a second Dispose or the
        /// finalizer does nothing more.
        /// </summary>
        public void Dispose()
        {
            if (self != IntPtr.Zero)
            {
                DestroyException(self);
                self = IntPtr.Zero;                
            }
            GC.SuppressFinalize(this);
        }

        ~ViewerLibException()
        {
            Dispose();
        }


    }

    public class UnknownException : ViewerLibException
    {
        public UnknownException(IntPtr self) : base(self) {}
    }

    public class GenericErrorException : ViewerLibException
    {
        public GenericErrorException(IntPtr self, string message) : base(self, message) { }
    }

    public class IncorrectFormatException : ViewerLibException
    {
        public IncorrectFormatException(IntPtr self) : base(self) { }
    }

    public class IncorrectArgsException : ViewerLibException
    {
        public IncorrectArgsException(IntPtr self) : base(self) { }
    }

    public class PasswordProtectedException : ViewerLibException
    {
        public PasswordProtectedException(IntPtr self) : base(self) { }
    }

    /// <summary>
    /// This is ViewersLib.Generic.NotSupportedException, a different type from
    /// System.NotSupportedException; inside this namespace the short name resolves to this class.
    /// </summary>
    public class NotSupportedException : ViewerLibException
    {
        public NotSupportedException(IntPtr self) : base(self) { }
    }
}
