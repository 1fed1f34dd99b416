/*
 * Wraps a native index-processor handle and forwards four requests to the P2CNative library:
 * indexing storages, clearing index entries by URL, releasing native resources, and data
 * acquisition for one storage. Each session-based call takes its id, description and observer
 * handle from the session object. Before the call it builds VariantDescriptorInfo objects or
 * passes managed values to guard objects, and it calls native code while those guards are in
 * scope. Every native status pointer is handed to BaseNativeException.Dispatch.
 */
using System;
using System.IO;
using System.Linq;
using P2CTypes;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using P2CModel.Sessions;
using P2CModel.NodesLogic;
using P2CModel.PluginContexts;
using VariantType = System.UInt32;
using ProcessHandle = System.Int32;
using UtilsLib.Utills;
using UtilsLib.Native;

namespace P2CModel.NativeWrappers
{
    public class IndexProcessor
    {
        /// <summary>
        /// ctxArray and varStorageArray are parallel arrays that share the single
        /// varStorageArrayCount length.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr IndexByStorages_IndexProcessor(
            IntPtr self,
            [MarshalAs(UnmanagedType.LPWStr)] string sessionId,
            [MarshalAs(UnmanagedType.LPWStr)] string description,
            [MarshalAs(UnmanagedType.LPWStr)] string indexFullPath,
            IntPtr[] ctxArray,
            IntPtr[] varStorageArray,
            int varStorageArrayCount,
            byte[] optionsArray,
            int optionsArrayCount,
            IntPtr sessionObserver);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ClearIndexByStorages_IndexProcessor(
            IntPtr self,
            [MarshalAs(UnmanagedType.LPWStr)] string sessionId,
            [MarshalAs(UnmanagedType.LPWStr)] string description,
            [MarshalAs(UnmanagedType.LPWStr)] string indexFullPath,
            IntPtr[] varUrls,
            int varUrlsCount,
            IntPtr sessionObserver);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FreeResorces_IndexProcessor(IntPtr self);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr DataAcquisition_IndexProcessor(IntPtr self, IntPtr ctx,
                [MarshalAs(UnmanagedType.LPWStr)] string sessionId,
                [MarshalAs(UnmanagedType.LPWStr)] string description,
                IntPtr varStorage,
                byte[] optionsArray,
                int optionsArrayCount,
                IntPtr sessionObserver,
                IntPtr storageWriter);


        IntPtr self;
        /// <summary>
        /// Connection given at construction and kept in a protected field that derived classes can
        /// reach.
        /// </summary>
        protected Connection connection;

        internal IndexProcessor(IntPtr self, Connection connection)
        {
            this.self = self;
            this.connection = connection;
        }

        public void IndexByStorages(IndexSession session,
                                            List<StorageNode> rootNodes,
                                            string indexFullPath,
                                            byte[] options)
        {

            // Despite its name, storages holds each node's user-context handle, while store holds
            // the storage descriptors; index i refers to the same node in both.
            IntPtr[] storages = new IntPtr[rootNodes.Count];
            List<VariantDescriptorInfo> store = new List<VariantDescriptorInfo>();
            int i = 0;
            foreach (StorageNode node in rootNodes)
            {
                store.Add(VariantDescriptorInfo.Create(node.Storage));
                storages[i] = node.UserContext.Self;
                ++i;
            }

            using (GCHandleArrayGuard guard = new GCHandleArrayGuard(store))
            {
                // storages.Length equals rootNodes.Count and serves as the count for both arrays.
                // A null options array is sent with length 0.
                BaseNativeException.Dispatch(IndexByStorages_IndexProcessor(self, session.SessionId, session.Description, indexFullPath,
                    storages, guard.PtrArray, storages.Length,options, options != null ? options.Length : 0, session.SessionObserver.Self));
            }
        }

        public void ClearIndexByStorages(ClearIndexSession session,
            string indexFullPath,
            List<string> urls)
        {
            // The URL strings themselves go to the guard, whose PtrArray is used only within this
            // block, and urls.Count gives the native side its length.
            using (GCHandleArrayGuard guard = new GCHandleArrayGuard(urls))
            {
                BaseNativeException.Dispatch(ClearIndexByStorages_IndexProcessor(self, session.SessionId, session.Description, indexFullPath,
                   guard.PtrArray, urls.Count, session.SessionObserver.Self));
            }
        }

        /// <summary>
        /// Releases resources held by the native processor, but the handle in self is kept and not
        /// cleared.
        /// </summary>
        public void FreeResorces()
        {
            BaseNativeException.Dispatch(FreeResorces_IndexProcessor(self));
        }

        public void DataAcquisition(UserContext context, DataAcquisitionSession session, StorageWrapper storage, byte[] options)
        {

            // A single storage descriptor is guarded for the call, and a null storageWriter on the
            // session is passed as IntPtr.Zero.
            using (GCHandleGuard guard = new GCHandleGuard(VariantDescriptorInfo.Create(storage)))
            {
                BaseNativeException.Dispatch(DataAcquisition_IndexProcessor(self, context.Self, session.SessionId, session.Description, guard.Ptr,
                    options, options != null ? options.Length : 0,
                     session.SessionObserver.Self, session.storageWriter == null ? IntPtr.Zero : session.storageWriter.Self));
            }
        }
    }
}
