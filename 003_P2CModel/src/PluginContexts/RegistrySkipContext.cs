using System;
using System.Collections.Generic;
using System.Linq;
using P2CModel.NativeWrappers;
using P2CModel.Model;
using System.Runtime.InteropServices;
using P2CModel.NodesLogic;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes;
using System.IO;

namespace P2CModel.PluginContexts
{
    /// <summary>
    /// Managed wrapper for a native registry-skip context. The native side calls back through
    /// InternalApproveFailedItems so subscribers can approve registry items that failed.
    /// </summary>
    public class RegistrySkipContext : IDisposable, IContext
    {
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ctor_RegistrySkipContextCaller(InternalApproveFailedItemsDelegate ApproveFailedCallback, [MarshalAs(UnmanagedType.LPWStr)] string url, ref IntPtr self);
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr dtor_RegistrySkipContextCaller(IntPtr self);

        public delegate void ApproveFailedItemsDelegate(RegistrySkipContext registrySkipContext, List<SkipItemInfo> failedItems, List<SkipItemInfo> approvedFailedItems);
        /// <summary>
        /// Native-facing signature. It receives an array of failedLength item pointers and returns,
        /// through toSkip and toSkipLength, a buffer allocated with AllocCoTaskMem along with its
        /// byte length.
        /// </summary>
        protected delegate int InternalApproveFailedItemsDelegate(IntPtr failed, int failedLength, ref IntPtr toSkip, ref int toSkipLength);

        private ApproveFailedItemsDelegate approveFailedItems = null;
        public event ApproveFailedItemsDelegate ApproveFailedItems
        {
            add
            {
                ApproveFailedItemsDelegate currSkipItem;
                ApproveFailedItemsDelegate writHandl = approveFailedItems;
                // Lock-free subscribe. If another thread swapped the field between the read and
                // the CompareExchange, the loop retries from the value it found, so no concurrent
                // add or remove is lost.
                do
                {
                    currSkipItem = writHandl;
                    ApproveFailedItemsDelegate newSkipItem = (ApproveFailedItemsDelegate)Delegate.Combine(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<ApproveFailedItemsDelegate>(ref
                    approveFailedItems, (ApproveFailedItemsDelegate)newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);
            }
            remove
            {
                ApproveFailedItemsDelegate currSkipItem;
                ApproveFailedItemsDelegate writHandl = approveFailedItems;
                do
                {
                    currSkipItem = writHandl;
                    ApproveFailedItemsDelegate newSkipItem = (ApproveFailedItemsDelegate)Delegate.Remove(currSkipItem, value);
                    writHandl = System.Threading.Interlocked.CompareExchange<ApproveFailedItemsDelegate>(ref approveFailedItems, newSkipItem, currSkipItem);
                }
                while ((object)writHandl != (object)currSkipItem);


            }
        }

        /// <summary>
        /// Keeps the callback delegate reachable for as long as this object lives. The native side
        /// holds only a function pointer, so the delegate must not be collected while native code
        /// can still call it.
        /// </summary>
        protected InternalApproveFailedItemsDelegate approveFailedItemsCallback;
        protected UserContext userContext;
        private String url;
        private bool passiveMode;
        protected IntPtr self = IntPtr.Zero;

        public RegistrySkipContext(UserContext userContext) : this(userContext, null, false) { }

        public RegistrySkipContext(UserContext userContext, String url, bool passiveMode)
        {
            this.userContext = userContext;
            this.url = url;
            this.passiveMode = passiveMode;

            // Stored in the field before the native constructor runs, so the instance handed to
            // native code is the one this object keeps alive.
            approveFailedItemsCallback = InternalApproveFailedItems;

            BaseNativeException.Dispatch
                (ctor_RegistrySkipContextCaller(approveFailedItemsCallback, url, ref self));
        }


        public bool PassiveMode
        {
            get { return passiveMode; }
        }

        public String URL
        {
            get { return url; }
        }

        public UserContext UserContext
        {
            get { return userContext; }
        }

        public IntPtr Self
        {
            get { return self; }
        }


        /// <summary>
        /// Native calls this. No exception may escape into the native frame, so every failure is
        /// reported and swallowed.
        /// </summary>
        protected int InternalApproveFailedItems(IntPtr failed, int failedLength, ref IntPtr toSkip, ref int toSkipLength)
        {
            int result = 0;
            try
            {
                List<SkipItemInfo> approvedFailedItems = new List<SkipItemInfo>();
                IntPtr[] arFailed = new IntPtr[failedLength];

                // A failedLength of zero copies nothing and leaves lFailed empty.
                Marshal.Copy(failed, arFailed, 0, failedLength);

                List<SkipItemInfo> lFailed = SkipItemInfo.ReadFromArray(arFailed, failedLength);

                // With no subscriber the approved list stays empty. The reply is then just the
                // count 0, which is 4 bytes.
                if (approveFailedItems != null)
                {
                    approveFailedItems(this, lFailed, approvedFailedItems);
                }

                // Buffer layout: an Int32 count, then each approved item as written by
                // WriteToWriter. For example, two approved items give 4 bytes plus both items'
                // bytes.
                using (MemoryStream ms = new MemoryStream())
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
                {
                    writer.Write(approvedFailedItems.Count);
                    foreach (SkipItemInfo sItem in approvedFailedItems)
                    {
                        sItem.WriteToWriter(writer);
                    }

                    // Position equals the number of bytes written. GetBuffer can return a larger
                    // backing array, so only Position bytes are copied.
                    IntPtr intPtr = Marshal.AllocCoTaskMem((int)ms.Position);
                    Marshal.Copy(ms.GetBuffer(), 0, intPtr, (int)ms.Position);


                    toSkipLength = (int)ms.Position;
                    // The out values are set only after the copy succeeds. On an exception, toSkip
                    // and toSkipLength keep what the caller passed in.
                    toSkip = intPtr;
                }
            }
            catch (Exception e)
            {
                result = 0;
                Model.Model.MainModel.OnProcessException(e);
            }
            return result;
        }


        #region IDisposable Members
        /// <summary>
        /// Idempotent. Zeroing self under the lock makes a second call, including the one from the
        /// finalizer, skip the native destructor.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (self != IntPtr.Zero)
                {
                    BaseNativeException.Dispatch(dtor_RegistrySkipContextCaller(self));
                    self = IntPtr.Zero;
                }
            }
            GC.SuppressFinalize(this);
        }

        ~RegistrySkipContext()
        {
            Dispose();
        }

        #endregion
    }
}
