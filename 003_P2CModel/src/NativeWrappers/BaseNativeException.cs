/*
 * Turns an error object from the P2CNative library, held as a pointer, into a managed exception,
 * and frees that native object when the exception is finished with. Dispatch takes either a
 * status/data pair or a pointer that is already known. A zero pointer means no error, and Dispatch
 * returns normally. Otherwise the native type code picks a subclass, and that subclass is thrown
 * holding the pointer. From then on the exception owns the native object, until Dispose or the
 * finalizer releases it.
 */
using System;
using System.Runtime.InteropServices;
using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
    public abstract class BaseNativeException: Exception, IDisposable
    {
        [DllImport(@"P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetType_INativeException(IntPtr self);
        [DllImport(@"P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern void dtor_INativeException(IntPtr self);
        [DllImport(@"P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DispatchNativeException(int status, int data);

        /// <summary>
        /// Handle to the native exception object. It is reset to zero after release, so a second
        /// Dispose call does nothing.
        /// </summary>
        private IntPtr self = IntPtr.Zero;

        protected BaseNativeException(IntPtr self)
            :base()
        {
            this.self = self;
        }

        protected BaseNativeException(IntPtr self, string message)
            : base(message)
        {
            this.self = self;
        }

        public static void Dispatch(int status, int data)
        {
            // The native call maps the pair to an exception object pointer. When it returns zero,
            // the pointer overload throws nothing.
            Dispatch(DispatchNativeException(status, data));           
        }

        public static void Dispatch(IntPtr ptr)
        {
            if (ptr != IntPtr.Zero)
            {
                // The native side reports the type code, and it is cast to NativeExceptionType for
                // the switch below.
                int exType = GetType_INativeException(ptr);
                // Every listed code throws, so no case falls through or returns. The thrown
                // exception takes over ptr, and its own Dispose frees the native object.
                switch ((NativeExceptionType)exType)
                {
                    case NativeExceptionType.neUnknownError:
                        throw new UnknownErrorNativeException(ptr);
                    case NativeExceptionType.neBadAlloc:
                        throw new BadAllocNativeException(ptr);
                    case NativeExceptionType.neStdException:
                        throw new StdNativeException(ptr);
                    case NativeExceptionType.neWrongParams:
                        throw new WrongParamsNativeException(ptr);
                    case NativeExceptionType.neWin32Fail:
                        throw new Win32FailNativeException(ptr);
                    case NativeExceptionType.neNotSupported:
                        throw new NotSupportedNativeException(ptr);
                    case NativeExceptionType.neOIError:
                        throw new OINativeException(ptr);
                    case NativeExceptionType.neStorageError:
                        throw new OLEStorageNativeException(ptr);
                    case NativeExceptionType.neGeneralNetworkError:
                        throw new GeneralNetworkNativeException(ptr);
                    case NativeExceptionType.neRequiredPluginSetings:
                        throw new RequiredPluginSetingsNativeException(ptr);
					case NativeExceptionType.neInterrupted:
						throw new InterruptedException(ptr);
					case NativeExceptionType.neOpenFailed:
						throw new OpenFailedException(ptr);
					case NativeExceptionType.neWrongPassword:
						throw new WrongPasswordException(ptr);
                    case NativeExceptionType.neInitError:
                        throw new InitErrorException(ptr);
                    case NativeExceptionType.neInitOutlook64Error:
                        throw new InitOutlook64ErrorException(ptr);
                    case NativeExceptionType.neFileError:
                        throw new FileErrorNativeException(ptr);
                    case NativeExceptionType.neCantMountNetworkDrive:
                        throw new CantMountNetworkDriveException(ptr);
                    case NativeExceptionType.neSharingViolation:
                        throw new SharingViolationException(ptr);
                    case NativeExceptionType.neNotFound:
                        throw new NotFoundException(ptr);
                    case NativeExceptionType.neReadOnlyError:
                        throw new ReadOnlyException(ptr);
                    case NativeExceptionType.neNetworkConnectionError:
                        throw new NetworkConnectionException(ptr);
                    case NativeExceptionType.neWrongDatabaseVersion:
                        throw new WrongDatabaseVersionException(ptr);
                    case NativeExceptionType.neDataSourceCorrupted:
                        throw new DataSourceCorruptedException(ptr);
                    case NativeExceptionType.neNotSupportedVersion:
                        throw new NotSupportedVersionException(ptr);
                    
                    default:
                        // An unrecognized code throws a plain P2CNativeException. Its message is a
                        // resource string formatted with the raw integer code.
                        throw new P2CNativeException(string.Format(P2CModel.Model.Model.MainModel.ResourceManager.GetMessage("Exception.UnknownCodeOfException"), exType));
                }
            }
        }

        public NativeExceptionType ExceptionType
        {
            get
            {
                // The native object is queried on every read rather than cached, so this is
                // meaningful only while self is still nonzero, before Dispose.
                return (NativeExceptionType)GetType_INativeException(self);
            }
        }

        #region IDisposable
        public void Dispose()
        {
            // The lock serializes explicit Dispose calls. The check inside it ensures
            // dtor_INativeException runs at most once for the handle.
            lock (this)
            {
                if (self != IntPtr.Zero)
                {
                    dtor_INativeException(self);
                    self = IntPtr.Zero;
                }
            }
            // After an explicit Dispose the finalizer is no longer needed, because the native
            // object is already freed.
            GC.SuppressFinalize(this);
        }

        ~BaseNativeException()
        {
            // Frees the native object through the same path when user code never called Dispose on
            // a caught exception.
            this.Dispose();
        }
        #endregion
    }
}
