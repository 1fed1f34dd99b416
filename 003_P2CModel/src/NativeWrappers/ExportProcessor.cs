/*
 * Wraps a native export processor handle and exposes three ways to start an export through it.
 * ExportByPath and ExportByPathDirect turn each storage wrapper into a descriptor, hold the
 * descriptors in a GCHandleArrayGuard for the length of the native call and pass their pointers
 * with the path and database URL lists. ExportByURL instead writes the URL and path lists into one
 * binary buffer. The two session-based methods pass the session's id, description and observer,
 * while ExportByPathDirect reports through a caller-supplied EnumObserver. Every native result
 * goes through BaseNativeException.Dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

using P2CModel.PluginContexts;
using UtilsLib.Native;
using UtilsLib.Utills;
using P2CModel.Sessions;

namespace P2CModel.NativeWrappers
{
    public class ExportProcessor
    {
        /// <summary>
        /// Native handle received from the internal constructor; this class never frees it.
        /// </summary>
        private IntPtr self;
        #region pinvoke
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        extern private static IntPtr ExportByURL_ExportProcessor(IntPtr self, IntPtr ctx, 
            [MarshalAs(UnmanagedType.LPWStr)]
            string sessionId,
            [MarshalAs(UnmanagedType.LPWStr)]
            string description,
            [MarshalAs(UnmanagedType.LPWStr)]
            string pluginId,
            byte[] buffer, Int64 bufferSize, IntPtr rootStorage, int rootStorageType, IntPtr optionsStorage, 
            [MarshalAs(UnmanagedType.LPWStr)]
            string fullFileName, IntPtr sessionObserver);

        
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        extern private static IntPtr ExportByPath_ExportProcessor(IntPtr self, IntPtr ctx, 
            [MarshalAs(UnmanagedType.LPWStr)]
            string sessionId,
            [MarshalAs(UnmanagedType.LPWStr)]
            string description,
            [MarshalAs(UnmanagedType.LPWStr)]
            string pluginId,
            IntPtr[] varStorageArray,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.LPWStr)]
            string[] pathsArray,
            int varStorageArrayCount,
            IntPtr optionsStorage, 
            [MarshalAs(UnmanagedType.LPWStr)]
            string fullFileName, IntPtr sessionObserver,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)]
            string[] databaseUrlsArray);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        extern private static IntPtr ExportByPathDirect_ExportProcessor(IntPtr self, IntPtr ctx, 
            [MarshalAs(UnmanagedType.LPWStr)]
		    string pluginId,
            IntPtr[] varStorageArray,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)]
            string[] pathsArray,
            int varStorageArrayCount,
            IntPtr optionsStorage,
            [MarshalAs(UnmanagedType.LPWStr)]
            string fullFileName,
            IntPtr enumObserver,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)]
            string[] databaseUrlsArray);
        #endregion

        internal ExportProcessor(IntPtr self)
        {
            this.self = self;
        }
        public void ExportByPathDirect(UserContext ctx, string pluginId,
            List<StorageWrapper> storages, List<string> paths,
            StorageContainer options, string fullPath, EnumObserver enumObserver,
            List<string> databaseUrls )
        {
            // Builds one descriptor per storage, in list order, so the descriptor count passed
            // below equals `storages.Count`.
            List<VariantDescriptorInfo> varStorageInfo = new List<VariantDescriptorInfo>();
            foreach (StorageWrapper storage in storages)
            {
                varStorageInfo.Add(VariantDescriptorInfo.Create(storage));
            }
            // The guard's pointer array is only used inside this block; disposing the guard after
            // the native call returns ends its hold on the descriptors.
            using (GCHandleArrayGuard varStorageInfoGuard = new GCHandleArrayGuard(varStorageInfo))
            {
                // Only the storage array's length is passed. The paths and database URLs go as
                // string arrays with no separate count.
                BaseNativeException.Dispatch(ExportByPathDirect_ExportProcessor(self, ctx.Self, pluginId,
                    varStorageInfoGuard.PtrArray, paths.ToArray(), varStorageInfo.Count,
                    options.Self, fullPath, enumObserver.Self, databaseUrls.ToArray()));
            }
        }

        public void ExportByURL(UserContext ctx, ExportSession exportSession, string pluginId, List<string> URLs,
            StorageWrapper rootStorage, List<string> paths, StorageContainer options,
            string fullPath)
        {
            using (MemoryStream serializationBuffer = new MemoryStream())
            {
                // Encoding.Unicode affects only string writes; the counts are written by
                // `Write(int)` as 4-byte little-endian integers.
                using (BinaryWriter serializationStream = new BinaryWriter(serializationBuffer, Encoding.Unicode))
                {
                    // Buffer layout: URL count, each URL, path count, each path. For two URLs and
                    // one path it holds 2, URL1, URL2, 1, path1.
                    serializationStream.Write(URLs.Count);
                    foreach (string url in URLs)
                    {
                        UtilsLib.Utills.ParseHelper.WriteWString(serializationStream, url);
                    }
                    serializationStream.Write(paths.Count);
                    foreach (string path in paths)
                    {
                        ParseHelper.WriteWString(serializationStream, path);
                    }
                    // Flushing makes sure every written byte is in the MemoryStream before its
                    // buffer is read for the native call.
                    serializationStream.Flush();

                    String fileName = fullPath;
                    BaseNativeException.Dispatch(ExportByURL_ExportProcessor(self, ctx.Self, 
                        exportSession.SessionId,
                        exportSession.Description,
                        pluginId,
                        serializationBuffer.GetBuffer(), serializationBuffer.Length, 
                        rootStorage.Self, (int)rootStorage.VariantType, 
                        options.Self,
                        fileName, exportSession.SessionObserver.Self));
                }
            }
        }
        public void ExportByPath(UserContext ctx, ExportSession exportSession, string pluginId, 
            List<StorageWrapper> storages, List<string> paths, StorageContainer options,
            string fullPath, List<string> databaseUrls)
        {
            // Same descriptor and guard steps as ExportByPathDirect; the difference is that
            // session id, description and the session observer are passed in place of an
            // EnumObserver.
            List<VariantDescriptorInfo> varStorageInfo = new List<VariantDescriptorInfo>();
            foreach (StorageWrapper storage in storages)
            {
                varStorageInfo.Add(VariantDescriptorInfo.Create(storage));
            }
            using (GCHandleArrayGuard varStorageInfoGuard = new GCHandleArrayGuard(varStorageInfo))
            {
                BaseNativeException.Dispatch(ExportByPath_ExportProcessor(self, ctx.Self, 
                    exportSession.SessionId,
                    exportSession.Description,
                    pluginId, varStorageInfoGuard.PtrArray, paths.ToArray(), varStorageInfo.Count,
                    options.Self, fullPath, exportSession.SessionObserver.Self, databaseUrls.ToArray()));
            }
        }
    }
}
