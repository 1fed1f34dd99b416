/*
 * Wraps a native detect-processor pointer and starts detect sessions on it. Each call passes the
 * session observer's native pointer, the session id and a description. Storage descriptors are
 * built with VariantDescriptorInfo.Create and pinned through GC handle guards only for the length
 * of the native call. Any error pointer the call returns goes to BaseNativeException.Dispatch.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using P2CModel.Sessions;
using UtilsLib;
using UtilsLib.Native;

namespace P2CModel.NativeWrappers
{
    public class DetectProcessor
    {
        /// <summary>
        /// The native processor pointer supplied by the creator, passed as the first argument of
        /// each call.
        /// </summary>
        private IntPtr self;

        [DllImport("P2CNative", CallingConvention=CallingConvention.Cdecl, EntryPoint="StartDetectSession_DetectProcessor")]
        protected static extern IntPtr StartDetectSession_DetectProcessor(IntPtr self, IntPtr sessionObserver, [MarshalAs(UnmanagedType.LPWStr)] string sessionId, [MarshalAs(UnmanagedType.LPWStr)] string description, IntPtr ownerStorage, bool createThumbnails);

        [DllImport("P2CNative", CallingConvention=CallingConvention.Cdecl, EntryPoint="StartDetectSession_DetectProcessor2")]
        protected static extern IntPtr StartDetectSession_DetectProcessor2(IntPtr self, IntPtr sessionObserver, [MarshalAs(UnmanagedType.LPWStr)] string sessionId, [MarshalAs(UnmanagedType.LPWStr)] string description, IntPtr[] storages, int storagesCount, bool createThumbnails);

        internal DetectProcessor(IntPtr self)
        {
            this.self = self;
        }

        /// <summary>
        /// Handles a single owner storage. The guard's pointer is valid only inside the using
        /// block.
        /// </summary>
        public void StartDetectSession(DetectSession session, string description, StorageWrapper ownerStorage, bool createThumbnails)
        {
            using (GCHandleGuard gCHandleGuard = new GCHandleGuard(VariantDescriptorInfo.Create(ownerStorage)))
            {
                BaseNativeException.Dispatch(DetectProcessor.StartDetectSession_DetectProcessor(this.self, session.SessionObserver.Self, session.SessionId, description, gCHandleGuard.Ptr, createThumbnails));
            }
        }

        /// <summary>
        /// Builds one descriptor per storage, in list order, and pins the whole list. The native
        /// call receives the pointer array and its count; an empty list gives a count of zero.
        /// </summary>
        public void StartDetectSession2(DetectSession session, string description, List<StorageWrapper> storages, bool createThumbnails)
        {
            List<VariantDescriptorInfo> variantDescriptorInfos = new List<VariantDescriptorInfo>();
            foreach (StorageWrapper storage in storages)
            {
                variantDescriptorInfos.Add(VariantDescriptorInfo.Create(storage));
            }
            using (GCHandleArrayGuard gCHandleArrayGuard = new GCHandleArrayGuard(variantDescriptorInfos))
            {
                BaseNativeException.Dispatch(DetectProcessor.StartDetectSession_DetectProcessor2(this.self, session.SessionObserver.Self, session.SessionId, description, gCHandleArrayGuard.PtrArray, variantDescriptorInfos.Count, createThumbnails));
            }
        }
    }
}
