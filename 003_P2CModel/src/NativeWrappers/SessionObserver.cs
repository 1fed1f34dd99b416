/*
 * Wraps a native session observer: the constructor hands five managed callbacks to the native
 * library, which calls them back to report progress, start, pause, resume and finish. Each
 * callback copies any native bytes into a managed array and forwards them to subscribers of the
 * matching public event, whose handler lists live in private fields updated without locks.
 * Progress and start either call handlers directly or queue each one with BeginInvoke, depending
 * on AsyncMod, while pause, resume and finish always use BeginInvoke. Exceptions raised while
 * dispatching go to the main model's exception handler, and Dispose releases the native object at
 * most once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
    public class SessionObserver : ISessionObserver, IDisposable
    {
        #region InternalDelegate

        /// <summary>
        /// Shape of the progress callback handed to native code: a pointer to count bytes of data.
        /// </summary>
        private delegate void InternalProgressDelegate(IntPtr ptrData, int count);

        /// <summary>
        /// Shape of the finish callback: a numeric state, later cast to SessionFinishState, plus a
        /// pointer to count result bytes.
        /// </summary>
        private delegate void InternalFinishedDelegate(int state, IntPtr ptrData, int count);
        #endregion

        #region Delegate Events
        /// <summary>
        /// Handler list behind Progress; it is null while nobody is subscribed, which
        /// InternalProgress checks before doing any work.
        /// </summary>
        private ProgressDelegate m_ProgressEvent;
        public event ProgressDelegate Progress
        {
            // Lock-free add: read the current list, build a combined one, and publish it only if
            // the field still holds what was read; if another thread changed it meanwhile,
            // CompareExchange returns the newer value and the loop retries with it. The other four
            // events repeat this pattern.
            add
            {
                ProgressDelegate initEvent, curEvent;
                do
                {
                    initEvent = this.m_ProgressEvent;
                    curEvent = (ProgressDelegate)System.Delegate.Combine(initEvent, value);
                }
                while (initEvent != System.Threading.Interlocked.CompareExchange(ref this.m_ProgressEvent, curEvent, initEvent));
            }
            // Same retry loop as add but with Delegate.Remove; removing a handler that is not
            // subscribed leaves the list unchanged, and removing the last one sets the field back
            // to null.
            remove
            {
                ProgressDelegate initEvent, curEvent;
                do
                {
                    initEvent = this.m_ProgressEvent;
                    curEvent = (ProgressDelegate)System.Delegate.Remove(initEvent, value);
                }
                while (initEvent != System.Threading.Interlocked.CompareExchange(ref this.m_ProgressEvent, curEvent, initEvent));
            }
        }

        private ActionDelegate m_StartedEvent;
        public event ActionDelegate Started
        {
            add
            {
                ActionDelegate initEvent, curEvent;
                do
                {
                    initEvent = this.m_StartedEvent;
                    curEvent = (ActionDelegate)System.Delegate.Combine(initEvent, value);
                }
                while (initEvent != System.Threading.Interlocked.CompareExchange(ref this.m_StartedEvent, curEvent, initEvent));
            }
            remove
            {
                ActionDelegate initEvent, curEvent;
                do
                {
                    initEvent = this.m_StartedEvent;
                    curEvent = (ActionDelegate)System.Delegate.Remove(initEvent, value);
                }
                while (initEvent != System.Threading.Interlocked.CompareExchange(ref this.m_StartedEvent, curEvent, initEvent));
            }
        }

        private ActionDelegate m_PausedEvent;
        public event ActionDelegate Paused
        {
            add
            {
                ActionDelegate initEvent, curEvent;
                do
                {
                    initEvent = this.m_PausedEvent;
                    curEvent = (ActionDelegate)System.Delegate.Combine(initEvent, value);
                }
                while (initEvent != System.Threading.Interlocked.CompareExchange(ref this.m_PausedEvent, curEvent, initEvent));
            }
            remove
            {
                ActionDelegate initEvent, curEvent;
                do
                {
                    initEvent = this.m_PausedEvent;
                    curEvent = (ActionDelegate)System.Delegate.Remove(initEvent, value);
                }
                while (initEvent != System.Threading.Interlocked.CompareExchange(ref this.m_PausedEvent, curEvent, initEvent));
            }
        }

        private ActionDelegate m_ResumedEvent;
        public event ActionDelegate Resumed
        {
            add
            {
                ActionDelegate initEvent, curEvent;
                do
                {
                    initEvent = this.m_ResumedEvent;
                    curEvent = (ActionDelegate)System.Delegate.Combine(initEvent, value);
                }
                while (initEvent != System.Threading.Interlocked.CompareExchange(ref this.m_ResumedEvent, curEvent, initEvent));
            }
            remove
            {
                ActionDelegate initEvent, curEvent;
                do
                {
                    initEvent = this.m_ResumedEvent;
                    curEvent = (ActionDelegate)System.Delegate.Remove(initEvent, value);
                }
                while (initEvent != System.Threading.Interlocked.CompareExchange(ref this.m_ResumedEvent, curEvent, initEvent));
            }
        }

        private FinishedDelegate m_FinishedEvent;
        public event FinishedDelegate Finished
        {
            add
            {
                FinishedDelegate initEvent, curEvent;
                do
                {
                    initEvent = this.m_FinishedEvent;
                    curEvent = (FinishedDelegate)System.Delegate.Combine(initEvent, value);
                }
                while (initEvent != System.Threading.Interlocked.CompareExchange(ref this.m_FinishedEvent, curEvent, initEvent));
            }
            remove
            {
                FinishedDelegate initEvent, curEvent;
                do
                {
                    initEvent = this.m_FinishedEvent;
                    curEvent = (FinishedDelegate)System.Delegate.Remove(initEvent, value);
                }
                while (initEvent != System.Threading.Interlocked.CompareExchange(ref this.m_FinishedEvent, curEvent, initEvent));
            }
        }
        #endregion

        #region Internal Callback To UnManagement
        /// <summary>
        /// These fields keep the delegates given to native code referenced for as long as this
        /// object lives; without them the delegates would be unreferenced once the constructor
        /// returns and could be collected while the native side can still call them.
        /// </summary>
        private InternalProgressDelegate internalProgressCallback;
        private ActionDelegate internalStartedCallback;
        private ActionDelegate internalPausedCallback;
        private ActionDelegate internalResumedCallback;
        private InternalFinishedDelegate internalFinishedCallback;
        #endregion

        public SessionObserver()
        {
            // Assigned to fields first so the instances that stay referenced are the same ones
            // marshaled in the call below.
            internalProgressCallback = InternalProgress;
            internalStartedCallback = InternalStarted;
            internalPausedCallback = InternalPaused;
            internalResumedCallback = InternalResumed;
            internalFinishedCallback = InternalFinished;

            // The native constructor writes the new object's handle into self through the ref
            // parameter; its IntPtr return value is not examined here.
            ctor_CSessionObserver(ref this.self, internalProgressCallback, internalStartedCallback, internalPausedCallback, internalResumedCallback, internalFinishedCallback);
        }

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ctor_CSessionObserver(ref IntPtr self, InternalProgressDelegate progressCallback, ActionDelegate startedCallback, ActionDelegate pausedCallback, ActionDelegate resumedCallback, InternalFinishedDelegate finishedCallback);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr dtor_CSessionObserver(IntPtr self);

        #region Internal Function Call From UnManagement
        /// <summary>
        /// Called from native code with count bytes at ptrData. Nothing happens when there are no
        /// subscribers or count is zero or negative. The bytes are copied into one managed array,
        /// shared by every handler, so handlers never read the native pointer themselves.
        /// </summary>
        private void InternalProgress(IntPtr ptrData, int count)
        {
            try
            {
                if (m_ProgressEvent != null && count > 0)
                {
                    byte[] data = new byte[count];
                    System.Runtime.InteropServices.Marshal.Copy(ptrData, data, 0, count);
                    if (m_Async)
                    {
                        foreach (System.Delegate del in m_ProgressEvent.GetInvocationList())
                        {
                            // Each handler is queued separately and the IAsyncResult is not kept,
                            // so exceptions thrown inside queued handlers do not reach the catch
                            // below.
                            System.IAsyncResult ar = ((ProgressDelegate)del).BeginInvoke(data, null, null);
                        }
                    }
                    else
                    {
                        // Synchronous mode runs all handlers in order on the calling thread before
                        // control returns to native code.
                        m_ProgressEvent(data);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Catching here keeps a managed exception from propagating back into the native
                // caller.
                Model.Model.MainModel.OnProcessException(e);
            }
        }

        private void InternalStarted()
        {
            try
            {
                if (m_StartedEvent != null)
                {
                    if (m_Async)
                    {
                        foreach (ActionDelegate del in m_StartedEvent.GetInvocationList())
                        {
                            del.BeginInvoke(null, null);
                        }
                    }
                    else
                    {
                        m_StartedEvent();
                    }
                }
            }
            catch (System.Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
        }

        /// <summary>
        /// Unlike progress and start, pause ignores AsyncMod and always queues each handler with
        /// BeginInvoke; InternalResumed behaves the same way.
        /// </summary>
        private void InternalPaused()
        {
            try
            {
                if (m_PausedEvent != null)
                {
                    foreach (ActionDelegate del in m_PausedEvent.GetInvocationList())
                    {
                        del.BeginInvoke(null, null);
                    }
                }
            }
            catch (System.Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
        }

        private void InternalResumed()
        {
            try
            {
                if (m_ResumedEvent != null)
                {
                    foreach (ActionDelegate del in m_ResumedEvent.GetInvocationList())
                    {
                        del.BeginInvoke(null, null);
                    }
                }
            }
            catch (System.Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
        }

        /// <summary>
        /// Always asynchronous. When count is zero or negative, handlers receive null rather than
        /// an empty array. State is cast to SessionFinishState without a range check, so an unknown
        /// number arrives as an unnamed enum value.
        /// </summary>
        private void InternalFinished(int state, IntPtr ptrData, int count)
        {
            try
            {
                if (m_FinishedEvent != null)
                {
                    byte[] output = null;
                    if (count > 0)
                    {
                        output = new byte[count];
                        System.Runtime.InteropServices.Marshal.Copy(ptrData, output, 0, count);
                    }
                    foreach (System.Delegate del in m_FinishedEvent.GetInvocationList())
                    {
                        System.IAsyncResult ar = ((FinishedDelegate)del).BeginInvoke((SessionFinishState)state, output, null, null);
                    }
                }
            }
            catch (System.Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
        }
        #endregion

        /// <summary>
        /// Native handle of the observer; IntPtr.Zero until the native constructor fills it and
        /// again after Dispose.
        /// </summary>
        public IntPtr Self { get { return this.self; } }

        private IntPtr self = IntPtr.Zero;
        /// <summary>
        /// Starts true, so progress and start handlers are queued unless AsyncMod is set to false;
        /// the flag is read at each callback, so a change affects only later callbacks.
        /// </summary>
        private bool m_Async = true;
        public bool AsyncMod
        {
            get { return m_Async; }
            set { 
                m_Async = value;
            }
        }

        /// <summary>
        /// The lock and the zero check make the native destructor run at most once even if Dispose
        /// is called again or from several threads; its result passes through
        /// BaseNativeException.Dispatch before self is cleared.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (this.self != IntPtr.Zero)
                {
                    BaseNativeException.Dispatch(dtor_CSessionObserver(this.self));
                    this.self = IntPtr.Zero;
                }
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// An observer collected without Dispose still frees its native object here; after Dispose,
        /// SuppressFinalize keeps this from running.
        /// </summary>
        ~SessionObserver()
        {
            this.Dispose();
        }

    }
}
