/*
 * Wraps a native pipe connection whose agent connect and disconnect are reported back through two
 * managed callbacks handed over at creation. A manual-reset event records the connected state: the
 * connect callback sets it and the disconnect callback resets it. WaitForConnected blocks on the
 * event, and IsAlive polls it without blocking. Destroy closes the event and then releases the
 * native object.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
    public class PipeConnection : Connection
    {
        #region Native Import Functions
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CreatePipeConnection([MarshalAs(UnmanagedType.LPWStr)] string pipeName, ConnectedDelegate connectedCallback, DisconnectedDelegate disconnectedCallback, ref IntPtr self);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr DestroyPipeConnection(IntPtr self);

        #endregion

        public delegate void ConnectedDelegate();
        /// <summary>
        /// The delegates are kept in fields so the garbage collector cannot collect them while
        /// native code still holds the function pointers made from them.
        /// </summary>
        private ConnectedDelegate connectedCallback;

        public delegate void DisconnectedDelegate();
        private DisconnectedDelegate disconnectedCallback;

        ManualResetEvent waitConnected = new ManualResetEvent(false);

        public PipeConnection(ConnectionManager connectionManager, string pipeName)
            : base(connectionManager, "", 0)
        {
            connectedCallback = OnAgentConnected;
            disconnectedCallback = OnAgentDisconnected;
            // The native call writes the new handle into self through the ref parameter, and its
            // returned pointer goes to BaseNativeException.Dispatch.
            BaseNativeException.Dispatch(CreatePipeConnection(pipeName, connectedCallback, disconnectedCallback, ref this.self));
        }

        void OnAgentConnected()
        {
            try
            {
                // InitMainObjects finishes before the event is set, so a thread blocked in
                // WaitForConnected is released only after it has returned.
                InitMainObjects();
                waitConnected.Set();
                OnConnected();
            }
            catch (Exception e)
            {
                // This runs as a callback from native code, so exceptions are handed to the main
                // model instead of escaping into the native caller.
                Model.Model.MainModel.OnProcessException(e);
            }
        }

        void OnAgentDisconnected()
        {
            try
            {
                // After the reset, IsAlive reports false and any later WaitForConnected blocks
                // until the next connect callback.
                waitConnected.Reset();

                OnDisconnected();
            }
            catch (Exception e)
            {
                Model.Model.MainModel.OnProcessException(e);
            }
        }

        public override void WaitForConnected()
        {
            // With no native handle there is no connection to wait for, so the call returns at
            // once instead of blocking.
            if (self != IntPtr.Zero)
                waitConnected.WaitOne();
        }

        public override bool IsAlive
        {
            get
            {
                if (self != IntPtr.Zero)
                    return waitConnected.WaitOne(0);

                return base.IsAlive;
            }
        }

        protected override void Destroy(IntPtr destroyPtr)
        {
            waitConnected.Close();
            DestroyPipeConnection(destroyPtr);
        }
    }
}
