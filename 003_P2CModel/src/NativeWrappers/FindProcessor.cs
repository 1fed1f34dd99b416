/*
 * Wraps a native find-processor handle and forwards its calls to the P2CNative library: starting a
 * search session, converting a storage to text, creating a stopper for that conversion, and two
 * lookup queries. Managed inputs become VariantDescriptorInfo objects that are wrapped in guard
 * objects, and each native call is made while those guards are still in scope. Every native status
 * pointer is passed to BaseNativeException.Dispatch. After a non-empty language list or any
 * supported-type list has been loaded, later calls return the cached list instead of calling
 * native code again.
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
using ProcessHandle = System.Int32;
using UtilsLib.Utills;
using UtilsLib.Native;
using P2CModel.Model;

namespace P2CModel.NativeWrappers
{
    public class FindProcessor
    {
        /// <summary>
        /// Each import returns an IntPtr status that callers hand to BaseNativeException.Dispatch,
        /// and string parameters are marshalled as wide-character strings.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr find_processor_start(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string sessionId,
            [MarshalAs(UnmanagedType.LPWStr)] string description,
            byte[] paramsPtr,
            int paramsSize,
            IntPtr[] itemsToFindIn,
            IntPtr[] ctxs,
            int count,
            IntPtr sessionObserver);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr find_processor_GetConvertedText(IntPtr self, IntPtr storageToConvert,
            [MarshalAs(UnmanagedType.LPWStr)] string url,
            [MarshalAs(UnmanagedType.LPWStr)] string defaultLanguage,
            [MarshalAs(UnmanagedType.LPWStr)] string tempFolder,
            ref IntPtr resultStorage, IntPtr sopperSelf);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected  static extern IntPtr find_processor_CreateConvertStopper(IntPtr self, ref IntPtr stopperPtr);

        /// <summary>
        /// Results come back through the AllocHandler callback rather than as a return value, and
        /// the managed Allocator exposes them as AllocArray.
        /// </summary>
        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr find_processor_GetAvailableLanguages(IntPtr self, AllocHandler allocHandler);

        [DllImport("P2CNative", CallingConvention = CallingConvention.Cdecl)]
        protected static extern IntPtr find_processor_GetSupportedTypesByFeature(IntPtr self, Int32 featureType, AllocHandler allocHandler);


        /// <summary>
        /// Native handle given at construction and passed as the first argument of every import;
        /// nothing in this class frees it.
        /// </summary>
        IntPtr self;

        /// <summary>
        /// Cache for GetAvailableLanguages, which stays empty until the native side returns at
        /// least one language.
        /// </summary>
        List<string> availableLanguages = new List<string>();
        /// <summary>
        /// Per-feature cache for GetSupportedTypesByFeature; an entry is added even when the native
        /// result is empty.
        /// </summary>
        Dictionary<FeatureType, List<Int32>> supportedTypesByFeature = new Dictionary<FeatureType, List<Int32>>();

        internal FindProcessor(IntPtr self)
        {
            this.self = self;
        }

		/// <summary>
		/// Native code writes the new stopper handle into the ref argument, and the wrapped handle
		/// is what GetConvertedTextStorage later passes as stopper.Self.
		/// </summary>
		public StopperWrapper CreateConvertStopper()
		{
			IntPtr stopper = IntPtr.Zero;
			BaseNativeException.Dispatch (find_processor_CreateConvertStopper(self, ref stopper));
			return new StopperWrapper (stopper);
		}

        public void StartFindSession(FindSession session, string description, byte[] parameters, List<StorageWrapper> storages, List<UserContext> ctxs)
        {
            List<VariantDescriptorInfo> store = new List<VariantDescriptorInfo>();
            foreach (StorageWrapper i in storages)
            {
                store.Add(VariantDescriptorInfo.Create(i));
            }
            // handlers[i] lines up with ctxs[i], and the array is sized to ctxs.Count.
            IntPtr[] handlers = new IntPtr[ctxs.Count];
            {
                int i = 0;
                foreach (UserContext ctx in ctxs)
                {
                    handlers[i] = ctx.Self;
                    ++i;
                }
            }
            // The guard's PtrArray is used only inside this block, before the guard is disposed.
            // Only ctxs.Count is passed as the count, so the storage array gets no separate
            // length. A null parameters array is sent with size 0.
            using (GCHandleArrayGuard guard = new GCHandleArrayGuard(store))
            {
                BaseNativeException.Dispatch(find_processor_start(self, session.SessionId, description, parameters, parameters != null ? parameters.Length : 0,
                    guard.PtrArray, handlers, ctxs.Count, session.SessionObserver.Self));
            }

        }
		public StorageWrapper GetConvertedTextStorage(StorageNode toConvert,
                                                      StopperWrapper stopper,
                                                      string language)
		{
			IntPtr storage = IntPtr.Zero;
			// The storage descriptor is wrapped in a guard whose Ptr is what native code receives,
			// and the temp folder comes from the global model config.
			using (GCHandleGuard guard = new GCHandleGuard (VariantDescriptorInfo.Create (toConvert.Storage)))
			{
                BaseNativeException.Dispatch(find_processor_GetConvertedText(self, guard.Ptr, toConvert.URL, language, 
                    Model.Model.MainModel.Config.TempFolder, ref storage, stopper.Self));
				// The wrapper is built inside the using block, before the guard is disposed, and
				// pairs the new native storage with the source storage, tagged as vtStorage.
				return new StorageWrapper (storage, toConvert.Storage, VariantType.vtStorage);
			}
		}

        public List<string> GetAvailableLanguages()
        {
            // A non-empty cache is returned directly; callers get this same list instance, so
            // changes they make alter the cache.
            if (availableLanguages.Count > 0)
                return availableLanguages;

            Allocator<byte> allocator = null;
            using (allocator = new Allocator<byte>())
            {
                BaseNativeException.Dispatch(find_processor_GetAvailableLanguages(self, allocator.AllocMethod));
            }

            // The allocator's array is read after its using block has ended. Its layout is an
            // Int32 count followed by that many wide strings read by ParseHelper.ReadWString, so a
            // count of 2 appends two languages in buffer order.
            if (allocator.AllocArray != null && allocator.AllocArray.Length > 0)
            {
                MemoryStream stream = new MemoryStream(allocator.AllocArray);
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        string language = ParseHelper.ReadWString(reader);
                        availableLanguages.Add(language);
                    }
                }
            }

            // If the native buffer was null or empty, the empty list is returned and the next call
            // queries native code again.
            return availableLanguages;
        }

        public List<Int32> GetSupportedTypesByFeature(FeatureType feature)
        {
            List<Int32> supportedTypes = null;
            // On a miss, TryGetValue leaves supportedTypes null, which sends control to the native
            // query below.
            supportedTypesByFeature.TryGetValue(feature, out supportedTypes);

            if (supportedTypes != null)
            {
                return supportedTypes;
            }

            Allocator<Int32> allocator = null;
            using (allocator = new Allocator<Int32>())
            {
                BaseNativeException.Dispatch(find_processor_GetSupportedTypesByFeature(self, (Int32)feature, allocator.AllocMethod));
            }
            supportedTypes = new List<Int32>();
            // A null or empty native array still yields an empty list, and that list is cached so
            // the feature is not queried again.
            if (allocator.AllocArray != null && allocator.AllocArray.Length > 0)
            {
                supportedTypes.AddRange(allocator.AllocArray);
            }
            supportedTypesByFeature.Add(feature, supportedTypes);
            return supportedTypes;
        }
	}
}
