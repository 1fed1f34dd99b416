/*
 * Wraps a native enumeration observer so that the native library can report progress, raw progress
 * data, completion, keep-alive pings and skipped reads to managed event subscribers. The
 * constructor creates the managed callbacks, stores them in fields and registers them with the
 * native object, whose handle is written into `self`. Each callback turns native arguments into
 * managed types, runs the matching event if it has subscribers and passes any exception to the
 * main model instead of back to native code. The handle is shared with other wrappers through
 * `Self` and released once by `Dispose` or the finalizer.
 */
using System;
using System.Runtime.InteropServices;

using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
    public class EnumObserver : IDisposable
    {
        public event ProgressDelegate Progress;
        public event ProgressExtendedDelegate ProgressExtended;
        public event FinishedDelegate Finished;
        public event PingDelegate Ping;
        public event ReadNextFailedDelegate ReadNextFailed;

        /// <summary>
        /// Native handle filled in by the constructor through the by-ref argument; reset to zero
        /// after the native destructor runs, which marks the object as disposed.
        /// </summary>
        IntPtr self = IntPtr.Zero;

        public EnumObserver()
        {
            //to prevent GC collect delegate
            progressCallback = InternalProgressCallback;
            progressExtendedCallback = InternalProgressExtendedCallback;
            finishedCallback = InternalFinishedCallback;
            pingCallback = InternalPingCallback;
            readNextFailedCallback = InternalReadNextFailedCallback;
            
            // The callback fields are assigned before this call, so native code only ever receives
            // delegates that these fields keep reachable.
            BaseNativeException.Dispatch(ctor_CEnumObserver(ref self, progressCallback, progressExtendedCallback, 
                finishedCallback, pingCallback, readNextFailedCallback));
        }

        #region pinvoke

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        extern private static IntPtr ctor_CEnumObserver(ref IntPtr self, InternalProgressDelegate progressCallback,
            InternalProgressExtendedDelegate progressExtendedCallback, InternalFinishedDelegate finishedCallback,
            InternalPingDelegate pingCallback, InternalReadNextFailedDelegate readNextFailedCallback);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        extern private static IntPtr dtor_CEnumObserver(IntPtr self);
        #endregion

        #region invoke to native calblacks
        /// <summary>
        /// Native code passes the continue flag by reference: it goes in as an int, becomes a bool
        /// for subscribers and is written back as 1 or 0. With no subscriber the flag is left as
        /// native code set it.
        /// </summary>
        private void InternalProgressCallback(Int64 current, Int64 maximum, ref int continue_)
        {
            try
            {
                if (Progress != null)
                {
                    bool bContinue = (continue_ != 0);
                    Progress(current, maximum, ref bContinue);
                    continue_ = (bContinue ? 1 : 0);
                }
            }
            catch(Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
        }
        /// <summary>
        /// Copies `len` bytes from native memory into a new managed array before raising the event,
        /// so subscribers never hold the native pointer. A negative or oversized `len` makes the
        /// allocation throw, and the catch below reports it.
        /// </summary>
        private void InternalProgressExtendedCallback(IntPtr buffer, Int64 len, ref int continue_)
        {
            try
            {
                if (ProgressExtended != null)
                {
                    bool bContinue = (continue_ != 0);
                    byte[] bytes = new byte[len];
                    Marshal.Copy(buffer, bytes, 0, bytes.Length);
                    ProgressExtended(bytes, ref bContinue);
                    continue_ = (bContinue ? 1 : 0);
                }
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
        }
        private void InternalFinishedCallback(Int32 status)
        {
            try
            {
                if (Finished != null)
                {
                    // The raw Int32 is cast to NativeStatus without a range check, so values
                    // outside the enum's named members still reach subscribers.
                    Finished((NativeStatus)status);
                }
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
        }
        private void InternalPingCallback()
        {
            try
            {
                if (Ping != null)
                {
                    Ping();
                }
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
        }
        /// <summary>
        /// `skippedItems` is passed through unchanged from the native side.
        /// </summary>
        private void InternalReadNextFailedCallback(int skippedItems)
        {
            try
            {
                if (ReadNextFailed != null)
                {
                    ReadNextFailed(skippedItems);
                }
            }
            catch (Exception ex)
            {
                Model.Model.MainModel.OnProcessException(ex);
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// The native handle that other wrappers pass to native calls, such as ExportByPathDirect;
        /// it is zero after disposal.
        /// </summary>
        internal IntPtr Self { get { return self; } }
        #endregion

        #region dalegates definintion
        public delegate void ProgressDelegate(Int64 current, Int64 maximum, ref bool continue_);
        public delegate void ProgressExtendedDelegate(byte[] buffer, ref bool continue_);
        public delegate void FinishedDelegate(NativeStatus status);
        public delegate void PingDelegate();
        public delegate void ReadNextFailedDelegate(int skippedItems);

        /// <summary>
        /// Native-facing signatures use int in place of bool and a pointer plus length in place of
        /// a byte array. The public delegates above carry the managed forms.
        /// </summary>
        private delegate void InternalProgressDelegate(Int64 current, Int64 maximum, ref int continue_);
        private delegate void InternalProgressExtendedDelegate(IntPtr buffer, Int64 len, ref int continue_);
        private delegate void InternalFinishedDelegate(Int32 status);
        private delegate void InternalPingDelegate();
        private delegate void InternalReadNextFailedDelegate(int skippedItems);
        #endregion

        #region dalegates
        /// <summary>
        /// These fields keep each delegate reachable for as long as this object lives. If the
        /// delegates were held only in constructor locals, the GC could collect them while native
        /// code still holds their function pointers.
        /// </summary>
        private InternalProgressDelegate progressCallback;
        private InternalProgressExtendedDelegate progressExtendedCallback;
        private InternalFinishedDelegate finishedCallback;
        private InternalPingDelegate pingCallback;
        private InternalReadNextFailedDelegate readNextFailedCallback;
        #endregion

        #region dispose pattern
        public void Dispose()
        {
            // The lock and the zero check make a second Dispose, or a finalizer run after Dispose,
            // a no-op, so the native destructor runs at most once.
            lock (this)
            {
                if (self != IntPtr.Zero)
                {
                    BaseNativeException.Dispatch(dtor_CEnumObserver(self));
                    self = IntPtr.Zero;
                }
            }
            GC.SuppressFinalize(this);
        }
        ~EnumObserver()
        {
            Dispose();
        }
        #endregion
    }
}
